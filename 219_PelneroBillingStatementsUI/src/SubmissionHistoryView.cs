/*
 * Shows a form that lists account submissions in an editable grid beside an HTML preview of the
 * chosen statement; all data and commands come from SubmissionHistoryViewModel. Bind wires the
 * grid events, tooltips, control bindings and the first set of rows. After that, each filter
 * button, menu item, combo box or checkbox runs a view-model command, and RefreshObjects reloads
 * the rows, reselects the first one and rebuilds the preview. The grid selection sets
 * ViewModel.CurrentAccountSubmission, which GetFormattedStatement turns into the browser's
 * DocumentText. Splitter, preview collapse and last-viewed day pass through the settings engine
 * via GetSaveSettings and ApplySavedSettings, and DateLastViewed decides which status cells turn
 * green.
 */
using Pelnero.BillingStatements.Entities.History;
using Brivino.Gui.Mvvm.WinForms;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Pelnero.BillingStatements.History;
using Pelnero.Common.Entities;
using Rallato.Controls.Welvavel;
using Rallato.SettingsEngine;
using System.Linq;
using Pelnero.BillingStatements.UI.Properties;

#pragma warning disable CS0168

namespace Pelnero.BillingStatements.UI
{
	/// <summary>
	/// Read-only history view except for the Notes column, which is edited in place and saved
	/// through the view model.
	/// </summary>
	public class SubmissionHistoryView : BaseView<SubmissionHistoryViewModel>, ISubmissionHistoryView, ISettingEngineAware
	{
		#region [DesignerStuff]
		/// <summary>
		/// Owns the context menu and the main tooltip, which are created with it, so disposing it
		/// in Dispose releases both.
		/// </summary>
		private IContainer components;
		private Button buttonClose;
		private Panel panelSearch;
		private FlowLayoutPanel flowLayoutPanelBtnBar;
		private Button buttonCollapsePreviewPanel;
		private SearchBar searchBar;
		private ContextMenuStrip contextMenuStrip;
		private TableLayoutPanel tableLayoutPanelWebView;
		private Panel panelToggleView;
		private Panel panelWebControl;
		private Rallato.Controls.RallatoWebBrowser webBrowser;
		private Panel panelBottom;
		private ToolTip toolTipMain;
		private TableLayoutPanel tableLayoutPanel1;
		private GroupBox groupBoxStatements;
		private Panel panelList;
		private SplitContainer splitContainer;
		private TableLayoutPanel tableLayoutPanelLeft;
		private TableLayoutPanel tableLayoutPanelGridView;
		private FlowLayoutPanel flowLayoutPanelFilter;
		private Button buttonAllGuarantors;
		private Button buttonGuarantor;
		private Button buttonMonth;
		private Button buttonSubmissionDate;
		private ToolStripMenuItem viewAllSubmissionsForThisGuarantorToolStripMenuItem;
		private ToolStripMenuItem viewAllGuarantorsToolStripMenuItem;
		private ToolStripMenuItem viewAllSubmissionsForThisMonthToolStripMenuItem;
		private ToolStripMenuItem viewAllSubmissionForThisDateToolStripMenuItem;
		private ComboBox comboBoxMonthSelect;
		private ComboBox comboBoxSubmissionDateSelect;
		private Label labelSelectedGuarantor;
		private FlowLayoutPanel flowLayoutPanel1;
		private Button buttonMailPreview;
		private Button buttonEmailPreview;
		private WelvavelControl welvavelControlSubmissionHistory;
		private OLVColumn columnDate;
		private OLVColumn columnGuarantorName;
		private OLVColumn columnTotalBilled;
		private OLVColumn columnMailStatus;
		private OLVColumn columnEmailStatus;
		private OLVColumn columnNote;
		private Label labelTotals;
		private OLVColumn columnMailStatusDate;
		private OLVColumn columnEmailStatusDate;
		private OLVColumn columnMailStatusMessage;
		private OLVColumn columnEmailStatusMessage;
		private Button buttonViewQuickBillInvoice;
		private CheckBox checkBoxIncludeStatementsNotSent;
		private OLVColumn columnTextStatus;
		private OLVColumn columnTextStatusDate;
		private OLVColumn columnTextStatusMessage;
		private Button buttonPracticeOptimizerBilling;
		private Button exportButton;

		#endregion [DesignerStuff]

		/// <summary>
		/// InitializeComponent must run first because SetStatuses attaches getters to column
		/// objects that only exist after it. The getters read ViewModel only when a cell is drawn,
		/// so ViewModel need not be set yet.
		/// </summary>
		public SubmissionHistoryView()
		{
			InitializeComponent();
			SetStatuses();
		}

		#region [IBinder]

		/// <summary>
		/// Grid edit and tooltip handlers are attached here rather than in InitializeComponent
		/// because they call into ViewModel. The SizeChanged hook comes last, after the label's
		/// Text binding exists.
		/// </summary>
		protected override void Bind()
		{
			welvavelControlSubmissionHistory.CellEditStarting += HandleCellEditStarting;
			welvavelControlSubmissionHistory.CellEditValidating += CellEditValidating;
			welvavelControlSubmissionHistory.CellToolTipShowing += CellToolTipShowing;

			SetButtonToolTips();
			BindSubmissionHistory();
			AddColorToHeader();
			BindWebBrowserText();
			BindTitleBarText();
			BindComboBoxes();
			BindButtonImages();
			BindSelectedGuarantorLabel();
			BindTotalsLabel();
			BindExportButtonEnabled();

			labelSelectedGuarantor.SizeChanged += OnFirstLoad;
		}

		/// <summary>
		/// Runs on each label resize until the bound text first arrives; an empty label is skipped
		/// so the checkbox is not placed beside a zero-width label. Once placed, it unhooks itself,
		/// and later moves happen only through RefreshObjects.
		/// </summary>
		private void OnFirstLoad(object sender, EventArgs e)
		{
			if (labelSelectedGuarantor.Text == "")
			{
				return;
			}

			SetCheckBoxIncludeStatementsNotSentLocation();

			labelSelectedGuarantor.SizeChanged -= OnFirstLoad;
		}

		private void BindExportButtonEnabled()
		{
			// Export stays enabled or disabled as ExportViewEnabled changes, with no click-time
			// check here.
			CreateBinding(exportButton.DataBindings, "Enabled", ViewModel, "ExportViewEnabled", true,
				DataSourceUpdateMode.OnPropertyChanged);
		}

		private void BindTotalsLabel()
		{
			CreateBinding(labelTotals.DataBindings, "Text", ViewModel, "TotalsLabelText", true,
				DataSourceUpdateMode.OnPropertyChanged);
		}

		private void BindButtonImages()
		{
			// Either test alone hides the button, and the feature check runs only outside Canada.
			// Nothing in this view shows the button again.
			if(ViewModel.IsRegionCanada()) // hide for CA region
			{
				buttonPracticeOptimizerBilling.Hide();
			}
			else if (!RcmDashboardFeatureAvailable())
			{
				buttonPracticeOptimizerBilling.Hide();
			}

			// Button images come from view-model properties, so click handlers never swap these
			// images themselves.
			CreateBinding(buttonAllGuarantors.DataBindings, "Image", ViewModel, "AllGuarantorButtonImage", true,
				DataSourceUpdateMode.OnPropertyChanged);
			CreateBinding(buttonGuarantor.DataBindings, "Image", ViewModel, "SpecificGuarantorButtonImage", true,
				DataSourceUpdateMode.OnPropertyChanged);
			CreateBinding(buttonMonth.DataBindings, "Image", ViewModel, "MonthButtonImage", true,
				DataSourceUpdateMode.OnPropertyChanged);
			CreateBinding(buttonSubmissionDate.DataBindings, "Image", ViewModel, "SubmissionDateButtonImage", true,
				DataSourceUpdateMode.OnPropertyChanged);
			CreateBinding(buttonMailPreview.DataBindings, "Image", ViewModel, "MailPreviewButtonImage", true,
				DataSourceUpdateMode.OnPropertyChanged);
			CreateBinding(buttonEmailPreview.DataBindings, "Image", ViewModel, "EmailPreviewButtonImage", true,
				DataSourceUpdateMode.OnPropertyChanged);
		}

		private bool RcmDashboardFeatureAvailable()
		{
			return ViewModel.RcmDashboardFeatureAvailable();
		}

		private void BindSelectedGuarantorLabel()
		{
			CreateBinding(labelSelectedGuarantor.DataBindings, "Text", ViewModel, "SelectedGuarantorLabelText", true, DataSourceUpdateMode.OnPropertyChanged);
			CreateBinding(labelSelectedGuarantor.DataBindings, "Visible", ViewModel, "SelectedGuarantorLabelVisible", true,
				DataSourceUpdateMode.OnPropertyChanged);
		}

		private void BindComboBoxes()
		{
			// DataSource is assigned once rather than bound, so the combos list whatever
			// collection objects the view model exposes at bind time.
			comboBoxMonthSelect.DataSource = ViewModel.AvailableSubmissionMonths;
			CreateBinding(comboBoxMonthSelect.DataBindings, "Visible", ViewModel, "ComboBoxMonthSelectVisible", true,
				DataSourceUpdateMode.OnPropertyChanged);
			comboBoxSubmissionDateSelect.DataSource = ViewModel.AvailableSubmissionDates;
			CreateBinding(comboBoxSubmissionDateSelect.DataBindings, "Visible", ViewModel, "ComboBoxSubmissionDateSelectVisible", true,
				DataSourceUpdateMode.OnPropertyChanged);
		}

