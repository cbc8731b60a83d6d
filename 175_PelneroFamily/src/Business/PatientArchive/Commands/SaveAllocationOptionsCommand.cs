/*
 * Saves the context's offsetting charge and credit adjustment type ids as the stored archive
 * defaults. It runs only when the user changed a type, or when loading found the stored defaults
 * missing or of the wrong kind. In both cases the patient must also have at least one provider
 * balance.
 */
using Rallato.Common;

namespace Pelnero.Family.Business.PatientArchive.Commands
{
    internal class SaveAllocationOptionsCommand : ArchiveCommandBase
    {
        private readonly IOptionsProviderService _optionsProvider;

        public SaveAllocationOptionsCommand( IOptionsProviderService optionsProvider )
        {
            _optionsProvider = optionsProvider;
        }

        public override string StepName
        {
            get { return "Save Allocation Options"; }
        }

        public override bool CanExecute( IPatientArchiveContext context )
        {
            // The null checks guard only the two flags; HasPatientProviderBalances is called when
            // either flag is true, and by then context is known to be non-null.
            return ( context != null && context.OffsettingOptionsChanged || context != null && context.ForceOffsettingOptionsToSave ) && context.HasPatientProviderBalances();
        }

        public override void Execute( IPatientArchiveContext context )
        {
            // The ids are cast to int because the options store ints; PatientArchivator narrows
            // them to sbyte when it reads them back.
            _optionsProvider.SetOptionValue( OptionKey.DefaultArchiveOffsettingChargeAdjustmentTypeId, (int) context.OffsettingChargeAdjustmentType.Id );
            _optionsProvider.SetOptionValue( OptionKey.DefaultArchiveOffsettingCreditAdjustmentTypeId, (int) context.OffsettingCreditAdjustmentType.Id );
        }
    }
}
