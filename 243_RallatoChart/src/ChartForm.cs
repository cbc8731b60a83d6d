/*
 * Builds and wires the main charting window. Both constructors run a shared initialization that
 * creates the designer controls, a layout manager, the chart brokers and the plugin managers. It
 * then hooks patient, provider, progress-note and toolbar events, and shows or hides menu tools by
 * region, feature flag and installed files. The selected patient object is shared state: both
 * brokers, the progress notes control and the chart paint filter are built around that one
 * instance, and changes to it or to its progress items repaint the mouth. When the form is first
 * shown, it picks a startup patient from the patient already set, then from an /ID command-line
 * argument, then from an optional selection prompt. Broker notices about added procedures are
 * parsed for a procedure type and may refresh the patient's treatment cases.
 */
using System;
using System.IO;
using System.Drawing;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.ComponentModel;
using Pelnero.Common;
using Pelnero.Common.Exceptions;
using Pelnero.Tracing;
using BRIVINO.Interfaces;
using Infragistics.Win;
using Infragistics.Shared;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinToolbars;
using Rallato.Chart.TxPresenter;
using Rallato.Chart.Controls;
using Rallato.Chart.Images;
using Rallato.Common.Mouth;
using Rallato.SettingsEngine;
using Rallato.SettingsEngine.Layouts;
using Rallato.Common;
using Rallato.Common.Forms;
using Rallato.Common.WinInvoke;
using Rallato.Controls;
using Rallato.Controls.Notation;
using Rallato.Controls.Helper;
using Rallato.Controls.ChartCtrl;
using Rallato.Controls.Tx;
using Rallato.Controls.TxEditor;
using Rallato.Controls.Tx.Dialogs;
using Rallato.Controls.ProcButtons;
using Rallato.Controls.ProcCodeList;
using Rallato.Controls.ExamList;
using Rallato.Controls.ClinicalNotes;
using Rallato.Controls.ProgressNotes;
using Rallato.Controls.PolyComboBox;
using Rallato.Common.DAL;
using Rallato.POAssist;
using Rallato.POAssist.Progress;
using Img.Control;
using Rallato.Chart.ODImport;
using Rallato.Shared;
using Rallato.Interfaces;
using Rallato.Shared.Forms;
using Rallato.Shared.Nondb;
using Rallato.Shared.Head;
using Rallato.Shared.Settings;
using Rallato.Shared.Settings.Chart;
using Rallato.Shared.Settings.Tx;
using Rallato.Shared.Settings.Dock;
using Rallato.Shared.Settings.Layouts;
using Rallato.Chart.Controls.ChartAlerts;
using Rallato.Chart.Controls.Deprecated;
using Rallato.Chart.EduLink;
using FeatuerFlipperHelper;

namespace Rallato.Chart
{
	public partial class ChartForm : Form, ILayoutMananger, ISettingEngineAware, I3rdPartyPluggable
	{
		#region member vars

		// Fields ======================================================================

		private LayoutManager				 m_layoutManager								= null;
		/// <summary>
		/// Starts at None; initialization later calls SetChartingEngine with the Windows engine
		/// flavor.
		/// </summary>
		private EEngineFlavor				 m_chartingEngineMode							= EEngineFlavor.None;
		/// <summary>
		/// Created in SetupChartBroker from both brokers, and used there to register the odontogram
		/// glyphs.
		/// </summary>
		private ChartingControlManager		 _chartingEngineManager						    = null;
		/// <summary>
		/// Built over the selected patient's progress items and reset to the default charting
		/// state, as a separate object from the viewing filter below.
		/// </summary>
		private ProgressFilter				 m_chartPaintFilter								= null;
		/// <summary>
		/// Taken from the progress notes control's own Filter object, so changes made there raise
		/// FilterModifiedEvent on this form.
		/// </summary>
		private ProgressFilter				 m_progressFilter								= null;
		private IChartEngine				 m_teeth3dControl								= null;
		internal IChartEngine				 m_teeth2dControl								= null;
		private Notation					 m_chartNotation								= null;
		private int							 m_notationState								= 0;
		private const string				 CUST_VIEWBYPNFILTER_KEY						= "VBYPF";
		private const string				 CUST_LASTAUTOSTATE_KEY							= "LAutoS";
		private const string				 CUST_AUTOSTATE_KEY								= "AutoS";
		private const string				 CUST_TOOLBAR_KEY								= "TBM1.0";
		// Consolidated Form size/position info: width, height, maximized flag, xpos, ypos
		private const string				 CUST_FORMSIZENPOS_KEY							= "SPS";
		private const string				 CUST_FORMSTATE_KEY								= "SPS_STATE";
		private const string				 CUST_DOCKMGR_KEY								= "UDM";
		private const string				 CUST_VIEWINVALIDCON_KEY						= "ViewInvCond_1.0";
		private const string				 CUST_LAYOUT_TAGIDENTIFIER			            = "CustomizationLayoutTag";
		private const string				 CUST_ALLWAYS_VIEW_NOTATION			            = "AVN";
		private const string				 CUST_CHARTDISPLAY_KEY							= "CDispPref";
		private const string				 CUST_VOICEVERIFY_KEY							= "CVoiceVerifyPref";
		private const int					 MINIMUM_WIDTH									= 100;
		private const int					 MINIMUM_HEIGHT									= 100;
		int									 m_ImageCount									= 0;
		int									 m_ImagesSelected								= 0;
		int									 m_ImgRefreshMsg								= 0;
		/// <summary>
		/// These registered message ids stay 0 unless the parameterless constructor runs, because
		/// only that constructor fetches them after initialization.
		/// </summary>
		private uint						 _patientPictureMessage							= 0;
		private uint						 _patAlertMessage								= 0;			// Message to show alerts
		private uint						 _healthHistoryMessage							= 0;
		bool								 m_VerifyVoiceProcedurePost						= true;
		/// <summary>
		/// Filled during initialization from the small and large toggle image resource sets, with
		/// Silver passed to each load.
		/// </summary>
		private RallatoImageList				 m_ImagesSmall									= new RallatoImageList();
		private RallatoImageList				 m_ImagesLarge									= new RallatoImageList();
		bool								 m_SettingStateButtonProgramatically			= false;