		private void BindTitleBarText()
		{
			CreateBinding(DataBindings, "Text", ViewModel, "TitleBarText", true, DataSourceUpdateMode.OnPropertyChanged);
		}

		private void BindWebBrowserText()
		{
			// The preview shows new HTML whenever the view model raises a change for
			// FormattedStatement, which the GetFormattedStatement calls in this view lead to.
			CreateBinding(webBrowser.DataBindings, "DocumentText", ViewModel, "FormattedStatement", true, DataSourceUpdateMode.OnPropertyChanged);
		}

		private void BindSubmissionHistory()
		{
			// Initial rows only; RefreshObjects reassigns Objects after every filter change.
			welvavelControlSubmissionHistory.Objects = ViewModel.AccountSubmissions;
		}

		/// <summary>
		/// Every binding in this view goes through here with formatting on and OnPropertyChanged
		/// updates.
		/// </summary>
		protected void CreateBinding(
			ControlBindingsCollection bindings,
			string propertyName,
			Object dataSource,
			string dataMember,
			bool formattingEnabled,
			DataSourceUpdateMode dataSourceUpdateMode)
		{
			BindingHelper.CreateBinding(bindings, propertyName, dataSource, dataMember, formattingEnabled, dataSourceUpdateMode);
		}

		private void AddColorToHeader()
		{
			// Gives the header separate normal, hot and pressed backgrounds, each with white text.
			welvavelControlSubmissionHistory.HeaderFormatStyle = new HeaderFormatStyle
			{
				Normal = new HeaderStateStyle()
				{
					BackColor = Color.FromArgb(255, 27, 54, 104),
					ForeColor = Color.White
				},
				Hot = new HeaderStateStyle()
				{
					BackColor = Color.FromArgb(255, 37, 74, 141),
					ForeColor = Color.White
				},
				Pressed = new HeaderStateStyle()
				{
					BackColor = Color.FromArgb(255, 42, 84, 255),
					ForeColor = Color.White

				}
			};
		}

		/// <summary>
		/// Supplies values for nine columns: status, status date and status message for each of
		/// mail, email and text. The status column always shows ViewModel.GetStatusString for the
		/// code, while date and message are blank when the code is NotSent. For example, a mail
		/// status of NotSent shows its status text but empty Mail Status Date and Mail Status
		/// Message cells; any other code shows the short date and the message.
		/// </summary>
		private void SetStatuses()
		{
			columnEmailStatus.AspectGetter += delegate (object rowObject)
			{
				StatementStatus status = ((AccountSubmission)rowObject).MostRecentEmailStatus;

				return ViewModel.GetStatusString(status.StatusCode);
			};

			columnEmailStatusDate.AspectGetter += delegate (object rowObject)
			{
				StatementStatus status = ((AccountSubmission)rowObject).MostRecentEmailStatus;

				if (!IsQuickBillStatus(status.StatusCode))
				{
					return string.Empty;
				}

				return status.StatusDate.ToShortDateString();
			};

			columnEmailStatusMessage.AspectGetter += delegate (object rowObject)
			{
				StatementStatus status = ((AccountSubmission)rowObject).MostRecentEmailStatus;

				if (!IsQuickBillStatus(status.StatusCode))
				{
					return string.Empty;
				}

				return status.Message;
			};

			columnMailStatus.AspectGetter += delegate (object rowObject)
			{
				StatementStatus status = ((AccountSubmission)rowObject).MostRecentMailStatus;

				return ViewModel.GetStatusString(status.StatusCode);
			};

			columnMailStatusDate.AspectGetter += delegate (object rowObject)
			{
				StatementStatus status = ((AccountSubmission)rowObject).MostRecentMailStatus;

				if (!IsQuickBillStatus(status.StatusCode))
				{
					return string.Empty;
				}

				return status.StatusDate.ToShortDateString();
			};

			columnMailStatusMessage.AspectGetter += delegate (object rowObject)
			{
				StatementStatus status = ((AccountSubmission)rowObject).MostRecentMailStatus;

				if (!IsQuickBillStatus(status.StatusCode))
				{
					return string.Empty;
				}

				return status.Message;
			};

			columnTextStatus.AspectGetter += delegate (object rowObject)
			{
				StatementStatus status = ((AccountSubmission)rowObject).MostRecentTextStatus;

				return ViewModel.GetStatusString(status.StatusCode);
			};

			columnTextStatusDate.AspectGetter += delegate (object rowObject)
			{
				StatementStatus status = ((AccountSubmission)rowObject).MostRecentTextStatus;

				if (!IsQuickBillStatus(status.StatusCode))
				{
					return string.Empty;
				}

				return status.StatusDate.ToShortDateString();
			};

			columnTextStatusMessage.AspectGetter += delegate (object rowObject)
			{
				StatementStatus status = ((AccountSubmission)rowObject).MostRecentTextStatus;

				if (!IsQuickBillStatus(status.StatusCode))
				{
					return string.Empty;
				}

				return status.Message;
			};
		}

		/// <summary>
		/// True for every code except NotSent; it decides whether the date and message cells are
		/// filled.
		/// </summary>
		private static bool IsQuickBillStatus(AccountSubmissionStatusCode statusCode)
		{
			return statusCode != AccountSubmissionStatusCode.NotSent;
		}

		/// <summary>
		/// Only the Notes column may finish an edit; every other column, and any exception thrown
		/// during the check, ends at the cancel below.
		/// </summary>
		private void CellEditValidating(object sender, CellEditEventArgs e)
		{
			try
			{
				if (e.Column == columnNote)
				{
					e.Cancel = false;
					return;

				}
			}
			catch
			{
				// ignored
			}
			e.Cancel = true;
		}

		/// <summary>
		/// Swaps in a plain TextBox for Notes only; other columns keep the grid's default editor.
		/// </summary>
		private void HandleCellEditStarting(object sender, CellEditEventArgs e)
		{
			if (e.Column == columnNote)
			{
				TextBox noteEditor = NoteEditor(e);
				e.Control = noteEditor;
			}

		}
		/// <summary>
		/// For the three status columns, replaces the tooltip with that channel's full status
		/// history, kept up for 20 seconds. Other columns leave the event untouched, and because
		/// the columns differ, at most one branch matches.
		/// </summary>
		private void CellToolTipShowing(object sender, ToolTipShowingEventArgs e)
		{
			// 20,000 = 20 seconds (20,000 ms) 
			int autoPopDelay = 20000;
			// The cast runs before any column test, so every tooltip request assumes an
			// AccountSubmission row.
			var rowObject = (AccountSubmission)e.Model;

			if (e.Column == columnEmailStatus)
			{
				e.AutoPopDelay = autoPopDelay;
				e.Text = ViewModel.GetFormattedStatusHistory(rowObject, AccountSubmissionStatusType.Emailed);
			}
			if (e.Column == columnMailStatus)
			{
				e.AutoPopDelay = autoPopDelay;
				e.Text = ViewModel.GetFormattedStatusHistory(rowObject, AccountSubmissionStatusType.Mailed);
			}
			if (e.Column == columnTextStatus)
			{
				e.AutoPopDelay = autoPopDelay;
				e.Text = ViewModel.GetFormattedStatusHistory(rowObject, AccountSubmissionStatusType.Texted);
			}
		}

		/// <summary>
		/// DateLastViewed is stored as ticks of today's midnight, not the closing time. Closing at
		/// any hour on a given day stores midnight of that day, so on the next open only statuses
		/// dated after that midnight are highlighted.
		/// </summary>
		public SettingsArray GetSaveSettings()
		{
			var saveSettings = new SettingsArray();
			saveSettings.AddFormInfo(this);
			saveSettings.AddItem("Splitter", splitContainer.SplitterDistance, false);
			saveSettings.AddItem("CollapsedButton", splitContainer.Panel2Collapsed, false);
			saveSettings.AddItem("DateLastViewed", new TimeSpan(DateTime.Today.Ticks), false);
			return saveSettings;
		}

		/// <summary>
		/// Form info, splitter and collapse state are applied first, and then the last-viewed day.
		/// The day defaults to today's midnight, so when no saved item exists only statuses later
		/// than today's midnight turn green. The TimeSpan is turned back into a DateTime through
		/// its ticks.
		/// </summary>
		public void ApplySavedSettings(SettingInfo info, SettingsArray settings)
		{
			settings.ApplyFormInfo(this);
			splitContainer.SplitterDistance = settings.GetItem<int>("Splitter");
			splitContainer.Panel2Collapsed = settings.GetItem<bool>("CollapsedButton");

			var dateLastViewed = new TimeSpan(DateTime.Today.Ticks);
			settings.TryGetItem("DateLastViewed", ref dateLastViewed);
			ViewModel.DateLastViewed = new DateTime(dateLastViewed.Ticks);
		}

