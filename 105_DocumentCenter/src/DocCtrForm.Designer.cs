namespace DocumentCenter
{
    partial class DocCtrForm
    {
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance81 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.OptionSet optionSet1 = new Infragistics.Win.UltraWinToolbars.OptionSet("ByEntityCheck");
            Infragistics.Win.UltraWinToolbars.OptionSet optionSet2 = new Infragistics.Win.UltraWinToolbars.OptionSet("ShowEntitySet");
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("MainMenu");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("File");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Edit");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool3 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("View");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool4 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Acquire");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool5 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Setup");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool6 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Help");
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar2 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Patient Information");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Select Patient...");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Patient Alerts");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("PatientPicture");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("PatientReferral");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MoreInfo");
            Infragistics.Win.UltraWinToolbars.LabelTool labelTool1 = new Infragistics.Win.UltraWinToolbars.LabelTool("PatientName");
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar3 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("AcquireToolbar");
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar4 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("DocumentsToolbar");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Refresh");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Document(s)...");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Send Document(s)");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool18 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Export Document(s)");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool21 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Document Information...");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool22 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Modify Document Attachments...");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool23 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Sign Document...");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool16 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Modify Image", "");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool24 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete Selected Document(s)");
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar6 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("ViewToolbar");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool28 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Expand List");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool29 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Collapse List");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool25 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("View Single Unit", "ShowEntitySet");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool26 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Family", "ShowEntitySet");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool27 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("All", "ShowEntitySet");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool30 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Filters");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool19 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Show Preview", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool20 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("By Patient...", "ByEntityCheck");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool21 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("By Provider", "ByEntityCheck");
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar7 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Pelnero Modules");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool31 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Chart");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool32 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Family File");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool33 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Ledger");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool34 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Appointments");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool35 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Office Manager");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool36 = new Infragistics.Win.UltraWinToolbars.ButtonTool("BridaTo");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool37 = new Infragistics.Win.UltraWinToolbars.ButtonTool("pelneRolink");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool38 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Quick Letters");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool39 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Quick Labels");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool40 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Continuing Care");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool41 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Send Messages");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool42 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Questionaires");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool43 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Medical Alerts");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool44 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Prescriptions");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool45 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Office Journal");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool46 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Treatment Planner");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool47 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SwitchToEDex");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool48 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Pelnero Market Place");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool49 = new Infragistics.Win.UltraWinToolbars.ButtonTool("KnowledgebaseToolBarItem");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool7 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("File");
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool50 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Select Patient...");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool51 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Refresh");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool8 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Print");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool52 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Send Document(s)");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool53 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Export Document(s)");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool9 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Switch To");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool54 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Exit");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool10 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Edit");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool55 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Document Information...");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool56 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Modify Document Attachments...");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool57 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Sign Document...");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool22 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Modify Image", "");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool58 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete Selected Document(s)");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool11 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("View");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool59 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Expand List");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool60 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Collapse List");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool23 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("View Single Unit", "ShowEntitySet");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool24 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Family", "ShowEntitySet");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool30 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("All", "ShowEntitySet");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool31 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("List Items without Attachments", "");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool61 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Filters");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool33 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Show Preview", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool28 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Show Thumbnails in Preview", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool29 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("By Patient...", "ByEntityCheck");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool32 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("By Provider", "ByEntityCheck");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool34 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("By Employer", "ByEntityCheck");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool36 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("By Referred To...", "ByEntityCheck");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool38 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("By Referred By", "ByEntityCheck");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool40 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("By Dental Insurance...", "ByEntityCheck");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool42 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("By Medical Insurance", "ByEntityCheck");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool12 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Toolbars");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool13 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Acquire");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool14 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Setup");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool62 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Printer...");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool63 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Document Center Display");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool64 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Document Types...");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool65 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Document Center Preferences...");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool66 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Acquisition Method Defaults...");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool67 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Automantic Claim Attachment Settings...");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool15 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Help");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool68 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Support Knowledgebase...");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool69 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Contents");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool70 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ChatWithSupportMenuItem");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool71 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Remote Assistance...");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool72 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Enhancement Request...");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool73 = new Infragistics.Win.UltraWinToolbars.ButtonTool("About Pelnero");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool74 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Select Patient...");
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool75 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Refresh");
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool16 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Print");
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool76 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Document(s)...");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool77 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Document Center List...");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool78 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Send Document(s)");
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool79 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Export Document(s)");
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool17 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Switch To");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool80 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Chart");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool81 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Family File");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool82 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Ledger");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool83 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Appointments");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool84 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Office Manager");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool85 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SwitchToEDex");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool86 = new Infragistics.Win.UltraWinToolbars.ButtonTool("BridaTo");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool87 = new Infragistics.Win.UltraWinToolbars.ButtonTool("pelneRolink");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool88 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Quick Letters");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool89 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Quick Labels");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool90 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Continuing Care");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool91 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Send Messages");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool92 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Questionaires");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool93 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Medical Alerts");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool94 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Prescriptions");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool95 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Office Journal");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool96 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Treatment Planner");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool97 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Patient Alerts");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool98 = new Infragistics.Win.UltraWinToolbars.ButtonTool("PatientPicture");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool99 = new Infragistics.Win.UltraWinToolbars.ButtonTool("PatientReferral");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool100 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Treatment Manager");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool101 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Lab Case Manager");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool102 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Exit");
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool103 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Document Information...");
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool104 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Modify Document Attachments...");
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool105 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Sign Document...");
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool106 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete Selected Document(s)");
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool107 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Expand List");
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool108 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Collapse List");
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool109 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Filters");
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool18 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Toolbars");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool35 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Pelnero Modules", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool37 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Patient Information", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool39 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Document", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool41 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Acquiretoolbar", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool66 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Viewtoolbar", "");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool110 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Customize Toolbars...");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool111 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Customize Toolbars...");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool112 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Import from File...");
            Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool113 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Import from Patient Picture...");
            Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool114 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Printer...");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool115 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Document Center Display");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool116 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Document Types...");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool117 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Document Center Preferences...");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool118 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Contents");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool119 = new Infragistics.Win.UltraWinToolbars.ButtonTool("About Pelnero");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool121 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Document(s)...");
            Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance34 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool120 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Document Center List...");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool122 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Show Full Screen");
            Infragistics.Win.Appearance appearance35 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance36 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool123 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Medical Alerts");
            Infragistics.Win.Appearance appearance37 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance38 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool124 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Patient Alerts");
            Infragistics.Win.Appearance appearance39 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance40 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool125 = new Infragistics.Win.UltraWinToolbars.ButtonTool("PatientPicture");
            Infragistics.Win.Appearance appearance41 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance42 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool126 = new Infragistics.Win.UltraWinToolbars.ButtonTool("PatientReferral");
            Infragistics.Win.Appearance appearance43 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance44 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool127 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MoreInfo");
            Infragistics.Win.Appearance appearance45 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance46 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool128 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Chart");
            Infragistics.Win.Appearance appearance47 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance48 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool129 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Family File");
            Infragistics.Win.Appearance appearance49 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance50 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool130 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Ledger");
            Infragistics.Win.Appearance appearance51 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance52 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool131 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Appointments");
            Infragistics.Win.Appearance appearance53 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance54 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool132 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Office Manager");
            Infragistics.Win.Appearance appearance55 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance56 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool133 = new Infragistics.Win.UltraWinToolbars.ButtonTool("BridaTo");
            Infragistics.Win.Appearance appearance57 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance58 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool134 = new Infragistics.Win.UltraWinToolbars.ButtonTool("pelneRolink");
            Infragistics.Win.Appearance appearance59 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance60 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool135 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Quick Letters");
            Infragistics.Win.Appearance appearance61 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance62 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool136 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Quick Labels");
            Infragistics.Win.Appearance appearance63 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance64 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool137 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Continuing Care");
            Infragistics.Win.Appearance appearance65 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance66 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool138 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Send Messages");
            Infragistics.Win.Appearance appearance67 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance68 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool139 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Questionaires");
            Infragistics.Win.Appearance appearance69 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance70 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool140 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Prescriptions");
            Infragistics.Win.Appearance appearance71 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance72 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool141 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Office Journal");
            Infragistics.Win.Appearance appearance73 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.LabelTool labelTool2 = new Infragistics.Win.UltraWinToolbars.LabelTool("PatientName");
            Infragistics.Win.Appearance appearance75 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance76 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance77 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance78 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool43 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("All", "ShowEntitySet");
            Infragistics.Win.Appearance appearance79 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance80 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool44 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Show Thumbnails in Preview", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool45 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("By Provider", "ByEntityCheck");
            Infragistics.Win.Appearance appearance82 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance83 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool46 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("By Employer", "ByEntityCheck");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool47 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("By Referred To...", "ByEntityCheck");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool48 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("By Referred By", "ByEntityCheck");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool49 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("By Dental Insurance...", "ByEntityCheck");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool50 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("By Medical Insurance", "ByEntityCheck");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool51 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Pelnero Modules", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool52 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Patient Information", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool53 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Document", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool54 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Acquiretoolbar", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool55 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Viewtoolbar", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool56 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Family", "ShowEntitySet");
            Infragistics.Win.Appearance appearance84 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance85 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool57 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("View Single Unit", "ShowEntitySet");
            Infragistics.Win.Appearance appearance86 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance87 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool58 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("By Patient...", "ByEntityCheck");
            Infragistics.Win.Appearance appearance88 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance89 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool19 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("From Device");
            Infragistics.Win.Appearance appearance90 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance91 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool59 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("List Items without Attachments", "");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool142 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Show Unfiled Documents");
            Infragistics.Win.Appearance appearance92 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance93 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool60 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Show Preview", "");
            Infragistics.Win.Appearance appearance94 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance95 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool61 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Modify Image", "");
            Infragistics.Win.Appearance appearance96 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance97 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool143 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Treatment Manager");
            Infragistics.Win.Appearance appearance98 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance99 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool144 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Lab Case Manager");
            Infragistics.Win.Appearance appearance100 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance101 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool145 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Treatment Planner");
            Infragistics.Win.Appearance appearance102 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance103 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool146 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Support Knowledgebase...");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool147 = new Infragistics.Win.UltraWinToolbars.ButtonTool("On-Demand Training...");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool148 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Enhancement Request...");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool149 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ChatWithSupportMenuItem");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool150 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Acquisition Method Defaults...");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool151 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SwitchToEDex");
            Infragistics.Win.Appearance appearance104 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool152 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Remote Assistance...");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool153 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Pelnero Market Place");
            Infragistics.Win.Appearance appearance105 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance106 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool154 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Automantic Claim Attachment Settings...");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool155 = new Infragistics.Win.UltraWinToolbars.ButtonTool("KnowledgebaseToolBarItem");
            Infragistics.Win.Appearance appearance107 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance108 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DocCtrForm));
            this.ultraToolbarsManager1 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this._DocCtrForm_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._DocCtrForm_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._DocCtrForm_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._DocCtrForm_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.ultraStatusBar1 = new Infragistics.Win.UltraWinStatusBar.UltraStatusBar();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.documentTreeControl1 = new Rallato.Document.CommonUtils.Controls.DocumentTreeControl();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.documentViewControl1 = new Rallato.Document.Viewer.DocumentViewControl();
            this.documentNoteBox = new System.Windows.Forms.RichTextBox();
            this.docIOProgressLabel = new System.Windows.Forms.Label();
            this.documentIOprogressBar = new System.Windows.Forms.ProgressBar();
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraToolbarsManager1
            // 
            appearance1.BackColor = System.Drawing.SystemColors.ButtonFace;
            appearance1.BackColor2 = System.Drawing.SystemColors.ControlLight;
            appearance1.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            this.ultraToolbarsManager1.Appearance = appearance1;
            this.ultraToolbarsManager1.DesignerFlags = 1;
            this.ultraToolbarsManager1.DockWithinContainer = this;
            this.ultraToolbarsManager1.DockWithinContainerBaseType = typeof(Rallato.Controls.RallatoForm);
            this.ultraToolbarsManager1.ImageSizeSmall = new System.Drawing.Size(22, 22);
            appearance81.BackColor = System.Drawing.SystemColors.Menu;
            appearance81.BackGradientStyle = Infragistics.Win.GradientStyle.None;
            this.ultraToolbarsManager1.MenuSettings.Appearance = appearance81;
            this.ultraToolbarsManager1.OptionSets.Add(optionSet1);
            this.ultraToolbarsManager1.OptionSets.Add(optionSet2);
            this.ultraToolbarsManager1.ShowFullMenusDelay = 500;
            ultraToolbar1.DockedColumn = 0;
            ultraToolbar1.DockedRow = 0;
            ultraToolbar1.IsMainMenuBar = true;
            ultraToolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            popupMenuTool1,
            popupMenuTool2,
            popupMenuTool3,
            popupMenuTool4,
            popupMenuTool5,
            popupMenuTool6});
            ultraToolbar1.Text = "MainMenu";
            ultraToolbar2.DockedColumn = 0;
            ultraToolbar2.DockedRow = 2;
            ultraToolbar2.FloatingLocation = new System.Drawing.Point(1268, 837);
            ultraToolbar2.FloatingSize = new System.Drawing.Size(265, 54);
            ultraToolbar2.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool1,
            buttonTool2,
            buttonTool3,
            buttonTool4,
            buttonTool5,
            labelTool1});
            ultraToolbar2.Text = "Patient Information";
            ultraToolbar3.DockedColumn = 0;
            ultraToolbar3.DockedRow = 3;
            ultraToolbar3.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar3.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar3.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar3.ShowInToolbarList = false;
            ultraToolbar3.Text = "AcquireToolbar";
            ultraToolbar4.DockedColumn = 1;
            ultraToolbar4.DockedRow = 3;
            ultraToolbar4.FloatingLocation = new System.Drawing.Point(1661, 470);
            ultraToolbar4.FloatingSize = new System.Drawing.Size(188, 44);
            buttonTool7.InstanceProps.IsFirstInGroup = true;
            buttonTool21.InstanceProps.IsFirstInGroup = true;
            buttonTool24.InstanceProps.IsFirstInGroup = true;
            ultraToolbar4.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool6,
            buttonTool7,
            buttonTool8,
            buttonTool18,
            buttonTool21,
            buttonTool22,
            buttonTool23,
            stateButtonTool16,
            buttonTool24});
            ultraToolbar4.Text = "DocumentsToolbar";
            ultraToolbar6.DockedColumn = 0;
            ultraToolbar6.DockedRow = 4;
            ultraToolbar6.FloatingLocation = new System.Drawing.Point(1224, 1110);
            ultraToolbar6.FloatingSize = new System.Drawing.Size(316, 22);
            stateButtonTool25.Checked = true;
            stateButtonTool25.InstanceProps.IsFirstInGroup = true;
            buttonTool30.InstanceProps.IsFirstInGroup = true;
            stateButtonTool19.Checked = true;
            stateButtonTool19.InstanceProps.IsFirstInGroup = true;
            stateButtonTool20.InstanceProps.IsFirstInGroup = true;
            stateButtonTool20.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayToolImage;
            stateButtonTool21.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayToolImage;
            ultraToolbar6.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool28,
            buttonTool29,
            stateButtonTool25,
            stateButtonTool26,
            stateButtonTool27,
            buttonTool30,
            stateButtonTool19,
            stateButtonTool20,
            stateButtonTool21});
            ultraToolbar6.Text = "ViewToolbar";
            ultraToolbar7.DockedColumn = 0;
            ultraToolbar7.DockedRow = 1;
            buttonTool49.Tag = "226";
            ultraToolbar7.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool31,
            buttonTool32,
            buttonTool33,
            buttonTool34,
            buttonTool35,
            buttonTool36,
            buttonTool37,
            buttonTool38,
            buttonTool39,
            buttonTool40,
            buttonTool41,
            buttonTool42,
            buttonTool43,
            buttonTool44,
            buttonTool45,
            buttonTool46,
            buttonTool47,
            buttonTool48,
            buttonTool49});
            ultraToolbar7.Text = "Pelnero Modules";
            this.ultraToolbarsManager1.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar1,
            ultraToolbar2,
            ultraToolbar3,
            ultraToolbar4,
            ultraToolbar6,
            ultraToolbar7});
            appearance2.Image = ((object)(resources.GetObject("appearance1.Image")));
            popupMenuTool7.SharedProps.AppearancesLarge.Appearance = appearance2;
            popupMenuTool7.SharedProps.Caption = "&File";
            popupMenuTool7.SharedProps.Category = "MainMenu";
            popupMenuTool8.InstanceProps.IsFirstInGroup = true;
            popupMenuTool9.InstanceProps.IsFirstInGroup = true;
            buttonTool54.InstanceProps.IsFirstInGroup = true;
            popupMenuTool7.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool50,
            buttonTool51,
            popupMenuTool8,
            buttonTool52,
            buttonTool53,
            popupMenuTool9,
            buttonTool54});
            popupMenuTool10.SharedProps.Caption = "&Edit";
            popupMenuTool10.SharedProps.Category = "MainMenu";
            buttonTool58.InstanceProps.IsFirstInGroup = true;
            popupMenuTool10.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool55,
            buttonTool56,
            buttonTool57,
            stateButtonTool22,
            buttonTool58});
            popupMenuTool11.SharedProps.Caption = "&View";
            popupMenuTool11.SharedProps.Category = "MainMenu";
            stateButtonTool23.Checked = true;
            stateButtonTool23.InstanceProps.IsFirstInGroup = true;
            stateButtonTool31.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayToolImage;
            buttonTool61.InstanceProps.IsFirstInGroup = true;
            stateButtonTool33.Checked = true;
            stateButtonTool28.Checked = true;
            stateButtonTool28.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayToolImage;
            stateButtonTool29.InstanceProps.IsFirstInGroup = true;
            stateButtonTool29.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayToolImage;
            stateButtonTool32.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayToolImage;
            stateButtonTool34.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayToolImage;
            stateButtonTool36.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayToolImage;
            stateButtonTool38.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayToolImage;
            stateButtonTool40.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayToolImage;
            stateButtonTool42.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayToolImage;
            popupMenuTool12.InstanceProps.IsFirstInGroup = true;
            popupMenuTool11.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool59,
            buttonTool60,
            stateButtonTool23,
            stateButtonTool24,
            stateButtonTool30,
            stateButtonTool31,
            buttonTool61,
            stateButtonTool33,
            stateButtonTool28,
            stateButtonTool29,
            stateButtonTool32,
            stateButtonTool34,
            stateButtonTool36,
            stateButtonTool38,
            stateButtonTool40,
            stateButtonTool42,
            popupMenuTool12});
            popupMenuTool13.SharedProps.Caption = "&Acquire";
            popupMenuTool13.SharedProps.Category = "MainMenu";
            popupMenuTool14.SharedProps.Caption = "&Setup";
            popupMenuTool14.SharedProps.Category = "MainMenu";
            popupMenuTool14.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool62,
            buttonTool63,
            buttonTool64,
            buttonTool65,
            buttonTool66,
            buttonTool67});
            popupMenuTool15.SharedProps.Caption = "&Help";
            popupMenuTool15.SharedProps.Category = "MainMenu";
            buttonTool70.InstanceProps.IsFirstInGroup = true;
            buttonTool72.InstanceProps.IsFirstInGroup = true;
            buttonTool73.InstanceProps.IsFirstInGroup = true;
            popupMenuTool15.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool68,
            buttonTool69,
            buttonTool70,
            buttonTool71,
            buttonTool72,
            buttonTool73});
            appearance3.Image = ((object)(resources.GetObject("appearance2.Image")));
            buttonTool74.SharedProps.AppearancesLarge.Appearance = appearance3;
            appearance4.Image = ((object)(resources.GetObject("appearance3.Image")));
            buttonTool74.SharedProps.AppearancesSmall.Appearance = appearance4;
            buttonTool74.SharedProps.Caption = "&Select Patient...";
            buttonTool74.SharedProps.Category = "FileMenu";
            buttonTool74.SharedProps.Shortcut = System.Windows.Forms.Shortcut.F2;
            appearance5.Image = ((object)(resources.GetObject("appearance4.Image")));
            buttonTool75.SharedProps.AppearancesLarge.Appearance = appearance5;
            appearance6.Image = ((object)(resources.GetObject("appearance5.Image")));
            buttonTool75.SharedProps.AppearancesSmall.Appearance = appearance6;
            buttonTool75.SharedProps.Caption = "&Refresh";
            buttonTool75.SharedProps.Category = "FileMenu";
            buttonTool75.SharedProps.Shortcut = System.Windows.Forms.Shortcut.F5;
            appearance7.Image = "RALLATO12_PrinterIcon.png";
            popupMenuTool16.SharedProps.AppearancesLarge.Appearance = appearance7;
            appearance8.Image = "RALLATO12_PrinterIcon.png";
            popupMenuTool16.SharedProps.AppearancesSmall.Appearance = appearance8;
            popupMenuTool16.SharedProps.Caption = "&Print";
            popupMenuTool16.SharedProps.Category = "FileMenu";
            popupMenuTool16.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool76,
            buttonTool77});
            appearance9.Image = ((object)(resources.GetObject("appearance8.Image")));
            buttonTool78.SharedProps.AppearancesLarge.Appearance = appearance9;
            appearance10.Image = ((object)(resources.GetObject("appearance9.Image")));
            buttonTool78.SharedProps.AppearancesSmall.Appearance = appearance10;
            buttonTool78.SharedProps.Caption = "Se&nd Document(s)";
            buttonTool78.SharedProps.Category = "FileMenu";
            appearance11.Image = ((object)(resources.GetObject("appearance10.Image")));
            buttonTool79.SharedProps.AppearancesLarge.Appearance = appearance11;
            appearance12.Image = ((object)(resources.GetObject("appearance11.Image")));
            buttonTool79.SharedProps.AppearancesSmall.Appearance = appearance12;
            buttonTool79.SharedProps.Caption = "&Export Document(s)";
            buttonTool79.SharedProps.Category = "FileMenu";
            popupMenuTool17.SharedProps.Caption = "S&witch To";
            popupMenuTool17.SharedProps.Category = "FileMenu";
            popupMenuTool17.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool80,
            buttonTool81,
            buttonTool82,
            buttonTool83,
            buttonTool84,
            buttonTool85,
            buttonTool86,
            buttonTool87,
            buttonTool88,
            buttonTool89,
            buttonTool90,
            buttonTool91,
            buttonTool92,
            buttonTool93,
            buttonTool94,
            buttonTool95,
            buttonTool96,
            buttonTool97,
            buttonTool98,
            buttonTool99,
            buttonTool100,
            buttonTool101});
            appearance13.Image = ((object)(resources.GetObject("appearance12.Image")));
            buttonTool102.SharedProps.AppearancesLarge.Appearance = appearance13;
            appearance14.Image = ((object)(resources.GetObject("appearance13.Image")));
            buttonTool102.SharedProps.AppearancesSmall.Appearance = appearance14;
            buttonTool102.SharedProps.Caption = "E&xit";
            buttonTool102.SharedProps.Category = "FileMenu";
            appearance15.Image = ((object)(resources.GetObject("appearance14.Image")));
            buttonTool103.SharedProps.AppearancesLarge.Appearance = appearance15;
            appearance16.Image = ((object)(resources.GetObject("appearance15.Image")));
            buttonTool103.SharedProps.AppearancesSmall.Appearance = appearance16;
            buttonTool103.SharedProps.Caption = "&Document Information...";
            buttonTool103.SharedProps.Category = "EditMenu";
            buttonTool103.SharedProps.Enabled = false;
            appearance17.Image = ((object)(resources.GetObject("appearance16.Image")));
            buttonTool104.SharedProps.AppearancesLarge.Appearance = appearance17;
            appearance18.Image = ((object)(resources.GetObject("appearance17.Image")));
            buttonTool104.SharedProps.AppearancesSmall.Appearance = appearance18;
            buttonTool104.SharedProps.Caption = "&Modify Document Attachments...";
            buttonTool104.SharedProps.Category = "EditMenu";
            buttonTool104.SharedProps.Enabled = false;
            appearance19.Image = ((object)(resources.GetObject("appearance18.Image")));
            buttonTool105.SharedProps.AppearancesLarge.Appearance = appearance19;
            appearance20.Image = ((object)(resources.GetObject("appearance19.Image")));
            buttonTool105.SharedProps.AppearancesSmall.Appearance = appearance20;
            buttonTool105.SharedProps.Caption = "&Sign Document...";
            buttonTool105.SharedProps.Category = "EditMenu";
            buttonTool105.SharedProps.Enabled = false;
            appearance21.Image = ((object)(resources.GetObject("appearance20.Image")));
            buttonTool106.SharedProps.AppearancesLarge.Appearance = appearance21;
            appearance22.Image = ((object)(resources.GetObject("appearance21.Image")));
            buttonTool106.SharedProps.AppearancesSmall.Appearance = appearance22;
            buttonTool106.SharedProps.Caption = "D&elete Selected Document(s)";
            buttonTool106.SharedProps.Category = "EditMenu";
            buttonTool106.SharedProps.Enabled = false;
            appearance23.Image = ((object)(resources.GetObject("appearance22.Image")));
            buttonTool107.SharedProps.AppearancesLarge.Appearance = appearance23;
            appearance24.Image = ((object)(resources.GetObject("appearance23.Image")));
            buttonTool107.SharedProps.AppearancesSmall.Appearance = appearance24;
            buttonTool107.SharedProps.Caption = "E&xpand List";
            buttonTool107.SharedProps.Category = "View";
            buttonTool107.SharedProps.CustomizerCaption = "Expand List";
            buttonTool107.SharedProps.CustomizerDescription = "Expand List";
            appearance25.Image = ((object)(resources.GetObject("appearance24.Image")));
            buttonTool108.SharedProps.AppearancesLarge.Appearance = appearance25;
            appearance26.Image = ((object)(resources.GetObject("appearance25.Image")));
            buttonTool108.SharedProps.AppearancesSmall.Appearance = appearance26;
            buttonTool108.SharedProps.Caption = "&Collapse List";
            buttonTool108.SharedProps.Category = "View";
            buttonTool108.SharedProps.CustomizerCaption = "Collapse List";
            buttonTool108.SharedProps.CustomizerDescription = "Collapse List";
            appearance27.Image = ((object)(resources.GetObject("appearance26.Image")));
            buttonTool109.SharedProps.AppearancesLarge.Appearance = appearance27;
            appearance28.Image = ((object)(resources.GetObject("appearance27.Image")));
            buttonTool109.SharedProps.AppearancesSmall.Appearance = appearance28;
            buttonTool109.SharedProps.Caption = "&Filters...";
            buttonTool109.SharedProps.Category = "View";
            buttonTool109.SharedProps.CustomizerCaption = "Filters...";
            buttonTool109.SharedProps.CustomizerDescription = "View Filters";
            popupMenuTool18.SharedProps.Caption = "&Toolbars";
            popupMenuTool18.SharedProps.Category = "View";
            stateButtonTool35.Checked = true;
            stateButtonTool35.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayToolImage;
            stateButtonTool37.Checked = true;
            stateButtonTool37.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayToolImage;
            stateButtonTool39.Checked = true;
            stateButtonTool39.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayToolImage;
            stateButtonTool41.Checked = true;
            stateButtonTool41.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayToolImage;
            stateButtonTool66.Checked = true;
            stateButtonTool66.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayToolImage;
            popupMenuTool18.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            stateButtonTool35,
            stateButtonTool37,
            stateButtonTool39,
            stateButtonTool41,
            stateButtonTool66,
            buttonTool110});
            buttonTool111.SharedProps.Caption = "C&ustomize Toolbars...";
            buttonTool111.SharedProps.Category = "Toolbars";
            buttonTool111.SharedProps.CustomizerCaption = "Customize Toolbars...";
            buttonTool111.SharedProps.CustomizerDescription = "Customize Toolbars";
            appearance29.Image = ((object)(resources.GetObject("appearance28.Image")));
            buttonTool112.SharedProps.AppearancesLarge.Appearance = appearance29;
            appearance30.Image = ((object)(resources.GetObject("appearance29.Image")));
            buttonTool112.SharedProps.AppearancesSmall.Appearance = appearance30;
            buttonTool112.SharedProps.Caption = "Import from &File...";
            buttonTool112.SharedProps.Category = "AcquireMenu";
            appearance31.Image = ((object)(resources.GetObject("appearance32.Image")));
            buttonTool113.SharedProps.AppearancesLarge.Appearance = appearance31;
            appearance32.Image = ((object)(resources.GetObject("appearance33.Image")));
            buttonTool113.SharedProps.AppearancesSmall.Appearance = appearance32;
            buttonTool113.SharedProps.Caption = "Import from &Patient Picture...";
            buttonTool113.SharedProps.Category = "AcquireMenu";
            buttonTool114.SharedProps.Caption = "&Printer...";
            buttonTool114.SharedProps.Category = "SetupMenu";
            buttonTool115.SharedProps.Caption = "Document Center &Display...";
            buttonTool115.SharedProps.Category = "SetupMenu";
            buttonTool116.SharedProps.Caption = "Document &Types...";
            buttonTool116.SharedProps.Category = "SetupMenu";
            buttonTool117.SharedProps.Caption = "Document Center P&references...";
            buttonTool117.SharedProps.Category = "SetupMenu";
            buttonTool118.SharedProps.Caption = "Pelnero &Help";
            buttonTool118.SharedProps.Category = "HelpMenu";
            buttonTool118.SharedProps.Shortcut = System.Windows.Forms.Shortcut.F1;
            buttonTool119.SharedProps.Caption = "&About Pelnero...";
            buttonTool119.SharedProps.Category = "HelpMenu";
            appearance33.Image = ((object)(resources.GetObject("appearance34.Image")));
            buttonTool121.SharedProps.AppearancesLarge.Appearance = appearance33;
            appearance34.Image = ((object)(resources.GetObject("appearance35.Image")));
            buttonTool121.SharedProps.AppearancesSmall.Appearance = appearance34;
            buttonTool121.SharedProps.Caption = "&Document(s)...";
            buttonTool121.SharedProps.Category = "PrintMenu";
            buttonTool121.SharedProps.ToolTipText = "Print Document(s)...";
            buttonTool120.SharedProps.Caption = "Document Center &List...";
            buttonTool120.SharedProps.Category = "PrintMenu";
            appearance35.Image = ((object)(resources.GetObject("appearance36.Image")));
            buttonTool122.SharedProps.AppearancesLarge.Appearance = appearance35;
            appearance36.Image = ((object)(resources.GetObject("appearance37.Image")));
            buttonTool122.SharedProps.AppearancesSmall.Appearance = appearance36;
            buttonTool122.SharedProps.Caption = "Sho&w Full Screen";
            buttonTool122.SharedProps.Category = "View";
            buttonTool122.SharedProps.CustomizerCaption = "Show Full Screen";
            buttonTool122.SharedProps.CustomizerDescription = "Show Full Screen";
            appearance37.Image = ((object)(resources.GetObject("appearance38.Image")));
            buttonTool123.SharedProps.AppearancesLarge.Appearance = appearance37;
            appearance38.Image = ((object)(resources.GetObject("appearance39.Image")));
            buttonTool123.SharedProps.AppearancesSmall.Appearance = appearance38;
            buttonTool123.SharedProps.Caption = "&Health History";
            buttonTool123.SharedProps.Category = "FileMenu";
            buttonTool123.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
            buttonTool123.SharedProps.Enabled = false;
            appearance39.Image = ((object)(resources.GetObject("appearance40.Image")));
            buttonTool124.SharedProps.AppearancesLarge.Appearance = appearance39;
            appearance40.Image = ((object)(resources.GetObject("appearance41.Image")));
            buttonTool124.SharedProps.AppearancesSmall.Appearance = appearance40;
            buttonTool124.SharedProps.Caption = "Pat&ient Alerts...";
            buttonTool124.SharedProps.Category = "FileMenu";
            buttonTool124.SharedProps.Enabled = false;
            appearance41.Image = ((object)(resources.GetObject("appearance42.Image")));
            buttonTool125.SharedProps.AppearancesLarge.Appearance = appearance41;
            appearance42.Image = ((object)(resources.GetObject("appearance43.Image")));
            buttonTool125.SharedProps.AppearancesSmall.Appearance = appearance42;
            buttonTool125.SharedProps.Caption = "Patient Pict&ure";
            buttonTool125.SharedProps.Category = "FileMenu";
            buttonTool125.SharedProps.Enabled = false;
            appearance43.Image = ((object)(resources.GetObject("appearance44.Image")));
            buttonTool126.SharedProps.AppearancesLarge.Appearance = appearance43;
            appearance44.Image = ((object)(resources.GetObject("appearance45.Image")));
            buttonTool126.SharedProps.AppearancesSmall.Appearance = appearance44;
            buttonTool126.SharedProps.Caption = "Patient &Referrals...";
            buttonTool126.SharedProps.Category = "FileMenu";
            buttonTool126.SharedProps.Enabled = false;
            appearance45.Image = ((object)(resources.GetObject("appearance46.Image")));
            buttonTool127.SharedProps.AppearancesLarge.Appearance = appearance45;
            appearance46.Image = ((object)(resources.GetObject("appearance47.Image")));
            buttonTool127.SharedProps.AppearancesSmall.Appearance = appearance46;
            buttonTool127.SharedProps.Caption = "More Information...";
            buttonTool127.SharedProps.Category = "FileMenu";
            buttonTool127.SharedProps.Enabled = false;
            appearance47.Image = ((object)(resources.GetObject("appearance48.Image")));
            buttonTool128.SharedProps.AppearancesLarge.Appearance = appearance47;
            appearance48.Image = ((object)(resources.GetObject("appearance49.Image")));
            buttonTool128.SharedProps.AppearancesSmall.Appearance = appearance48;
            buttonTool128.SharedProps.Caption = "Patient &Chart";
            buttonTool128.SharedProps.Category = "Pelnero Modules";
            buttonTool128.SharedProps.CustomizerCaption = "Chart";
            appearance49.Image = ((object)(resources.GetObject("appearance50.Image")));
            buttonTool129.SharedProps.AppearancesLarge.Appearance = appearance49;
            appearance50.Image = ((object)(resources.GetObject("appearance51.Image")));
            buttonTool129.SharedProps.AppearancesSmall.Appearance = appearance50;
            buttonTool129.SharedProps.Caption = "&Family File";
            buttonTool129.SharedProps.Category = "Pelnero Modules";
            buttonTool129.SharedProps.CustomizerCaption = "Family File";
            appearance51.Image = ((object)(resources.GetObject("appearance52.Image")));
            buttonTool130.SharedProps.AppearancesLarge.Appearance = appearance51;
            appearance52.Image = ((object)(resources.GetObject("appearance53.Image")));
            buttonTool130.SharedProps.AppearancesSmall.Appearance = appearance52;
            buttonTool130.SharedProps.Caption = "&Ledger";
            buttonTool130.SharedProps.Category = "Pelnero Modules";
            buttonTool130.SharedProps.CustomizerCaption = "Ledger";
            appearance53.Image = ((object)(resources.GetObject("appearance54.Image")));
            buttonTool131.SharedProps.AppearancesLarge.Appearance = appearance53;
            appearance54.Image = ((object)(resources.GetObject("appearance55.Image")));
            buttonTool131.SharedProps.AppearancesSmall.Appearance = appearance54;
            buttonTool131.SharedProps.Caption = "&Appointments";
            buttonTool131.SharedProps.Category = "Pelnero Modules";
            buttonTool131.SharedProps.CustomizerCaption = "Appointments";
            appearance55.Image = ((object)(resources.GetObject("appearance56.Image")));
            buttonTool132.SharedProps.AppearancesLarge.Appearance = appearance55;
            appearance56.Image = ((object)(resources.GetObject("appearance57.Image")));
            buttonTool132.SharedProps.AppearancesSmall.Appearance = appearance56;
            buttonTool132.SharedProps.Caption = "&Office Manager";
            buttonTool132.SharedProps.Category = "Pelnero Modules";
            buttonTool132.SharedProps.CustomizerCaption = "Office Manager";
            appearance57.Image = ((object)(resources.GetObject("appearance58.Image")));
            buttonTool133.SharedProps.AppearancesLarge.Appearance = appearance57;
            appearance58.Image = ((object)(resources.GetObject("appearance59.Image")));
            buttonTool133.SharedProps.AppearancesSmall.Appearance = appearance58;
            buttonTool133.SharedProps.Caption = "DX&Web";
            buttonTool133.SharedProps.Category = "Pelnero Modules";
            buttonTool133.SharedProps.CustomizerCaption = "BridaTo";
            appearance59.Image = ((object)(resources.GetObject("appearance60.Image")));
            buttonTool134.SharedProps.AppearancesLarge.Appearance = appearance59;
            appearance60.Image = ((object)(resources.GetObject("appearance61.Image")));
            buttonTool134.SharedProps.AppearancesSmall.Appearance = appearance60;
            buttonTool134.SharedProps.Caption = "d&entriXlink";
            buttonTool134.SharedProps.Category = "Pelnero Modules";
            buttonTool134.SharedProps.CustomizerCaption = "pelneRolink";
            appearance61.Image = ((object)(resources.GetObject("appearance62.Image")));
            buttonTool135.SharedProps.AppearancesLarge.Appearance = appearance61;
            appearance62.Image = ((object)(resources.GetObject("appearance63.Image")));
            buttonTool135.SharedProps.AppearancesSmall.Appearance = appearance62;
            buttonTool135.SharedProps.Caption = "Quic&k Letters";
            buttonTool135.SharedProps.Category = "Pelnero Modules";
            buttonTool135.SharedProps.CustomizerCaption = "Quick Letters";
            buttonTool135.SharedProps.Enabled = false;
            appearance63.Image = ((object)(resources.GetObject("appearance64.Image")));
            buttonTool136.SharedProps.AppearancesLarge.Appearance = appearance63;
            appearance64.Image = ((object)(resources.GetObject("appearance65.Image")));
            buttonTool136.SharedProps.AppearancesSmall.Appearance = appearance64;
            buttonTool136.SharedProps.Caption = "Quick La&bels";
            buttonTool136.SharedProps.Category = "Pelnero Modules";
            buttonTool136.SharedProps.CustomizerCaption = "Quick Labels";
            buttonTool136.SharedProps.Enabled = false;
            appearance65.Image = ((object)(resources.GetObject("appearance66.Image")));
            buttonTool137.SharedProps.AppearancesLarge.Appearance = appearance65;
            appearance66.Image = ((object)(resources.GetObject("appearance67.Image")));
            buttonTool137.SharedProps.AppearancesSmall.Appearance = appearance66;
            buttonTool137.SharedProps.Caption = "Co&ntinuing Care...";
            buttonTool137.SharedProps.Category = "Pelnero Modules";
            buttonTool137.SharedProps.CustomizerCaption = "Continuing Care";
            appearance67.Image = ((object)(resources.GetObject("appearance68.Image")));
            buttonTool138.SharedProps.AppearancesLarge.Appearance = appearance67;
            appearance68.Image = ((object)(resources.GetObject("appearance69.Image")));
            buttonTool138.SharedProps.AppearancesSmall.Appearance = appearance68;
            buttonTool138.SharedProps.Caption = "Send Messa&ge...";
            buttonTool138.SharedProps.Category = "Pelnero Modules";
            buttonTool138.SharedProps.CustomizerCaption = "Send Messages";
            appearance69.Image = ((object)(resources.GetObject("appearance70.Image")));
            buttonTool139.SharedProps.AppearancesLarge.Appearance = appearance69;
            appearance70.Image = ((object)(resources.GetObject("appearance71.Image")));
            buttonTool139.SharedProps.AppearancesSmall.Appearance = appearance70;
            buttonTool139.SharedProps.Caption = "&Questionnaires";
            buttonTool139.SharedProps.Category = "Pelnero Modules";
            buttonTool139.SharedProps.CustomizerCaption = "Questionaires";
            appearance71.Image = ((object)(resources.GetObject("appearance73.Image")));
            buttonTool140.SharedProps.AppearancesSmall.Appearance = appearance71;
            buttonTool140.SharedProps.Caption = "&Prescriptions...";
            buttonTool140.SharedProps.Category = "Pelnero Modules";
            buttonTool140.SharedProps.CustomizerCaption = "Prescriptions";
            appearance72.Image = ((object)(resources.GetObject("appearance74.Image")));
            buttonTool141.SharedProps.AppearancesLarge.Appearance = appearance72;
            appearance73.Image = ((object)(resources.GetObject("appearance75.Image")));
            buttonTool141.SharedProps.AppearancesSmall.Appearance = appearance73;
            buttonTool141.SharedProps.Caption = "Office &Journal";
            buttonTool141.SharedProps.Category = "Pelnero Modules";
            buttonTool141.SharedProps.CustomizerCaption = "Office Journal";
            appearance75.BackColor = System.Drawing.Color.White;
            appearance75.ForeColor = System.Drawing.Color.Black;
            appearance75.TextHAlignAsString = "Left";
            labelTool2.SharedProps.AppearancesLarge.Appearance = appearance75;
            appearance76.BorderColor = System.Drawing.Color.Black;
            labelTool2.SharedProps.AppearancesLarge.AppearanceOnMenu = appearance76;
            appearance77.BackColor = System.Drawing.Color.White;
            appearance77.ForeColor = System.Drawing.Color.Black;
            appearance77.TextHAlignAsString = "Left";
            labelTool2.SharedProps.AppearancesSmall.Appearance = appearance77;
            appearance78.BorderColor = System.Drawing.Color.Black;
            labelTool2.SharedProps.AppearancesSmall.AppearanceOnMenu = appearance78;
            labelTool2.SharedProps.Category = "FileMenu";
            labelTool2.SharedProps.Enabled = false;
            labelTool2.SharedProps.MaxWidth = 160;
            labelTool2.SharedProps.MinWidth = 160;
            labelTool2.SharedProps.Width = 160;
            stateButtonTool43.OptionSetKey = "ShowEntitySet";
            appearance79.Image = ((object)(resources.GetObject("appearance80.Image")));
            stateButtonTool43.SharedProps.AppearancesLarge.Appearance = appearance79;
            appearance80.Image = ((object)(resources.GetObject("appearance81.Image")));
            stateButtonTool43.SharedProps.AppearancesSmall.Appearance = appearance80;
            stateButtonTool43.SharedProps.Caption = "&By Range";
            stateButtonTool43.SharedProps.Category = "View";
            stateButtonTool43.SharedProps.CustomizerCaption = "All";
            stateButtonTool43.SharedProps.CustomizerDescription = "View All";
            stateButtonTool44.Checked = true;
            stateButtonTool44.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayToolImage;
            stateButtonTool44.SharedProps.Caption = "Show Thumb&nails in Preview";
            stateButtonTool44.SharedProps.Category = "View";
            stateButtonTool44.SharedProps.CustomizerCaption = "Show Thumbnails in Preview";
            stateButtonTool44.SharedProps.CustomizerDescription = "Show Thumbnails";
            stateButtonTool45.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayToolImage;
            stateButtonTool45.OptionSetKey = "ByEntityCheck";
            appearance82.Image = ((object)(resources.GetObject("appearance82.Image")));
            stateButtonTool45.SharedProps.AppearancesLarge.Appearance = appearance82;
            appearance83.Image = ((object)(resources.GetObject("appearance83.Image")));
            stateButtonTool45.SharedProps.AppearancesSmall.Appearance = appearance83;
            stateButtonTool45.SharedProps.Caption = "By Pr&ovider/Staff...";
            stateButtonTool45.SharedProps.Category = "View";
            stateButtonTool45.SharedProps.CustomizerCaption = "By Provider/Staff...";
            stateButtonTool45.SharedProps.CustomizerDescription = "By Provider/Staff";
            stateButtonTool45.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            stateButtonTool46.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayToolImage;
            stateButtonTool46.OptionSetKey = "ByEntityCheck";
            stateButtonTool46.SharedProps.Caption = "By &Employer...";
            stateButtonTool46.SharedProps.Category = "View";
            stateButtonTool46.SharedProps.CustomizerCaption = "By Employer...";
            stateButtonTool46.SharedProps.CustomizerDescription = "By Employer";
            stateButtonTool47.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayToolImage;
            stateButtonTool47.OptionSetKey = "ByEntityCheck";
            stateButtonTool47.SharedProps.Caption = "By &Referred To...";
            stateButtonTool47.SharedProps.Category = "View";
            stateButtonTool47.SharedProps.CustomizerCaption = "By Referred TO...";
            stateButtonTool47.SharedProps.CustomizerDescription = "By Referred TO";
            stateButtonTool48.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayToolImage;
            stateButtonTool48.OptionSetKey = "ByEntityCheck";
            stateButtonTool48.SharedProps.Caption = "By Referred &By...";
            stateButtonTool48.SharedProps.Category = "View";
            stateButtonTool48.SharedProps.CustomizerCaption = "By Referred BY...";
            stateButtonTool48.SharedProps.CustomizerDescription = "By Referred BY";
            stateButtonTool49.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayToolImage;
            stateButtonTool49.OptionSetKey = "ByEntityCheck";
            stateButtonTool49.SharedProps.Caption = "By &Dental Insurance...";
            stateButtonTool49.SharedProps.Category = "View";
            stateButtonTool49.SharedProps.CustomizerCaption = "By Dental Insurance...";
            stateButtonTool49.SharedProps.CustomizerDescription = "By Dental Insurance";
            stateButtonTool50.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayToolImage;
            stateButtonTool50.OptionSetKey = "ByEntityCheck";
            stateButtonTool50.SharedProps.Caption = "By Medical &Insurance...";
            stateButtonTool50.SharedProps.Category = "View";
            stateButtonTool50.SharedProps.CustomizerCaption = "By Medical Insurance...";
            stateButtonTool50.SharedProps.CustomizerDescription = "By Medical Insurance";
            stateButtonTool51.Checked = true;
            stateButtonTool51.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayToolImage;
            stateButtonTool51.SharedProps.Caption = "&Pelnero Modules";
            stateButtonTool51.SharedProps.Category = "Toolbars";
            stateButtonTool51.SharedProps.CustomizerCaption = "Pelnero Modules";
            stateButtonTool51.SharedProps.CustomizerDescription = "Pelnero Modules Toolbar";
            stateButtonTool52.Checked = true;
            stateButtonTool52.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayToolImage;
            stateButtonTool52.SharedProps.Caption = "&Patient Information";
            stateButtonTool52.SharedProps.Category = "Toolbars";
            stateButtonTool52.SharedProps.CustomizerCaption = "Patient Information";
            stateButtonTool52.SharedProps.CustomizerDescription = "Patient Info Toolbar";
            stateButtonTool53.Checked = true;
            stateButtonTool53.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayToolImage;
            stateButtonTool53.SharedProps.Caption = "D&ocument";
            stateButtonTool53.SharedProps.Category = "Toolbars";
            stateButtonTool53.SharedProps.CustomizerCaption = "Document Center";
            stateButtonTool53.SharedProps.CustomizerDescription = "Document Center Toolbar";
            stateButtonTool54.Checked = true;
            stateButtonTool54.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayToolImage;
            stateButtonTool54.SharedProps.Caption = "&Acquire";
            stateButtonTool54.SharedProps.Category = "Toolbars";
            stateButtonTool54.SharedProps.CustomizerCaption = "Acquire";
            stateButtonTool54.SharedProps.CustomizerDescription = "Acquire Toolbar";
            stateButtonTool55.Checked = true;
            stateButtonTool55.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayToolImage;
            stateButtonTool55.SharedProps.Caption = "&View";
            stateButtonTool55.SharedProps.Category = "Toolbars";
            stateButtonTool55.SharedProps.CustomizerCaption = "View";
            stateButtonTool55.SharedProps.CustomizerDescription = "View Toolbars";
            stateButtonTool56.OptionSetKey = "ShowEntitySet";
            appearance84.Image = ((object)(resources.GetObject("appearance84.Image")));
            stateButtonTool56.SharedProps.AppearancesLarge.Appearance = appearance84;
            appearance85.Image = ((object)(resources.GetObject("appearance85.Image")));
            stateButtonTool56.SharedProps.AppearancesSmall.Appearance = appearance85;
            stateButtonTool56.SharedProps.Caption = "By Fa&mily";
            stateButtonTool56.SharedProps.Category = "View";
            stateButtonTool56.SharedProps.CustomizerCaption = "Family";
            stateButtonTool56.SharedProps.CustomizerDescription = "View Family";
            stateButtonTool57.Checked = true;
            stateButtonTool57.OptionSetKey = "ShowEntitySet";
            appearance86.Image = ((object)(resources.GetObject("appearance86.Image")));
            stateButtonTool57.SharedProps.AppearancesLarge.Appearance = appearance86;
            appearance87.Image = ((object)(resources.GetObject("appearance87.Image")));
            stateButtonTool57.SharedProps.AppearancesSmall.Appearance = appearance87;
            stateButtonTool57.SharedProps.Caption = "By &Single";
            stateButtonTool57.SharedProps.Category = "View";
            stateButtonTool58.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayToolImage;
            stateButtonTool58.OptionSetKey = "ByEntityCheck";
            appearance88.Image = ((object)(resources.GetObject("appearance88.Image")));
            stateButtonTool58.SharedProps.AppearancesLarge.Appearance = appearance88;
            appearance89.Image = ((object)(resources.GetObject("appearance89.Image")));
            stateButtonTool58.SharedProps.AppearancesSmall.Appearance = appearance89;
            stateButtonTool58.SharedProps.Caption = "By &Patient...";
            stateButtonTool58.SharedProps.Category = "View";
            stateButtonTool58.SharedProps.CustomizerCaption = "By Patient...";
            stateButtonTool58.SharedProps.CustomizerDescription = "By Patient";
            stateButtonTool58.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            popupMenuTool19.DropDownArrowStyle = Infragistics.Win.UltraWinToolbars.DropDownArrowStyle.Segmented;
            appearance90.Image = ((object)(resources.GetObject("appearance90.Image")));
            popupMenuTool19.SharedProps.AppearancesLarge.Appearance = appearance90;
            appearance91.Image = ((object)(resources.GetObject("appearance91.Image")));
            popupMenuTool19.SharedProps.AppearancesSmall.Appearance = appearance91;
            popupMenuTool19.SharedProps.Caption = "From &Device";
            popupMenuTool19.SharedProps.Category = "AcquireMenu";
            stateButtonTool59.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayToolImage;
            stateButtonTool59.SharedProps.Caption = "List Items without Attachments";
            stateButtonTool59.SharedProps.Category = "View";
            stateButtonTool59.SharedProps.CustomizerCaption = "List Items without Attachments";
            appearance92.Image = ((object)(resources.GetObject("appearance92.Image")));
            buttonTool142.SharedProps.AppearancesLarge.Appearance = appearance92;
            appearance93.Image = ((object)(resources.GetObject("appearance93.Image")));
            buttonTool142.SharedProps.AppearancesSmall.Appearance = appearance93;
            buttonTool142.SharedProps.Caption = "&Unfiled Documents...";
            buttonTool142.SharedProps.Category = "AcquireMenu";
            buttonTool142.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
            stateButtonTool60.Checked = true;
            appearance94.Image = ((object)(resources.GetObject("appearance94.Image")));
            stateButtonTool60.SharedProps.AppearancesLarge.Appearance = appearance94;
            appearance95.Image = ((object)(resources.GetObject("appearance95.Image")));
            stateButtonTool60.SharedProps.AppearancesSmall.Appearance = appearance95;
            stateButtonTool60.SharedProps.Caption = "Show Pre&view";
            stateButtonTool60.SharedProps.Category = "View";
            stateButtonTool60.SharedProps.CustomizerCaption = "Show Preview";
            stateButtonTool60.SharedProps.CustomizerDescription = "Show Preview";
            appearance96.Image = ((object)(resources.GetObject("appearance96.Image")));
            stateButtonTool61.SharedProps.AppearancesLarge.Appearance = appearance96;
            appearance97.Image = ((object)(resources.GetObject("appearance97.Image")));
            stateButtonTool61.SharedProps.AppearancesSmall.Appearance = appearance97;
            stateButtonTool61.SharedProps.Caption = "M&odify Document";
            stateButtonTool61.SharedProps.Category = "EditMenu";
            stateButtonTool61.SharedProps.Enabled = false;
            appearance98.Image = ((object)(resources.GetObject("appearance98.Image")));
            buttonTool143.SharedProps.AppearancesLarge.Appearance = appearance98;
            appearance99.Image = ((object)(resources.GetObject("appearance99.Image")));
            buttonTool143.SharedProps.AppearancesSmall.Appearance = appearance99;
            buttonTool143.SharedProps.Caption = "&Treatment Manager";
            buttonTool143.SharedProps.Category = "FileMenu";
            appearance100.Image = ((object)(resources.GetObject("appearance100.Image")));
            buttonTool144.SharedProps.AppearancesLarge.Appearance = appearance100;
            appearance101.Image = ((object)(resources.GetObject("appearance101.Image")));
            buttonTool144.SharedProps.AppearancesSmall.Appearance = appearance101;
            buttonTool144.SharedProps.Caption = "Lab Ca&se Manager";
            buttonTool144.SharedProps.Category = "FileMenu";
            appearance102.Image = ((object)(resources.GetObject("appearance113.Image")));
            buttonTool145.SharedProps.AppearancesLarge.Appearance = appearance102;
            appearance103.Image = ((object)(resources.GetObject("appearance112.Image")));
            buttonTool145.SharedProps.AppearancesSmall.Appearance = appearance103;
            buttonTool145.SharedProps.Caption = "Treatment Planner";
            buttonTool145.SharedProps.Category = "Pelnero Modules";
            buttonTool146.SharedProps.Caption = "&Resource Center";
            buttonTool146.SharedProps.Category = "HelpMenu";
            buttonTool147.SharedProps.Caption = "On-Demand &Training";
            buttonTool147.SharedProps.Category = "HelpMenu";
            buttonTool148.SharedProps.Caption = "&Enhancement Request";
            buttonTool148.SharedProps.Category = "HelpMenu";
            buttonTool149.SharedProps.Caption = "Chat with &Support";
            buttonTool149.SharedProps.Category = "HelpMenu";
            buttonTool150.SharedProps.Caption = "&Acquisition Method Defaults...";
            buttonTool150.SharedProps.Category = "SetupMenu";
            appearance104.Image = ((object)(resources.GetObject("appearance110.Image")));
            buttonTool151.SharedProps.AppearancesSmall.Appearance = appearance104;
            buttonTool151.SharedProps.Caption = "&eDex";
            buttonTool151.SharedProps.Category = "Pelnero Modules";
            buttonTool151.SharedProps.CustomizerCaption = "eDex";
            buttonTool151.Tag = "153";
            buttonTool152.SharedProps.Caption = "Re&mote Assistance";
            buttonTool152.SharedProps.Category = "HelpMenu";
            appearance105.Image = ((object)(resources.GetObject("appearance111.Image")));
            buttonTool153.SharedProps.AppearancesLarge.Appearance = appearance105;
            appearance106.Image = ((object)(resources.GetObject("appearance109.Image")));
            buttonTool153.SharedProps.AppearancesSmall.Appearance = appearance106;
            buttonTool153.SharedProps.Caption = "Pelnero Marketplace";
            buttonTool153.SharedProps.Category = "HelpMenu";
            buttonTool153.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            buttonTool153.Tag = "161";
            buttonTool154.SharedProps.Caption = "A&utomatic Claim Attachment Settings...";
            buttonTool154.SharedProps.Category = "SetupMenu";
            appearance107.Image = ((object)(resources.GetObject("appearance117.Image")));
            buttonTool155.SharedProps.AppearancesLarge.Appearance = appearance107;
            appearance108.Image = ((object)(resources.GetObject("appearance116.Image")));
            buttonTool155.SharedProps.AppearancesSmall.Appearance = appearance108;
            buttonTool155.SharedProps.Caption = "Resource Center";
            buttonTool155.SharedProps.Category = "Toolbars";
            this.ultraToolbarsManager1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            popupMenuTool7,
            popupMenuTool10,
            popupMenuTool11,
            popupMenuTool13,
            popupMenuTool14,
            popupMenuTool15,
            buttonTool74,
            buttonTool75,
            popupMenuTool16,
            buttonTool78,
            buttonTool79,
            popupMenuTool17,
            buttonTool102,
            buttonTool103,
            buttonTool104,
            buttonTool105,
            buttonTool106,
            buttonTool107,
            buttonTool108,
            buttonTool109,
            popupMenuTool18,
            buttonTool111,
            buttonTool112,
            buttonTool113,
            buttonTool114,
            buttonTool115,
            buttonTool116,
            buttonTool117,
            buttonTool118,
            buttonTool119,
            buttonTool121,
            buttonTool120,
            buttonTool122,
            buttonTool123,
            buttonTool124,
            buttonTool125,
            buttonTool126,
            buttonTool127,
            buttonTool128,
            buttonTool129,
            buttonTool130,
            buttonTool131,
            buttonTool132,
            buttonTool133,
            buttonTool134,
            buttonTool135,
            buttonTool136,
            buttonTool137,
            buttonTool138,
            buttonTool139,
            buttonTool140,
            buttonTool141,
            labelTool2,
            stateButtonTool43,
            stateButtonTool44,
            stateButtonTool45,
            stateButtonTool46,
            stateButtonTool47,
            stateButtonTool48,
            stateButtonTool49,
            stateButtonTool50,
            stateButtonTool51,
            stateButtonTool52,
            stateButtonTool53,
            stateButtonTool54,
            stateButtonTool55,
            stateButtonTool56,
            stateButtonTool57,
            stateButtonTool58,
            popupMenuTool19,
            stateButtonTool59,
            buttonTool142,
            stateButtonTool60,
            stateButtonTool61,
            buttonTool143,
            buttonTool144,
            buttonTool145,
            buttonTool146,
            buttonTool147,
            buttonTool148,
            buttonTool149,
            buttonTool150,
            buttonTool151,
            buttonTool152,
            buttonTool153,
            buttonTool154,
            buttonTool155});
            this.ultraToolbarsManager1.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ToolbarManager_ToolClick);
            // 
            // _DocCtrForm_Toolbars_Dock_Area_Left
            // 
            this._DocCtrForm_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DocCtrForm_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.ButtonFace;
            this._DocCtrForm_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._DocCtrForm_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DocCtrForm_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 164);
            this._DocCtrForm_Toolbars_Dock_Area_Left.Margin = new System.Windows.Forms.Padding(2);
            this._DocCtrForm_Toolbars_Dock_Area_Left.Name = "_DocCtrForm_Toolbars_Dock_Area_Left";
            this._DocCtrForm_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 314);
            this._DocCtrForm_Toolbars_Dock_Area_Left.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _DocCtrForm_Toolbars_Dock_Area_Right
            // 
            this._DocCtrForm_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DocCtrForm_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.ButtonFace;
            this._DocCtrForm_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._DocCtrForm_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DocCtrForm_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(855, 164);
            this._DocCtrForm_Toolbars_Dock_Area_Right.Margin = new System.Windows.Forms.Padding(2);
            this._DocCtrForm_Toolbars_Dock_Area_Right.Name = "_DocCtrForm_Toolbars_Dock_Area_Right";
            this._DocCtrForm_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 314);
            this._DocCtrForm_Toolbars_Dock_Area_Right.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _DocCtrForm_Toolbars_Dock_Area_Top
            // 
            this._DocCtrForm_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DocCtrForm_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.ButtonFace;
            this._DocCtrForm_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._DocCtrForm_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DocCtrForm_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._DocCtrForm_Toolbars_Dock_Area_Top.Margin = new System.Windows.Forms.Padding(2);
            this._DocCtrForm_Toolbars_Dock_Area_Top.Name = "_DocCtrForm_Toolbars_Dock_Area_Top";
            this._DocCtrForm_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(855, 164);
            this._DocCtrForm_Toolbars_Dock_Area_Top.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _DocCtrForm_Toolbars_Dock_Area_Bottom
            // 
            this._DocCtrForm_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DocCtrForm_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.ButtonFace;
            this._DocCtrForm_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._DocCtrForm_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DocCtrForm_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 478);
            this._DocCtrForm_Toolbars_Dock_Area_Bottom.Margin = new System.Windows.Forms.Padding(2);
            this._DocCtrForm_Toolbars_Dock_Area_Bottom.Name = "_DocCtrForm_Toolbars_Dock_Area_Bottom";
            this._DocCtrForm_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(855, 0);
            this._DocCtrForm_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // ultraStatusBar1
            // 
            this.ultraStatusBar1.Location = new System.Drawing.Point(0, 478);
            this.ultraStatusBar1.Margin = new System.Windows.Forms.Padding(2);
            this.ultraStatusBar1.Name = "ultraStatusBar1";
            this.ultraStatusBar1.Size = new System.Drawing.Size(855, 19);
            this.ultraStatusBar1.TabIndex = 5;
            this.ultraStatusBar1.Text = "ultraStatusBar1";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 164);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.documentTreeControl1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Size = new System.Drawing.Size(855, 314);
            this.splitContainer1.SplitterDistance = 270;
            this.splitContainer1.TabIndex = 11;
            // 
            // documentTreeControl1
            // 
            this.documentTreeControl1.AllowDrop = true;
            this.documentTreeControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.documentTreeControl1.Location = new System.Drawing.Point(0, 0);
            this.documentTreeControl1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.documentTreeControl1.Name = "documentTreeControl1";
            this.documentTreeControl1.Size = new System.Drawing.Size(270, 314);
            this.documentTreeControl1.TabIndex = 0;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.documentViewControl1);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.documentNoteBox);
            this.splitContainer2.Panel2Collapsed = true;
            this.splitContainer2.Size = new System.Drawing.Size(581, 314);
            this.splitContainer2.SplitterDistance = 259;
            this.splitContainer2.TabIndex = 0;
            // 
            // documentViewControl1
            // 
            this.documentViewControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.documentViewControl1.Document = null;
            this.documentViewControl1.EditModeEnabled = false;
            this.documentViewControl1.Location = new System.Drawing.Point(0, 0);
            this.documentViewControl1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.documentViewControl1.Name = "documentViewControl1";
            this.documentViewControl1.ShowPagesBar = true;
            this.documentViewControl1.Size = new System.Drawing.Size(581, 314);
            this.documentViewControl1.TabIndex = 0;
            this.documentViewControl1.ZoomPercent = 100;
            this.documentViewControl1.ZoomState = Rallato.Common.ReportViewControl.EZoomOptions.ZoomPercent;
            // 
            // documentNoteBox
            // 
            this.documentNoteBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.documentNoteBox.Location = new System.Drawing.Point(0, 0);
            this.documentNoteBox.Name = "documentNoteBox";
            this.documentNoteBox.ReadOnly = true;
            this.documentNoteBox.Size = new System.Drawing.Size(150, 46);
            this.documentNoteBox.TabIndex = 0;
            this.documentNoteBox.Text = "";
            // 
            // docIOProgressLabel
            // 
            this.docIOProgressLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.docIOProgressLabel.Location = new System.Drawing.Point(599, 481);
            this.docIOProgressLabel.Name = "docIOProgressLabel";
            this.docIOProgressLabel.Size = new System.Drawing.Size(138, 16);
            this.docIOProgressLabel.TabIndex = 16;
            this.docIOProgressLabel.Text = "loading";
            this.docIOProgressLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.docIOProgressLabel.Visible = false;
            // 
            // documentIOprogressBar
            // 
            this.documentIOprogressBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.documentIOprogressBar.Location = new System.Drawing.Point(743, 482);
            this.documentIOprogressBar.Name = "documentIOprogressBar";
            this.documentIOprogressBar.Size = new System.Drawing.Size(100, 13);
            this.documentIOprogressBar.TabIndex = 17;
            this.documentIOprogressBar.Visible = false;
            // 
            // DocCtrForm
            // 
            this.ClientSize = new System.Drawing.Size(855, 497);
            this.Controls.Add(this.docIOProgressLabel);
            this.Controls.Add(this.documentIOprogressBar);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this._DocCtrForm_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._DocCtrForm_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._DocCtrForm_Toolbars_Dock_Area_Top);
            this.Controls.Add(this._DocCtrForm_Toolbars_Dock_Area_Bottom);
            this.Controls.Add(this.ultraStatusBar1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MinimumSize = new System.Drawing.Size(200, 298);
            this.Name = "DocCtrForm";
            this.Text = "Pelnero Document Center";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.DocCtrForm_FormClosed);
            this.Load += new System.EventHandler(this.DocCtrForm_Load);
            this.Shown += new System.EventHandler(this.DocCtrForm_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
