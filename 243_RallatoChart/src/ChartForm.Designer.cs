using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinToolbars;
using Img.Control;
using Rallato.Controls.ClinicalNotes;
using Rallato.Controls.ProcButtons;
using Rallato.Controls.ProcCodeList;
using Rallato.Controls.ProgressNotes;
using Rallato.Controls.Tx;

namespace Rallato.Chart
{
	public partial class ChartForm
	{
		// Menus and toolbars of the chart window: each tool's key, its caption, and where it
		// stands. The keys are those the form's code reads; a state button keeps its check.

		/// <summary>The tools that are state buttons: the charting states (one option set), the check items.</summary>
		private static readonly string[] StateButtonKeys =
		{
			TREATMENT_PLAN_STATE_BUTTON_KEY, COMPLETED_STATE_BUTTON_KEY, EXISTING_STATE_BUTTON_KEY, EXISTING_OTHER_STATE_BUTTON_KEY, "ToggleStateButton",
			AUTO_STATE_BUTTON_KEY, "View2DTeethMenuItem", "View3DTeethMenuItem", "ViewFaceMenuItem",
			VIEW_CHART_NOTATIONS_MENU_ITEM, ALWAYS_VIEW_CHART_NOTATIONS_MENU_ITEM, EDIT_CHART_NOTATIONS_MENU_ITEM,
			"ViewModulesToolbarMenuItem", "ViewChartModuleToolbar", "ViewLayoutsToolbarMenuItem", "ViewChartingToolbarMenuItem", "ViewPatInfoToolbarMenuItem", "ViewImageToolbarMenuItem",
			"ViewAllProgressNotesMenuItem", "ViewProgNotesByDateMenuItem", "ViewProgNotesByProviderMenuItem", "ViewProgNotesBySelectedTeethMenuItem",
			"TreatmentPlanMenuItem", "CompletedMenuItem", "ViewExistingMenuItem", "ViewConditionsMenuItem", "ExamsMenuItem", "ViewClinicalNotesMenuItem",
			"ProcedureNotesMenuItem", "ReferralsMenuItem", "PaintBySelectViewMenuItem",
			"SetupDoNotViewCondDiagMenuItem", "SetupViewWithConditionsMenuItem", "SetupViewWithExistingMenuItem", "ImageViewBySelectTeethMenuItem",
		};

		/// <summary>The option sets: the charting states, the engines, the view of invalid conditions.</summary>
		private static readonly string[][] OptionSetKeys =
		{
			new[] { TREATMENT_PLAN_STATE_BUTTON_KEY, COMPLETED_STATE_BUTTON_KEY, EXISTING_STATE_BUTTON_KEY, EXISTING_OTHER_STATE_BUTTON_KEY, "ToggleStateButton" },
			new[] { "View2DTeethMenuItem", "View3DTeethMenuItem", "ViewFaceMenuItem" },
			new[] { "SetupDoNotViewCondDiagMenuItem", "SetupViewWithConditionsMenuItem", "SetupViewWithExistingMenuItem" },
		};

