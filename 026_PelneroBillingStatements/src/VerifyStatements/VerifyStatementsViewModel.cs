/*
 * Drives the statement-verification screen: callers supply BillingStatements, Connection, the
 * QuickBill users and AccountState, and the view binds to derived labels, images, tooltips and
 * commands. Choosing a QuickBill user revalidates the account, clears the cached color and
 * account, and copies that account's channel switches onto every statement. Per-row channel
 * toggles go through the Set* methods, which restart a short one-shot timer so totals are
 * recounted once after a burst of changes. Selecting a row loads guarantor notes and a formatted
 * preview; Send records Ok and saves the statements.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Timers;
using System.Windows.Input;
using Pelnero.BillingStatements.Education;
using Pelnero.BillingStatements.Entities;
using Pelnero.BillingStatements.FormatStatement;
using Pelnero.BillingStatements.Properties;
using Pelnero.BillingStatements.QuickBillUser;
using Pelnero.BillingStatements.Settings;
using Brivino.Core;
using Brivino.Core.UI;
using Brivino.Gui.Mvvm;
using Pelnero.BillingStatements.VerifyStatements.ViewModels;
using Rallato.Persist.Common;
using Rallato.Common.QuickBill;
using Rallato.Shared.Legacy;
using Timer = System.Timers.Timer;

namespace Pelnero.BillingStatements.VerifyStatements
{
    public class VerifyStatementsViewModel : BaseViewModel
    {
        /// <summary>
        /// Consent dialog used by AddTextConsent; its ShowDialog result decides whether consent is
        /// applied to the statements.
        /// </summary>
        private ITextConsentViewModel _textConsentViewModel;
        /// <summary>
        /// Tab indexes passed to the payment-settings launcher by ManageAccounts: the QuickBill tab
        /// normally, the import tab when AccountState is MissingEtransAccount.
        /// </summary>
        private const int QUICKBILL_SETTINGS_TAB = 2;
        private const int IMPORT_SETTINGS_TAB = 5;
        /// <summary>
        /// Cache behind CurrentQuickBillAccount; SetQuickBillUserId clears it so the next read
        /// looks up the newly selected user.
        /// </summary>
        private QuickBillUserInfo currentQuickBillAccount;
        private string formattedStatement;

        /// <summary>
        /// Cache behind StatementColor; null or blank means it is fetched again on the next read.
        /// </summary>
        private string statementColor;
        private int toSendCount;
        private string selectedGuarantor;

        /// <summary>
        /// Returned by the note-text getters in place of the stored text whenever
        /// ShowGuarantorNotes is false.
        /// </summary>
        private const string CANNOT_SHOW_GUARANTOR_NOTES_MESSAGE = "<May not be viewed according to your security option rights>";

        private string accountNoteText;
        private string billingStatementNoteText;
        private string billingStatementNoteDate;
        private string selectedUserId;
        /// <summary>
        /// Starts true, so the first preview uses the configured StatementType rather than the
        /// e-statement layout.
        /// </summary>
        private bool mailPreviewSelected = true;
        private bool isEditing;

        private ICommand cancelCommand;
        private ICommand sendCommand;
        private ICommand helpCommand;
        private ICommand launchLedgerCommand;
        private ICommand manageAccountsCommand;
        private ICommand _addTextConsentCommand;
        /// <summary>
        /// Created lazily by EventTimer and used to debounce recounts of the marked statements.
        /// </summary>
        private Timer eventTimer;

        /// <summary>
        /// The instance is never replaced; SetQuickBillUserList clears and refills it in place.
        /// </summary>
        public BindingList<QuickBillUserInfo> QuickBillUsers { get; } = new BindingList<QuickBillUserInfo>();

        public string LaunchLedgerToolTipText { get; set; } = "Launch Ledger";
        public string HideGuarantorNotesPanelToolTipText { get; set; } = "Hide/Show Guarantor Notes Panel";
        public string HidePreviewPanelToolTipText { get; set; } = "Hide/Show Statement Preview Panel";
        public string ManageQbAccountsToolTipText { get; set; } = "Account Settings";
        private bool editButtonEnabled = true;

        public VerifyStatementsViewModel(IInvoker invoker, ITextConsentViewModel textConsentViewModel)
            : base(invoker)
        {
            _textConsentViewModel = textConsentViewModel;
        }

        public List<VerifyBillingStatement> BillingStatements { get; set; }

        /// <summary>
        /// Looks up the account whose Id equals selectedUserId on first read and caches it; a miss
        /// yields null, and because ?? sees that null again, the lookup is retried on every later
        /// read.
        /// </summary>
        private QuickBillUserInfo CurrentQuickBillAccount =>
            currentQuickBillAccount ??
            (currentQuickBillAccount = QuickBillUsers.FirstOrDefault(u => u.Id == selectedUserId));

        public bool OfficeConsent => CurrentQuickBillAccount.TextConsentGiven;
        /// <summary>
        /// These three channel flags read false when no account matches the selected id.
        /// </summary>
        public bool EStatementsEnabled => CurrentQuickBillAccount?.EStatementsEnabled == true;
        public bool MailedStatementsEnabled => CurrentQuickBillAccount?.MailedStatementsEnabled == true;
        public bool TextStatementsEnabled => CurrentQuickBillAccount?.TextStatementsEnabled == true;

        public bool MailPreviewSelected {
            get => mailPreviewSelected; 
            set
            {
                if (value != mailPreviewSelected)
                {
                    mailPreviewSelected = value;
                    NotifyPropertyChanged(nameof(MailPreviewButtonImage));
                    NotifyPropertyChanged(nameof(EmailPreviewButtonImage));
                }

            } 
        }

        readonly Regex validEmailRegex = new Regex(@"^([a-zA-Z0-9_\-\.\+]+)@([a-zA-Z0-9_\-\.]+)\.([a-zA-Z]{2,5})$");

        /// <summary>
        /// Header checkboxes read checked when no statement has the flag set to false; an empty
        /// list gives true, because All over no elements is true.
        /// </summary>
        public bool EmailColumnHeaderCheckState => BillingStatements.All(s => s.SendElectronically != false); 

        public bool MailColumnHeaderCheckState => BillingStatements.All(s => s.SendByMail != false);

        /// <summary>
        /// Each statement also needs OfficeConsent, so without consent this is false for any
        /// non-empty list yet still true for an empty one.
        /// </summary>
        public bool TextColumnHeaderCheckState => BillingStatements.All(s => s.SendByText != false && OfficeConsent);

        public string FormattedStatement
        {
            get { return formattedStatement; }
            set
            {
                if (formattedStatement == value)
                {
                    return;
                }
                formattedStatement = value;
                NotifyPropertyChanged(nameof(FormattedStatement));
            }
        }

        /// <summary>
        /// Fetched from the color controller for the selected QuickBill user and cached; a blank
        /// result is not treated as cached, so the controller is asked again on every read until it
        /// returns text.
        /// </summary>
        public string StatementColor
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(statementColor))
                {
                    return statementColor;
                }
                var getColorController = GetStatementColorController.Factory.Make();
                statementColor = getColorController.Execute(SelectedQuickBillUserId);
                return statementColor;
            }
        }

        /// <summary>
        /// Called from SetQuickBillUserId so that the next read fetches the color for the newly
        /// selected user.
        /// </summary>
        public void ResetStatementColor()
        {
            statementColor = null;
        }

        public StatementType StatementType { get; set; }

        /// <summary>
        /// Renders the preview for one statement: the email preview always uses the EStatement
        /// layout, while the mail preview uses the configured StatementType. The cached color and
        /// ShowGuarantorNotes are passed through, and setting FormattedStatement notifies the view
        /// only when the text differs.
        /// </summary>
        public void GetFormattedStatement(VerifyBillingStatement billingStatement)
        {
            var formatStatementController = FormatStatementController.Factory.Make();
            var statementType = StatementType.EStatement;
            if (MailPreviewSelected)
            {
                statementType = StatementType;
            }

            FormattedStatement = formatStatementController.Execute(billingStatement.OriginalStatement, statementType, StatementColor, ShowGuarantorNotes);
        }

        public IConnection Connection { get; set; }

        /// <summary>
        /// Loads the three note fields for the given id over Connection; callers pass a statement's
        /// PatientId. Each setter raises a change only when its value differs.
        /// </summary>
        public void GetGuarantorNoteInfo(int guarId)
        {
            var guarantorNotes = GuarantorNoteService.Factory.Make().Execute(guarId, Connection);
            AccountNoteText = guarantorNotes.AccountNote;
            BillingStatementNoteText = guarantorNotes.BillingStatementNote;
            BillingStatementNoteDate = guarantorNotes.BillingStatementUntilDate;
        }

        /// <summary>
        /// Replaces the list contents and refreshes MultipleUsersEnabled; it neither changes the
        /// selection nor revalidates the account.
        /// </summary>
        public void SetQuickBillUserList(List<QuickBillUserInfo> value)
        {
            QuickBillUsers.Clear();

            foreach(var user in value)
            {
                QuickBillUsers.Add(user);
            }

            NotifyPropertyChanged(nameof(MultipleUsersEnabled));
        }

        /// <summary>
        /// Example: with 3 statements marked totalling 125.5, the label reads "Statements to be
        /// Sent: 3, Total Amount: " followed by 125.5 in the current culture's currency format with
        /// two decimals.
        /// </summary>
        public string GroupBoxStatementsLabel => $"Statements to be Sent: {ToSendCount}, Total Amount: {TotalAmountLabel}";

        /// <summary>
        /// Has no change notification of its own; the screen picks up new totals through the
        /// notifications raised by the ToSendCount setter.
        /// </summary>
        private decimal TotalAmount { get; set; }

        public string TotalAmountLabel => $"{TotalAmount:C2}";

        /// <summary>
        /// The setter raises changes for both labels and SendEnabled, because all three depend on
        /// the count.
        /// </summary>
        public int ToSendCount
        {
            get { return toSendCount; }
            set
            {
                if (toSendCount == value)
                {
                    return;
                }
                toSendCount = value;
                NotifyPropertyChanged(nameof(GroupBoxStatementsLabel));
                NotifyPropertyChanged(nameof(TotalAmountLabel));
                NotifyPropertyChanged(nameof(SendEnabled));
            }
        }


        public string GroupBoxNotesLabel => "Guarantor Notes for: " + SelectedGuarantor;



        public string SelectedGuarantor
        {
            get { return selectedGuarantor; }
            set
            {
                if (selectedGuarantor == value)
                {
                    return;
                }

                selectedGuarantor = value;
                NotifyPropertyChanged(nameof(GroupBoxNotesLabel));
            }
        }

        public bool ShowGuarantorNotes { get; set; }

        /// <summary>
        /// While notes are hidden the getter returns the placeholder but the setter still stores
        /// the real text, so a read after ShowGuarantorNotes becomes true returns whatever was last
        /// loaded.
        /// </summary>
        public string AccountNoteText
        {
            get
            {
                if (!ShowGuarantorNotes)
                {
                    return CANNOT_SHOW_GUARANTOR_NOTES_MESSAGE;
                }
                return accountNoteText;
            }
            set
            {
                if (accountNoteText == value)
                {
                    return;
                }
                 
                accountNoteText = value;
                NotifyPropertyChanged(nameof(AccountNoteText));
            }
        }

        public string BillingStatementNoteText
        {
            get
            {
                if (!ShowGuarantorNotes)
                {
                    return CANNOT_SHOW_GUARANTOR_NOTES_MESSAGE;
                }
                return billingStatementNoteText;
            }
            set
            {
                if (billingStatementNoteText == value)
                {
                    return;
                }

                billingStatementNoteText = value;
                NotifyPropertyChanged(nameof(BillingStatementNoteText));
            }
        }

        /// <summary>
        /// Reads empty while notes are hidden, which makes UpdateBillingStatementGuarantorNote
        /// clear the statement's note.
        /// </summary>
        public string BillingStatementNoteDate
        {
            get
            {
                if (!ShowGuarantorNotes)
                {
                    return string.Empty;
                }
                return billingStatementNoteDate;
            }
            set
            {
                if (billingStatementNoteDate == value)
                {
                    return;
                }

                billingStatementNoteDate = value;
                NotifyPropertyChanged(nameof(BillingStatementNoteDate));
            }
        }

        /// <summary>
        /// A null value or the current id is ignored; otherwise the account is switched and its
        /// channel switches are copied to every statement. The per-statement delivery defaults are
        /// not reapplied here; UpdateStatementSendType does that.
        /// </summary>
        public string SelectedQuickBillUserId
        {
            get { return selectedUserId; }
            set
            {
                if (value != null && selectedUserId != value)
                {
                    SetQuickBillUserId(value);
                    SetEnableStatements();
                }
            }
        }

        public bool IsEditing
        {
            get { return isEditing; }
            set
            {
                if (value == isEditing)
                {
                    return;
                }

                isEditing = value;
                NotifyPropertyChanged(nameof(SendEnabled));
            }
        }

        /// <summary>
        /// Send is allowed only when at least one statement is marked, at least one QuickBill user
        /// exists, no edit is in progress, and the credentials are not in the Modified state.
        /// </summary>
        public bool SendEnabled { 
            get { 
                return (ToSendCount > 0 && QuickBillUsers.Count > 0 && !IsEditing && AccountState != AccountCredentialsState.Modified); }
        }

        public string Title { get; set; }

    
        public BrivinoDialogResult Result { get; set; }

        /// <summary>
        /// True only with two or more users; SetQuickBillUserList raises its change.
        /// </summary>
        public bool MultipleUsersEnabled => QuickBillUsers.Count > 1;

        public ICommand CancelCommand => cancelCommand ?? (cancelCommand = CommandFactory.Make(Cancel));

        public void Cancel()
        {
            Result = BrivinoDialogResult.Cancel;
        }

        public ICommand SendCommand => sendCommand ?? (sendCommand = CommandFactory.Make(Send));

        /// <summary>
        /// Sets Result to Ok before saving, then passes the whole list, including statements with
        /// no channel marked, to the save controller.
        /// </summary>
        public void Send()
        {
            Result = BrivinoDialogResult.Ok;
            var saveGuarantorRecordController = SaveGuarantorRecordController.Factory.Make();
            saveGuarantorRecordController.Execute(BillingStatements, Connection);
        }

        public ICommand HelpCommand => helpCommand ?? (helpCommand = CommandFactory.Make(LaunchHelp));

        public void LaunchHelp()
        {
            NotificationController.Factory.Make().Execute(true);
        }

        public ICommand LaunchLedgerCommand => launchLedgerCommand ?? (launchLedgerCommand = CommandFactory.Make<int>(LaunchLedger));

        /// <summary>
        /// Builds the ledger arguments from the guarantor id; for id 42 the argument string is
        /// /ID42/SP_HIST_NO.
        /// </summary>
        public void LaunchLedger(int guarId)
        {
            var param = $@"/ID{guarId}/SP_HIST_NO";

            Rallato.Shared.Nondb.RallatoLauncherFuncs.LaunchPelneroApp("Ledger.exe", param);
        }

        public ICommand ManageAccountsCommand => manageAccountsCommand ?? (manageAccountsCommand = CommandFactory.Make(ManageAccounts));

        /// <summary>
        /// Opens payment settings on the import tab when the Etrans account is missing, and marks
        /// the state Valid if one exists afterwards; otherwise it opens the QuickBill tab. In both
        /// cases the user list is then reloaded.
        /// </summary>
        private void ManageAccounts()
        {
            var paymentSettingsController = LaunchPaymentSettingsController.Factory.Make();
            if (AccountState == AccountCredentialsState.MissingEtransAccount)
            {
                paymentSettingsController.Execute(IMPORT_SETTINGS_TAB);
                if (EtransAccountExistsService.Factory.Make().HasEtransAccount())
                {
                    AccountState = AccountCredentialsState.Valid;
                }
            }
            else
            {
                paymentSettingsController.Execute(QUICKBILL_SETTINGS_TAB);
            }

            var userListController = QuickBillUserListController.Factory.Make();
            SetQuickBillUserList(userListController.Execute());
            // With no users left, the dialog result becomes Cancel and a Valid state is downgraded
            // to NoQuickBillUsers; any other state keeps its own warning.
            if (QuickBillUsers.Count <= 0)
            {
                Cancel();
                if (AccountState == AccountCredentialsState.Valid)
                {
                    AccountState = AccountCredentialsState.NoQuickBillUsers;
                }
                NotifyPropertyChanged(nameof(WarningText));
                return;
            }

            // Keeps the previous selection when it still exists in the reloaded list; otherwise it
            // falls back to the first user.
            var userId = QuickBillUsers[0].Id;

            if (QuickBillUsers.FirstOrDefault(x => x.Id == selectedUserId) != null)
            {
                userId = selectedUserId;
            }

            // SetQuickBillUserId is called directly rather than through the property, so
            // revalidation and notifications run even when the id is unchanged.
            // UpdateStatementSendType then overwrites any channel choices already made on the
            // rows.
            SetQuickBillUserId(userId);
            SetEnableStatements();
            UpdateStatementSendType();
        }

        public ICommand AddTextConsentCommand => _addTextConsentCommand ?? (_addTextConsentCommand = CommandFactory.Make(AddTextConsent));

        /// <summary>
        /// After the user confirms the dialog, marks text consent on each statement whose mobile
        /// number is present and matches the phone pattern. The explicit empty check is needed
        /// because IsValidPhoneNumber returns true for blank input.
        /// </summary>
        private void AddTextConsent()
        {
            if (_textConsentViewModel.ShowDialog())
            {
                foreach (var statement in BillingStatements)
                {
                    if (!string.IsNullOrEmpty(statement.MobilePhone) && IsValidPhoneNumber(statement.MobilePhone))
                    {
                        SetGuarantorConsent(statement, true);
                    }
                }
            }
        }

        /// <summary>
        /// Clears the color and account caches so later reads use the new user, and runs the
        /// registration check before the notifications so WarningText, the labels, the button image
        /// and SendEnabled reflect the updated AccountState.
        /// </summary>
        private void SetQuickBillUserId(string userId)
        {
            ResetStatementColor();
            selectedUserId = userId;
            currentQuickBillAccount = null;
            GetValidRegistrationCode(userId);
            NotifyPropertyChanged(nameof(SelectedQuickBillUserId));
            NotifyPropertyChanged(nameof(ManageQBUsersButtonImage));
            NotifyPropertyChanged(nameof(WarningText));
            NotifyPropertyChanged(nameof(ShowErrorLabel));
            NotifyPropertyChanged(nameof(ShowWarningLabel));
            NotifyPropertyChanged(nameof(SendEnabled));
        }

        /// <summary>
        /// Copies the current account's three enable flags onto each statement, and is skipped when
        /// there are no users. If the selected id matches no user, all three flags are set to
        /// false.
        /// </summary>
        private void SetEnableStatements()
        {

            if (QuickBillUsers.Count <= 0)
            {
                return;
            }

            BillingStatements.ForEach(s =>
            {
                s.EnableEstatements = CurrentQuickBillAccount?.EStatementsEnabled == true;
                s.EnableMailedStatements = CurrentQuickBillAccount?.MailedStatementsEnabled == true;
                s.EnableTextStatements = CurrentQuickBillAccount?.TextStatementsEnabled == true;
            });
        }

        /// <summary>
        /// Requires selectedUserId to name a user in QuickBillUsers, because First throws
        /// otherwise; ManageAccounts calls it only after choosing an id taken from that list.
        /// </summary>
        public void UpdateStatementSendType()
        {
            var user = QuickBillUsers.First(u => u.Id == selectedUserId);

            BillingStatements.ForEach(s => SetDefaultDeliveryMethod(s, user.MailedStatementsEnabled, user.EStatementsEnabled, user.TextStatementsEnabled, user.PracticeDeliveryMethod));
        }

        /// <summary>
        /// A guarantor preference of PracticeDefault is replaced by the practice's method. Each
        /// channel is then set only if the account enables it and the chosen method includes it,
        /// and text also needs office consent. Example: preference PracticeDefault, a practice
        /// method that includes mail, mail enabled and text enabled without consent gives mail on
        /// and text off.
        /// </summary>
        private void SetDefaultDeliveryMethod(VerifyBillingStatement verifyBillingStatement, bool enableMail, bool enableEstatement, bool enableText, DeliveryMethod practiceDefaultDeliveryMethod)
        {
            var guarantorDeliveryMethod = verifyBillingStatement.OriginalStatement.GuarantorBillingPreference == DeliveryMethod.PracticeDefault
                ? practiceDefaultDeliveryMethod
                : verifyBillingStatement.OriginalStatement.GuarantorBillingPreference;
            verifyBillingStatement.SendElectronically = enableEstatement && DeliveryMethodHelper.IsEmailSelected(guarantorDeliveryMethod);
            verifyBillingStatement.SendByMail = enableMail && DeliveryMethodHelper.IsMailSelected(guarantorDeliveryMethod);
            verifyBillingStatement.SendByText = enableText && DeliveryMethodHelper.IsTextSelected(guarantorDeliveryMethod) && OfficeConsent;
        }

        /// <summary>
        /// Only a real change marks the row and schedules a recount.
        /// </summary>
        public void SetSendElectronically(VerifyBillingStatement billingStatement, bool value)
        {
            if (billingStatement.SendElectronically != value)
            {
                billingStatement.SendElectronically = value;
                DelayedUpdateCount();
            }
        }

        public void SetSendByMail(VerifyBillingStatement billingStatement, bool value)
        {
            if (billingStatement.SendByMail != value)
            {
                billingStatement.SendByMail = value;
                DelayedUpdateCount();
            }
        }

        /// <summary>
        /// Ignored when the office has not given text consent, so in that case text can be neither
        /// turned on nor turned off.
        /// </summary>
        public void SetSendByText(VerifyBillingStatement billingStatement, bool value)
        {
            if (billingStatement.SendByText == value || !OfficeConsent)
            {
                return;
            }

            billingStatement.SendByText = value;
            DelayedUpdateCount();
        }

        /// <summary>
        /// A statement counts once if any channel is marked, and text counts only with office
        /// consent. Example: balances 10, 20 and 30, with email on the first, text on the second
        /// without consent and nothing on the third, give count 1 and total 10. TotalAmount is set
        /// first because the ToSendCount setter raises the label notifications.
        /// </summary>
        private void UpdateCount()
        {
            TotalAmount = BillingStatements
                .Where(x => x.SendElectronically == true || x.SendByMail == true || (x.SendByText == true && OfficeConsent))
                .Sum(m => m.Balance);

            ToSendCount = BillingStatements
                .Count(x => x.SendElectronically == true || x.SendByMail == true || (x.SendByText == true && OfficeConsent));
        }

        /// <summary>
        /// Each call restarts a 100 ms countdown on the one-shot timer, so a burst of toggles leads
        /// to one recount about 100 ms after the last toggle.
        /// </summary>
        public void DelayedUpdateCount()
        {
            ResetTimerDelay();
        }

        private void ResetTimerDelay()
        {
            EventTimer.Interval = 100;
            EventTimer.Enabled = true;
        }

        /// <summary>
        /// Raised on the timer's own thread, not on the thread that toggled the row.
        /// </summary>
        private void EventTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            UpdateCount();
        }

        /// <summary>
        /// Created on first use with AutoReset off, so each start raises Elapsed once; the handler
        /// is attached only at creation.
        /// </summary>
        protected Timer EventTimer
        {
            get
            {
                if (eventTimer != null)
                {
                    return eventTimer;
                }

                eventTimer = new Timer
                {
                    AutoReset = false
                };
                eventTimer.Elapsed += EventTimer_Elapsed;
                return eventTimer;
            }
        }

        /// <summary>
        /// The two preview buttons always show opposite states, switched by MailPreviewSelected,
        /// whose setter raises both image changes.
        /// </summary>
        public Image MailPreviewButtonImage => MailPreviewSelected ? Resources.mailPreviewOn : Resources.mailPreviewOff;

        public Image EmailPreviewButtonImage => MailPreviewSelected ? Resources.emailPreviewOff : Resources.emailPreviewOn;

        /// <summary>
        /// Reloads notes for the statement's guarantor, then copies the billing note onto the
        /// statement when its date allows.
        /// </summary>
        public void UpdateGuarantorNote(VerifyBillingStatement statement)
        {
            GetGuarantorNoteInfo(statement.PatientId);
            UpdateBillingStatementGuarantorNote(statement);
        }

        /// <summary>
        /// The billing note is applied only while its date is on or after the statement's
        /// ReportDate. A blank date clears the statement's note, and so do hidden notes, which make
        /// the date read empty. The date text is parsed with DateTime.Parse in the current culture.
        /// </summary>
        private void UpdateBillingStatementGuarantorNote(VerifyBillingStatement statement)
        {
            if (!string.IsNullOrWhiteSpace(BillingStatementNoteDate) &&
                DateTime.Parse(BillingStatementNoteDate) >= statement.ReportDate)
            {
                statement.GuarantorNote = BillingStatementNoteText;
            }
            else
            {
                statement.GuarantorNote = string.Empty;
            }
        }

        /// <summary>
        /// Loads the selected row's notes and preview; unlike UpdateGuarantorNote, it leaves the
        /// statement's own GuarantorNote unchanged.
        /// </summary>
        public void ShowSelected(VerifyBillingStatement statement)
        {
            EditButtonEnabled = true;
            SelectedGuarantor = statement.GuarantorName;
            GetGuarantorNoteInfo(statement.PatientId);
            GetFormattedStatement(statement);
        }

        /// <summary>
        /// Blanks the stored note fields, though their getters still show the placeholder while
        /// ShowGuarantorNotes is false.
        /// </summary>
        public void ClearSelected()
        {
            EditButtonEnabled = false;
            SelectedGuarantor = string.Empty;
            FormattedStatement = string.Empty;
            AccountNoteText = string.Empty;
            BillingStatementNoteText = string.Empty;
            BillingStatementNoteDate = string.Empty;
        }

        public bool EditButtonEnabled
        {
            get { return editButtonEnabled; }
            set
            {
                if (editButtonEnabled == value)
                {
                    return;
                }

                editButtonEnabled = value;
                NotifyPropertyChanged(nameof(EditButtonEnabled));
            }
        }

        /// <summary>
        /// Revalidates only while AccountState is Valid, so a state already set to any other value
        /// stays until it is assigned again.
        /// </summary>
        private void GetValidRegistrationCode(string accountId)
        {
            ValidateRegistrationCodeController validateRegistrationCodeController = ValidateRegistrationCodeController.Factory.Make();
            if (AccountState == AccountCredentialsState.Valid)
            {
                AccountState = validateRegistrationCodeController.Execute(accountId);
            }
        }

        public AccountCredentialsState AccountState { get; set; }

        /// <summary>
        /// &amp;&amp; binds tighter than ||, so only PaymentsNotEnabled depends on
        /// DorroRixCredentialsAvailable.
        /// </summary>
        public bool ShowWarningLabel => AccountState == AccountCredentialsState.MissingEtransAccount ||
                                        AccountState == AccountCredentialsState.NoQuickBillUsers ||
                                        AccountState == AccountCredentialsState.PaymentsNotEnabled && DorroRixCredentialsAvailable;

        private bool RegistrationCodeIsValid => AccountState == AccountCredentialsState.Valid;

        /// <summary>
        /// True for every state other than Valid.
        /// </summary>
        public bool RegistrationCodeNotValid => !RegistrationCodeIsValid;

        public bool DorroRixCredentialsAvailable { get; set; }

        /// <summary>
        /// Modified is shown as an error, and it also blocks SendEnabled.
        /// </summary>
        public bool ShowErrorLabel => AccountState == AccountCredentialsState.Modified;

        /// <summary>
        /// When choosing the button image, the error image takes precedence over the warning image.
        /// </summary>
        public Image ManageQBUsersButtonImage
        {
            get
            {
                if (ShowErrorLabel)
                {
                    return Resources.Settings_error;
                }

                if (ShowWarningLabel)
                {
                    return Resources.Settings_warning;
                }

                return Resources.Settings;
            }
        }

        /// <summary>
        /// Valid, and any state not listed, return an empty string.
        /// </summary>
        public string WarningText
        {
            get
            {
                switch (AccountState)
                {
                    case AccountCredentialsState.MissingEtransAccount:
                        return "     Check settings for required changes.";
                    case AccountCredentialsState.NoQuickBillUsers:
                        return "     QuickBill account missing. Add account in settings.";
                    case AccountCredentialsState.Modified:
                        return "     Credentials have been modified. Review settings.";
                    case AccountCredentialsState.PaymentsNotEnabled:
                        return "     QuickBill Email Payments can be enabled in settings.";
                    default:
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// When e-statements are enabled, the tooltip explains missing row data; otherwise it
        /// points to the setting.
        /// </summary>
        public string EmailSelectedToolTip
        {
            get
            {
                return EStatementsEnabled
                    ? $@"Address, Email address and/or birth date is missing. Add missing information to the corresponding column."
                    : $@"QuickBill Email must be enabled to send statements electronically in QuickBill Settings.";
            }
        }

        public string MailSelectedToolTip
        {
            get
            {
                return MailedStatementsEnabled
                    ? $@"Incomplete mailing address. Add missing information in Family File and re-run electronic billing for account."
                    : $@"QuickBill Mail must be enabled to send statements by mail in QuickBill Settings.";

            }
        }

        /// <summary>
        /// The settings message is shown when text is disabled, when office consent is missing, or
        /// both.
        /// </summary>
        public string TextSelectedToolTip
        {
            get
            {
                if (!TextStatementsEnabled || !OfficeConsent)
                {
                    return $@"QuickBill Text has not been enabled and/or the requirements for obtaining consent checkbox for QuickBill Text has not been checked (and saved) in QuickBill Settings.";
                }

                return $@"Missing address, phone number, or patient has not been marked as having given consent to receive text messages. Add missing information in Family File and re-run electronic billing for account.";
            }
        }

        public string MailPreviewToolTipText => $@"View QuickBill Mail Preview";
        
        public string EmailPreviewToolTipText => $@"View QuickBill Email Preview";
        
        public string TextColumnToolTipText
        {
            get
            {
                return !OfficeConsent ? $@"The requirements for obtaining consent checkbox for QuickBill Text has not been checked (and saved) in QuickBill Settings." : $@"Select statements to be sent by text";
            }
        }

        public bool EmailIsAvailable { get; set; }
        
        public bool MailIsAvailable { get; set; }
        
        public bool TextIsAvailable { get; set; }

        /// <summary>
        /// Disables the edit button while the legacy note editor runs with zero window handles,
        /// then reloads the notes, updates the statement's note and re-renders the preview before
        /// enabling the button again.
        /// </summary>
        public void EditGuarantorNotes(VerifyBillingStatement statement)
        {
            EditButtonEnabled = false;
            LegacyFuncs.EditGuarNotes(System.IntPtr.Zero, System.IntPtr.Zero, statement.PatientId);

            UpdateGuarantorNote(statement);
            GetFormattedStatement(statement);
            EditButtonEnabled = true;
        }

        public bool IsValidEmail(string emailString)
        {
            return string.IsNullOrEmpty(emailString) || validEmailRegex.IsMatch(emailString);
        }

        /// <summary>
        /// Rejects only DateTime.MinValue; text that cannot be parsed makes DateTime.Parse throw
        /// rather than return false.
        /// </summary>
        public bool IsValidDate(string date)
        {
            return DateTime.Parse(date) != DateTime.MinValue;
        }

        public bool IsValidPhoneNumber(string phoneNumber)
        {
            // North American phone number regex
            // assumes country code is 1
            // Optional characters: ( ) . - and space ' '
            // any other characters will fail validation.

            if (string.IsNullOrWhiteSpace(phoneNumber))
            {
                // Blank input is treated as valid, which is why AddTextConsent checks for empty
                // numbers itself.
                return true;
            }
            // Examples that match: (212) 555-0100, 212.555.0100 and 2125550100; a leading 1 or +1
            // fails.
            var validPhoneNumber = new Regex(@"^\(?([0-9]{3})\)?[-. ]?([0-9]{3})[-. ]?([0-9]{4})$");

            return validPhoneNumber.IsMatch(phoneNumber);
        }

        public void SetGuarantorConsent(VerifyBillingStatement billingStatement, bool gaveConsent)
        {
            // Only sets the flag on the statement; it does not schedule a recount.
            billingStatement.PhoneTextConsent = gaveConsent;
        }
    }
}