		/// <summary>
		/// The editor covers the cell's bounds exactly, starts with the cell value or an empty
		/// string when it is null, and accepts at most 4000 characters.
		/// </summary>
		private TextBox NoteEditor(CellEditEventArgs e)
		{
			welvavelControlSubmissionHistory.UseTempTextBoxForCellEditting = false;
			//So the OLV does not paint the text it had painted in the cell
			var noteEditor = new TextBox { Bounds = new Rectangle { Height = e.CellBounds.Height, Width = e.CellBounds.Width, X = e.CellBounds.X, Y = e.CellBounds.Y }, Text = e.Value?.ToString() ?? string.Empty };
			noteEditor.MaxLength = 4000;
			return noteEditor;
		}

		/// <summary>
		/// Tooltip texts are read once at bind time; later changes in the view model do not reach
		/// these tooltips.
		/// </summary>
		private void SetButtonToolTips()
		{
			toolTipMain.SetToolTip(buttonCollapsePreviewPanel, ViewModel.HidePreviewPanelToolTipText);

			toolTipMain.SetToolTip(buttonAllGuarantors, ViewModel.ViewAllGuarantorsToolTipText);
			toolTipMain.SetToolTip(buttonGuarantor, ViewModel.ViewGuarantorToolTipText);
			toolTipMain.SetToolTip(buttonMonth, ViewModel.ViewMonthToolTipText);
			toolTipMain.SetToolTip(buttonSubmissionDate, ViewModel.ViewSubmissionToolTipText);
			toolTipMain.SetToolTip(buttonMailPreview, ViewModel.MailPreviewToolTipText);
			toolTipMain.SetToolTip(buttonEmailPreview, ViewModel.EmailPreviewToolTipText);
			toolTipMain.SetToolTip(buttonViewQuickBillInvoice, ViewModel.ViewQuickBillInvoiceText);
			toolTipMain.SetToolTip(buttonPracticeOptimizerBilling, ViewModel.RCMDashboardToolTipText);
		}

		#endregion [IBinder]

		#region [METHODS]

		/// <summary>
		/// Settings are applied before the first row is selected, so the splitter and collapse
		/// state are in place when the preview is first filled.
		/// </summary>
		private void SubmissionHistoryView_Load(object sender, EventArgs e)
		{
			SettingsEngine.ApplySettingFile(this, "SubmissionHistory", ESettingFileType.User);
			SelectFirstRow();
		}

		private void SubmissionHistoryView_FormClosed(object sender, FormClosedEventArgs e)
		{
			SettingsEngine.GenerateSettingFile(this, "SubmissionHistory", ESettingFileType.User);
		}

		/// <summary>
		/// With rows present, setting SelectedObject raises SelectionChanged, which fills the
		/// preview. With none, clearing CurrentAccountSubmission keeps the view model from pointing
		/// at a row that is no longer listed.
		/// </summary>
		private void SelectFirstRow()
		{
			if (welvavelControlSubmissionHistory.ListViewItems.Count > 0)
			{
				welvavelControlSubmissionHistory.SelectedObject = welvavelControlSubmissionHistory.GetItem(0).RowObject;
			}
			else
			{
				ViewModel.CurrentAccountSubmission = null;
			}
		}

		/// <summary>
		/// When several rows are selected, the current submission and the preview are left as they
		/// were.
		/// </summary>
		private void WelvavelControlSubmissionHistory_SelectionChanged(object sender, EventArgs e)
		{
			if (welvavelControlSubmissionHistory.FocusedItem == null)
			{//This happens when a column is sorted on this timer.
			 //We want to make sure something is always selected.
				SelectFirstRow();
			}
			else
			{//Only select a new object if multiple items are not selected
				if (welvavelControlSubmissionHistory.SelectedObjects.Count <= 1)
				{
					ShowSelected();
				}
			}
		}

		/// <summary>
		/// Requires a focused item, which the caller checks. The row object is taken from the
		/// focused item's index, and then the preview is rebuilt for it.
		/// </summary>
		private void ShowSelected()

		{
			if (welvavelControlSubmissionHistory.SelectedObjects.Count <= 1 && welvavelControlSubmissionHistory.SelectedItem != welvavelControlSubmissionHistory.FocusedItem)
			{//Selecting the focus is more efficient since the item can be reference directly
				welvavelControlSubmissionHistory.SelectedItem = (OLVListItem)welvavelControlSubmissionHistory.FocusedItem;
			}
			ViewModel.CurrentAccountSubmission = (AccountSubmission)welvavelControlSubmissionHistory.GetObjectAt(welvavelControlSubmissionHistory.FocusedItem.Index);
			ViewModel.GetFormattedStatement();
		}

		/// <summary>
		/// The image shows On while the preview panel is visible. With the panel open, a click
		/// collapses it, Panel2Collapsed becomes true, and GetNewButtonImage(false) loads
		/// qbEStatementsPreviewOff.
		/// </summary>
		private void ButtonCollapsePreviewPanel_Click(object sender, EventArgs e)
		{
			splitContainer.Panel2Collapsed = !(splitContainer.Panel2Collapsed);
			buttonCollapsePreviewPanel.Image = GetNewButtonImage(!(splitContainer.Panel2Collapsed));
			DeselectButton();
		}

		/// <summary>
		/// Builds the resource name from a fixed prefix plus On or Off, so both images must exist
		/// in Resources under those names.
		/// </summary>
		private static Image GetNewButtonImage(bool buttonOn)
		{
			var resourceName = "qbEStatementsPreview" + (buttonOn ? "On" : "Off");
			return (Image)Resources.ResourceManager.GetObject(resourceName);
		}

		private void ButtonAllGuarantors_Click(object sender, EventArgs e)
		{
			SelectAllGuarantors();
		}

		// Shows all guarantors
		private void SelectAllGuarantors()
		{
			// The original cursor is saved before the wait cursor and restored after the grid is
			// refreshed.
			var originalCursor = Cursor.Current;
			Cursor = Cursors.WaitCursor;

			ViewModel.SelectAllGuarantorsCommand.Execute(this);

			RefreshObjects();

			Cursor = originalCursor;
		}

		/// <summary>
		/// Rows are reloaded only when the command changed the filter type, or when the filter
		/// remains MostRecentForEachGuarantor. If the filter type is unchanged and it is not that
		/// mode, the grid keeps its rows. DeselectButton runs at the end either way, because
		/// RefreshObjects, which also calls it, may be skipped.
		/// </summary>
		private void ButtonGuarantor_Click(object sender, EventArgs e)
		{
			var originalCursor = Cursor.Current;
			Cursor = Cursors.WaitCursor;

			var filterType = ViewModel.FilterType;

			ViewModel.SelectSubmissionsByGuarantorCommand.Execute(this);

			if (filterType != ViewModel.FilterType || ViewModel.FilterType == SubmissionHistoryFilterType.MostRecentForEachGuarantor)
			{
				RefreshObjects();
			}

			Cursor = originalCursor;
			DeselectButton();
		}

		private void ButtonMonth_Click(object sender, EventArgs e)
		{
			// A null SelectedValue becomes a null string, which SetSelectedDate turns into
			// DateTime.MinValue.
			SetSelectedDate(comboBoxMonthSelect.SelectedValue?.ToString());
			SelectAllSubmissionsByMonth();
		}

		private void SelectAllSubmissionsByMonth()
		{
			var originalCursor = Cursor.Current;
			Cursor = Cursors.WaitCursor;

			ViewModel.SelectSubmissionsByMonthCommand.Execute(this);

			RefreshObjects();

			Cursor = originalCursor;
		}

		private void ButtonSubmissionDate_Click(object sender, EventArgs e)
		{
			SetSelectedDate(comboBoxSubmissionDateSelect.SelectedValue?.ToString());
			SelectAllSubmissionsBySubmissionDate();
		}

		private void SelectAllSubmissionsBySubmissionDate()
		{
			var originalCursor = Cursor.Current;
			Cursor = Cursors.WaitCursor;

			ViewModel.SelectSubmissionsBySubmissionDateCommand.Execute(this);

			RefreshObjects();

			Cursor = originalCursor;
		}

		/// <summary>
		/// Order matters: rows are assigned first, then the first row is selected, which sets the
		/// current submission, then the preview is rebuilt for it. Focus then moves to the grid,
		/// and the checkbox is moved after the filter controls whose visibility may have changed.
		/// </summary>
		private void RefreshObjects()
		{
			welvavelControlSubmissionHistory.Objects = ViewModel.AccountSubmissions;
			SelectFirstRow();
			ViewModel.GetFormattedStatement();
			DeselectButton();

			SetCheckBoxIncludeStatementsNotSentLocation();
		}

