/*
 * Backs a report manager view: it builds toolbar commands over the DAO, tracks the reports the
 * view has selected, and turns that selection into print, export, delete, preview and regenerate
 * actions. Report creation runs from a template record to a template instance, which supplies
 * settings. Each settings item becomes a new report record, which GenerateAsync then generates on
 * a worker thread. The view learns of changes only through PropertyChanged names such as
 * ReportAdded, ReportUpdated, ReportsDeleted, Refresh and HideShow, and reads AddedReport or
 * UpdatedReport when those arrive. A counter of running generations decides whether closing needs
 * confirmation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Rallato.Common.Forms;
using Rallato.Common.Reports;
using Rallato.Common.Security;
using Rallato.Controls.WPF.MVVM;
using Rallato.PORep.Partners;
using Rallato.ReportManager.Core.Data;
using Brivino.Logging;

using Resources = Rallato.ReportManager.Properties.Resources;

namespace Rallato.ReportManager
{
    public class ReportManagerViewModel
    {
        #region Private Members

        readonly ILog _log = Logging.MakeLogger(typeof(ReportManagerViewModel));
        private readonly IReportManagerDao _dao;
        private readonly IMessageProvider _messageProvider;
        /// <summary>
        /// Number of GenerateAsync calls in progress, changed only through Interlocked;
        /// CloseConfirmationRequired is recomputed from it each time a generation finishes.
        /// </summary>
        private int _pendingGenerations;

        #endregion

        #region Public Members

        /// <summary>
        /// Holds the Print, Delete, HideShow and Regenerate commands followed by one command per
        /// report template; Export, Refresh and Close are exposed as fields but are not added to
        /// this list.
        /// </summary>
        public List<TaggedCommand> Commands { get; } = new List<TaggedCommand>();

        public TaggedCommand PrintCommand, DeleteCommand, HideShowPreviewCommand, RefreshCommand, RegenerateCommand, ExportCommand,
            ProcessCloseViewCommand;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Starts as an empty list so the enabled-state getters can read Count before the view
        /// assigns a selection.
        /// </summary>
        private List<IEnhancedReport> _selectedReports = new List<IEnhancedReport>();
        #endregion

        #region "Binders"

        // public binders
        public bool DeleteButtonEnabled
        {
            // Also serves as the can-execute check for Print and Delete through
            // ReportsAreSelected.
            get { return (SelectedReports.Count > 0); }
        }

        public bool PrintButtonEnabled
        {
            // True when at least one selected report is not a CSV file; for example, one CSV and
            // one PDF report selected gives true. The Print command itself uses
            // ReportsAreSelected, so this only drives the binding.
            get { return SelectedReports.Where(x => x.ReportDataType != ERegisteredReportDataType.CSVFile).ToList().Count > 0; }
        }

        /// <summary>
        /// Both reuse the commands' can-execute predicates, which ignore their argument, so null is
        /// passed.
        /// </summary>
        public bool ExportButtonEnabled { get { return CanExport(null); } }
        public bool RegenerateReportButtonEnabled { get { return CanRegenerate(null); } }

        protected Bitmap InsufficientRightsImage { get { return Resources.InsufficientRights; } }
        protected Bitmap GeneratingImage { get { return Resources.Generating; } }
        protected string ReportLoading { get { return Resources.ReportsLoader; } }
        protected Bitmap UnableToPreviewImage { get { return Resources.UnableToPreview; } }

        public virtual void NotifyPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            _log.Debug("Notify property Change: " + propertyName);
        }

        #endregion

        #region "Constructors"

        /// <summary>
        /// Toolbar commands, including one per template from GetReportTemplates, are built before
        /// _dao.Setup() runs.
        /// </summary>
        public ReportManagerViewModel()
        {
            _log.Debug("Creating Report Manager View Model");
            _dao = new ReportManagerDao();
            _messageProvider = new MessageProvider();

            CreateToolBarCommands();
            _dao.Setup();
        }

        /// <summary>
        /// Lets callers supply the DAO and message provider; the remaining steps run in the same
        /// order as in the default constructor.
        /// </summary>
        public ReportManagerViewModel(IReportManagerDao dao, IMessageProvider messageProvider)
        {
            _log.Debug("Creating Report Manager View Model");
            _dao = dao;
            _messageProvider = messageProvider;

            CreateToolBarCommands();
            _dao.Setup();
        }

        #endregion

        #region Public/Private Methods

        public void CleanUp()
        {
            _dao.Cleanup();
        }

        private bool CanExport(object arg)
        {
            // Needs exactly one selected report whose data type is exportable; a null list gives
            // false because the lifted null == 1 comparison is false.
            return SelectedReports?.Count == 1 && SelectedReports[0].ReportDataType.IsExportable();
        }

        //Export to file.  show dialog for filename.
        private void ExportSelectedReport(object obj)
        {
            _log.Debug("Exporting Selected Report");
            // The predicate is checked again because the command can run without the UI having
            // asked CanExport first.
            if (CanExport(obj))
            {
                var messageResult = ShowMessageBox(
                    "The exported file may contain protected health information. Do you wish to continue?",
                    "Pelnero Dental Systems", MessageBoxButtons.YesNo,
                    MessageBoxIcon.Asterisk);
                // Any answer other than Yes ends the export without a message.
                if (messageResult == DialogResult.Yes)
                {
                    var report = SelectedReports[0];

                    string fileName = _dao.GetExportFileName(report.ReportDataType);
                    // A null name is treated as no destination chosen and ends the export without
                    // an error.
                    if (fileName != null)
                    {
                        // hasError starts true, so when UnpackFile returns false the switch is
                        // skipped and the error message below is shown.
                        var hasError = true;
                        if (UnpackFile(report, out var tempName))
                        {
                            switch (report.ReportDataType)
                            {
                                // HTML types are converted to PDF while being written to the
                                // chosen file; the data type is passed along so the conversion can
                                // account for landscape variants.
                                case ERegisteredReportDataType.HTMLFile:
                                case ERegisteredReportDataType.HTMLStream:
                                case ERegisteredReportDataType.HTMLFileLandscape:
                                case ERegisteredReportDataType.HTMLStreamLandscape:
                                    hasError =
                                        !_dao.ConvertHTML2PDF(tempName, fileName,
                                            report.ReportDataType);
                                    break;
                                // These types are moved as they are from the temporary file to the
                                // chosen destination.
                                case ERegisteredReportDataType.PDFFile:
                                case ERegisteredReportDataType.PDFStream:
                                case ERegisteredReportDataType.DataFile:
                                case ERegisteredReportDataType.CSVFile:
                                    hasError = !_dao.MoveFile(tempName, fileName);
                                    break;
                                // Any other type counts as success, although nothing is written.
                                default:
                                    hasError = false;
                                    break;
                            }
                        }

                        if (hasError)
                        {
                            ShowMessageBox("Unable to export report to file.", "Error", MessageBoxButtons.OK,
                                MessageBoxIcon.Hand);
                            _log.Error("Error Wile Exporting report");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Requires both the general PrintDisplayReports right and the template's own permission;
        /// the template is found by the report's SourceGUID.
        /// </summary>
        private bool CheckToSeeIfUserHasRightsToViewReport(IEnhancedReport enhancedReportRecord)
        {
            try
            {
                // First throws when no template has that GUID, and the catch turns this into
                // false, so a report whose template is missing shows as insufficient rights.
                var recordInfo =
                    _dao.GetReportTemplates()
                        .First(x => x.GUID == enhancedReportRecord.SourceGUID);
                var templateControl = _dao.GetReportTemplateInstance(recordInfo);
                return _dao.DoesUserHaveRight(EPermission.PrintDisplayReports) &&
                       _dao.DoesUserHaveRight(templateControl.ESecurityPermission);
            }
            catch (Exception ex)
            {
                string str = "Unable to check security permission for report template [defaulting to insufficient rights. : " +
                             ex.Message;
                Console.WriteLine(str);
                _log.Error(str, ex);
                return false;
            }
        }

        /// <summary>
        /// obj is either the TaggedCommand itself or a title string; any other type leaves the
        /// title null.
        /// </summary>
        private void ExecuteTemplate(object obj)
        {
            try
            {
                string title = null;
                if (obj is TaggedCommand) title = (obj as TaggedCommand).Description;
                else if (obj is string) title = obj as string;
                _log.Debug("Executing Template: " + title);
                // Templates are matched by Title, so duplicate titles resolve to the first match;
                // no match throws, which is logged and rethrown.
                var template = _dao.GetReportTemplates()
                    .First(x => x.Title == title);
                if (template != null) GenerateReportsFromTemplate(template);
            }
            catch (Exception ex)
            {
                _log.Error(ex.Message, ex);
                throw;
            }
        }

        /// <summary>
        /// No state changes here; the view reacts to the "Refresh" name.
        /// </summary>
        private void Refresh(object obj)
        {
            NotifyPropertyChanged("Refresh");
        }

        private void HideShowPreview(object obj)
        {
            NotifyPropertyChanged("HideShow");
        }

        //Show file in temp directory.
        private bool UnpackFile(IEnhancedReport report, out string fileName)
        {
            bool hasError = false;
            fileName = _dao.GetTempFileName(report);
            _log.Debug("Unpacking File: " + fileName);
            if (report.Status == EEnhancedReportStatus.Generated)
            {
                hasError = _dao.UnpackZeni(report.SourceGUID, report.Id, fileName);
            }

            return hasError;
        }

        /// <summary>
        /// The stream stays null unless the report is Generated; as with UnpackFile, callers use
        /// the stream only on a true result.
        /// </summary>
        private bool UnpackStream(IEnhancedReport report, out byte[] stream)
        {
            bool hasError = false;
            _log.Debug("Unpacking Stream");
            stream = null;
            if (report.Status == EEnhancedReportStatus.Generated)
                hasError = _dao.UnpackZeni(report.SourceGUID, report.Id, out stream);
            return hasError;
        }

        /// <summary>
        /// Returns a different object type for each case, and the view must switch on it: null for
        /// no report, a Bitmap for missing rights or a failed unpack, the loader string while
        /// generating, converted HTML for CSV, raw bytes for PDF, and UTF-8 text otherwise. Rights
        /// are checked first, so a generating report the user may not view shows the rights image.
        /// </summary>
        public object Preview_LoadData(IEnhancedReport report)
        {
            _log.Debug("Loading Preview Data");
            if (report == null)
            {
                return null;
            }

            if (!CheckToSeeIfUserHasRightsToViewReport(report))
                return InsufficientRightsImage;
            if (report.Status == EEnhancedReportStatus.Generating)
                return ReportLoading;
            if (report.ReportDataType == ERegisteredReportDataType.CSVFile)
            {
                // The unpack result is ignored here; ConvertCSV2HTML receives the temp path either
                // way.
                UnpackFile(report, out var tempName);
                return _dao.ConvertCSV2HTML(tempName);
            }

            if (UnpackStream(report, out var stream))
            {
                // PDF bytes are returned unchanged; every other type, such as an HTML stream, is
                // decoded as UTF-8.
                if (report.ReportDataType.IsPDF()) return stream;
                return Encoding.UTF8.GetString(stream);
            }

            return UnableToPreviewImage;
        }

        public bool CheckLaunchReportManagerPermission()
        {
            return _dao.CheckPasswordRights(EPermission.ReportsOpen);
        }

        /// <summary>
        /// Rights and printer settings are checked on the calling thread, and printing runs on the
        /// thread pool. The task is not awaited, so the command returns before printing finishes.
        /// </summary>
        private void PrintReports(object obj)
        {
            if (_dao.CheckPasswordRights(EPermission.PrintDisplayReports))
            {
                if (_dao.GetPrinterSettings(out PrinterSettings printerSettings))
                {
                    Task.Run(() => PrintReports_Task(printerSettings)).ConfigureAwait(true);
                }
            }
        }

        private void PrintReports_Task(PrinterSettings printerSettings)
        {
            int failures = 0;
            // The selection is copied so the loop is unaffected if the view replaces
            // SelectedReports while printing.
            List<IEnhancedReport> li = new List<IEnhancedReport>(SelectedReports);
            foreach (var item in li)
            {
                if (!UnpackStream(item, out byte[] stream))
                {
                    failures++;
                }
                else
                {
                    // One PrinterSettings instance is shared by all items, so orientation is set
                    // again from each report's data type.
                    printerSettings.DefaultPageSettings.Landscape = item.ReportDataType.IsLandscape();
                    if (!_dao.PrintData(stream, item.ReportDataType, item.Description, printerSettings))
                    {
                        failures++;
                    }
                }
            }

            if (failures > 0)
            {
                // Shown once after all reports are tried, for example "2/5[s] reports couldn't be
                // printed."; it is raised from the worker thread.
                ShowMessageBox(string.Format("{0}/{1}[s] reports couldn't be printed.", failures, li.Count), "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

        }

        public bool ReportsAreSelected(object arg)
        {
            return DeleteButtonEnabled;
        }

        /// <summary>
        /// SelectedTemplate has a private getter, so the view sets it and then calls this method.
        /// </summary>
        public void ExecuteSelectedTemplate()
        {
            var selectedTemplate = SelectedTemplate;
            if (selectedTemplate != null)
            {
                GenerateReportsFromTemplate(selectedTemplate);
            }
        }

        /// <summary>
        /// AddedReport and UpdatedReport are set just before ReportAdded or ReportUpdated is
        /// raised; handlers should read them during that notification because a later generation
        /// overwrites them.
        /// </summary>
        public IEnhancedReport AddedReport
        {
            get; private set;
        }

        public IEnhancedReport UpdatedReport
        {
            get; private set;
        }

        /// <summary>
        /// Checks run in a fixed order: permission, a non-empty selection, no report still
        /// generating, and then user confirmation. The DAO deletes only after all of them pass.
        /// </summary>
        private void DeleteReports(object obj)
        {
            if (!_dao.CheckPasswordRights(EPermission.DeleteReportsFromBatch))
            {
                return;
            }

            if (SelectedReports == null || SelectedReports.Count == 0)
            {
                ShowMessageBox("No reports are selected", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            if (SelectedReports.Any(r => r.Status == EEnhancedReportStatus.Generating))
            {
                ShowMessageBox(
                    "One or more reports are currently generating. Please wait until reports are finished generating to delete.",
                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            // Produces, for example, "Delete 3 reports?" for three selected reports.
            var result = ShowMessageBox(string.Format("Delete {0} reports?", SelectedReports.Count), "Delete Reports",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result != DialogResult.Yes)
            {
                return;
            }

            if (!_dao.DeleteReports(SelectedReports))
            {
                ShowMessageBox("Unable to delete report(s)", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            else
            {
                NotifyPropertyChanged("ReportsDeleted");
            }
        }

        /// <summary>
        /// Print and Delete share ReportsAreSelected, while HideShow, Refresh and Close have no
        /// predicate. Regenerate wraps the async method in an async lambda so the command receives
        /// a plain delegate.
        /// </summary>
        private void CreateToolBarCommands()
        {
            this.PrintCommand = new TaggedCommand("Print Selected Reports", PrintReports, ReportsAreSelected,
                new[] { "print", "report" });
            this.ExportCommand = new TaggedCommand("Export Selected Report", ExportSelectedReport, CanExport,
                new[] { "export", "report", "save", "file" });
            this.DeleteCommand = new TaggedCommand("Delete Selected Reports", DeleteReports, ReportsAreSelected,
                new[] { "delete", "report" });
            this.HideShowPreviewCommand = new TaggedCommand("Hide/Show Report Preview Panel", HideShowPreview,
                new[] { "hide", "show", "preview", "panel" });
            this.RefreshCommand = new TaggedCommand("Refresh", Refresh, new[] { "refresh" });
            this.RegenerateCommand = new TaggedCommand("Regenerate", async (o) => { await RegenerateSelectedReport(o); }, CanRegenerate,
                new[] { "create", "rebuild", "construct", "produce" });
            this.ProcessCloseViewCommand = new TaggedCommand("Close", ProcessCloseView, new[] { "close", "exit" });

            Commands.AddRange(new[] { PrintCommand, DeleteCommand, HideShowPreviewCommand, RegenerateCommand });
            foreach (var template in _dao.GetReportTemplates())
            {
                // Each template command is titled with the template's Title, which ExecuteTemplate
                // later uses to look the template up again; Tags is null when no instance comes
                // back.
                Commands.Add(new TaggedCommand(template.Title, ExecuteTemplate,
                    template.GetReportTemplateInstance()?.Tags));
            }
        }

        private void ProcessCloseView(object obj)
        {
            // The flag is cleared only when confirmation is required and the user answers Yes, so
            // a later close check passes without a second prompt. This method does not close
            // anything itself.
            if (CloseConfirmationRequired && UserHasConfirmedClose(PromptForCloseConfirmation()))
            {
                DoNotPromptForAdditionalCloseConfirmation();
            }
        }

        private void DoNotPromptForAdditionalCloseConfirmation()
        {
            CloseConfirmationRequired = false;
        }

        private static bool UserHasConfirmedClose(DialogResult result)
        {
            return result == DialogResult.Yes;
        }

        private DialogResult PromptForCloseConfirmation()
        {
            return ShowMessageBox("There are one or more reports that are currently being generated. Closing Pelnero Reports will stop this process, are you sure you want to close?",
                "Pelnero Reports", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
        }

        private bool CanRegenerate(object arg)
        {
            // Needs exactly one selected report whose status allows regeneration.
            return SelectedReports?.Count == 1 && SelectedReports[0].Status.IsRegeneratable();
        }

        private async Task RegenerateSelectedReport(object obj)
        {
            if (SelectedReports.Count == 1)
            {
                var report = SelectedReports[0];
                // FirstOrDefault yields null when the source template is missing; the null check
                // on the instance below then skips regeneration.
                var template = _dao.GetReportTemplateInstance(_dao.GetReportTemplates().FirstOrDefault(x => x.GUID == report.SourceGUID));
                if (template != null && _dao.CheckPasswordRights(template.ESecurityPermission))
                {
                    // The Generating status is set and saved before generation starts so the view
                    // can show it at once; the same report object is regenerated from its stored
                    // ReportSettings.
                    report.Status = EEnhancedReportStatus.Generating;
                    _dao.Update(report);
                    UpdatedReport = report;
                    NotifyPropertyChanged("ReportUpdated");
                    await GenerateAsync(template, report.ReportSettings, report);
                }
            }
        }

        private DialogResult ShowMessageBox(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return _messageProvider.Show(new MessageDetails { Title = caption, Text = text, Buttons = buttons, Icon = icon });
        }

        public IEnumerable<IEnhancedReport> GetReports(bool reload)
        {
            return _dao.GetReports(reload);
        }

        public IEnumerable<RegisteredReportTemplateRecord> GetReportTemplates()
        {
            return _dao.GetReportTemplates();
        }

        /// <summary>
        /// CloseConfirmationRequired is set before the record exists, so if creation fails it stays
        /// true until some other generation finishes. Returns null when the DAO cannot create the
        /// record.
        /// </summary>
        public async Task<IEnhancedReport> CreateNewReportRecord(IRegisteredReportTemplate template, ReportData reportData)
        {
            _log.Debug("Createing new Report Record " + template.Category + " " + template.Title);
            CloseConfirmationRequired = true;
            var newReportRecord = _dao.CreateReportRecord(reportData, template.GUID);
            if (newReportRecord == null)
            {
                ShowMessageBox("Unable to create report record.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            else
            {
                AddedReport = newReportRecord;
                newReportRecord.Status = EEnhancedReportStatus.Generating;
                NotifyPropertyChanged("ReportAdded");
                await GenerateAsync(template, reportData.Settings, newReportRecord);
            }

            return newReportRecord;
        }

        /// <summary>
        /// The increment happens before the await, so two overlapping calls bring the count to 2.
        /// When the first finishes, Decrement gives 1 and the flag stays true; the second brings it
        /// to 0 and clears the flag.
        /// </summary>
        private async Task GenerateAsync(IRegisteredReportTemplate template, byte[] settings, IEnhancedReport report)
        {
            Interlocked.Increment(ref _pendingGenerations);
            await Task.Run(() => GenerateZeniFromTemplate(template, settings, report));
            // Runs after the worker finishes, whether generation succeeded, returned false or set
            // GenerationError.
            UpdatedReport = report;
            _dao.TrackReport(template.Title, report.Description);
            NotifyPropertyChanged("ReportUpdated");
            // The flag is cleared only once no other generation is still running.
            CloseConfirmationRequired = Interlocked.Decrement(ref _pendingGenerations) > 0;
        }

        /// <summary>
        /// Runs on a thread-pool thread. A false result from GenerateReportFromSettings leaves the
        /// report unchanged with no message, while an exception marks the report GenerationError
        /// and saves it.
        /// </summary>
        private void GenerateZeniFromTemplate(IRegisteredReportTemplate template, byte[] settings, IEnhancedReport report)
        {
            ERegisteredReportDataType reportDataType;
            object reportData;
            try
            {
                if (template.GenerateReportFromSettings(settings, out reportDataType, out reportData))
                {
                    if (!_dao.CreateZeniFileAndUpdateReportRecord(report, reportData, reportDataType))
                    {
                        ShowMessageBox("Unable to create Report Data File", "Error", MessageBoxButtons.OK,
                            MessageBoxIcon.Hand);
                    }
                }
            }
            catch (Exception ex)
            {
                string str = "There was an error generating the report : " + ex.Message;
                Console.WriteLine(str);
                _log.Error(str, ex);
                report.Status = EEnhancedReportStatus.GenerationError;
                _dao.Update(report);
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// The setter compares by reference, so assigning a new list with the same items still
        /// raises SelectedReports.
        /// </summary>
        public List<IEnhancedReport> SelectedReports
        {
            get { return _selectedReports; }
            set
            {
                if (value != SelectedReports)
                {
                    _selectedReports = value;
                    NotifyPropertyChanged("SelectedReports");
                }
            }
        }

        /// <summary>
        /// Can only be set from outside the class; ExecuteSelectedTemplate reads it.
        /// </summary>
        public RegisteredReportTemplateRecord SelectedTemplate { private get; set; }

        /// <summary>
        /// Set true when a record is created, recomputed after each generation, and cleared once
        /// the user confirms closing.
        /// </summary>
        public bool CloseConfirmationRequired { get; protected set; }

        #endregion

        /// <summary>
        /// A standard template contributes one settings item when GetReportSettings succeeds with
        /// non-null Settings; a multi-report template may contribute several. Each item becomes a
        /// new record through CreateNewReportRecord.
        /// </summary>
        public IEnumerable<IEnhancedReport> GenerateReportsFromTemplate(RegisteredReportTemplateRecord reportTemplate)
        {
            try
            {
                var returnValue = new List<IEnhancedReport>();
                var template = _dao.GetReportTemplateInstance(reportTemplate);
                // Without the template's permission, the method returns an empty list.
                if (_dao.CheckPasswordRights(template.ESecurityPermission))
                {
                    List<ReportData> settings = null;

                    if (template is IStandardReportTemplate)
                    {
                        if ((template as IStandardReportTemplate).GetReportSettings(out ReportData repSettings))
                        {
                            if (repSettings.Settings != null)
                            {
                                settings = new List<ReportData> { repSettings };
                            }
                        }
                    }
                    else if (template is IMultiReportTemplate && !(template as IMultiReportTemplate).GetReportSettings(out settings))
                    {
                        settings = null;
                    }

                    if (settings != null && settings.Count > 0)
                    {
                        // ForEach does not await the async lambda, so each record is added to
                        // returnValue only when its CreateNewReportRecord call finishes, which can
                        // be after this method has returned.
                        settings.ForEach(async item => returnValue.Add(await CreateNewReportRecord(template, item)));
                    }
                }

                return returnValue;


            }
            catch (Exception ex)
            {
                _log.Error(ex.Message, ex);
                throw;
            }
        }
    }
}
