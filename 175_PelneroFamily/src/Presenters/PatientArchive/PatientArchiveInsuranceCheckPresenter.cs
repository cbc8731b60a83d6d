/*
 * Hands the insurance check page the context's insurance users, keeping only those that implement
 * IDisplayPatient.
 */
using System.Linq;
using Pelnero.Family.Business;
using Pelnero.Family.Views.PatientArchive;
using Rallato.Common.MVPCore;

namespace Pelnero.Family.Presenters.PatientArchive
{
    class PatientArchiveInsuranceCheckPresenter : WizardPagePresenter<IPatientArchiveInsuranceCheckView>
    {
        public PatientArchiveInsuranceCheckPresenter(IPatientArchiveInsuranceCheckView view) 
            : base(view)
        {
        }

        public override void OnNavigatedTo(object dataContext)
        {
            base.OnNavigatedTo(dataContext);

            var context = dataContext as IPatientArchiveContext;
            // A data context of another type leaves InsuranceUsers as it was; OfType is deferred,
            // so the filtering runs only when the view enumerates the sequence.
            if (context != null)
                View.InsuranceUsers = context.InsuranceUsers.OfType<Views.IDisplayPatient>();
        }
    }
}