		/// <summary>The popup menus and the tools each lists.</summary>
		private static readonly string[][] MenuTools =
		{
			new[] { "FileMenu", SELECT_PAT_MENU_ITEM_KEY, CLEAR_PAT_MENU_ITEM_KEY, CHANGE_PROV_MENU_ITEM_KEY, "FilePrintSubMenu", "RefreshMenuItem" },
			new[] { "FilePrintSubMenu", PRINT_PROG_NOTES_WITH_CHART_MENU_ITEM_KEY, "PrintClinicalNotesMenuItem" },
			new[] { "EditMenu", "CopyMenuItem", "CopyGraphicChartMenuItem" },
			new[] { "ViewMenu", "View2DTeethMenuItem", "View3DTeethMenuItem", "ViewFaceMenuItem", "ViewChartViewsSubMenu", "ViewWindowsSubMenu", "ViewToolbarsSubMenu", "ChartNotationsSubMenu", "ProgressNotesSubMenu" },
			new[] { "ViewChartViewsSubMenu", ZOOM_ALL_MENU_ITEM_KEY, UPPER_ARCH_ZOOM_MENU_ITEM_KEY, LOWER_ARCH_ZOOM_MENU_ITEM_KEY, UL_QUAD_ZOOM_MENU_ITEM_KEY, UR_QUAD_ZOOM_MENU_ITEM_KEY,
				LL_QUAD_ZOOM_MENU_ITEM_KEY, LR_QUAD_ZOOM_MENU_ITEM_KEY, VIEW_GRAPHIC_CHART_LEFT_ZOOM_KEY, VIEW_GRAPHIC_CHART_RIGHT_ZOOM_KEY, "SaveCurrentLayoutMenuItem" },
			new[] { "ViewWindowsSubMenu", VIEW_PRESENTERPANE_KEY, VIEW_PROG_NOTES_WINDOW_MENU_ITEM_KEY, VIEW_CLIN_NOTES_WINDOW_MENU_ITEM_KEY, VIEW_IMAGE_WINDOW_MENU_ITEM_KEY,
				VIEW_PROC_BTNS_WINDOW_MENU_ITEM_KEY, VIEW_PROC_CODES_WINDOW_MENU_ITEM_KEY },
			new[] { "ViewToolbarsSubMenu", "ViewModulesToolbarMenuItem", "ViewChartModuleToolbar", "ViewLayoutsToolbarMenuItem", "ViewChartingToolbarMenuItem",
				"ViewPatInfoToolbarMenuItem", "ViewImageToolbarMenuItem", "CustomizeToolbarsMenuItem" },
			new[] { "ChartNotationsSubMenu", VIEW_CHART_NOTATIONS_MENU_ITEM, ALWAYS_VIEW_CHART_NOTATIONS_MENU_ITEM, EDIT_CHART_NOTATIONS_MENU_ITEM },
			new[] { "ProgressNotesSubMenu", "ViewAllProgressNotesMenuItem", "ViewProgNotesByDateMenuItem", "ViewProgNotesByProviderMenuItem", "ViewProgNotesBySelectedTeethMenuItem",
				"TreatmentPlanMenuItem", "CompletedMenuItem", "ViewExistingMenuItem", "ViewConditionsMenuItem", "ExamsMenuItem", "ViewClinicalNotesMenuItem",
				"ProcedureNotesMenuItem", "ReferralsMenuItem", "PaintBySelectViewMenuItem" },
			new[] { "OptionsSubMenu", AUTO_STATE_BUTTON_KEY, "SetupDoNotViewCondDiagMenuItem", "SetupViewWithConditionsMenuItem", "SetupViewWithExistingMenuItem",
				"PrimPermMenuItem", "SurfacePaintMenuItem", "VoiceProcSetup", "SetupImageMenuItem" },
			new[] { "ReferralSubMenu", "RefSlipMenuItem", "RefRecapMenuItem", "SendRefByWebMenuItem", "SetRelatedRefMenuItem" },
			new[] { "ImageSubMenu", "ImageToggleImagePaneMenuItem", "ImageViewBySelectTeethMenuItem", "ImageAssignTeethToImagesMenuItem", "ImageAquireIntraoralMenuItem",
				"ImageAquireXrayBySensorMenuItem", "ImageAquireXrayByScannerMenuItem", "ImageSwitchToSubMenuItem" },
			new[] { "ImageSwitchToSubMenuItem", "ImageSwitchEasyIntraoralMenuItem", "ImageSwitchAdvIntraoralMenuItem", "ImageSwitchCosmeticMenuItem", "ImageSwitchDigitalXrayMenuItem",
				"ImageSwitchVideoConfMenuItem", "ImageSwitchMoviesMenuItem", "ImageSwitchSlideShowMenuItem", "ImageSwitchPatEdMenuItem" },
			new[] { "HelpMenu", "HelpContentsMenuItem", "DentalTermsMenuItem", "UsingHelpMenuItem", "EnhancementRequestMenuItem", OPEN_CHATBOT_KEY, "AboutMenuItem" },
		};