		/// <summary>
		/// Refers to the shared appearance instance rather than a per-form copy.
		/// </summary>
		private ChartAppearance				 _displayThemeProvider							= ChartAppearance.TheInstance;
		private HelpProvider				 m_helpProvider									= new HelpProvider();

		// Current patient
		internal Patient m_selectedPatient = new Patient();

		// Keep track of 'persistent' view settings
		EAutoStateButtons m_elastState = EAutoStateButtons.TreatementPlan;

		// Current use provider
		private Provider m_chartUseProvider = new Provider();

		// Flag to set first key was pressed on procedure code list
		bool m_ProcedureCodeListingBox_FirstKeyPressed = false;
		/// <summary>
		/// Both brokers are built from m_selectedPatient in SetupChartBroker and stay null until it
		/// runs.
		/// </summary>
		private OldChartBroker _oldBroker = null;
		private Rallato.Chart.Broker.ChartBroker _broker = null;
		private IDockingPluginHelper _dockHand = null;		
		private AlertForm _alert = null;
		private bool _inPerformanceEnchaningMode = false;
		private InfragisticsPlugInButtonManager _pluginButtonMan = null;
		private Rallato.Chart.Broker.PluginPanelManager _pluginDockMan = null;
		private bool _doingPatientSelect = false;
		private ERallatoToothNumber m_RightClickedTooth;

		// Window messages
		private const int WM_SYSCOMMAND		= 0x0112;
		/// <summary>
		/// Standard Win32 values: SC_MINIMIZE is the minimize command carried by WM_SYSCOMMAND,
		/// ShowMinimized equals the SW_SHOWMINIMIZED show code, and WM_ACTIVATEAPP is sent when a
		/// window of a different application is activated or deactivated.
		/// </summary>
		private const int SC_MINIMIZE		= 0xF020;
		private const int ShowMinimized		= 2;
		private const int WM_ACTIVATEAPP	= 0x001C;
		private const int RALLATO_CLREC_DESTROY	= 3126;

