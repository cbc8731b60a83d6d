/*
 * Backs a settings screen for billing-statement accounts. Most properties read and write fields of
 * the selected QuickBillAccount and raise change notifications for every computed property that
 * depends on them. Commands call controller factories to enable email, mailed or text statements,
 * to remove an account and to save. Their results set the account's channel flags and the error
 * label. Saving first runs the embedded Worldpay settings view model's save when it has unsaved
 * changes, then saves the account on a background task. The shared Saving flag blocks re-entry and
 * disables buttons and validity meanwhile. Removing or switching accounts reloads the Worldpay
 * settings for the new current account.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Pelnero.BillingStatements.Entities;
using Pelnero.BillingStatements.Entities.Responses;
using Pelnero.Common.Entities;
using Rallato.Common.QuickBill;
using Rallato.Common.Security;
using Brivino.Core.Entities;
using Brivino.Gui.Mvvm;
using Brivino.Pos.Worldpay.Core.Settings;
using Rallato.WorldpaySettings;

namespace Pelnero.BillingStatements.Settings
{
	public class QuickBillSettingsViewModel :
		BaseViewModel,
		ISettingsStatus
	{
		/// <summary>
		/// Only the two-argument constructor builds this message. The three Update*ErrorMessage
		/// methods use it when a result is Undefined.
		/// </summary>
		private readonly string checkYourInternetConnection;

		private QuickBillAccount currentAccount;
		private bool defaultAccountEnabled;
		private bool isNewAccount;
		private SaveSettingsStatus status;
		private string accountErrorText;
		private ICommand removeCommand;
		private ICommand informationLinkCommand;
		private ICommand viewQuickBillInvoiceCommand;
		private ICommand enableEstatementsCommand;
		private ICommand enableMailedStatementsCommand;
		private ICommand enableTextStatementsCommand;
		private ICommand disableTextStatementsCommand;
		private string featureNotEnabledErrorText;
		private bool showFeatureNotEnabledErrorLabel;
		private WorldpaySettingsViewModel worldpaySettingsViewModel;
		/// <summary>
		/// Holds the last background task started by Save, so CanSwitchAccount can wait for it. It
		/// stays null until a Save gets past its early returns.
		/// </summary>
		public Task savingTask;
		private ICommand saveCommand;
		private bool saving;
		private DeliveryMethod selectedDeliveryMethod;
		private ICommand openTextConsentDialogCommand;

		/// <summary>
		/// Searched by AccountId when removing and switching accounts. MenuVisible depends on its
		/// count, but setting the list raises no notification.
		/// </summary>
		public List<QuickBillAccount> Accounts { get; set; }

		/// <summary>
		/// Stores the command factory that every lazily created command uses. Builds the connection
		/// error text once from the product factory's application name and support contact values.
		/// </summary>
		public QuickBillSettingsViewModel(
			IInvoker invoker,
			ICommandFactory commandFactory)
			: base(invoker)
		{
			CommandFactory = commandFactory;

			QuickBillProductFactory factory = new QuickBillProductFactory();
			checkYourInternetConnection = "Could not connect to " +
			                              factory.ApplicationName + " server to enable this feature. Check your internet connection and try again. If the problem persists, please contact " +
			                              factory.SupportName + " at " + factory.SupportPhoneNumber +
			                              " and press the option for Technical Support.";
		}

		/// <summary>
		/// Passes a null invoker and assigns neither CommandFactory nor the connection error
		/// message.
		/// </summary>
		public QuickBillSettingsViewModel()
			: base(null)
		{
			
		}

		/// <summary>
		/// Replacing the account refreshes every binding derived from it in one pass. Assigning the
		/// same reference raises nothing, so in-place edits rely on the individual setters below to
		/// notify.
		/// </summary>
		public QuickBillAccount CurrentAccount
		{
			get { return currentAccount; }
			set
			{
				if (value != currentAccount)
				{
					currentAccount = value;

					NotifyPropertyChanged("CurrentAccount");

					NotifyPropertyChanged("AccountName");
					NotifyPropertyChanged("AccountId");
					NotifyPropertyChanged("DefaultAccount");
					NotifyPropertyChanged("DefaultAccountEnabled");
					NotifyPropertyChanged("Password");
					NotifyPropertyChanged("QuickBillSettingsAreValid");
					NotifyPropertyChanged("HasUnsavedQuickBillChanges");
                    NotifyPropertyChanged("HasQuickBillChanges");
					NotifyPropertyChanged("ShowAccountVerified");
					NotifyPropertyChanged("ShowAccountVerifying");
					NotifyPropertyChanged("ShowAccountError");
					NotifyPropertyChanged("SelectedColor");
					NotifyPropertyChanged("Mastercard");
					NotifyPropertyChanged("Visa");
					NotifyPropertyChanged("Discover");
					NotifyPropertyChanged("Amex");
					NotifyPropertyChanged("PasswordChar");
					NotifyPropertyChanged("EstatementsEnabled");
					NotifyPropertyChanged("MailedStatementsEnabled");
					NotifyPropertyChanged("EnableEStatementsButton");
					NotifyPropertyChanged("EnableMailButton");
					NotifyPropertyChanged("EnableTextButton");
					NotifyPropertyChanged("QuickBillOnlinePaymentSettingsRowHeight");
					NotifyPropertyChanged("QuickBillMailSettingsRowHeight");
					NotifyPropertyChanged("QuickBillTextSettingsRowHeight");
					NotifyPropertyChanged("EnableButtonsRowHeight");
					NotifyPropertyChanged("EmailSelected");
					NotifyPropertyChanged("MailSelected");
					NotifyPropertyChanged("TextSelected");
					NotifyPropertyChanged("TextAgreementCheckboxChecked");
					NotifyPropertyChanged("TextButtonVisible");
				}
			}
		}

		public BindingList<string> StatementColors { get; set; }

		/// <summary>
		/// The getter tolerates a null account. The setter, like the setters of the other
		/// account-backed properties, dereferences CurrentAccount, so an account must be assigned
		/// first.
		/// </summary>
		public string SelectedColor
		{
			get { return CurrentAccount?.Color; }
			set
			{
				if (value != CurrentAccount.Color)
				{
					CurrentAccount.Color = value;

					NotifyPropertyChanged("SelectedColor");
					NotifyPropertyChanged("QuickBillSettingsAreValid");
					NotifyPropertyChanged("HasUnsavedQuickBillChanges");
                    NotifyPropertyChanged("HasQuickBillChanges");
				}
			}
		}

		public bool Mastercard
		{
			// Comparing with true turns a null account into false.
			get { return CurrentAccount?.Mastercard == true; }
			set
			{
				if (value != CurrentAccount.Mastercard)
				{
					CurrentAccount.Mastercard = value;

					NotifyPropertyChanged("Mastercard");
					NotifyPropertyChanged("ShowNoCreditCardsSelectedWarning");
					NotifyPropertyChanged("QuickBillSettingsAreValid");
					NotifyPropertyChanged("HasUnsavedQuickBillChanges");
                    NotifyPropertyChanged("HasQuickBillChanges");
				}
			}
		}

		public bool Visa
		{
			get { return CurrentAccount?.Visa == true; }
			set
			{
				if (value != CurrentAccount.Visa)
				{
					CurrentAccount.Visa = value;

					NotifyPropertyChanged("Visa");
					NotifyPropertyChanged("ShowNoCreditCardsSelectedWarning");
					NotifyPropertyChanged("QuickBillSettingsAreValid");
					NotifyPropertyChanged("HasUnsavedQuickBillChanges");
                    NotifyPropertyChanged("HasQuickBillChanges");
				}
			}
		}

		public bool Discover
		{
			get { return CurrentAccount?.Discover == true; }
			set
			{
				if (value != CurrentAccount.Discover)
				{
					CurrentAccount.Discover = value;

					NotifyPropertyChanged("Discover");
					NotifyPropertyChanged("ShowNoCreditCardsSelectedWarning");
					NotifyPropertyChanged("QuickBillSettingsAreValid");
					NotifyPropertyChanged("HasUnsavedQuickBillChanges");
                    NotifyPropertyChanged("HasQuickBillChanges");
				}
			}
		}

		public bool Amex
		{
			get { return CurrentAccount?.Amex == true; }
			set
			{
				if (value != CurrentAccount.Amex)
				{
					CurrentAccount.Amex = value;

					NotifyPropertyChanged("Amex");
					NotifyPropertyChanged("ShowNoCreditCardsSelectedWarning");
					NotifyPropertyChanged("QuickBillSettingsAreValid");
					NotifyPropertyChanged("HasUnsavedQuickBillChanges");
                    NotifyPropertyChanged("HasQuickBillChanges");
				}
			}
		}

		/// <summary>
		/// Lifted comparisons make a null account yield false, so the warning shows only for an
		/// existing account with all four brands off. For example, Visa true with the rest false
		/// gives no warning.
		/// </summary>
		public bool ShowNoCreditCardsSelectedWarning
		{
			get { return CurrentAccount?.Mastercard == false &&
						 CurrentAccount?.Visa == false &&
						 CurrentAccount?.Discover == false &&
						 CurrentAccount?.Amex == false; }
		}

		/// <summary>
		/// The ID also feeds ButtonsAreEnabled, so the three enable-button states are re-notified.
		/// </summary>
		public string AccountId
		{
			get { return CurrentAccount?.AccountId; }
			set
			{
				if (value != CurrentAccount.AccountId)
				{
					CurrentAccount.AccountId = value;
					NotifyPropertyChanged("AccountId");
					NotifyPropertyChanged("QuickBillSettingsAreValid");
					NotifyPropertyChanged("HasUnsavedQuickBillChanges");
                    NotifyPropertyChanged("HasQuickBillChanges");
					NotifyPropertyChanged("EnableEStatementsButton");
					NotifyPropertyChanged("EnableMailButton");
					NotifyPropertyChanged("EnableTextButton");
				}
			}
		}

		public bool DefaultAccount
		{
			get { return CurrentAccount?.Default == true; }
			set
			{
				if (value != CurrentAccount.Default)
				{
					CurrentAccount.Default = value;

					NotifyPropertyChanged("DefaultAccount");
					NotifyPropertyChanged("QuickBillSettingsAreValid");
					NotifyPropertyChanged("HasUnsavedQuickBillChanges");
                    NotifyPropertyChanged("HasQuickBillChanges");
					NotifyPropertyChanged("EnableEStatementsButton");
					NotifyPropertyChanged("EnableMailButton");
					NotifyPropertyChanged("EnableTextButton");
				}
			}
		}

		/// <summary>
		/// Kept on the view model, not on the account. Switching to an account whose Default is
		/// already true sets this false.
		/// </summary>
		public bool DefaultAccountEnabled
		{
			get { return defaultAccountEnabled; }
			set
			{
				if (value != defaultAccountEnabled)
				{
					defaultAccountEnabled = value;
					NotifyPropertyChanged("DefaultAccountEnabled");
				}
			}
		}

		public string AccountName
		{
			get { return CurrentAccount?.Name; }
			set
			{
				if (value != CurrentAccount.Name)
				{
					CurrentAccount.Name = value;

					NotifyPropertyChanged("AccountName");
					NotifyPropertyChanged("QuickBillSettingsAreValid");
					NotifyPropertyChanged("HasUnsavedQuickBillChanges");
                    NotifyPropertyChanged("HasQuickBillChanges");
					NotifyPropertyChanged("EnableEStatementsButton");
					NotifyPropertyChanged("EnableMailButton");
					NotifyPropertyChanged("EnableTextButton");
				}
			}
		}

		/// <summary>
		/// Decides whether the ID is editable and whether a password is required for validity and
		/// for the enable buttons.
		/// </summary>
		public bool IsNewAccount
		{
			get { return isNewAccount; }
			set
			{
				if (value != isNewAccount)
				{
					isNewAccount = value;

					NotifyPropertyChanged("IsNewAccount");

					NotifyPropertyChanged("AccountIdReadOnly");
					NotifyPropertyChanged("ShowAccountVerified");
					NotifyPropertyChanged("ShowAccountVerifying");
					NotifyPropertyChanged("ShowAccountError");
					NotifyPropertyChanged("Password");
					NotifyPropertyChanged("PasswordChar");
					NotifyPropertyChanged("EnableEStatementsButton");
					NotifyPropertyChanged("EnableMailButton");
					NotifyPropertyChanged("EnableTextButton");
					NotifyPropertyChanged("QuickBillSettingsAreValid");
				}
			}
		}

		public bool AccountIdReadOnly
		{
			get { return !IsNewAccount; }
		}

		/// <summary>
		/// A null list gives a null count, which compares false, so both null and empty lists hide
		/// the menu.
		/// </summary>
		public Visibility MenuVisible
		{
			get { return (Accounts?.Count > 0) ? Visibility.Visible : Visibility.Hidden; }
		}

		/// <summary>
		/// Setting the status refreshes the three account-state indicators and the error text
		/// binding.
		/// </summary>
		public SaveSettingsStatus Status
		{
			get { return status; }
			set
			{
				if (value != status)
				{
					status = value;

					NotifyPropertyChanged("Status");
					NotifyPropertyChanged("ShowAccountError");
					NotifyPropertyChanged("ShowAccountVerifying");
					NotifyPropertyChanged("ShowAccountVerified");
					NotifyPropertyChanged("AccountErrorText");
				}
			}
		}

		public bool ShowAccountError
		{
			get { return Status == SaveSettingsStatus.QbError; }
		}

		public bool ShowAccountVerifying
		{
			get { return Status == SaveSettingsStatus.QbVerifying; }
		}

		public bool ShowAccountVerified
		{
			// Uses >=, so every status value ordered at or after QbVerified shows as verified.
			get { return Status >= SaveSettingsStatus.QbVerified; }
		}

		public string AccountErrorText
		{
			get { return accountErrorText; }
			set
			{
				if (value != accountErrorText)
				{
					accountErrorText = value;
					NotifyPropertyChanged("AccountErrorText");
				}
			}
		}

		public char PasswordChar
		{
			get { return '*'; }
		}

		public string Password
		{
			get { return CurrentAccount?.Password; }
			set
			{
				if (value != CurrentAccount.Password)
				{
					CurrentAccount.Password = value;

					NotifyPropertyChanged("Password");
					NotifyPropertyChanged("QuickBillSettingsAreValid");
					NotifyPropertyChanged("HasUnsavedQuickBillChanges");
                    NotifyPropertyChanged("HasQuickBillChanges");
					NotifyPropertyChanged("EnableEStatementsButton");
					NotifyPropertyChanged("EnableMailButton");
					NotifyPropertyChanged("EnableTextButton");
				}
			}
		}

		/// <summary>
		/// An ID made only of whitespace counts as missing.
		/// </summary>
		public bool IsAccountIdValid
		{
			get { return !string.IsNullOrWhiteSpace(AccountId); }
		}

		public bool IsPasswordValid
		{
			get { return !string.IsNullOrWhiteSpace(Password); }
		}

		/// <summary>
		/// Created on first access and cached, as the other commands are.
		/// </summary>
		public ICommand RemoveCommand
		{
			get
			{
				return removeCommand ?? (removeCommand = CommandFactory.Make(Remove));
			}
		}

		/// <summary>
		/// The local list and selection change only when the controller reports Success. Any other
		/// result leaves both as they were.
		/// </summary>
		void Remove()
		{
			RemoveQuickBillAccountResult result = RemoveQuickBillAccountController.Factory.Make().Execute(CurrentAccount.AccountId);

			if (result == RemoveQuickBillAccountResult.Success)
			{
				bool wasDefault = RemoveAccount();

				SetCurrentAccountOnRemoval(wasDefault);
			}
		}

		/// <summary>
		/// Removes the first account whose ID matches the current one. It returns that account's
		/// Default flag so the default can pass to the next account, or false when no match exists.
		/// </summary>
		bool RemoveAccount()
		{
			QuickBillAccount accountToRemove =
				Accounts.Find(
					a => {
						return a.AccountId == currentAccount.AccountId;
					});

			if (accountToRemove == null)
			{
				return false;
			}

			bool wasDefault = accountToRemove.Default;
			Accounts.Remove(accountToRemove);
			return wasDefault;
		}

		/// <summary>
		/// If accounts remain, the first one becomes current and also becomes default when the
		/// removed one was. For example, removing default A from [A, B] leaves B current with
		/// DefaultAccount true. CurrentAccount is set before DefaultAccount because DefaultAccount
		/// writes into the current account.
		/// </summary>
		void SetCurrentAccountOnRemoval(bool wasDefault)
		{
			if (Accounts.Count > 0)
			{
				CurrentAccount = Accounts[0];
				DefaultAccount = wasDefault || CurrentAccount.Default;
				IsNewAccount = false;
				Status = SaveSettingsStatus.QbVerified;
			}
			else
			{
				// With no accounts left, a blank account is prepared for entry as a new default.
				// DefaultAccount is set last so it writes to this new object.
				CurrentAccount = new QuickBillAccount();
				IsNewAccount = true;
				Status = SaveSettingsStatus.Undefined;
				DefaultAccount = true;
			}

			// Worldpay fields must follow the account that is now current.
			ReloadWorldpaySettings();
		}

		public ICommand InformationLinkCommand
		{
			get
			{
				return informationLinkCommand ?? (informationLinkCommand = CommandFactory.Make(InformationLink));
			}
		}

		/// <summary>
		/// Opens a fixed web address with the system's default handler through Process.Start.
		/// </summary>
		public void InformationLink()
		{
			Process.Start("http://www.statements-vendor.example/estatements");
		}

		public ICommand ViewQuickBillInvoiceCommand
		{
			get
			{
				return viewQuickBillInvoiceCommand ?? (viewQuickBillInvoiceCommand = CommandFactory.Make(ViewQuickBillInvoice));
			}
		}

		public void ViewQuickBillInvoice()
		{
			Process.Start("http://www.statements-vendor.example/epay");
		}

		public ICommand EnableEstatementsCommand
		{
			get
			{
				return enableEstatementsCommand ?? (enableEstatementsCommand = CommandFactory.Make(EnableEstatements));
			}
		}

		/// <summary>
		/// Checks with the controller whether email statements are enabled for the entered ID and
		/// password. The error text is set on every result, but SetErrorLabel hides it on Success.
		/// Setting EstatementsEnabled also adds or removes email in the delivery method.
		/// </summary>
		void EnableEstatements()
		{
			EnableStatementsResult result =
				EnableEStatementsController.Factory.Make().IsEstatementsAccountEnabled(AccountId, Password);
			
			UpdateEStatementErrorMessage(result);

			SetErrorLabel(result);

			EstatementsEnabled = result == EnableStatementsResult.Success;
		}

		/// <summary>
		/// Any result other than Success shows the label with whatever text was set just before.
		/// </summary>
		void SetErrorLabel(EnableStatementsResult result)
		{
			switch (result)
			{
				case EnableStatementsResult.Success:
					ShowFeatureNotEnabledErrorLabel = false;
					break;
				default:
					ShowFeatureNotEnabledErrorLabel = true;
					break;
			}
		}

		public ICommand EnableMailedStatementsCommand
		{
			get
			{
				return enableMailedStatementsCommand ?? (enableMailedStatementsCommand = CommandFactory.Make(EnableMailedStatements));
			}
		}

		/// <summary>
		/// Follows the same order as EnableEstatements: error text, then label, then the channel
		/// flag, which also updates the mail part of the delivery method.
		/// </summary>
		void EnableMailedStatements()
		{
			var result = EnableEStatementsController.Factory.Make().IsMailedStatementsAccountEnabled(AccountId, Password);

			UpdateMailedErrorMessage(result);
			
			SetErrorLabel(result);
			
			MailedStatementsEnabled = result == EnableStatementsResult.Success;
		}


		public ICommand EnableTextStatementsCommand
		{
			get
			{
				return enableTextStatementsCommand ?? (enableTextStatementsCommand = CommandFactory.Make(EnableTextStatements));
			}
		}

		/// <summary>
		/// Uses a separate text-statements controller, but follows the same text, label and flag
		/// sequence.
		/// </summary>
		void EnableTextStatements()
		{
			EnableStatementsResult result = SetTextStatementsEnabledController.Factory.Make().EnableTextStatements(AccountId, Password);

			UpdateTextStatementErrorMessage(result);

			SetErrorLabel(result);

			TextStatementsEnabled = result == EnableStatementsResult.Success;
		}

		public ICommand DisableTextStatementsCommand
		{
			get
			{
				return disableTextStatementsCommand ?? (disableTextStatementsCommand = CommandFactory.Make(DisableTextStatements));
			}
		}

		/// <summary>
		/// Whatever the controller returns, text statements and text consent are cleared locally.
		/// Only a non-Success result shows the failure message. Consent is written straight to the
		/// account, so TextAgreementCheckboxChecked raises no notification from here.
		/// </summary>
		void DisableTextStatements()
		{
			EnableStatementsResult result = SetTextStatementsEnabledController.Factory.Make().DisableTextStatements(AccountId, Password);

			if (result != EnableStatementsResult.Success)
			{
				FeatureNotEnabledErrorText = "Could not unregister QuickBill Text for this account. Please call to disable QuickBill Text for your account.";
				ShowFeatureNotEnabledErrorLabel = true;
			}
			else
			{
				ShowFeatureNotEnabledErrorLabel = false;
			}
			
			TextStatementsEnabled = false;
			CurrentAccount.TextConsentGiven = false;
		}

		/// <summary>
		/// The parameter is an object, so only a boxed EnableStatementsResult equal to Undefined
		/// gets the connection message. Any other value gets the feature-not-enabled text.
		/// </summary>
		private void UpdateTextStatementErrorMessage(object result)
		{
			if (result is EnableStatementsResult && (EnableStatementsResult)result == EnableStatementsResult.Undefined)
			{
				FeatureNotEnabledErrorText = checkYourInternetConnection;
			}
			else
			{
				FeatureNotEnabledErrorText =
					"Feature not enabled. Please call number above to activate QuickBill Text for your account.";
			}
		}

		private void UpdateMailedErrorMessage(object result)
		{
			if (result is EnableStatementsResult && (EnableStatementsResult)result == EnableStatementsResult.Undefined)
			{
				FeatureNotEnabledErrorText = checkYourInternetConnection;
			}
			else
			{
				FeatureNotEnabledErrorText =
					"Feature not enabled. Please call number above to activate QuickBill Mail for your account.";
			}
		}

		/// <summary>
		/// Undefined is the only result treated as a connection failure. Every other result,
		/// Success included, gets the feature-not-enabled text.
		/// </summary>
		private void UpdateEStatementErrorMessage(EnableStatementsResult result)
		{
			if (result == EnableStatementsResult.Undefined)
			{
				FeatureNotEnabledErrorText = checkYourInternetConnection;
			}
			else
			{
				FeatureNotEnabledErrorText =
					"Feature not enabled. Please call number above to activate QuickBill Email for your account.";
			}
		}

		public string FeatureNotEnabledErrorText
		{
			get { return featureNotEnabledErrorText; }
			set
			{
				if (value != featureNotEnabledErrorText)
				{
					featureNotEnabledErrorText = value;
					NotifyPropertyChanged("FeatureNotEnabledErrorText");
				}
			}
		}

		public bool ShowFeatureNotEnabledErrorLabel
		{
			get { return showFeatureNotEnabledErrorLabel; }
			set
			{
				if (value != showFeatureNotEnabledErrorLabel)
				{
					showFeatureNotEnabledErrorLabel = value;
					NotifyPropertyChanged("ShowFeatureNotEnabledErrorLabel");
				}
			}
		}

		/// <summary>
		/// EmailSelected is set before the account flag so the email option enters or leaves
		/// SelectedDeliveryMethod in step with the channel. EmailSelected is notified again
		/// afterwards because its getter also checks this flag.
		/// </summary>
		public bool EstatementsEnabled
		{
			get { return CurrentAccount?.EstatementsEnabled == true; }
			set
			{
				if (CurrentAccount.EstatementsEnabled != value)
				{
					EmailSelected = value;
					CurrentAccount.EstatementsEnabled = value;

					NotifyPropertyChanged("EstatementsEnabled");
					NotifyPropertyChanged("EmailSelected");
					NotifyPropertyChanged("QuickBillOnlinePaymentSettingsRowHeight");
					NotifyPropertyChanged("EnableButtonsRowHeight");
					NotifyPropertyChanged("QuickBillSettingsAreValid");
					NotifyPropertyChanged("HasUnsavedQuickBillChanges");
				}
			}
		}

		/// <summary>
		/// Works like EstatementsEnabled for the mail option and the mail settings row.
		/// </summary>
		public bool MailedStatementsEnabled
		{
			get { return CurrentAccount?.MailedStatementsEnabled == true; }
			set
			{
				if (CurrentAccount.MailedStatementsEnabled != value)
				{
					MailSelected = value;
					CurrentAccount.MailedStatementsEnabled = value;

					NotifyPropertyChanged("MailedStatementsEnabled");
					NotifyPropertyChanged("MailSelected");
					NotifyPropertyChanged("QuickBillMailSettingsRowHeight");
					NotifyPropertyChanged("EnableButtonsRowHeight");
					NotifyPropertyChanged("QuickBillSettingsAreValid");
					NotifyPropertyChanged("HasUnsavedQuickBillChanges");
					NotifyPropertyChanged("QuickBillOnlinePaymentSettingsRowHeight");
				}
			}
		}
		
		/// <summary>
		/// Works like EstatementsEnabled for the text option. It also refreshes the text button's
		/// visibility and the text row height.
		/// </summary>
		public bool TextStatementsEnabled
		{
			get { return CurrentAccount?.TextStatementsEnabled == true; }
			set
			{
				if (CurrentAccount.TextStatementsEnabled != value)
				{
					TextSelected = value;
					CurrentAccount.TextStatementsEnabled = value;

					NotifyPropertyChanged("TextStatementsEnabled");
					NotifyPropertyChanged("TextSelected");
					NotifyPropertyChanged("TextButtonVisible");
					NotifyPropertyChanged("QuickBillOnlinePaymentSettingsRowHeight");
					NotifyPropertyChanged("QuickBillTextSettingsRowHeight");
					NotifyPropertyChanged("EnableButtonsRowHeight");
					NotifyPropertyChanged("QuickBillSettingsAreValid");
					NotifyPropertyChanged("HasUnsavedQuickBillChanges");
				}
			}
		}

		/// <summary>
		/// Every condition must hold: not saving, non-blank ID, at least one channel enabled, a
		/// non-blank password for new accounts, and a delivery method ordered above
		/// PracticeDefault. For example, an existing account with only mail enabled and Mail
		/// selected is valid even with an empty password.
		/// </summary>
		bool quickBillSettingsAreValid
		{
			get
			{
				if (!Saving && IsAccountIdValid && (EstatementsEnabled || MailedStatementsEnabled || TextStatementsEnabled) && ((IsNewAccount && IsPasswordValid) || !IsNewAccount) && SelectedDeliveryMethod > DeliveryMethod.PracticeDefault)
				{
					return true;
				}

				return false;
			}
		}

		public bool QuickBillSettingsAreValid
		{
			get { return quickBillSettingsAreValid; }
		}

		/// <summary>
		/// Disables account management while a save or switch is running.
		/// </summary>
		public bool ManageButtonEnabled => !Saving;

		public WorldpaySettingsViewModel WorldpaySettingsViewModel
		{
			get { return worldpaySettingsViewModel; }
			set
			{
				if (value != worldpaySettingsViewModel)
				{
					worldpaySettingsViewModel = value;
					NotifyPropertyChanged("WorldpaySettingsViewModel");
					NotifyPropertyChanged("QuickBillSettingsAreValid");
					NotifyPropertyChanged("HasUnsavedQuickBillChanges");
                    NotifyPropertyChanged("HasQuickBillChanges");
				}
			}
		}


		/// <summary>
		/// Save writes this value: false at once on a Worldpay failure, otherwise inside the
		/// background task. Readers need savingTask to finish before the value is final.
		/// </summary>
		public bool SavedSuccessfully { get; set; }

		public ICommand SaveCommand
		{
			get
			{
				return saveCommand ?? (saveCommand = CommandFactory.Make<SaveWorldpayParameters>(Save));
			}
		}

		/// <summary>
		/// The Saving guard drops calls made while a save or switch is already in progress.
		/// </summary>
		void Save(SaveWorldpayParameters parameters)
		{
			if (Saving)
			{
				return;
			}

			Saving = true;

			// The Worldpay save runs synchronously through its own command, using this account's
			// ID and password as the data key.
			if (WorldpaySettingsViewModel.HasUnsavedWorldpayChanges)
			{
				WorldpaySettingsViewModel.DataId =
					new QuickBillDataId() { AccountId = AccountId, Password = Password };
				WorldpaySettingsViewModel.SaveCommand.Execute(parameters);

				// A Worldpay failure stops the whole save before any account data is sent, and it
				// resets Saving so the user can retry.
				if (SavingWorldpayCredentialsFails())
				{
					Saving = false;
					SavedSuccessfully = false;
				
					return;
				}

				// The Worldpay registration code is stored on the account so the account save
				// below includes it.
				CurrentAccount.RegistrationCode = WorldpaySettingsViewModel.RegistrationCode;
			}

			// Stored so CanSwitchAccount can wait for this save to finish.
			savingTask = Task.Factory.StartNew(
				() =>
				{
					// Copies the Worldpay registration choice into the account just before saving,
					// so the controller sees the current checkbox value.
					CurrentAccount.EnableEStatementsPayments = WorldpaySettingsViewModel.RegisterWorldpayCredentials;
					var result = SaveQuickBillSettingsController.Factory.Make().Execute(CurrentAccount, isNewAccount, this);
				
					if (result.Result == SaveQuickBillSettingsResult.Success)
					{
						// After a successful save the account is no longer new. The stored
						// delivery method is then cleaned and persisted.
						IsNewAccount = false;
						SaveDefaultDeliveryMethod();
						SavedSuccessfully = true;
					}
					else
					{
						ShowErrors(result);
						SavedSuccessfully = false;
					}

					// Runs on both outcomes, re-enabling buttons and validity.
					Saving = false;
				}
			);
		}

		/// <summary>
		/// Persists the delivery method only after disabled channels are removed from it. It
		/// records the result as the original, so HasQuickBillChanges stops seeing a difference.
		/// </summary>
		private void SaveDefaultDeliveryMethod()
		{
			if (!RemoveDisabledDeliveryMethods())
			{
				return;
			}

			OptionsProviderController.Factory.Make().SaveDeliveryMethod(SelectedDeliveryMethod);
			OriginalDeliveryMethod = SelectedDeliveryMethod;
		}

		/// <summary>
		/// Removes each option whose channel is off. For example, Email plus Text with text
		/// disabled becomes Email only. If nothing remains, the value equals PracticeDefault, an
		/// account error is shown and false stops the persist step.
		/// </summary>
		private bool RemoveDisabledDeliveryMethods()
		{
			if (!EstatementsEnabled && DeliveryMethodHelper.IsEmailSelected(SelectedDeliveryMethod))
			{
				SelectedDeliveryMethod = DeliveryMethodHelper.SetEmailSelected(SelectedDeliveryMethod, false);
			}

			if (!MailedStatementsEnabled && DeliveryMethodHelper.IsMailSelected(SelectedDeliveryMethod))
			{
				SelectedDeliveryMethod = DeliveryMethodHelper.SetMailSelected(SelectedDeliveryMethod, false);
			}

			if (!TextStatementsEnabled && DeliveryMethodHelper.IsTextSelected(SelectedDeliveryMethod))
			{
				SelectedDeliveryMethod = DeliveryMethodHelper.SetTextSelected(SelectedDeliveryMethod, false);
			}

			if (SelectedDeliveryMethod == DeliveryMethod.PracticeDefault)
			{
				ShowErrors(new QuickBillAccountResponse { AccountError = true,
					AccountIdWithError = CurrentAccount.AccountId,
					Message = "Default Delivery Method is required."
					});
				return false;
			}

			return true;
		}
		
		/// <summary>
		/// Fails only when online payments are on for the account and Worldpay registration did not
		/// succeed. With payments off it never fails. It reads the account flag as
		/// HasQuickBillChanges or the save task last copied it.
		/// </summary>
		bool SavingWorldpayCredentialsFails()
		{
			return CurrentAccount.EnableEStatementsPayments &&
				WorldpaySettingsViewModel.RegistrationStatus != RegistrationStatus.Success;
		}

		/// <summary>
		/// Toggled around saves and account switches. It drives validity, change state, the manage
		/// button and the enable buttons.
		/// </summary>
		public bool Saving
		{
			get { return saving; }
			set
			{
				if (value != saving)
				{
					saving = value;
					NotifyPropertyChanged("Saving");
					NotifyPropertyChanged("QuickBillSettingsAreValid");
					NotifyPropertyChanged("HasUnsavedQuickBillChanges");
					NotifyPropertyChanged("HasQuickBillChanges");
					NotifyPropertyChanged("ManageButtonEnabled");
					NotifyPropertyChanged("EnableEStatementsButton");
					NotifyPropertyChanged("EnableMailButton");
					NotifyPropertyChanged("EnableTextButton");
				}
			}
		}

		/// <summary>
		/// Messages over 80 characters are cut to 80 and followed by "...". For example, a
		/// 100-character message shows as 83 characters. Only responses flagged as account errors
		/// change the status and text. Others leave the screen unchanged.
		/// </summary>
		void ShowErrors(QuickBillAccountResponse result)
		{
			string errorString = result.Message.Length > 80 ? result.Message.Substring(0, 80) + "..." : result.Message;

			if (result.AccountError)
			{
				SetStatus(SaveSettingsStatus.QbError);
				AccountErrorText = errorString;
			}
		}

		/// <summary>
		/// Does nothing while Saving is set. The switch runs on a background task and first offers
		/// to save pending changes. The account changes only if the ID exists in Accounts. Worldpay
		/// settings are reloaded either way, for whichever account is then current.
		/// </summary>
		public void SetCurrentAccountOnSwitch(string accountId, SaveWorldpayParameters parameters)
		{
			if (!Saving)
			{
				Saving = true;

				Task.Factory.StartNew(
					() =>
					{
						if (CanSwitchAccount(parameters) && NewAccountIsValid(accountId))
						{
							CurrentAccount =
								Accounts.Find(
									a => {
										return a.AccountId == accountId;
									});

							IsNewAccount = false;
							Status = SaveSettingsStatus.QbVerified;
							// An account that is already default cannot have its default checkbox
							// used.
							DefaultAccountEnabled = !CurrentAccount.Default;
						}
						
						
						ReloadWorldpaySettings();

						Saving = false;
					});
			}
		}

		/// <summary>
		/// Fetches stored Worldpay settings for the current account's credentials and copies the
		/// token, account ID and acceptor ID into the Worldpay view model. The full reloaded object
		/// becomes that view model's saved baseline. WorldpaySettingsViewModel and CurrentAccount
		/// must both be set.
		/// </summary>
		private void ReloadWorldpaySettings()
		{
			var settingsReloadController = ReloadWorldpaySettingsController.Factory.Make();

			var dataId = new QuickBillDataId() { AccountId = CurrentAccount.AccountId, Password = CurrentAccount.Password };

			var reloadedSettings = settingsReloadController.Reload(dataId);

			WorldpaySettingsViewModel.AccountTokenText = reloadedSettings.AccountToken;

			WorldpaySettingsViewModel.AccountIdText = reloadedSettings.AccountId;

			WorldpaySettingsViewModel.AcceptorIdText = reloadedSettings.AcceptorId;

			WorldpaySettingsViewModel.RegisterWorldpayCredentials = CurrentAccount.EnableEStatementsPayments;

			WorldpaySettingsViewModel.SavedGlobalWorldpaySettings = reloadedSettings;

		}

		/// <summary>
		/// True when an account with this ID exists in Accounts.
		/// </summary>
		bool NewAccountIsValid(string accountId)
		{
			return Accounts.Find(
				a => {
					return a.AccountId == accountId;
				}) != null;
		}

		public IPermissionsUseCase PermissionsUseCase { get; set; }

		/// <summary>
		/// Always returns true. When there are unsaved changes and the user chooses to save, Saving
		/// is cleared so Save's guard lets the call through. The code waits for the save task, then
		/// sets Saving again so the switch continues under the guard. If Save returned early, the
		/// wait is on an earlier task or skipped when none exists.
		/// </summary>
		bool CanSwitchAccount(SaveWorldpayParameters parameters)
		{
			if (HasUnsavedChanges() && SaveQuickBillSettingsController.Factory.Make().UserWantsToSaveChanges())
			{
				Saving = false;
				Save(parameters);
				savingTask?.Wait();
				Saving = true;
			}

			return true;
		}

		/// <summary>
		/// Worldpay edits count as unsaved only while email statements are enabled. Otherwise only
		/// account and delivery-method changes count.
		/// </summary>
		public bool HasUnsavedChanges()
		{
			if (EstatementsEnabled == true &&
				WorldpaySettingsViewModel.HasUnsavedChanges())
			{
				return true;
			}

			return HasQuickBillChanges();
		}

		/// <summary>
		/// Each binding refresh of this property runs HasQuickBillChanges, including its write to
		/// the account.
		/// </summary>
		public bool HasUnsavedQuickBillChanges
		{
			get { return HasQuickBillChanges(); }
		}

		/// <summary>
		/// Reports no changes until the Worldpay view model is assigned, whatever else was edited.
		/// A changed delivery method counts on its own. Otherwise the registration flag is copied
		/// into the account before the controller compares it, so this check also changes account
		/// state.
		/// </summary>
		bool HasQuickBillChanges()
		{
			if (worldpaySettingsViewModel == null)
			{
				return false;
			}

			if (OriginalDeliveryMethod != SelectedDeliveryMethod)
			{
				return true;
			}

			CurrentAccount.EnableEStatementsPayments = WorldpaySettingsViewModel.RegisterWorldpayCredentials;
			
			return SaveQuickBillSettingsController.Factory.Make().HasUnsavedChanges(CurrentAccount, IsNewAccount);
		}

		/// <summary>
		/// For example, ID "1234" with name "Main" gives "1234 - Main". A blank or whitespace name
		/// gives just "1234".
		/// </summary>
		public string BuildMenuItemName(QuickBillAccount account)
		{
			if (!string.IsNullOrWhiteSpace(account.Name))
			{
				return account.AccountId + " - " + account.Name;
			}

			return account.AccountId;
		}


		/// <summary>
		/// Public entry point for changing the status. ShowErrors uses it to show account errors.
		/// </summary>
		public void SetStatus(SaveSettingsStatus status)
		{
			Status = status;
		}

		/// <summary>
		/// Baseline for detecting a changed delivery method. It is updated after a successful save
		/// and raises no notification.
		/// </summary>
		public DeliveryMethod OriginalDeliveryMethod { get; set; }

		public DeliveryMethod SelectedDeliveryMethod
		{
			get
			{
				return selectedDeliveryMethod;
			}

			set
			{
				if (value != selectedDeliveryMethod)
				{
					selectedDeliveryMethod = value;

					NotifyPropertyChanged("SelectedDeliveryMethod");
					NotifyPropertyChanged("QuickBillSettingsAreValid");
					NotifyPropertyChanged("HasUnsavedQuickBillChanges");
					NotifyPropertyChanged("HasQuickBillChanges");
				}
			}
		}

		/// <summary>
		/// Reports email as selected only when the email option is set and email statements are
		/// enabled. The setter changes only the delivery method.
		/// </summary>
		public bool EmailSelected
		{
			get
			{
				return DeliveryMethodHelper.IsEmailSelected(SelectedDeliveryMethod) && EstatementsEnabled;
			}
			set
			{
				SelectedDeliveryMethod = DeliveryMethodHelper.SetEmailSelected(SelectedDeliveryMethod, value);
			}
		}

		/// <summary>
		/// Same rule as EmailSelected for the mail option and mailed statements.
		/// </summary>
		public bool MailSelected
		{
			get
			{
				return DeliveryMethodHelper.IsMailSelected(SelectedDeliveryMethod) && MailedStatementsEnabled;
			}
			set
			{
				SelectedDeliveryMethod = DeliveryMethodHelper.SetMailSelected(SelectedDeliveryMethod, value);
			}
		}

		/// <summary>
		/// Same rule as EmailSelected for the text option and text statements.
		/// </summary>
		public bool TextSelected
		{
			get
			{
				return DeliveryMethodHelper.IsTextSelected(SelectedDeliveryMethod) && TextStatementsEnabled;
			}
			set
			{
				SelectedDeliveryMethod = DeliveryMethodHelper.SetTextSelected(SelectedDeliveryMethod, value);
			}
		}

		/// <summary>
		/// All three enable buttons share one rule from ButtonsAreEnabled.
		/// </summary>
		public bool EnableEStatementsButton { get { return ButtonsAreEnabled(); } }
		public bool EnableMailButton { get { return ButtonsAreEnabled(); } }
		public bool EnableTextButton { get { return ButtonsAreEnabled(); } }

		/// <summary>
		/// The online payment row is 260 high when any channel is enabled and collapses to 0 when
		/// none is.
		/// </summary>
		public int QuickBillOnlinePaymentSettingsRowHeight
		{
			get
			{
				if (!EstatementsEnabled && !TextStatementsEnabled && !MailedStatementsEnabled)
				{
					return 0;
				}
				return 260;
			}
		}
		/// <summary>
		/// The mail settings row is shown at 110 only while mailed statements are enabled.
		/// </summary>
		public int QuickBillMailSettingsRowHeight
		{
			get
			{
				if (!MailedStatementsEnabled)
				{
					return 0;
				}
				return 110;
			}
		}

		/// <summary>
		/// The text settings row is shown at 140 only while text statements are enabled.
		/// </summary>
		public int QuickBillTextSettingsRowHeight
		{
			get
			{
				if (!TextStatementsEnabled)
				{
					return 0;
				}
				return 140;
			}
		}

		/// <summary>
		/// The enable-buttons area stays 150 high while any channel is still off and collapses to 0
		/// once all three are enabled.
		/// </summary>
		public int EnableButtonsRowHeight
		{
			get
			{
				if (!EstatementsEnabled || !MailedStatementsEnabled || !TextStatementsEnabled)
				{
					return 150;
				}

				return 0;
			}
		}

		/// <summary>
		/// The warning is hidden whenever the consent checkbox is checked.
		/// </summary>
		public bool HideTextAgreementWarning
		{
			get { return !TextAgreementCheckboxChecked; }
		}

		public bool TextAgreementCheckboxChecked
		{
			get { return CurrentAccount?.TextConsentGiven == true; }
			set
			{
				if (CurrentAccount.TextConsentGiven != value)
				{
					CurrentAccount.TextConsentGiven = value;
					NotifyPropertyChanged("TextAgreementCheckboxChecked");
					NotifyPropertyChanged("QuickBillSettingsAreValid");
					NotifyPropertyChanged("HasUnsavedQuickBillChanges");
					NotifyPropertyChanged("HideTextAgreementWarning");
				}
			}
		}

		public ICommand OpenTextConsentDialogCommand
		{
			get
			{
				return openTextConsentDialogCommand ?? (openTextConsentDialogCommand = CommandFactory.Make(OpenTextConsentDialog));
			}
		}

		/// <summary>
		/// Once text statements are enabled, the button to enable them is hidden.
		/// </summary>
		public bool TextButtonVisible
		{
			get { return !TextStatementsEnabled; }
		}

		void OpenTextConsentDialog()
		{
			OpenTextConsentController.Factory.Make().Execute();
		}

		/// <summary>
		/// Same as the validity rule without the channel and delivery-method checks. A new account
		/// needs a non-blank password, and an existing one needs only its ID.
		/// </summary>
		bool ButtonsAreEnabled()
		{
			return !Saving && IsAccountIdValid && ((IsNewAccount && IsPasswordValid) || !IsNewAccount);
		}
	}
}
