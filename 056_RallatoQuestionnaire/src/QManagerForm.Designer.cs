using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;
using System.Drawing;
using System.IO;
using Rallato3;
using Infragistics.Win.UltraWinToolbars;
using PMTS.Interfaces;
using PMTS.Interfaces.Signature;
using Brivino.Logging;
using Rallato.RptArchitect.Chart;
using Persist.BusObjects.Logging;

using Rallato.Shared.Nondb.Request.HttpRequest;
using Rallato.Shared.Nondb.Services;
using Rallato.Shared.Nondb.Services.Request;
using QuestionnaireSetup;
using Rallato.SettingsEngine;
using Rallato.Controls;
using Rallato.Controls.Welvavel;

namespace Rallato.Questionnaire
{
    public partial class QManagerForm : Form, ISettingEngineAware
    {
        #region Private data

        protected ToolModuleSetup toolModuleSetup = null;
        protected RallatoModuleInfo toolModuleSetupModuleInfo;

        ModuleInfoCollection modules;

        protected void SetupToolModules()
        {
            List<RallatoModuleInfo> tmp = Context.DbLoginInfo.Modules.GetModulesWithMenusByCategory("dashboard");
            foreach (var mod in tmp)
            {
                var info = mod.AddToolMenu(this.QuestionnaireTbManager);

                info.SubItemAdding += new SubItemAddingEventHandler(info_SubItemAdding);
                info.SubItemRemoved += new SubItemRemovedEventHandler(info_SubItemRemoved);
                info.SubItemClick += new SubItemClickEventHandler(info_SubItemClick);
            }
            
        }

        protected void AddExecuteActiveExtendedModule(RallatoModuleInfo module, params Type[] moduleTypes)
        {
            // Created on first registration; the execute and reset paths skip work while it is
            // still null.
            if (modules == null)
                modules = new ModuleInfoCollection();
            modules.AddExecuteActiveExtended(module, moduleTypes);
        }

        protected void ExecuteActiveExtendedModule(RallatoModuleInfo m)
        {
            if (modules != null)
            {
                // The callee may replace the reference through ref; that change lands in the local
                // and never reaches the caller.
                RallatoModuleInfo mi = m;
                modules.ExecuteActiveExtended(ref mi);
            }
        }

        #endregion

        #region Gather Tool Modules

        void info_SubItemClick(object source, SubItemClickEventArgs e)
        {
            e.RallatoModule.SubItemClicked(this.Context, e);
        }

        void info_SubItemRemoved(object source, SubItemRemovedEventArgs e)
        {
            e.RallatoModule.SubItemRemoved(this.Context, QuestionnaireTbManager.Tools[e.Key]);
        }

        void info_SubItemAdding(object source, SubItemAddingEventArgs e)
        {
            e.RallatoModule.SubItemAdding(this.Context, e.Key);
        }

        protected void NotifyModules()
        {
            if (modules != null)
                modules.Reset();

            // Same category as SetupToolModules, so reset reaches exactly the modules that were
            // given menus.
            List<RallatoModuleInfo> tmp = Context.DbLoginInfo.Modules.GetModulesWithMenusByCategory("dashboard");
            foreach (var mod in tmp)
            {
                mod.StateReset();
            }
        }

        #endregion