		// Tool keys
		private const string VIEW_PRESENTERPANE_KEY							= "ViewPresenterWindowMenuItem";
		internal const string SELECT_PAT_MENU_ITEM_KEY						= "SelectPatMenuItem";
		internal const string CLEAR_PAT_MENU_ITEM_KEY						= "ClearPatMenuItem";
		internal const string SWITCH_TO_MORE_INFORMATION_KEY				= "SwitchToMoreInformation";
		internal const string CHANGE_PROV_MENU_ITEM_KEY						= "ChangeProvMenuItem";
		internal const string PRINT_PROG_NOTES_WITH_CHART_MENU_ITEM_KEY		= "PrintProgNotesWithChartMenuItem";
		internal const string PERIO_MENU_ITEM_KEY							= "PerioMenuItem";
		internal const string VIEW_CLIN_NOTES_WINDOW_MENU_ITEM_KEY			= "ViewClinNotesWindowMenuItem";
		internal const string VIEW_PROG_NOTES_WINDOW_MENU_ITEM_KEY			= "ViewProgNotesWindowMenuItem";
		internal const string VIEW_IMAGE_WINDOW_MENU_ITEM_KEY				= "ViewImageWindowMenuItem";
		internal const string VIEW_PROC_BTNS_WINDOW_MENU_ITEM_KEY			= "ViewProcBtnsWindowMenuItem";
		internal const string VIEW_PROC_CODES_WINDOW_MENU_ITEM_KEY			= "ViewProcCodesWindowMenuItem";
		internal const string ZOOM_ALL_MENU_ITEM_KEY						= "ZoomAllMenuItem";
		internal const string UL_QUAD_ZOOM_MENU_ITEM_KEY					= "ULQuadZoomMenuItem";
		internal const string LL_QUAD_ZOOM_MENU_ITEM_KEY					= "LLQuadZoomMenuItem";
		internal const string UR_QUAD_ZOOM_MENU_ITEM_KEY					= "URQuadZoomMenuItem";
		internal const string LR_QUAD_ZOOM_MENU_ITEM_KEY					= "LRQuadZoomMenuItem";
		internal const string UPPER_ARCH_ZOOM_MENU_ITEM_KEY					= "UpperArchZoomMenuItem";
		internal const string LOWER_ARCH_ZOOM_MENU_ITEM_KEY					= "LowerArchZoomMenuItem";
		internal const string VIEW_GRAPHIC_CHART_LEFT_ZOOM_KEY				= "ViewGraphicChartLeftZoom";
		internal const string VIEW_GRAPHIC_CHART_RIGHT_ZOOM_KEY				= "ViewGraphicChartRightZoom";
		internal const string AUTO_STATE_BUTTON_KEY							= "AutoStateButton";
		internal const string EXISTING_OTHER_STATE_BUTTON_KEY				= "ExistingOtherStateButton";
		internal const string EXISTING_STATE_BUTTON_KEY						= "ExistingStateButton";
		internal const string TREATMENT_PLAN_STATE_BUTTON_KEY				= "TreatmentPlanStateButton";
		internal const string COMPLETED_STATE_BUTTON_KEY					= "CompletedStateButton";
		internal const string SWITCH_TO_DOC_CENTER_KEY						= "SwitchToDocCenterMenuItem";
		internal const string SWITCH_TO_SIGN_MANAGER_KEY					= "SwitchToSignatureManager";
		internal const string VIEW_CHART_NOTATIONS_MENU_ITEM				= "ViewChartNotationsMenuItem";
		internal const string ALWAYS_VIEW_CHART_NOTATIONS_MENU_ITEM			= "AlwaysViewChartNotationsMenuItem";
		internal const string EDIT_CHART_NOTATIONS_MENU_ITEM				= "EditChartNotationsMenuItem";
		internal const string OPEN_CHATBOT_KEY								= "OpenChatBot";

		// Pane keys
		private const string PRESENTERPANE_KEY		= "PresenterPane";
		private const string CLINICALNOTESPANE_KEY	= "ClinicalNotesPane";
		private const string IMAGEPANE_KEY			= "ImagePane";
		private const string PROGRESSNOTESPANE_KEY	= "ProgressNotesPane";
		private const string PROCBUTTONSPANE_KEY	= "ProcButtonsPane";
		private const string PROCCODESPANE_KEY		= "ProcCodesPane";
		
		/// <summary>
		/// Holds exactly the six pane-key constants declared above, in declaration order.
		/// </summary>
		private List<string> _reservedPaneKeys = new List<string>{PRESENTERPANE_KEY,
																 CLINICALNOTESPANE_KEY,
																 IMAGEPANE_KEY,
																 PROGRESSNOTESPANE_KEY, 
																 PROCBUTTONSPANE_KEY,
																 PROCCODESPANE_KEY};

		// Member Controls ==============================================================

		internal ProgressNotes ProgressNotes;
		/// <summary>
		/// Designer-created controls are all null until InitializeComponent runs, which is why
		/// initialization calls it before touching any of them.
		/// </summary>
		private ProcCodeList ProcCodeList;
		private UltraToolbarsManager ToolbarsManager;
		private UltraToolbarsDockArea _ChartForm_Toolbars_Dock_Area_Left;
		private UltraToolbarsDockArea _ChartForm_Toolbars_Dock_Area_Right;
		private UltraToolbarsDockArea _ChartForm_Toolbars_Dock_Area_Top;
		private UltraToolbarsDockArea _ChartForm_Toolbars_Dock_Area_Bottom;
		private DelayedTxExplorerBar ChartTxExplorerBar;
		private IContainer components;
		private UltraDockManager DockManager;
		private DockableWindow dockableWindow4;
		private DockableWindow dockableWindow3;
		private DockableWindow dockableWindow6;
		private DockableWindow dockableWindow8;
		private WindowDockingArea windowDockingArea2;
		private WindowDockingArea windowDockingArea4;
		private WindowDockingArea windowDockingArea11;
		private UnpinnedTabArea _ChartFormUnpinnedTabAreaLeft;
		private UnpinnedTabArea _ChartFormUnpinnedTabAreaTop;
		private UnpinnedTabArea _ChartFormUnpinnedTabAreaBottom;
		private UnpinnedTabArea _ChartFormUnpinnedTabAreaRight;
		private AutoHideControl _ChartFormAutoHideControl;
		internal DelayedClinicalNotesControl clinicalNotesControl1;
		private DockableWindow dockableWindow2;
		internal ImagePane ImagePane;
		private WindowDockingArea windowDockingArea7;
		private WindowDockingArea windowDockingArea14;
		internal ProcButtons ProcButtons;
		private DockableWindow dockableWindow7;
		private WindowDockingArea windowDockingArea9;
		private WindowDockingArea windowDockingArea3;
		private WindowDockingArea windowDockingArea1;
		private WindowDockingArea windowDockingArea8;

