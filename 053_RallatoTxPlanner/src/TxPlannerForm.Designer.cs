using System;
using Rallato.POAssist;
using Rallato.POAssist.Progress.Mouth;
using System.Diagnostics;
using System.IO;
using System.Drawing;

using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using System.ComponentModel;

using Rallato.InsuranceCarrierList;
using Rallato.POAssist.Treatment_Plan.Data_Interaction;
using PORep = Rallato.POAssist.POReporting;

using Rallato.Chart.Engine2D;
using Rallato.Common.Mouth;
using Rallato.Controls.ProgressNotes;
using Infragistics.Shared;

using System.Xml.Serialization;
using Selectable_Treatment_Plan_Progress_Control;
using Rallato.Shared.Nondb;
using Rallato.Common.Iox;
using Rallato.Common;
using Rallato.ChartingUtils;
using Rallato.Controls;
using System.Collections.Generic;
using Rallato.Shared.Server;
using Rallato.Shared.Forms;
using Rallato.Shared;
using Shared_Fee_Oper_Info_Loc;
using Rallato.Shared.Nondb.SendData;
using TxPlannerRemote.Home;
using Rallato.Controls.Tx;
using Rallato.Controls.TxPresenter;

using Rallato.Controls.Tx.TxBehaviors;
using Rallato.Forms.PatientDemographicsEditor.Business_Calls;
using static TxPlanner.TxData_Main;
using Point = System.Drawing.Point;
using Brivino.Logging;
using Rallato.Common.DataCalcs;
using RallatoTracer;
using RallatoWinForms;
using CriticalDialog;
using TxPlanner;
using TxPlanner.Backup_and_Restore.BackupCases;
using RestoreCases_Main;
using Rallato.Server.Service.Interfaces.ERegistration;
using Rallato.Server.Service.Interfaces.TeleTrackLink;
using Rallato.Shared.Workspace_Info;
using Brivino.NKTracer.Trace;
using FeatureFlipperHelper;
using Rallato.Controls.PatientSelection.Dialogs;
using Rallato.Controls.Tx.TxBehaviors.CommonSubscribers;
using System.Collections.Concurrent;
using Rallato.Shared.Client_Info;
using Rallato.CommonScheduleSearch.Data;


