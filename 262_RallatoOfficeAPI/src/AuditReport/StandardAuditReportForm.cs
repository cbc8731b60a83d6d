/*
 * Windows Forms dialog that gathers audit report filters (providers, audit categories, a date
 * range and print-to-file options) and passes them to its view model. Bind links the controls to
 * the view model, enables OK through data binding and copies the starting checked states into the
 * lists. After that, selection handlers push each change back into the view model. The date
 * control is read only when OK is clicked, just before the report is generated. Window layout is
 * restored from a settings file on load and written back on close.
 */
using Rallato.Common.Controls.Core;
using Rallato.Common.RecurringTasks;
using Rallato.Controls.Core.Misc;
using Rallato.Controls.Core.Range;
using Rallato.LegacyReports.Data;
using Rallato.Office.API.Controls;
using Rallato.SettingsEngine;
using Brivino.Gui.Mvvm.WinForms;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Rallato.Office.API.AuditReport
{
	/// <summary>
	/// Displays the Audit Report (introduced after Daybooks were modified to go backwards in time) it has the
	/// ability to filter Providers, Audit Categories, and Dates.  It can be shown by selecting
	/// Tools --> Audit Report
	/// </summary>
	public class StandardAuditReportForm : BaseView<IStandardAuditReportViewModel>, ISettingEngineAware
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="StandardAuditReportForm" /> class.
		/// </summary>
		public StandardAuditReportForm()
		{
			// Creates the child controls and attaches the selection, click, load and close
			// handlers that the rest of the form relies on.
			InitializeComponent();
		}

		/// <summary>
		/// Binds the many controls to the ViewModel.
		/// </summary>
		protected override void Bind()
		{
			base.Bind();
			_printToFileControl.BindViewModel(ViewModel);
			// OK is enabled or disabled through data binding to OK_ButtonEnabled, so the view
			// model decides when generating is allowed.
			_okayButton.DataBindings.Add("Enabled", ViewModel, nameof(ViewModel.OK_ButtonEnabled));
			// Lets the view model close this form without holding a reference to it.
			ViewModel.CloseViewFunction = Close;

			// Providers situation
			_providerListControl.ShowExternalUsersButton = ViewModel.ShowExternalStaffMembers;
			_providerListControl.DataSourceProvider = ViewModel.ProviderControlProvider;
			_auditCategoryListBox.DataSourceProvider = ViewModel.AuditSourceProvider;
			// The handler reacts only to the provider error text; every other property name falls
			// through the switch.
			ViewModel.PropertyChanged += ViewModel_PropertyChanged;

			// Starting checked states are copied one way into the controls; later user changes
			// come back through the SelectAllChanged and SelectionChanged handlers.
			_providerListControl.AllChecked = ViewModel.AllProviderChecked;
			_providerListControl.InactiveChecked = ViewModel.InactiveIncludedChecked;
			_providerListControl.ExternalStaffChecked = ViewModel.ExternalUsersIncludedChecked;
			_providerListControl.AllChecked = ViewModel.AllProviderChecked;
			_auditCategoryListBox.AllChecked = ViewModel.AllCategoriesChecked;
			// The date control is filled here but read back only in OkayButton_Click through
			// ApplyValues.
			_relativeDateRangeOrSpecficDateControl.SetValues(ViewModel);
		}

		private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			switch (e.PropertyName)
			{
				case nameof(ViewModel.ProviderSelectionErrorProviderText):
					// Shows the view model's provider error message beside the provider list.
					_rallatoErrorProvider.SetError(_providerListControl, ViewModel.ProviderSelectionErrorProviderText);
					break;
			}
		}

		/// <summary>
		/// Triggered by the form settings, will update the form appropriately.
		/// </summary>
		/// <param name="info">The info.</param>
		/// <param name="settings">The settings.</param>
		public void ApplySavedSettings(SettingInfo info, SettingsArray settings)
		{
			settings.ApplyFormInfo(this);
		}

		/// <summary>
		/// Gets the save settings.
		/// </summary>
		/// <returns></returns>
		public SettingsArray GetSaveSettings()
		{
			var settingsArray = new SettingsArray();
			settingsArray.AddFormInfo(this, true, false);
			return settingsArray;
		}

		private void AuditBaseForm_Load(object sender, EventArgs e)
		{
			// Layout is keyed by the form's Text and the Layout file type, which are the same
			// values used when the file is written on close.
			SettingsEngine.SettingsEngine.ApplySettingFile(this, Text, ESettingFileType.Layout, "");
		}

		private void AuditBaseForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			SettingsEngine.SettingsEngine.GenerateSettingFile(this, Text, ESettingFileType.Layout, "");
		}

		private void ProviderListControl_SelectionChanged(object sender, EventArgs e)
		{
			// The All checkbox is refreshed first, so its state matches the new selection before
			// the selected ids and flags are read.
			_providerListControl.UpdateAllCheckedStatus();
			ViewModel.ProviderIds = _providerListControl.GetSelectedProviderIds();
			ViewModel.InactiveIncludedChecked = _providerListControl.InactiveChecked;
			ViewModel.ExternalUsersIncludedChecked = _providerListControl.ExternalStaffChecked;
		}

		private void AuditCategoriesListBox_SelectionChanged(object sender, EventArgs e)
		{
			// Converts the checked ids to EAuditCategory values; the view model stores this list
			// on its report record generator.
			ViewModel.SelectedAuditCategories = _auditCategoryListBox.SelectedIdsAsType<EAuditCategory>();
		}

		private void OkayButton_Click(object sender, EventArgs e)
		{
			// Date values are not synced as they change, so they must be applied before the
			// generate command runs.
			_relativeDateRangeOrSpecficDateControl.ApplyValues(ViewModel);
			ViewModel.ProcessReportGenerateCommand();
		}

		private void AuditCategoryListBox_SelectAllChanged(object sender, EventArgs e)
		{
			ViewModel.AllCategoriesChecked = _auditCategoryListBox.AllChecked;
		}

		private void ProviderListControl_SelectAllChanged(object sender, EventArgs e)
		{
			ViewModel.AllProviderChecked = _providerListControl.AllChecked;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StandardAuditReportForm));
			_rallatoErrorProvider = new Rallato.Controls.Core.Misc.RallatoErrorProvider(this.components);
			panel1 = new System.Windows.Forms.Panel();
			tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			_auditCategoryListBox = new Rallato.Controls.Core.List.SimpleAllListControl();
			_providerListControl = new Rallato.Controls.Core.List.ProviderAndExternalStaffListControl();
			_printToFileControl = new Rallato.Office.API.Controls.PrintToFileControl();
			_relativeDateRangeOrSpecficDateControl = new RelativeOrAbsoluteDateRangeControl();
			_cancelButton = new System.Windows.Forms.Button();
			_okayButton = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)_rallatoErrorProvider).BeginInit();
			panel1.SuspendLayout();
			tableLayoutPanel1.SuspendLayout();
			SuspendLayout();
			// 
			// rallatoErrorProvider1
			// 
			_rallatoErrorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
			_rallatoErrorProvider.ContainerControl = this;
			_rallatoErrorProvider.Icon = (System.Drawing.Icon)resources.GetObject("_rallatoErrorProvider.Icon");
			// 
			// panel1
			// 
			panel1.Controls.Add(tableLayoutPanel1);
			panel1.Controls.Add(_printToFileControl);
			panel1.Controls.Add(_relativeDateRangeOrSpecficDateControl);
			panel1.Controls.Add(_cancelButton);
			panel1.Controls.Add(_okayButton);
			panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			panel1.Location = new System.Drawing.Point(0, 0);
			panel1.Name = "panel1";
			panel1.Size = new System.Drawing.Size(734, 473);
			panel1.TabIndex = 0;
			// 
			// tableLayoutPanel1
			// 
			tableLayoutPanel1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			tableLayoutPanel1.ColumnCount = 2;
			tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			tableLayoutPanel1.Controls.Add(_auditCategoryListBox, 1, 0);
			tableLayoutPanel1.Controls.Add(_providerListControl, 0, 0);
			tableLayoutPanel1.Location = new System.Drawing.Point(12, 129);
			tableLayoutPanel1.Name = "tableLayoutPanel1";
			tableLayoutPanel1.RowCount = 1;
			tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 254F));
			tableLayoutPanel1.Size = new System.Drawing.Size(708, 254);
			tableLayoutPanel1.TabIndex = 13;
			// 
			// _auditCategoryListBox
			// 
			_auditCategoryListBox.AllowGroups = false;
			_auditCategoryListBox.BackColor = System.Drawing.SystemColors.Control;
			_auditCategoryListBox.DataSourceProvider = null;
			_auditCategoryListBox.Dock = System.Windows.Forms.DockStyle.Fill;
			_auditCategoryListBox.Location = new System.Drawing.Point(359, 5);
			_auditCategoryListBox.Margin = new System.Windows.Forms.Padding(5);
			_auditCategoryListBox.Name = "_auditCategoryListBox";
			_auditCategoryListBox.ShowHeaders = System.Windows.Forms.ColumnHeaderStyle.Clickable;
			_auditCategoryListBox.Size = new System.Drawing.Size(344, 244);
			_auditCategoryListBox.SmallImageList = null;
			_auditCategoryListBox.TabIndex = 11;
			_auditCategoryListBox.SelectionChanged += AuditCategoriesListBox_SelectionChanged;
			_auditCategoryListBox.SelectAllChanged += AuditCategoryListBox_SelectAllChanged;
			// 
			// _providerListControl
			// 
			_providerListControl.AllowGroups = true;
			_providerListControl.BackColor = System.Drawing.SystemColors.Control;
			_providerListControl.CellEditActivation = Rallato.Controls.Welvavel.ObjectListView.CellEditActivateMode.DoubleClick;
			_providerListControl.Dock = System.Windows.Forms.DockStyle.Fill;
			_providerListControl.Location = new System.Drawing.Point(5, 5);
			_providerListControl.Margin = new System.Windows.Forms.Padding(5);
			_providerListControl.Name = "_providerListControl";
			_providerListControl.ShowHeaders = System.Windows.Forms.ColumnHeaderStyle.Clickable;
			_providerListControl.Size = new System.Drawing.Size(344, 244);
			_providerListControl.SmallImageList = null;
			_providerListControl.TabIndex = 9;
			// 
			// _providerListControl events
			// 
			_providerListControl.SelectionChanged += ProviderListControl_SelectionChanged;
			_providerListControl.SelectAllChanged += ProviderListControl_SelectAllChanged;
			// 
			// _printToFileControl
			// 
			_printToFileControl.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			_printToFileControl.Location = new System.Drawing.Point(17, 399);
			_printToFileControl.Margin = new System.Windows.Forms.Padding(5);
			_printToFileControl.MinimumSize = new System.Drawing.Size(111, 64);
			_printToFileControl.Name = "_printToFileControl";
			_printToFileControl.PrintToFileChecked = false;
			_printToFileControl.SaveAsFileName = "";
			_printToFileControl.Size = new System.Drawing.Size(451, 64);
			_printToFileControl.TabIndex = 9;
			// 
			// _relativeDateRangeOrSpecficDateControl
			// 
			_relativeDateRangeOrSpecficDateControl.FromAbsoluteDate = new System.DateTime(2020, 2, 14, 0, 0, 0, 0);
			_relativeDateRangeOrSpecficDateControl.FromRelativeDateOffset = ERelativeDateOffset.Weeks;
			_relativeDateRangeOrSpecficDateControl.FromUnitValue = 1;
			_relativeDateRangeOrSpecficDateControl.IncludeFromNext = false;
			_relativeDateRangeOrSpecficDateControl.IncludeToNext = false;
			_relativeDateRangeOrSpecficDateControl.Location = new System.Drawing.Point(0, 3);
			_relativeDateRangeOrSpecficDateControl.Margin = new System.Windows.Forms.Padding(5);
			_relativeDateRangeOrSpecficDateControl.Name = "_relativeDateRangeOrSpecficDateControl";
			_relativeDateRangeOrSpecficDateControl.Size = new System.Drawing.Size(447, 118);
			_relativeDateRangeOrSpecficDateControl.TabIndex = 6;
			_relativeDateRangeOrSpecficDateControl.ToAbsoluteDate = new System.DateTime(2020, 2, 14, 0, 0, 0, 0);
			_relativeDateRangeOrSpecficDateControl.ToDateOption = EDateOption.All;
			// 
			// _cancelButton
			// 
			_cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			_cancelButton.Location = new System.Drawing.Point(620, 427);
			_cancelButton.Margin = new System.Windows.Forms.Padding(4);
			_cancelButton.Name = "_cancelButton";
			_cancelButton.Size = new System.Drawing.Size(100, 28);
			_cancelButton.TabIndex = 11;
			_cancelButton.Text = "&Cancel";
			// 
			// _okayButton
			// 
			_okayButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			_okayButton.Location = new System.Drawing.Point(512, 427);
			_okayButton.Margin = new System.Windows.Forms.Padding(4);
			_okayButton.Name = "_okayButton";
			_okayButton.Size = new System.Drawing.Size(100, 28);
			_okayButton.TabIndex = 10;
			_okayButton.Text = "&OK";
			_okayButton.Click += OkayButton_Click;
			// 
			// StandardAuditReportForm
			// 
			AcceptButton = _okayButton;
			AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			CancelButton = _cancelButton;
			ClientSize = new System.Drawing.Size(734, 473);
			ControlBox = false;
			Controls.Add(panel1);
			Margin = new System.Windows.Forms.Padding(4);
			MinimumSize = new System.Drawing.Size(752, 481);
			Name = "StandardAuditReportForm";
			ShowInTaskbar = false;
			Text = "Audit Trail Report";
			FormClosed += AuditBaseForm_FormClosed;
			Load += AuditBaseForm_Load;
			((System.ComponentModel.ISupportInitialize)_rallatoErrorProvider).EndInit();
			panel1.ResumeLayout(false);
			tableLayoutPanel1.ResumeLayout(false);
			ResumeLayout(false);
		}

		#endregion Windows Form Designer generated code

		#region Designer Fields

		private System.ComponentModel.IContainer components;
		private RallatoErrorProvider _rallatoErrorProvider;

		private System.Windows.Forms.Panel panel1;
		/// <summary>
		/// Protected, unlike most of the designer fields, so derived forms can reach the
		/// print-to-file control.
		/// </summary>
		protected PrintToFileControl _printToFileControl;

		protected RelativeOrAbsoluteDateRangeControl _relativeDateRangeOrSpecficDateControl;
		private System.Windows.Forms.Button _cancelButton;
		private System.Windows.Forms.Button _okayButton;
		private Rallato.Controls.Core.List.ProviderAndExternalStaffListControl _providerListControl;
		private Rallato.Controls.Core.List.SimpleAllListControl _auditCategoryListBox;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;

		#endregion Designer Fields
	}
}
