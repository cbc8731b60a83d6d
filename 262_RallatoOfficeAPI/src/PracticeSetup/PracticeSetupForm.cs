/*
 * Shows and edits a practice's operatories, providers and staff members through an MVVM base view.
 * Launch builds the form and its view model, then hands the view model to the form. Bind ties each
 * button's Enabled state to a view-model property and gives each list its data source. Selection
 * flows both ways: the lists' SelectionChanged handlers write the selected id into the view model,
 * and ViewModel_PropertyChanged pushes changed sources and selections back into the lists. Each
 * button and double-click handler forwards to one view-model Launch method, and the window layout
 * is read from and saved to the settings engine under one key.
 */
using Rallato.Common.Controls.Core;
using Rallato.Common.Forms;
using Rallato.Controls.Core.Buttons;
using Rallato.Controls.Core.List;
using Rallato.Controls.Core.Panels;
using Rallato.Office.API.Controls;
using Rallato.POAssist;
using Rallato.SettingsEngine;
using Brivino.Gui.Mvvm.WinForms;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Rallato.Office.API.PracticeSetup
{
	public partial class PracticeSetupForm : BaseView<PracticeSetupViewModel>, ISettingEngineAware
	{
		private IContainer components;
		private ProviderListControl _providerListControl;
		private AddButton _addProviderButton;
		private EditButton _editProviderButton;
		private ToolTip toolTip1;
		private Button _closeButton;
		private InactivateProviderButton _inactivateProviderButton;
		private InactivateProviderButton _inactivateStaffButton;
		private AddButton _addStaffButton;
		private EditButton _editStaffButton;
		private ProviderAndExternalStaffListControl _staffListControl;
		private AddButton _opButtonAdd;
		private EditButton _opEditButton;
		private ExpanderPanel _operatoriesPanel;
		private ExpanderPanel _providersPanel;
		private ExpanderPanel _staffPanel;
		private OperatoryListControl _operatoryList;
		private ScheduleButton _provScheduleProviderButton;
		private SetupButton _provSetupProviderButton;
		private ScheduleButton _opScheduleOperatoryButton;
		private SetupButton _opSetupOperatoryButton;
		private DeleteButton _opDeleteButton;
		private FlowLayoutPanel flowPanelCollapsible1;
		private Label label1;
		private PracticeInformationControl _practiceInformationControl;
		/// <summary>
		/// The constructor reads and FormClosed writes settings under this same key, so a layout
		/// saved on close is the one restored on the next open.
		/// </summary>
		private const string PRACTICE_SETUP_KEY = "PracticeSetup";
		private Panel panel1;
		private Panel panel2;
		private Panel panel3;
		private Panel panel4;

		/// <summary>
		/// Being private, the form can only be created through Launch, which always pairs it with a
		/// view model.
		/// </summary>
		private PracticeSetupForm() 
		{
			InitializeComponent();
			// Settings are applied after InitializeComponent because the controls they describe
			// must already exist.
			SettingsEngine.SettingsEngine.ApplySettingFile(this, PRACTICE_SETUP_KEY, ESettingFileType.Startup, "");
		}

		internal static void Launch()
		{
			var view = new PracticeSetupForm();
			// The view model receives the form itself, so it can reach back into the view, plus
			// new data access, message and services helpers.
			var viewModel = new PracticeSetupViewModel(view, new PracticeSetupDao(), new PracticeSetupPinvoker(), new MessageProvider(), new Pelnero.Common.Main.Factories.LearnEditionServicesFactory());
			view.View(viewModel);
		}

		/// <summary>
		/// The property names in these bindings are plain strings, so the compiler does not check
		/// them against the view model; renaming a view-model property means updating the matching
		/// string here.
		/// </summary>
		protected override void Bind()
		{
			base.Bind();
			_practiceInformationControl.ViewModel = ViewModel;
			_opButtonAdd.DataBindings.Add("Enabled", ViewModel, "EnableOperatoryAdd");
			_opDeleteButton.DataBindings.Add("Enabled", ViewModel, "OperatoryIsSelected");
			_opEditButton.DataBindings.Add("Enabled", ViewModel, "EnableOperatoryEdit");
			_opSetupOperatoryButton.DataBindings.Add("Enabled", ViewModel, "OperatoryIsSelected");
			_opScheduleOperatoryButton.DataBindings.Add("Enabled", ViewModel, "OperatoryIsSelected");
			_addProviderButton.DataBindings.Add("Enabled", ViewModel, "EnableProviderAdd");
			_editProviderButton.DataBindings.Add("Enabled", ViewModel, "EnableProviderEdit");
			_provSetupProviderButton.DataBindings.Add("Enabled", ViewModel, "EnableSetupProvider");
			_provScheduleProviderButton.DataBindings.Add("Enabled", ViewModel, "EnableScheduleProvider");
			_inactivateProviderButton.DataBindings.Add("Enabled", ViewModel, "InactivateProviderEnabled");
			_addStaffButton.DataBindings.Add("Enabled", ViewModel, "EnableStaffAdd");
			_editStaffButton.DataBindings.Add("Enabled", ViewModel, "EnableStaffEdit");
			_inactivateStaffButton.DataBindings.Add("Enabled", ViewModel, "InactivateStaffEnabled");

			_operatoryList.DataSourceProvider = ViewModel.OperatoryDataSourceProvider;
			// These casts throw InvalidCastException if the view model's provider objects do not
			// implement IProviderDataProvider.
			_providerListControl.DataSourceProvider = (IProviderDataProvider)ViewModel.ProviderProvider;
			((ProviderListControl)_staffListControl).DataSourceProvider = (IProviderDataProvider)ViewModel.StaffListDataProvider;
			// The handler is attached only after the initial sources are set, so later changes
			// reach the lists through ViewModel_PropertyChanged.
			ViewModel.PropertyChanged += ViewModel_PropertyChanged;
			// This flag is read once at bind time and is not refreshed by any property-change case
			// below.
			_staffListControl.ShowExternalUsersButton = ViewModel.ExternalUserEnabledIsOn;
		}

		/// <summary>
		/// Case labels must match the names the view model raises; any other property name is
		/// ignored.
		/// </summary>
		private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			switch(e.PropertyName)
			{
				case "OperatoryDataSourceProvider":
					_operatoryList.DataSourceProvider = ViewModel.OperatoryDataSourceProvider;
					break;
				case "SelectedOperatory":
					// The assignment is skipped when the list already shows this id. A change that
					// began in the list, through OperatoryList_SelectionChanged, is therefore not
					// pushed back into it.
					if(_operatoryList.SelectedOperatoryId != ViewModel.SelectedOperatory)
					{
						_operatoryList.SelectedOperatoryId = ViewModel.SelectedOperatory;
					}
					break;
				case "ProviderProvider":
					_providerListControl.DataSourceProvider = (IProviderDataProvider)ViewModel.ProviderProvider;
					break;
				case "SelectedProvider":
					if (_providerListControl.SelectedProviderId != ViewModel.SelectedProvider)
					{
						_providerListControl.SelectedProviderId = ViewModel.SelectedProvider;
					}
					break;
				case "StaffListDataProvider":
				// Toggling ShowExternalUser reassigns the staff data source, the same as a new
				// StaffListDataProvider would.
				case "ShowExternalUser":
					((ProviderListControl)_staffListControl).DataSourceProvider = (IProviderDataProvider)ViewModel.StaffListDataProvider;
					break;
				case "SelectedStaff":
					if (((ProviderListControl)_staffListControl).SelectedProviderId != ViewModel.SelectedStaff)
					{
						((ProviderListControl)_staffListControl).SelectedProviderId = ViewModel.SelectedStaff;
					}
					break;
			}
		}

		// Events
		private void EditPracticeInfoButton_Click(object sender, EventArgs e)
		{
			ViewModel.LaunchEditPractice(Handle);
		}

		private void OpButtonAdd_Click(object sender, EventArgs e)
		{
			ViewModel.LaunchAddOperatory();
		}

		private void OpEditButton_Click(object sender, EventArgs e)
		{
			ViewModel.LaunchEditOperatory();
		}

		private void OpDeleteButton_Click(object sender, EventArgs e)
		{
			ViewModel.LaunchDeleteOperatory();
		}

		private void OperatoryList_SelectionChanged(object sender, EventArgs e)
		{
			// The id can be null, since the designer initialises it that way. Setting it raises
			// SelectedOperatory back in ViewModel_PropertyChanged, where the equality check stops
			// the value being written into the list again.
			ViewModel.SelectedOperatory = _operatoryList.SelectedOperatoryId;
		}

		private void OpSetupOperatoryButton_Click(object sender, EventArgs e)
		{
			ViewModel.LaunchSetupOperatory();
		}

		private void OpScheduleOperatoryButton_Click(object sender, EventArgs e)
		{
			ViewModel.LaunchScheduleOperatory();
		}

		private void AddProviderButton_Click(object sender, EventArgs e)
		{
			ViewModel.LaunchAddProvider();
		}

		private void EditProviderButton_Click(object sender, EventArgs e)
		{
			ViewModel.LaunchEditProvider();
		}

		private void ProviderListControl_SelectionChanged(object sender, EventArgs e)
		{
			ViewModel.SelectedProvider = _providerListControl.SelectedProviderId;
		}

		private void InActivateProviderButton_Click(object sender, EventArgs e)
		{
			ViewModel.LaunchArchiveProvider(Handle);
		}

		private void ProvSetupProviderButton_Click(object sender, EventArgs e)
		{
			ViewModel.LaunchSetupProvider();
		}

		private void ProvScheduleProviderButton_Click(object sender, EventArgs e)
		{
			ViewModel.LaunchScheduleProvider();
		}

		private void AddStaffButton_Click(object sender, EventArgs e)
		{
			ViewModel.LaunchAddStaff();
		}

		private void EditStaffButton_Click(object sender, EventArgs e)
		{
			ViewModel.LaunchEditStaff();
		}

		private void StaffListControl_SelectionChanged(object sender, EventArgs e)
		{
			// The cast makes the staff list use its ProviderListControl selection member, the same
			// one read in ViewModel_PropertyChanged.
			ViewModel.SelectedStaff = ((ProviderListControl)_staffListControl).SelectedProviderId;
		}

		private void InactivateStaffButton_Click(object sender, EventArgs e)
		{
			ViewModel.LaunchInactivateStaff();
		}

		/// <summary>
		/// Only the form's own information is saved, and ApplySavedSettings restores just that, so
		/// list and panel state is not kept between sessions.
		/// </summary>
		public SettingsArray GetSaveSettings()
		{
			SettingsArray settings = new SettingsArray();
			settings.AddFormInfo(this, true, true);
			return settings;
		}

		public void ApplySavedSettings(SettingInfo info, SettingsArray settings)
		{
			settings.ApplyFormInfo(this);
		}

		private void PracticeSetupForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			// This runs on every close, including through _closeButton, whose DialogResult.OK ends
			// a modal session.
			SettingsEngine.SettingsEngine.GenerateSettingFile(this, PRACTICE_SETUP_KEY, ESettingFileType.Startup, "");
		}

		/// <summary>
		/// A double-click on a row starts the same edit action as the Edit button.
		/// </summary>
		private void OperatoryList_WelvavelControl_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			ViewModel.LaunchEditOperatory();
		}

		private void ProviderListControl_WelvavelControlMouseDoubleClick(object sender, MouseEventArgs e)
		{
			ViewModel.LaunchEditProvider();
		}

		private void StaffListControl_WelvavelControlMouseDoubleClick(object sender, MouseEventArgs e)
		{
			ViewModel.LaunchEditStaff();
		}

		/// <summary>
		/// The components container owns toolTip1, which was created with it. The other controls
		/// are children of the form and are released through base.Dispose.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds panel1 to fill the form with the practice information control, a one-pixel label
		/// used as a separator, the close button, and a top-down flow panel. The flow panel holds
		/// three expander panels, each with a list and a column of right-anchored buttons.
		/// SuspendLayout and ResumeLayout bracket all changes so layout runs once at the end.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(PracticeSetupForm));
			toolTip1 = new System.Windows.Forms.ToolTip(components);
			_closeButton = new System.Windows.Forms.Button();
			_opDeleteButton = new Rallato.Controls.Core.Buttons.DeleteButton();
			_opButtonAdd = new Rallato.Controls.Core.Buttons.AddButton();
			_opEditButton = new Rallato.Controls.Core.Buttons.EditButton();
			_addProviderButton = new Rallato.Controls.Core.Buttons.AddButton();
			_editProviderButton = new Rallato.Controls.Core.Buttons.EditButton();
			_addStaffButton = new Rallato.Controls.Core.Buttons.AddButton();
			_editStaffButton = new Rallato.Controls.Core.Buttons.EditButton();
			_opScheduleOperatoryButton = new Rallato.Office.API.Controls.ScheduleButton();
			_opSetupOperatoryButton = new Rallato.Office.API.Controls.SetupButton();
			_provScheduleProviderButton = new Rallato.Office.API.Controls.ScheduleButton();
			_provSetupProviderButton = new Rallato.Office.API.Controls.SetupButton();
			_inactivateProviderButton = new Rallato.Office.API.Controls.InactivateProviderButton();
			_inactivateStaffButton = new Rallato.Office.API.Controls.InactivateProviderButton();
			flowPanelCollapsible1 = new System.Windows.Forms.FlowLayoutPanel();
			_operatoriesPanel = new Rallato.Controls.Core.Panels.ExpanderPanel();
			panel2 = new System.Windows.Forms.Panel();
			_operatoryList = new Rallato.Controls.Core.List.OperatoryListControl();
			_providersPanel = new Rallato.Controls.Core.Panels.ExpanderPanel();
			_providerListControl = new Rallato.Controls.Core.List.ProviderListControl();
			_staffPanel = new Rallato.Controls.Core.Panels.ExpanderPanel();
			_staffListControl = new Rallato.Controls.Core.List.ProviderAndExternalStaffListControl();
			label1 = new System.Windows.Forms.Label();
			_practiceInformationControl = new Rallato.Office.API.PracticeInformationControl();
			panel1 = new System.Windows.Forms.Panel();
			panel3 = new System.Windows.Forms.Panel();
			panel4 = new System.Windows.Forms.Panel();
			this.flowPanelCollapsible1.SuspendLayout();
			this._operatoriesPanel.Content.SuspendLayout();
			panel2.SuspendLayout();
			this._providersPanel.Content.SuspendLayout();
			this._staffPanel.Content.SuspendLayout();
			panel1.SuspendLayout();
			panel3.SuspendLayout();
			panel4.SuspendLayout();
			SuspendLayout();
			// 
			// _closeButton
			// 
			this._closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._closeButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._closeButton.Location = new System.Drawing.Point(640, 930);
			this._closeButton.Margin = new System.Windows.Forms.Padding(4);
			this._closeButton.Name = "_closeButton";
			this._closeButton.Size = new System.Drawing.Size(100, 28);
			this._closeButton.TabIndex = 4;
			this._closeButton.Text = "&Close";
			this.toolTip1.SetToolTip(this._closeButton, "Save Changes and Exit");
			this._closeButton.UseVisualStyleBackColor = true;
			// 
			// _opDeleteButton
			// 
			this._opDeleteButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._opDeleteButton.Location = new System.Drawing.Point(683, 84);
			this._opDeleteButton.Margin = new System.Windows.Forms.Padding(0);
			this._opDeleteButton.Name = "_opDeleteButton";
			this._opDeleteButton.Size = new System.Drawing.Size(40, 37);
			this._opDeleteButton.TabIndex = 3;
			this.toolTip1.SetToolTip(this._opDeleteButton, "Delete Selected Operatory");
			this._opDeleteButton.UseVisualStyleBackColor = true;
			this._opDeleteButton.Click += new System.EventHandler(this.OpDeleteButton_Click);
			// 
			// _opButtonAdd
			// 
			this._opButtonAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._opButtonAdd.Location = new System.Drawing.Point(683, 0);
			this._opButtonAdd.Margin = new System.Windows.Forms.Padding(0);
			this._opButtonAdd.Name = "_opButtonAdd";
			this._opButtonAdd.Size = new System.Drawing.Size(40, 37);
			this._opButtonAdd.TabIndex = 1;
			this.toolTip1.SetToolTip(this._opButtonAdd, "Add New Operatory");
			this._opButtonAdd.UseVisualStyleBackColor = true;
			this._opButtonAdd.Click += new System.EventHandler(this.OpButtonAdd_Click);
			// 
			// _opEditButton
			// 
			this._opEditButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._opEditButton.Location = new System.Drawing.Point(683, 42);
			this._opEditButton.Margin = new System.Windows.Forms.Padding(0);
			this._opEditButton.Name = "_opEditButton";
			this._opEditButton.Size = new System.Drawing.Size(40, 37);
			this._opEditButton.TabIndex = 2;
			this.toolTip1.SetToolTip(this._opEditButton, "Edit Selected Operatory");
			this._opEditButton.UseVisualStyleBackColor = true;
			this._opEditButton.Click += new System.EventHandler(this.OpEditButton_Click);
			// 
			// _addProviderButton
			// 
			this._addProviderButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._addProviderButton.Location = new System.Drawing.Point(683, 0);
			this._addProviderButton.Margin = new System.Windows.Forms.Padding(0);
			this._addProviderButton.Name = "_addProviderButton";
			this._addProviderButton.Size = new System.Drawing.Size(40, 37);
			this._addProviderButton.TabIndex = 1;
			this.toolTip1.SetToolTip(this._addProviderButton, "Add New Provider");
			this._addProviderButton.UseVisualStyleBackColor = true;
			this._addProviderButton.Click += new System.EventHandler(this.AddProviderButton_Click);
			// 
			// _editProviderButton
			// 
			this._editProviderButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._editProviderButton.Location = new System.Drawing.Point(683, 47);
			this._editProviderButton.Margin = new System.Windows.Forms.Padding(0);
			this._editProviderButton.Name = "_editProviderButton";
			this._editProviderButton.Size = new System.Drawing.Size(40, 37);
			this._editProviderButton.TabIndex = 2;
			this.toolTip1.SetToolTip(this._editProviderButton, "Edit Selected Provider");
			this._editProviderButton.UseVisualStyleBackColor = true;
			this._editProviderButton.Click += new System.EventHandler(this.EditProviderButton_Click);
			// 
			// _addStaffButton
			// 
			this._addStaffButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._addStaffButton.Location = new System.Drawing.Point(682, 0);
			this._addStaffButton.Margin = new System.Windows.Forms.Padding(0);
			this._addStaffButton.Name = "_addStaffButton";
			this._addStaffButton.Size = new System.Drawing.Size(40, 37);
			this._addStaffButton.TabIndex = 1;
			this.toolTip1.SetToolTip(this._addStaffButton, "Add New Staff Member");
			this._addStaffButton.UseVisualStyleBackColor = true;
			this._addStaffButton.Click += new System.EventHandler(this.AddStaffButton_Click);
			// 
			// _editStaffButton
			// 
			this._editStaffButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._editStaffButton.Location = new System.Drawing.Point(682, 42);
			this._editStaffButton.Margin = new System.Windows.Forms.Padding(0);
			this._editStaffButton.Name = "_editStaffButton";
			this._editStaffButton.Size = new System.Drawing.Size(40, 37);
			this._editStaffButton.TabIndex = 2;
			this.toolTip1.SetToolTip(this._editStaffButton, "Edit Selected Staff Member");
			this._editStaffButton.UseVisualStyleBackColor = true;
			this._editStaffButton.Click += new System.EventHandler(this.EditStaffButton_Click);
			// 
			// _opScheduleOperatoryButton
			// 
			this._opScheduleOperatoryButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._opScheduleOperatoryButton.Location = new System.Drawing.Point(683, 165);
			this._opScheduleOperatoryButton.Margin = new System.Windows.Forms.Padding(0);
			this._opScheduleOperatoryButton.Name = "_opScheduleOperatoryButton";
			this._opScheduleOperatoryButton.Size = new System.Drawing.Size(40, 37);
			this._opScheduleOperatoryButton.TabIndex = 5;
			this.toolTip1.SetToolTip(this._opScheduleOperatoryButton, "Schedule Selected Operatory");
			this._opScheduleOperatoryButton.UseVisualStyleBackColor = true;
			this._opScheduleOperatoryButton.Click += new System.EventHandler(this.OpScheduleOperatoryButton_Click);
			// 
			// _opSetupOperatoryButton
			// 
			this._opSetupOperatoryButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._opSetupOperatoryButton.Location = new System.Drawing.Point(683, 124);
			this._opSetupOperatoryButton.Margin = new System.Windows.Forms.Padding(0);
			this._opSetupOperatoryButton.Name = "_opSetupOperatoryButton";
			this._opSetupOperatoryButton.Size = new System.Drawing.Size(40, 37);
			this._opSetupOperatoryButton.TabIndex = 4;
			this.toolTip1.SetToolTip(this._opSetupOperatoryButton, "Setup Selected Operatory");
			this._opSetupOperatoryButton.UseVisualStyleBackColor = true;
			this._opSetupOperatoryButton.Click += new System.EventHandler(this.OpSetupOperatoryButton_Click);
			// 
			// _provScheduleProviderButton
			// 
			this._provScheduleProviderButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._provScheduleProviderButton.Location = new System.Drawing.Point(684, 167);
			this._provScheduleProviderButton.Margin = new System.Windows.Forms.Padding(0);
			this._provScheduleProviderButton.Name = "_provScheduleProviderButton";
			this._provScheduleProviderButton.Size = new System.Drawing.Size(40, 37);
			this._provScheduleProviderButton.TabIndex = 5;
			this.toolTip1.SetToolTip(this._provScheduleProviderButton, "Schedule Selected Provider");
			this._provScheduleProviderButton.UseVisualStyleBackColor = true;
			this._provScheduleProviderButton.Click += new System.EventHandler(this.ProvScheduleProviderButton_Click);
			// 
			// _provSetupProviderButton
			// 
			this._provSetupProviderButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._provSetupProviderButton.Location = new System.Drawing.Point(684, 125);
			this._provSetupProviderButton.Margin = new System.Windows.Forms.Padding(0);
			this._provSetupProviderButton.Name = "_provSetupProviderButton";
			this._provSetupProviderButton.Size = new System.Drawing.Size(40, 37);
			this._provSetupProviderButton.TabIndex = 4;
			this.toolTip1.SetToolTip(this._provSetupProviderButton, "Setup Selected Provider");
			this._provSetupProviderButton.UseVisualStyleBackColor = true;
			this._provSetupProviderButton.Click += new System.EventHandler(this.ProvSetupProviderButton_Click);
			// 
			// _inactivateProviderButton
			// 
			this._inactivateProviderButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._inactivateProviderButton.Location = new System.Drawing.Point(684, 84);
			this._inactivateProviderButton.Margin = new System.Windows.Forms.Padding(0);
			this._inactivateProviderButton.Name = "_inactivateProviderButton";
			this._inactivateProviderButton.Size = new System.Drawing.Size(40, 37);
			this._inactivateProviderButton.TabIndex = 3;
			this.toolTip1.SetToolTip(this._inactivateProviderButton, "Inactivate/Activate Selected Provider");
			this._inactivateProviderButton.UseVisualStyleBackColor = true;
			this._inactivateProviderButton.Click += new System.EventHandler(this.InActivateProviderButton_Click);
			// 
			// _inactivateStaffButton
			// 
			this._inactivateStaffButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._inactivateStaffButton.Location = new System.Drawing.Point(683, 79);
			this._inactivateStaffButton.Margin = new System.Windows.Forms.Padding(0);
			this._inactivateStaffButton.Name = "_inactivateStaffButton";
			this._inactivateStaffButton.Size = new System.Drawing.Size(40, 37);
			this._inactivateStaffButton.TabIndex = 3;
			this.toolTip1.SetToolTip(this._inactivateStaffButton, "Inactivate/Activate Selected Staff Member");
			this._inactivateStaffButton.UseVisualStyleBackColor = true;
			this._inactivateStaffButton.Click += new System.EventHandler(this.InactivateStaffButton_Click);
			// 
			// flowPanelCollapsible1
			// 
			this.flowPanelCollapsible1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.flowPanelCollapsible1.AutoScroll = true;
			this.flowPanelCollapsible1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.flowPanelCollapsible1.Controls.Add(this._operatoriesPanel);
			this.flowPanelCollapsible1.Controls.Add(this._providersPanel);
			this.flowPanelCollapsible1.Controls.Add(this._staffPanel);
			this.flowPanelCollapsible1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
			this.flowPanelCollapsible1.Location = new System.Drawing.Point(5, 132);
			this.flowPanelCollapsible1.Margin = new System.Windows.Forms.Padding(4);
			this.flowPanelCollapsible1.Name = "flowPanelCollapsible1";
			this.flowPanelCollapsible1.Size = new System.Drawing.Size(735, 792);
			this.flowPanelCollapsible1.TabIndex = 26;
			this.flowPanelCollapsible1.WrapContents = false;
			// 
			// _operatoriesPanel
			// 
			this._operatoriesPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._operatoriesPanel.CollapsedImage = ((System.Drawing.Image)(resources.GetObject("_operatoriesPanel.CollapsedImage")));
			this._operatoriesPanel.Content.Controls.Add(panel2);
			this._operatoriesPanel.ExpandedImage = ((System.Drawing.Image)(resources.GetObject("_operatoriesPanel.ExpandedImage")));
			this._operatoriesPanel.HeaderContent.AutoSize = true;
			this._operatoriesPanel.HeaderContent.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._operatoriesPanel.HeaderContent.Dock = System.Windows.Forms.DockStyle.Fill;
			this._operatoriesPanel.HeaderContent.Location = new System.Drawing.Point(121, 0);
			this._operatoriesPanel.HeaderContent.Margin = new System.Windows.Forms.Padding(0);
			this._operatoriesPanel.HeaderContent.Name = "HeaderContent";
			this._operatoriesPanel.HeaderContent.Size = new System.Drawing.Size(606, 32);
			this._operatoriesPanel.HeaderContent.TabIndex = 1;
			this._operatoriesPanel.Location = new System.Drawing.Point(4, 4);
			this._operatoriesPanel.Margin = new System.Windows.Forms.Padding(4);
			this._operatoriesPanel.Name = "_operatoriesPanel";
			this._operatoriesPanel.Size = new System.Drawing.Size(727, 256);
			this._operatoriesPanel.TabIndex = 0;
			this._operatoriesPanel.Text = "  &Operatories";
			// 
			// panel2
			// 
			panel2.Controls.Add(this._opButtonAdd);
			panel2.Controls.Add(this._operatoryList);
			panel2.Controls.Add(this._opDeleteButton);
			panel2.Controls.Add(this._opEditButton);
			panel2.Controls.Add(this._opSetupOperatoryButton);
			panel2.Controls.Add(this._opScheduleOperatoryButton);
			panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			panel2.Location = new System.Drawing.Point(0, 0);
			panel2.Name = "panel2";
			panel2.Size = new System.Drawing.Size(727, 223);
			panel2.TabIndex = 6;
			// 
			// _operatoryList
			// 
			this._operatoryList.AllowGroups = false;
			this._operatoryList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this._operatoryList.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._operatoryList.CellEditActivation = Rallato.Controls.Welvavel.ObjectListView.CellEditActivateMode.DoubleClick;
			this._operatoryList.Location = new System.Drawing.Point(0, 0);
			this._operatoryList.Margin = new System.Windows.Forms.Padding(5);
			this._operatoryList.MultiRowSelect = false;
			this._operatoryList.Name = "_operatoryList";
			this._operatoryList.SelectedOperatoryId = null;
			this._operatoryList.ShowAll = false;
			this._operatoryList.ShowHeaders = System.Windows.Forms.ColumnHeaderStyle.Clickable;
			this._operatoryList.Size = new System.Drawing.Size(668, 210);
			this._operatoryList.SmallImageList = null;
			this._operatoryList.TabIndex = 0;
			this._operatoryList.WelvavelControlMouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.OperatoryList_WelvavelControl_MouseDoubleClick);
			this._operatoryList.SelectionChanged += new System.EventHandler(this.OperatoryList_SelectionChanged);
			// 
			// _providersPanel
			// 
			this._providersPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._providersPanel.CollapsedImage = ((System.Drawing.Image)(resources.GetObject("_providersPanel.CollapsedImage")));
			this._providersPanel.Content.Controls.Add(panel3);
			this._providersPanel.ExpandedImage = ((System.Drawing.Image)(resources.GetObject("_providersPanel.ExpandedImage")));
			this._providersPanel.HeaderContent.AutoSize = true;
			this._providersPanel.HeaderContent.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._providersPanel.HeaderContent.Dock = System.Windows.Forms.DockStyle.Fill;
			this._providersPanel.HeaderContent.Location = new System.Drawing.Point(102, 0);
			this._providersPanel.HeaderContent.Margin = new System.Windows.Forms.Padding(0);
			this._providersPanel.HeaderContent.Name = "HeaderContent";
			this._providersPanel.HeaderContent.Size = new System.Drawing.Size(625, 32);
			this._providersPanel.HeaderContent.TabIndex = 1;
			this._providersPanel.Location = new System.Drawing.Point(4, 268);
			this._providersPanel.Margin = new System.Windows.Forms.Padding(4);
			this._providersPanel.Name = "_providersPanel";
			this._providersPanel.Size = new System.Drawing.Size(727, 256);
			this._providersPanel.TabIndex = 2;
			this._providersPanel.Text = " P&roviders";
			// 
			// _providerListControl
			// 
			this._providerListControl.AllowGroups = false;
			this._providerListControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this._providerListControl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._providerListControl.CellEditActivation = Rallato.Controls.Welvavel.ObjectListView.CellEditActivateMode.DoubleClick;
			this._providerListControl.Location = new System.Drawing.Point(0, 0);
			this._providerListControl.Margin = new System.Windows.Forms.Padding(7, 6, 7, 6);
			this._providerListControl.MultiRowSelect = false;
			this._providerListControl.Name = "_providerListControl";
			this._providerListControl.ShowAll = false;
			this._providerListControl.ShowHeaders = System.Windows.Forms.ColumnHeaderStyle.Clickable;
			this._providerListControl.Size = new System.Drawing.Size(668, 211);
			this._providerListControl.SmallImageList = null;
			this._providerListControl.TabIndex = 0;
			this._providerListControl.WelvavelControlMouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.ProviderListControl_WelvavelControlMouseDoubleClick);
			this._providerListControl.SelectionChanged += new System.EventHandler(this.ProviderListControl_SelectionChanged);
			// 
			// _staffPanel
			// 
			this._staffPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this._staffPanel.CollapsedImage = ((System.Drawing.Image)(resources.GetObject("_staffPanel.CollapsedImage")));
			this._staffPanel.Content.Controls.Add(panel4);
			this._staffPanel.ExpandedImage = ((System.Drawing.Image)(resources.GetObject("_staffPanel.ExpandedImage")));
			this._staffPanel.HeaderContent.AutoSize = true;
			this._staffPanel.HeaderContent.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._staffPanel.HeaderContent.Dock = System.Windows.Forms.DockStyle.Fill;
			this._staffPanel.HeaderContent.Location = new System.Drawing.Point(133, 0);
			this._staffPanel.HeaderContent.Margin = new System.Windows.Forms.Padding(0);
			this._staffPanel.HeaderContent.Name = "HeaderContent";
			this._staffPanel.HeaderContent.Size = new System.Drawing.Size(594, 32);
			this._staffPanel.HeaderContent.TabIndex = 1;
			this._staffPanel.Location = new System.Drawing.Point(4, 532);
			this._staffPanel.Margin = new System.Windows.Forms.Padding(4);
			this._staffPanel.Name = "_staffPanel";
			this._staffPanel.Size = new System.Drawing.Size(727, 256);
			this._staffPanel.TabIndex = 0;
			this._staffPanel.Text = " &Staff Members";
			// 
			// _staffListControl
			// 
			this._staffListControl.AllowGroups = false;
			this._staffListControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this._staffListControl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._staffListControl.CellEditActivation = Rallato.Controls.Welvavel.ObjectListView.CellEditActivateMode.DoubleClick;
			this._staffListControl.Location = new System.Drawing.Point(0, 0);
			this._staffListControl.Margin = new System.Windows.Forms.Padding(5);
			this._staffListControl.MultiRowSelect = false;
			this._staffListControl.Name = "_staffListControl";
			this._staffListControl.ShowAll = false;
			this._staffListControl.ShowHeaders = System.Windows.Forms.ColumnHeaderStyle.Clickable;
			this._staffListControl.Size = new System.Drawing.Size(668, 223);
			this._staffListControl.SmallImageList = null;
			this._staffListControl.TabIndex = 0;
			((ProviderListControl)this._staffListControl).WelvavelControlMouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.StaffListControl_WelvavelControlMouseDoubleClick);
			this._staffListControl.SelectionChanged += new System.EventHandler(this.StaffListControl_SelectionChanged);
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.label1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label1.Location = new System.Drawing.Point(5, 126);
			this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(736, 1);
			this.label1.TabIndex = 29;
			// 
			// _practiceInformationControl
			// 
			this._practiceInformationControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this._practiceInformationControl.Location = new System.Drawing.Point(5, 5);
			this._practiceInformationControl.Margin = new System.Windows.Forms.Padding(5);
			this._practiceInformationControl.Name = "_practiceInformationControl";
			this._practiceInformationControl.Size = new System.Drawing.Size(735, 113);
			this._practiceInformationControl.TabIndex = 30;
			this._practiceInformationControl.ViewModel = null;
			this._practiceInformationControl.XLocationForEditButton = 650;
			// 
			// panel1
			// 
			panel1.Controls.Add(this._practiceInformationControl);
			panel1.Controls.Add(this._closeButton);
			panel1.Controls.Add(this.label1);
			panel1.Controls.Add(this.flowPanelCollapsible1);
			panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			panel1.Location = new System.Drawing.Point(0, 0);
			panel1.Name = "panel1";
			panel1.Size = new System.Drawing.Size(745, 971);
			panel1.TabIndex = 31;
			// 
			// panel3
			// 
			panel3.Controls.Add(this._addProviderButton);
			panel3.Controls.Add(this._providerListControl);
			panel3.Controls.Add(this._provScheduleProviderButton);
			panel3.Controls.Add(this._inactivateProviderButton);
			panel3.Controls.Add(this._editProviderButton);
			panel3.Controls.Add(this._provSetupProviderButton);
			panel3.Dock = System.Windows.Forms.DockStyle.Fill;
			panel3.Location = new System.Drawing.Point(0, 0);
			panel3.Name = "panel3";
			panel3.Size = new System.Drawing.Size(727, 223);
			panel3.TabIndex = 6;
			// 
			// panel4
			// 
			panel4.Controls.Add(this._addStaffButton);
			panel4.Controls.Add(this._staffListControl);
			panel4.Controls.Add(this._inactivateStaffButton);
			panel4.Controls.Add(this._editStaffButton);
			panel4.Dock = System.Windows.Forms.DockStyle.Fill;
			panel4.Location = new System.Drawing.Point(0, 0);
			panel4.Name = "panel4";
			panel4.Size = new System.Drawing.Size(727, 223);
			panel4.TabIndex = 4;
			// 
			// PracticeSetupForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(745, 971);
			this.ControlBox = false;
			this.Controls.Add(panel1);
			this.Margin = new System.Windows.Forms.Padding(4);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PracticeSetupForm";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Practice Resource Setup";
			this.FormClosed += new FormClosedEventHandler(PracticeSetupForm_FormClosed);
			this.flowPanelCollapsible1.ResumeLayout(false);
			this._operatoriesPanel.Content.ResumeLayout(false);
			panel2.ResumeLayout(false);
			this._providersPanel.Content.ResumeLayout(false);
			this._staffPanel.Content.ResumeLayout(false);
			panel1.ResumeLayout(false);
			panel3.ResumeLayout(false);
			panel4.ResumeLayout(false);
			ResumeLayout(false);

		}
	}
}