namespace Rallato.TxPlanner
{
    public partial class TxPlannerForm : System.Windows.Forms.Form, Rallato.SettingsEngine.ISettingEngineAware
    {
        /// <summary>
        /// Builds each tool twice under the same key. The copies added to
        /// ultraToolbarsManager1.Tools carry the shared caption, image and shortcut, and the copies
        /// on toolbars and menus are per-place instances matched to them by key. The TxPanesDisplay
        /// set disallows all-up, so one layout option always stays checked, while TxChartView has
        /// no such rule.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.OptionSet optionSet3 = new Infragistics.Win.UltraWinToolbars.OptionSet("TxPanesDisplay");
			Infragistics.Win.UltraWinToolbars.OptionSet optionSet4 = new Infragistics.Win.UltraWinToolbars.OptionSet("TxChartView");
			Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("MainMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool FileTool = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("File");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool EditMenuTool = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Edit");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool OptionsTool = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Options");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool ViewMenuTool = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("View");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool InsuranceTool = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Insurance");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool HelpTool = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Help");
			Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar2 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("TxPlannerToolbar");
			Infragistics.Win.UltraWinToolbars.ButtonTool RefreshButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("Refresh");
			Infragistics.Win.UltraWinToolbars.ButtonTool EditUpdateFeesButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("Edit_Update Treatment Plan Fees. . .");
			Infragistics.Win.UltraWinToolbars.ButtonTool ViewInsPrimaryInfoButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("View_Primary Dental Insurance Notes");
			Infragistics.Win.UltraWinToolbars.ButtonTool ViewInsSecondaryInfoButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("View_Secondary Dental Insurance Notes");
			Infragistics.Win.UltraWinToolbars.ButtonTool ViewInsBenefitsButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("View_Insurance Benefits");
			Infragistics.Win.UltraWinToolbars.ButtonTool DentalPlansButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("Dental Plans");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool PrintMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Print");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool LayoutMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("View_Layout");
			Infragistics.Win.UltraWinToolbars.ButtonTool CopyCaseToClipboardButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy Case Detail to Clipboard");
			Infragistics.Win.UltraWinToolbars.ButtonTool PresenterToolbarButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("SwitchToPresenterMenuItem");
			Infragistics.Win.UltraWinToolbars.ButtonTool OtherApptsButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("OtherAppointments");
			Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar3 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("TxPatientInfoToolbar");
			Infragistics.Win.UltraWinToolbars.ButtonTool SelectPatientToolbarButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("SelectPatient");
			Infragistics.Win.UltraWinToolbars.ButtonTool SwitchToPatAlertsButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("SwitchToPatAlertsMenuItem");
			Infragistics.Win.UltraWinToolbars.ButtonTool SwitchToPatPictButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("SwitchToPatPictMenuItem");
			Infragistics.Win.UltraWinToolbars.ButtonTool SwitchToPatReferralsButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("SwitchToPatRefsMenuItem");
			Infragistics.Win.UltraWinToolbars.ButtonTool MoreInfoButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("SwitchToMoreInformation");
			Infragistics.Win.UltraWinToolbars.LabelTool btnPatientName = new Infragistics.Win.UltraWinToolbars.LabelTool("PatientNameToolbarItem");
			Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar4 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("TxPelneroModulesToolbar");
			Infragistics.Win.UltraWinToolbars.ButtonTool SwitchToChartButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("SwitchToPelneroChartMenuItem");
			Infragistics.Win.UltraWinToolbars.ButtonTool SwitchToFamFileButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("SwitchToFamFileMenuItem");
			Infragistics.Win.UltraWinToolbars.ButtonTool SwitchToLedgerButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("SwitchToLedgerMenuItem");
			Infragistics.Win.UltraWinToolbars.ButtonTool SwitchToApptsButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("SwitchToApptsMenuItem");
			Infragistics.Win.UltraWinToolbars.ButtonTool btnSwitchOM = new Infragistics.Win.UltraWinToolbars.ButtonTool("SwitchToOfficeManagerMenuItem");
			Infragistics.Win.UltraWinToolbars.ButtonTool btnSwitchBridaTo = new Infragistics.Win.UltraWinToolbars.ButtonTool("SwitchToBridaToMenuItem");
			Infragistics.Win.UltraWinToolbars.ButtonTool SwitchTopelneRolinkButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("SwitchTopelneRolinkMenuItem");
			Infragistics.Win.UltraWinToolbars.ButtonTool btnSwitchQL = new Infragistics.Win.UltraWinToolbars.ButtonTool("SwitchToQuickLettersMenuItem");
			Infragistics.Win.UltraWinToolbars.ButtonTool btnSwitchQuickLabels = new Infragistics.Win.UltraWinToolbars.ButtonTool("SwitchToQuickLabelsMenuItem");
			Infragistics.Win.UltraWinToolbars.ButtonTool SwitchToCCButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("SwitchToCCMenuItem");
			Infragistics.Win.UltraWinToolbars.ButtonTool SwitchToSendMsgButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("SwitchToSendMsgMenuItem");
			Infragistics.Win.UltraWinToolbars.ButtonTool SwitchToQNAButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("SwitchToPatQuestMenuItem");
			Infragistics.Win.UltraWinToolbars.ButtonTool btnMedAlerts = new Infragistics.Win.UltraWinToolbars.ButtonTool("MedAlertsMenuItem");
			Infragistics.Win.UltraWinToolbars.ButtonTool SwitchToRxButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("SwitchToRxMenuItem");
			Infragistics.Win.UltraWinToolbars.ButtonTool SwitchToOJButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("SwitchToOfficeJournalMenuItem");
			Infragistics.Win.UltraWinToolbars.ButtonTool BtnSwitchDC = new Infragistics.Win.UltraWinToolbars.ButtonTool("SwitchToDocCenterMenuItem");
			Infragistics.Win.UltraWinToolbars.ButtonTool btnTreatmentManager = new Infragistics.Win.UltraWinToolbars.ButtonTool("SwitchToTreatmentMgrMenuItem");
			Infragistics.Win.UltraWinToolbars.ButtonTool btnLCManager = new Infragistics.Win.UltraWinToolbars.ButtonTool("SwitchToLCMgrMenuItem");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool switchToVALDETIAMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("VALDETIAMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool SwitchToEDexButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("SwitchToEDex");
			Infragistics.Win.UltraWinToolbars.ButtonTool KnowledgebaseToolBarItem = new Infragistics.Win.UltraWinToolbars.ButtonTool("KnowledgebaseToolBarItem");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool FileMenuTool = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("File");
			Infragistics.Win.UltraWinToolbars.ButtonTool btnFileSelectPatient4MenuTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("SelectPatient");
			Infragistics.Win.UltraWinToolbars.ButtonTool btnFileRefresh4MenuTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("Refresh");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool PrintMenuTool = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Print");
			Infragistics.Win.UltraWinToolbars.ButtonTool btnMedAlerts4MenuTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("MedAlertsMenuItem");
			Infragistics.Win.UltraWinToolbars.ButtonTool MoreInfoButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("SwitchToMoreInformation");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool mnuFileSwitchToMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("SwitchToMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool ExitButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("Exit");
			Infragistics.Win.UltraWinToolbars.ButtonTool RefreshButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("Refresh");
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ExitButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("Exit");
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool SelectPatientButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("SelectPatient");
			Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.PopupMenuTool ViewMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("View");
			Infragistics.Win.UltraWinToolbars.StateButtonTool ViewSudoTotalsTool = new Infragistics.Win.UltraWinToolbars.StateButtonTool("View_View Treatment Plan Case Totals", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool ViewSudoEstsTool = new Infragistics.Win.UltraWinToolbars.StateButtonTool("View_View Treatment Plan Case Estimated Totals", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool ShowAppInfoTool = new Infragistics.Win.UltraWinToolbars.StateButtonTool("View_Show Treatment Plan Insurance Help Text", "");
			Infragistics.Win.UltraWinToolbars.ButtonTool ViewCasePFlavorTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("View_Procedure Information");
			Infragistics.Win.UltraWinToolbars.StateButtonTool PatientFriendlyDescrip = new Infragistics.Win.UltraWinToolbars.StateButtonTool("View_Procedure Information_Use Patient-Friendly Descriptions", "");
			Infragistics.Win.UltraWinToolbars.ButtonTool SelectFeeScheduleTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("View_Procedure Information_Select Other Fee. . .");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool ViewLayoutMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("View_Layout");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool ToolbarsMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("View_Toolbars");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool HelpMenuTool = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Help");
			Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ViewHelpTopicsTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("KnowledgebaseMenuItem");
			Infragistics.Win.UltraWinToolbars.ButtonTool ViewHelpIndexTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("Contents");
			Infragistics.Win.UltraWinToolbars.ButtonTool ChatWithSupportTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("ChatWithSupportMenuItem");
			Infragistics.Win.UltraWinToolbars.ButtonTool RemoteAssistTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("RemoteAssistMenuItem");
			Infragistics.Win.UltraWinToolbars.ButtonTool EnhancementTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("EnhancementRequestMenuItem");
			Infragistics.Win.UltraWinToolbars.ButtonTool ViewAboutTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpAboutMenuItem");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool PreAuthMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Dental Pre-Treatment Estimate");
			Infragistics.Win.UltraWinToolbars.ButtonTool EstNeededTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("Needed");
			Infragistics.Win.UltraWinToolbars.ButtonTool ClearPAEstTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("Clear");
			Infragistics.Win.UltraWinToolbars.ButtonTool EditMenuTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Edit_Update Treatment Plan Fees. . .");
			Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.PopupMenuTool EditMenuTool3 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Edit");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool PreAuthEstMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Dental Pre-Treatment Estimate");
			Infragistics.Win.UltraWinToolbars.ButtonTool CopyToolbarsTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy Case Detail to Clipboard");
			Infragistics.Win.UltraWinToolbars.ButtonTool EditUpdateFeesButton2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Edit_Update Treatment Plan Fees. . .");
			Infragistics.Win.UltraWinToolbars.ButtonTool ViewProceNoteTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("Procedure Progress Notes");
			Infragistics.Win.UltraWinToolbars.ButtonTool ViewInsFamilyBenefitsButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("Family Dental Insurance Benefits");
			Infragistics.Win.UltraWinToolbars.ButtonTool ViewInsBenefitsButton2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("View_Insurance Benefits");
			Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool HelpIndexTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("Contents");
			Infragistics.Win.UltraWinToolbars.StateButtonTool UseDentalPlansButton = new Infragistics.Win.UltraWinToolbars.StateButtonTool("View_Use Dental Plan Maximums", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool ViewSudoTotalsTool2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("View_View Treatment Plan Case Totals", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool ViewSudoEstsTool2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("View_View Treatment Plan Case Estimated Totals", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool TxPlannerToolbarTool = new Infragistics.Win.UltraWinToolbars.StateButtonTool("View_Toolbars_Treatment Planner", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool PatientInfoToolbarTool = new Infragistics.Win.UltraWinToolbars.StateButtonTool("View_Toolbars_Patient Information", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool PelneroModsToolbarTool = new Infragistics.Win.UltraWinToolbars.StateButtonTool("View_Toolbars_Pelnero Modules", "");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool ToolbarMenuTool = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("View_Toolbars");
			Infragistics.Win.UltraWinToolbars.StateButtonTool btnToolsTreatPlanner = new Infragistics.Win.UltraWinToolbars.StateButtonTool("View_Toolbars_Treatment Planner", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool btnToolsPatInfo = new Infragistics.Win.UltraWinToolbars.StateButtonTool("View_Toolbars_Patient Information", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool btnToolsDentMods = new Infragistics.Win.UltraWinToolbars.StateButtonTool("View_Toolbars_Pelnero Modules", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool ViewDateEnteredTool = new Infragistics.Win.UltraWinToolbars.StateButtonTool("View_Procedure Information_Date Entered", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool ViewProcDateTool = new Infragistics.Win.UltraWinToolbars.StateButtonTool("View_Procedure Information_Procedure Date", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool ViewProcCodeTool = new Infragistics.Win.UltraWinToolbars.StateButtonTool("View_Procedure Information_Procedure Code", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool ViewProcToothTool = new Infragistics.Win.UltraWinToolbars.StateButtonTool("View_Procedure Information_Tooth", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool ViewProcSurfTool = new Infragistics.Win.UltraWinToolbars.StateButtonTool("View_Procedure Information_Surface", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool UseDescriptionsButton = new Infragistics.Win.UltraWinToolbars.StateButtonTool("View_Procedure Information_Use Patient-Friendly Descriptions", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool ViewProceNoteTool2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("View_Procedure Information_Procedure Notes", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool ShowAppInfoTool2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("View_Procedure Information_Show Appointment Info", "");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool mnuViewSelectFeeScheduleMenuItem = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("View_Procedure Information_Select Other Fee");
			Infragistics.Win.UltraWinToolbars.StateButtonTool ViewPPortionTool = new Infragistics.Win.UltraWinToolbars.StateButtonTool("View_Procedure Information_Patient Portion", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool ViewPreAuthTool = new Infragistics.Win.UltraWinToolbars.StateButtonTool("View_Procedure Information_Pre-Est", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool ViewPrimaryEstimateTool = new Infragistics.Win.UltraWinToolbars.StateButtonTool("View_Procedure Information_Primary Dental Insurance Estimate", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool ViewSecondaryEstimateTool = new Infragistics.Win.UltraWinToolbars.StateButtonTool("View_Procedure Information_Secondary Dental Insurance Estimate", "");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool LayoutMenu2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("View_Layout");
			Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool mnuCaseDetailMenuItem = new Infragistics.Win.UltraWinToolbars.StateButtonTool("View_Layout_View Case Detail Only", "TxPanesDisplay");
			Infragistics.Win.UltraWinToolbars.StateButtonTool mnuCaseDetailWithProgressMenuItem = new Infragistics.Win.UltraWinToolbars.StateButtonTool("View_Layout_View Case Detail with Progress Notes", "TxPanesDisplay");
			Infragistics.Win.UltraWinToolbars.StateButtonTool mnuCaseDetailWithChartMenuItem = new Infragistics.Win.UltraWinToolbars.StateButtonTool("View_Layout_View Case Detail with Patient Chart", "TxPanesDisplay");
			Infragistics.Win.UltraWinToolbars.StateButtonTool mnuChartOnlyMenuItem = new Infragistics.Win.UltraWinToolbars.StateButtonTool("View_Layout_View Patient Chart Only", "TxPanesDisplay");
			Infragistics.Win.UltraWinToolbars.StateButtonTool mnuProgNotesOnlyMenuItem = new Infragistics.Win.UltraWinToolbars.StateButtonTool("View_Layout_View Progress Notes Only", "TxPanesDisplay");
			Infragistics.Win.UltraWinToolbars.StateButtonTool ViewLayoutCaseOnlyTool = new Infragistics.Win.UltraWinToolbars.StateButtonTool("View_Layout_View Case Detail Only", "TxPanesDisplay");
			Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool ViewLayoutProgTool = new Infragistics.Win.UltraWinToolbars.StateButtonTool("View_Layout_View Case Detail with Progress Notes", "TxPanesDisplay");
			Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool ProgOnlyLayoutTool = new Infragistics.Win.UltraWinToolbars.StateButtonTool("View_Layout_View Progress Notes Only", "TxPanesDisplay");
			Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool ViewProcFeeTool = new Infragistics.Win.UltraWinToolbars.StateButtonTool("View_Procedure Information_Fee", "");
			Infragistics.Win.UltraWinToolbars.ButtonTool ViewInsPrimaryInfoButton2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("View_Primary Dental Insurance Notes");
			Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ViewInsSecondaryInfoButton2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("View_Secondary Dental Insurance Notes");
			Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.PopupMenuTool TxPlannerPrintMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Print");
			Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool mnuPrintCurrentCaseMenuItem = new Infragistics.Win.UltraWinToolbars.ButtonTool("CurrentCase");
			Infragistics.Win.UltraWinToolbars.ButtonTool mnuPrintPatientCasesMenuItem = new Infragistics.Win.UltraWinToolbars.ButtonTool("Patient Case");
			Infragistics.Win.UltraWinToolbars.ButtonTool mnuPrintPracticeCasesMenuItem = new Infragistics.Win.UltraWinToolbars.ButtonTool("Practice Case");
			Infragistics.Win.UltraWinToolbars.ButtonTool PrintCurrentCaseButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("CurrentCase");
			Infragistics.Win.UltraWinToolbars.ButtonTool PrintPatientCasesButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("Patient Case");
			Infragistics.Win.UltraWinToolbars.ButtonTool PrintPracticeCasesButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("Practice Case");
			Infragistics.Win.UltraWinToolbars.ButtonTool btnFileHealthHistory = new Infragistics.Win.UltraWinToolbars.ButtonTool("MedAlertsMenuItem");
			Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool btnSwitchPAlerts = new Infragistics.Win.UltraWinToolbars.ButtonTool("SwitchToPatAlertsMenuItem");
			Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool btnSwitchPictArea = new Infragistics.Win.UltraWinToolbars.ButtonTool("SwitchToPatPictMenuItem");
			Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance34 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool btnSwitchPReferrals = new Infragistics.Win.UltraWinToolbars.ButtonTool("SwitchToPatRefsMenuItem");
			Infragistics.Win.Appearance appearance35 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance36 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool btnMoreInfo = new Infragistics.Win.UltraWinToolbars.ButtonTool("SwitchToMoreInformation");
			Infragistics.Win.Appearance appearance37 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance38 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool btnSwitchFamFile = new Infragistics.Win.UltraWinToolbars.ButtonTool("SwitchToFamFileMenuItem");
			Infragistics.Win.Appearance appearance39 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance40 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool btnSwitchLedger = new Infragistics.Win.UltraWinToolbars.ButtonTool("SwitchToLedgerMenuItem");
			Infragistics.Win.Appearance appearance41 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance42 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool btnSwitchApts = new Infragistics.Win.UltraWinToolbars.ButtonTool("SwitchToApptsMenuItem");
			Infragistics.Win.Appearance appearance43 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance44 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool btnSwitchOMgr = new Infragistics.Win.UltraWinToolbars.ButtonTool("SwitchToOfficeManagerMenuItem");
			Infragistics.Win.Appearance appearance45 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance46 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool btnSwitchBridaTo1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SwitchToBridaToMenuItem");
			Infragistics.Win.Appearance appearance47 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance48 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool btnSwitchDXLink = new Infragistics.Win.UltraWinToolbars.ButtonTool("SwitchTopelneRolinkMenuItem");
			Infragistics.Win.Appearance appearance49 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance50 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool btnSwitchQuickLetters = new Infragistics.Win.UltraWinToolbars.ButtonTool("SwitchToQuickLettersMenuItem");
			Infragistics.Win.Appearance appearance51 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance52 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool btnSwitchQckLbls = new Infragistics.Win.UltraWinToolbars.ButtonTool("SwitchToQuickLabelsMenuItem");
			Infragistics.Win.Appearance appearance53 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance54 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool btnSwitchCC = new Infragistics.Win.UltraWinToolbars.ButtonTool("SwitchToCCMenuItem");
			Infragistics.Win.Appearance appearance55 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance56 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool btnSwitchSendMsg = new Infragistics.Win.UltraWinToolbars.ButtonTool("SwitchToSendMsgMenuItem");
			Infragistics.Win.Appearance appearance57 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance58 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool btnSwitchQNA = new Infragistics.Win.UltraWinToolbars.ButtonTool("SwitchToPatQuestMenuItem");
			Infragistics.Win.Appearance appearance59 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance60 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool btnSwitchRx = new Infragistics.Win.UltraWinToolbars.ButtonTool("SwitchToRxMenuItem");
			Infragistics.Win.Appearance appearance61 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance62 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool btnSwitchOJ = new Infragistics.Win.UltraWinToolbars.ButtonTool("SwitchToOfficeJournalMenuItem");
			Infragistics.Win.Appearance appearance63 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance64 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool btnSwitchDocCenter = new Infragistics.Win.UltraWinToolbars.ButtonTool("SwitchToDocCenterMenuItem");
			Infragistics.Win.Appearance appearance65 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance66 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool btnTreatmentMgr = new Infragistics.Win.UltraWinToolbars.ButtonTool("SwitchToTreatmentMgrMenuItem");
			Infragistics.Win.Appearance appearance67 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance68 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool btnLabCaseMgr = new Infragistics.Win.UltraWinToolbars.ButtonTool("SwitchToLCMgrMenuItem");
			Infragistics.Win.Appearance appearance69 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance70 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ViewArangeColsTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("View_Procedure Information_Arrange Columns. . .");
			Infragistics.Win.UltraWinToolbars.StateButtonTool ViewProcOtherFeeTool = new Infragistics.Win.UltraWinToolbars.StateButtonTool("View_Procedure Information_Other Fee", "");
			Infragistics.Win.UltraWinToolbars.LabelTool PatientNameTool = new Infragistics.Win.UltraWinToolbars.LabelTool("PatientNameToolbarItem");
			Infragistics.Win.Appearance appearance71 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance72 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance73 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool ViewProcDescripTool = new Infragistics.Win.UltraWinToolbars.StateButtonTool("View_Procedure Information_Description", "");
			Infragistics.Win.UltraWinToolbars.ButtonTool btnSwitchChart = new Infragistics.Win.UltraWinToolbars.ButtonTool("SwitchToPelneroChartMenuItem");
			Infragistics.Win.Appearance appearance74 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance75 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ViewAboutTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpAboutMenuItem");
			Infragistics.Win.UltraWinToolbars.ButtonTool ViewArangeAllColsTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("View_Procedure Information_Select All Columns");
			Infragistics.Win.UltraWinToolbars.ButtonTool SelectFeeScheduleTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("View_Procedure Information_Select Other Fee. . .");
			Infragistics.Win.UltraWinToolbars.ButtonTool EstNeededTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Needed");
			Infragistics.Win.UltraWinToolbars.ButtonTool ClearPAEstTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Clear");
			Infragistics.Win.UltraWinToolbars.ButtonTool btnSwitchToPresenter = new Infragistics.Win.UltraWinToolbars.ButtonTool("SwitchToPresenterMenuItem");
			Infragistics.Win.Appearance appearance76 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance77 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool OtherApptsButton2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("OtherAppointments");
			Infragistics.Win.Appearance appearance78 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance79 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.PopupMenuTool SwitchToMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("SwitchToMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool btnSwitchChart2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SwitchToPelneroChartMenuItem");
			Infragistics.Win.UltraWinToolbars.ButtonTool btnSwitchFamFile2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SwitchToFamFileMenuItem");
			Infragistics.Win.UltraWinToolbars.ButtonTool btnSwitchLedger2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SwitchToLedgerMenuItem");
			Infragistics.Win.UltraWinToolbars.ButtonTool btnSwitchApts2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SwitchToApptsMenuItem");
			Infragistics.Win.UltraWinToolbars.ButtonTool btnSwitchOMgr2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SwitchToOfficeManagerMenuItem");
			Infragistics.Win.UltraWinToolbars.ButtonTool SwitchToEDex2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SwitchToEDex");
			Infragistics.Win.UltraWinToolbars.ButtonTool btnSwitchBridaTo2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SwitchToBridaToMenuItem");
			Infragistics.Win.UltraWinToolbars.ButtonTool btnSwitchDXLink2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SwitchTopelneRolinkMenuItem");
			Infragistics.Win.UltraWinToolbars.ButtonTool btnSwitchQuickLetters2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SwitchToQuickLettersMenuItem");
			Infragistics.Win.UltraWinToolbars.ButtonTool btnSwitchQckLbls2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SwitchToQuickLabelsMenuItem");
			Infragistics.Win.UltraWinToolbars.ButtonTool btnSwitchCC2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SwitchToCCMenuItem");
			Infragistics.Win.UltraWinToolbars.ButtonTool btnSwitchSendMsg2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SwitchToSendMsgMenuItem");
			Infragistics.Win.UltraWinToolbars.ButtonTool btnSwitchQNA2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SwitchToPatQuestMenuItem");
			Infragistics.Win.UltraWinToolbars.ButtonTool btnMedAlerts2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MedAlertsMenuItem");
			Infragistics.Win.UltraWinToolbars.ButtonTool btnSwitchRx2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SwitchToRxMenuItem");
			Infragistics.Win.UltraWinToolbars.ButtonTool btnSwitchOJ2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SwitchToOfficeJournalMenuItem");
			Infragistics.Win.UltraWinToolbars.ButtonTool btnSwitchDocCenter2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SwitchToDocCenterMenuItem");
			Infragistics.Win.UltraWinToolbars.ButtonTool btnSwitchPAlerts2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SwitchToPatAlertsMenuItem");
			Infragistics.Win.UltraWinToolbars.ButtonTool btnSwitchPictArea2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SwitchToPatPictMenuItem");
			Infragistics.Win.UltraWinToolbars.ButtonTool btnSwitchPReferrals2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SwitchToPatRefsMenuItem");
			Infragistics.Win.UltraWinToolbars.ButtonTool btnTreatmentMgr2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SwitchToTreatmentMgrMenuItem");
			Infragistics.Win.UltraWinToolbars.ButtonTool btnLabCaseMgr2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SwitchToLCMgrMenuItem");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool switchToVALDETIAMenu2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("VALDETIAMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool ViewCasePFlavorTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("View_Procedure Information");
			Infragistics.Win.UltraWinToolbars.ButtonTool CopyCaseToClipboardButton2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy Case Detail to Clipboard");
			Infragistics.Win.Appearance appearance80 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool ViewLayoutChartOnlyTool = new Infragistics.Win.UltraWinToolbars.StateButtonTool("View_Layout_View Patient Chart Only", "TxPanesDisplay");
			Infragistics.Win.Appearance appearance81 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance82 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool ViewLayoutCasePlusTool = new Infragistics.Win.UltraWinToolbars.StateButtonTool("View_Layout_View Case Detail with Patient Chart", "TxPanesDisplay");
			Infragistics.Win.Appearance appearance83 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance84 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool ViewLayoutChartViewTool = new Infragistics.Win.UltraWinToolbars.StateButtonTool("View_Layout_Patient Chart _Charting View", "TxChartView");
			Infragistics.Win.Appearance appearance85 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance86 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool ViewLayoutArchViewTool = new Infragistics.Win.UltraWinToolbars.StateButtonTool("View_Layout_Patient Chart _Arch View", "TxChartView");
			Infragistics.Win.Appearance appearance87 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance88 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool ViewLayoutModelViewTool = new Infragistics.Win.UltraWinToolbars.StateButtonTool("View_Layout_Patient Chart _Model View", "TxChartView");
			Infragistics.Win.Appearance appearance89 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance90 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.PopupMenuTool OptionsMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Options");
			Infragistics.Win.UltraWinToolbars.ButtonTool btnSwitchToPresenter2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SwitchToPresenterMenuItem");
			Infragistics.Win.UltraWinToolbars.ButtonTool OtherApptsButton3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("OtherAppointments");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool InsuranceTool2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Insurance");
			Infragistics.Win.UltraWinToolbars.ButtonTool ViewInsPrimaryInfoButton3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("View_Primary Dental Insurance Notes");
			Infragistics.Win.UltraWinToolbars.ButtonTool ViewInsSecondaryInfoButton3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("View_Secondary Dental Insurance Notes");
			Infragistics.Win.UltraWinToolbars.ButtonTool ViewInsBenefitsButton3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("View_Insurance Benefits");
			Infragistics.Win.UltraWinToolbars.StateButtonTool UseDentalPlansButton2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("View_Use Dental Plan Maximums", "");
			Infragistics.Win.UltraWinToolbars.ButtonTool ViewHelpTopicsTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("KnowledgebaseMenuItem");
			Infragistics.Win.UltraWinToolbars.ButtonTool ViewHelpTopicsTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("OnDemandTrainingMenuItem");
			Infragistics.Win.UltraWinToolbars.ButtonTool EnhancementTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EnhancementRequestMenuItem");
			Infragistics.Win.UltraWinToolbars.ButtonTool ChatWithSupportTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ChatWithSupportMenuItem");
			Infragistics.Win.UltraWinToolbars.ButtonTool RemoteAssistTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RemoteAssistMenuItem");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool VALDETIAMenu2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("VALDETIAMenu");
			Infragistics.Win.Appearance appearance91 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance92 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool VALDETIALabCaseRxMenuTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("New VALDETIA Lab Case Prescription");
			Infragistics.Win.UltraWinToolbars.ButtonTool VALDETIALabCaseMenuTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("View VALDETIA Lab Case List");
			Infragistics.Win.UltraWinToolbars.ButtonTool VALDETIALabCaseRxMenuTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("New VALDETIA Lab Case Prescription");
			Infragistics.Win.UltraWinToolbars.ButtonTool VALDETIALabCaseMenuTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("View VALDETIA Lab Case List");
			Infragistics.Win.UltraWinToolbars.ButtonTool SwitchToEDex = new Infragistics.Win.UltraWinToolbars.ButtonTool("SwitchToEDex");
			Infragistics.Win.Appearance appearance93 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool ShowAppInfoTool3 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("View_Show Treatment Plan Insurance Help Text", "");
			Infragistics.Win.UltraWinToolbars.ButtonTool DentalPlansButton2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Dental Plans");
			Infragistics.Win.Appearance appearance94 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance95 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool HelpTopicsTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("KnowledgebaseToolBarItem");
			Infragistics.Win.Appearance appearance96 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance97 = new Infragistics.Win.Appearance();
			System.ComponentModel.ComponentResourceManager resources = new ComponentResourceManager(typeof(TxPlannerForm));
			this.TxPlannerForm_Fill_Panel = new System.Windows.Forms.Panel();
			this.panelBC = new System.Windows.Forms.Panel();
			this.panelC = new System.Windows.Forms.Panel();
			this._rallato2DTeethControl1 = new Rallato.Chart.Engine2D.Rallato2DTeethControl();
			this.progressNotes1 = new Rallato.Controls.ProgressNotes.ProgressNotes();
			this.label2 = new System.Windows.Forms.Label();
			this.splitter2 = new System.Windows.Forms.Splitter();
			this.panelB = new System.Windows.Forms.Panel();
			this.webBrowser1 = new Rallato.Controls.TxPresenter.PanelBControl();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.txExplorerBar1 = new Rallato.Controls.Tx.TxExplorerBar();
			this._TxPlannerForm_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.ultraToolbarsManager1 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
			this._TxPlannerForm_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._TxPlannerForm_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._TxPlannerForm_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.TxPlannerForm_Fill_Panel.SuspendLayout();
			this.panelBC.SuspendLayout();
			this.panelC.SuspendLayout();
			this.panelB.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).BeginInit();
			this.SuspendLayout();
			// 
			// TxPlannerForm_Fill_Panel
			// 
			this.TxPlannerForm_Fill_Panel.Controls.Add(this.panelBC);
			this.TxPlannerForm_Fill_Panel.Controls.Add(this.splitter1);
			this.TxPlannerForm_Fill_Panel.Controls.Add(this.txExplorerBar1);
			this.TxPlannerForm_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
			this.TxPlannerForm_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TxPlannerForm_Fill_Panel.Location = new System.Drawing.Point(0, 106);
			this.TxPlannerForm_Fill_Panel.Name = "TxPlannerForm_Fill_Panel";
			this.TxPlannerForm_Fill_Panel.Size = new System.Drawing.Size(1189, 634);
			this.TxPlannerForm_Fill_Panel.TabIndex = 0;
			// 
			// panelBC
			// 
			this.panelBC.BackColor = System.Drawing.SystemColors.ControlDark;
			this.panelBC.Controls.Add(this.panelC);
			this.panelBC.Controls.Add(this.splitter2);
			this.panelBC.Controls.Add(this.panelB);
			this.panelBC.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelBC.Location = new System.Drawing.Point(447, 0);
			this.panelBC.Name = "panelBC";
			this.panelBC.Size = new System.Drawing.Size(742, 634);
			this.panelBC.TabIndex = 2;
			// 
			// panelC
			// 
			this.panelC.BackColor = System.Drawing.SystemColors.ControlDark;
			this.panelC.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panelC.Controls.Add(this._rallato2DTeethControl1);
			this.panelC.Controls.Add(this.progressNotes1);
			this.panelC.Controls.Add(this.label2);
			this.panelC.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelC.Location = new System.Drawing.Point(0, 291);
			this.panelC.Name = "panelC";
			this.panelC.Size = new System.Drawing.Size(742, 343);
			this.panelC.TabIndex = 2;
			// 
			// _rallato2DTeethControl1
			// 
			this._rallato2DTeethControl1.BackColor = System.Drawing.SystemColors.Control;
			this._rallato2DTeethControl1.ChartView = Rallato.POAssist.Progress.EChartViewFlavor.FullMouth;
			this._rallato2DTeethControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this._rallato2DTeethControl1.EngineMode = Rallato.Shared.EEngineFlavor.eRallatoWindowsEngine;
			this._rallato2DTeethControl1.Location = new System.Drawing.Point(0, 0);
			this._rallato2DTeethControl1.Mouth = null;
			this._rallato2DTeethControl1.Name = "_rallato2DTeethControl1";
			this._rallato2DTeethControl1.RightClickEnabled = true;
			this._rallato2DTeethControl1.SelectedToothPositions = new Rallato.Common.Mouth.EToothPosition[0];
			this._rallato2DTeethControl1.SelectionEnabled = false;
			this._rallato2DTeethControl1.SelectionType = Rallato.Chart.Engine2D.ToothControlSelectionType.Single;
			this._rallato2DTeethControl1.Size = new System.Drawing.Size(738, 339);
			this._rallato2DTeethControl1.TabIndex = 2;
			// 
			// progressNotes1
			// 
			this.progressNotes1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.progressNotes1.Flavor = Rallato.Controls.ProgressNotes.ProgressNotes.EProgressFlavor.FormFlavor;
			this.progressNotes1.Location = new System.Drawing.Point(0, 0);
			this.progressNotes1.Name = "progressNotes1";
			this.progressNotes1.SelectedPatient = null;
			this.progressNotes1.ShowReferrals = false;
			this.progressNotes1.Size = new System.Drawing.Size(738, 339);
			this.progressNotes1.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(216, 40);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(100, 23);
			this.label2.TabIndex = 0;
			this.label2.Text = "Panel C";
			// 
			// splitter2
			// 
			this.splitter2.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter2.Location = new System.Drawing.Point(0, 288);
			this.splitter2.Name = "splitter2";
			this.splitter2.Size = new System.Drawing.Size(742, 3);
			this.splitter2.TabIndex = 1;
			this.splitter2.TabStop = false;
			// 
			// panelB
			// 
			this.panelB.BackColor = System.Drawing.SystemColors.ControlDark;
			this.panelB.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panelB.Controls.Add(this.webBrowser1);
			this.panelB.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelB.Location = new System.Drawing.Point(0, 0);
			this.panelB.Name = "panelB";
			this.panelB.Size = new System.Drawing.Size(742, 288);
			this.panelB.TabIndex = 0;
			// 
			// webBrowser1
			// 
			this.webBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.webBrowser1.IsWebBrowserContextMenuEnabled = false;
			this.webBrowser1.Location = new System.Drawing.Point(0, 0);
			this.webBrowser1.Name = "webBrowser1";
			this.webBrowser1.OtherFeeScheduleName = "FEE 0";
			this.webBrowser1.Size = new System.Drawing.Size(738, 284);
			this.webBrowser1.TabIndex = 0;
			// 
			// splitter1
			// 
			this.splitter1.Location = new System.Drawing.Point(444, 0);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(3, 634);
			this.splitter1.TabIndex = 1;
			this.splitter1.TabStop = false;
			// 
			// txExplorerBar1
			// 
			this.txExplorerBar1.Dock = System.Windows.Forms.DockStyle.Left;
			this.txExplorerBar1.Location = new System.Drawing.Point(0, 0);
			this.txExplorerBar1.Name = "txExplorerBar1";
			this.txExplorerBar1.Size = new System.Drawing.Size(444, 634);
			this.txExplorerBar1.TabIndex = 0;
			// 
			// _TxPlannerForm_Toolbars_Dock_Area_Left
			// 
			this._TxPlannerForm_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._TxPlannerForm_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.ButtonFace;
			this._TxPlannerForm_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
			this._TxPlannerForm_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			this._TxPlannerForm_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 106);
			this._TxPlannerForm_Toolbars_Dock_Area_Left.Name = "_TxPlannerForm_Toolbars_Dock_Area_Left";
			this._TxPlannerForm_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 634);
			this._TxPlannerForm_Toolbars_Dock_Area_Left.ToolbarsManager = this.ultraToolbarsManager1;
			// 
			// ultraToolbarsManager1
			// 
			appearance1.BackColor = System.Drawing.SystemColors.ButtonFace;
			appearance1.BackColor2 = System.Drawing.SystemColors.ControlLight;
			appearance1.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			this.ultraToolbarsManager1.Appearance = appearance1;
			this.ultraToolbarsManager1.DesignerFlags = 1;
			this.ultraToolbarsManager1.DockWithinContainer = this;
			this.ultraToolbarsManager1.DockWithinContainerBaseType = typeof(System.Windows.Forms.Form);
			this.ultraToolbarsManager1.ImageSizeSmall = new System.Drawing.Size(22, 22);
			appearance2.BackColor = System.Drawing.SystemColors.Menu;
			appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.None;
			this.ultraToolbarsManager1.MenuSettings.Appearance = appearance2;
			optionSet3.AllowAllUp = false;
			this.ultraToolbarsManager1.OptionSets.Add(optionSet3);
			this.ultraToolbarsManager1.OptionSets.Add(optionSet4);
			this.ultraToolbarsManager1.ShowFullMenusDelay = 500;
			ultraToolbar1.DockedColumn = 0;
			ultraToolbar1.DockedRow = 0;
			ultraToolbar1.IsMainMenuBar = true;
			ultraToolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            FileTool,
            EditMenuTool,
            OptionsTool,
            ViewMenuTool,
            InsuranceTool,
            HelpTool});
			ultraToolbar1.Text = "Main Menu";
			ultraToolbar2.DockedColumn = 0;
			ultraToolbar2.DockedRow = 2;
			ultraToolbar2.FloatingSize = new System.Drawing.Size(150, 24);
			RefreshButton.InstanceProps.IsFirstInGroup = true;
			DentalPlansButton.Tag = "550";
			LayoutMenu.InstanceProps.IsFirstInGroup = true;
			ultraToolbar2.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            RefreshButton,
            EditUpdateFeesButton,
            ViewInsPrimaryInfoButton,
            ViewInsSecondaryInfoButton,
            ViewInsBenefitsButton,
            DentalPlansButton,
            PrintMenu,
            LayoutMenu,
            CopyCaseToClipboardButton,
            PresenterToolbarButton,
            OtherApptsButton});
			ultraToolbar2.Text = "Treatment Planner Module";
			ultraToolbar3.DockedColumn = 1;
			ultraToolbar3.DockedRow = 1;
			ultraToolbar3.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            SelectPatientToolbarButton,
            SwitchToPatAlertsButton,
            SwitchToPatPictButton,
            SwitchToPatReferralsButton,
            MoreInfoButton,
            btnPatientName});
			ultraToolbar3.Text = "Patient Information";
			ultraToolbar4.DockedColumn = 0;
			ultraToolbar4.DockedRow = 1;
			ultraToolbar4.FloatingSize = new System.Drawing.Size(100, 110);
			switchToVALDETIAMenu.Tag = "162";
			SwitchToEDexButton.Tag = "153";
			KnowledgebaseToolBarItem.Tag = "226";
			ultraToolbar4.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            SwitchToChartButton,
            SwitchToFamFileButton,
            SwitchToLedgerButton,
            SwitchToApptsButton,
            btnSwitchOM,
            btnSwitchBridaTo,
            SwitchTopelneRolinkButton,
            btnSwitchQL,
            btnSwitchQuickLabels,
            SwitchToCCButton,
            SwitchToSendMsgButton,
            SwitchToQNAButton,
            btnMedAlerts,
            SwitchToRxButton,
            SwitchToOJButton,
            BtnSwitchDC,
            btnTreatmentManager,
            btnLCManager,
            switchToVALDETIAMenu,
            SwitchToEDexButton,
            KnowledgebaseToolBarItem});
			ultraToolbar4.Text = "Pelnero Modules";
			this.ultraToolbarsManager1.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar1,
            ultraToolbar2,
            ultraToolbar3,
            ultraToolbar4});
			FileMenuTool.SharedProps.Caption = "&File";
			FileMenuTool.SharedProps.Category = "Menus";
			FileMenuTool.SharedProps.CustomizerCaption = "File Menu";
			PrintMenuTool.InstanceProps.IsFirstInGroup = true;
			btnMedAlerts4MenuTool.InstanceProps.IsFirstInGroup = true;
			ExitButtonTool.InstanceProps.IsFirstInGroup = true;
			FileMenuTool.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            btnFileSelectPatient4MenuTool,
            btnFileRefresh4MenuTool,
            PrintMenuTool,
            btnMedAlerts4MenuTool,
            MoreInfoButtonTool,
            mnuFileSwitchToMenu,
            ExitButtonTool});
			appearance3.Image = resources.GetObject("appearance1.Image");
			RefreshButtonTool.SharedProps.AppearancesLarge.Appearance = appearance3;
			appearance4.Image = resources.GetObject("appearance2.Image");
			RefreshButtonTool.SharedProps.AppearancesSmall.Appearance = appearance4;
			RefreshButtonTool.SharedProps.Caption = "&Refresh";
			RefreshButtonTool.SharedProps.Category = "File";
			RefreshButtonTool.SharedProps.CustomizerCaption = "Refresh";
			RefreshButtonTool.SharedProps.Shortcut = System.Windows.Forms.Shortcut.F5;
			appearance5.Image = resources.GetObject("appearance3.Image");
			ExitButton.SharedProps.AppearancesLarge.Appearance = appearance5;
			appearance6.Image = resources.GetObject("appearance4.Image");
			ExitButton.SharedProps.AppearancesSmall.Appearance = appearance6;
			ExitButton.SharedProps.Caption = "E&xit";
			ExitButton.SharedProps.Category = "File";
			ExitButton.SharedProps.CustomizerCaption = "Exit";
			ExitButton.SharedProps.Shortcut = System.Windows.Forms.Shortcut.AltF4;
			appearance7.Image = resources.GetObject("appearance5.Image");
			SelectPatientButton.SharedProps.AppearancesLarge.Appearance = appearance7;
			appearance8.Image = resources.GetObject("appearance6.Image");
			SelectPatientButton.SharedProps.AppearancesSmall.Appearance = appearance8;
			SelectPatientButton.SharedProps.Caption = "&Select Patient...";
			SelectPatientButton.SharedProps.Category = "File";
			SelectPatientButton.SharedProps.CustomizerCaption = "Select Patient";
			SelectPatientButton.SharedProps.Shortcut = System.Windows.Forms.Shortcut.F2;
			ViewMenu.SharedProps.Caption = "&View";
			ViewMenu.SharedProps.Category = "Menus";
			ViewMenu.SharedProps.CustomizerCaption = "View Menu";
			ViewSudoTotalsTool.Checked = true;
			ViewSudoTotalsTool.InstanceProps.IsFirstInGroup = true;
			ViewSudoTotalsTool.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			ViewSudoEstsTool.Checked = true;
			ViewSudoEstsTool.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			ShowAppInfoTool.InstanceProps.IsFirstInGroup = true;
			ShowAppInfoTool.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			ViewCasePFlavorTool.InstanceProps.IsFirstInGroup = true;
			PatientFriendlyDescrip.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			ToolbarsMenu.InstanceProps.IsFirstInGroup = true;
			ViewMenu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            ViewSudoTotalsTool,
            ViewSudoEstsTool,
            ShowAppInfoTool,
            ViewCasePFlavorTool,
            PatientFriendlyDescrip,
            SelectFeeScheduleTool,
            ViewLayoutMenu,
            ToolbarsMenu});
			appearance9.Image = resources.GetObject("appearance7.Image");
			HelpMenuTool.SharedProps.AppearancesLarge.Appearance = appearance9;
			appearance10.Image = resources.GetObject("appearance8.Image");
			HelpMenuTool.SharedProps.AppearancesSmall.Appearance = appearance10;
			HelpMenuTool.SharedProps.Caption = "&Help";
			HelpMenuTool.SharedProps.Category = "Menus";
			HelpMenuTool.SharedProps.CustomizerCaption = "Help Menu";
			ChatWithSupportTool.InstanceProps.IsFirstInGroup = true;
			EnhancementTool.InstanceProps.IsFirstInGroup = true;
			ViewAboutTool.InstanceProps.IsFirstInGroup = true;
			HelpMenuTool.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            ViewHelpTopicsTool,
            ViewHelpIndexTool,
            ChatWithSupportTool,
            RemoteAssistTool,
            EnhancementTool,
            ViewAboutTool});
			PreAuthMenu.SharedProps.Caption = "Dental &Preauthorization Estimate";
			PreAuthMenu.SharedProps.Category = "Menus";
			PreAuthMenu.SharedProps.CustomizerCaption = "Preauthorization Estimate Menu";
			PreAuthMenu.SharedProps.Enabled = false;
			PreAuthMenu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            EstNeededTool,
            ClearPAEstTool});
			appearance11.Image = resources.GetObject("appearance9.Image");
			EditMenuTool2.SharedProps.AppearancesLarge.Appearance = appearance11;
			appearance12.Image = resources.GetObject("appearance10.Image");
			EditMenuTool2.SharedProps.AppearancesSmall.Appearance = appearance12;
			EditMenuTool2.SharedProps.Caption = "&Update Treatment Plan Fees. . .";
			EditMenuTool2.SharedProps.Category = "Edit";
			EditMenuTool2.SharedProps.CustomizerCaption = "Update Fees";
			EditMenuTool2.SharedProps.DisplayStyle = (Infragistics.Win.UltraWinToolbars.ToolDisplayStyle)1;
			EditMenuTool3.SharedProps.Caption = "&Edit";
			EditMenuTool3.SharedProps.Category = "Menus";
			EditMenuTool3.SharedProps.CustomizerCaption = "Edit Menu";
			CopyToolbarsTool.InstanceProps.IsFirstInGroup = true;
			EditMenuTool3.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            PreAuthEstMenu,
            CopyToolbarsTool,
            EditUpdateFeesButton2});
			ViewProceNoteTool.SharedProps.Caption = "Procedure Progress &Notes";
			ViewProceNoteTool.SharedProps.Category = "View";
			ViewInsFamilyBenefitsButton.SharedProps.Caption = "Famil&y Dental Insurance Benefits";
			ViewInsFamilyBenefitsButton.SharedProps.Category = "View";
			appearance13.Image = resources.GetObject("appearance11.Image");
			ViewInsBenefitsButton2.SharedProps.AppearancesLarge.Appearance = appearance13;
			appearance14.Image = resources.GetObject("appearance12.Image");
			ViewInsBenefitsButton2.SharedProps.AppearancesSmall.Appearance = appearance14;
			ViewInsBenefitsButton2.SharedProps.Caption = "Insurance &Benefits...";
			ViewInsBenefitsButton2.SharedProps.Category = "Insurance";
			ViewInsBenefitsButton2.SharedProps.CustomizerCaption = "Insurance Benefits";
			ViewInsBenefitsButton2.SharedProps.Enabled = false;
			HelpIndexTool.SharedProps.Caption = "Pelnero &Help";
			HelpIndexTool.SharedProps.Category = "Help";
			HelpIndexTool.SharedProps.CustomizerCaption = "Contents";
			HelpIndexTool.SharedProps.Shortcut = System.Windows.Forms.Shortcut.F1;
			UseDentalPlansButton.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			UseDentalPlansButton.SharedProps.Caption = "Use Dental Plan Ma&ximums and Deductibles";
			UseDentalPlansButton.SharedProps.Category = "Insurance";
			UseDentalPlansButton.SharedProps.CustomizerCaption = "Use Maximums and Deductibles";
			UseDentalPlansButton.SharedProps.Enabled = false;
			ViewSudoTotalsTool2.Checked = true;
			ViewSudoTotalsTool2.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			ViewSudoTotalsTool2.SharedProps.Caption = "Vi&ew Treatment Plan Case Totals";
			ViewSudoTotalsTool2.SharedProps.Category = "View";
			ViewSudoTotalsTool2.SharedProps.CustomizerCaption = "Treatment Plan Case Totals";
			ViewSudoTotalsTool2.SharedProps.Enabled = false;
			ViewSudoEstsTool2.Checked = true;
			ViewSudoEstsTool2.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			ViewSudoEstsTool2.SharedProps.Caption = "Vie&w Treatment Plan Case Estimated Totals";
			ViewSudoEstsTool2.SharedProps.Category = "View";
			ViewSudoEstsTool2.SharedProps.CustomizerCaption = "Treatment Plan Case Estimates";
			ViewSudoEstsTool2.SharedProps.Enabled = false;
			TxPlannerToolbarTool.Checked = true;
			TxPlannerToolbarTool.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			TxPlannerToolbarTool.SharedProps.Caption = "&Treatment Planner";
			TxPlannerToolbarTool.SharedProps.Category = "Toolbars";
			TxPlannerToolbarTool.SharedProps.CustomizerCaption = "Treatment Planner Toolbar";
			TxPlannerToolbarTool.Tag = "SaveMenuItemButtonState";
			PatientInfoToolbarTool.Checked = true;
			PatientInfoToolbarTool.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			PatientInfoToolbarTool.SharedProps.Caption = "&Patient Information";
			PatientInfoToolbarTool.SharedProps.Category = "Toolbars";
			PatientInfoToolbarTool.SharedProps.CustomizerCaption = "Patient Information Toolbar";
			PatientInfoToolbarTool.Tag = "SaveMenuItemButtonState";
			PelneroModsToolbarTool.Checked = true;
			PelneroModsToolbarTool.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			PelneroModsToolbarTool.SharedProps.Caption = "&Pelnero Modules";
			PelneroModsToolbarTool.SharedProps.Category = "Toolbars";
			PelneroModsToolbarTool.SharedProps.CustomizerCaption = "Pelnero Modules Toolbar";
			PelneroModsToolbarTool.Tag = "SaveMenuItemButtonState";
			ToolbarMenuTool.SharedProps.Caption = "&Toolbars";
			ToolbarMenuTool.SharedProps.Category = "Menus";
			ToolbarMenuTool.SharedProps.CustomizerCaption = "Toolbars Menu";
			btnToolsTreatPlanner.Checked = true;
			btnToolsTreatPlanner.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			btnToolsPatInfo.Checked = true;
			btnToolsPatInfo.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			btnToolsDentMods.Checked = true;
			btnToolsDentMods.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			ToolbarMenuTool.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            btnToolsTreatPlanner,
            btnToolsPatInfo,
            btnToolsDentMods});
			ViewDateEnteredTool.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			ViewDateEnteredTool.SharedProps.Caption = "&Entry Date";
			ViewDateEnteredTool.SharedProps.Category = "View";
			ViewDateEnteredTool.SharedProps.CustomizerCaption = "Entry Date Column";
			ViewProcDateTool.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			ViewProcDateTool.SharedProps.Caption = "Procedure &Date";
			ViewProcDateTool.SharedProps.Category = "View";
			ViewProcDateTool.SharedProps.CustomizerCaption = "Procedure Date Column";
			ViewProcCodeTool.Checked = true;
			ViewProcCodeTool.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			ViewProcCodeTool.SharedProps.Caption = "Procedure &Code";
			ViewProcCodeTool.SharedProps.Category = "View";
			ViewProcCodeTool.SharedProps.CustomizerCaption = "Procedure Code Column";
			ViewProcToothTool.Checked = true;
			ViewProcToothTool.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			ViewProcToothTool.SharedProps.Caption = "&Tooth";
			ViewProcToothTool.SharedProps.Category = "View";
			ViewProcToothTool.SharedProps.CustomizerCaption = "Tooth Column";
			ViewProcSurfTool.Checked = true;
			ViewProcSurfTool.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			ViewProcSurfTool.SharedProps.Caption = "S&urface";
			ViewProcSurfTool.SharedProps.Category = "View";
			ViewProcSurfTool.SharedProps.CustomizerCaption = "Surface Column";
			UseDescriptionsButton.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			UseDescriptionsButton.SharedProps.Caption = "Use Pat&ient-Friendly Descriptions";
			UseDescriptionsButton.SharedProps.Category = "View";
			UseDescriptionsButton.SharedProps.CustomizerCaption = "Use Patient-Friendly Descriptions";
			UseDescriptionsButton.Tag = "SaveMenuItemButtonState";
			ViewProceNoteTool2.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			ViewProceNoteTool2.SharedProps.Caption = "Procedure Pro&gress Notes";
			ViewProceNoteTool2.SharedProps.Category = "View";
			ViewProceNoteTool2.SharedProps.CustomizerCaption = "Procedure Progress Notes";
			ShowAppInfoTool2.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			ShowAppInfoTool2.SharedProps.Caption = "Sho&w Appointment Info";
			ShowAppInfoTool2.SharedProps.Category = "View";
			ShowAppInfoTool2.SharedProps.Visible = false;
			mnuViewSelectFeeScheduleMenuItem.SharedProps.Caption = "Select Ot&her Fee Schedule. . .";
			mnuViewSelectFeeScheduleMenuItem.SharedProps.Category = "View";
			ViewPPortionTool.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			ViewPPortionTool.SharedProps.Caption = "P&atient Portion";
			ViewPPortionTool.SharedProps.Category = "View";
			ViewPPortionTool.SharedProps.CustomizerCaption = "Patient Portion Column";
			ViewPreAuthTool.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			ViewPreAuthTool.SharedProps.Caption = "&PreAuth";
			ViewPreAuthTool.SharedProps.Category = "View";
			ViewPreAuthTool.SharedProps.CustomizerCaption = "PreAuth Column";
			ViewPrimaryEstimateTool.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			ViewPrimaryEstimateTool.SharedProps.Caption = "P&rimary Dental Insurance Estimate";
			ViewPrimaryEstimateTool.SharedProps.Category = "View";
			ViewPrimaryEstimateTool.SharedProps.CustomizerCaption = "Primary Insurance Est Column";
			ViewSecondaryEstimateTool.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			ViewSecondaryEstimateTool.SharedProps.Caption = "Seco&ndary Dental Insurance Estimate";
			ViewSecondaryEstimateTool.SharedProps.Category = "View";
			ViewSecondaryEstimateTool.SharedProps.CustomizerCaption = "Secondary Insurance Est Column";
			appearance15.Image = resources.GetObject("appearance99.Image");
			LayoutMenu2.SharedProps.AppearancesLarge.Appearance = appearance15;
			appearance16.Image = resources.GetObject("appearance100.Image");
			LayoutMenu2.SharedProps.AppearancesSmall.Appearance = appearance16;
			LayoutMenu2.SharedProps.Caption = "Treatment Planner View";
			LayoutMenu2.SharedProps.Category = "Menus";
			LayoutMenu2.SharedProps.CustomizerCaption = "Case Detail View Menu";
			LayoutMenu2.SharedProps.DisplayStyle = (Infragistics.Win.UltraWinToolbars.ToolDisplayStyle)5;
			mnuCaseDetailWithChartMenuItem.Checked = true;
			LayoutMenu2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            mnuCaseDetailMenuItem,
            mnuCaseDetailWithProgressMenuItem,
            mnuCaseDetailWithChartMenuItem,
            mnuChartOnlyMenuItem,
            mnuProgNotesOnlyMenuItem});
			ViewLayoutCaseOnlyTool.OptionSetKey = "TxPanesDisplay";
			appearance17.Image = resources.GetObject("appearance13.Image");
			ViewLayoutCaseOnlyTool.SharedProps.AppearancesLarge.Appearance = appearance17;
			appearance18.Image = resources.GetObject("appearance14.Image");
			ViewLayoutCaseOnlyTool.SharedProps.AppearancesSmall.Appearance = appearance18;
			ViewLayoutCaseOnlyTool.SharedProps.Caption = "View Case &Detail Only";
			ViewLayoutCaseOnlyTool.SharedProps.Category = "View";
			ViewLayoutCaseOnlyTool.SharedProps.CustomizerCaption = "Case Detail Only";
			ViewLayoutCaseOnlyTool.Tag = "SaveMenuItemButtonState";
			ViewLayoutProgTool.OptionSetKey = "TxPanesDisplay";
			appearance19.Image = resources.GetObject("appearance15.Image");
			ViewLayoutProgTool.SharedProps.AppearancesLarge.Appearance = appearance19;
			appearance20.Image = resources.GetObject("appearance16.Image");
			ViewLayoutProgTool.SharedProps.AppearancesSmall.Appearance = appearance20;
			ViewLayoutProgTool.SharedProps.Caption = "&View Case Detail with Progress Notes";
			ViewLayoutProgTool.SharedProps.Category = "View";
			ViewLayoutProgTool.SharedProps.CustomizerCaption = "Case Detail with Progress Notes";
			ViewLayoutProgTool.Tag = "SaveMenuItemButtonState";
			ProgOnlyLayoutTool.OptionSetKey = "TxPanesDisplay";
			appearance21.Image = resources.GetObject("appearance17.Image");
			ProgOnlyLayoutTool.SharedProps.AppearancesLarge.Appearance = appearance21;
			appearance22.Image = resources.GetObject("appearance18.Image");
			ProgOnlyLayoutTool.SharedProps.AppearancesSmall.Appearance = appearance22;
			ProgOnlyLayoutTool.SharedProps.Caption = "View &Progress Notes Only";
			ProgOnlyLayoutTool.SharedProps.Category = "View";
			ProgOnlyLayoutTool.SharedProps.CustomizerCaption = "Progress Notes Only";
			ProgOnlyLayoutTool.Tag = "SaveMenuItemButtonState";
			ViewProcFeeTool.Checked = true;
			ViewProcFeeTool.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			ViewProcFeeTool.SharedProps.Caption = "&Fee";
			ViewProcFeeTool.SharedProps.Category = "View";
			ViewProcFeeTool.SharedProps.CustomizerCaption = "Fee Column";
			appearance23.Image = resources.GetObject("appearance19.Image");
			ViewInsPrimaryInfoButton2.SharedProps.AppearancesLarge.Appearance = appearance23;
			appearance24.Image = resources.GetObject("appearance20.Image");
			ViewInsPrimaryInfoButton2.SharedProps.AppearancesSmall.Appearance = appearance24;
			ViewInsPrimaryInfoButton2.SharedProps.Caption = "&Primary Dental Insurance Notes...";
			ViewInsPrimaryInfoButton2.SharedProps.Category = "Insurance";
			ViewInsPrimaryInfoButton2.SharedProps.CustomizerCaption = "Primary Notes";
			ViewInsPrimaryInfoButton2.SharedProps.Enabled = false;
			appearance25.Image = resources.GetObject("appearance21.Image");
			ViewInsSecondaryInfoButton2.SharedProps.AppearancesLarge.Appearance = appearance25;
			appearance26.Image = resources.GetObject("appearance22.Image");
			ViewInsSecondaryInfoButton2.SharedProps.AppearancesSmall.Appearance = appearance26;
			ViewInsSecondaryInfoButton2.SharedProps.Caption = "&Secondary Dental Insurance Notes...";
			ViewInsSecondaryInfoButton2.SharedProps.Category = "Insurance";
			ViewInsSecondaryInfoButton2.SharedProps.CustomizerCaption = "Secondary Notes";
			ViewInsSecondaryInfoButton2.SharedProps.Enabled = false;
			appearance27.Image = resources.GetObject("appearance23.Image");
			TxPlannerPrintMenu.SharedProps.AppearancesLarge.Appearance = appearance27;
			appearance28.Image = resources.GetObject("appearance24.Image");
			TxPlannerPrintMenu.SharedProps.AppearancesSmall.Appearance = appearance28;
			TxPlannerPrintMenu.SharedProps.Caption = "&Print";
			TxPlannerPrintMenu.SharedProps.Category = "Menus";
			TxPlannerPrintMenu.SharedProps.CustomizerCaption = "Print Menu";
			TxPlannerPrintMenu.SharedProps.DisplayStyle = (Infragistics.Win.UltraWinToolbars.ToolDisplayStyle)5;
			TxPlannerPrintMenu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            mnuPrintCurrentCaseMenuItem,
            mnuPrintPatientCasesMenuItem,
            mnuPrintPracticeCasesMenuItem});
			PrintCurrentCaseButton.SharedProps.Caption = "Print Treatment &Case...";
			PrintCurrentCaseButton.SharedProps.Category = "Print";
			PrintCurrentCaseButton.SharedProps.CustomizerCaption = "Treatment Case";
			PrintCurrentCaseButton.SharedProps.Enabled = false;
			PrintPatientCasesButton.SharedProps.Caption = "Patient Treatment C&ase Report...";
			PrintPatientCasesButton.SharedProps.Category = "Print";
			PrintPatientCasesButton.SharedProps.CustomizerCaption = "Patient Treatment Cases";
			PrintPatientCasesButton.SharedProps.Enabled = false;
			PrintPracticeCasesButton.SharedProps.Caption = "P&ractice Treatment Case Report...";
			PrintPracticeCasesButton.SharedProps.Category = "Print";
			PrintPracticeCasesButton.SharedProps.CustomizerCaption = "Practice Treatment Cases";
			appearance29.Image = resources.GetObject("appearance25.Image");
			btnFileHealthHistory.SharedProps.AppearancesLarge.Appearance = appearance29;
			appearance30.Image = resources.GetObject("appearance26.Image");
			btnFileHealthHistory.SharedProps.AppearancesSmall.Appearance = appearance30;
			btnFileHealthHistory.SharedProps.Caption = "&Health History";
			btnFileHealthHistory.SharedProps.Category = "File";
			btnFileHealthHistory.SharedProps.CustomizerCaption = "Health History";
			btnFileHealthHistory.SharedProps.Enabled = false;
			appearance31.Image = resources.GetObject("appearance27.Image");
			btnSwitchPAlerts.SharedProps.AppearancesLarge.Appearance = appearance31;
			appearance32.Image = resources.GetObject("appearance28.Image");
			btnSwitchPAlerts.SharedProps.AppearancesSmall.Appearance = appearance32;
			btnSwitchPAlerts.SharedProps.Caption = "Pat&ient Alerts...";
			btnSwitchPAlerts.SharedProps.Category = "Switch To";
			btnSwitchPAlerts.SharedProps.CustomizerCaption = "Patient Alerts";
			appearance33.Image = resources.GetObject("appearance29.Image");
			btnSwitchPictArea.SharedProps.AppearancesLarge.Appearance = appearance33;
			appearance34.Image = resources.GetObject("appearance30.Image");
			btnSwitchPictArea.SharedProps.AppearancesSmall.Appearance = appearance34;
			btnSwitchPictArea.SharedProps.Caption = "Patient Pict&ure";
			btnSwitchPictArea.SharedProps.Category = "Switch To";
			btnSwitchPictArea.SharedProps.CustomizerCaption = "Patient Picture";
			appearance35.Image = resources.GetObject("appearance31.Image");
			btnSwitchPReferrals.SharedProps.AppearancesLarge.Appearance = appearance35;
			appearance36.Image = resources.GetObject("appearance32.Image");
			btnSwitchPReferrals.SharedProps.AppearancesSmall.Appearance = appearance36;
			btnSwitchPReferrals.SharedProps.Caption = "Patient &Referrals...";
			btnSwitchPReferrals.SharedProps.Category = "Switch To";
			btnSwitchPReferrals.SharedProps.CustomizerCaption = "Patient Referrals";
			appearance37.Image = resources.GetObject("appearance33.Image");
			btnMoreInfo.SharedProps.AppearancesLarge.Appearance = appearance37;
			appearance38.Image = resources.GetObject("appearance34.Image");
			btnMoreInfo.SharedProps.AppearancesSmall.Appearance = appearance38;
			btnMoreInfo.SharedProps.Caption = "More &Information...";
			btnMoreInfo.SharedProps.Category = "Patient Info";
			btnMoreInfo.SharedProps.CustomizerCaption = "More Information";
			appearance39.Image = resources.GetObject("appearance35.Image");
			btnSwitchFamFile.SharedProps.AppearancesLarge.Appearance = appearance39;
			appearance40.Image = resources.GetObject("appearance36.Image");
			btnSwitchFamFile.SharedProps.AppearancesSmall.Appearance = appearance40;
			btnSwitchFamFile.SharedProps.Caption = "&Family File";
			btnSwitchFamFile.SharedProps.Category = "Switch To";
			btnSwitchFamFile.SharedProps.CustomizerCaption = "Family File";
			appearance41.Image = resources.GetObject("appearance37.Image");
			btnSwitchLedger.SharedProps.AppearancesLarge.Appearance = appearance41;
			appearance42.Image = resources.GetObject("appearance38.Image");
			btnSwitchLedger.SharedProps.AppearancesSmall.Appearance = appearance42;
			btnSwitchLedger.SharedProps.Caption = "&Ledger";
			btnSwitchLedger.SharedProps.Category = "Switch To";
			btnSwitchLedger.SharedProps.CustomizerCaption = "Ledger";
			appearance43.Image = resources.GetObject("appearance39.Image");
			btnSwitchApts.SharedProps.AppearancesLarge.Appearance = appearance43;
			appearance44.Image = resources.GetObject("appearance40.Image");
			btnSwitchApts.SharedProps.AppearancesSmall.Appearance = appearance44;
			btnSwitchApts.SharedProps.Caption = "&Appointments";
			btnSwitchApts.SharedProps.Category = "Switch To";
			btnSwitchApts.SharedProps.CustomizerCaption = "Appointments";
			appearance45.Image = resources.GetObject("appearance41.Image");
			btnSwitchOMgr.SharedProps.AppearancesLarge.Appearance = appearance45;
			appearance46.Image = resources.GetObject("appearance42.Image");
			btnSwitchOMgr.SharedProps.AppearancesSmall.Appearance = appearance46;
			btnSwitchOMgr.SharedProps.Caption = "&Office Manager";
			btnSwitchOMgr.SharedProps.Category = "Switch To";
			btnSwitchOMgr.SharedProps.CustomizerCaption = "Office Manager";
			appearance47.Image = resources.GetObject("appearance43.Image");
			btnSwitchBridaTo1.SharedProps.AppearancesLarge.Appearance = appearance47;
			appearance48.Image = resources.GetObject("appearance44.Image");
			btnSwitchBridaTo1.SharedProps.AppearancesSmall.Appearance = appearance48;
			btnSwitchBridaTo1.SharedProps.Caption = "DX&Web";
			btnSwitchBridaTo1.SharedProps.Category = "Switch To";
			btnSwitchBridaTo1.SharedProps.CustomizerCaption = "BridaTo";
			appearance49.Image = resources.GetObject("appearance45.Image");
			btnSwitchDXLink.SharedProps.AppearancesLarge.Appearance = appearance49;
			appearance50.Image = resources.GetObject("appearance46.Image");
			btnSwitchDXLink.SharedProps.AppearancesSmall.Appearance = appearance50;
			btnSwitchDXLink.SharedProps.Caption = "d&entriXlink";
			btnSwitchDXLink.SharedProps.Category = "Switch To";
			btnSwitchDXLink.SharedProps.CustomizerCaption = "pelneRolink";
			appearance51.Image = resources.GetObject("appearance47.Image");
			btnSwitchQuickLetters.SharedProps.AppearancesLarge.Appearance = appearance51;
			appearance52.Image = resources.GetObject("appearance48.Image");
			btnSwitchQuickLetters.SharedProps.AppearancesSmall.Appearance = appearance52;
			btnSwitchQuickLetters.SharedProps.Caption = "Quic&k Letters";
			btnSwitchQuickLetters.SharedProps.Category = "Switch To";
			btnSwitchQuickLetters.SharedProps.CustomizerCaption = "Quick Letters";
			appearance53.Image = resources.GetObject("appearance49.Image");
			btnSwitchQckLbls.SharedProps.AppearancesLarge.Appearance = appearance53;
			appearance54.Image = resources.GetObject("appearance50.Image");
			btnSwitchQckLbls.SharedProps.AppearancesSmall.Appearance = appearance54;
			btnSwitchQckLbls.SharedProps.Caption = "Quick La&bels";
			btnSwitchQckLbls.SharedProps.Category = "Switch To";
			btnSwitchQckLbls.SharedProps.CustomizerCaption = "Quick Labels";
			appearance55.Image = resources.GetObject("appearance51.Image");
			btnSwitchCC.SharedProps.AppearancesLarge.Appearance = appearance55;
			appearance56.Image = resources.GetObject("appearance52.Image");
			btnSwitchCC.SharedProps.AppearancesSmall.Appearance = appearance56;
			btnSwitchCC.SharedProps.Caption = "Co&ntinuing Care...";
			btnSwitchCC.SharedProps.Category = "Switch To";
			btnSwitchCC.SharedProps.CustomizerCaption = "Continuing Care";
			appearance57.Image = resources.GetObject("appearance53.Image");
			btnSwitchSendMsg.SharedProps.AppearancesLarge.Appearance = appearance57;
			appearance58.Image = resources.GetObject("appearance54.Image");
			btnSwitchSendMsg.SharedProps.AppearancesSmall.Appearance = appearance58;
			btnSwitchSendMsg.SharedProps.Caption = "Send Messa&ge...";
			btnSwitchSendMsg.SharedProps.Category = "Switch To";
			btnSwitchSendMsg.SharedProps.CustomizerCaption = "Send Message";
			appearance59.Image = resources.GetObject("appearance55.Image");
			btnSwitchQNA.SharedProps.AppearancesLarge.Appearance = appearance59;
			appearance60.Image = resources.GetObject("appearance56.Image");
			btnSwitchQNA.SharedProps.AppearancesSmall.Appearance = appearance60;
			btnSwitchQNA.SharedProps.Caption = "&Questionnaires";
			btnSwitchQNA.SharedProps.Category = "Switch To";
			btnSwitchQNA.SharedProps.CustomizerCaption = "Questionnaires";
			appearance61.Image = resources.GetObject("appearance57.Image");
			btnSwitchRx.SharedProps.AppearancesLarge.Appearance = appearance61;
			appearance62.Image = resources.GetObject("appearance58.Image");
			btnSwitchRx.SharedProps.AppearancesSmall.Appearance = appearance62;
			btnSwitchRx.SharedProps.Caption = "&Prescriptions...";
			btnSwitchRx.SharedProps.Category = "Switch To";
			btnSwitchRx.SharedProps.CustomizerCaption = "Prescriptions";
			appearance63.Image = resources.GetObject("appearance59.Image");
			btnSwitchOJ.SharedProps.AppearancesLarge.Appearance = appearance63;
			appearance64.Image = resources.GetObject("appearance60.Image");
			btnSwitchOJ.SharedProps.AppearancesSmall.Appearance = appearance64;
			btnSwitchOJ.SharedProps.Caption = "Office &Journal";
			btnSwitchOJ.SharedProps.Category = "Switch To";
			btnSwitchOJ.SharedProps.CustomizerCaption = "Office Journal";
			appearance65.Image = resources.GetObject("appearance61.Image");
			btnSwitchDocCenter.SharedProps.AppearancesLarge.Appearance = appearance65;
			appearance66.Image = resources.GetObject("appearance62.Image");
			btnSwitchDocCenter.SharedProps.AppearancesSmall.Appearance = appearance66;
			btnSwitchDocCenter.SharedProps.Caption = "&Document Center";
			btnSwitchDocCenter.SharedProps.Category = "Switch To";
			btnSwitchDocCenter.SharedProps.CustomizerCaption = "Document Center";
			appearance67.Image = resources.GetObject("appearance63.Image");
			btnTreatmentMgr.SharedProps.AppearancesLarge.Appearance = appearance67;
			appearance68.Image = resources.GetObject("appearance64.Image");
			btnTreatmentMgr.SharedProps.AppearancesSmall.Appearance = appearance68;
			btnTreatmentMgr.SharedProps.Caption = "&Treatment Manager";
			btnTreatmentMgr.SharedProps.Category = "Switch To";
			btnTreatmentMgr.SharedProps.CustomizerCaption = "Treatment Manager";
			appearance69.Image = resources.GetObject("appearance65.Image");
			btnLabCaseMgr.SharedProps.AppearancesLarge.Appearance = appearance69;
			appearance70.Image = resources.GetObject("appearance66.Image");
			btnLabCaseMgr.SharedProps.AppearancesSmall.Appearance = appearance70;
			btnLabCaseMgr.SharedProps.Caption = "Lab Ca&se Manager";
			btnLabCaseMgr.SharedProps.Category = "Switch To";
			btnLabCaseMgr.SharedProps.CustomizerCaption = "Lab Case Manager";
			ViewArangeColsTool.SharedProps.Caption = "Arrange Columns. . .";
			ViewArangeColsTool.SharedProps.Category = "View";
			ViewProcOtherFeeTool.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			ViewProcOtherFeeTool.SharedProps.Caption = "&Other Fee";
			ViewProcOtherFeeTool.SharedProps.Category = "View";
			ViewProcOtherFeeTool.SharedProps.CustomizerCaption = "Other Fee Column";
			appearance71.BackColor = System.Drawing.Color.White;
			appearance71.BorderColor = System.Drawing.Color.Black;
			appearance71.BorderColor3DBase = System.Drawing.Color.Silver;
			appearance71.FontData.Name = "Trebuchet MS";
			appearance71.TextHAlignAsString = "Left";
			PatientNameTool.SharedProps.AppearancesLarge.AppearanceOnToolbar = appearance71;
			appearance72.BackColor = System.Drawing.Color.White;
			appearance72.BorderColor = System.Drawing.Color.Black;
			appearance72.BorderColor3DBase = System.Drawing.Color.Silver;
			appearance72.TextHAlignAsString = "Left";
			PatientNameTool.SharedProps.AppearancesSmall.Appearance = appearance72;
			appearance73.BackColor = System.Drawing.Color.White;
			appearance73.BorderColor = System.Drawing.Color.Black;
			appearance73.BorderColor3DBase = System.Drawing.Color.Silver;
			appearance73.FontData.Name = "Trebuchet MS";
			appearance73.FontData.SizeInPoints = 45F;
			appearance73.TextHAlignAsString = "Left";
			PatientNameTool.SharedProps.AppearancesSmall.AppearanceOnToolbar = appearance73;
			PatientNameTool.SharedProps.Caption = "Patient Name";
			PatientNameTool.SharedProps.Category = "Patient Info";
			PatientNameTool.SharedProps.CustomizerCaption = "Patient Name";
			PatientNameTool.SharedProps.MaxWidth = 200;
			PatientNameTool.SharedProps.MinWidth = 200;
			PatientNameTool.SharedProps.ToolTipText = "Patient Name";
			PatientNameTool.SharedProps.Width = 200;
			ViewProcDescripTool.Checked = true;
			ViewProcDescripTool.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			ViewProcDescripTool.SharedProps.Caption = "De&scription";
			ViewProcDescripTool.SharedProps.Category = "View";
			ViewProcDescripTool.SharedProps.CustomizerCaption = "Description Column";
			appearance74.Image = resources.GetObject("appearance70.Image");
			btnSwitchChart.SharedProps.AppearancesLarge.Appearance = appearance74;
			appearance75.Image = resources.GetObject("appearance71.Image");
			btnSwitchChart.SharedProps.AppearancesSmall.Appearance = appearance75;
			btnSwitchChart.SharedProps.Caption = "Patient &Chart";
			btnSwitchChart.SharedProps.Category = "Switch To";
			btnSwitchChart.SharedProps.CustomizerCaption = "Patient Chart";
			btnSwitchChart.SharedProps.ToolTipText = "Patient Chart";
			ViewAboutTool2.SharedProps.Caption = "&About Pelnero...";
			ViewAboutTool2.SharedProps.Category = "Help";
			ViewAboutTool2.SharedProps.CustomizerCaption = "About Pelnero";
			ViewArangeAllColsTool.SharedProps.Caption = "Se&lect All Columns";
			ViewArangeAllColsTool.SharedProps.Category = "View";
			ViewArangeAllColsTool.SharedProps.CustomizerCaption = "Select All Columns";
			SelectFeeScheduleTool2.SharedProps.Caption = "Select Ot&her Fee. . .";
			SelectFeeScheduleTool2.SharedProps.Category = "View";
			SelectFeeScheduleTool2.SharedProps.CustomizerCaption = "Select Other Fee";
			EstNeededTool2.SharedProps.Caption = "&Needed";
			EstNeededTool2.SharedProps.Category = "Edit";
			EstNeededTool2.SharedProps.CustomizerCaption = "PreAuth Est Needed";
			ClearPAEstTool2.SharedProps.Caption = "&Clear";
			ClearPAEstTool2.SharedProps.Category = "Edit";
			ClearPAEstTool2.SharedProps.CustomizerCaption = "Clear PreAuth Est";
			appearance76.Image = resources.GetObject("appearance72.Image");
			btnSwitchToPresenter.SharedProps.AppearancesLarge.Appearance = appearance76;
			appearance77.Image = resources.GetObject("appearance73.Image");
			btnSwitchToPresenter.SharedProps.AppearancesSmall.Appearance = appearance77;
			btnSwitchToPresenter.SharedProps.Caption = "&Presenter";
			btnSwitchToPresenter.SharedProps.Category = "Switch To";
			btnSwitchToPresenter.SharedProps.CustomizerCaption = "Presenter";
			btnSwitchToPresenter.SharedProps.ToolTipText = "Presenter";
			appearance78.Image = resources.GetObject("appearance74.Image");
			OtherApptsButton2.SharedProps.AppearancesLarge.Appearance = appearance78;
			appearance79.Image = resources.GetObject("appearance75.Image");
			OtherApptsButton2.SharedProps.AppearancesSmall.Appearance = appearance79;
			OtherApptsButton2.SharedProps.Caption = "Other &Appointments...";
			OtherApptsButton2.SharedProps.Category = "View";
			OtherApptsButton2.SharedProps.CustomizerCaption = "Other Appointments";
			SwitchToMenu.SharedProps.Caption = "S&witch To";
			SwitchToEDex2.Tag = "153";
			SwitchToMenu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            btnSwitchChart2,
            btnSwitchFamFile2,
            btnSwitchLedger2,
            btnSwitchApts2,
            btnSwitchOMgr2,
            SwitchToEDex2,
            btnSwitchBridaTo2,
            btnSwitchDXLink2,
            btnSwitchQuickLetters2,
            btnSwitchQckLbls2,
            btnSwitchCC2,
            btnSwitchSendMsg2,
            btnSwitchQNA2,
            btnMedAlerts2,
            btnSwitchRx2,
            btnSwitchOJ2,
            btnSwitchDocCenter2,
            btnSwitchPAlerts2,
            btnSwitchPictArea2,
            btnSwitchPReferrals2,
            btnTreatmentMgr2,
            btnLabCaseMgr2,
            switchToVALDETIAMenu2});
			ViewCasePFlavorTool2.SharedProps.Caption = "Procedure &Information...";
			ViewCasePFlavorTool2.SharedProps.Category = "View";
			ViewCasePFlavorTool2.SharedProps.CustomizerCaption = "Procedure Information";
			appearance80.Image = resources.GetObject("appearance76.Image");
			CopyCaseToClipboardButton2.SharedProps.AppearancesSmall.Appearance = appearance80;
			CopyCaseToClipboardButton2.SharedProps.Caption = "&Copy Case Detail to Clipboard";
			CopyCaseToClipboardButton2.SharedProps.Category = "Edit";
			ViewLayoutChartOnlyTool.OptionSetKey = "TxPanesDisplay";
			appearance81.Image = resources.GetObject("appearance77.Image");
			ViewLayoutChartOnlyTool.SharedProps.AppearancesLarge.Appearance = appearance81;
			appearance82.Image = resources.GetObject("appearance78.Image");
			ViewLayoutChartOnlyTool.SharedProps.AppearancesSmall.Appearance = appearance82;
			ViewLayoutChartOnlyTool.SharedProps.Caption = "View Patient Chart Only";
			ViewLayoutChartOnlyTool.SharedProps.Category = "View";
			ViewLayoutChartOnlyTool.SharedProps.CustomizerCaption = "Patient Chart Only";
			ViewLayoutChartOnlyTool.Tag = "SaveMenuItemButtonState";
			ViewLayoutCasePlusTool.Checked = true;
			ViewLayoutCasePlusTool.OptionSetKey = "TxPanesDisplay";
			appearance83.Image = resources.GetObject("appearance79.Image");
			ViewLayoutCasePlusTool.SharedProps.AppearancesLarge.Appearance = appearance83;
			appearance84.Image = resources.GetObject("appearance80.Image");
			ViewLayoutCasePlusTool.SharedProps.AppearancesSmall.Appearance = appearance84;
			ViewLayoutCasePlusTool.SharedProps.Caption = "View Case Detail with Patient Chart";
			ViewLayoutCasePlusTool.SharedProps.Category = "View";
			ViewLayoutCasePlusTool.SharedProps.CustomizerCaption = "Case Detail with Patient Chart";
			ViewLayoutCasePlusTool.Tag = "SaveMenuItemButtonState";
			ViewLayoutChartViewTool.OptionSetKey = "TxChartView";
			appearance85.Image = resources.GetObject("appearance81.Image");
			ViewLayoutChartViewTool.SharedProps.AppearancesLarge.Appearance = appearance85;
			appearance86.Image = resources.GetObject("appearance82.Image");
			ViewLayoutChartViewTool.SharedProps.AppearancesSmall.Appearance = appearance86;
			ViewLayoutChartViewTool.SharedProps.Caption = "Patient Chart (Charting View)";
			ViewLayoutChartViewTool.SharedProps.Category = "View";
			ViewLayoutChartViewTool.SharedProps.CustomizerCaption = "Patient Chart (Charting View)";
			ViewLayoutArchViewTool.OptionSetKey = "TxChartView";
			appearance87.Image = resources.GetObject("appearance83.Image");
			ViewLayoutArchViewTool.SharedProps.AppearancesLarge.Appearance = appearance87;
			appearance88.Image = resources.GetObject("appearance84.Image");
			ViewLayoutArchViewTool.SharedProps.AppearancesSmall.Appearance = appearance88;
			ViewLayoutArchViewTool.SharedProps.Caption = "Patient Chart (Arch View)";
			ViewLayoutArchViewTool.SharedProps.Category = "View";
			ViewLayoutArchViewTool.SharedProps.CustomizerCaption = "Patient Chart (Arch View)";
			ViewLayoutModelViewTool.OptionSetKey = "TxChartView";
			appearance89.Image = resources.GetObject("appearance85.Image");
			ViewLayoutModelViewTool.SharedProps.AppearancesLarge.Appearance = appearance89;
			appearance90.Image = resources.GetObject("appearance86.Image");
			ViewLayoutModelViewTool.SharedProps.AppearancesSmall.Appearance = appearance90;
			ViewLayoutModelViewTool.SharedProps.Caption = "Patient Chart (Model View)";
			ViewLayoutModelViewTool.SharedProps.Category = "View";
			ViewLayoutModelViewTool.SharedProps.CustomizerCaption = "Patient Chart (Model View)";
			OptionsMenu.SharedProps.Caption = "&Options";
			OptionsMenu.SharedProps.Category = "Menus";
			OptionsMenu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            btnSwitchToPresenter2,
            OtherApptsButton3});
			InsuranceTool2.SharedProps.Caption = "&Insurance";
			InsuranceTool2.SharedProps.Category = "Menus";
			UseDentalPlansButton2.InstanceProps.IsFirstInGroup = true;
			UseDentalPlansButton2.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			InsuranceTool2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            ViewInsPrimaryInfoButton3,
            ViewInsSecondaryInfoButton3,
            ViewInsBenefitsButton3,
            UseDentalPlansButton2});
			ViewHelpTopicsTool2.SharedProps.Caption = "Pelnero &Resource Center";
			ViewHelpTopicsTool2.SharedProps.Category = "Help";
			ViewHelpTopicsTool3.SharedProps.Caption = "On-Demand &Training";
			ViewHelpTopicsTool3.SharedProps.Category = "Help";
			EnhancementTool2.SharedProps.Caption = "&Enhancement Request";
			EnhancementTool2.SharedProps.Category = "Help";
			ChatWithSupportTool2.SharedProps.Caption = "Chat with &Support";
			RemoteAssistTool2.SharedProps.Caption = "Re&mote Assistance";
			appearance91.Image = resources.GetObject("appearance98.Image");
			VALDETIAMenu2.SharedProps.AppearancesLarge.Appearance = appearance91;
			appearance92.Image = resources.GetObject("appearance97.Image");
			VALDETIAMenu2.SharedProps.AppearancesSmall.Appearance = appearance92;
			VALDETIAMenu2.SharedProps.Caption = "DD&X";
			VALDETIAMenu2.SharedProps.Category = "Switch To";
			VALDETIAMenu2.SharedProps.DisplayStyle = (Infragistics.Win.UltraWinToolbars.ToolDisplayStyle)5;
			VALDETIAMenu2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            VALDETIALabCaseRxMenuTool,
            VALDETIALabCaseMenuTool});
			VALDETIALabCaseRxMenuTool2.SharedProps.Caption = "&New VALDETIA Lab Case Prescription";
			VALDETIALabCaseRxMenuTool2.SharedProps.Category = "Menus";
			VALDETIALabCaseMenuTool2.SharedProps.Caption = "&View VALDETIA Lab Case List";
			VALDETIALabCaseMenuTool2.SharedProps.Category = "Menus";
			appearance93.Image = resources.GetObject("appearance101.Image");
			SwitchToEDex.SharedProps.AppearancesSmall.Appearance = appearance93;
			SwitchToEDex.SharedProps.Caption = "&eDex";
			SwitchToEDex.SharedProps.Category = "Switch To";
			SwitchToEDex.SharedProps.CustomizerCaption = "eDex";
			SwitchToEDex.Tag = "153";
			ShowAppInfoTool3.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			ShowAppInfoTool3.SharedProps.Caption = "Show Treatment Plan Insurance &Help Text";
			ShowAppInfoTool3.SharedProps.Category = "View";
			ShowAppInfoTool3.SharedProps.CustomizerCaption = "Show Treatment Plan Insurance Help Text";
			ShowAppInfoTool3.Tag = "175";
			appearance94.Image = resources.GetObject("appearance110.Image");
			DentalPlansButton2.SharedProps.AppearancesLarge.Appearance = appearance94;
			appearance95.Image = resources.GetObject("appearance111.Image");
			DentalPlansButton2.SharedProps.AppearancesSmall.Appearance = appearance95;
			DentalPlansButton2.SharedProps.Caption = "Dental Plans";
			DentalPlansButton2.SharedProps.Category = "Switch To";
			appearance96.Image = resources.GetObject("appearance107.Image");
			HelpTopicsTool.SharedProps.AppearancesLarge.Appearance = appearance96;
			appearance97.Image = resources.GetObject("appearance106.Image");
			HelpTopicsTool.SharedProps.AppearancesSmall.Appearance = appearance97;
			HelpTopicsTool.SharedProps.Caption = "Resource Center";
			HelpTopicsTool.SharedProps.Category = "Toolbars";
			this.ultraToolbarsManager1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            FileMenuTool,
            RefreshButtonTool,
            ExitButton,
            SelectPatientButton,
            ViewMenu,
            HelpMenuTool,
            PreAuthMenu,
            EditMenuTool2,
            EditMenuTool3,
            ViewProceNoteTool,
            ViewInsFamilyBenefitsButton,
            ViewInsBenefitsButton2,
            HelpIndexTool,
            UseDentalPlansButton,
            ViewSudoTotalsTool2,
            ViewSudoEstsTool2,
            TxPlannerToolbarTool,
            PatientInfoToolbarTool,
            PelneroModsToolbarTool,
            ToolbarMenuTool,
            ViewDateEnteredTool,
            ViewProcDateTool,
            ViewProcCodeTool,
            ViewProcToothTool,
            ViewProcSurfTool,
            UseDescriptionsButton,
            ViewProceNoteTool2,
            ShowAppInfoTool2,
            mnuViewSelectFeeScheduleMenuItem,
            ViewPPortionTool,
            ViewPreAuthTool,
            ViewPrimaryEstimateTool,
            ViewSecondaryEstimateTool,
            LayoutMenu2,
            ViewLayoutCaseOnlyTool,
            ViewLayoutProgTool,
            ProgOnlyLayoutTool,
            ViewProcFeeTool,
            ViewInsPrimaryInfoButton2,
            ViewInsSecondaryInfoButton2,
            TxPlannerPrintMenu,
            PrintCurrentCaseButton,
            PrintPatientCasesButton,
            PrintPracticeCasesButton,
            btnFileHealthHistory,
            btnSwitchPAlerts,
            btnSwitchPictArea,
            btnSwitchPReferrals,
            btnMoreInfo,
            btnSwitchFamFile,
            btnSwitchLedger,
            btnSwitchApts,
            btnSwitchOMgr,
            btnSwitchBridaTo1,
            btnSwitchDXLink,
            btnSwitchQuickLetters,
            btnSwitchQckLbls,
            btnSwitchCC,
            btnSwitchSendMsg,
            btnSwitchQNA,
            btnSwitchRx,
            btnSwitchOJ,
            btnSwitchDocCenter,
            btnTreatmentMgr,
            btnLabCaseMgr,
            ViewArangeColsTool,
            ViewProcOtherFeeTool,
            PatientNameTool,
            ViewProcDescripTool,
            btnSwitchChart,
            ViewAboutTool2,
            ViewArangeAllColsTool,
            SelectFeeScheduleTool2,
            EstNeededTool2,
            ClearPAEstTool2,
            btnSwitchToPresenter,
            OtherApptsButton2,
            SwitchToMenu,
            ViewCasePFlavorTool2,
            CopyCaseToClipboardButton2,
            ViewLayoutChartOnlyTool,
            ViewLayoutCasePlusTool,
            ViewLayoutChartViewTool,
            ViewLayoutArchViewTool,
            ViewLayoutModelViewTool,
            OptionsMenu,
            InsuranceTool2,
            ViewHelpTopicsTool2,
            ViewHelpTopicsTool3,
            EnhancementTool2,
            ChatWithSupportTool2,
            RemoteAssistTool2,
            VALDETIAMenu2,
            VALDETIALabCaseRxMenuTool2,
            VALDETIALabCaseMenuTool2,
            SwitchToEDex,
            ShowAppInfoTool3,
            DentalPlansButton2,
            HelpTopicsTool});
			this.ultraToolbarsManager1.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ultraToolbarsManager1_ToolClick);
			// 
			// _TxPlannerForm_Toolbars_Dock_Area_Right
			// 
			this._TxPlannerForm_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._TxPlannerForm_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.ButtonFace;
			this._TxPlannerForm_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
			this._TxPlannerForm_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			this._TxPlannerForm_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(1189, 106);
			this._TxPlannerForm_Toolbars_Dock_Area_Right.Name = "_TxPlannerForm_Toolbars_Dock_Area_Right";
			this._TxPlannerForm_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 634);
			this._TxPlannerForm_Toolbars_Dock_Area_Right.ToolbarsManager = this.ultraToolbarsManager1;
			// 
			// _TxPlannerForm_Toolbars_Dock_Area_Top
			// 
			this._TxPlannerForm_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._TxPlannerForm_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.ButtonFace;
			this._TxPlannerForm_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
			this._TxPlannerForm_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			this._TxPlannerForm_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
			this._TxPlannerForm_Toolbars_Dock_Area_Top.Name = "_TxPlannerForm_Toolbars_Dock_Area_Top";
			this._TxPlannerForm_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(1189, 106);
			this._TxPlannerForm_Toolbars_Dock_Area_Top.ToolbarsManager = this.ultraToolbarsManager1;
			// 
			// _TxPlannerForm_Toolbars_Dock_Area_Bottom
			// 
			this._TxPlannerForm_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._TxPlannerForm_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.ButtonFace;
			this._TxPlannerForm_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
			this._TxPlannerForm_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			this._TxPlannerForm_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 740);
			this._TxPlannerForm_Toolbars_Dock_Area_Bottom.Name = "_TxPlannerForm_Toolbars_Dock_Area_Bottom";
			this._TxPlannerForm_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(1189, 0);
			this._TxPlannerForm_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultraToolbarsManager1;
			// 
			// TxPlannerForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1189, 740);
			this.Controls.Add(this.TxPlannerForm_Fill_Panel);
			this.Controls.Add(this._TxPlannerForm_Toolbars_Dock_Area_Left);
			this.Controls.Add(this._TxPlannerForm_Toolbars_Dock_Area_Right);
			this.Controls.Add(this._TxPlannerForm_Toolbars_Dock_Area_Top);
			this.Controls.Add(this._TxPlannerForm_Toolbars_Dock_Area_Bottom);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "TxPlannerForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = FORM_DISPLAY_TEXT;
			this.Closed += new System.EventHandler(this.TxPlannerForm_Closed);
			this.Load += new System.EventHandler(this.TxPlannerForm_Load);
			this.Shown += new System.EventHandler(this.TxPlannerForm_Shown);
			this.TxPlannerForm_Fill_Panel.ResumeLayout(false);
			this.panelBC.ResumeLayout(false);
			this.panelC.ResumeLayout(false);
			this.panelB.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).EndInit();
			this.ResumeLayout(false);

        }
    }
}