		/// <summary>The toolbars (key and text) and their tools.</summary>
		private static readonly string[][] ToolbarTools =
		{
			new[] { "Chart Main Menu", "FileMenu", "EditMenu", "ViewMenu", "OptionsSubMenu", "ReferralSubMenu", "ImageSubMenu", "HelpMenu" },
			new[] { "Pelnero Modules", "SwitchToApptBookMenuItem", "TreatmentPlannerMenuItem", SWITCH_TO_DOC_CENTER_KEY,
				"SwitchToQuickLettersMenuItem", "SwitchToQuickLabelsMenuItem", "SwitchToBridaToMenuItem", "SwitchToGuruMenuItem",
				SWITCH_TO_SIGN_MANAGER_KEY, OPEN_CHATBOT_KEY },
			new[] { "Chart Module", SELECT_PAT_MENU_ITEM_KEY, PRINT_PROG_NOTES_WITH_CHART_MENU_ITEM_KEY, PERIO_MENU_ITEM_KEY, SWITCH_TO_MORE_INFORMATION_KEY, "SwitchToPatAlertsMenuItem",
				"MedAlertsMenuItem", "SwitchToPatPictMenuItem", "SwitchToPatQuestMenuItem", "SwitchToPatRefsMenuItem", "SwitchToRxMenuItem", "PatientEducationItem",
				"NewVALDETIALabCaseMenuItem", "ViewVALDETIALabCasesMenuItem" },
			new[] { "Chart Layouts", "ViewChartViewsSubMenu", "ChartNotationsSubMenu" },
			new[] { "Charting", "ChartingProcedureCodes", TREATMENT_PLAN_STATE_BUTTON_KEY, COMPLETED_STATE_BUTTON_KEY, EXISTING_STATE_BUTTON_KEY, EXISTING_OTHER_STATE_BUTTON_KEY,
				AUTO_STATE_BUTTON_KEY, "ToggleStateButton" },
			new[] { "Patient Information", "PatientNameToolbarItem", "ProviderComboToolbarItem" },
			new[] { "Image", "ImageToggleImagePaneMenuItem", "ImageAquireIntraoralMenuItem", "ImageAquireXrayBySensorMenuItem", "ImageAquireXrayByScannerMenuItem" },
		};

		/// <summary>Captions where the key does not spell them.</summary>
		private static readonly string[][] Captions =
		{
			new[] { "FileMenu", "&File" }, new[] { "EditMenu", "&Edit" }, new[] { "ViewMenu", "&View" }, new[] { "OptionsSubMenu", "&Setup" },
			new[] { "ReferralSubMenu", "&Referrals" }, new[] { "ImageSubMenu", "&Image" }, new[] { "HelpMenu", "&Help" },
			new[] { "FilePrintSubMenu", "Print" }, new[] { PRINT_PROG_NOTES_WITH_CHART_MENU_ITEM_KEY, "Print Patient Chart" },
			new[] { TREATMENT_PLAN_STATE_BUTTON_KEY, "Tx Plan" }, new[] { COMPLETED_STATE_BUTTON_KEY, "Completed" }, new[] { EXISTING_STATE_BUTTON_KEY, "Existing" },
			new[] { EXISTING_OTHER_STATE_BUTTON_KEY, "Existing Other" }, new[] { AUTO_STATE_BUTTON_KEY, "Auto" }, new[] { "ToggleStateButton", "None" },
			new[] { "View2DTeethMenuItem", "2D Chart" }, new[] { "View3DTeethMenuItem", "3D Chart" }, new[] { "ViewFaceMenuItem", "Arch View" },
			new[] { "ChartingProcedureCodes", "Procedure Code" }, new[] { "ProviderComboToolbarItem", "Provider" }, new[] { "PatientNameToolbarItem", "Patient Name" },
			new[] { "NewVALDETIALabCaseMenuItem", "New Lab Case" }, new[] { "ViewVALDETIALabCasesMenuItem", "View Lab Cases" },
		};