		#endregion

		// Native methods ===============================================================

		[DllImport("user32.dll", EntryPoint = "GetWindowText", CharSet = CharSet.Auto)]
		public static extern int GetWindowText(IntPtr hWnd, out STRINGBUFFER ClassName, int nMaxCount);

		/// <summary>
		/// Win32 WinHelp opens a help file with the given command and data.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "WinHelp")]
		private static extern bool WinHelp(IntPtr hWndMain, string lpszHelp, uint uCommand, uint dwData);

		/// <summary>
		/// Win32 FindWindow returns a top-level window handle matched by class name or title, or
		/// IntPtr.Zero when nothing matches.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "FindWindow")]
		private static extern IntPtr FindWindow(string className, string windowName);

		// Constructor ==================================================================
		public ChartForm(bool inPerformanceEnchaningMode)
		{
			// The flag is stored before InitializeChartForm because initialization reads it to
			// decide whether to subscribe to the single-instance notice.
			_inPerformanceEnchaningMode = inPerformanceEnchaningMode;
			// This constructor keeps the form hidden, disabled, minimized and out of the taskbar,
			// and it never fetches the registered message ids, so they stay 0.
			Visible = false;
			Enabled = false;
			ShowInTaskbar = false;
			WindowState = FormWindowState.Minimized;
			InitializeChartForm();
		}

		public ChartForm()
		{		
			// Initialization runs first; the registered message ids are fetched only afterwards.
			InitializeChartForm();

			//msgs for receiving updated patient picture from patientview
			_patientPictureMessage = RegisteredMessageConstants.GetPatientPictMessage();
			_patAlertMessage = RegisteredMessageConstants.GetPatientAlertMessage();
			_healthHistoryMessage = RegisteredMessageConstants.GetHealthHistoryMessage();
		}