		/// <summary>
		/// The checkbox starts at the same spot as the label and both combos, then shifts right
		/// past the first visible one of label, month combo or date combo, plus a 7-pixel gap. With
		/// the 90-pixel month combo visible, X is 204 + 90 + 7 = 301. With none visible it stays at
		/// 204.
		/// </summary>
		private void SetCheckBoxIncludeStatementsNotSentLocation()
		{
			var newCheckBoxPosition = new Point(204, 7);
			var offset = 7;

			if (labelSelectedGuarantor.Visible)
			{
				newCheckBoxPosition.X += labelSelectedGuarantor.Width + offset;
			}
			else if (comboBoxMonthSelect.Visible)
			{
				newCheckBoxPosition.X += comboBoxMonthSelect.Width + offset;
			}
			else if (comboBoxSubmissionDateSelect.Visible)
			{
				newCheckBoxPosition.X += comboBoxSubmissionDateSelect.Width + offset;
			}

			checkBoxIncludeStatementsNotSent.Location = newCheckBoxPosition;
		}

		private void SelectAllGuarantorsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			SelectAllGuarantors();
		}

		private void SelectAllSubmissionsForThisGuarantorToolStripMenuItem_Click(object sender, EventArgs e)
		{
			var originalCursor = Cursor.Current;
			Cursor = Cursors.WaitCursor;

			// Calls the view-model method directly rather than a command, then reloads the rows
			// like the other filters.
			ViewModel.SelectSubmissionsBySelectedGuarantor();
			RefreshObjects();

			Cursor = originalCursor;
		}

		private void SelectAllSubmissionsForThisMonthToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// The date already sits in ViewModel.SelectedDate, so SetSelectedDate is not called.
			// FindString matches by prefix and returns -1 when no item matches, which leaves the
			// combo with nothing selected.
			var monthString = ViewModel.SelectedDate.ToString("MMM yyyy");
			comboBoxMonthSelect.SelectedIndex = comboBoxMonthSelect.FindString(monthString);