        /// <summary>
        /// For a toolbar, the event args go on its first tool only; senders of any other type are
        /// left untouched.
        /// </summary>
        private void ForwardEvent(object sender, EventArgs e)
        {
            Type t = sender.GetType();
            if (t.IsSubclassOf(typeof(UltraToolbarBase)))
            {
                ((UltraToolbarBase)sender).Tools[0].SharedProps.Tag = e;
            }
            else if (t.IsSubclassOf(typeof(ToolBase)))
            {
                ((ToolBase)sender).SharedProps.Tag = e;
            }
        }
        #region private data
        private QManagerComponent	manager;
		private int curCategoryID = -1;

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Toolbar and menu entries are instances tied by key to the root tools in
        /// QuestionnaireTbManager.Tools, so a renamed key must change everywhere it appears.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance toolbarsAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance menuAppearance = new Infragistics.Win.Appearance();
            UltraToolbar mainModulesToolbar = new UltraToolbar("MainModules");
            ButtonTool tbChart = new ButtonTool("SwitchToChart");
            ButtonTool tbFamFile = new ButtonTool("SwitchToFamFile");
            ButtonTool tbLedger = new ButtonTool("SwitchToLedger");
            ButtonTool tbAppt = new ButtonTool("SwitchToAppt");
            ButtonTool tbOffice = new ButtonTool("SwitchToOffice");
            ButtonTool tbBridaTo = new ButtonTool("SwitchToBridaTo");
            ButtonTool tbRALLATOLinks = new ButtonTool("SwitchToRALLATOLinks");
            ButtonTool tbQLetters = new ButtonTool("SwitchToQLetters");
            ButtonTool tbQLabels = new ButtonTool("SwitchToQLabels");
            ButtonTool tbCC = new ButtonTool("SwitchToCC");
            ButtonTool tbMessages = new ButtonTool("SwitchToMessages");
            ButtonTool tbMedAlerts = new ButtonTool("MedAlertsMenuItem");
            ButtonTool tbRx = new ButtonTool("SwitchToRx");
            ButtonTool tbJournal = new ButtonTool("SwitchToJournal");
            ButtonTool tbDocCenter = new ButtonTool("SwitchToDocCenter");
            ButtonTool tbTreatMan = new ButtonTool("SwitchToTreatMan");
            ButtonTool tbLabMan = new ButtonTool("SwitchToLabMan");
            ButtonTool tbEDex = new ButtonTool("SwitchToEDex");
            ButtonTool tbKnowledgebase = new ButtonTool("KnowledgebaseToolBarItem");
            UltraToolbar patientInfoToolbar = new UltraToolbar("Patient Info");
            ButtonTool tbSelectPat = new ButtonTool("SelectPatMenuItem");
            ButtonTool tbPatAlerts = new ButtonTool("PatAlertsMenuItem");
            ButtonTool tbPatPict = new ButtonTool("PatPictMenuItem");
            ButtonTool tbPatRef = new ButtonTool("PatRefMenuItem");
            ButtonTool tbMoreInfo = new ButtonTool("MoreInfoMenuItem");
            LabelTool tbPatientName = new LabelTool("PatientNameToolbarItem");
            UltraToolbar questionnaireToolbar = new UltraToolbar("Questionnaire");
            ButtonTool tbRefresh = new ButtonTool("RefreshMenuItem");
            PopupMenuTool tbPrint = new PopupMenuTool("PrintMenuItem");
            ButtonTool tbSelProviderStaff = new ButtonTool("SelProviderStaffMenuItem");
            ButtonTool tbManNewResp = new ButtonTool("ManNewRespMenuItem");
            ButtonTool tbUpdPatInfo = new ButtonTool("UpdPatInfoMenuItem");
            ButtonTool tbNewResp = new ButtonTool("NewRespMenuItem");
            ButtonTool tbEditResp = new ButtonTool("EditRespMenuItem");
            ButtonTool tbMoveResp = new ButtonTool("MoveRespMenuItem");
            ButtonTool tbDelResp = new ButtonTool("DelRespMenuItem");
            ButtonTool tbQuestSig = new ButtonTool("QuestSigMenuItem");
            StateButtonTool tbListAll = new StateButtonTool("ListAllMenuItem", "");
            ButtonTool tbViewMode = new ButtonTool("ViewModeMenuItem");
            StateButtonTool tbViewQ = new StateButtonTool("ViewQMenuItem", "");
            UltraToolbar mainMenuToolbar = new UltraToolbar("QuestionnaireMainMenu");
            PopupMenuTool tbFile = new PopupMenuTool("File");
            PopupMenuTool tbEdit = new PopupMenuTool("Edit");
            PopupMenuTool tbView = new PopupMenuTool("View");
            PopupMenuTool tbHelp = new PopupMenuTool("Help");
            ButtonTool chartTool = new ButtonTool("SwitchToChart");
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            ButtonTool famFileTool = new ButtonTool("SwitchToFamFile");
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            ButtonTool ledgerTool = new ButtonTool("SwitchToLedger");
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            ButtonTool apptTool = new ButtonTool("SwitchToAppt");
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            ButtonTool officeTool = new ButtonTool("SwitchToOffice");
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            ButtonTool bridaToTool = new ButtonTool("SwitchToBridaTo");
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            ButtonTool rallatoLinksTool = new ButtonTool("SwitchToRALLATOLinks");
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            ButtonTool qLettersTool = new ButtonTool("SwitchToQLetters");
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            ButtonTool qLabelsTool = new ButtonTool("SwitchToQLabels");
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            ButtonTool ccTool = new ButtonTool("SwitchToCC");
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            ButtonTool messagesTool = new ButtonTool("SwitchToMessages");
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            ButtonTool rxTool = new ButtonTool("SwitchToRx");
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            ButtonTool journalTool = new ButtonTool("SwitchToJournal");
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            ButtonTool docCenterTool = new ButtonTool("SwitchToDocCenter");
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            ButtonTool treatManTool = new ButtonTool("SwitchToTreatMan");
            Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
            ButtonTool labManTool = new ButtonTool("SwitchToLabMan");
            Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
            ButtonTool selectPatTool = new ButtonTool("SelectPatMenuItem");
            Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
            ButtonTool medAlertsTool = new ButtonTool("MedAlertsMenuItem");
            Infragistics.Win.Appearance appearance34 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance35 = new Infragistics.Win.Appearance();
            ButtonTool patAlertsTool = new ButtonTool("PatAlertsMenuItem");
            Infragistics.Win.Appearance appearance36 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance37 = new Infragistics.Win.Appearance();
            ButtonTool patPictTool = new ButtonTool("PatPictMenuItem");
            Infragistics.Win.Appearance appearance38 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance39 = new Infragistics.Win.Appearance();
            ButtonTool patRefTool = new ButtonTool("PatRefMenuItem");
            Infragistics.Win.Appearance appearance40 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance41 = new Infragistics.Win.Appearance();
            ButtonTool moreInfoTool = new ButtonTool("MoreInfoMenuItem");
            Infragistics.Win.Appearance appearance42 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance43 = new Infragistics.Win.Appearance();
            ButtonTool refreshTool = new ButtonTool("RefreshMenuItem");
            Infragistics.Win.Appearance appearance44 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance45 = new Infragistics.Win.Appearance();
            ButtonTool selProviderStaffTool = new ButtonTool("SelProviderStaffMenuItem");
            Infragistics.Win.Appearance appearance48 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance49 = new Infragistics.Win.Appearance();
            ButtonTool manNewRespTool = new ButtonTool("ManNewRespMenuItem");
            Infragistics.Win.Appearance appearance50 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance51 = new Infragistics.Win.Appearance();
            ButtonTool updPatInfoTool = new ButtonTool("UpdPatInfoMenuItem");
            Infragistics.Win.Appearance appearance52 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance53 = new Infragistics.Win.Appearance();
            ButtonTool newRespTool = new ButtonTool("NewRespMenuItem");
            Infragistics.Win.Appearance appearance54 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance55 = new Infragistics.Win.Appearance();
            ButtonTool editRespTool = new ButtonTool("EditRespMenuItem");
            Infragistics.Win.Appearance appearance56 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance57 = new Infragistics.Win.Appearance();
            ButtonTool moveRespTool = new ButtonTool("MoveRespMenuItem");
            Infragistics.Win.Appearance appearance58 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance59 = new Infragistics.Win.Appearance();
            ButtonTool delRespTool = new ButtonTool("DelRespMenuItem");
            Infragistics.Win.Appearance appearance60 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance61 = new Infragistics.Win.Appearance();
            ButtonTool questSigTool = new ButtonTool("QuestSigMenuItem");
            Infragistics.Win.Appearance appearance62 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance63 = new Infragistics.Win.Appearance();
            ButtonTool viewModeTool = new ButtonTool("ViewModeMenuItem");
            Infragistics.Win.Appearance appearance64 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance65 = new Infragistics.Win.Appearance();
            PopupMenuTool fileMenu = new PopupMenuTool("File");
            ButtonTool fileSelectPat = new ButtonTool("SelectPatMenuItem");
            ButtonTool fileSelProviderStaff = new ButtonTool("SelProviderStaffMenuItem");
            ButtonTool fileClear = new ButtonTool("ClearMenuItem");
            ButtonTool fileRefresh = new ButtonTool("RefreshMenuItem");
            PopupMenuTool filePrint = new PopupMenuTool("PrintMenuItem");
            PopupMenuTool fileSwitchTo = new PopupMenuTool("SwitchToMenuItem");
            ButtonTool fileExit = new ButtonTool("ExitMenuItem");
            PopupMenuTool editMenu = new PopupMenuTool("Edit");
            ButtonTool editManNewResp = new ButtonTool("ManNewRespMenuItem");
            ButtonTool editUpdPatInfo = new ButtonTool("UpdPatInfoMenuItem");
            ButtonTool editNewResp = new ButtonTool("NewRespMenuItem");
            ButtonTool editEditResp = new ButtonTool("EditRespMenuItem");
            ButtonTool editMoveResp = new ButtonTool("MoveRespMenuItem");
            ButtonTool editDelResp = new ButtonTool("DelRespMenuItem");
            ButtonTool editQuestSig = new ButtonTool("QuestSigMenuItem");
            ButtonTool editUpdateWebResp = new ButtonTool("UpdateWebResponses");
            ButtonTool editUpdateAllWebResp = new ButtonTool("UpdateAllWebResponses");
            ButtonTool editQuestSetup = new ButtonTool("QuestionnaireSetupMenuItem");
            PopupMenuTool viewMenu = new PopupMenuTool("View");
            StateButtonTool viewListAll = new StateButtonTool("ListAllMenuItem", "");
            ButtonTool viewViewMode = new ButtonTool("ViewModeMenuItem");
            StateButtonTool viewViewQ = new StateButtonTool("ViewQMenuItem", "");
            PopupMenuTool viewToolbars = new PopupMenuTool("Toolbars");
            PopupMenuTool helpMenu = new PopupMenuTool("Help");
            ButtonTool helpKnowledgebase = new ButtonTool("KnowledgebaseMenuItem");
            ButtonTool helpContents = new ButtonTool("ContentsMenuItem");
            ButtonTool helpChat = new ButtonTool("ChatWithSupportMenuItem");
            ButtonTool helpRemoteAssistance = new ButtonTool("Remote Assistance");
            ButtonTool helpEnhancementRequest = new ButtonTool("EnhancementRequestMenuItem");
            ButtonTool helpAbout = new ButtonTool("AboutMenuItem");
            ButtonTool clearTool = new ButtonTool("ClearMenuItem");
            PopupMenuTool switchToMenu = new PopupMenuTool("SwitchToMenuItem");
            ButtonTool switchChart = new ButtonTool("SwitchToChart");
            ButtonTool switchFamFile = new ButtonTool("SwitchToFamFile");
            ButtonTool switchLedger = new ButtonTool("SwitchToLedger");
            ButtonTool switchAppt = new ButtonTool("SwitchToAppt");
            ButtonTool switchOffice = new ButtonTool("SwitchToOffice");
            ButtonTool switchEDex = new ButtonTool("SwitchToEDex");
            ButtonTool switchBridaTo = new ButtonTool("SwitchToBridaTo");
            ButtonTool switchRALLATOLinks = new ButtonTool("SwitchToRALLATOLinks");
            ButtonTool switchQLetters = new ButtonTool("SwitchToQLetters");
            ButtonTool switchQLabels = new ButtonTool("SwitchToQLabels");
            ButtonTool switchCC = new ButtonTool("SwitchToCC");
            ButtonTool switchMessages = new ButtonTool("SwitchToMessages");
            ButtonTool switchMedAlerts = new ButtonTool("MedAlertsMenuItem");
            ButtonTool switchRx = new ButtonTool("SwitchToRx");
            ButtonTool switchJournal = new ButtonTool("SwitchToJournal");
            ButtonTool switchDocCenter = new ButtonTool("SwitchToDocCenter");
            ButtonTool switchTreatMan = new ButtonTool("SwitchToTreatMan");
            ButtonTool switchLabMan = new ButtonTool("SwitchToLabMan");
            ButtonTool exitTool = new ButtonTool("ExitMenuItem");
            PopupMenuTool selSignDeviceMenu = new PopupMenuTool("SelSignDeviceMenuItem");
            PopupMenuTool toolbarsMenu = new PopupMenuTool("Toolbars");
            StateButtonTool toolbarsRallatoModules = new StateButtonTool("RallatoModulesToolbarMenuItem", "");
            StateButtonTool toolbarsQuestModule = new StateButtonTool("QuestModuleToolbarMenuItem", "");
            StateButtonTool toolbarsPatInfo = new StateButtonTool("PatInfoToolbarMenuItem", "");
            ButtonTool toolbarsCustomize = new ButtonTool("CustToolbarsMenuItem");
            ButtonTool contentsTool = new ButtonTool("ContentsMenuItem");
            ButtonTool aboutTool = new ButtonTool("AboutMenuItem");
            LabelTool patientNameTool = new LabelTool("PatientNameToolbarItem");
            Infragistics.Win.Appearance patientNameLargeAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance patientNameLargeToolbarAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance patientNameSmallAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance patientNameSmallToolbarAppearance = new Infragistics.Win.Appearance();
            ButtonTool custToolbarsTool = new ButtonTool("CustToolbarsMenuItem");
            StateButtonTool rallatoModulesToolbarTool = new StateButtonTool("RallatoModulesToolbarMenuItem", "");
            StateButtonTool questModuleToolbarTool = new StateButtonTool("QuestModuleToolbarMenuItem", "");
            StateButtonTool patInfoToolbarTool = new StateButtonTool("PatInfoToolbarMenuItem", "");
            StateButtonTool listAllTool = new StateButtonTool("ListAllMenuItem", "");
            Infragistics.Win.Appearance appearance70 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance71 = new Infragistics.Win.Appearance();
            StateButtonTool viewQTool = new StateButtonTool("ViewQMenuItem", "");
            Infragistics.Win.Appearance appearance72 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance73 = new Infragistics.Win.Appearance();
            ButtonTool questSetupTool = new ButtonTool("QuestionnaireSetupMenuItem");
            ButtonTool updateWebRespTool = new ButtonTool("UpdateWebResponses");
            ButtonTool updateAllWebRespTool = new ButtonTool("UpdateAllWebResponses");
            ButtonTool knowledgebaseTool = new ButtonTool("KnowledgebaseMenuItem");
            ButtonTool onDemandTrainingTool = new ButtonTool("OnDemandTrainingMenuItem");
            ButtonTool enhancementRequestTool = new ButtonTool("EnhancementRequestMenuItem");
            ButtonTool chatWithSupportTool = new ButtonTool("ChatWithSupportMenuItem");
            ButtonTool eDexTool = new ButtonTool("SwitchToEDex");
            Infragistics.Win.Appearance appearance84 = new Infragistics.Win.Appearance();
            ButtonTool printSelectedFormTool = new ButtonTool("PrintSelectedForm");
            ButtonTool printBlankFormTool = new ButtonTool("PrintBlankForm");
            PopupMenuTool printMenu = new PopupMenuTool("PrintMenuItem");
            Infragistics.Win.Appearance appearance46 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance47 = new Infragistics.Win.Appearance();
            ButtonTool printSelectedForm = new ButtonTool("PrintSelectedForm");
            ButtonTool printBlankForm = new ButtonTool("PrintBlankForm");
            ButtonTool remoteAssistanceTool = new ButtonTool("Remote Assistance");
            ButtonTool knowledgebaseToolbarTool = new ButtonTool("KnowledgebaseToolBarItem");
            Infragistics.Win.Appearance appearance90 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance89 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QManagerForm));
            this.QManagerForm_Fill_Panel = new Panel();
            this.splitContainer1 = new SplitContainer();
            this.providerPanel = new Panel();
            this.providerListView = new WelvavelControl();
            this.prFormNameColumn = new OLVColumn();
            this.prPatientNameColumn = new OLVColumn();
            this.prResponseDateColumn = new OLVColumn();
            this.prExpirationDateColumn = new OLVColumn();
            this.prSignedColumn = new OLVColumn();
            this.prCategoryColumn = new OLVColumn();
            this.provDatePanel = new Panel();
            this.provSinceDatePKR = new RallatoDateTimePicker();
            this.label2 = new Label();
            this.manageRespPanel = new Panel();
            this.manageRespListView = new WelvavelControl();
            this.mrResponseDateColumn = new OLVColumn();
            this.mrPatientNameColumn = new OLVColumn();
            this.mrNewPatientColumn = new OLVColumn();
            this.mrFormNameColumn = new OLVColumn();
            this.mrUpdatePatInfoColumn = new OLVColumn();
            this.mrSignedColumn = new OLVColumn();
            this.mrCategoryColumn = new OLVColumn();
            this.mrProviderColumn = new OLVColumn();
            this.mrWebColumn = new OLVColumn();
            this.manageRespDatePanel = new Panel();
            this.searchBar1 = new SearchBar();
            this.specificDatePKR = new RallatoDateTimePicker();
            this.sinceDateCMB = new ComboBox();
            this.label1 = new Label();
            this.patientPanel = new Panel();
            this.patientListView = new WelvavelControl();
            this.formNameColumn = new OLVColumn();
            this.responseDateColumn = new OLVColumn();
            this.expirationColumn = new OLVColumn();
            this.updatePIColumn = new OLVColumn();
            this.signedColumn = new OLVColumn();
            this.categoryColumn = new OLVColumn();
            this.provSignColumn = new OLVColumn();
            this.webBrowser = new RallatoWebBrowser();
            this._QManagerForm_Toolbars_Dock_Area_Left = new UltraToolbarsDockArea();
            this.QuestionnaireTbManager = new UltraToolbarsManager(this.components);
            this._QManagerForm_Toolbars_Dock_Area_Right = new UltraToolbarsDockArea();
            this._QManagerForm_Toolbars_Dock_Area_Top = new UltraToolbarsDockArea();
            this._QManagerForm_Toolbars_Dock_Area_Bottom = new UltraToolbarsDockArea();
            this.cachedProgNotesReport1 = new CachedProgNotesReport();
            this.QManagerForm_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.splitContainer1).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.providerPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.providerListView).BeginInit();
            this.provDatePanel.SuspendLayout();
            this.manageRespPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.manageRespListView).BeginInit();
            this.manageRespDatePanel.SuspendLayout();
            this.patientPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.patientListView).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.QuestionnaireTbManager).BeginInit();
            this.SuspendLayout();
            // 
            // QManagerForm_Fill_Panel
            // 
            this.QManagerForm_Fill_Panel.Controls.Add(this.splitContainer1);
            this.QManagerForm_Fill_Panel.Cursor = Cursors.Default;
            this.QManagerForm_Fill_Panel.Dock = DockStyle.Fill;
            this.QManagerForm_Fill_Panel.Location = new Point(0, 114);
            this.QManagerForm_Fill_Panel.Name = "QManagerForm_Fill_Panel";
            this.QManagerForm_Fill_Panel.Size = new Size(1220, 581);
            this.QManagerForm_Fill_Panel.TabIndex = 0;
            // 
            // splitContainer1
            // 
            this.splitContainer1.BorderStyle = BorderStyle.Fixed3D;
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.Location = new Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.providerPanel);
            this.splitContainer1.Panel1.Controls.Add(this.manageRespPanel);
            this.splitContainer1.Panel1.Controls.Add(this.patientPanel);
            this.splitContainer1.Panel2.Controls.Add(this.webBrowser);
            this.splitContainer1.Size = new Size(1220, 581);
            this.splitContainer1.SplitterDistance = 714;
            this.splitContainer1.TabIndex = 0;
            // 
            // providerPanel
            // 
            this.providerPanel.Controls.Add(this.providerListView);
            this.providerPanel.Controls.Add(this.provDatePanel);
            this.providerPanel.Dock = DockStyle.Fill;
            this.providerPanel.Location = new Point(0, 241);
            this.providerPanel.Name = "providerPanel";
            this.providerPanel.Size = new Size(710, 74);
            this.providerPanel.TabIndex = 2;
            // 
            // providerListView
            // 
            this.providerListView.AllColumns.Add(this.prFormNameColumn);
            this.providerListView.AllColumns.Add(this.prPatientNameColumn);
            this.providerListView.AllColumns.Add(this.prResponseDateColumn);
            this.providerListView.AllColumns.Add(this.prExpirationDateColumn);
            this.providerListView.AllColumns.Add(this.prSignedColumn);
            this.providerListView.AllColumns.Add(this.prCategoryColumn);
            this.providerListView.CellEditEnterChangesRows = true;
            this.providerListView.CheckBoxes = false;
            this.providerListView.Columns.AddRange(new ColumnHeader[] {
                this.prFormNameColumn,
                this.prPatientNameColumn,
                this.prResponseDateColumn,
                this.prExpirationDateColumn,
                this.prSignedColumn});
            this.providerListView.Cursor = Cursors.Default;
            this.providerListView.Dock = DockStyle.Fill;
            this.providerListView.FullRowSelect = true;
            this.providerListView.GrandTotalTextDefault = null;
            this.providerListView.HeaderStyle = ColumnHeaderStyle.Clickable;
            this.providerListView.Location = new Point(0, 38);
            this.providerListView.LowLevelScroll = new Point(0, 0);
            this.providerListView.Margin = new Padding(5, 5, 5, 5);
            this.providerListView.MultiRowSelect = false;
            this.providerListView.Name = "providerListView";
            this.providerListView.ShowCommandMenuOnRightClick = true;
            this.providerListView.ShowGroups = true;
            this.providerListView.ShowItemCountOnGroups = true;
            this.providerListView.Size = new Size(710, 36);
            this.providerListView.SubTotalTextDefault = null;
            this.providerListView.TabIndex = 1;
            this.providerListView.TileSize = new Size(0, 0);
            this.providerListView.View = System.Windows.Forms.View.Details;
            // 
            // prFormNameColumn
            // 
            this.prFormNameColumn.AspectName = "FormName";
            this.prFormNameColumn.FillsFreeSpace = true;
            this.prFormNameColumn.MinimumWidth = 90;
            this.prFormNameColumn.Text = "Form Name";
            this.prFormNameColumn.Width = 376;
            // 
            // prPatientNameColumn
            // 
            this.prPatientNameColumn.AspectName = "PatientName";
            this.prPatientNameColumn.MinimumWidth = 90;
            this.prPatientNameColumn.Text = "Patient Name";
            this.prPatientNameColumn.Width = 90;
            // 
            // prResponseDateColumn
            // 
            this.prResponseDateColumn.AspectName = "ResponseDate";
            this.prResponseDateColumn.MinimumWidth = 90;
            this.prResponseDateColumn.Text = "Response Date";
            this.prResponseDateColumn.Width = 90;
            // 
            // prExpirationDateColumn
            // 
            this.prExpirationDateColumn.AspectName = "ExpirationDate";
            this.prExpirationDateColumn.MinimumWidth = 90;
            this.prExpirationDateColumn.Text = "Expiration Date";
            this.prExpirationDateColumn.Width = 90;
            // 
            // prSignedColumn
            // 
            this.prSignedColumn.MinimumWidth = 60;
            this.prSignedColumn.Text = "Signed";
            // 
            // prCategoryColumn
            // 
            this.prCategoryColumn.AspectName = "CategoryId";
            this.prCategoryColumn.DisplayIndex = 5;
            this.prCategoryColumn.IsVisible = false;
            this.prCategoryColumn.MinimumWidth = 60;
            this.prCategoryColumn.Text = "Category";
            // 
            // provDatePanel
            // 
            this.provDatePanel.BackColor = SystemColors.Control;
            this.provDatePanel.Controls.Add(this.provSinceDatePKR);
            this.provDatePanel.Controls.Add(this.label2);
            this.provDatePanel.Dock = DockStyle.Top;
            this.provDatePanel.Location = new Point(0, 0);
            this.provDatePanel.Name = "provDatePanel";
            this.provDatePanel.Size = new Size(710, 38);
            this.provDatePanel.TabIndex = 0;
            // 
            // provSinceDatePKR
            // 
            this.provSinceDatePKR.Checked = true;
            this.provSinceDatePKR.CustomFormat = "";
            this.provSinceDatePKR.Format = DateTimePickerFormat.Short;
            this.provSinceDatePKR.Location = new Point(201, 10);
            this.provSinceDatePKR.Margin = new Padding(4, 5, 4, 5);
            this.provSinceDatePKR.MaxValue = new DateTime(9998, 12, 31, 0, 0, 0, 0);
            this.provSinceDatePKR.MinValue = new DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.provSinceDatePKR.Name = "provSinceDatePKR";
            this.provSinceDatePKR.ShowCheckBox = false;
            this.provSinceDatePKR.Size = new Size(101, 22);
            this.provSinceDatePKR.TabIndex = 1;
            this.provSinceDatePKR.Value = new DateTime(2016, 2, 11, 14, 17, 22, 178);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(10, 12);
            this.label2.Name = "label2";
            this.label2.Size = new Size(191, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Show signed provider responses since:";
            // 
            // manageRespPanel
            // 
            this.manageRespPanel.Controls.Add(this.manageRespListView);
            this.manageRespPanel.Controls.Add(this.manageRespDatePanel);
            this.manageRespPanel.Dock = DockStyle.Bottom;
            this.manageRespPanel.Location = new Point(0, 315);
            this.manageRespPanel.Name = "manageRespPanel";
            this.manageRespPanel.Size = new Size(710, 262);
            this.manageRespPanel.TabIndex = 1;
            // 
            // manageRespListView
            // 
            this.manageRespListView.AllColumns.Add(this.mrResponseDateColumn);
            this.manageRespListView.AllColumns.Add(this.mrPatientNameColumn);
            this.manageRespListView.AllColumns.Add(this.mrNewPatientColumn);
            this.manageRespListView.AllColumns.Add(this.mrFormNameColumn);
            this.manageRespListView.AllColumns.Add(this.mrUpdatePatInfoColumn);
            this.manageRespListView.AllColumns.Add(this.mrSignedColumn);
            this.manageRespListView.AllColumns.Add(this.mrCategoryColumn);
            this.manageRespListView.AllColumns.Add(this.mrProviderColumn);
            this.manageRespListView.AllColumns.Add(this.mrWebColumn);
            this.manageRespListView.CellEditEnterChangesRows = true;
            this.manageRespListView.CheckBoxes = false;
            this.manageRespListView.Columns.AddRange(new ColumnHeader[] {
                this.mrResponseDateColumn,
                this.mrPatientNameColumn,
                this.mrNewPatientColumn,
                this.mrFormNameColumn,
                this.mrUpdatePatInfoColumn,
                this.mrSignedColumn});
            this.manageRespListView.Cursor = Cursors.Default;
            this.manageRespListView.Dock = DockStyle.Fill;
            this.manageRespListView.FullRowSelect = true;
            this.manageRespListView.GrandTotalTextDefault = null;
            this.manageRespListView.HeaderStyle = ColumnHeaderStyle.Clickable;
            this.manageRespListView.Location = new Point(0, 39);
            this.manageRespListView.LowLevelScroll = new Point(0, 0);
            this.manageRespListView.Margin = new Padding(5, 5, 5, 5);
            this.manageRespListView.MultiRowSelect = false;
            this.manageRespListView.Name = "manageRespListView";
            this.manageRespListView.ShowCommandMenuOnRightClick = true;
            this.manageRespListView.ShowGroups = false;
            this.manageRespListView.Size = new Size(710, 223);
            this.manageRespListView.SubTotalTextDefault = null;
            this.manageRespListView.TabIndex = 1;
            this.manageRespListView.TileSize = new Size(0, 0);
            this.manageRespListView.View = System.Windows.Forms.View.Details;
            // 
            // mrResponseDateColumn
            // 
            this.mrResponseDateColumn.AspectName = "ResponseDate";
            this.mrResponseDateColumn.AspectToStringFormat = "{0:d}";
            this.mrResponseDateColumn.IsEditable = false;
            this.mrResponseDateColumn.MinimumWidth = 90;
            this.mrResponseDateColumn.Text = "Response Date";
            this.mrResponseDateColumn.Width = 90;
            // 
            // mrPatientNameColumn
            // 
            this.mrPatientNameColumn.AspectName = "PatientName";
            this.mrPatientNameColumn.IsEditable = false;
            this.mrPatientNameColumn.MinimumWidth = 90;
            this.mrPatientNameColumn.Text = "Patient Name";
            this.mrPatientNameColumn.Width = 90;
            // 
            // mrNewPatientColumn
            // 
            this.mrNewPatientColumn.AspectName = "IsNewPatient";
            this.mrNewPatientColumn.IsEditable = false;
            this.mrNewPatientColumn.MinimumWidth = 30;
            this.mrNewPatientColumn.Text = "NP";
            this.mrNewPatientColumn.TextAlign = HorizontalAlignment.Center;
            this.mrNewPatientColumn.Width = 30;
            // 
            // mrFormNameColumn
            // 
            this.mrFormNameColumn.AspectName = "FormName";
            this.mrFormNameColumn.FillsFreeSpace = true;
            this.mrFormNameColumn.IsEditable = false;
            this.mrFormNameColumn.MinimumWidth = 90;
            this.mrFormNameColumn.Text = "Form Name";
            this.mrFormNameColumn.UseInitialLetterForGroup = true;
            this.mrFormNameColumn.Width = 326;
            // 
            // mrUpdatePatInfoColumn
            // 
            this.mrUpdatePatInfoColumn.IsEditable = false;
            this.mrUpdatePatInfoColumn.MinimumWidth = 110;
            this.mrUpdatePatInfoColumn.Text = "Update Patient Info";
            this.mrUpdatePatInfoColumn.TextAlign = HorizontalAlignment.Center;
            this.mrUpdatePatInfoColumn.Width = 110;
            // 
            // mrSignedColumn
            // 
            this.mrSignedColumn.IsEditable = false;
            this.mrSignedColumn.MinimumWidth = 60;
            this.mrSignedColumn.Text = "Signed";
            this.mrSignedColumn.TextAlign = HorizontalAlignment.Center;
            // 
            // mrCategoryColumn
            // 
            this.mrCategoryColumn.DisplayIndex = 6;
            this.mrCategoryColumn.IsEditable = false;
            this.mrCategoryColumn.IsVisible = false;
            this.mrCategoryColumn.MinimumWidth = 60;
            this.mrCategoryColumn.Text = "Category";
            this.mrCategoryColumn.TextAlign = HorizontalAlignment.Center;
            // 
            // mrProviderColumn
            // 
            this.mrProviderColumn.AspectName = "ResponseSetProviderId";
            this.mrProviderColumn.DisplayIndex = 7;
            this.mrProviderColumn.IsEditable = false;
            this.mrProviderColumn.IsVisible = false;
            this.mrProviderColumn.MinimumWidth = 60;
            this.mrProviderColumn.Text = "Provider";
            this.mrProviderColumn.TextAlign = HorizontalAlignment.Center;
            // 
            // mrWebColumn
            // 
            this.mrWebColumn.AspectName = "IsWebResponse";
            this.mrWebColumn.DisplayIndex = 8;
            this.mrWebColumn.IsEditable = false;
            this.mrWebColumn.IsVisible = false;
            this.mrWebColumn.MinimumWidth = 50;
            this.mrWebColumn.Text = "Web";
            this.mrWebColumn.TextAlign = HorizontalAlignment.Center;
            this.mrWebColumn.Width = 50;
            // 
            // manageRespDatePanel
            // 
            this.manageRespDatePanel.BackColor = SystemColors.Control;
            this.manageRespDatePanel.Controls.Add(this.searchBar1);
            this.manageRespDatePanel.Controls.Add(this.specificDatePKR);
            this.manageRespDatePanel.Controls.Add(this.sinceDateCMB);
            this.manageRespDatePanel.Controls.Add(this.label1);
            this.manageRespDatePanel.Dock = DockStyle.Top;
            this.manageRespDatePanel.Location = new Point(0, 0);
            this.manageRespDatePanel.Name = "manageRespDatePanel";
            this.manageRespDatePanel.Size = new Size(710, 39);
            this.manageRespDatePanel.TabIndex = 0;
            // 
            // searchBar1
            // 
            this.searchBar1.BoundControl = this.manageRespListView;
            this.searchBar1.ClearSelectionOnSearch = true;
            this.searchBar1.CueText = "Search";
            this.searchBar1.Location = new Point(10, 9);
            this.searchBar1.Margin = new Padding(4, 5, 4, 5);
            this.searchBar1.Name = "searchBar1";
            this.searchBar1.Size = new Size(140, 20);
            this.searchBar1.TabIndex = 7;
            // 
            // specificDatePKR
            // 
            this.specificDatePKR.Checked = true;
            this.specificDatePKR.CustomFormat = "";
            this.specificDatePKR.Format = DateTimePickerFormat.Short;
            this.specificDatePKR.Location = new Point(400, 9);
            this.specificDatePKR.Margin = new Padding(4, 5, 4, 5);
            this.specificDatePKR.MaxValue = new DateTime(9998, 12, 31, 0, 0, 0, 0);
            this.specificDatePKR.MinValue = new DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.specificDatePKR.Name = "specificDatePKR";
            this.specificDatePKR.ShowCheckBox = false;
            this.specificDatePKR.Size = new Size(99, 22);
            this.specificDatePKR.TabIndex = 6;
            this.specificDatePKR.Value = new DateTime(2016, 2, 1, 14, 50, 2, 856);
            // 
            // sinceDateCMB
            // 
            this.sinceDateCMB.DropDownStyle = ComboBoxStyle.DropDownList;
            this.sinceDateCMB.FormattingEnabled = true;
            this.sinceDateCMB.Location = new Point(273, 9);
            this.sinceDateCMB.Name = "sinceDateCMB";
            this.sinceDateCMB.Size = new Size(121, 21);
            this.sinceDateCMB.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(158, 13);
            this.label1.Name = "label1";
            this.label1.Size = new Size(116, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Show responses since:";
            // 
            // patientPanel
            // 
            this.patientPanel.Controls.Add(this.patientListView);
            this.patientPanel.Dock = DockStyle.Top;
            this.patientPanel.Location = new Point(0, 0);
            this.patientPanel.Name = "patientPanel";
            this.patientPanel.Size = new Size(710, 241);
            this.patientPanel.TabIndex = 0;
            // 
            // patientListView
            // 
            this.patientListView.AllColumns.Add(this.formNameColumn);
            this.patientListView.AllColumns.Add(this.responseDateColumn);
            this.patientListView.AllColumns.Add(this.expirationColumn);
            this.patientListView.AllColumns.Add(this.updatePIColumn);
            this.patientListView.AllColumns.Add(this.signedColumn);
            this.patientListView.AllColumns.Add(this.categoryColumn);
            this.patientListView.AllColumns.Add(this.provSignColumn);
            this.patientListView.BackColor = SystemColors.Control;
            this.patientListView.CellEditEnterChangesRows = true;
            this.patientListView.CheckBoxes = false;
            this.patientListView.Columns.AddRange(new ColumnHeader[] {
                this.formNameColumn,
                this.responseDateColumn,
                this.expirationColumn,
                this.updatePIColumn,
                this.signedColumn});
            this.patientListView.Dock = DockStyle.Fill;
            this.patientListView.FullRowSelect = true;
            this.patientListView.GrandTotalTextDefault = null;
            this.patientListView.HeaderStyle = ColumnHeaderStyle.Clickable;
            this.patientListView.Location = new Point(0, 0);
            this.patientListView.LowLevelScroll = new Point(0, 0);
            this.patientListView.Margin = new Padding(5, 5, 5, 5);
            this.patientListView.MultiRowSelect = false;
            this.patientListView.Name = "patientListView";
            this.patientListView.ShowCommandMenuOnRightClick = true;
            this.patientListView.ShowGroups = true;
            this.patientListView.Size = new Size(710, 241);
            this.patientListView.SubTotalTextDefault = null;
            this.patientListView.TabIndex = 0;
            this.patientListView.TileSize = new Size(0, 0);
            this.patientListView.View = System.Windows.Forms.View.Details;
            this.patientListView.FormatCell += new EventHandler<FormatCellEventArgs>(this.patientListView_FormatCell);
            // 
            // formNameColumn
            // 
            this.formNameColumn.AspectName = "FormName";
            this.formNameColumn.FillsFreeSpace = true;
            this.formNameColumn.IsEditable = false;
            this.formNameColumn.MinimumWidth = 90;
            this.formNameColumn.Text = "Form Name";
            this.formNameColumn.UseInitialLetterForGroup = true;
            this.formNameColumn.Width = 356;
            // 
            // responseDateColumn
            // 
            this.responseDateColumn.AspectName = "ResponseDate";
            this.responseDateColumn.HeaderTextAlign = HorizontalAlignment.Center;
            this.responseDateColumn.IsEditable = false;
            this.responseDateColumn.MinimumWidth = 3;
            this.responseDateColumn.Text = "Response Date";
            this.responseDateColumn.TextAlign = HorizontalAlignment.Center;
            this.responseDateColumn.Width = 90;
            // 
            // expirationColumn
            // 
            this.expirationColumn.AspectName = "Expiration";
            this.expirationColumn.HeaderTextAlign = HorizontalAlignment.Center;
            this.expirationColumn.IsEditable = false;
            this.expirationColumn.MinimumWidth = 3;
            this.expirationColumn.Text = "Expiration Date";
            this.expirationColumn.TextAlign = HorizontalAlignment.Center;
            this.expirationColumn.Width = 90;
            // 
            // updatePIColumn
            // 
            this.updatePIColumn.AspectName = "UpdatePatientInformation";
            this.updatePIColumn.HeaderTextAlign = HorizontalAlignment.Center;
            this.updatePIColumn.IsEditable = false;
            this.updatePIColumn.MinimumWidth = 3;
            this.updatePIColumn.Text = "Update Patient Info";
            this.updatePIColumn.TextAlign = HorizontalAlignment.Center;
            this.updatePIColumn.Width = 110;
            this.updatePIColumn.WordWrap = true;
            // 
            // signedColumn
            // 
            this.signedColumn.AspectName = "PatSignatureId";
            this.signedColumn.HeaderTextAlign = HorizontalAlignment.Center;
            this.signedColumn.IsEditable = false;
            this.signedColumn.MinimumWidth = 3;
            this.signedColumn.Text = "Signed";
            this.signedColumn.TextAlign = HorizontalAlignment.Center;
            // 
            // categoryColumn
            // 
            this.categoryColumn.AspectName = "CategoryId";
            this.categoryColumn.DisplayIndex = 5;
            this.categoryColumn.HeaderTextAlign = HorizontalAlignment.Center;
            this.categoryColumn.IsEditable = false;
            this.categoryColumn.IsVisible = false;
            this.categoryColumn.MinimumWidth = 3;
            this.categoryColumn.Text = "Category";
            this.categoryColumn.TextAlign = HorizontalAlignment.Center;
            // 
            // provSignColumn
            // 
            this.provSignColumn.AspectName = "ResponseSetProviderId";
            this.provSignColumn.DisplayIndex = 6;
            this.provSignColumn.IsVisible = false;
            this.provSignColumn.MinimumWidth = 3;
            this.provSignColumn.Text = "Provider";
            // 
            // webBrowser
            // 
            this.webBrowser.AutoZoom = true;
            this.webBrowser.Dock = DockStyle.Fill;
            this.webBrowser.Location = new Point(0, 0);
            this.webBrowser.MinimumSize = new Size(20, 20);
            this.webBrowser.Name = "webBrowser";
            this.webBrowser.PageWidth = 816;
            this.webBrowser.Size = new Size(498, 577);
            this.webBrowser.TabIndex = 0;
            // 
            // _QManagerForm_Toolbars_Dock_Area_Left
            // 
            this._QManagerForm_Toolbars_Dock_Area_Left.AccessibleRole = AccessibleRole.Grouping;
            this._QManagerForm_Toolbars_Dock_Area_Left.BackColor = SystemColors.ButtonFace;
            this._QManagerForm_Toolbars_Dock_Area_Left.DockedPosition = DockedPosition.Left;
            this._QManagerForm_Toolbars_Dock_Area_Left.ForeColor = SystemColors.ControlText;
            this._QManagerForm_Toolbars_Dock_Area_Left.Location = new Point(0, 114);
            this._QManagerForm_Toolbars_Dock_Area_Left.Name = "_QManagerForm_Toolbars_Dock_Area_Left";
            this._QManagerForm_Toolbars_Dock_Area_Left.Size = new Size(0, 581);
            this._QManagerForm_Toolbars_Dock_Area_Left.ToolbarsManager = this.QuestionnaireTbManager;
            // 
            // QuestionnaireTbManager
            // 
            toolbarsAppearance.BackColor = SystemColors.ButtonFace;
            toolbarsAppearance.BackColor2 = SystemColors.ControlLight;
            toolbarsAppearance.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            this.QuestionnaireTbManager.Appearance = toolbarsAppearance;
            this.QuestionnaireTbManager.DesignerFlags = 1;
            this.QuestionnaireTbManager.DockWithinContainer = this;
            this.QuestionnaireTbManager.DockWithinContainerBaseType = typeof(Form);
            this.QuestionnaireTbManager.ImageSizeSmall = new Size(26, 26);
            menuAppearance.BackColor = SystemColors.Menu;
            menuAppearance.BackGradientStyle = Infragistics.Win.GradientStyle.None;
            this.QuestionnaireTbManager.MenuSettings.Appearance = menuAppearance;
            this.QuestionnaireTbManager.ShowFullMenusDelay = 500;
            mainModulesToolbar.DockedColumn = 0;
            mainModulesToolbar.DockedRow = 1;
            mainModulesToolbar.FloatingSize = new Size(681, 32);
            tbEDex.Tag = "153";
            tbKnowledgebase.Tag = "226";
            mainModulesToolbar.NonInheritedTools.AddRange(new ToolBase[] {
                tbChart,
                tbFamFile,
                tbLedger,
                tbAppt,
                tbOffice,
                tbBridaTo,
                tbRALLATOLinks,
                tbQLetters,
                tbQLabels,
                tbCC,
                tbMessages,
                tbMedAlerts,
                tbRx,
                tbJournal,
                tbDocCenter,
                tbTreatMan,
                tbLabMan,
                tbEDex,
                tbKnowledgebase});
            mainModulesToolbar.Text = "Pelnero Modules";
            patientInfoToolbar.DockedColumn = 1;
            patientInfoToolbar.DockedRow = 1;
            patientInfoToolbar.FloatingLocation = new Point(1263, 199);
            patientInfoToolbar.FloatingSize = new Size(352, 54);
            patientInfoToolbar.NonInheritedTools.AddRange(new ToolBase[] {
                tbSelectPat,
                tbPatAlerts,
                tbPatPict,
                tbPatRef,
                tbMoreInfo,
                tbPatientName});
            patientInfoToolbar.Text = "Patient Infomation";
            questionnaireToolbar.DockedColumn = 0;
            questionnaireToolbar.DockedRow = 2;
            tbSelProviderStaff.InstanceProps.IsFirstInGroup = true;
            tbManNewResp.InstanceProps.IsFirstInGroup = true;
            tbNewResp.InstanceProps.IsFirstInGroup = true;
            tbQuestSig.InstanceProps.IsFirstInGroup = true;
            tbListAll.InstanceProps.IsFirstInGroup = true;
            tbViewQ.Checked = true;
            questionnaireToolbar.NonInheritedTools.AddRange(new ToolBase[] {
                tbRefresh,
                tbPrint,
                tbSelProviderStaff,
                tbManNewResp,
                tbUpdPatInfo,
                tbNewResp,
                tbEditResp,
                tbMoveResp,
                tbDelResp,
                tbQuestSig,
                tbListAll,
                tbViewMode,
                tbViewQ});
            questionnaireToolbar.Text = "Questionnaire Module";
            mainMenuToolbar.DockedColumn = 0;
            mainMenuToolbar.DockedRow = 0;
            mainMenuToolbar.IsMainMenuBar = true;
            mainMenuToolbar.NonInheritedTools.AddRange(new ToolBase[] {
                tbFile,
                tbEdit,
                tbView,
                tbHelp});
            mainMenuToolbar.Settings.ToolDisplayStyle = ToolDisplayStyle.TextOnlyInMenus;
            mainMenuToolbar.Text = "Questionnaire Main Menu";
            this.QuestionnaireTbManager.Toolbars.AddRange(new UltraToolbar[] {
                mainModulesToolbar,
                patientInfoToolbar,
                questionnaireToolbar,
                mainMenuToolbar});
            appearance1.Image = resources.GetObject("appearance1.Image");
            chartTool.SharedProps.AppearancesLarge.Appearance = appearance1;
            appearance2.Image = resources.GetObject("appearance2.Image");
            chartTool.SharedProps.AppearancesSmall.Appearance = appearance2;
            chartTool.SharedProps.Caption = "Patient &Chart";
            chartTool.SharedProps.Category = "SwitchToModules";
            chartTool.SharedProps.CustomizerCaption = "Patient Chart";
            appearance3.Image = resources.GetObject("appearance3.Image");
            famFileTool.SharedProps.AppearancesLarge.Appearance = appearance3;
            appearance4.Image = resources.GetObject("appearance4.Image");
            famFileTool.SharedProps.AppearancesSmall.Appearance = appearance4;
            famFileTool.SharedProps.Caption = "&Family File";
            famFileTool.SharedProps.Category = "SwitchToModules";
            famFileTool.SharedProps.CustomizerCaption = "Family File";
            appearance5.Image = resources.GetObject("appearance5.Image");
            ledgerTool.SharedProps.AppearancesLarge.Appearance = appearance5;
            appearance6.Image = resources.GetObject("appearance6.Image");
            ledgerTool.SharedProps.AppearancesSmall.Appearance = appearance6;
            ledgerTool.SharedProps.Caption = "&Ledger";
            ledgerTool.SharedProps.Category = "SwitchToModules";
            ledgerTool.SharedProps.CustomizerCaption = "Ledger";
            appearance7.Image = resources.GetObject("appearance7.Image");
            apptTool.SharedProps.AppearancesLarge.Appearance = appearance7;
            appearance8.Image = resources.GetObject("appearance8.Image");
            apptTool.SharedProps.AppearancesSmall.Appearance = appearance8;
            apptTool.SharedProps.Caption = "&Appointments";
            apptTool.SharedProps.Category = "SwitchToModules";
            apptTool.SharedProps.CustomizerCaption = "Appointments";
            appearance9.Image = resources.GetObject("appearance9.Image");
            officeTool.SharedProps.AppearancesSmall.Appearance = appearance9;
            officeTool.SharedProps.Caption = "&Office Manager";
            officeTool.SharedProps.Category = "SwitchToModules";
            officeTool.SharedProps.CustomizerCaption = "Office Manager";
            appearance10.Image = resources.GetObject("appearance10.Image");
            bridaToTool.SharedProps.AppearancesLarge.Appearance = appearance10;
            appearance11.Image = resources.GetObject("appearance11.Image");
            bridaToTool.SharedProps.AppearancesSmall.Appearance = appearance11;
            bridaToTool.SharedProps.Caption = "DX&Web";
            bridaToTool.SharedProps.Category = "SwitchToModules";
            bridaToTool.SharedProps.CustomizerCaption = "BridaTo";
            appearance12.Image = resources.GetObject("appearance12.Image");
            rallatoLinksTool.SharedProps.AppearancesLarge.Appearance = appearance12;
            appearance13.Image = resources.GetObject("appearance13.Image");
            rallatoLinksTool.SharedProps.AppearancesSmall.Appearance = appearance13;
            rallatoLinksTool.SharedProps.Caption = "Practic&e Links";
            rallatoLinksTool.SharedProps.Category = "SwitchToModules";
            rallatoLinksTool.SharedProps.CustomizerCaption = "Pelnero Links";
            appearance14.Image = resources.GetObject("appearance14.Image");
            qLettersTool.SharedProps.AppearancesLarge.Appearance = appearance14;
            appearance15.Image = resources.GetObject("appearance15.Image");
            qLettersTool.SharedProps.AppearancesSmall.Appearance = appearance15;
            qLettersTool.SharedProps.Caption = "Quic&k Letters";
            qLettersTool.SharedProps.Category = "SwitchToModules";
            appearance16.Image = resources.GetObject("appearance16.Image");
            qLabelsTool.SharedProps.AppearancesLarge.Appearance = appearance16;
            appearance17.Image = resources.GetObject("appearance17.Image");
            qLabelsTool.SharedProps.AppearancesSmall.Appearance = appearance17;
            qLabelsTool.SharedProps.Caption = "Quick La&bels";
            qLabelsTool.SharedProps.Category = "SwitchToModules";
            appearance18.Image = resources.GetObject("appearance18.Image");
            ccTool.SharedProps.AppearancesLarge.Appearance = appearance18;
            appearance19.Image = resources.GetObject("appearance19.Image");
            ccTool.SharedProps.AppearancesSmall.Appearance = appearance19;
            ccTool.SharedProps.Caption = "Conti&nuing Care...";
            ccTool.SharedProps.Category = "SwitchToModules";
            appearance20.Image = resources.GetObject("appearance20.Image");
            messagesTool.SharedProps.AppearancesLarge.Appearance = appearance20;
            appearance21.Image = resources.GetObject("appearance21.Image");
            messagesTool.SharedProps.AppearancesSmall.Appearance = appearance21;
            messagesTool.SharedProps.Caption = "Send Messa&ge...";
            messagesTool.SharedProps.Category = "SwitchToModules";
            appearance22.Image = resources.GetObject("appearance22.Image");
            rxTool.SharedProps.AppearancesLarge.Appearance = appearance22;
            appearance23.Image = resources.GetObject("appearance23.Image");
            rxTool.SharedProps.AppearancesSmall.Appearance = appearance23;
            rxTool.SharedProps.Caption = "&Prescriptions...";
            rxTool.SharedProps.Category = "SwitchToModules";
            appearance24.Image = resources.GetObject("appearance24.Image");
            journalTool.SharedProps.AppearancesLarge.Appearance = appearance24;
            appearance25.Image = resources.GetObject("appearance25.Image");
            journalTool.SharedProps.AppearancesSmall.Appearance = appearance25;
            journalTool.SharedProps.Caption = "Office &Journal";
            journalTool.SharedProps.Category = "SwitchToModules";
            appearance26.Image = resources.GetObject("appearance26.Image");
            docCenterTool.SharedProps.AppearancesLarge.Appearance = appearance26;
            appearance27.Image = resources.GetObject("appearance27.Image");
            docCenterTool.SharedProps.AppearancesSmall.Appearance = appearance27;
            docCenterTool.SharedProps.Caption = "&Document Center";
            docCenterTool.SharedProps.Category = "SwitchToModules";
            appearance28.Image = resources.GetObject("appearance28.Image");
            treatManTool.SharedProps.AppearancesLarge.Appearance = appearance28;
            appearance29.Image = resources.GetObject("appearance29.Image");
            treatManTool.SharedProps.AppearancesSmall.Appearance = appearance29;
            treatManTool.SharedProps.Caption = "&Treatment Manager";
            treatManTool.SharedProps.Category = "SwitchToModules";
            appearance30.Image = resources.GetObject("appearance30.Image");
            labManTool.SharedProps.AppearancesLarge.Appearance = appearance30;
            appearance31.Image = resources.GetObject("appearance31.Image");
            labManTool.SharedProps.AppearancesSmall.Appearance = appearance31;
            labManTool.SharedProps.Caption = "Lab Ca&se Manager";
            labManTool.SharedProps.Category = "SwitchToModules";
            appearance32.Image = resources.GetObject("appearance32.Image");
            selectPatTool.SharedProps.AppearancesLarge.Appearance = appearance32;
            appearance33.Image = resources.GetObject("appearance33.Image");
            selectPatTool.SharedProps.AppearancesSmall.Appearance = appearance33;
            selectPatTool.SharedProps.Caption = "&Select Patient...";
            selectPatTool.SharedProps.Category = "PatInfo";
            selectPatTool.SharedProps.Shortcut = Shortcut.F2;
            appearance34.Image = resources.GetObject("appearance34.Image");
            medAlertsTool.SharedProps.AppearancesLarge.Appearance = appearance34;
            appearance35.Image = resources.GetObject("appearance35.Image");
            medAlertsTool.SharedProps.AppearancesSmall.Appearance = appearance35;
            medAlertsTool.SharedProps.Caption = "Health History";
            medAlertsTool.SharedProps.Category = "PatInfo";
            medAlertsTool.SharedProps.Enabled = false;
            appearance36.Image = resources.GetObject("appearance36.Image");
            patAlertsTool.SharedProps.AppearancesLarge.Appearance = appearance36;
            appearance37.Image = resources.GetObject("appearance37.Image");
            patAlertsTool.SharedProps.AppearancesSmall.Appearance = appearance37;
            patAlertsTool.SharedProps.Caption = "Pat&ient Alerts...";
            patAlertsTool.SharedProps.Category = "PatInfo";
            patAlertsTool.SharedProps.Enabled = false;
            appearance38.Image = resources.GetObject("appearance38.Image");
            patPictTool.SharedProps.AppearancesLarge.Appearance = appearance38;
            appearance39.Image = resources.GetObject("appearance39.Image");
            patPictTool.SharedProps.AppearancesSmall.Appearance = appearance39;
            patPictTool.SharedProps.Caption = "Patient Picture";
            patPictTool.SharedProps.Category = "PatInfo";
            patPictTool.SharedProps.Enabled = false;
            appearance40.Image = resources.GetObject("appearance40.Image");
            patRefTool.SharedProps.AppearancesLarge.Appearance = appearance40;
            appearance41.Image = resources.GetObject("appearance41.Image");
            patRefTool.SharedProps.AppearancesSmall.Appearance = appearance41;
            patRefTool.SharedProps.Caption = "Patient Referrals...";
            patRefTool.SharedProps.Category = "PatInfo";
            patRefTool.SharedProps.Enabled = false;
            appearance42.Image = resources.GetObject("appearance42.Image");
            moreInfoTool.SharedProps.AppearancesLarge.Appearance = appearance42;
            appearance43.Image = resources.GetObject("appearance43.Image");
            moreInfoTool.SharedProps.AppearancesSmall.Appearance = appearance43;
            moreInfoTool.SharedProps.Caption = "More Information...";
            moreInfoTool.SharedProps.Category = "PatInfo";
            moreInfoTool.SharedProps.Enabled = false;
            appearance44.Image = resources.GetObject("appearance44.Image");
            refreshTool.SharedProps.AppearancesLarge.Appearance = appearance44;
            appearance45.Image = resources.GetObject("appearance45.Image");
            refreshTool.SharedProps.AppearancesSmall.Appearance = appearance45;
            refreshTool.SharedProps.Caption = "&Refresh";
            refreshTool.SharedProps.Category = "Questionnaires";
            refreshTool.SharedProps.Shortcut = Shortcut.F5;
            appearance48.Image = resources.GetObject("appearance48.Image");
            selProviderStaffTool.SharedProps.AppearancesLarge.Appearance = appearance48;
            appearance49.Image = resources.GetObject("appearance49.Image");
            selProviderStaffTool.SharedProps.AppearancesSmall.Appearance = appearance49;
            selProviderStaffTool.SharedProps.Caption = "Select Pro&vider/Staff...";
            selProviderStaffTool.SharedProps.Category = "Questionnaires";
            appearance50.Image = resources.GetObject("appearance50.Image");
            manNewRespTool.SharedProps.AppearancesLarge.Appearance = appearance50;
            appearance51.Image = resources.GetObject("appearance51.Image");
            manNewRespTool.SharedProps.AppearancesSmall.Appearance = appearance51;
            manNewRespTool.SharedProps.Caption = "&View Responses for All Patients";
            manNewRespTool.SharedProps.Category = "Questionnaires";
            appearance52.Image = resources.GetObject("appearance52.Image");
            updPatInfoTool.SharedProps.AppearancesLarge.Appearance = appearance52;
            appearance53.Image = resources.GetObject("appearance53.Image");
            updPatInfoTool.SharedProps.AppearancesSmall.Appearance = appearance53;
            updPatInfoTool.SharedProps.Caption = "&Update Patient Information...";
            updPatInfoTool.SharedProps.Category = "Questionnaires";
            appearance54.Image = resources.GetObject("appearance54.Image");
            newRespTool.SharedProps.AppearancesLarge.Appearance = appearance54;
            appearance55.Image = resources.GetObject("appearance55.Image");
            newRespTool.SharedProps.AppearancesSmall.Appearance = appearance55;
            newRespTool.SharedProps.Caption = "Enter &New Responses...";
            newRespTool.SharedProps.Category = "Questionnaires";
            appearance56.Image = resources.GetObject("appearance56.Image");
            editRespTool.SharedProps.AppearancesLarge.Appearance = appearance56;
            appearance57.Image = resources.GetObject("appearance57.Image");
            editRespTool.SharedProps.AppearancesSmall.Appearance = appearance57;
            editRespTool.SharedProps.Caption = "Edit &Responses...";
            editRespTool.SharedProps.Category = "Questionnaires";
            appearance58.Image = resources.GetObject("appearance58.Image");
            moveRespTool.SharedProps.AppearancesLarge.Appearance = appearance58;
            appearance59.Image = resources.GetObject("appearance59.Image");
            moveRespTool.SharedProps.AppearancesSmall.Appearance = appearance59;
            moveRespTool.SharedProps.Caption = "M&ove Responses...";
            moveRespTool.SharedProps.Category = "Questionnaires";
            appearance60.Image = resources.GetObject("appearance60.Image");
            delRespTool.SharedProps.AppearancesLarge.Appearance = appearance60;
            appearance61.Image = resources.GetObject("appearance61.Image");
            delRespTool.SharedProps.AppearancesSmall.Appearance = appearance61;
            delRespTool.SharedProps.Caption = "&Delete Responses";
            delRespTool.SharedProps.Category = "Questionnaires";
            appearance62.Image = resources.GetObject("appearance62.Image");
            questSigTool.SharedProps.AppearancesLarge.Appearance = appearance62;
            appearance63.Image = resources.GetObject("appearance63.Image");
            questSigTool.SharedProps.AppearancesSmall.Appearance = appearance63;
            questSigTool.SharedProps.Caption = "Questionnaire &Signatures...";
            questSigTool.SharedProps.Category = "Questionnaires";
            appearance64.Image = resources.GetObject("appearance64.Image");
            viewModeTool.SharedProps.AppearancesLarge.Appearance = appearance64;
            appearance65.Image = resources.GetObject("appearance65.Image");
            viewModeTool.SharedProps.AppearancesSmall.Appearance = appearance65;
            viewModeTool.SharedProps.Caption = "View Mode";
            viewModeTool.SharedProps.Category = "Questionnaires";
            fileMenu.SharedProps.Caption = "&File";
            filePrint.InstanceProps.IsFirstInGroup = true;
            fileSwitchTo.InstanceProps.IsFirstInGroup = true;
            fileExit.InstanceProps.IsFirstInGroup = true;
            fileMenu.Tools.AddRange(new ToolBase[] {
                fileSelectPat,
                fileSelProviderStaff,
                fileClear,
                fileRefresh,
                filePrint,
                fileSwitchTo,
                fileExit});
            editMenu.SharedProps.Caption = "&Edit";
            editNewResp.InstanceProps.IsFirstInGroup = true;
            editQuestSig.InstanceProps.IsFirstInGroup = true;
            editQuestSetup.InstanceProps.IsFirstInGroup = true;
            editMenu.Tools.AddRange(new ToolBase[] {
                editManNewResp,
                editUpdPatInfo,
                editNewResp,
                editEditResp,
                editMoveResp,
                editDelResp,
                editQuestSig,
                editUpdateWebResp,
                editUpdateAllWebResp,
                editQuestSetup});
            viewMenu.SharedProps.Caption = "&View";
            viewViewQ.Checked = true;
            viewMenu.Tools.AddRange(new ToolBase[] {
                viewListAll,
                viewViewMode,
                viewViewQ,
                viewToolbars});
            helpMenu.SharedProps.Caption = "&Help";
            helpChat.InstanceProps.IsFirstInGroup = true;
            helpEnhancementRequest.InstanceProps.IsFirstInGroup = true;
            helpAbout.InstanceProps.IsFirstInGroup = true;
            helpMenu.Tools.AddRange(new ToolBase[] {
                helpKnowledgebase,
                helpContents,
                helpChat,
                helpRemoteAssistance,
                helpEnhancementRequest,
                helpAbout});
            clearTool.SharedProps.Caption = "&Clear Patient/Provider/Staff";
            clearTool.SharedProps.Category = "Menu";
            switchToMenu.SharedProps.Caption = "S&witch To";
            switchToMenu.SharedProps.Category = "Menu";
            switchEDex.Tag = "153";
            switchToMenu.Tools.AddRange(new ToolBase[] {
                switchChart,
                switchFamFile,
                switchLedger,
                switchAppt,
                switchOffice,
                switchEDex,
                switchBridaTo,
                switchRALLATOLinks,
                switchQLetters,
                switchQLabels,
                switchCC,
                switchMessages,
                switchMedAlerts,
                switchRx,
                switchJournal,
                switchDocCenter,
                switchTreatMan,
                switchLabMan});
            exitTool.SharedProps.Caption = "E&xit";
            exitTool.SharedProps.Category = "Menu";
            selSignDeviceMenu.SharedProps.Caption = "Select Signature &Device";
            selSignDeviceMenu.SharedProps.Category = "Menu";
            toolbarsMenu.SharedProps.Caption = "&Toolbars";
            toolbarsMenu.SharedProps.Category = "Menu";
            toolbarsRallatoModules.MenuDisplayStyle = StateButtonMenuDisplayStyle.DisplayCheckmark;
            toolbarsQuestModule.MenuDisplayStyle = StateButtonMenuDisplayStyle.DisplayCheckmark;
            toolbarsPatInfo.MenuDisplayStyle = StateButtonMenuDisplayStyle.DisplayCheckmark;
            toolbarsCustomize.InstanceProps.IsFirstInGroup = true;
            toolbarsMenu.Tools.AddRange(new ToolBase[] {
                toolbarsRallatoModules,
                toolbarsQuestModule,
                toolbarsPatInfo,
                toolbarsCustomize});
            contentsTool.SharedProps.Caption = "Pelnero &Help";
            contentsTool.SharedProps.Category = "Menu";
            contentsTool.SharedProps.Shortcut = Shortcut.F1;
            aboutTool.SharedProps.Caption = "&About Pelnero...";
            aboutTool.SharedProps.Category = "Menu";
            patientNameLargeAppearance.BackColor = Color.White;
            patientNameLargeAppearance.BorderColor = Color.Black;
            patientNameLargeAppearance.BorderColor3DBase = Color.Silver;
            patientNameLargeAppearance.TextHAlignAsString = "Left";
            patientNameTool.SharedProps.AppearancesLarge.Appearance = patientNameLargeAppearance;
            patientNameLargeToolbarAppearance.FontData.SizeInPoints = 12F;
            patientNameTool.SharedProps.AppearancesLarge.AppearanceOnToolbar = patientNameLargeToolbarAppearance;
            patientNameSmallAppearance.BackColor = Color.White;
            patientNameSmallAppearance.BorderAlpha = Infragistics.Win.Alpha.UseAlphaLevel;
            patientNameSmallAppearance.BorderColor = Color.Black;
            patientNameSmallAppearance.BorderColor3DBase = Color.Silver;
            patientNameSmallAppearance.TextHAlignAsString = "Left";
            patientNameTool.SharedProps.AppearancesSmall.Appearance = patientNameSmallAppearance;
            patientNameSmallToolbarAppearance.BorderColor = Color.Black;
            patientNameSmallToolbarAppearance.BorderColor3DBase = Color.Silver;
            patientNameSmallToolbarAppearance.FontData.SizeInPoints = 10F;
            patientNameTool.SharedProps.AppearancesSmall.AppearanceOnToolbar = patientNameSmallToolbarAppearance;
            patientNameTool.SharedProps.Caption = "Patient Name";
            patientNameTool.SharedProps.Category = "PatInfo";
            patientNameTool.SharedProps.CustomizerCaption = "Patient Name";
            patientNameTool.SharedProps.DisplayStyle = ToolDisplayStyle.TextOnlyAlways;
            patientNameTool.SharedProps.MaxWidth = 160;
            patientNameTool.SharedProps.MinWidth = 160;
            patientNameTool.SharedProps.ToolTipText = "Patient Name";
            patientNameTool.SharedProps.Width = 160;
            custToolbarsTool.SharedProps.Caption = "C&ustomize Toolbars...";
            custToolbarsTool.SharedProps.Category = "Menu";
            rallatoModulesToolbarTool.MenuDisplayStyle = StateButtonMenuDisplayStyle.DisplayCheckmark;
            rallatoModulesToolbarTool.SharedProps.Caption = "&Pelnero Modules";
            rallatoModulesToolbarTool.SharedProps.Category = "Menu";
            questModuleToolbarTool.MenuDisplayStyle = StateButtonMenuDisplayStyle.DisplayCheckmark;
            questModuleToolbarTool.SharedProps.Caption = "&Questionnaires Module";
            questModuleToolbarTool.SharedProps.Category = "Menu";
            patInfoToolbarTool.MenuDisplayStyle = StateButtonMenuDisplayStyle.DisplayCheckmark;
            patInfoToolbarTool.SharedProps.Caption = "&Patient Information";
            patInfoToolbarTool.SharedProps.Category = "Menu";
            appearance70.Image = resources.GetObject("appearance70.Image");
            listAllTool.SharedProps.AppearancesLarge.Appearance = appearance70;
            appearance71.Image = resources.GetObject("appearance71.Image");
            listAllTool.SharedProps.AppearancesSmall.Appearance = appearance71;
            listAllTool.SharedProps.Caption = "List All";
            listAllTool.SharedProps.Category = "Questionnaires";
            listAllTool.Tag = "SaveMenuItemButtonState";
            viewQTool.Checked = true;
            appearance72.Image = resources.GetObject("appearance72.Image");
            viewQTool.SharedProps.AppearancesLarge.Appearance = appearance72;
            appearance73.Image = resources.GetObject("appearance73.Image");
            viewQTool.SharedProps.AppearancesSmall.Appearance = appearance73;
            viewQTool.SharedProps.Caption = "View Questionnaire";
            viewQTool.SharedProps.Category = "Questionnaires";
            viewQTool.Tag = "SaveMenuItemButtonState";
            questSetupTool.SharedProps.Caption = "&Questionnaire Setup...";
            questSetupTool.SharedProps.Category = "Menu";
            updateWebRespTool.SharedProps.Caption = "Update &Web Responses...";
            updateWebRespTool.SharedProps.Visible = false;
            updateAllWebRespTool.SharedProps.Caption = "Update &All Web Responses...";
            updateAllWebRespTool.SharedProps.Visible = false;
            knowledgebaseTool.SharedProps.Caption = "Pelnero &Resource Center";
            knowledgebaseTool.SharedProps.Category = "Menu";
            onDemandTrainingTool.SharedProps.Caption = "On-Demand &Training";
            onDemandTrainingTool.SharedProps.Category = "Menu";
            enhancementRequestTool.SharedProps.Caption = "&Enhancement Request";
            enhancementRequestTool.SharedProps.Category = "Menu";
            chatWithSupportTool.SharedProps.Caption = "Chat with &Support";
            appearance84.Image = resources.GetObject("appearance84.Image");
            eDexTool.SharedProps.AppearancesSmall.Appearance = appearance84;
            eDexTool.SharedProps.Caption = "&eDex";
            eDexTool.SharedProps.Category = "SwitchToModules";
            eDexTool.Tag = "153";
            printSelectedFormTool.SharedProps.Caption = "Selected Form";
            printSelectedFormTool.SharedProps.Category = "Questionnaires";
            printSelectedFormTool.SharedProps.DisplayStyle = ToolDisplayStyle.TextOnlyAlways;
            printBlankFormTool.SharedProps.Caption = "Blank Form";
            printBlankFormTool.SharedProps.Category = "Questionnaires";
            printBlankFormTool.SharedProps.DisplayStyle = ToolDisplayStyle.TextOnlyAlways;
            printMenu.DropDownArrowStyle = DropDownArrowStyle.Segmented;
            printMenu.Settings.PopupStyle = PopupStyle.Toolbar;
            appearance46.Image = resources.GetObject("appearance46.Image");
            printMenu.SharedProps.AppearancesLarge.Appearance = appearance46;
            appearance47.Image = resources.GetObject("appearance47.Image");
            printMenu.SharedProps.AppearancesSmall.Appearance = appearance47;
            printMenu.SharedProps.Caption = "&Print...";
            printMenu.SharedProps.Category = "Questionnaires";
            printMenu.SharedProps.DisplayStyle = ToolDisplayStyle.ImageAndText;
            printMenu.Tools.AddRange(new ToolBase[] {
                printSelectedForm,
                printBlankForm});
            remoteAssistanceTool.SharedProps.Caption = "Re&mote Assistance";
            appearance90.Image = resources.GetObject("appearance90.Image");
            knowledgebaseToolbarTool.SharedProps.AppearancesLarge.Appearance = appearance90;
            appearance89.Image = resources.GetObject("appearance89.Image");
            knowledgebaseToolbarTool.SharedProps.AppearancesSmall.Appearance = appearance89;
            knowledgebaseToolbarTool.SharedProps.Caption = "Resource Center";
            knowledgebaseToolbarTool.SharedProps.Category = "Menu";
            this.QuestionnaireTbManager.Tools.AddRange(new ToolBase[] {
                chartTool,
                famFileTool,
                ledgerTool,
                apptTool,
                officeTool,
                bridaToTool,
                rallatoLinksTool,
                qLettersTool,
                qLabelsTool,
                ccTool,
                messagesTool,
                rxTool,
                journalTool,
                docCenterTool,
                treatManTool,
                labManTool,
                selectPatTool,
                medAlertsTool,
                patAlertsTool,
                patPictTool,
                patRefTool,
                moreInfoTool,
                refreshTool,
                selProviderStaffTool,
                manNewRespTool,
                updPatInfoTool,
                newRespTool,
                editRespTool,
                moveRespTool,
                delRespTool,
                questSigTool,
                viewModeTool,
                fileMenu,
                editMenu,
                viewMenu,
                helpMenu,
                clearTool,
                switchToMenu,
                exitTool,
                selSignDeviceMenu,
                toolbarsMenu,
                contentsTool,
                aboutTool,
                patientNameTool,
                custToolbarsTool,
                rallatoModulesToolbarTool,
                questModuleToolbarTool,
                patInfoToolbarTool,
                listAllTool,
                viewQTool,
                questSetupTool,
                updateWebRespTool,
                updateAllWebRespTool,
                knowledgebaseTool,
                onDemandTrainingTool,
                enhancementRequestTool,
                chatWithSupportTool,
                eDexTool,
                printSelectedFormTool,
                printBlankFormTool,
                printMenu,
                remoteAssistanceTool,
                knowledgebaseToolbarTool});
            this.QuestionnaireTbManager.ToolbarModified += new ToolbarModifiedEventHandler(this.QuestionnaireTbManager_ToolbarModified);
            this.QuestionnaireTbManager.ToolClick += new ToolClickEventHandler(this.QuestionnaireTbManager_ToolClick);
            // 
            // _QManagerForm_Toolbars_Dock_Area_Right
            // 
            this._QManagerForm_Toolbars_Dock_Area_Right.AccessibleRole = AccessibleRole.Grouping;
            this._QManagerForm_Toolbars_Dock_Area_Right.BackColor = SystemColors.ButtonFace;
            this._QManagerForm_Toolbars_Dock_Area_Right.DockedPosition = DockedPosition.Right;
            this._QManagerForm_Toolbars_Dock_Area_Right.ForeColor = SystemColors.ControlText;
            this._QManagerForm_Toolbars_Dock_Area_Right.Location = new Point(1220, 114);
            this._QManagerForm_Toolbars_Dock_Area_Right.Name = "_QManagerForm_Toolbars_Dock_Area_Right";
            this._QManagerForm_Toolbars_Dock_Area_Right.Size = new Size(0, 581);
            this._QManagerForm_Toolbars_Dock_Area_Right.ToolbarsManager = this.QuestionnaireTbManager;
            // 
            // _QManagerForm_Toolbars_Dock_Area_Top
            // 
            this._QManagerForm_Toolbars_Dock_Area_Top.AccessibleRole = AccessibleRole.Grouping;
            this._QManagerForm_Toolbars_Dock_Area_Top.BackColor = SystemColors.ButtonFace;
            this._QManagerForm_Toolbars_Dock_Area_Top.DockedPosition = DockedPosition.Top;
            this._QManagerForm_Toolbars_Dock_Area_Top.ForeColor = SystemColors.ControlText;
            this._QManagerForm_Toolbars_Dock_Area_Top.Location = new Point(0, 0);
            this._QManagerForm_Toolbars_Dock_Area_Top.Name = "_QManagerForm_Toolbars_Dock_Area_Top";
            this._QManagerForm_Toolbars_Dock_Area_Top.Size = new Size(1220, 114);
            this._QManagerForm_Toolbars_Dock_Area_Top.ToolbarsManager = this.QuestionnaireTbManager;
            // 
            // _QManagerForm_Toolbars_Dock_Area_Bottom
            // 
            this._QManagerForm_Toolbars_Dock_Area_Bottom.AccessibleRole = AccessibleRole.Grouping;
            this._QManagerForm_Toolbars_Dock_Area_Bottom.BackColor = SystemColors.ButtonFace;
            this._QManagerForm_Toolbars_Dock_Area_Bottom.DockedPosition = DockedPosition.Bottom;
            this._QManagerForm_Toolbars_Dock_Area_Bottom.ForeColor = SystemColors.ControlText;
            this._QManagerForm_Toolbars_Dock_Area_Bottom.Location = new Point(0, 695);
            this._QManagerForm_Toolbars_Dock_Area_Bottom.Name = "_QManagerForm_Toolbars_Dock_Area_Bottom";
            this._QManagerForm_Toolbars_Dock_Area_Bottom.Size = new Size(1220, 0);
            this._QManagerForm_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.QuestionnaireTbManager;
            // 
            // cachedProgNotesReport1
            // 
            this.cachedProgNotesReport1.CacheTimeOut = TimeSpan.Parse("02:10:00");
            this.cachedProgNotesReport1.IsCacheable = true;
            this.cachedProgNotesReport1.ShareDBLogonInfo = false;
            // 
            // QManagerForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1220, 695);
            this.Controls.Add(this.QManagerForm_Fill_Panel);
            this.Controls.Add(this._QManagerForm_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._QManagerForm_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._QManagerForm_Toolbars_Dock_Area_Top);
            this.Controls.Add(this._QManagerForm_Toolbars_Dock_Area_Bottom);
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MinimumSize = new Size(408, 400);
            this.Name = "QManagerForm";
            this.Text = "Questionnaires";
            this.Activated += new EventHandler(this.QManagerForm_Activated);
            this.FormClosed += new FormClosedEventHandler(this.QManagerForm_FormClosed);
            this.Load += new EventHandler(this.QManagerForm_Load);
            this.QManagerForm_Fill_Panel.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.splitContainer1).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.providerPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.providerListView).EndInit();
            this.provDatePanel.ResumeLayout(false);
            this.provDatePanel.PerformLayout();
            this.manageRespPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.manageRespListView).EndInit();
            this.manageRespDatePanel.ResumeLayout(false);
            this.manageRespDatePanel.PerformLayout();
            this.patientPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.patientListView).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.QuestionnaireTbManager).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