		void InitializeChartForm()
		{
			// StartTimer and the matching StopTimer calls bracket sections of initialization by
			// label, so each pair must stay balanced.
			ZennoNo.StartTimer("Constructor");

			// if this is the first time this has opened, default to Universal.
			if (RallatoSysCache.Practice.BusinessRegion != EBusinessRuleRegion.USA)
			{
				RallatoSysCache.Practice.ToothNumberingSystem = EToothNumberingSystem.US;
			}

			// Initialize		
			ZennoNo.StartTimer("Initialize");
			// Must come before every later step, since they all reach controls that only exist
			// after this call.
			InitializeComponent();
			ZennoNo.StopTimer("Time Spent in ChartForm InitializeComponent");
			Pelnero.Common.Helpers.ToolStripPendoHelper.InitToolbarManager(ToolbarsManager);
			InitializeVoice();

			//Initialize the layout manager
			ZennoNo.StartTimer("LayoutManager");
			// Created after the components so the manager receives a fully built form under the
			// name "Chart".
			m_layoutManager = new LayoutManager(this, "Chart");
			ZennoNo.StopTimer("Time spent in ChartForm's LayoutManager");

			// Setup Chart BrokerChart
			SetupChartBroker();

			// Help provider
			m_helpProvider.HelpNamespace = RegFuncs.GetPelneroExePath() + "Chart.hlp";

			// Hook up our delegates
			m_selectedPatient.InfoChangedEvent			+= new Rallato.POAssist.InfoChanged(OnPatientInfoChanged);

			// Provider changes go to their own handler, separate from the patient handlers.
			m_chartUseProvider.InfoChangedEvent			+= new Rallato.POAssist.InfoChanged(ChartUseProvider_InfoChangedEvent);
			// The chart paints the patient's procedures again when they change or another patient is chosen.
			m_selectedPatient.Progress.Items.InfoChangedEvent	+= (sender, e) => RepaintMouth();
			// The patient's InfoChangedEvent now has two handlers, and a multicast event runs them
			// in subscription order: OnPatientInfoChanged first, then the repaint.
			m_selectedPatient.InfoChangedEvent			+= (sender, e) => RepaintMouth();
			// Procedures chosen in the code list and in the procedure buttons both end in the same
			// ProcessProceduresEvent handler.
			ProcCodeList.ProcessProceduresEvent			+= new ProcessProcedures(ProcessProceduresEvent);
			ProcButtons.ProcessProceduresEvent			+= new ProcessProcedures(ProcessProceduresEvent);

			// The progress notes control gets the same patient instance, not a separate one.
			ProgressNotes.SelectedPatient				= m_selectedPatient;
			ProgressNotes.Flavor						= ProgressNotes.EProgressFlavor.Chart;	
			
			// Viewing Filter = Chart Filter
			m_progressFilter							= ProgressNotes.Filter;
			m_progressFilter.FilterModifiedEvent		+= new FilterModified(Filter_FilterModifiedEvent);

			// Always paint to the "Chart Filter"
			m_chartPaintFilter							= new ProgressFilter(m_selectedPatient.Progress.Items);
			// The paint filter is reset to the default charting state, while the menu items below
			// reflect the viewing filter instead.
			m_chartPaintFilter.SetToDefaultChartingState();
			// Menu check states follow m_progressFilter, which is the filter that progress notes
			// use for display.
			SetProgressFilterMenuItems(m_progressFilter);
			ProgressNotes.ShowReferralStateChanged		+= new ProgressNotes.ShowReferralState(ShowReferralStateEvent);
			ProgressNotes.CheckForTPProcedureChanged	+= new ProgressNotes.CheckForTPProcedure(CheckForTPProcedureEvent);

			// Link each toolbar with its view menu item
			UltraToolbar tempToolbar;
			System.Resources.ResourceManager resMan;

			// MenuToolbars[i] pairs with MenuToolbarItemKeys[i]. The loop runs over the toolbar
			// array's length, so the key array needs the same order and at least as many entries.
			UltraToolbar[] MenuToolbars = new UltraToolbar[] {	ToolbarsManager.Toolbars["Pelnero Modules"],
																ToolbarsManager.Toolbars["Chart Module"],
																ToolbarsManager.Toolbars["Chart Layouts"],
																ToolbarsManager.Toolbars["Charting"],
																ToolbarsManager.Toolbars["Patient Information"],
																ToolbarsManager.Toolbars["Image"]};

			string[]	  MenuToolbarItemKeys = new string[] {	"ViewModulesToolbarMenuItem",
																"ViewChartModuleToolbar",
																"ViewLayoutsToolbarMenuItem",
																"ViewChartingToolbarMenuItem",
																"ViewPatInfoToolbarMenuItem",
																"ViewImageToolbarMenuItem"};

			for ( int iCntr = 0; iCntr < MenuToolbars.Length; iCntr++ )
			{
				tempToolbar	= MenuToolbars[iCntr];
				StateButtonTool tempItem = (StateButtonTool)ToolbarsManager.Tools[MenuToolbarItemKeys[iCntr]];
				// The Tag fields link each toolbar and its menu item in both directions, for
				// example the "Image" toolbar and "ViewImageToolbarMenuItem", so each can find the
				// other.
				tempToolbar.Tag = tempItem;
				tempItem.SharedProps.Tag = tempToolbar;
				// The menu item starts checked exactly when its toolbar is visible.
				tempItem.InitializeChecked(tempToolbar.Visible);
			}

			// Initialize the provider combobox
			ToolbarsManager.Tools["ProviderComboToolbarItem"].SharedProps.Enabled = false;
			// The provider combo is disabled just before it is filled; nothing in this method
			// enables it again.
			PopulateChartingProviderCombo();
			((Infragistics.Win.UltraWinToolbars.ComboBoxTool)ToolbarsManager.Tools["ProviderComboToolbarItem"]).ToolValueChanged          += new ToolEventHandler(ChartForm_ToolValueChanged);
			((Infragistics.Win.UltraWinToolbars.ComboBoxTool)ToolbarsManager.Tools["ProviderComboToolbarItem"]).AfterToolCloseup           += new ToolDropdownEventHandler(ChartForm_AfterToolCloseup);
			((Infragistics.Win.UltraWinToolbars.ComboBoxTool)ToolbarsManager.Tools["ChartingProcedureCodes"]).AfterToolCloseup				+= new ToolDropdownEventHandler(ChartProcs_AfterToolCloseup);
			((Infragistics.Win.UltraWinToolbars.ComboBoxTool)ToolbarsManager.Tools["ChartingProcedureCodes"]).ToolKeyPress                   += new ToolKeyPressEventHandler(ChartForm_ToolKeyPress);
			((Infragistics.Win.UltraWinToolbars.ComboBoxTool)ToolbarsManager.Tools["ChartingProcedureCodes"]).AfterToolExitEditMode          += new AfterToolExitEditModeEventHandler(ChartForm_AfterToolExitEditMode);
			((Infragistics.Win.UltraWinToolbars.ComboBoxTool)ToolbarsManager.Tools["ChartingProcedureCodes"]).CharacterCasing                = CharacterCasing.Upper;
			((Infragistics.Win.UltraWinToolbars.ComboBoxTool)ToolbarsManager.Tools["ChartingProcedureCodes"]).MaxLength                      = 9;
			// Selects the Windows charting engine, then initializes the 2D teeth view menu item as
			// checked.
			SetChartingEngine(EEngineFlavor.eRallatoWindowsEngine);
			InitializeCheckMenuItem("View2DTeethMenuItem", true);

			// Setup Patient Education
			SetupPatientEducation();
			
			// Initialize the small and large toolbar images
			ZennoNo.StartTimer("Loading Toolbar images");
			// Resources are looked up in this assembly by base name: one set for the small images
			// and one for the large images.
			resMan = new System.Resources.ResourceManager("Rallato.Chart.ToggleImagesSmall", System.Reflection.Assembly.GetExecutingAssembly());
			m_ImagesSmall.Load(resMan, System.Drawing.Color.Silver);

			resMan = new System.Resources.ResourceManager("Rallato.Chart.ToggleImagesLarge", System.Reflection.Assembly.GetExecutingAssembly());
			m_ImagesLarge.Load(resMan, System.Drawing.Color.Silver);

			// Passes false, so that patient-related menu items start in their no-patient state
			// until a patient is chosen.
			SetPatientRelatedMenuItemState(false);

			// The toggle state button starts checked only when automatic charting state is off.
			if(!AutoChartingStateOn)
				((StateButtonTool)ToolbarsManager.Tools["ToggleStateButton"]).InitializeChecked(true);
			
			//Check GURU is installed
			if ( !IsGuruRegInstalled() )
			{
				// The tool and its customizer entry are hidden together, so the tool cannot be
				// shown or added back through toolbar customization.
				ToolbarsManager.Tools["SwitchToGuruMenuItem"].SharedProps.ShowInCustomizer = false;
				ToolbarsManager.Tools["SwitchToGuruMenuItem"].SharedProps.Visible = false;
			}

			// The chat tool is hidden unless its feature flag is on.
			if (!FeatureFlipperHelper.IsFeatureEnabled("PelneroChatAvailable"))
			{
				ToolbarsManager.Tools[OPEN_CHATBOT_KEY].SharedProps.ShowInCustomizer = false;
				ToolbarsManager.Tools[OPEN_CHATBOT_KEY].SharedProps.Visible = false;
			}

			// The signature manager tool remains visible only when its flag is on and its
			// executable exists in the application folder. Otherwise it is hidden in the same way
			// as the tools above.
			if (FeatureFlipperHelper.IsFeatureEnabled("SignatureManager"))
			{
				if (!File.Exists(RegFuncs.GetPelneroExePath() + EPelneroModuleExtensions.GetApplicationString(EPelneroModule.SignatureManager)))
				{
					ToolbarsManager.Tools[SWITCH_TO_SIGN_MANAGER_KEY].SharedProps.ShowInCustomizer = false;
					ToolbarsManager.Tools[SWITCH_TO_SIGN_MANAGER_KEY].SharedProps.Visible = false;
				}
			}
			else
			{
				ToolbarsManager.Tools[SWITCH_TO_SIGN_MANAGER_KEY].SharedProps.ShowInCustomizer = false;
				ToolbarsManager.Tools[SWITCH_TO_SIGN_MANAGER_KEY].SharedProps.Visible = false;
			}

			// We have to check if this is not the US
			if (RallatoSysCache.Practice.BusinessRegion != EBusinessRuleRegion.USA)
			{
				//Disable Related Menu Items
				ToolbarsManager.Tools["EnhancementRequestMenuItem"].SharedProps.ShowInCustomizer = false;
				ToolbarsManager.Tools["EnhancementRequestMenuItem"].SharedProps.Visible = false;
				ToolbarsManager.Tools["SwitchToBridaToMenuItem"].SharedProps.ShowInCustomizer = false;
				ToolbarsManager.Tools["SwitchToBridaToMenuItem"].SharedProps.Visible = false;
				ToolbarsManager.Tools["SendRefByWebMenuItem"].SharedProps.ShowInCustomizer = false;
				ToolbarsManager.Tools["SendRefByWebMenuItem"].SharedProps.Visible = false;
				// Outside the USA only, the scanner acquisition item is also hidden when the image
				// service version is below 4.5.
				if (Img.Image.RallatoImage.Service.ImageVersion < 4.5)
				{
					ToolbarsManager.Tools["ImageAquireXrayByScannerMenuItem"].SharedProps.ShowInCustomizer = false;
					ToolbarsManager.Tools["ImageAquireXrayByScannerMenuItem"].SharedProps.Visible = false;
				}
			}

			//Set correct quad zoom labels
			if (RallatoSysCache.Practice.ToothNumberingSystem == EToothNumberingSystem.US)
			{
				ToolbarsManager.Tools[UR_QUAD_ZOOM_MENU_ITEM_KEY].SharedProps.Caption = "Quadrant 10 Zoom";
				ToolbarsManager.Tools[UL_QUAD_ZOOM_MENU_ITEM_KEY].SharedProps.Caption = "Quadrant 20 Zoom";
				ToolbarsManager.Tools[LL_QUAD_ZOOM_MENU_ITEM_KEY].SharedProps.Caption = "Quadrant 30 Zoom";
				ToolbarsManager.Tools[LR_QUAD_ZOOM_MENU_ITEM_KEY].SharedProps.Caption = "Quadrant 40 Zoom";				
			}

			// In performance mode the form does not subscribe to later instance starts, so
			// Enforcer_NextInstanceStarted is never called.
			if (!_inPerformanceEnchaningMode)
			{
				Pelnero.SingleInstance.InstanceEnforcer.Enforcer.NextInstanceStarted += new Pelnero.SingleInstance.NextInstanceStartedEventHandler(Enforcer_NextInstanceStarted);
			}

			// Add the toolbar dropdown event.
			ToolbarsManager.BeforeToolDropdown += new BeforeToolDropdownEventHandler(SetNotationsToolbarOnBackground);

			// The startup patient is chosen only once the form is shown, so the patient set before
			// showing still takes part.
			this.Shown += new EventHandler(ChartForm_Shown);

			// Set the cursor to the new arrow cursor type
			this.Cursor = new Cursor(this.GetType(), "Pick1.cur");

			//Adding delegates comunication to clinical notes control
			DockManager.BeforePaneButtonClick += DockManager_BeforePaneButtonClick;
			// Docking and clinical-note events are hooked last, after all the controls and brokers
			// exist.
			DockManager.PaneDisplayed += DockManager_PaneDisplayed;
			DockManager.BeforeShowFlyout += DockManager_BeforeShowFlyout;
			clinicalNotesControl1.AfterNoteSelectionChanged += ClinicalNotesControl1_AfterNoteSelectionChanged;
			clinicalNotesControl1.BeforeSpellingCheck += OnClinicalNotesBeforeSpellingCheck;
			clinicalNotesControl1.AfterSpellingCheck += OnClinicalNotesAfterSpellingCheck;
			ProgressNotes.SelectionChanged +=	ProgressNotes_SelectionChanged;

			ZennoNo.StopTimer("Time Spent in ChartForm constructor");
		}

