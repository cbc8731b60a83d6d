/*
 * Runs the patient archive wizard. It builds the presenters for its five pages, sets the window
 * title from the patient's name and answers the view's requests to show a step. Each request is
 * checked against the shared archive context, so the balance pages open only when the patient has
 * provider balances and the insurance page only when there are insurance users. The same unit of
 * work is passed to the allocate-balances settings page.
 */
using System.Linq;
using Rallato.Common.MVPCore;
using Pelnero.Family.Views.PatientArchive;
using Pelnero.Family.Business;
using Pelnero.Family.Data;
using Pelnero.Family.Data.DataSource;

namespace Pelnero.Family.Presenters.PatientArchive
{
    public class PatientArchiveWizardPresenter : Rallato.Common.MVPCore.Presenter<IPatientArchiveWizardView>
    {
        private IPatientArchiveContext _context;
        private IPatientArchiveUnitOfWork _unitOfWork;

        #region Constructors

        public PatientArchiveWizardPresenter(IPatientArchiveWizardView view, IPatientArchiveContext context, IPatientArchiveUnitOfWork unitOfWork)
            : base(view)
        {
            View.ShowStepRequest += OnViewShowStepRequest;            
            NestedPresenters.Add(new PatientArchiveCommitPresenter(View.CommitView));
            NestedPresenters.Add(new PatientArchiveInsuranceCheckPresenter(View.InsuranceCheckView));
            NestedPresenters.Add(new PatientArchiveProviderBalancePresenter(View.ProviderBalanceCheckView));            
            NestedPresenters.Add(new PatientArchiveAllocateBalancesSettingsPresenter(View.AllocateBalancesSettingsView, unitOfWork));
            NestedPresenters.Add(new PatientArchiveOffsettingAdjustmentsPresenter(View.OffsetingAdjustmentsView));
            
            _context = context;
            _unitOfWork = unitOfWork;
        }

        #endregion

        #region Overrides

        public override void OnInteractionStart()
        {
            base.OnInteractionStart();
            // The title is the patient's name as "LastName, FirstName".
            View.Title = _context.Patient.GetFullName();
        }
        #endregion

        #region Event Handlers
        private void OnViewShowStepRequest(object sender, ViewActionRequestEventArgs<PatientArchiveStep> args)
        {
            switch (args.Parameter)
            {
                case PatientArchiveStep.ProviderBalanceCheck:
                case PatientArchiveStep.OffsetingAdjustments:
                case PatientArchiveStep.AllocateBalancesSettings:
                    // All three balance-related steps share one test, so they open or stay closed
                    // together.
                    args.CanProceed = HasPatientProviderBalances();
                    break;                
                case PatientArchiveStep.CheckInsurance:
                    args.CanProceed = IsPatientInsuranceSubscriber();
                    break;
                case PatientArchiveStep.Commit:
                    args.CanProceed = true;
                    break;
                // Any step value not listed is refused.
                default:
                    args.CanProceed = false;
                    break;
            }
        }
        #endregion

        #region Methods
        private bool HasPatientProviderBalances()
        {                        
            // Delegates to the archive context; nothing is cached here.
            return _context.HasPatientProviderBalances();
        }

        private bool IsPatientInsuranceSubscriber()
        {
            // A null list and an empty one both count as no insurance users.
            var subscribers = this._context.InsuranceUsers;
            if (subscribers == null)
            {
                return false;
            }

            return subscribers.Any();
        }
        #endregion
    }
}