			SelectAllSubmissionsByMonth();
		}

		private void SelectAllSubmissionForThisDateToolStripMenuItem_Click(object sender, EventArgs e)
		{
			var dateString = ViewModel.SelectedDate.ToShortDateString();
			comboBoxSubmissionDateSelect.SelectedIndex = comboBoxSubmissionDateSelect.FindString(dateString);

			SelectAllSubmissionsBySubmissionDate();
		}

		private void WelvavelControlSubmissionHistory_CellEditFinished(object sender, CellEditEventArgs e)
		{
			// Fires after any finished edit; only Notes edits get past CellEditValidating.
			ViewModel.SaveNoteCommand.Execute(this);
		}

		private void ComboBoxMonthSelect_SelectionChangeCommitted(object sender, EventArgs e)
		{
			// SelectionChangeCommitted is raised only by user changes, so the SelectedIndex
			// assignments in the menu handlers do not re-enter this method.
			SetSelectedDate(comboBoxMonthSelect.SelectedValue.ToString());
			SelectAllSubmissionsByMonth();
		}

		private void ComboBoxSubmissionDateSelect_SelectionChangeCommitted(object sender, EventArgs e)
		{
			SetSelectedDate(comboBoxSubmissionDateSelect.SelectedValue.ToString());
			SelectAllSubmissionsBySubmissionDate();
		}

		private void SetSelectedDate(string newDateString)
		{
			// Blank or whitespace input gives DateTime.MinValue; anything else is parsed with
			// DateTime.Parse in the current culture.
			ViewModel.SelectedDate = string.IsNullOrWhiteSpace(newDateString) ? DateTime.MinValue : DateTime.Parse(newDateString);
		}

		private void ButtonMailPreview_Click(object sender, EventArgs e)
		{
			// The flag picks mail or email layout before the preview is rebuilt for the current
			// submission.
			ViewModel.MailPreviewSelected = true;

			ViewModel.GetFormattedStatement();
			DeselectButton();
		}

		private void ButtonEmailPreview_Click(object sender, EventArgs e)
		{
			ViewModel.MailPreviewSelected = false;

			ViewModel.GetFormattedStatement();
			DeselectButton();
		}

		private void DeselectButton()
		{
			// Moving focus to the grid takes it off the clicked button.
			welvavelControlSubmissionHistory.Select();
		}

		private void WelvavelControlSubmissionHistory_FormatCell(object sender, FormatCellEventArgs e)
		{
			if (e.Column == columnEmailStatus || e.Column == columnMailStatus || e.Column == columnTextStatus)
			{
				var accountSubmission = (AccountSubmission)e.Model;

				// The outer test admits only the three status columns, so the last branch is
				// always the text column.
				var  status = e.Column == columnMailStatus 
					? accountSubmission.MostRecentMailStatus
					: e.Column == columnEmailStatus 
						? accountSubmission.MostRecentEmailStatus 
						: accountSubmission.MostRecentTextStatus;

				// A status is highlighted only when its code ranks above Unknown and it is newer
				// than the last-viewed date. For example, with DateLastViewed at midnight on the
				// 3rd, a mail status dated the 4th turns green, and one dated the 2nd does not.
				if (status.StatusCode > AccountSubmissionStatusCode.Unknown && status.StatusDate > ViewModel.DateLastViewed)
				{
					e.SubItem.ForeColor = Color.Green;
				}
			}
		}

		private void ButtonViewQuickBillInvoice_Click(object sender, EventArgs e)
		{
			ViewModel.ViewQuickBillInvoiceCommand.Execute(this);
		}

		private void CheckBoxIncludeStatementsNotSent_CheckedChanged(object sender, EventArgs e)
		{
			var originalCursor = Cursor.Current;
			Cursor = Cursors.WaitCursor;

			// Checked means include, so HideNotSentStatements is the inverse. It must be set
			// before the command runs, which is followed by the reload.
			ViewModel.HideNotSentStatements = !((CheckBox)sender).Checked;
			ViewModel.IncludeStatementsNotSentCommand.Execute(this);
			RefreshObjects();
			Cursor = originalCursor;
		}

		private void buttonPracticeOptimizerBilling_Click(object sender, EventArgs e)
		{
			ViewModel.PracticeOptimizerBillingCommand.Execute(this);
		}

		private void exportButton_Click(object sender, EventArgs e)
		{
			// Headers are passed in on-screen order, so columns the user has reordered export in
			// their displayed order.
			ViewModel.ExportView(welvavelControlSubmissionHistory.ColumnsInDisplayOrder.Select(c => c.Text).ToList());
		}
		#endregion [METHODS]

		#region [Designer]

		/// <summary>
		/// Releases the components container and its owned menu and tooltip before the base form
		/// disposes.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the layout. AllColumns holds thirteen columns while Columns shows seven; the six
		/// status date and message columns start with IsVisible false. Only Notes lacks IsEditable
		/// false and is edited on a single click. The Close button is both AcceptButton and
		/// CancelButton and returns DialogResult.Cancel. Panel1MinSize keeps the grid side at least
		/// 615 pixels wide, while the preview side may shrink to zero.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			buttonClose = new Button();
			panelSearch = new Panel();
			searchBar = new SearchBar();
			welvavelControlSubmissionHistory = new WelvavelControl();
			columnDate = new OLVColumn();
			columnGuarantorName = new OLVColumn();
			columnTotalBilled = new OLVColumn();
			columnMailStatus = new OLVColumn();
			columnMailStatusDate = new OLVColumn();
			columnMailStatusMessage = new OLVColumn();
			columnEmailStatus = new OLVColumn();
			columnEmailStatusDate = new OLVColumn();
			columnEmailStatusMessage = new OLVColumn();
			columnNote = new OLVColumn();
			columnTextStatus = new OLVColumn();
			columnTextStatusDate = new OLVColumn();
			columnTextStatusMessage = new OLVColumn();
			contextMenuStrip = new ContextMenuStrip(components);
			viewAllGuarantorsToolStripMenuItem = new ToolStripMenuItem();
			viewAllSubmissionsForThisGuarantorToolStripMenuItem = new ToolStripMenuItem();
			viewAllSubmissionsForThisMonthToolStripMenuItem = new ToolStripMenuItem();
			viewAllSubmissionForThisDateToolStripMenuItem = new ToolStripMenuItem();
			flowLayoutPanelFilter = new FlowLayoutPanel();
			buttonAllGuarantors = new Button();
			buttonGuarantor = new Button();
			buttonMonth = new Button();
			buttonSubmissionDate = new Button();
			flowLayoutPanelBtnBar = new FlowLayoutPanel();
			buttonPracticeOptimizerBilling = new Button();
			buttonCollapsePreviewPanel = new Button();
			exportButton = new Button();
			comboBoxMonthSelect = new ComboBox();
			labelSelectedGuarantor = new Label();
			comboBoxSubmissionDateSelect = new ComboBox();
			checkBoxIncludeStatementsNotSent = new CheckBox();
			tableLayoutPanelWebView = new TableLayoutPanel();
			panelToggleView = new Panel();
			flowLayoutPanel1 = new FlowLayoutPanel();
			buttonMailPreview = new Button();
			buttonEmailPreview = new Button();
			panelWebControl = new Panel();
			webBrowser = new Rallato.Controls.RallatoWebBrowser();
			panelBottom = new Panel();
			buttonViewQuickBillInvoice = new Button();
			labelTotals = new Label();
			toolTipMain = new ToolTip(components);
			tableLayoutPanel1 = new TableLayoutPanel();
			groupBoxStatements = new GroupBox();
			panelList = new Panel();
			splitContainer = new SplitContainer();
			tableLayoutPanelLeft = new TableLayoutPanel();
			tableLayoutPanelGridView = new TableLayoutPanel();
			panelSearch.SuspendLayout();
			((ISupportInitialize)welvavelControlSubmissionHistory).BeginInit();
			contextMenuStrip.SuspendLayout();
			flowLayoutPanelFilter.SuspendLayout();
			flowLayoutPanelBtnBar.SuspendLayout();
			tableLayoutPanelWebView.SuspendLayout();
			panelToggleView.SuspendLayout();
			flowLayoutPanel1.SuspendLayout();
			panelWebControl.SuspendLayout();
			panelBottom.SuspendLayout();
			tableLayoutPanel1.SuspendLayout();
			groupBoxStatements.SuspendLayout();
			panelList.SuspendLayout();
			((ISupportInitialize)splitContainer).BeginInit();
			splitContainer.Panel1.SuspendLayout();
			splitContainer.Panel2.SuspendLayout();
			splitContainer.SuspendLayout();
			tableLayoutPanelLeft.SuspendLayout();
			tableLayoutPanelGridView.SuspendLayout();
			SuspendLayout();
			// 
			// buttonClose
			// 
			buttonClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			buttonClose.DialogResult = DialogResult.Cancel;
			buttonClose.Location = new Point(886, 3);
			buttonClose.Name = "buttonClose";
			buttonClose.Size = new Size(75, 23);
			buttonClose.TabIndex = 0;
			buttonClose.Text = "&Close";
			buttonClose.UseVisualStyleBackColor = true;
			// 
			// panelSearch
			// 
			panelSearch.Controls.Add(searchBar);
			panelSearch.Controls.Add(flowLayoutPanelFilter);
			panelSearch.Controls.Add(flowLayoutPanelBtnBar);
			panelSearch.Controls.Add(comboBoxMonthSelect);
			panelSearch.Controls.Add(labelSelectedGuarantor);
			panelSearch.Controls.Add(comboBoxSubmissionDateSelect);
			panelSearch.Controls.Add(checkBoxIncludeStatementsNotSent);
			panelSearch.Dock = DockStyle.Fill;
			panelSearch.Location = new Point(0, 0);
			panelSearch.Margin = new Padding(0);
			panelSearch.Name = "panelSearch";
			panelSearch.Size = new Size(615, 30);
			panelSearch.TabIndex = 1;
			// 
			// searchBar
			// 
			searchBar.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			searchBar.BoundControl = welvavelControlSubmissionHistory;
			searchBar.ClearSelectionOnSearch = true;
			searchBar.CueText = "Search";
			searchBar.Location = new Point(463, 8);
			searchBar.Margin = new Padding(4);
			searchBar.Name = "searchBar";
			searchBar.Size = new Size(150, 20);
			searchBar.TabIndex = 1;
			// 
			// welvavelControlSubmissionHistory
			// 
			welvavelControlSubmissionHistory.AllColumns.Add(columnDate);
			welvavelControlSubmissionHistory.AllColumns.Add(columnGuarantorName);
			welvavelControlSubmissionHistory.AllColumns.Add(columnTotalBilled);
			welvavelControlSubmissionHistory.AllColumns.Add(columnMailStatus);
			welvavelControlSubmissionHistory.AllColumns.Add(columnMailStatusDate);
			welvavelControlSubmissionHistory.AllColumns.Add(columnMailStatusMessage);
			welvavelControlSubmissionHistory.AllColumns.Add(columnEmailStatus);
			welvavelControlSubmissionHistory.AllColumns.Add(columnEmailStatusDate);
			welvavelControlSubmissionHistory.AllColumns.Add(columnEmailStatusMessage);
			welvavelControlSubmissionHistory.AllColumns.Add(columnNote);
			welvavelControlSubmissionHistory.AllColumns.Add(columnTextStatus);
			welvavelControlSubmissionHistory.AllColumns.Add(columnTextStatusDate);
			welvavelControlSubmissionHistory.AllColumns.Add(columnTextStatusMessage);
			welvavelControlSubmissionHistory.AllowColumnReorder = true;
			welvavelControlSubmissionHistory.CellEditActivation = ObjectListView.CellEditActivateMode.SingleClick;
			welvavelControlSubmissionHistory.CellEditEnterChangesRows = true;
			welvavelControlSubmissionHistory.CheckBoxes = false;
			welvavelControlSubmissionHistory.Columns.AddRange(new ColumnHeader[] {
				columnDate,
				columnGuarantorName,
				columnTotalBilled,
				columnMailStatus,
				columnEmailStatus,
				columnNote,
				columnTextStatus});
			welvavelControlSubmissionHistory.ContextMenuStrip = contextMenuStrip;
			welvavelControlSubmissionHistory.Dock = DockStyle.Fill;
			welvavelControlSubmissionHistory.FullRowSelect = true;
			welvavelControlSubmissionHistory.GrandTotalTextDefault = null;
			welvavelControlSubmissionHistory.HeaderStyle = ColumnHeaderStyle.Clickable;
			welvavelControlSubmissionHistory.Location = new Point(4, 35);
			welvavelControlSubmissionHistory.LowLevelScroll = new Point(0, 0);
			welvavelControlSubmissionHistory.Margin = new Padding(4, 5, 4, 5);
			welvavelControlSubmissionHistory.MultiRowSelect = true;
			welvavelControlSubmissionHistory.Name = "welvavelControlSubmissionHistory";
			welvavelControlSubmissionHistory.ShowCommandMenuOnRightClick = true;
			welvavelControlSubmissionHistory.ShowGroups = false;
			welvavelControlSubmissionHistory.Size = new Size(607, 515);
			welvavelControlSubmissionHistory.SubTotalTextDefault = null;
			welvavelControlSubmissionHistory.TabIndex = 0;
			welvavelControlSubmissionHistory.TileSize = new Size(0, 0);
			welvavelControlSubmissionHistory.UseCellFormatEvents = true;
			welvavelControlSubmissionHistory.View = System.Windows.Forms.View.Details;
			welvavelControlSubmissionHistory.CellEditFinished += WelvavelControlSubmissionHistory_CellEditFinished;
			welvavelControlSubmissionHistory.SelectionChanged += WelvavelControlSubmissionHistory_SelectionChanged;
			welvavelControlSubmissionHistory.FormatCell += WelvavelControlSubmissionHistory_FormatCell;
			// 
			// columnDate
			// 
			columnDate.AspectName = "SubmissionDate";
			columnDate.AspectToStringFormat = "{0:MM/dd/yyyy}";
			columnDate.CellPadding = new Rectangle(2, 0, 2, 0);
			columnDate.HeaderTextAlign = HorizontalAlignment.Center;
			columnDate.IsEditable = false;
			columnDate.MinimumWidth = 25;
			columnDate.Text = "Date";
			columnDate.TextAlign = HorizontalAlignment.Right;
			columnDate.Width = 70;
			// 
			// columnGuarantorName
			// 
			columnGuarantorName.AspectName = "GuarantorName";
			columnGuarantorName.CellPadding = new Rectangle(2, 0, 2, 0);
			columnGuarantorName.HeaderTextAlign = HorizontalAlignment.Center;
			columnGuarantorName.IsEditable = false;
			columnGuarantorName.MinimumWidth = 25;
			columnGuarantorName.Text = "Guarantor Name";
			columnGuarantorName.Width = 120;
			// 
			// columnTotalBilled
			// 
			columnTotalBilled.AspectName = "Billed";
			columnTotalBilled.AspectToStringFormat = "{0:N2}";
			columnTotalBilled.CellPadding = new Rectangle(2, 0, 2, 0);
			columnTotalBilled.HeaderTextAlign = HorizontalAlignment.Center;
			columnTotalBilled.IsEditable = false;
			columnTotalBilled.MinimumWidth = 25;
			columnTotalBilled.Text = "Total Billed";
			columnTotalBilled.TextAlign = HorizontalAlignment.Right;
			columnTotalBilled.Width = 70;
			// 
			// columnMailStatus
			// 
			columnMailStatus.AspectName = "MailStatus";
			columnMailStatus.AspectToStringFormat = "";
			columnMailStatus.CellPadding = new Rectangle(2, 0, 2, 0);
			columnMailStatus.HeaderTextAlign = HorizontalAlignment.Center;
			columnMailStatus.IsEditable = false;
			columnMailStatus.MinimumWidth = 25;
			columnMailStatus.Text = "Mail Status";
			columnMailStatus.Width = 80;
			// 
			// columnMailStatusDate
			// 
			columnMailStatusDate.AspectName = "MostRecentMailStatus.StatusDate";
			columnMailStatusDate.AspectToStringFormat = "";
			columnMailStatusDate.CellPadding = new Rectangle(2, 0, 2, 0);
			columnMailStatusDate.DisplayIndex = 4;
			columnMailStatusDate.IsEditable = false;
			columnMailStatusDate.IsVisible = false;
			columnMailStatusDate.MinimumWidth = 25;
			columnMailStatusDate.Text = "Mail Status Date";
			columnMailStatusDate.Width = 80;
			// 
			// columnMailStatusMessage
			// 
			columnMailStatusMessage.AspectName = "MostRecentMailStatus.Message";
			columnMailStatusMessage.CellPadding = new Rectangle(2, 0, 2, 0);
			columnMailStatusMessage.DisplayIndex = 5;
			columnMailStatusMessage.IsEditable = false;
			columnMailStatusMessage.IsVisible = false;
			columnMailStatusMessage.MinimumWidth = 25;
			columnMailStatusMessage.Text = "Mail Status Message";
			columnMailStatusMessage.Width = 120;
			// 
			// columnEmailStatus
			// 
			columnEmailStatus.AspectName = "EmailStatus";
			columnEmailStatus.AspectToStringFormat = "";
			columnEmailStatus.CellPadding = new Rectangle(2, 0, 2, 0);
			columnEmailStatus.DisplayIndex = 6;
			columnEmailStatus.HeaderTextAlign = HorizontalAlignment.Center;
			columnEmailStatus.IsEditable = false;
			columnEmailStatus.MinimumWidth = 25;
			columnEmailStatus.Text = "Email Status";
			columnEmailStatus.Width = 80;
			// 
			// columnEmailStatusDate
			// 
			columnEmailStatusDate.AspectName = "MostRecentEmailStatus.StatusDate";
			columnEmailStatusDate.AspectToStringFormat = "";
			columnEmailStatusDate.CellPadding = new Rectangle(2, 0, 2, 0);
			columnEmailStatusDate.DisplayIndex = 7;
			columnEmailStatusDate.IsEditable = false;
			columnEmailStatusDate.IsVisible = false;
			columnEmailStatusDate.MinimumWidth = 25;
			columnEmailStatusDate.Text = "Email Status Date";
			columnEmailStatusDate.Width = 80;
			// 
			// columnEmailStatusMessage
			// 
			columnEmailStatusMessage.AspectName = "MostRecentEmailStatus.Message";
			columnEmailStatusMessage.CellPadding = new Rectangle(2, 0, 2, 0);
			columnEmailStatusMessage.DisplayIndex = 8;
			columnEmailStatusMessage.IsEditable = false;
			columnEmailStatusMessage.IsVisible = false;
			columnEmailStatusMessage.MinimumWidth = 25;
			columnEmailStatusMessage.Text = "Email Status Message";
			columnEmailStatusMessage.Width = 120;
			// 
			// columnNote
			// 
			columnNote.AspectName = "Note";
			columnNote.CellPadding = new Rectangle(2, 0, 2, 0);
			columnNote.DisplayIndex = 4;
			columnNote.MinimumWidth = 25;
			columnNote.Text = "Notes";
			columnNote.Width = 120;
			// 
			// columnTextStatus
			// 
			columnTextStatus.AspectName = "TextStatus";
			columnTextStatus.CellPadding = new Rectangle(2, 0, 2, 0);
			columnTextStatus.DisplayIndex = 5;
			columnTextStatus.HeaderTextAlign = HorizontalAlignment.Center;
			columnTextStatus.IsEditable = false;
			columnTextStatus.MinimumWidth = 25;
			columnTextStatus.Text = "Text Status";
			columnTextStatus.Width = 80;
			// 
			// columnTextStatusDate
			// 
			columnTextStatusDate.AspectName = "MostRecentTextStatus.StatusDate";
			columnTextStatusDate.CellPadding = new Rectangle(2, 0, 2, 0);
			columnTextStatusDate.DisplayIndex = 11;
			columnTextStatusDate.IsEditable = false;
			columnTextStatusDate.IsVisible = false;
			columnTextStatusDate.MinimumWidth = 25;
			columnTextStatusDate.Text = "Text Status Date";
			columnTextStatusDate.Width = 80;
			// 
			// columnTextStatusMessage
			// 
			columnTextStatusMessage.AspectName = "MostRecentTextStatus.Message";
			columnTextStatusMessage.CellPadding = new Rectangle(2, 0, 2, 0);
			columnTextStatusMessage.DisplayIndex = 12;
			columnTextStatusMessage.IsEditable = false;
			columnTextStatusMessage.IsVisible = false;
			columnTextStatusMessage.MinimumWidth = 25;
			columnTextStatusMessage.Text = "Text Status Message";
			columnTextStatusMessage.Width = 120;
			// 
			// contextMenuStrip
			// 
			contextMenuStrip.ImageScalingSize = new Size(20, 20);
			contextMenuStrip.Items.AddRange(new ToolStripItem[] {
				viewAllGuarantorsToolStripMenuItem,
				viewAllSubmissionsForThisGuarantorToolStripMenuItem,
				viewAllSubmissionsForThisMonthToolStripMenuItem,
				viewAllSubmissionForThisDateToolStripMenuItem});
			contextMenuStrip.Name = "contextMenuStrip";
			contextMenuStrip.Size = new Size(286, 92);
			// 
			// viewAllGuarantorsToolStripMenuItem
			// 
			viewAllGuarantorsToolStripMenuItem.Name = "viewAllGuarantorsToolStripMenuItem";
			viewAllGuarantorsToolStripMenuItem.Size = new Size(285, 22);
			viewAllGuarantorsToolStripMenuItem.Text = "View All Guarantors";
			viewAllGuarantorsToolStripMenuItem.Click += SelectAllGuarantorsToolStripMenuItem_Click;
			// 
			// viewAllSubmissionsForThisGuarantorToolStripMenuItem
			// 
			viewAllSubmissionsForThisGuarantorToolStripMenuItem.Name = "viewAllSubmissionsForThisGuarantorToolStripMenuItem";
			viewAllSubmissionsForThisGuarantorToolStripMenuItem.Size = new Size(285, 22);
			viewAllSubmissionsForThisGuarantorToolStripMenuItem.Text = "View All Submissions For This Guarantor";
			viewAllSubmissionsForThisGuarantorToolStripMenuItem.Click += SelectAllSubmissionsForThisGuarantorToolStripMenuItem_Click;
			// 
			// viewAllSubmissionsForThisMonthToolStripMenuItem
			// 
			viewAllSubmissionsForThisMonthToolStripMenuItem.Name = "viewAllSubmissionsForThisMonthToolStripMenuItem";
			viewAllSubmissionsForThisMonthToolStripMenuItem.Size = new Size(285, 22);
			viewAllSubmissionsForThisMonthToolStripMenuItem.Text = "View All Submissions For This Month";
			viewAllSubmissionsForThisMonthToolStripMenuItem.Click += SelectAllSubmissionsForThisMonthToolStripMenuItem_Click;
			// 
			// viewAllSubmissionForThisDateToolStripMenuItem
			// 
			viewAllSubmissionForThisDateToolStripMenuItem.Name = "viewAllSubmissionForThisDateToolStripMenuItem";
			viewAllSubmissionForThisDateToolStripMenuItem.Size = new Size(285, 22);
			viewAllSubmissionForThisDateToolStripMenuItem.Text = "View All Submission For This Date";
			viewAllSubmissionForThisDateToolStripMenuItem.Click += SelectAllSubmissionForThisDateToolStripMenuItem_Click;
			// 
			// flowLayoutPanelFilter
			// 
			flowLayoutPanelFilter.BackColor = SystemColors.ControlLight;
			flowLayoutPanelFilter.Controls.Add(buttonAllGuarantors);
			flowLayoutPanelFilter.Controls.Add(buttonGuarantor);
			flowLayoutPanelFilter.Controls.Add(buttonMonth);
			flowLayoutPanelFilter.Controls.Add(buttonSubmissionDate);
			flowLayoutPanelFilter.Location = new Point(84, 0);
			flowLayoutPanelFilter.Margin = new Padding(0);
			flowLayoutPanelFilter.Name = "flowLayoutPanelFilter";
			flowLayoutPanelFilter.Size = new Size(112, 30);
			flowLayoutPanelFilter.TabIndex = 5;
			flowLayoutPanelFilter.WrapContents = false;
			// 
			// buttonAllGuarantors
			// 
			buttonAllGuarantors.FlatAppearance.BorderSize = 0;
			buttonAllGuarantors.FlatStyle = FlatStyle.Flat;
			buttonAllGuarantors.Image = Resources.filterAllGuarantorsOff;
			buttonAllGuarantors.Location = new Point(0, 0);
			buttonAllGuarantors.Margin = new Padding(0);
			buttonAllGuarantors.Name = "buttonAllGuarantors";
			buttonAllGuarantors.Size = new Size(28, 28);
			buttonAllGuarantors.TabIndex = 0;
			buttonAllGuarantors.UseVisualStyleBackColor = true;
			buttonAllGuarantors.Click += ButtonAllGuarantors_Click;
			// 
			// buttonGuarantor
			// 
			buttonGuarantor.FlatAppearance.BorderSize = 0;
			buttonGuarantor.FlatStyle = FlatStyle.Flat;
			buttonGuarantor.Image = Resources.filterGuarantorOff;
			buttonGuarantor.Location = new Point(28, 0);
			buttonGuarantor.Margin = new Padding(0);
			buttonGuarantor.Name = "buttonGuarantor";
			buttonGuarantor.Size = new Size(28, 28);
			buttonGuarantor.TabIndex = 1;
			buttonGuarantor.UseVisualStyleBackColor = true;
			buttonGuarantor.Click += ButtonGuarantor_Click;
			// 
			// buttonMonth
			// 
			buttonMonth.FlatAppearance.BorderSize = 0;
			buttonMonth.FlatStyle = FlatStyle.Flat;
			buttonMonth.Image = Resources.filterSelectedMonthOff;
			buttonMonth.Location = new Point(56, 0);
			buttonMonth.Margin = new Padding(0);
			buttonMonth.Name = "buttonMonth";
			buttonMonth.Size = new Size(28, 28);
			buttonMonth.TabIndex = 2;
			buttonMonth.UseVisualStyleBackColor = true;
			buttonMonth.Click += ButtonMonth_Click;
			// 
			// buttonSubmissionDate
			// 
			buttonSubmissionDate.FlatAppearance.BorderSize = 0;
			buttonSubmissionDate.FlatStyle = FlatStyle.Flat;
			buttonSubmissionDate.Image = Resources.filterSelectedDateOff;
			buttonSubmissionDate.Location = new Point(84, 0);
			buttonSubmissionDate.Margin = new Padding(0);
			buttonSubmissionDate.Name = "buttonSubmissionDate";
			buttonSubmissionDate.Size = new Size(28, 28);
			buttonSubmissionDate.TabIndex = 3;
			buttonSubmissionDate.UseVisualStyleBackColor = true;
			buttonSubmissionDate.Click += ButtonSubmissionDate_Click;
			// 
			// flowLayoutPanelBtnBar
			// 
			flowLayoutPanelBtnBar.Controls.Add(buttonPracticeOptimizerBilling);
			flowLayoutPanelBtnBar.Controls.Add(buttonCollapsePreviewPanel);
			flowLayoutPanelBtnBar.Controls.Add(exportButton);
			flowLayoutPanelBtnBar.Location = new Point(3, 0);
			flowLayoutPanelBtnBar.Margin = new Padding(0);
			flowLayoutPanelBtnBar.Name = "flowLayoutPanelBtnBar";
			flowLayoutPanelBtnBar.Size = new Size(81, 30);
			flowLayoutPanelBtnBar.TabIndex = 3;
			flowLayoutPanelBtnBar.WrapContents = false;
			// 
			// buttonPracticeOptimizerBilling
			// 
			buttonPracticeOptimizerBilling.FlatAppearance.BorderSize = 0;
			buttonPracticeOptimizerBilling.FlatStyle = FlatStyle.Flat;
			buttonPracticeOptimizerBilling.Image = Resources.prac_optimizer_payments;
			buttonPracticeOptimizerBilling.Location = new Point(0, 0);
			buttonPracticeOptimizerBilling.Margin = new Padding(0);
			buttonPracticeOptimizerBilling.Name = "buttonPracticeOptimizerBilling";
			buttonPracticeOptimizerBilling.Size = new Size(28, 28);
			buttonPracticeOptimizerBilling.TabIndex = 2;
			buttonPracticeOptimizerBilling.UseVisualStyleBackColor = true;
			buttonPracticeOptimizerBilling.Click += buttonPracticeOptimizerBilling_Click;
			// 
			// buttonCollapsePreviewPanel
			// 
			buttonCollapsePreviewPanel.FlatAppearance.BorderSize = 0;
			buttonCollapsePreviewPanel.FlatStyle = FlatStyle.Flat;
			buttonCollapsePreviewPanel.Image = Resources.qbEStatementsPreviewOn;
			buttonCollapsePreviewPanel.Location = new Point(28, 0);
			buttonCollapsePreviewPanel.Margin = new Padding(0);
			buttonCollapsePreviewPanel.Name = "buttonCollapsePreviewPanel";
			buttonCollapsePreviewPanel.Size = new Size(28, 28);
			buttonCollapsePreviewPanel.TabIndex = 1;
			buttonCollapsePreviewPanel.UseVisualStyleBackColor = true;
			buttonCollapsePreviewPanel.Click += ButtonCollapsePreviewPanel_Click;
			// 
			// exportButton
			// 
			exportButton.FlatAppearance.BorderSize = 0;
			exportButton.FlatStyle = FlatStyle.Flat;
			exportButton.Image = Resources.Export_icon_sm;
			exportButton.Location = new Point(56, 0);
			exportButton.Margin = new Padding(0);
			exportButton.Name = "exportButton";
			exportButton.Size = new Size(28, 28);
			exportButton.TabIndex = 3;
			toolTipMain.SetToolTip(exportButton, "Export List");
			exportButton.UseVisualStyleBackColor = true;
			exportButton.Click += exportButton_Click;
			// 
			// comboBoxMonthSelect
			// 
			comboBoxMonthSelect.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBoxMonthSelect.FormattingEnabled = true;
			comboBoxMonthSelect.Location = new Point(204, 7);
			comboBoxMonthSelect.Name = "comboBoxMonthSelect";
			comboBoxMonthSelect.RightToLeft = RightToLeft.No;
			comboBoxMonthSelect.Size = new Size(90, 21);
			comboBoxMonthSelect.TabIndex = 6;
			comboBoxMonthSelect.SelectionChangeCommitted += ComboBoxMonthSelect_SelectionChangeCommitted;
			// 
			// labelSelectedGuarantor
			// 
			labelSelectedGuarantor.AutoSize = true;
			labelSelectedGuarantor.Location = new Point(204, 10);
			labelSelectedGuarantor.Name = "labelSelectedGuarantor";
			labelSelectedGuarantor.Size = new Size(54, 13);
			labelSelectedGuarantor.TabIndex = 8;
			labelSelectedGuarantor.Text = "Guarantor";
			// 
			// comboBoxSubmissionDateSelect
			// 
			comboBoxSubmissionDateSelect.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBoxSubmissionDateSelect.FormattingEnabled = true;
			comboBoxSubmissionDateSelect.Location = new Point(204, 7);
			comboBoxSubmissionDateSelect.Name = "comboBoxSubmissionDateSelect";
			comboBoxSubmissionDateSelect.RightToLeft = RightToLeft.No;
			comboBoxSubmissionDateSelect.Size = new Size(90, 21);
			comboBoxSubmissionDateSelect.TabIndex = 7;
			comboBoxSubmissionDateSelect.SelectionChangeCommitted += ComboBoxSubmissionDateSelect_SelectionChangeCommitted;
			// 
			// checkBoxIncludeStatementsNotSent
			// 
			checkBoxIncludeStatementsNotSent.AutoSize = true;
			checkBoxIncludeStatementsNotSent.Location = new Point(204, 7);
			checkBoxIncludeStatementsNotSent.Name = "checkBoxIncludeStatementsNotSent";
			checkBoxIncludeStatementsNotSent.Size = new Size(162, 17);
			checkBoxIncludeStatementsNotSent.TabIndex = 9;
			checkBoxIncludeStatementsNotSent.Text = "Include Statements Not Sent";
			checkBoxIncludeStatementsNotSent.UseVisualStyleBackColor = true;
			checkBoxIncludeStatementsNotSent.CheckedChanged += CheckBoxIncludeStatementsNotSent_CheckedChanged;
			// 
			// tableLayoutPanelWebView
			// 
			tableLayoutPanelWebView.ColumnCount = 1;
			tableLayoutPanelWebView.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			tableLayoutPanelWebView.Controls.Add(panelToggleView, 0, 0);
			tableLayoutPanelWebView.Controls.Add(panelWebControl, 0, 1);
			tableLayoutPanelWebView.Dock = DockStyle.Fill;
			tableLayoutPanelWebView.Location = new Point(0, 0);
			tableLayoutPanelWebView.Name = "tableLayoutPanelWebView";
			tableLayoutPanelWebView.RowCount = 2;
			tableLayoutPanelWebView.RowStyles.Add(new RowStyle(SizeType.Absolute, 31F));
			tableLayoutPanelWebView.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			tableLayoutPanelWebView.Size = new Size(312, 555);
			tableLayoutPanelWebView.TabIndex = 0;
			// 
			// panelToggleView
			// 
			panelToggleView.Controls.Add(flowLayoutPanel1);
			panelToggleView.Dock = DockStyle.Fill;
			panelToggleView.Location = new Point(0, 0);
			panelToggleView.Margin = new Padding(0);
			panelToggleView.Name = "panelToggleView";
			panelToggleView.Size = new Size(312, 31);
			panelToggleView.TabIndex = 1;
			// 
			// flowLayoutPanel1
			// 
			flowLayoutPanel1.BackColor = SystemColors.ControlLight;
			flowLayoutPanel1.Controls.Add(buttonMailPreview);
			flowLayoutPanel1.Controls.Add(buttonEmailPreview);
			flowLayoutPanel1.Location = new Point(3, 0);
			flowLayoutPanel1.Margin = new Padding(0);
			flowLayoutPanel1.Name = "flowLayoutPanel1";
			flowLayoutPanel1.Size = new Size(57, 30);
			flowLayoutPanel1.TabIndex = 5;
			flowLayoutPanel1.WrapContents = false;
			// 
			// buttonMailPreview
			// 
			buttonMailPreview.FlatAppearance.BorderColor = Color.Black;
			buttonMailPreview.FlatAppearance.BorderSize = 0;
			buttonMailPreview.FlatStyle = FlatStyle.Flat;
			buttonMailPreview.Image = Resources.mailPreviewOff;
			buttonMailPreview.Location = new Point(0, 0);
			buttonMailPreview.Margin = new Padding(0);
			buttonMailPreview.Name = "buttonMailPreview";
			buttonMailPreview.Size = new Size(28, 28);
			buttonMailPreview.TabIndex = 5;
			buttonMailPreview.UseVisualStyleBackColor = true;
			buttonMailPreview.Click += ButtonMailPreview_Click;
			// 
			// buttonEmailPreview
			// 
			buttonEmailPreview.FlatAppearance.BorderSize = 0;
			buttonEmailPreview.FlatStyle = FlatStyle.Flat;
			buttonEmailPreview.Image = Resources.emailPreviewOff;
			buttonEmailPreview.Location = new Point(28, 0);
			buttonEmailPreview.Margin = new Padding(0);
			buttonEmailPreview.Name = "buttonEmailPreview";
			buttonEmailPreview.Size = new Size(28, 28);
			buttonEmailPreview.TabIndex = 6;
			buttonEmailPreview.UseVisualStyleBackColor = true;
			buttonEmailPreview.Click += ButtonEmailPreview_Click;
			// 
			// panelWebControl
			// 
			panelWebControl.Controls.Add(webBrowser);
			panelWebControl.Dock = DockStyle.Fill;
			panelWebControl.Location = new Point(3, 34);
			panelWebControl.MinimumSize = new Size(100, 0);
			panelWebControl.Name = "panelWebControl";
			panelWebControl.Size = new Size(306, 518);
			panelWebControl.TabIndex = 2;
			// 
			// webBrowser
			// 
			webBrowser.AllowWebBrowserDrop = false;
			webBrowser.AutoZoom = true;
			webBrowser.Dock = DockStyle.Fill;
			webBrowser.IsWebBrowserContextMenuEnabled = false;
			webBrowser.Location = new Point(0, 0);
			webBrowser.MinimumSize = new Size(25, 25);
			webBrowser.Name = "webBrowser";
			webBrowser.PageWidth = 816;
			webBrowser.Size = new Size(306, 518);
			webBrowser.TabIndex = 0;
			webBrowser.Url = new Uri("", UriKind.Relative);
			webBrowser.WebBrowserShortcutsEnabled = false;
			// 
			// panelBottom
			// 
			panelBottom.Controls.Add(buttonViewQuickBillInvoice);
			panelBottom.Controls.Add(labelTotals);
			panelBottom.Controls.Add(buttonClose);
			panelBottom.Dock = DockStyle.Fill;
			panelBottom.Location = new Point(3, 583);
			panelBottom.Margin = new Padding(3, 3, 0, 3);
			panelBottom.Name = "panelBottom";
			panelBottom.Size = new Size(964, 28);
			panelBottom.TabIndex = 1;
			// 
			// buttonViewQuickBillInvoice
			// 
			buttonViewQuickBillInvoice.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			buttonViewQuickBillInvoice.Location = new Point(754, 3);
			buttonViewQuickBillInvoice.Name = "buttonViewQuickBillInvoice";
			buttonViewQuickBillInvoice.Size = new Size(126, 23);
			buttonViewQuickBillInvoice.TabIndex = 1;
			buttonViewQuickBillInvoice.Text = "&View QuickBill invoice";
			buttonViewQuickBillInvoice.UseVisualStyleBackColor = true;
			buttonViewQuickBillInvoice.Click += ButtonViewQuickBillInvoice_Click;
			// 
			// labelTotals
			// 
			labelTotals.AutoSize = true;
			labelTotals.Location = new Point(15, 7);
			labelTotals.Name = "labelTotals";
			labelTotals.Size = new Size(36, 13);
			labelTotals.TabIndex = 2;
			labelTotals.Text = "Totals";
			// 
			// tableLayoutPanel1
			// 
			tableLayoutPanel1.ColumnCount = 1;
			tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			tableLayoutPanel1.Controls.Add(groupBoxStatements, 0, 0);
			tableLayoutPanel1.Controls.Add(panelBottom, 0, 1);
			tableLayoutPanel1.Dock = DockStyle.Fill;
			tableLayoutPanel1.Location = new Point(0, 0);
			tableLayoutPanel1.Name = "tableLayoutPanel1";
			tableLayoutPanel1.RowCount = 2;
			tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 34F));
			tableLayoutPanel1.Size = new Size(967, 614);
			tableLayoutPanel1.TabIndex = 1;
			// 
			// groupBoxStatements
			// 
			groupBoxStatements.Controls.Add(panelList);
			groupBoxStatements.Dock = DockStyle.Fill;
			groupBoxStatements.Location = new Point(3, 3);
			groupBoxStatements.Name = "groupBoxStatements";
			groupBoxStatements.Padding = new Padding(15, 3, 15, 3);
			groupBoxStatements.Size = new Size(961, 574);
			groupBoxStatements.TabIndex = 0;
			groupBoxStatements.TabStop = false;
			groupBoxStatements.Text = "Submissions";
			// 
			// panelList
			// 
			panelList.Controls.Add(splitContainer);
			panelList.Dock = DockStyle.Fill;
			panelList.Location = new Point(15, 16);
			panelList.Name = "panelList";
			panelList.Size = new Size(931, 555);
			panelList.TabIndex = 0;
			// 
			// splitContainer
			// 
			splitContainer.Dock = DockStyle.Fill;
			splitContainer.Location = new Point(0, 0);
			splitContainer.Name = "splitContainer";
			splitContainer.Panel1.Controls.Add(tableLayoutPanelLeft);
			splitContainer.Panel1MinSize = 615;
			splitContainer.Panel2.Controls.Add(tableLayoutPanelWebView);
			splitContainer.Panel2MinSize = 0;
			splitContainer.Size = new Size(931, 555);
			splitContainer.SplitterDistance = 615;
			splitContainer.TabIndex = 0;
			// 
			// tableLayoutPanelLeft
			// 
			tableLayoutPanelLeft.ColumnCount = 1;
			tableLayoutPanelLeft.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			tableLayoutPanelLeft.Controls.Add(tableLayoutPanelGridView, 0, 0);
			tableLayoutPanelLeft.Dock = DockStyle.Fill;
			tableLayoutPanelLeft.Location = new Point(0, 0);
			tableLayoutPanelLeft.Name = "tableLayoutPanelLeft";
			tableLayoutPanelLeft.RowCount = 1;
			tableLayoutPanelLeft.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			tableLayoutPanelLeft.Size = new Size(615, 555);
			tableLayoutPanelLeft.TabIndex = 2;
			// 
			// tableLayoutPanelGridView
			// 
			tableLayoutPanelGridView.ColumnCount = 1;
			tableLayoutPanelGridView.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			tableLayoutPanelGridView.Controls.Add(panelSearch, 0, 0);
			tableLayoutPanelGridView.Controls.Add(welvavelControlSubmissionHistory, 0, 1);
			tableLayoutPanelGridView.Dock = DockStyle.Fill;
			tableLayoutPanelGridView.Location = new Point(0, 0);
			tableLayoutPanelGridView.Margin = new Padding(0);
			tableLayoutPanelGridView.Name = "tableLayoutPanelGridView";
			tableLayoutPanelGridView.RowCount = 2;
			tableLayoutPanelGridView.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
			tableLayoutPanelGridView.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			tableLayoutPanelGridView.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
			tableLayoutPanelGridView.Size = new Size(615, 555);
			tableLayoutPanelGridView.TabIndex = 2;
			// 
			// SubmissionHistoryView
			// 
			AcceptButton = buttonClose;
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = buttonClose;
			ClientSize = new Size(967, 614);
			Controls.Add(tableLayoutPanel1);
			MinimumSize = new Size(900, 200);
			Name = "SubmissionHistoryView";
			ShowIcon = false;
			Text = "Electronic Statement Submission History ";
			FormClosed += SubmissionHistoryView_FormClosed;
			Load += SubmissionHistoryView_Load;
			panelSearch.ResumeLayout(false);
			panelSearch.PerformLayout();
			((ISupportInitialize)welvavelControlSubmissionHistory).EndInit();
			contextMenuStrip.ResumeLayout(false);
			flowLayoutPanelFilter.ResumeLayout(false);
			flowLayoutPanelBtnBar.ResumeLayout(false);
			tableLayoutPanelWebView.ResumeLayout(false);
			panelToggleView.ResumeLayout(false);
			flowLayoutPanel1.ResumeLayout(false);
			panelWebControl.ResumeLayout(false);
			panelBottom.ResumeLayout(false);
			panelBottom.PerformLayout();
			tableLayoutPanel1.ResumeLayout(false);
			groupBoxStatements.ResumeLayout(false);
			panelList.ResumeLayout(false);
			splitContainer.Panel1.ResumeLayout(false);
			splitContainer.Panel2.ResumeLayout(false);
			((ISupportInitialize)splitContainer).EndInit();
			splitContainer.ResumeLayout(false);
			tableLayoutPanelLeft.ResumeLayout(false);
			tableLayoutPanelGridView.ResumeLayout(false);
			ResumeLayout(false);
		}

		#endregion [Designer]
	}
}