		/// <summary>
		/// Listens on the Procedure subscription context 
		/// Checks if the added proc or items  are Referral,commitment or conformation
		/// if so, it refreshes the treatment case items
		/// </summary>
		private bool TxPlanProcsSubscriptionCallback(string key, string operation, object[] items)
		{
			// Only an "add" operation is checked, and the comparison ignores case; other
			// operations fall through to return true at once.
			if (String.Compare(operation, "add", true) == 0)
			{
				// An example of the parsing: for the text <ProcedureType>12</ProcedureType>,
				// IndexOf finds the opening tag at 0 and NodeStart moves 15 characters to 15.
				// NodeEnd is 17, so Substring(15, 2) yields "12".
				string pattern = @"<proceduretype>";
				string endpattern = @"</proceduretype>";

				foreach(var item in items) {
					var NodeStart = item.ToString().IndexOf(pattern, StringComparison.OrdinalIgnoreCase);
					if(NodeStart != -1)
					{
						NodeStart = NodeStart + pattern.Length;
						// The closing tag is searched from the start of the text, so the first
						// closing tag counts. The check NodeEnd > NodeStart skips an empty value
						// and a closing tag that comes before the opening one.
						var NodeEnd		 = item.ToString().IndexOf(endpattern, StringComparison.OrdinalIgnoreCase);

						if(NodeEnd != -1 && NodeEnd > NodeStart)
						{
							string ItemType = item.ToString().Substring(NodeStart, NodeEnd - NodeStart);
							int iProcedureType = 0;

							// A value that is not numeric is skipped, and the loop moves on to the
							// next item.
							if (int.TryParse(ItemType, out iProcedureType))
							{ 
								// Only commitment, conformation and referral types trigger a
								// refresh; every other type is ignored.
								if (iProcedureType == (int)EProcedureType.Commitment || iProcedureType == (int)EProcedureType.Conformation || iProcedureType == (int)EProcedureType.Referral)
								{
									m_selectedPatient.Progress.TreatmentCases.Refresh();
									break; // we just want to try to refresh one time.
								}
							}
						}
					}
				}
			}

			// Returns true for every input, whether or not a refresh ran.
			return true;
		}
			