		private void InitializeComponent()
		{
			this.components = new Container();
			this.ToolbarsManager = new UltraToolbarsManager(this.components);
			this.DockManager = new UltraDockManager(this.components);
			this.ProgressNotes = new ProgressNotes();
			this.ProcCodeList = new ProcCodeList();
			this.ProcButtons = new ProcButtons();
			this.ChartTxExplorerBar = new DelayedTxExplorerBar();
			this.clinicalNotesControl1 = new DelayedClinicalNotesControl();
			this.ImagePane = new ImagePane();

			this.DockManager.BeginInit();
			this.SuspendLayout();

			// Tools
			foreach (string[] menu in MenuTools)
				this.ToolbarsManager.Tools.Add(new PopupMenuTool(menu[0]));
			foreach (string key in StateButtonKeys)
			{
				if (this.ToolbarsManager.Tools.Exists(key))
					continue;
				string optionSet = string.Empty;
				foreach (string[] set in OptionSetKeys)
					if (Array.IndexOf(set, key) >= 0)
						optionSet = set[0];
				this.ToolbarsManager.Tools.Add(new StateButtonTool(key, optionSet));
			}
			ComboBoxTool procedureCodes = new ComboBoxTool("ChartingProcedureCodes");
			procedureCodes.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
			procedureCodes.SharedProps.Width = 90;
			this.ToolbarsManager.Tools.Add(procedureCodes);
			ComboBoxTool providers = new ComboBoxTool("ProviderComboToolbarItem");
			providers.SharedProps.Width = 150;
			this.ToolbarsManager.Tools.Add(providers);
			this.ToolbarsManager.Tools.Add(new LabelTool("PatientNameToolbarItem"));
			foreach (string[] list in MenuTools)
				for (int i = 1; i < list.Length; i++)
					AddButtonTool(list[i]);
			foreach (string[] list in ToolbarTools)
				for (int i = 1; i < list.Length; i++)
					AddButtonTool(list[i]);
			foreach (ToolBase tool in this.ToolbarsManager.Tools)
				tool.SharedProps.Caption = CaptionOf(tool.Key);
			foreach (string[] menu in MenuTools)
			{
				PopupMenuTool popup = (PopupMenuTool)this.ToolbarsManager.Tools[menu[0]];
				for (int i = 1; i < menu.Length; i++)
					popup.Tools.AddTool(menu[i]);
			}
			((StateButtonTool)this.ToolbarsManager.Tools["ToggleStateButton"]).InitializeChecked(true);
			((StateButtonTool)this.ToolbarsManager.Tools["SetupDoNotViewCondDiagMenuItem"]).InitializeChecked(true);

			// Toolbars
			foreach (string[] list in ToolbarTools)
			{
				UltraToolbar toolbar = new UltraToolbar(list[0]);
				toolbar.Text = list[0];
				this.ToolbarsManager.Toolbars.Add(toolbar);
				for (int i = 1; i < list.Length; i++)
					toolbar.Tools.AddTool(list[i]);
			}
			this.ToolbarsManager.Toolbars["Chart Main Menu"].IsMainMenuBar = true;
			this.ToolbarsManager.DockWithinContainer = this;
			this.ToolbarsManager.ToolClick += new ToolClickEventHandler(this.UltraToolbarsManager_ToolClick);
			this.ToolbarsManager.ToolbarModified += new ToolbarModifiedEventHandler(this.ToolbarsManager_ToolbarModified);

			// Docked panes: the treatment cases on the left; procedure buttons, codes and images on
			// the right; progress and clinical notes below the chart.
			this.ProgressNotes.Name = "ProgressNotes";
			this.ProcCodeList.Name = "ProcCodeList";
			this.ProcButtons.Name = "ProcButtons";
			this.ChartTxExplorerBar.Name = "ChartTxExplorerBar";
			this.clinicalNotesControl1.Name = "clinicalNotesControl1";
			this.ImagePane.Name = "ImagePane";
			DockAreaPane left = new DockAreaPane(DockedLocation.DockedLeft) { Size = new Size(230, 400) };
			left.Panes.Add(new DockableControlPane(PRESENTERPANE_KEY, "Treatment Cases", this.ChartTxExplorerBar));
			DockAreaPane right = new DockAreaPane(DockedLocation.DockedRight) { Size = new Size(230, 400), ChildPaneStyle = ChildPaneStyle.TabGroup };
			right.Panes.Add(new DockableControlPane(PROCBUTTONSPANE_KEY, "Procedure Buttons", this.ProcButtons));
			right.Panes.Add(new DockableControlPane(PROCCODESPANE_KEY, "Procedure Codes", this.ProcCodeList));
			right.Panes.Add(new DockableControlPane(IMAGEPANE_KEY, "Images", this.ImagePane));
			DockAreaPane bottom = new DockAreaPane(DockedLocation.DockedBottom) { Size = new Size(900, 220), ChildPaneStyle = ChildPaneStyle.TabGroup };
			bottom.Panes.Add(new DockableControlPane(PROGRESSNOTESPANE_KEY, "Progress Notes", this.ProgressNotes));
			bottom.Panes.Add(new DockableControlPane(CLINICALNOTESPANE_KEY, "Clinical Notes", this.clinicalNotesControl1));
			this.DockManager.DockAreas.Add(left);
			this.DockManager.DockAreas.Add(right);
			this.DockManager.DockAreas.Add(bottom);
			this.DockManager.HostControl = this;
			this.DockManager.PaneHidden += new PaneHiddenEventHandler(this.DockManager_PaneHidden);
			this.DockManager.PaneActivate += new ControlPaneEventHandler(this.DockManager_PaneActivate);
			this.DockManager.PaneDeactivate += new ControlPaneEventHandler(this.DockManager_PaneDeactivate);

			// ChartForm
			this.AutoScaleBaseSize = new Size(5, 13);
			this.ClientSize = new Size(1000, 700);
			this.MinimumSize = new Size(MINIMUM_WIDTH, MINIMUM_HEIGHT);
			this.KeyPreview = true;
			this.Name = "ChartForm";
			this.Text = "Patient Chart";
			this.Load += new EventHandler(this.ChartForm_Load);
			this.FormClosing += new FormClosingEventHandler(this.ChartForm_FormClosing);
			this.Closed += new EventHandler(this.ChartForm_Closed);

			this.DockManager.EndInit();
			this.ResumeLayout(false);
		}

		private void AddButtonTool(string key)
		{
			if (!this.ToolbarsManager.Tools.Exists(key))
				this.ToolbarsManager.Tools.Add(new ButtonTool(key));
		}

		/// <summary>The tool's caption: its own, else its key without the tool kind, in words ("ViewProcCodesWindowMenuItem" is "View Proc Codes Window").</summary>
		private static string CaptionOf(string key)
		{
			foreach (string[] caption in Captions)
				if (caption[0] == key)
					return caption[1];
			string name = key;
			foreach (string suffix in new[] { "MenuItem", "SubMenuItem", "SubMenu", "ToolbarItem", "Item", "Menu" })
				if (name.EndsWith(suffix) && name.Length > suffix.Length)
				{
					name = name.Substring(0, name.Length - suffix.Length);
					break;
				}
			return System.Text.RegularExpressions.Regex.Replace(name, "(?<=[a-z0-9])(?=[A-Z])", " ");
		}
	}
}
