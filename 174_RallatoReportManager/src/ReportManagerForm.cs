/*
 * Runs the report manager window: report templates are listed on the left, generated reports on
 * the right, and a preview panel is attached to the report list. Toolbar buttons, context-menu
 * items and the Delete key forward to commands on the view model, and the view model's
 * property-change notifications drive list reloads, preview toggling and the enabled state of the
 * actions. On load it checks permission, fills both lists, restores saved window settings, then
 * runs an external "paimport" process on a worker thread and reloads the reports if that import
 * succeeded. On closing, the view model decides whether to cancel, and once closed the window
 * settings are saved and the view model is cleaned up.
 */
#nullable disable
using Rallato.Common;
using Rallato.Common.WelvavelControl;
using Rallato.Common.Helpers;
using Rallato.Common.Reports;
using Rallato.Controls.Welvavel;
using Rallato.Controls.WPF.MVVM;
using Rallato.PORep.Partners;
using Rallato.ReportManager.Controls;
using Rallato.ReportManager.Core;
using Rallato.ReportManager.Core.Data;
using Rallato.ReportManager.Properties;
using Rallato.SettingsEngine;
using Brivino.Gui.Mvvm.WinForms;
using Brivino.Logging;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Rallato.ReportManager
{
  /// <summary>
  /// Implements ISettingEngineAware so the settings engine can store and restore this form's window
  /// information under the "ReportManager" setting name.
  /// </summary>
  public class ReportManagerForm : BaseView<ReportManagerViewModel>, ISettingEngineAware
  {
    private IContainer components;
    private ToolStrip _toolStrip;
    private ToolStripButton _printButton;
    private ToolStripButton _hideShowPreviewButton;
    private ToolStripButton _refreshButton;
    private ToolStripButton _deleteButton;
    private SplitContainer splitContainer1;
    private SearchBar _reportTemplateSearchBar;
    private WelvavelControl _templatesdaveControl;
    private OLVColumn _reportTemplateColumn;
    private SearchBar _reportsSearchBar;
    private WelvavelControl _reportsWelvavelControl;
    private OLVColumn olvColumn3;
    private OLVColumn olvColumn4;
    private OLVColumn olvColumn5;
    private Panel panel1;
    private ToolStripButton _exportButton;
    private ContextMenuStrip contextMenuStrip;
    private ToolStripMenuItem printMenuItem;
    private ToolStripMenuItem deleteMenuItem;
    private ToolStripButton toolStripButton1;
    private ToolStripMenuItem exportMenuItem;
    private readonly ILog _log = Logging.MakeLogger(typeof (ReportManagerForm));

    public ReportManagerForm()
    {
      this.InitForm(new ReportManagerViewModel());
      this._log.Info("Empty Report Manager Constructor");
    }

    public ReportManagerForm(ReportManagerViewModel viewModel)
    {
      this.InitForm(viewModel);
      this._log.Info(string.Format("Report Manager Constructor with {0}", (object) typeof (ReportManagerViewModel)));
    }

    /// <summary>
    /// Controls must exist before the preview control is attached to the report list; the preview
    /// control is built on the same view model the form uses.
    /// </summary>
    private void InitForm(ReportManagerViewModel viewModel)
    {
      this.InitializeComponent();
      this.Setup(viewModel);
      this._reportsWelvavelControl.SetPreviewControl((IWelvavelPreview) new PreviewControl(viewModel));
      this._reportsWelvavelControl.SplitDistance = 200;
      this._log.Info("Initializing form with View Mode");
    }

    /// <summary>
    /// After base binding, every view-model property notification is routed to
    /// ViewModel_PropertyChanged.
    /// </summary>
    protected override void Bind()
    {
      base.Bind();
      this.ViewModel.PropertyChanged += new PropertyChangedEventHandler(this.ViewModel_PropertyChanged);
    }

    /// <summary>
    /// "ReportsDeleted" and "Refresh" both reload the report list, and "HideShow" falls through to
    /// the toggle at the end of the method. "SelectedReports", "ReportAdded" and "ReportUpdated"
    /// have their own branches, and any other name does nothing.
    /// </summary>
    private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      string propertyName = e.PropertyName;
      if (!(propertyName == "ReportsDeleted"))
      {
        if (propertyName != "HideShow")
        {
          if (propertyName == "Refresh")
          {
            this.PopulateReports();
            return;
          }
          // Keeps the toolbar and the context menu in step with the view model; the export menu
          // item is hidden, not just disabled, whenever export is unavailable.
          if (propertyName == "SelectedReports")
          {
            this._deleteButton.Enabled = this.ViewModel.DeleteButtonEnabled;
            this._printButton.Enabled = this.ViewModel.PrintButtonEnabled;
            this._exportButton.Enabled = this.ViewModel.ExportButtonEnabled;
            this.contextMenuStrip.Items["printMenuItem"].Enabled = this.ViewModel.PrintButtonEnabled;
            this.contextMenuStrip.Items["deleteMenuItem"].Enabled = this.ViewModel.DeleteButtonEnabled;
            this.contextMenuStrip.Items["exportMenuItem"].Enabled = this.ViewModel.ExportButtonEnabled;
            this.contextMenuStrip.Items["exportMenuItem"].Visible = this.ViewModel.ExportButtonEnabled;
            return;
          }
          // The added report is inserted and selected, then the list's selection is pushed back so
          // the view model's SelectedReports matches what is highlighted.
          if (propertyName == "ReportAdded")
          {
            this._reportsWelvavelControl.AddObject((object) this.ViewModel.AddedReport);
            this._reportsWelvavelControl.SelectedObject = (object) this.ViewModel.AddedReport;
            this.ViewModel.SelectedReports = this._reportsWelvavelControl.GetSelectedObjectsAsList<IEnhancedReport>();
            return;
          }
          if (!(propertyName == "ReportUpdated"))
            return;
          // Redraws the updated row in place; if nothing is selected, the updated report becomes
          // the selection before it is pushed back to the view model.
          this._reportsWelvavelControl.UpdateAndRedrawObject((object) this.ViewModel.UpdatedReport);
          if (this._reportsWelvavelControl.SelectedObjects.Count == 0)
            this._reportsWelvavelControl.SelectedObject = (object) this.ViewModel.UpdatedReport;
          this.ViewModel.SelectedReports = this._reportsWelvavelControl.GetSelectedObjectsAsList<IEnhancedReport>();
          return;
        }
      }
      else
      {
        this.PopulateReports();
        return;
      }
      this._reportsWelvavelControl.TooglePreviewPanelCollapse();
    }

    private void Print_Clicked(object sender, EventArgs e) => this.ViewModel.PrintCommand.Execute((object) null);

    private void ToggleViewReport_Clicked(object sender, EventArgs e) => this._reportsWelvavelControl.TooglePreviewPanelCollapse();

    private void Refresh_Click(object sender, EventArgs e) => this.Populate();

    private void DeleteButton_Click(object sender, EventArgs e) => this.ViewModel.DeleteCommand.Execute((object) null);

    private void ExportButton_Click(object sender, EventArgs e) => this.ViewModel.ExportCommand.Execute((object) null);

    private void RegenerateReportButton_Click(object sender, EventArgs e) => this.ViewModel.RegenerateCommand.Execute((object) null);

    private void TemplatesdaveControl_DoubleClick(object sender, EventArgs e) => this.ViewModel.ExecuteSelectedTemplate();

    /// <summary>
    /// If permission is refused the form closes without loading anything. The preview control set
    /// here replaces the one attached in InitForm. The import is awaited off the UI thread, and the
    /// reports are reloaded only when it returns true.
    /// </summary>
    private async void ReportManagerForm_Load(object sender, EventArgs e)
    {
      if (!this.ViewModel.CheckLaunchReportManagerPermission())
      {
        this.Close();
      }
      else
      {
        this.Populate();
        SettingsEngine.SettingsEngine.ApplySettingFile((ISettingEngineAware) this, "ReportManager");
        this.ForceTemplateWelvavelControlToSortAlphabetically();
        this._reportsWelvavelControl.SetPreviewControl((IWelvavelPreview) new PreviewControl(this.ViewModel));
        if (await this.RunPAReportsImportAsync())
          this.PopulateReports();
      }
    }

    /// <summary>
    /// The designer turns grouping on for the template list, so switching it off and rebuilding
    /// leaves a flat list in the control's sort order.
    /// </summary>
    private void ForceTemplateWelvavelControlToSortAlphabetically()
    {
      this._templatesdaveControl.ShowGroups = false;
      this._templatesdaveControl.BuildList();
    }

    /// <summary>
    /// Runs the import on the thread pool so that waiting for the external process does not freeze
    /// the window.
    /// </summary>
    private async Task<bool> RunPAReportsImportAsync() => await Task.Run<bool>(new Func<bool>(this.RunPAReportsImport));

    /// <summary>
    /// Returns false when the stored import status is InProgress, or when it is Canceled and the
    /// stored last-run value parses to today or a later date. Canceled with a blank value, or any
    /// other status, returns true; for example Canceled with yesterday's date gives true. An
    /// unparsable date throws, and the caller's catch turns that into no import.
    /// </summary>
    private bool CanProceedDueToPreviousRun()
    {
      int optionValue = OptionsProvider.Default.GetOptionValue(OptionKey.PAHistoryImportStatus, EnumHelper.ToInt32((Enum) PAImportStatus.None));
      if (EnumHelper.ToEnum<PAImportStatus>(optionValue) == PAImportStatus.InProgress)
        return false;
      if (EnumHelper.ToEnum<PAImportStatus>(optionValue) == PAImportStatus.Canceled)
      {
        string optionValue1 = OptionsProvider.Default.GetOptionValue(OptionKey.PALastRunning5Minutes, string.Empty);
        if (string.IsNullOrWhiteSpace(optionValue1))
          return true;
        if (DateTime.Parse(optionValue1).Date >= DateTime.Today)
          return false;
      }
      return true;
    }

    /// <summary>
    /// Returns true only when the import process started and exited with code 0. If the reports
    /// directory exists but holds no reports, AnyPAReportsFilesExisted is set to false, so on later
    /// loads that check fails and no import runs. Any exception is logged and yields false.
    /// </summary>
    private bool RunPAReportsImport()
    {
      bool flag = false;
      try
      {
        if (!this.CanProceedDueToPreviousRun())
          return false;
        bool optionValue = OptionsProvider.Default.GetOptionValue(OptionKey.AnyPAReportsFilesExisted, true);
        PAReportsInfo paReportsInfo = new PAReportsInfo();
        if (optionValue && paReportsInfo.GetIsPAReportDirectoryExists())
        {
          if (paReportsInfo.GetIsAnyPAReports())
          {
            IOptionsProviderService registry = OptionsProvider.Registry;
            OptionKey optionKey = OptionKey.PAImportPostponeDate;
            DateTime lastParsed;
            // A missing postpone date defaults to the minimum date, so the import runs. A stored
            // date of today blocks it until tomorrow, and an unparsable value lets it run.
            bool parsed = DateTime.TryParse(registry.GetOptionValue(optionKey, DateTime.MinValue.ToShortDateString()), out lastParsed);
            if (DateTime.Today > lastParsed.Date || !parsed)
            {
              // WaitForExit blocks this worker thread until the process ends, so the exit code can
              // be read.
              Process process = Process.Start("paimport");
              process?.WaitForExit();
              flag = process != null && process.ExitCode == 0;
            }
          }
          else
          {
            OptionsProvider.Default.SetOptionValue(OptionKey.AnyPAReportsFilesExisted, false);
          }
        }
      }
      catch (Exception ex)
      {
        Console.WriteLine("[E]PA Reports import: " + ex.Message);
        this._log.Error(ex.Message, ex);
      }
      return flag;
    }

    private void PopulateTemplates() => this.PopulateReportTemplates();

    /// <summary>
    /// Templates are loaded before reports; the refresh button uses this, while view-model
    /// notifications reload only the reports.
    /// </summary>
    private void Populate()
    {
      this.PopulateTemplates();
      this.PopulateReports();
    }

    /// <summary>
    /// Snapshots the rows currently shown before replacing them, so reports still shown as
    /// generating keep that status after the reload.
    /// </summary>
    private void PopulateReports()
    {
      List<IEnhancedReport> list = this.ViewModel.GetReports(true).ToList<IEnhancedReport>();
      IEnumerable<IEnhancedReport> reportsFromWelvavelControl;
      if (this._reportsWelvavelControl.Objects == null)
        reportsFromWelvavelControl = (IEnumerable<IEnhancedReport>) null;
      else
        reportsFromWelvavelControl = this._reportsWelvavelControl.Objects.Cast<IEnhancedReport>().ToList<IEnhancedReport>();
      List<IEnhancedReport> reportsFromDB = list;
      List<IEnhancedReport> welvavelControl = reportsFromWelvavelControl != null ? reportsFromWelvavelControl.ToList<IEnhancedReport>() : (List<IEnhancedReport>) null;
      IEnumerable<IEnhancedReport> source = this.DoNotReplaceGeneratingReports(reportsFromDB, welvavelControl);
      this._reportsWelvavelControl.SetObjects((IEnumerable) source);
    }

    /// <summary>
    /// For every displayed report whose status is Generating, the matching database report with the
    /// same Id is reset from Generated to Generating. The objects in reportsFromDB are changed in
    /// place and then returned. For example, if report 7 is Generating on screen and Generated in
    /// the database, it is returned as Generating. A null on-screen list returns the database list
    /// unchanged.
    /// </summary>
    private IEnumerable<IEnhancedReport> DoNotReplaceGeneratingReports(
      List<IEnhancedReport> reportsFromDB,
      List<IEnhancedReport> reportsFromWelvavelControl)
    {
      if (reportsFromWelvavelControl == null)
        return (IEnumerable<IEnhancedReport>) reportsFromDB;
      foreach (IEnhancedReport generatingReport in reportsFromWelvavelControl)
      {
        if (generatingReport.Status == EEnhancedReportStatus.Generating)
        {
          IEnhancedReport enhancedReport = reportsFromDB.Find((Predicate<IEnhancedReport>) (dbReport => dbReport.Id == generatingReport.Id));
          if (enhancedReport != null && enhancedReport.Status == EEnhancedReportStatus.Generated)
            enhancedReport.Status = EEnhancedReportStatus.Generating;
        }
      }
      return (IEnumerable<IEnhancedReport>) reportsFromDB;
    }

    private void PopulateReportTemplates() => this._templatesdaveControl.SetObjects((IEnumerable) this.ViewModel.GetReportTemplates());

    /// <summary>
    /// Item activation and double-click both end in ExecuteSelectedTemplate.
    /// </summary>
    private void TemplatesWelvavelControl_ItemActivate(object sender, EventArgs e) => this.TemplatesdaveControl_DoubleClick(sender, e);

    /// <summary>
    /// Only the form's own window information is saved, matching what ApplySavedSettings restores.
    /// </summary>
    public SettingsArray GetSaveSettings()
    {
      SettingsArray saveSettings = new SettingsArray();
      saveSettings.AddFormInfo((Form) this);
      return saveSettings;
    }

    public void ApplySavedSettings(SettingInfo info, SettingsArray settings) => settings.ApplyFormInfo((Form) this);

    /// <summary>
    /// The close command runs first, then CloseConfirmationRequired decides whether this close is
    /// cancelled.
    /// </summary>
    private void ReportManagerForm_FormClosing(object sender, FormClosingEventArgs e)
    {
      this.ViewModel.ProcessCloseViewCommand.Execute((object) null);
      e.Cancel = this.ViewModel.CloseConfirmationRequired;
    }

    /// <summary>
    /// Saves settings under the same "ReportManager" name that the load handler applied.
    /// </summary>
    private void ReportManagerForm_FormClosed(object sender, FormClosedEventArgs e)
    {
      SettingsEngine.SettingsEngine.GenerateSettingFile((ISettingEngineAware) this, "ReportManager");
      this.ViewModel.CleanUp();
    }

    private void ReportsWelvavelControl_ItemSelectionChanged(
      object sender,
      ListViewItemSelectionChangedEventArgs e)
    {
      this.ViewModel.SelectedReports = this._reportsWelvavelControl.GetSelectedObjectsAsList<IEnhancedReport>();
    }

    /// <summary>
    /// The "as" cast yields null when nothing is selected or the selection is another type.
    /// </summary>
    private void TemplatesdaveControl_SelectionChanged(object sender, EventArgs e) => this.ViewModel.SelectedTemplate = this._templatesdaveControl.SelectedObject as RegisteredReportTemplateRecord;

    private void PrintMenuItem_Click(object sender, EventArgs e) => this.ViewModel.PrintCommand.Execute((object) null);

    private void DeleteMenuItem_Click(object sender, EventArgs e) => this.ViewModel.DeleteCommand.Execute((object) null);

    private void ExportMenuItem_Click(object sender, EventArgs e) => this.ViewModel.ExportCommand.Execute((object) null);

    private void RegenerateMenuItem_Click(object sender, EventArgs e) => this.ViewModel.RegenerateCommand.Execute((object) null);

    /// <summary>
    /// Delete runs the delete command and returns true to mark the key handled; every other key
    /// goes to the base handling.
    /// </summary>
    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
      if (keyData != Keys.Delete)
        return base.ProcessCmdKey(ref msg, keyData);
      this.ViewModel.DeleteCommand.Execute((object) null);
      return true;
    }

    private void toolStripButton1_Click(object sender, EventArgs e) => ContextSensitiveHelpController.OpenHelp(HelpTopic.ReportManager);

    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Print, export and delete start disabled, and the export menu item starts hidden, until a
    /// SelectedReports notification enables them. The template column shows Title, and the report
    /// columns show GenerateDate, Description and StatusText.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = (IContainer) new System.ComponentModel.Container();
      ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof (ReportManagerForm));
      this._toolStrip = new ToolStrip();
      this._printButton = new ToolStripButton();
      this._exportButton = new ToolStripButton();
      this._hideShowPreviewButton = new ToolStripButton();
      this._refreshButton = new ToolStripButton();
      this._deleteButton = new ToolStripButton();
      this.toolStripButton1 = new ToolStripButton();
      this.splitContainer1 = new SplitContainer();
      this._reportTemplateSearchBar = new SearchBar();
      this._templatesdaveControl = new WelvavelControl();
      this._reportTemplateColumn = new OLVColumn();
      this._reportsSearchBar = new SearchBar();
      this._reportsWelvavelControl = new WelvavelControl();
      this.olvColumn3 = new OLVColumn();
      this.olvColumn4 = new OLVColumn();
      this.olvColumn5 = new OLVColumn();
      this.contextMenuStrip = new ContextMenuStrip(this.components);
      this.printMenuItem = new ToolStripMenuItem();
      this.deleteMenuItem = new ToolStripMenuItem();
      this.exportMenuItem = new ToolStripMenuItem();
      this.panel1 = new Panel();
      this._toolStrip.SuspendLayout();
      ((ISupportInitialize) this.splitContainer1).BeginInit();
      this.splitContainer1.Panel1.SuspendLayout();
      this.splitContainer1.Panel2.SuspendLayout();
      this.splitContainer1.SuspendLayout();
      this._templatesdaveControl.BeginInit();
      this._reportsWelvavelControl.BeginInit();
      this.contextMenuStrip.SuspendLayout();
      this.panel1.SuspendLayout();
      this.SuspendLayout();
      this._toolStrip.ImageScalingSize = new Size(32, 32);
      this._toolStrip.Items.AddRange(new ToolStripItem[6]
      {
        (ToolStripItem) this._printButton,
        (ToolStripItem) this._exportButton,
        (ToolStripItem) this._hideShowPreviewButton,
        (ToolStripItem) this._refreshButton,
        (ToolStripItem) this._deleteButton,
        (ToolStripItem) this.toolStripButton1
      });
      this._toolStrip.Location = new Point(0, 0);
      this._toolStrip.Name = "_toolStrip";
      this._toolStrip.Padding = new Padding(0, 0, 2, 0);
      this._toolStrip.Size = new Size(725, 39);
      this._toolStrip.TabIndex = 0;
      this._printButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
      this._printButton.Enabled = false;
      this._printButton.Image = (Image) Resources.Print;
      this._printButton.ImageTransparentColor = Color.Magenta;
      this._printButton.Name = "_printButton";
      this._printButton.Size = new Size(36, 36);
      this._printButton.Text = "Print";
      this._printButton.ToolTipText = "Print Selected Reports";
      this._printButton.Click += new EventHandler(this.Print_Clicked);
      this._exportButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
      this._exportButton.Enabled = false;
      this._exportButton.Image = (Image) Resources.Export;
      this._exportButton.ImageTransparentColor = Color.Magenta;
      this._exportButton.Name = "_exportButton";
      this._exportButton.Size = new Size(36, 36);
      this._exportButton.Text = "Export";
      this._exportButton.ToolTipText = "Export Selected Report";
      this._exportButton.Click += new EventHandler(this.ExportButton_Click);
      this._hideShowPreviewButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
      this._hideShowPreviewButton.Image = (Image) Resources.PreviewPanel;
      this._hideShowPreviewButton.ImageTransparentColor = Color.Magenta;
      this._hideShowPreviewButton.Name = "_hideShowPreviewButton";
      this._hideShowPreviewButton.Size = new Size(36, 36);
      this._hideShowPreviewButton.Text = "Hide/Show Preview";
      this._hideShowPreviewButton.ToolTipText = "Hide/Show Preview";
      this._hideShowPreviewButton.Click += new EventHandler(this.ToggleViewReport_Clicked);
      this._refreshButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
      this._refreshButton.Image = (Image) Resources.refresh;
      this._refreshButton.ImageTransparentColor = Color.Magenta;
      this._refreshButton.Name = "_refreshButton";
      this._refreshButton.Size = new Size(36, 36);
      this._refreshButton.Text = "Refresh";
      this._refreshButton.Click += new EventHandler(this.Refresh_Click);
      this._deleteButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
      this._deleteButton.Enabled = false;
      this._deleteButton.Image = (Image) Resources.delete;
      this._deleteButton.ImageTransparentColor = Color.Magenta;
      this._deleteButton.Name = "_deleteButton";
      this._deleteButton.Size = new Size(36, 36);
      this._deleteButton.Text = "Delete";
      this._deleteButton.ToolTipText = "Delete Selected Reports";
      this._deleteButton.Click += new EventHandler(this.DeleteButton_Click);
      this.toolStripButton1.DisplayStyle = ToolStripItemDisplayStyle.Image;
      this.toolStripButton1.Image = (Image) Resources.help;
      this.toolStripButton1.ImageTransparentColor = Color.Magenta;
      this.toolStripButton1.Name = "toolStripButton1";
      this.toolStripButton1.Size = new Size(36, 36);
      this.toolStripButton1.Text = "Pelnero Help";
      this.toolStripButton1.Click += new EventHandler(this.toolStripButton1_Click);
      this.splitContainer1.Dock = DockStyle.Fill;
      this.splitContainer1.Location = new Point(0, 0);
      this.splitContainer1.Margin = new Padding(1);
      this.splitContainer1.Name = "splitContainer1";
      this.splitContainer1.Panel1.Controls.Add((System.Windows.Forms.Control) this._reportTemplateSearchBar);
      this.splitContainer1.Panel1.Controls.Add((System.Windows.Forms.Control) this._templatesdaveControl);
      this.splitContainer1.Panel2.Controls.Add((System.Windows.Forms.Control) this._reportsSearchBar);
      this.splitContainer1.Panel2.Controls.Add((System.Windows.Forms.Control) this._reportsWelvavelControl);
      this.splitContainer1.Size = new Size(725, 386);
      this.splitContainer1.SplitterDistance = 136;
      this.splitContainer1.SplitterWidth = 2;
      this.splitContainer1.TabIndex = 1;
      this._reportTemplateSearchBar.BoundControl = this._templatesdaveControl;
      this._reportTemplateSearchBar.ClearSelectionOnSearch = true;
      this._reportTemplateSearchBar.CueText = "Search";
      this._reportTemplateSearchBar.Location = new Point(3, 3);
      this._reportTemplateSearchBar.Name = "_reportTemplateSearchBar";
      this._reportTemplateSearchBar.Size = new Size(86, 24);
      this._reportTemplateSearchBar.TabIndex = 1;
      this._templatesdaveControl.AllColumns.Add(this._reportTemplateColumn);
      this._templatesdaveControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      this._templatesdaveControl.CellEditEnterChangesRows = true;
      this._templatesdaveControl.CheckBoxes = false;
      this._templatesdaveControl.Columns.AddRange(new System.Windows.Forms.ColumnHeader[1]
      {
        (System.Windows.Forms.ColumnHeader) this._reportTemplateColumn
      });
      this._templatesdaveControl.FullRowSelect = true;
      this._templatesdaveControl.GrandTotalTextDefault = (string) null;
      this._templatesdaveControl.HeaderStyle = ColumnHeaderStyle.Clickable;
      this._templatesdaveControl.Location = new Point(3, 30);
      this._templatesdaveControl.LowLevelScroll = new Point(0, 0);
      this._templatesdaveControl.Margin = new Padding(2, 3, 2, 3);
      this._templatesdaveControl.MultiRowSelect = false;
      this._templatesdaveControl.Name = "_templatesdaveControl";
      this._templatesdaveControl.ShowCommandMenuOnRightClick = true;
      this._templatesdaveControl.ShowGroups = true;
      this._templatesdaveControl.Size = new Size(132, 353);
      this._templatesdaveControl.SubTotalTextDefault = (string) null;
      this._templatesdaveControl.TabIndex = 0;
      this._templatesdaveControl.TileSize = new Size(0, 0);
      this._templatesdaveControl.View = System.Windows.Forms.View.Details;
      this._templatesdaveControl.ItemActivate += new EventHandler(this.TemplatesWelvavelControl_ItemActivate);
      this._templatesdaveControl.SelectionChanged += new EventHandler(this.TemplatesdaveControl_SelectionChanged);
      this._templatesdaveControl.DoubleClick += new EventHandler(this.TemplatesdaveControl_DoubleClick);
      this._reportTemplateColumn.AspectName = "Title";
      this._reportTemplateColumn.FillsFreeSpace = true;
      this._reportTemplateColumn.Groupable = false;
      this._reportTemplateColumn.Hideable = false;
      this._reportTemplateColumn.IsEditable = false;
      this._reportTemplateColumn.MinimumWidth = 3;
      this._reportTemplateColumn.Text = "Reports";
      this._reportTemplateColumn.Width = 128;
      this._reportsSearchBar.BoundControl = this._reportsWelvavelControl;
      this._reportsSearchBar.ClearSelectionOnSearch = true;
      this._reportsSearchBar.CueText = "Search";
      this._reportsSearchBar.Location = new Point(5, 3);
      this._reportsSearchBar.Name = "_reportsSearchBar";
      this._reportsSearchBar.Size = new Size(86, 24);
      this._reportsSearchBar.TabIndex = 2;
      this._reportsWelvavelControl.AllColumns.Add(this.olvColumn3);
      this._reportsWelvavelControl.AllColumns.Add(this.olvColumn4);
      this._reportsWelvavelControl.AllColumns.Add(this.olvColumn5);
      this._reportsWelvavelControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      this._reportsWelvavelControl.CellEditEnterChangesRows = true;
      this._reportsWelvavelControl.CheckBoxes = false;
      this._reportsWelvavelControl.Columns.AddRange(new System.Windows.Forms.ColumnHeader[3]
      {
        (System.Windows.Forms.ColumnHeader) this.olvColumn3,
        (System.Windows.Forms.ColumnHeader) this.olvColumn4,
        (System.Windows.Forms.ColumnHeader) this.olvColumn5
      });
      this._reportsWelvavelControl.ContextMenuStrip = this.contextMenuStrip;
      this._reportsWelvavelControl.FullRowSelect = true;
      this._reportsWelvavelControl.GrandTotalTextDefault = (string) null;
      this._reportsWelvavelControl.HeaderStyle = ColumnHeaderStyle.Clickable;
      this._reportsWelvavelControl.Location = new Point(3, 30);
      this._reportsWelvavelControl.LowLevelScroll = new Point(0, 0);
      this._reportsWelvavelControl.Margin = new Padding(2, 3, 2, 3);
      this._reportsWelvavelControl.MultiRowSelect = true;
      this._reportsWelvavelControl.Name = "_reportsWelvavelControl";
      this._reportsWelvavelControl.ShowCommandMenuOnRightClick = true;
      this._reportsWelvavelControl.ShowGroups = false;
      this._reportsWelvavelControl.ShowPreviewPanel = true;
      this._reportsWelvavelControl.Size = new Size(587, 354);
      this._reportsWelvavelControl.SubTotalTextDefault = (string) null;
      this._reportsWelvavelControl.TabIndex = 1;
      this._reportsWelvavelControl.TileSize = new Size(0, 0);
      this._reportsWelvavelControl.View = System.Windows.Forms.View.Details;
      this._reportsWelvavelControl.ItemSelectionChanged += new ListViewItemSelectionChangedEventHandler(this.ReportsWelvavelControl_ItemSelectionChanged);
      this.olvColumn3.AspectName = "GenerateDate";
      this.olvColumn3.AspectToStringFormat = "{0:g}";
      this.olvColumn3.Groupable = false;
      this.olvColumn3.MinimumWidth = 3;
      this.olvColumn3.Text = "Date";
      this.olvColumn3.Width = 80;
      this.olvColumn4.AspectName = "Description";
      this.olvColumn4.Groupable = false;
      this.olvColumn4.MinimumWidth = 3;
      this.olvColumn4.Text = "Description";
      this.olvColumn4.Width = 220;
      this.olvColumn5.AspectName = "StatusText";
      this.olvColumn5.Groupable = false;
      this.olvColumn5.MinimumWidth = 3;
      this.olvColumn5.Text = "Status";
      this.contextMenuStrip.ImageScalingSize = new Size(24, 24);
      this.contextMenuStrip.Items.AddRange(new ToolStripItem[3]
      {
        (ToolStripItem) this.printMenuItem,
        (ToolStripItem) this.deleteMenuItem,
        (ToolStripItem) this.exportMenuItem
      });
      this.contextMenuStrip.Name = "contextMenuStrip";
      this.contextMenuStrip.Size = new Size(108, 48);
      this.printMenuItem.Enabled = false;
      this.printMenuItem.Name = "printMenuItem";
      this.printMenuItem.Size = new Size(107, 22);
      this.printMenuItem.Text = "Print";
      this.printMenuItem.Click += new EventHandler(this.PrintMenuItem_Click);
      this.deleteMenuItem.Enabled = false;
      this.deleteMenuItem.Name = "deleteMenuItem";
      this.deleteMenuItem.Size = new Size(107, 22);
      this.deleteMenuItem.Text = "Delete";
      this.deleteMenuItem.Click += new EventHandler(this.DeleteMenuItem_Click);
      this.exportMenuItem.Enabled = false;
      this.exportMenuItem.Name = "exportMenuItem";
      this.exportMenuItem.Size = new Size(147, 22);
      this.exportMenuItem.Text = "Export To PDF";
      this.exportMenuItem.Visible = false;
      this.exportMenuItem.Click += new EventHandler(this.ExportMenuItem_Click);
      this.panel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      this.panel1.Controls.Add((System.Windows.Forms.Control) this.splitContainer1);
      this.panel1.Location = new Point(0, 41);
      this.panel1.Margin = new Padding(2);
      this.panel1.Name = "panel1";
      this.panel1.Size = new Size(725, 386);
      this.panel1.TabIndex = 2;
      this.AutoScaleMode = AutoScaleMode.None;
      this.ClientSize = new Size(725, 427);
      this.Controls.Add((System.Windows.Forms.Control) this.panel1);
      this.Controls.Add((System.Windows.Forms.Control) this._toolStrip);
      this.Icon = (Icon) componentResourceManager.GetObject("$this.Icon");
      this.Margin = new Padding(1);
      this.Name = nameof (ReportManagerForm);
      this.Text = "Pelnero Reports";
      this.FormClosing += new FormClosingEventHandler(this.ReportManagerForm_FormClosing);
      this.FormClosed += new FormClosedEventHandler(this.ReportManagerForm_FormClosed);
      this.Load += new EventHandler(this.ReportManagerForm_Load);
      this._toolStrip.ResumeLayout(false);
      this._toolStrip.PerformLayout();
      this.splitContainer1.Panel1.ResumeLayout(false);
      this.splitContainer1.Panel2.ResumeLayout(false);
      this.splitContainer1.EndInit();
      this.splitContainer1.ResumeLayout(false);
      this._templatesdaveControl.EndInit();
      this._reportsWelvavelControl.EndInit();
      this.contextMenuStrip.ResumeLayout(false);
      this.panel1.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