		void SetupChartBroker()
		{
			// Both brokers and the engine manager share the one selected patient, and the manager
			// receives null as its third argument.
			_oldBroker = new OldChartBroker(m_selectedPatient);
			_broker = new Rallato.Chart.Broker.ChartBroker(m_selectedPatient);
			_chartingEngineManager = new ChartingControlManager(_broker,_oldBroker, null);
			// broker glyph registration will happen within the chartingEngineManager. But registration of the
			// Procedure's merged image path should be done here, as it's not chart engine related.
			_chartingEngineManager.AddOdontogramGlyph("XRay", Properties.Resources.XRayGlyph);
			_chartingEngineManager.AddOdontogramGlyph("IntraOral", Properties.Resources.IntraOralGlyph);
			// Plugin buttons are placed on ToolbarsManager, so this method depends on
			// InitializeComponent having already run.
			_pluginButtonMan = new InfragisticsPlugInButtonManager(_broker, ToolbarsManager);
			// SetupDockHand must come before PluginPanelManager is built, because that manager
			// receives _dockHand and would otherwise be given null.
			SetupDockHand();			
			_pluginDockMan = new Rallato.Chart.Broker.PluginPanelManager(_dockHand, _broker);				
			//Callback to check if the modification in a Txplan subscription require a refresh of TreatmentCases
			_broker.SubscribeToNotify("Procedure", TxPlanProcsSubscriptionCallback);
		}


