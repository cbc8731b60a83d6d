/*
 * Shows the QuickBill user selection dialog and returns the chosen account id. Present builds a
 * QuickBillUsersViewModel from the model and passes it to the view. It then reads the view model's
 * Result: anything but OK yields an empty string, and OK yields the selected user id.
 */
using Pelnero.BillingStatements.Settings;
using System.Linq;
using Pelnero.BillingStatements.Entities;
using Brivino.Core.UI;
using Brivino.Gui.Mvvm;

namespace Pelnero.BillingStatements.QuickBillUser
{
    public class QuickBillUsersPresenter
    {
        private readonly IQuickBillUsersView quickBillUsersView;
        private readonly IQuickBillUserListPresenter quickBillUserListPresenter;
        private readonly ICommandFactory commandFactory;

        public QuickBillUsersPresenter(IQuickBillUsersView quickBillUsersView,
            IQuickBillUserListPresenter quickBillUserListPresenter,
            ICommandFactory commandFactory)
        {
            this.quickBillUsersView = quickBillUsersView;
            this.quickBillUserListPresenter = quickBillUserListPresenter;
            this.commandFactory = commandFactory;
        }

        public string Present(QuickBillUserModel quickBillUserModel)
        {
            var viewModel = BuildViewModel(quickBillUserModel);

            quickBillUsersView.View(viewModel);
            if (viewModel.Result != BrivinoDialogResult.OK)
            {
                return string.Empty;
            }

            return viewModel.SelectedUserId;
        }

        private QuickBillUsersViewModel BuildViewModel(QuickBillUserModel quickBillUserModel)
        {
            // SelectedUserId is assigned after AccountState in this initializer, so its setter
            // already sees the etrans state and skips code validation when etrans is missing.
            var quickBillUsersViewModel = new QuickBillUsersViewModel(quickBillUsersView, commandFactory)
            {
                // AccountState starts as MissingEtransAccount when etrans has an error, otherwise as Valid.
                AccountState = quickBillUserModel.IsMissingEtransAccount ?
                                                        AccountCredentialsState.MissingEtransAccount : AccountCredentialsState.Valid,
                Title = "QuickBill",
                SelectedUserId = GetDefaultAccountId(quickBillUserModel)
            };

            quickBillUsersViewModel.SetUserIdsAndNamesList(quickBillUserListPresenter.Present(quickBillUserModel.QuickBillAccounts));

            return quickBillUsersViewModel;
        }

        private static string GetDefaultAccountId(QuickBillUserModel quickBillUserModel)
        {
            // First throws InvalidOperationException when no account is marked Default, and takes
            // the earliest one when several are.
            return quickBillUserModel.QuickBillAccounts.First(user => user.Default).AccountId;
        }

    }
}
