/*
 * Turns a ClaimStatusListModel into a new ClaimStatusListViewModel and hands it to the injected
 * view. It wraps each status DTO in ClaimStatusInfoViewingData, keeping list order, and copies the
 * claim dates and partial-paid values across.
 */
using ClaimsApi.Business_Interfaces;
using ClaimsApi.Dto.ClaimStatus;

namespace ClaimsApi.Business
{
    public class ClaimStatusListPresenter
    {
        private ClaimStatusListViewModel viewModel;
        private readonly IClaimStatusListView claimStatusListView;

        public ClaimStatusListPresenter(IClaimStatusListView claimStatusListView)
        {
            this.claimStatusListView = claimStatusListView;
        }

        public void View(ClaimStatusListModel claimStatusListModel)
        {
            // This changes the caller's model in place, so calling View twice with the same model
            // adds a second blank entry.
            InsertBlankProviderStaffOption(claimStatusListModel);
            viewModel = new ClaimStatusListViewModel
            {
                ProviderStaffList = claimStatusListModel.ProvidersAndStaff, 
                ClaimId = claimStatusListModel.ClaimId,
                AddNewProvider = claimStatusListModel.LoggedInProvider
            };

            // Statuses must not be null here; an empty list simply gives the view an empty list.
            foreach (ClaimStatusInfoDto infoDto in claimStatusListModel.Statuses)
            {
                var viewData = new ClaimStatusInfoViewingData(infoDto);
                viewModel.Statuses.Add(viewData);
            }
            
            viewModel.CreateDate = claimStatusListModel.ClaimDate;
            viewModel.InitialSentDate = claimStatusListModel.SentDate;
            viewModel.ClaimProcDate = claimStatusListModel.ProcDate;
            viewModel.IsPartialPaidFlag = claimStatusListModel.IsClaimPartiallyPaid;
            // The checkbox is enabled by ClaimHasPayment, not by the partial-paid flag itself.
            viewModel.IsPartialPaidCheckBoxEnabled = claimStatusListModel.ClaimHasPayment;
            claimStatusListView.View(viewModel);
        }

        private static void InsertBlankProviderStaffOption(ClaimStatusListModel claimStatusListModel)
        {
            // The ?. skips a null list; the view model's ProviderStaffList setter later turns null
            // into an empty list.
            claimStatusListModel.ProvidersAndStaff?.Insert(0, "");
        }
    }
}