		// Methods ======================================================================
		private void ChartForm_Shown(object sender, EventArgs e)
		{
			// Priority: a patient already set on m_selectedPatient wins, then a nonzero /ID
			// argument, then the select-patient prompt when the "AutoLaunchSelectPatient" setting
			// is 1, which is its default.
			ZennoNo.WritePerformanceLine("Form Shown");
            // we need to maintain support for /ID={PatientId} as a valid argument since Crystal License Server uses it.
            Int32 iPatientArgument = GetPatIdFromCommandLineArgs(System.Environment.GetCommandLineArgs());

            // m_selectedPatient may be set from Tx Presenter 'double-click' patient select
			if (m_selectedPatient != null && m_selectedPatient.PatientId != 0)
			{
				SetStartupPatient(m_selectedPatient.PatientId);
			}
			else if (iPatientArgument != 0)
			{
				SetStartupPatient(iPatientArgument);
			}
			else if (RegFuncs.GetAppSettingsInt("General", "AutoLaunchSelectPatient", 1) == 1)
			{
				// add back in auto launch select patient
				DoSelectPatMenuItem();
			}
		}

				
		void Enforcer_NextInstanceStarted(Pelnero.SingleInstance.NextInstanceStartedEventArgs e)
		{
			// Starts from the last active popup of this window and, below, walks its parent chain
			// looking for a modal form.
			IntPtr hWndActive = User32.GetLastActivePopup(this.Handle);

			if(hWndActive != IntPtr.Zero)
			{
				System.Windows.Forms.Control control = System.Windows.Forms.Control.FromHandle(hWndActive);
				
				if (control != null)
				{
					bool hadModalWindows = false;

					// If any form in the chain is modal, the patient is left unchanged, so a
					// dialog in progress is not swapped under the user.
					while(control != null)
					{
						if(control is Form && ((Form)control).Modal)
						{
							hadModalWindows = true;
							break;
						}
					    
						control = control.Parent;
					}

					if (!hadModalWindows)
					{
						// The patient id comes from the arguments of the newly started instance,
						// not from this process's own command line.
						int patId = GetPatIdFromCommandLineArgs(e.args);
						if (patId != 0)
						{
							SetStartupPatient(patId);
						}
					}
				}

				// The form is brought to the front whenever a popup handle was found, even when no
				// patient change happened.
				this.BringToFront();
			}
		}

		int GetPatIdFromCommandLineArgs(string[] args)
		{
			// A result of 0 means no usable patient id was found.
			int patId = 0;
            // we need to maintain support for /ID={PatientId} as a valid argument since Crystal License Server uses it.
            int cmdLineArgsCount = args.Length;
			// The scan runs from the last argument down to the first, so the last /ID argument on
			// the line wins.
			while(cmdLineArgsCount-- > 0)
			{
				string s = args[cmdLineArgsCount].Trim();

				// Compares the first three characters against "/ID" ignoring case. So "/id42"
				// matches, while "/I" or "-ID" does not.
				if(String.Compare("/ID", 0, s, 0, 3, true) == 0)
				{
					// This might be a valid patient id number;
					try
					{
						// With a bare "/ID", the following argument holds the id, as in "/ID"
						// "1234". Otherwise the text after the prefix is used, so "/ID1234" gives
						// 1234.
						if(s.Length == 3 && cmdLineArgsCount + 1 <= args.Length)
						{
							patId = Convert.ToInt32(args[cmdLineArgsCount + 1]);
						}
						else
						{
							patId = Convert.ToInt32(s.Substring(3));
						}
					}
					catch
					{
						// Any exception during conversion leaves patId at 0.
						Console.WriteLine("Unable to parse command line");
					}

					// The scan stops at the first matching argument, even when its value could not
					// be parsed.
					break;
				}
			}

			return patId;
		}

	}
}
