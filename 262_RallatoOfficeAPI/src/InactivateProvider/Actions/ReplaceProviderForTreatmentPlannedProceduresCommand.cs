/*
 * An inactivate-provider step that reassigns treatment-planned procedures from the provider being
 * inactivated to its replacement. It loads procedures filtered by the old provider's id and sets
 * each one's ProviderId. Each procedure then gets an audit detail line carrying its tooth text
 * before being saved, and the loop stops at the first failed save. CanExecute is not overridden,
 * so whether the step runs is left to the base class.
 */
namespace Rallato.Office.API.InactivateProvider.Actions
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Common.Progress;
    using Rallato.Office.API.InactivateProvider.Data;
    using Rallato.Office.API.InactivateProvider.Models;
    using POAssist;
    using Provider = Rallato.Office.API.InactivateProvider.Models.Provider;
    using POAssist.Progress.Items;
    using Properties;

    /// <summary>
    /// Command class that replaces provider for Treatment Planned Procedures.
    /// </summary>
    public class ReplaceProviderForTreatmentPlannedProceduresCommand : InactivateProviderCommandBase
    {
        public ReplaceProviderForTreatmentPlannedProceduresCommand(IInactivateProviderUnitOfWork unitOfWork, IInactivateProviderAuditLog auditLog, IInactivateProviderLogger logger)
            : base(unitOfWork, auditLog, logger)
        {
        }

        public override string StepName
        {
            get { return "Replace provider for treatment planned procedures"; }
        }

        public override void Execute(IInactivateProviderContext context)
        {
            ReplaceProviderForTreatmentPlannedProcedures(context.Provider, context.ReplacementProvider);
        }

        protected virtual void ReplaceProviderForTreatmentPlannedProcedures(Provider provider, Provider replacementProvider)
        {
            Logger?.LogStatus(Resources.StatusOfTreatmentPlannedProcedures);
            IEnumerable<TxProcedure> txProcedures =
                UnitOfWork.GetRepository<TxProcedure>().Load("ProviderIdFilter", new object[] { provider.Id });
            if (txProcedures.Any())
            {
                foreach (TxProcedure txProcedure in txProcedures)
                {
                    txProcedure.ProviderId = replacementProvider.Id;
                    // The audit line is added before the save, so a procedure whose update fails
                    // already has its line recorded when the exception is thrown.
                    AuditLog.TreatmentPlannedProceduresSection.AddDetailsLine(txProcedure, GetToothString(txProcedure));

                    if (!UnitOfWork.GetRepository<TxProcedure>().Update(txProcedure))
                    {
                        throw new InactivateProviderException(this, new Exception("Could not update Treatment Case procedure."));
                    }
                }

                Logger?.LogMessage(string.Format(Resources.ChangesOfTreatmentPlannedProcedures, replacementProvider.Id));
            }
        }

        /// <summary>
        /// Gets the Tooth string value
        /// </summary>
        /// <param name="procedure">TxProcedure instance</param>
        /// <returns>Returns the tooth string</returns>
        protected string GetToothString(TxProcedure procedure)
        {
            // For this fixed CodeId no tooth text is produced at all.
            if (procedure.ProcedureCode.CodeId == -1234321)
            {
                return string.Empty;
            }

            // Quadrant, sextant and arch codes are described by their surface string. Every other
            // treatment area falls through to the tooth-range text.
            switch (procedure.ProcedureCode.TreatmentArea)
            {
                case EProcedureTreatmentArea.Quadrant:
                case EProcedureTreatmentArea.Sextant:
                case EProcedureTreatmentArea.Arch:
                    return procedure.GetSurfaceString();
            }

            return GetToothStringActualData(procedure);
        }

        protected string GetToothStringActualData(TxProcedure procedure)
        {
            ProcedureCode code = procedure.ProcedureCode;

            // The range is formatted with the numbering system of the practice cached in
            // RallatoSysCache, so the output follows that cached setting.
            return ProcedureContainer.GetToothString(procedure.ToothRangeStart, procedure.ToothRangeEnd, code.TreatmentArea, code.AdditionalCodesFlag, RallatoSysCache.Practice.ToothNumberingSystem);
        }
    }
}
