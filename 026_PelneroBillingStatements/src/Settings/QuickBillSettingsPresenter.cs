/*
 * Builds the QuickBill settings screen's view model from the loaded settings model and the
 * Worldpay settings view model, then hands it to the settings view. Presents is the only entry
 * point: it calls BuildViewModel and passes the result to the view's View method. BuildViewModel
 * writes the model's data id into the Worldpay view model it is given, so that object is changed
 * as well as wrapped. Each delivery-method checkbox combines the shared delivery method with that
 * channel's switch on the current account.
 */
using Pelnero.BillingStatements.Entities;
using Pelnero.BillingStatements.Entities.Daos;
using Brivino.Gui.Mvvm;
using System.ComponentModel;
using System.Linq;
using Pelnero.Common.Entities.Worldpay;
using Rallato.Common.QuickBill;
using Rallato.Common;
using Brivino.Core.Entities;
using Pelnero.BillingStatements.Entities.Responses.QuickBillService;
using Rallato.Common.Security;
using Rallato.WorldpaySettings;
using System.Linq.Expressions;
using static Pelnero.BillingStatements.Settings.QuickBillSettingsController;

namespace Pelnero.BillingStatements.Settings
{
	public class QuickBillSettingsPresenter
	{
		private readonly IQuickBillSettingsUserControl quickBillSettingsView;
		private readonly IPermissionsUseCase permissionsUseCase;
		private readonly ICommandFactory commandFactory;
		
		public QuickBillSettingsPresenter(IQuickBillSettingsUserControl quickBillSettingsView, IPermissionsUseCase permissionsUseCase, ICommandFactory commandFactory)
		{
			this.quickBillSettingsView = quickBillSettingsView;
			this.permissionsUseCase = permissionsUseCase;
			this.commandFactory = commandFactory;
		}

		public void Presents(WorldpaySettingsViewModel worldpaySettingsViewModel, QuickBillSettingsModel quickBillModel)
		{
			QuickBillSettingsViewModel viewModel = BuildViewModel(quickBillModel, worldpaySettingsViewModel);
			quickBillSettingsView.View(viewModel);
		}

		private QuickBillSettingsViewModel BuildViewModel(QuickBillSettingsModel quickBillSettingsModel, WorldpaySettingsViewModel worldpaySettingsViewModel)
		{
			// The caller's Worldpay view model is changed here, so it carries the same account id
			// as the QuickBill screen before either is shown.
			worldpaySettingsViewModel.DataId = (IDataId)quickBillSettingsModel.DataId;

			// A missing current account is replaced by a blank one, so the property reads below
			// never meet null; the blank account has no AccountId and therefore counts as new.
			var currentAccount = quickBillSettingsModel.CurrentAccount ?? new QuickBillAccount();

			var viewModel = new QuickBillSettingsViewModel(quickBillSettingsView, commandFactory)
			{
				Accounts = quickBillSettingsModel.QuickBillSettings.QuickBillAccounts,
				CurrentAccount = currentAccount,
				Status = string.IsNullOrEmpty(quickBillSettingsModel.CurrentAccount?.AccountId) ? SaveSettingsStatus.Undefined : SaveSettingsStatus.QbVerified,
				IsNewAccount = IsNewAccount(currentAccount),
				StatementColors = BuildColorsList(quickBillSettingsModel.StatementColors),
				DefaultAccountEnabled = !currentAccount.Default,
				PermissionsUseCase = permissionsUseCase,
				SelectedDeliveryMethod = quickBillSettingsModel.DeliveryMethod,
				WorldpaySettingsViewModel = worldpaySettingsViewModel,
				EmailSelected = GetTextSelected(quickBillSettingsModel.DeliveryMethod, DeliveryMethod.Email, currentAccount.EstatementsEnabled),
				MailSelected = GetTextSelected(quickBillSettingsModel.DeliveryMethod, DeliveryMethod.Mail, currentAccount.MailedStatementsEnabled),
				TextSelected = GetTextSelected(quickBillSettingsModel.DeliveryMethod, DeliveryMethod.PhoneText, currentAccount.TextStatementsEnabled)
			};
			// Keeps the starting delivery method next to SelectedDeliveryMethod, which both begin
			// with the same value.
			viewModel.OriginalDeliveryMethod = viewModel.SelectedDeliveryMethod;
			
			return viewModel;
		}

		/// <summary>
		/// Treats DeliveryMethod as bit flags: with Email|Mail selected and Mail expected,
		/// (Email|Mail) &amp; Mail equals Mail, so the result is true only if the Mail feature is
		/// also enabled on the account.
		/// </summary>
		private static bool GetTextSelected(DeliveryMethod currentDeliveryMethod, DeliveryMethod expectedDeliveryMethod, bool featureEnabled)
		{
			return (currentDeliveryMethod & expectedDeliveryMethod) == expectedDeliveryMethod && featureEnabled; 
		}

		/// <summary>
		/// ToList copies the array into a new list for the BindingList; a null array makes ToList
		/// throw ArgumentNullException.
		/// </summary>
		private BindingList<string> BuildColorsList(string[] statementColors)
		{
			return new BindingList<string>(statementColors.ToList());
		}

		/// <summary>
		/// Uses IsNullOrWhiteSpace, so an id made only of spaces counts as new here even though the
		/// Status check treats it as set.
		/// </summary>
		private static bool IsNewAccount(QuickBillAccount account)
		{
			return string.IsNullOrWhiteSpace(account.AccountId);
		}
	}
}
