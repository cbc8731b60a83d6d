/*
 * Sets the commit page's warnings from the archive context received on navigation; OnNavigatedTo
 * keeps that context in a field, and the private Has… helpers read its employer, insurance,
 * continuing-care and referral data.
 */
using Pelnero.Family.Business;
using Pelnero.Family.Views.PatientArchive;
using Rallato.Common.MVPCore;
using System.Linq;

namespace Pelnero.Family.Presenters.PatientArchive
{
    class PatientArchiveCommitPresenter : WizardPagePresenter<IPatientArchiveCommitView>
    {
        #region Fields

        private IPatientArchiveContext _context;

        #endregion Fields

        #region Constructors

        public PatientArchiveCommitPresenter(IPatientArchiveCommitView view)
            : base(view)
        { }

        #endregion Constructors

        #region Methods

        public override void OnNavigatedTo(object dataContext)
        {
            base.OnNavigatedTo(dataContext);
            _context = dataContext as IPatientArchiveContext;

            var hasProviderBalance = _context.HasPatientProviderBalances();
            // These two calls get opposite values: with provider balances, the balance warning is
            // hidden and archived-warning mode gets true; with none, the warning shows and the
            // mode gets false.
            View.ShowProviderBalanceWarning = !hasProviderBalance;
            View.SetArchivedWarningMode(hasProviderBalance);
            // The || chain stops at the first true check, so once one kind of data is found, the
            // remaining collections are not queried.
            View.ShowDeleteAdditionalInfoWarning = HasPatientEmloyer() || HasPatientInsurance() || HasPatientContinuingCare() || HasPatientReferals();
        }

        private bool HasPatientEmloyer()
        {
            return _context.PatientEmployer != null;
        }

        private bool HasPatientReferals()
        {
            return _context.Referrals.Any();
        }

        private bool HasPatientContinuingCare()
        {
            return _context.ContinuingCare.Any();
        }

        private bool HasPatientInsurance()
        {
            return _context.Insurances.Any();
        }

        #endregion Methods
    }
}
