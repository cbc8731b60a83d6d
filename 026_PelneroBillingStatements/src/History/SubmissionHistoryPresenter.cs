/*
 * Shows a list of account submissions in the submission history view. Present checks whether the
 * current user may edit guarantor notes. It then builds a SubmissionHistoryViewModel holding the
 * submissions, the filter type, the stored connection and that flag, and hands it to the view. The
 * view model also receives the statement DAO and an export DAO for saving the list as CSV.
 */
using Pelnero.Common.Entities;
using Pelnero.BillingStatements.Entities;
using Pelnero.BillingStatements.Entities.Daos;
using Pelnero.BillingStatements.Entities.History;
using Rallato.Persist.Common;
using Brivino.Gui.Mvvm;
using Rallato.Common.Security;

namespace Pelnero.BillingStatements.History
{
    public class SubmissionHistoryPresenter
    {
        private readonly ISubmissionHistoryView submissionHistoryView;
        private readonly IPermissionsUseCase permissionsUseCase;
        private readonly IConnection connection;
        private readonly ISerializeStatementDao eBillDocCenterDao;

        public SubmissionHistoryPresenter(ISubmissionHistoryView submissionHistoryView, 
                                            IPermissionsUseCase permissionsUseCase,
                                            IConnection connection,
                                            ISerializeStatementDao eBillDocCenterDao)
        {
            this.submissionHistoryView = submissionHistoryView;
            this.permissionsUseCase = permissionsUseCase;
            this.connection = connection;
            this.eBillDocCenterDao = eBillDocCenterDao;
        }

        public void Present(System.Collections.Generic.List<AccountSubmission> submissions, 
                            SubmissionHistoryFilterType filterType)
        {
            // The permission is asked again on every call, so each newly built view model reflects
            // the current answer.
            var showGuarantorNotes = permissionsUseCase.CheckPermissions(EPermission.EditGuarantorNotes);
            // A new export DAO is made on each call, so every view model keeps its own save path.
            var viewModel = new SubmissionHistoryViewModel(submissionHistoryView, 
                                                            eBillDocCenterDao,
                                                            new ExportSubmissionHistoryDao())
            {
                AccountSubmissions = submissions,    
                Connection = connection,
                FilterType = filterType,
                ShowGuarantorNotes = showGuarantorNotes
            };

            submissionHistoryView.View(viewModel);
        }
    }
}
