/*
 * Backs a dialog that lists past statement submissions and previews each stored statement. Four
 * filter modes are available: each guarantor's latest submission, one guarantor, one month, or one
 * submission date. Each mode asks a freshly made SubmissionHistoryService for rows, then sets
 * AccountSubmissions, TitleBarText and FilterType. Those setters raise change notifications for
 * the dependent button images, visibility flags, totals text and export flag. Selecting a row
 * updates the selected guarantor, date and title. GetFormattedStatement then deserializes that
 * row's stored data and renders it as either the mail or the email format. Connection must be
 * assigned before calling the members that pass it on: saving notes, the month and date lists, and
 * status history.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Input;
using Pelnero.BillingStatements.Entities;
using Pelnero.BillingStatements.Entities.Daos;
using Pelnero.BillingStatements.Entities.History;
using Pelnero.BillingStatements.FormatStatement;
using Pelnero.BillingStatements.PracticeOptimizer;
using Pelnero.BillingStatements.Properties;
using Pelnero.BillingStatements.Settings;
using Pelnero.Common.Entities;
using Rallato.Common;
using Rallato.Persist.Common;
using FeatuerFlipperHelper;
using Brivino.Core.UI;
using Brivino.Gui.Mvvm;
using Brivino.Logging;

namespace Pelnero.BillingStatements.History
{
    public class SubmissionHistoryViewModel : BaseViewModel
    {
        private readonly ILog _log = Logging.MakeLogger(typeof(SubmissionHistoryViewModel));
        /// <summary>
        /// Only GetBillingStatement uses this; it turns a submission's stored Data back into a
        /// BillingStatement.
        /// </summary>
        private readonly ISerializeStatementDao _serializeStatementDao;
        /// <summary>
        /// Used only by ExportView, both to show the save dialog and to write out the loaded rows.
        /// </summary>
        private readonly IExportSubmissionHistoryDao _exportSubmissionHistoryDao;
        /// <summary>
        /// Used as the title both when the all-guarantors filter is chosen and when SetTitleBarText
        /// refreshes it, so the two paths always show the same text.
        /// </summary>
        private const string MostRecentSubmissionText = "Each Guarantor's Most Recent Submission";
        /// <summary>
        /// Starts at the enum's default value until a filter method runs; SetTitleBarText reads
        /// this field directly rather than the property.
        /// </summary>
        private SubmissionHistoryFilterType _filterType;
        private ICommand _practiceOptimizerBillingCommand;
        private ICommand _viewQuickBillInvoiceCommand;
        private ICommand _cancelCommand;
        private ICommand _selectAllGuarantorsCommand;
        private ICommand _selectSubmissionsByGuarantorCommand;
        private ICommand _selectSubmissionsByMonthCommand;
        private ICommand _selectSubmissionsBySubmissionDateCommand;
        private ICommand _saveNoteCommand;
        private ICommand _includeStatementsNotSentCommand;
        /// <summary>
        /// Null until the first filter method runs. ExportViewEnabled and SubmissionTotals tolerate
        /// null through the null-conditional operator.
        /// </summary>
        private List<AccountSubmission> _accountSubmissions;
        private string _formattedStatement;
        private string _titleBarText;
        /// <summary>
        /// Filled lazily by the StatementColor getter and never cleared in this class, so the first
        /// looked-up color stays for the dialog's lifetime.
        /// </summary>
        private string _statementColor;
        private AccountSubmission _currentAccountSubmission;
        /// <summary>
        /// Starts true, so the preview defaults to the mail format until the email button is
        /// chosen.
        /// </summary>
        private bool _mailPreviewSelected = true;
        private string _selectedGuarantorLabelText;

        public SubmissionHistoryViewModel(IInvoker invoker, ISerializeStatementDao serializeStatementDao, IExportSubmissionHistoryDao exportSubmissionHistoryDao)
            : base(invoker)
        {
            _serializeStatementDao = serializeStatementDao;
            _exportSubmissionHistoryDao = exportSubmissionHistoryDao;
        }

        /// <summary>
        /// Read by the month and submission-date filters. The CurrentAccountSubmission setter also
        /// overwrites it, so a later month filter uses the selected row's date.
        /// </summary>
        public DateTime SelectedDate { get; set; } = DateTime.Now;

        public string HideGuarantorNotesPanelToolTipText { get; set; } = "Hide/Show Guarantor Notes Panel";
        public string HidePreviewPanelToolTipText { get; set; } = "Hide/Show Statement Preview Panel";
        public string ViewSubmissionToolTipText { get; set; } = "View Submissions by Submission Date";
        public string ViewMonthToolTipText { get; set; } = "View Submissions By Submission Month";
        public string ViewGuarantorToolTipText { get; set; } = "View Submissions By Guarantor";
        public string ViewAllGuarantorsToolTipText { get; set; } = "View Each Guarantor's Most Recent Submission";

        /// <summary>
        /// The setter raises notifications for the seven members derived from it (four button
        /// images and three visibility flags), but not for FilterType itself. Assigning the value
        /// it already holds does nothing.
        /// </summary>
        public SubmissionHistoryFilterType FilterType
        {
            get => _filterType;

            set
            {
                if (value == _filterType) return;
                _filterType = value;
                NotifyPropertyChanged(nameof(AllGuarantorButtonImage));
                NotifyPropertyChanged(nameof(SpecificGuarantorButtonImage));
                NotifyPropertyChanged(nameof(MonthButtonImage));
                NotifyPropertyChanged(nameof(SubmissionDateButtonImage));
                NotifyPropertyChanged(nameof(SelectedGuarantorLabelVisible));
                NotifyPropertyChanged(nameof(ComboBoxMonthSelectVisible));
                NotifyPropertyChanged(nameof(ComboBoxSubmissionDateSelectVisible));
            }
        }

        /// <summary>
        /// Only swaps the two preview button images; the statement is not re-rendered here.
        /// GetFormattedStatement reads this flag at the moment it is called.
        /// </summary>
        public bool MailPreviewSelected
        {
            get => _mailPreviewSelected;

            set
            {
                if (value == _mailPreviewSelected) return;
                _mailPreviewSelected = value;
                NotifyPropertyChanged(nameof(MailPreviewButtonImage));
                NotifyPropertyChanged(nameof(EmailPreviewButtonImage));
            }
        }

        #region Command Properties
        public ICommand PracticeOptimizerBillingCommand
        {
            get
            {
                // The command is created on first read and cached, so every binding receives the
                // same instance.
                return _practiceOptimizerBillingCommand ?? (_practiceOptimizerBillingCommand = CommandFactory.Make(LaunchPracticeOptimizerBilling));
            }
        }

        /// <summary>
        /// Hands a fixed path to the launch controller.
        /// </summary>
        private void LaunchPracticeOptimizerBilling()
        {
            var control = LaunchPracticeOptimizerController.Factory.Make();
            const string target = "/pelnero/billing";
            control.Execute(target);
        }

        public ICommand ViewQuickBillInvoiceCommand
        {
            get
            {
                return _viewQuickBillInvoiceCommand ?? (_viewQuickBillInvoiceCommand = CommandFactory.Make(ViewQuickBillInvoice));
            }
        }

        /// <summary>
        /// Opens a fixed web address through Process.Start, which hands it to the system's default
        /// handler.
        /// </summary>
        private void ViewQuickBillInvoice()
        {
            Process.Start("http://www.statement-portal.example/epay");
        }

        public ICommand CancelCommand
        {
            get
            {
                return _cancelCommand ?? (_cancelCommand = CommandFactory.Make(Cancel));
            }
        }
        /// <summary>
        /// Only records CANCEL in Result; nothing in this class closes the view.
        /// </summary>
        public void Cancel()
        {
            Result = BrivinoDialogResult.CANCEL;
        }

        /// <summary>
        /// Passed to every service query. This property raises no notification, so a change takes
        /// effect only when ReloadCurrentView runs, for example through
        /// IncludeStatementsNotSentCommand.
        /// </summary>
        public bool HideNotSentStatements { get; set; }

        public ICommand SelectAllGuarantorsCommand
        {
            get
            {
                return _selectAllGuarantorsCommand ?? (_selectAllGuarantorsCommand = CommandFactory.Make(SelectAllGuarantors));
            }
        }
        /// <summary>
        /// Loads the latest submission per guarantor. FilterType is set last, so image and
        /// visibility notifications fire after the rows and title are in place.
        /// </summary>
        public void SelectAllGuarantors()
        {
            var control = SubmissionHistoryService.Factory.Make();
            AccountSubmissions = control.GetAllGuarantors(HideNotSentStatements);
            TitleBarText = MostRecentSubmissionText;
            FilterType = SubmissionHistoryFilterType.MostRecentForEachGuarantor;
        }

        public ICommand SelectSubmissionsByGuarantorCommand
        {
            get
            {
                return _selectSubmissionsByGuarantorCommand ?? (_selectSubmissionsByGuarantorCommand = CommandFactory.Make(SelectSubmissionsByGuarantor));
            }
        }
        /// <summary>
        /// Lets the service pick a guarantor, starting from SelectedGuarantor. A null result leaves
        /// the list, title and filter unchanged. Otherwise the label is built as "LastName,
        /// FirstName MI".
        /// </summary>
        public void SelectSubmissionsByGuarantor()
        {
            var control = SubmissionHistoryService.Factory.Make();
            var guarantor = control.SelectGuarantor(SelectedGuarantor);
            if (guarantor == null) return;
            SetNewGuarantor(guarantor.Id, guarantor.LastName + ", " + guarantor.FirstName + " " + guarantor.MI, HideNotSentStatements);
        }
        
        /// <summary>
        /// Re-queries the current SelectedGuarantor and reuses the existing label without
        /// prompting; ReloadCurrentView relies on this.
        /// </summary>
        public void SelectSubmissionsBySelectedGuarantor()
        {
            SetNewGuarantor(SelectedGuarantor, SelectedGuarantorLabelText, HideNotSentStatements);
        }

        /// <summary>
        /// The rows are loaded before the id and label are stored. The title is copied from the
        /// label, and FilterType is switched last so the dependent notifications see the new data.
        /// </summary>
        private void SetNewGuarantor(int id, string name, bool hideNoteSentStatements)
        {
            var control = SubmissionHistoryService.Factory.Make();
            AccountSubmissions = control.GetSubmissionsByGuarantor(id, hideNoteSentStatements);
            SelectedGuarantor = id;
            SelectedGuarantorLabelText = name;
            TitleBarText = SelectedGuarantorLabelText;
            FilterType = SubmissionHistoryFilterType.SpecificGuarantor;
        }

        public ICommand SelectSubmissionsByMonthCommand
        {
            get
            {
                return _selectSubmissionsByMonthCommand ?? (_selectSubmissionsByMonthCommand = CommandFactory.Make(SelectSubmissionsByMonth));
            }
        }
        public void SelectSubmissionsByMonth()
        {
            // The title uses the full month name and four-digit year of SelectedDate.
            TitleBarText = SelectedDate.ToString("MMMM yyyy");
            var control = SubmissionHistoryService.Factory.Make();
            AccountSubmissions = control.GetSubmissionsByMonth(SelectedDate, HideNotSentStatements);
            FilterType = SubmissionHistoryFilterType.ByMonth;
        }
        
        /// <summary>
        /// Starts at 0. It is set by SetNewGuarantor and by the CurrentAccountSubmission setter,
        /// and it raises no notification.
        /// </summary>
        public int SelectedGuarantor { get; set; }

        public ICommand SelectSubmissionsBySubmissionDateCommand
        {
            get
            {
                return _selectSubmissionsBySubmissionDateCommand ?? (_selectSubmissionsBySubmissionDateCommand = CommandFactory.Make(SelectSubmissionsBySubmissionDate));
            }
        }
        public void SelectSubmissionsBySubmissionDate()
        {
            // The title uses the current culture's short date form of SelectedDate.
            TitleBarText = SelectedDate.ToShortDateString();
            var control = SubmissionHistoryService.Factory.Make();
            AccountSubmissions = control.GetSubmissionsBySubmissionDate(SelectedDate, HideNotSentStatements);
            FilterType = SubmissionHistoryFilterType.BySubmissionDate;
        }
        #endregion

        #region Button Properties
        /// <summary>
        /// Each filter button shows its On image only while its own filter is active. The
        /// FilterType setter notifies all four, so they refresh together.
        /// </summary>
        public Image AllGuarantorButtonImage
        {
            get { return FilterType == SubmissionHistoryFilterType.MostRecentForEachGuarantor ? Resources.filterAllGuarantorsOn : Resources.filterAllGuarantorsOff; }
        }

        public Image SpecificGuarantorButtonImage
        {
            get { return FilterType == SubmissionHistoryFilterType.SpecificGuarantor ? Resources.filterGuarantorOn : Resources.filterGuarantorOff; }
        }

        public Image MonthButtonImage
        {
            get { return FilterType == SubmissionHistoryFilterType.ByMonth ? Resources.filterSelectedMonthOn : Resources.filterSelectedMonthOff; }
        }

        public Image SubmissionDateButtonImage
        {
            get { return FilterType == SubmissionHistoryFilterType.BySubmissionDate ? Resources.filterSelectedDateOn : Resources.filterSelectedDateOff; }
        }
        
        /// <summary>
        /// The mail and email images are inverses of each other, so exactly one of them is On at
        /// any time.
        /// </summary>
        public Image MailPreviewButtonImage
        {
            get { return MailPreviewSelected ? Resources.mailPreviewOn : Resources.mailPreviewOff; }
        }

        public Image EmailPreviewButtonImage
        {
            get { return MailPreviewSelected ? Resources.emailPreviewOff : Resources.emailPreviewOn; }
        }

        public ICommand SaveNoteCommand
        {
            get
            {
                return _saveNoteCommand ?? (_saveNoteCommand = CommandFactory.Make(SaveNote));
            }
        }
        /// <summary>
        /// Persists CurrentAccountSubmission, including any note edited on it, through the current
        /// Connection.
        /// </summary>
        public void SaveNote()
        {
            SaveAccountSubmissionRecordController.Factory.Make().Execute(CurrentAccountSubmission, Connection);
        }

        public ICommand IncludeStatementsNotSentCommand
        {
            get
            {
                // The include-not-sent toggle reuses ReloadCurrentView so the changed
                // HideNotSentStatements is applied to the active filter.
                return _includeStatementsNotSentCommand ?? (_includeStatementsNotSentCommand = CommandFactory.Make(ReloadCurrentView));
            }
        }

        /// <summary>
        /// Re-runs the loader for the active filter. A FilterType outside the four cases reloads
        /// nothing. The guarantor case goes through SelectSubmissionsBySelectedGuarantor, so no
        /// picker is shown.
        /// </summary>
        public void ReloadCurrentView()
        {
            switch (FilterType)
            {
                case SubmissionHistoryFilterType.MostRecentForEachGuarantor:
                    SelectAllGuarantors();
                    break;

                case SubmissionHistoryFilterType.SpecificGuarantor:
                    SelectSubmissionsBySelectedGuarantor();
                    break;

                case SubmissionHistoryFilterType.ByMonth:
                    SelectSubmissionsByMonth();
                    break;

                case SubmissionHistoryFilterType.BySubmissionDate:
                    SelectSubmissionsBySubmissionDate();
                    break;
            }
        }
        #endregion

        /// <summary>
        /// Assumes CurrentAccountSubmission is set; its serialized Data is handed to the DAO.
        /// </summary>
        private BillingStatement GetBillingStatement()
        {
            return _serializeStatementDao.DeserializeStatement(CurrentAccountSubmission.Data);
        }

        #region Properties
        /// <summary>
        /// Supplied from outside. It is passed to note saving, the month and date lists, and
        /// status-history queries.
        /// </summary>
        public IConnection Connection { get; set; }
        public BrivinoDialogResult Result { get; set; }

        /// <summary>
        /// The setter compares references, so items changed inside the same list instance raise no
        /// notification. A new list refreshes the grid, the totals text and the export flag.
        /// </summary>
        public List<AccountSubmission> AccountSubmissions
        {
            get => _accountSubmissions;

            set
            {
                if (value == _accountSubmissions) return;
                _accountSubmissions = value;
                NotifyPropertyChanged(nameof(AccountSubmissions));
                NotifyPropertyChanged(nameof(TotalsLabelText));
                NotifyPropertyChanged(nameof(ExportViewEnabled));
            }
        }

        public string MailPreviewToolTipText
        {
            get { return "View Mailed Statement Preview"; }
        }

        public string EmailPreviewToolTipText
        {
            get { return "View Emailed Statement Preview"; }
        }

        public string ViewQuickBillInvoiceText
        {
            get { return "View and Pay your QuickBill Invoice"; }
        }

        public string RCMDashboardToolTipText
        {
            get { return "RCM Dashboard provides quick access to totals and statistics for Insurance, Payments and Billing eServices used by our practice."; }
        }

        /// <summary>
        /// Any exception, including a missing current submission or unreadable data, leaves the
        /// preview blank instead of propagating. Reading StatementColor here can trigger the
        /// one-time color lookup.
        /// </summary>
        public void GetFormattedStatement()
        {
            try
            {
                BillingStatement statement = GetBillingStatement();
                var control = FormatStatementController.Factory.Make();
                StatementType statementType = StatementType.EStatement;
                // For mail preview, the row's FormatId is cast to StatementType to pick the mailed
                // layout; otherwise the EStatement layout is used.
                if (MailPreviewSelected)
                {
                    statementType = (StatementType)CurrentAccountSubmission.FormatId;
                }
                FormattedStatement = control.Execute(statement, statementType, StatementColor, CurrentAccountSubmission.SenderId, ShowGuarantorNotes);
            }
            catch (Exception)
            {
                FormattedStatement = string.Empty;
            }
        }

        /// <summary>
        /// Only read when a statement is formatted, so changing it does not refresh the preview by
        /// itself.
        /// </summary>
        public bool ShowGuarantorNotes { get; set; }

        public string FormattedStatement
        {
            get => _formattedStatement;

            set
            {
                if (_formattedStatement == value) return;
                _formattedStatement = value;
                NotifyPropertyChanged(nameof(FormattedStatement));
            }
        }

        /// <summary>
        /// The getter always adds a fixed prefix, while the setter compares against the raw suffix.
        /// Setting MostRecentSubmissionText reads back as "Electronic Statement Submission History
        /// for: Each Guarantor's Most Recent Submission". Before any assignment, only the prefix is
        /// returned.
        /// </summary>
        public string TitleBarText
        {
            get => "Electronic Statement Submission History for: " + _titleBarText;

            set
            {
                if (value == _titleBarText) return;
                _titleBarText = value;
                NotifyPropertyChanged(nameof(TitleBarText));
            }
        }

        /// <summary>
        /// The first non-blank value is cached. It is looked up from the first row's QbAccountId,
        /// or is "White" when the list has no rows. Reloading with a different list does not change
        /// it.
        /// </summary>
        public string StatementColor
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(_statementColor)) return _statementColor;
                var control = GetStatementColorController.Factory.Make();
                _statementColor = AccountSubmissions.Count > 0
                    ? control.Execute(AccountSubmissions[0].QbAccountId.ToString())
                    : "White";
                return _statementColor;
            }
        }

        /// <summary>
        /// A null selection keeps the previous guarantor id and date but clears the label. The
        /// title is then refreshed before the selection notification is raised.
        /// </summary>
        public AccountSubmission CurrentAccountSubmission
        {
            get => _currentAccountSubmission;

            set
            {
                if (value == _currentAccountSubmission) return;
                _currentAccountSubmission = value;
                SelectedGuarantor = value?.GuarantorId ?? SelectedGuarantor;
                SelectedDate = value?.SubmissionDate ?? SelectedDate;
                SelectedGuarantorLabelText = value?.GuarantorName ?? string.Empty;
                SetTitleBarText();
                NotifyPropertyChanged(nameof(CurrentAccountSubmission));
            }
        }

        /// <summary>
        /// Only the two guarantor-based filters retitle on selection. The month and submission-date
        /// filters keep their date titles.
        /// </summary>
        private void SetTitleBarText()
        {
            if (_filterType == SubmissionHistoryFilterType.MostRecentForEachGuarantor)
                TitleBarText = MostRecentSubmissionText;
            if (_filterType == SubmissionHistoryFilterType.SpecificGuarantor)
                TitleBarText = SelectedGuarantorLabelText;
        }

        /// <summary>
        /// A raw code of 0 reads as "Not Sent"; every other code goes through GetStatusText.
        /// </summary>
        public string GetStatusString(AccountSubmissionStatusCode accountSubmissionStatusCode)
        {
            return accountSubmissionStatusCode == 0 ? "Not Sent" : GetStatusText(accountSubmissionStatusCode);
        }

        /// <summary>
        /// Maps each known code to its display wording; for example, IdentityVerified reads
        /// "Patient Logged In". Codes without a case, such as Unknown and Failed, fall back to the
        /// enum name, giving "Unknown" or "Failed".
        /// </summary>
        private string GetStatusText(AccountSubmissionStatusCode statusCode)
        {
            string description;

            switch (statusCode)
            {
                case AccountSubmissionStatusCode.Sent:
                    description = "Submitted";
                    break;
                case AccountSubmissionStatusCode.NotSent:
                    description = "Not Sent";
                    break;
                case AccountSubmissionStatusCode.PaymentPosted:
                    description = "Payment Posted";
                    break;
                case AccountSubmissionStatusCode.Delivered:
                    description = "Delivered";
                    break;
                case AccountSubmissionStatusCode.EmailOpened:
                    description = "Email Opened";
                    break;
                case AccountSubmissionStatusCode.StatementLinkClicked:
                    description = "Statement Link Clicked";
                    break;
                case AccountSubmissionStatusCode.IdentityVerified:
                    description = "Patient Logged In";
                    break;
                case AccountSubmissionStatusCode.EStatementViewed:
                    description = "Viewed";
                    break;
                case AccountSubmissionStatusCode.PaymentMade:
                    description = "Paid";
                    break;
                default:
                    description = statusCode.ToString();
                    break;
                    
            }
            return description;
        }
        public bool SelectedGuarantorLabelVisible
        {
            get { return FilterType == SubmissionHistoryFilterType.SpecificGuarantor; }
        }

        /// <summary>
        /// Recomputed on every read; it refreshes on screen because the AccountSubmissions setter
        /// notifies it.
        /// </summary>
        public string TotalsLabelText
        {
            get { return GetTotals(); }
        }

        /// <summary>
        /// For each channel, this counts rows whose most recent status is not NotSent, Unknown,
        /// Failed or 0. For example, mail statuses Delivered, Failed and Sent give "Mail: 2". The
        /// amount uses "#,0.00", so 1234.5 shows as "$1,234.50".
        /// </summary>
        private string GetTotals()
        {
            string totalSentMail = _accountSubmissions.Count(x => (x.MostRecentMailStatus.StatusCode != AccountSubmissionStatusCode.NotSent &&
                                                                                      x.MostRecentMailStatus.StatusCode != AccountSubmissionStatusCode.Unknown &&
                                                                                      x.MostRecentMailStatus.StatusCode != AccountSubmissionStatusCode.Failed &&
                                                                                      x.MostRecentMailStatus.StatusCode != 0)).ToString();
            string totalSentEmail = _accountSubmissions.Count(x => (x.MostRecentEmailStatus.StatusCode != AccountSubmissionStatusCode.NotSent &&
                                                                                      x.MostRecentEmailStatus.StatusCode != AccountSubmissionStatusCode.Unknown &&
                                                                                      x.MostRecentEmailStatus.StatusCode != AccountSubmissionStatusCode.Failed &&
                                                                                      x.MostRecentEmailStatus.StatusCode != 0)).ToString();

            string totalSentText = _accountSubmissions.Count(x => (x.MostRecentTextStatus.StatusCode != AccountSubmissionStatusCode.NotSent &&
                                                                                      x.MostRecentTextStatus.StatusCode != AccountSubmissionStatusCode.Unknown &&
                                                                                      x.MostRecentTextStatus.StatusCode != AccountSubmissionStatusCode.Failed &&
                                                                                      x.MostRecentTextStatus.StatusCode != 0)).ToString();
            return "Total Statements Sent - Mail: " + totalSentMail + "    Email: " + totalSentEmail + "    Text: " + totalSentText + "    " + String.Format("Total Amount Billed: ${0:#,0.00}", SubmissionTotals);
        }

        public string SelectedGuarantorLabelText
        {
            get => _selectedGuarantorLabelText;
            set
            {
                if (value == _selectedGuarantorLabelText) return;
                _selectedGuarantorLabelText = value;
                NotifyPropertyChanged(nameof(SelectedGuarantorLabelText));
            }
        }

        /// <summary>
        /// This and the next flag show the month or date picker only while the matching filter is
        /// active; the FilterType setter notifies both.
        /// </summary>
        public bool ComboBoxMonthSelectVisible
        {
            get { return FilterType == SubmissionHistoryFilterType.ByMonth; }
        }

        public bool ComboBoxSubmissionDateSelectVisible
        {
            get { return FilterType == SubmissionHistoryFilterType.BySubmissionDate; }
        }

        /// <summary>
        /// Queried through Connection on every read, with no caching.
        /// </summary>
        public List<string> AvailableSubmissionMonths
        {
            get { return GetMonthList(); }
        }

        /// <summary>
        /// Queried through Connection on every read, with no caching.
        /// </summary>
        public List<string> AvailableSubmissionDates
        {
            get { return GetDateList(); }
        }

        public DateTime DateLastViewed { get; set; }

        /// <summary>
        /// Comparing a null count with 0 yields false, so export is enabled only when a non-empty
        /// list is loaded.
        /// </summary>
        public bool ExportViewEnabled => AccountSubmissions?.Count > 0;

        /// <summary>
        /// Sums Billed over rows where none of the three channels is NotSent; a null channel status
        /// counts as not NotSent. Rows billed 10 (all delivered) and 5 (text NotSent) total 10. A
        /// null list gives 0.
        /// </summary>
        public decimal SubmissionTotals
        {
            get
            {
                return AccountSubmissions?.Where(x => x.MostRecentEmailStatus?.StatusCode != AccountSubmissionStatusCode.NotSent
                                                && x.MostRecentMailStatus?.StatusCode != AccountSubmissionStatusCode.NotSent
                                                && x.MostRecentTextStatus?.StatusCode != AccountSubmissionStatusCode.NotSent).Sum(x => x.Billed) ?? 0;
            }
        }

        private List<string> GetMonthList()
        {
            return GetSubmissionsByDateController.Factory.Make().GetMonthsList(Connection);
        }

        private List<string> GetDateList()
        {
            return GetSubmissionsByDateController.Factory.Make().GetDateList(Connection);
        }

        /// <summary>
        /// Produces one line per status for the chosen channel, newest first, joined with "\n".
        /// </summary>
        public string GetFormattedStatusHistory(AccountSubmission accountSubmission,
            AccountSubmissionStatusType statusType)
        {
            List<StatusRec> statuses = GetStatusHistory(accountSubmission, statusType);
            return FormatToLinesOfText(statuses);
        }

        /// <summary>
        /// History is fetched by the submission's StatementRefNum and SubmissionId over the current
        /// Connection.
        /// </summary>
        private List<StatusRec> GetStatusHistory(AccountSubmission accountSubmission, AccountSubmissionStatusType statusType)
        {
            var updatedHistory =
                GetAccountSubmissionStatusHistoryController.Factory.Make().Execute(statusType,
                    accountSubmission.StatementRefNum,
                    accountSubmission.SubmissionId,
                    Connection);
            return OrderByDate(updatedHistory);
        }

        private static List<StatusRec> OrderByDate(List<StatusRec> statuses)
        {
            // OrderByDescending is stable, so statuses with equal dates keep their fetched order.
            return statuses.OrderByDescending(x => x.StatusDate).ToList();
        }

        private string FormatToLinesOfText(List<StatusRec> statuses)
        {
            // Each line is the local short date, then the 12-hour time lowercased (for example "
            // (03:05 pm)"), then " -- " and the message.
            var statusHistory = statuses.ConvertAll(x => (x.StatusDate.ToLocalTime().ToShortDateString() + x.StatusDate.ToLocalTime().ToString(" (hh:mm tt)").ToLower(CultureInfo.InvariantCulture)) + " -- " + BuildStatusHistoryMessage(x.Message, x.Status));
            return string.Join("\n", statusHistory.ToArray());
        }

        /// <summary>
        /// Uses the stored message when it is non-blank; otherwise it falls back to the status
        /// label.
        /// </summary>
        private string BuildStatusHistoryMessage(string message, int statusCode)
        {
            string builtMessage = message;

            if (string.IsNullOrWhiteSpace(builtMessage))
            {
                // Only the low 8 bits survive the byte cast in an unchecked context, so a status
                // of 260 is read as code 4.
                builtMessage = GetStatusString((AccountSubmissionStatusCode)(byte)statusCode);
            }

            return builtMessage;
        }
        #endregion

        #region RCM Dashboard Feature Availablity
        /// <summary>
        /// Decided by the named feature flag at each call.
        /// </summary>
        public bool RcmDashboardFeatureAvailable()
        {
            return FeatureFlipperHelper.IsFeatureEnabled("RcmDashboardFeatureAvailable");
        }
        /// <summary>
        /// True only when the business-rule region is Canada.
        /// </summary>
        public bool IsRegionCanada()
        {
            return BussinessRegionGetter.BusinessRuleRegion == EBusinessRuleRegion.Canada;
        }
        #endregion

        /// <summary>
        /// Export happens only when the DAO's save dialog returns OK. It writes the currently
        /// loaded rows restricted to the chosen columns.
        /// </summary>
        public void ExportView(List<string> exportedColumns)
        {
            if (_exportSubmissionHistoryDao.GetSaveFileDialog() == DialogResult.OK)
                _exportSubmissionHistoryDao.ExportView(AccountSubmissions, exportedColumns);
        }
    }
}
