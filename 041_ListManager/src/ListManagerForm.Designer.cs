namespace ListManager
{
    partial class ListManagerForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ListManagerForm));
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip();
            this.moreInformationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.guarantorNoteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.treatmentPlannerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.otherAppointmentsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator16 = new System.Windows.Forms.ToolStripSeparator();
            this.hidePatientToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator17 = new System.Windows.Forms.ToolStripSeparator();
            this.chartToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.familyFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.legderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.appointmentsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.officeManagerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.quickLettersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.quickLabelsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sendMessageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.continuingCareToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.questionnairesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.prescriptionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.officeJournalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.patientPictureToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.patientAlertsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.documentCenterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.refreshTBar = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.chartTBar = new System.Windows.Forms.ToolStripButton();
            this.familyFileTBar = new System.Windows.Forms.ToolStripButton();
            this.ledgerTBar = new System.Windows.Forms.ToolStripButton();
            this.appointmentsTBar = new System.Windows.Forms.ToolStripButton();
            this.officeManagerTBar = new System.Windows.Forms.ToolStripButton();
            this.eDexTbar = new System.Windows.Forms.ToolStripButton();
            this.bridaToTBar = new System.Windows.Forms.ToolStripButton();
            this.pelneRolinkTBar = new System.Windows.Forms.ToolStripButton();
            this.quickLettersTBar = new System.Windows.Forms.ToolStripButton();
            this.quickLabelsTBar = new System.Windows.Forms.ToolStripButton();
            this.continuingCareTBar = new System.Windows.Forms.ToolStripButton();
            this.sendMessageTBar = new System.Windows.Forms.ToolStripButton();
            this.questionnairesTBar = new System.Windows.Forms.ToolStripButton();
            this.prescriptionsTBar = new System.Windows.Forms.ToolStripButton();
            this.officeJournalTBar = new System.Windows.Forms.ToolStripButton();
            this.documentCenterTBar = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.patientPictureTBar = new System.Windows.Forms.ToolStripButton();
            this.patientAlertsTBar = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.moreInformationTBar = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.guarantorNotesTBar = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
            this.treatmentPlannerTBar = new System.Windows.Forms.ToolStripButton();
            this.otherAppointmentsTBar = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator15 = new System.Windows.Forms.ToolStripSeparator();
            this.copyTBar = new System.Windows.Forms.ToolStripButton();
            this.printTBar = new System.Windows.Forms.ToolStripButton();
            this.createLettersTBar = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.groupByTBarCheckbox = new System.Windows.Forms.ToolStripButton();
            this.columnNameTBar = new System.Windows.Forms.ToolStripButton();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.refreshMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.chartMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.familyFileMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ledgerMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.appointmentsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.officeManagerMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.eDexMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bridaToMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pelneRolinkMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.quickLettersMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.quickLabelsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.continuingCareMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sendMessageMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.questionnairesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.prescriptionsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.officeJournalMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.patientPictureMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.patientAlertsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.documentCenterMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.moreInformationMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.guarantorNoteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.treatmentPlannerMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.otherAppointmentsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.copyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hidePatientMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.printSetupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mergeLettersMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.exitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pelneroHelpCenterMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.supportKnowledgeBaseMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.onDemandTrainingMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator18 = new System.Windows.Forms.ToolStripSeparator();
            this.enhancementRequestMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.aboutPelneroMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.objectListView1 = new Rallato.Controls.Welvavel.ObjectListView();
            this.BirthDate = new Rallato.Controls.Welvavel.OLVColumn();
            this.listViewPrinter1 = new Rallato.Controls.Welvavel.Printing.ListViewPrinter();
            this.pelneroResourceCenterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.objectListView1)).BeginInit();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.moreInformationToolStripMenuItem,
            this.guarantorNoteToolStripMenuItem,
            this.treatmentPlannerToolStripMenuItem,
            this.otherAppointmentsToolStripMenuItem,
            this.toolStripSeparator16,
            this.hidePatientToolStripMenuItem,
            this.toolStripSeparator17,
            this.chartToolStripMenuItem,
            this.familyFileToolStripMenuItem,
            this.legderToolStripMenuItem,
            this.appointmentsToolStripMenuItem,
            this.officeManagerToolStripMenuItem,
            this.quickLettersToolStripMenuItem,
            this.quickLabelsToolStripMenuItem,
            this.sendMessageToolStripMenuItem,
            this.continuingCareToolStripMenuItem,
            this.questionnairesToolStripMenuItem,
            this.prescriptionsToolStripMenuItem,
            this.officeJournalToolStripMenuItem,
            this.patientPictureToolStripMenuItem,
            this.patientAlertsToolStripMenuItem,
            this.documentCenterToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(200, 456);
            this.contextMenuStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.contextMenuStrip1_ItemClicked);
            this.contextMenuStrip1.MouseLeave += new System.EventHandler(this.contextMenuStrip1_MouseLeave);
            // 
            // moreInformationToolStripMenuItem
            // 
            this.moreInformationToolStripMenuItem.Name = "moreInformationToolStripMenuItem";
            this.moreInformationToolStripMenuItem.Size = new System.Drawing.Size(199, 22);
            this.moreInformationToolStripMenuItem.Text = "More Information (Dial)";
            // 
            // guarantorNoteToolStripMenuItem
            // 
            this.guarantorNoteToolStripMenuItem.Name = "guarantorNoteToolStripMenuItem";
            this.guarantorNoteToolStripMenuItem.Size = new System.Drawing.Size(199, 22);
            this.guarantorNoteToolStripMenuItem.Text = "Guarantor Notes";
            // 
            // treatmentPlannerToolStripMenuItem
            // 
            this.treatmentPlannerToolStripMenuItem.Name = "treatmentPlannerToolStripMenuItem";
            this.treatmentPlannerToolStripMenuItem.Size = new System.Drawing.Size(199, 22);
            this.treatmentPlannerToolStripMenuItem.Text = "Treatment Planner";
            // 
            // otherAppointmentsToolStripMenuItem
            // 
            this.otherAppointmentsToolStripMenuItem.Name = "otherAppointmentsToolStripMenuItem";
            this.otherAppointmentsToolStripMenuItem.Size = new System.Drawing.Size(199, 22);
            this.otherAppointmentsToolStripMenuItem.Text = "Other Appointments";
            // 
            // toolStripSeparator16
            // 
            this.toolStripSeparator16.Name = "toolStripSeparator16";
            this.toolStripSeparator16.Size = new System.Drawing.Size(196, 6);
            // 
            // hidePatientToolStripMenuItem
            // 
            this.hidePatientToolStripMenuItem.Name = "hidePatientToolStripMenuItem";
            this.hidePatientToolStripMenuItem.Size = new System.Drawing.Size(199, 22);
            this.hidePatientToolStripMenuItem.Text = "Hide Patient";
            // 
            // toolStripSeparator17
            // 
            this.toolStripSeparator17.Name = "toolStripSeparator17";
            this.toolStripSeparator17.Size = new System.Drawing.Size(196, 6);
            // 
            // chartToolStripMenuItem
            // 
            this.chartToolStripMenuItem.Name = "chartToolStripMenuItem";
            this.chartToolStripMenuItem.Size = new System.Drawing.Size(199, 22);
            this.chartToolStripMenuItem.Text = "Chart";
            // 
            // familyFileToolStripMenuItem
            // 
            this.familyFileToolStripMenuItem.Name = "familyFileToolStripMenuItem";
            this.familyFileToolStripMenuItem.Size = new System.Drawing.Size(199, 22);
            this.familyFileToolStripMenuItem.Text = "Family File";
            // 
            // legderToolStripMenuItem
            // 
            this.legderToolStripMenuItem.Name = "legderToolStripMenuItem";
            this.legderToolStripMenuItem.Size = new System.Drawing.Size(199, 22);
            this.legderToolStripMenuItem.Text = "Ledger";
            // 
            // appointmentsToolStripMenuItem
            // 
            this.appointmentsToolStripMenuItem.Name = "appointmentsToolStripMenuItem";
            this.appointmentsToolStripMenuItem.Size = new System.Drawing.Size(199, 22);
            this.appointmentsToolStripMenuItem.Text = "Appointments";
            // 
            // officeManagerToolStripMenuItem
            // 
            this.officeManagerToolStripMenuItem.Name = "officeManagerToolStripMenuItem";
            this.officeManagerToolStripMenuItem.Size = new System.Drawing.Size(199, 22);
            this.officeManagerToolStripMenuItem.Text = "Office Manager";
            // 
            // quickLettersToolStripMenuItem
            // 
            this.quickLettersToolStripMenuItem.Name = "quickLettersToolStripMenuItem";
            this.quickLettersToolStripMenuItem.Size = new System.Drawing.Size(199, 22);
            this.quickLettersToolStripMenuItem.Text = "Quick Letters";
            // 
            // quickLabelsToolStripMenuItem
            // 
            this.quickLabelsToolStripMenuItem.Name = "quickLabelsToolStripMenuItem";
            this.quickLabelsToolStripMenuItem.Size = new System.Drawing.Size(199, 22);
            this.quickLabelsToolStripMenuItem.Text = "Quick Labels";
            // 
            // sendMessageToolStripMenuItem
            // 
            this.sendMessageToolStripMenuItem.Name = "sendMessageToolStripMenuItem";
            this.sendMessageToolStripMenuItem.Size = new System.Drawing.Size(199, 22);
            this.sendMessageToolStripMenuItem.Text = "Send Message";
            // 
            // continuingCareToolStripMenuItem
            // 
            this.continuingCareToolStripMenuItem.Name = "continuingCareToolStripMenuItem";
            this.continuingCareToolStripMenuItem.Size = new System.Drawing.Size(199, 22);
            this.continuingCareToolStripMenuItem.Text = "Continuing Care";
            // 
            // questionnairesToolStripMenuItem
            // 
            this.questionnairesToolStripMenuItem.Name = "questionnairesToolStripMenuItem";
            this.questionnairesToolStripMenuItem.Size = new System.Drawing.Size(199, 22);
            this.questionnairesToolStripMenuItem.Text = "Questionnaires";
            // 
            // prescriptionsToolStripMenuItem
            // 
            this.prescriptionsToolStripMenuItem.Name = "prescriptionsToolStripMenuItem";
            this.prescriptionsToolStripMenuItem.Size = new System.Drawing.Size(199, 22);
            this.prescriptionsToolStripMenuItem.Text = "Prescriptions";
            // 
            // officeJournalToolStripMenuItem
            // 
            this.officeJournalToolStripMenuItem.Name = "officeJournalToolStripMenuItem";
            this.officeJournalToolStripMenuItem.Size = new System.Drawing.Size(199, 22);
            this.officeJournalToolStripMenuItem.Text = "Office Journal";
            // 
            // patientPictureToolStripMenuItem
            // 
            this.patientPictureToolStripMenuItem.Name = "patientPictureToolStripMenuItem";
            this.patientPictureToolStripMenuItem.Size = new System.Drawing.Size(199, 22);
            this.patientPictureToolStripMenuItem.Text = "Patient Picture";
            // 
            // patientAlertsToolStripMenuItem
            // 
            this.patientAlertsToolStripMenuItem.Name = "patientAlertsToolStripMenuItem";
            this.patientAlertsToolStripMenuItem.Size = new System.Drawing.Size(199, 22);
            this.patientAlertsToolStripMenuItem.Text = "Patient Alerts";
            // 
            // documentCenterToolStripMenuItem
            // 
            this.documentCenterToolStripMenuItem.Name = "documentCenterToolStripMenuItem";
            this.documentCenterToolStripMenuItem.Size = new System.Drawing.Size(199, 22);
            this.documentCenterToolStripMenuItem.Text = "Document Center";
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.refreshTBar,
            this.toolStripSeparator8,
            this.chartTBar,
            this.familyFileTBar,
            this.ledgerTBar,
            this.appointmentsTBar,
            this.officeManagerTBar,
            this.eDexTbar,
            this.bridaToTBar,
            this.pelneRolinkTBar,
            this.quickLettersTBar,
            this.quickLabelsTBar,
            this.continuingCareTBar,
            this.sendMessageTBar,
            this.questionnairesTBar,
            this.prescriptionsTBar,
            this.officeJournalTBar,
            this.documentCenterTBar,
            this.toolStripSeparator11,
            this.patientPictureTBar,
            this.patientAlertsTBar,
            this.toolStripSeparator12,
            this.moreInformationTBar,
            this.toolStripSeparator13,
            this.guarantorNotesTBar,
            this.toolStripSeparator14,
            this.treatmentPlannerTBar,
            this.otherAppointmentsTBar,
            this.toolStripSeparator15,
            this.copyTBar,
            this.printTBar,
            this.createLettersTBar,
            this.toolStripSeparator9,
            this.groupByTBarCheckbox,
            this.columnNameTBar});
            this.toolStrip1.Location = new System.Drawing.Point(0, 24);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(979, 31);
            this.toolStrip1.TabIndex = 5;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // refreshTBar
            // 
            this.refreshTBar.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.refreshTBar.Image = global::ListManager.Properties.Resources.refresh;
            this.refreshTBar.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.refreshTBar.Name = "refreshTBar";
            this.refreshTBar.Size = new System.Drawing.Size(28, 28);
            this.refreshTBar.Text = "Refresh";
            this.refreshTBar.Click += new System.EventHandler(this.HandleMenuItem_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(6, 31);
            // 
            // chartTBar
            // 
            this.chartTBar.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.chartTBar.Image = global::ListManager.Properties.Resources.chart;
            this.chartTBar.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.chartTBar.Name = "chartTBar";
            this.chartTBar.Size = new System.Drawing.Size(28, 28);
            this.chartTBar.Text = "Chart";
            this.chartTBar.Click += new System.EventHandler(this.HandleMenuItem_Click);
            // 
            // familyFileTBar
            // 
            this.familyFileTBar.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.familyFileTBar.Image = global::ListManager.Properties.Resources.famifile;
            this.familyFileTBar.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.familyFileTBar.Name = "familyFileTBar";
            this.familyFileTBar.Size = new System.Drawing.Size(28, 28);
            this.familyFileTBar.Text = "Family File";
            this.familyFileTBar.Click += new System.EventHandler(this.HandleMenuItem_Click);
            // 
            // ledgerTBar
            // 
            this.ledgerTBar.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ledgerTBar.Image = global::ListManager.Properties.Resources.ledger;
            this.ledgerTBar.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.ledgerTBar.Name = "ledgerTBar";
            this.ledgerTBar.Size = new System.Drawing.Size(28, 28);
            this.ledgerTBar.Text = "Ledger";
            this.ledgerTBar.Click += new System.EventHandler(this.HandleMenuItem_Click);
            // 
            // appointmentsTBar
            // 
            this.appointmentsTBar.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.appointmentsTBar.Image = global::ListManager.Properties.Resources.apptbook;
            this.appointmentsTBar.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.appointmentsTBar.Name = "appointmentsTBar";
            this.appointmentsTBar.Size = new System.Drawing.Size(28, 28);
            this.appointmentsTBar.Text = "Appointments";
            this.appointmentsTBar.Click += new System.EventHandler(this.HandleMenuItem_Click);
            // 
            // officeManagerTBar
            // 
            this.officeManagerTBar.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.officeManagerTBar.Image = global::ListManager.Properties.Resources.office;
            this.officeManagerTBar.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.officeManagerTBar.Name = "officeManagerTBar";
            this.officeManagerTBar.Size = new System.Drawing.Size(28, 28);
            this.officeManagerTBar.Text = "Office Manager";
            this.officeManagerTBar.Click += new System.EventHandler(this.HandleMenuItem_Click);
            // 
            // eDexTbar
            // 
            this.eDexTbar.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.eDexTbar.Image = global::ListManager.Properties.Resources.eDex_04_22;
            this.eDexTbar.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.eDexTbar.Name = "eDexTbar";
            this.eDexTbar.Size = new System.Drawing.Size(28, 28);
            this.eDexTbar.Text = "eDex";
            this.eDexTbar.Click += new System.EventHandler(this.HandleMenuItem_Click);
            // 
            // bridaToTBar
            // 
            this.bridaToTBar.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bridaToTBar.Image = global::ListManager.Properties.Resources.bridato;
            this.bridaToTBar.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.bridaToTBar.Name = "bridaToTBar";
            this.bridaToTBar.Size = new System.Drawing.Size(28, 28);
            this.bridaToTBar.Text = "BridaTo";
            this.bridaToTBar.Click += new System.EventHandler(this.HandleMenuItem_Click);
            // 
            // pelneRolinkTBar
            // 
            this.pelneRolinkTBar.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.pelneRolinkTBar.Image = global::ListManager.Properties.Resources.dtxlink;
            this.pelneRolinkTBar.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.pelneRolinkTBar.Name = "pelneRolinkTBar";
            this.pelneRolinkTBar.Size = new System.Drawing.Size(28, 28);
            this.pelneRolinkTBar.Text = "pelneRolink";
            this.pelneRolinkTBar.Click += new System.EventHandler(this.HandleMenuItem_Click);
            // 
            // quickLettersTBar
            // 
            this.quickLettersTBar.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.quickLettersTBar.Image = global::ListManager.Properties.Resources.qkletter;
            this.quickLettersTBar.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.quickLettersTBar.Name = "quickLettersTBar";
            this.quickLettersTBar.Size = new System.Drawing.Size(28, 28);
            this.quickLettersTBar.Text = "Quick Letters";
            this.quickLettersTBar.Click += new System.EventHandler(this.HandleMenuItem_Click);
            // 
            // quickLabelsTBar
            // 
            this.quickLabelsTBar.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.quickLabelsTBar.Image = global::ListManager.Properties.Resources.qklabel;
            this.quickLabelsTBar.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.quickLabelsTBar.Name = "quickLabelsTBar";
            this.quickLabelsTBar.Size = new System.Drawing.Size(28, 28);
            this.quickLabelsTBar.Text = "Quick Labels";
            this.quickLabelsTBar.Click += new System.EventHandler(this.HandleMenuItem_Click);
            // 
            // continuingCareTBar
            // 
            this.continuingCareTBar.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.continuingCareTBar.Image = global::ListManager.Properties.Resources.recall;
            this.continuingCareTBar.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.continuingCareTBar.Name = "continuingCareTBar";
            this.continuingCareTBar.Size = new System.Drawing.Size(28, 28);
            this.continuingCareTBar.Text = "Continuing Care";
            this.continuingCareTBar.Click += new System.EventHandler(this.HandleMenuItem_Click);
            // 
            // sendMessageTBar
            // 
            this.sendMessageTBar.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.sendMessageTBar.Image = global::ListManager.Properties.Resources.send;
            this.sendMessageTBar.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.sendMessageTBar.Name = "sendMessageTBar";
            this.sendMessageTBar.Size = new System.Drawing.Size(28, 28);
            this.sendMessageTBar.Text = "Send Message";
            this.sendMessageTBar.Click += new System.EventHandler(this.HandleMenuItem_Click);
            // 
            // questionnairesTBar
            // 
            this.questionnairesTBar.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.questionnairesTBar.Image = global::ListManager.Properties.Resources.patq;
            this.questionnairesTBar.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.questionnairesTBar.Name = "questionnairesTBar";
            this.questionnairesTBar.Size = new System.Drawing.Size(28, 28);
            this.questionnairesTBar.Text = "Questionnaires";
            this.questionnairesTBar.Click += new System.EventHandler(this.HandleMenuItem_Click);
            // 
            // prescriptionsTBar
            // 
            this.prescriptionsTBar.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.prescriptionsTBar.Image = global::ListManager.Properties.Resources.RX_no_perscriptions_22;
            this.prescriptionsTBar.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.prescriptionsTBar.Name = "prescriptionsTBar";
            this.prescriptionsTBar.Size = new System.Drawing.Size(28, 28);
            this.prescriptionsTBar.Text = "Prescriptions";
            this.prescriptionsTBar.Click += new System.EventHandler(this.HandleMenuItem_Click);
            // 
            // officeJournalTBar
            // 
            this.officeJournalTBar.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.officeJournalTBar.Image = global::ListManager.Properties.Resources.cont_clr;
            this.officeJournalTBar.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.officeJournalTBar.Name = "officeJournalTBar";
            this.officeJournalTBar.Size = new System.Drawing.Size(28, 28);
            this.officeJournalTBar.Text = "Office Journal";
            this.officeJournalTBar.Click += new System.EventHandler(this.HandleMenuItem_Click);
            // 
            // documentCenterTBar
            // 
            this.documentCenterTBar.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.documentCenterTBar.Image = global::ListManager.Properties.Resources.doccntr;
            this.documentCenterTBar.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.documentCenterTBar.Name = "documentCenterTBar";
            this.documentCenterTBar.Size = new System.Drawing.Size(28, 28);
            this.documentCenterTBar.Text = "Document Center";
            this.documentCenterTBar.Click += new System.EventHandler(this.HandleMenuItem_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(6, 31);
            // 
            // patientPictureTBar
            // 
            this.patientPictureTBar.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.patientPictureTBar.Image = global::ListManager.Properties.Resources.patImage_22x22;
            this.patientPictureTBar.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.patientPictureTBar.Name = "patientPictureTBar";
            this.patientPictureTBar.Size = new System.Drawing.Size(28, 28);
            this.patientPictureTBar.Text = "Patient Picture";
            this.patientPictureTBar.Click += new System.EventHandler(this.HandleMenuItem_Click);
            // 
            // patientAlertsTBar
            // 
            this.patientAlertsTBar.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.patientAlertsTBar.Image = global::ListManager.Properties.Resources.palertn;
            this.patientAlertsTBar.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.patientAlertsTBar.Name = "patientAlertsTBar";
            this.patientAlertsTBar.Size = new System.Drawing.Size(28, 28);
            this.patientAlertsTBar.Text = "Patient Alerts";
            this.patientAlertsTBar.Click += new System.EventHandler(this.HandleMenuItem_Click);
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            this.toolStripSeparator12.Size = new System.Drawing.Size(6, 31);
            // 
            // moreInformationTBar
            // 
            this.moreInformationTBar.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.moreInformationTBar.Image = global::ListManager.Properties.Resources.infoMore;
            this.moreInformationTBar.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.moreInformationTBar.Name = "moreInformationTBar";
            this.moreInformationTBar.Size = new System.Drawing.Size(28, 28);
            this.moreInformationTBar.Text = "More Information (Dial)";
            this.moreInformationTBar.Click += new System.EventHandler(this.HandleMenuItem_Click);
            // 
            // toolStripSeparator13
            // 
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            this.toolStripSeparator13.Size = new System.Drawing.Size(6, 31);
            // 
            // guarantorNotesTBar
            // 
            this.guarantorNotesTBar.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.guarantorNotesTBar.Image = global::ListManager.Properties.Resources.Guarantor_Notes_col_22;
            this.guarantorNotesTBar.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.guarantorNotesTBar.Name = "guarantorNotesTBar";
            this.guarantorNotesTBar.Size = new System.Drawing.Size(28, 28);
            this.guarantorNotesTBar.Text = "Guarantor Notes";
            this.guarantorNotesTBar.Click += new System.EventHandler(this.HandleMenuItem_Click);
            // 
            // toolStripSeparator14
            // 
            this.toolStripSeparator14.Name = "toolStripSeparator14";
            this.toolStripSeparator14.Size = new System.Drawing.Size(6, 31);
            // 
            // treatmentPlannerTBar
            // 
            this.treatmentPlannerTBar.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.treatmentPlannerTBar.Image = global::ListManager.Properties.Resources.tx_planner_none;
            this.treatmentPlannerTBar.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.treatmentPlannerTBar.Name = "treatmentPlannerTBar";
            this.treatmentPlannerTBar.Size = new System.Drawing.Size(28, 28);
            this.treatmentPlannerTBar.Text = "Treatment Planner";
            this.treatmentPlannerTBar.Click += new System.EventHandler(this.HandleMenuItem_Click);
            // 
            // otherAppointmentsTBar
            // 
            this.otherAppointmentsTBar.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.otherAppointmentsTBar.Image = global::ListManager.Properties.Resources.FamAppointment;
            this.otherAppointmentsTBar.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.otherAppointmentsTBar.Name = "otherAppointmentsTBar";
            this.otherAppointmentsTBar.Size = new System.Drawing.Size(28, 28);
            this.otherAppointmentsTBar.Text = "Other Appointments";
            this.otherAppointmentsTBar.Click += new System.EventHandler(this.HandleMenuItem_Click);
            // 
            // toolStripSeparator15
            // 
            this.toolStripSeparator15.Name = "toolStripSeparator15";
            this.toolStripSeparator15.Size = new System.Drawing.Size(6, 31);
            // 
            // copyTBar
            // 
            this.copyTBar.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.copyTBar.Image = global::ListManager.Properties.Resources.copyClipBoard;
            this.copyTBar.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.copyTBar.Name = "copyTBar";
            this.copyTBar.Size = new System.Drawing.Size(28, 28);
            this.copyTBar.Text = "Copy to Clipboard";
            this.copyTBar.Click += new System.EventHandler(this.HandleMenuItem_Click);
            // 
            // printTBar
            // 
            this.printTBar.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.printTBar.Image = global::ListManager.Properties.Resources.RALLATO12_PrinterIcon;
            this.printTBar.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.printTBar.Name = "printTBar";
            this.printTBar.Size = new System.Drawing.Size(28, 28);
            this.printTBar.Text = "Preview/Print";
            this.printTBar.Click += new System.EventHandler(this.HandleMenuItem_Click);
            // 
            // createLettersTBar
            // 
            this.createLettersTBar.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.createLettersTBar.Image = global::ListManager.Properties.Resources.Merge_Docs_22;
            this.createLettersTBar.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.createLettersTBar.Name = "createLettersTBar";
            this.createLettersTBar.Size = new System.Drawing.Size(28, 28);
            this.createLettersTBar.Text = "Create Letters";
            this.createLettersTBar.Click += new System.EventHandler(this.HandleMenuItem_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(6, 31);
            // 
            // groupByTBarCheckbox
            // 
            this.groupByTBarCheckbox.CheckOnClick = true;
            this.groupByTBarCheckbox.Image = global::ListManager.Properties.Resources.Group_By_Off_22;
            this.groupByTBarCheckbox.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.groupByTBarCheckbox.Name = "groupByTBarCheckbox";
            this.groupByTBarCheckbox.Size = new System.Drawing.Size(84, 28);
            this.groupByTBarCheckbox.Text = "Group By";
            this.groupByTBarCheckbox.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.groupByTBarCheckbox.Click += new System.EventHandler(this.groupByTBarCheckbox_Click);
            // 
            // columnNameTBar
            // 
            this.columnNameTBar.CheckOnClick = true;
            this.columnNameTBar.Image = global::ListManager.Properties.Resources.Column_Names_01_long;
            this.columnNameTBar.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.columnNameTBar.Name = "columnNameTBar";
            this.columnNameTBar.Size = new System.Drawing.Size(118, 28);
            this.columnNameTBar.Text = "Column Names";
            this.columnNameTBar.CheckedChanged += new System.EventHandler(this.columnNameTBar_CheckedChanged);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileMenuItem,
            this.printMenuItem,
            this.helpMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(979, 24);
            this.menuStrip1.TabIndex = 6;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileMenuItem
            // 
            this.fileMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.refreshMenuItem,
            this.toolStripSeparator1,
            this.chartMenuItem,
            this.familyFileMenuItem,
            this.ledgerMenuItem,
            this.appointmentsMenuItem,
            this.officeManagerMenuItem,
            this.eDexMenuItem,
            this.bridaToMenuItem,
            this.pelneRolinkMenuItem,
            this.quickLettersMenuItem,
            this.quickLabelsMenuItem,
            this.continuingCareMenuItem,
            this.sendMessageMenuItem,
            this.questionnairesMenuItem,
            this.prescriptionsMenuItem,
            this.officeJournalMenuItem,
            this.patientPictureMenuItem,
            this.patientAlertsMenuItem,
            this.documentCenterMenuItem,
            this.toolStripSeparator2,
            this.moreInformationMenuItem,
            this.guarantorNoteMenuItem,
            this.treatmentPlannerMenuItem,
            this.otherAppointmentsMenuItem,
            this.toolStripSeparator3,
            this.copyMenuItem,
            this.hidePatientMenuItem,
            this.toolStripSeparator4,
            this.printSetupMenuItem,
            this.mergeLettersMenuItem,
            this.toolStripSeparator5,
            this.exitMenuItem});
            this.fileMenuItem.Name = "fileMenuItem";
            this.fileMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileMenuItem.Text = "&File";
            // 
            // refreshMenuItem
            // 
            this.refreshMenuItem.Name = "refreshMenuItem";
            this.refreshMenuItem.Size = new System.Drawing.Size(199, 22);
            this.refreshMenuItem.Text = "&Refresh";
            this.refreshMenuItem.Click += new System.EventHandler(this.HandleMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(196, 6);
            // 
            // chartMenuItem
            // 
            this.chartMenuItem.Name = "chartMenuItem";
            this.chartMenuItem.Size = new System.Drawing.Size(199, 22);
            this.chartMenuItem.Text = "&Chart";
            this.chartMenuItem.Click += new System.EventHandler(this.HandleMenuItem_Click);
            // 
            // familyFileMenuItem
            // 
            this.familyFileMenuItem.Name = "familyFileMenuItem";
            this.familyFileMenuItem.Size = new System.Drawing.Size(199, 22);
            this.familyFileMenuItem.Text = "&Family File";
            this.familyFileMenuItem.Click += new System.EventHandler(this.HandleMenuItem_Click);
            // 
            // ledgerMenuItem
            // 
            this.ledgerMenuItem.Name = "ledgerMenuItem";
            this.ledgerMenuItem.Size = new System.Drawing.Size(199, 22);
            this.ledgerMenuItem.Text = "&Ledger";
            this.ledgerMenuItem.Click += new System.EventHandler(this.HandleMenuItem_Click);
            // 
            // appointmentsMenuItem
            // 
            this.appointmentsMenuItem.Name = "appointmentsMenuItem";
            this.appointmentsMenuItem.Size = new System.Drawing.Size(199, 22);
            this.appointmentsMenuItem.Text = "&Appointments";
            this.appointmentsMenuItem.Click += new System.EventHandler(this.HandleMenuItem_Click);
            // 
            // officeManagerMenuItem
            // 
            this.officeManagerMenuItem.Name = "officeManagerMenuItem";
            this.officeManagerMenuItem.Size = new System.Drawing.Size(199, 22);
            this.officeManagerMenuItem.Text = "&Office Manager";
            this.officeManagerMenuItem.Click += new System.EventHandler(this.HandleMenuItem_Click);
            // 
            // eDexMenuItem
            // 
            this.eDexMenuItem.Name = "eDexMenuItem";
            this.eDexMenuItem.Size = new System.Drawing.Size(199, 22);
            this.eDexMenuItem.Text = "e&Dex";
            this.eDexMenuItem.Click += new System.EventHandler(this.HandleMenuItem_Click);
            // 
            // bridaToMenuItem
            // 
            this.bridaToMenuItem.Name = "bridaToMenuItem";
            this.bridaToMenuItem.Size = new System.Drawing.Size(199, 22);
            this.bridaToMenuItem.Text = "BridaTo";
            this.bridaToMenuItem.Click += new System.EventHandler(this.HandleMenuItem_Click);
            // 
            // pelneRolinkMenuItem
            // 
            this.pelneRolinkMenuItem.Name = "pelneRolinkMenuItem";
            this.pelneRolinkMenuItem.Size = new System.Drawing.Size(199, 22);
            this.pelneRolinkMenuItem.Text = "pelneRolink";
            this.pelneRolinkMenuItem.Click += new System.EventHandler(this.HandleMenuItem_Click);
            // 
            // quickLettersMenuItem
            // 
            this.quickLettersMenuItem.Name = "quickLettersMenuItem";
            this.quickLettersMenuItem.Size = new System.Drawing.Size(199, 22);
            this.quickLettersMenuItem.Text = "Quic&k Letters";
            this.quickLettersMenuItem.Click += new System.EventHandler(this.HandleMenuItem_Click);
            // 
            // quickLabelsMenuItem
            // 
            this.quickLabelsMenuItem.Name = "quickLabelsMenuItem";
            this.quickLabelsMenuItem.Size = new System.Drawing.Size(199, 22);
            this.quickLabelsMenuItem.Text = "Quick La&bels";
            this.quickLabelsMenuItem.Click += new System.EventHandler(this.HandleMenuItem_Click);
            // 
            // continuingCareMenuItem
            // 
            this.continuingCareMenuItem.Name = "continuingCareMenuItem";
            this.continuingCareMenuItem.Size = new System.Drawing.Size(199, 22);
            this.continuingCareMenuItem.Text = "Co&ntinuing Care";
            this.continuingCareMenuItem.Click += new System.EventHandler(this.HandleMenuItem_Click);
            // 
            // sendMessageMenuItem
            // 
            this.sendMessageMenuItem.Name = "sendMessageMenuItem";
            this.sendMessageMenuItem.Size = new System.Drawing.Size(199, 22);
            this.sendMessageMenuItem.Text = "Send Message";
            this.sendMessageMenuItem.Click += new System.EventHandler(this.HandleMenuItem_Click);
            // 
            // questionnairesMenuItem
            // 
            this.questionnairesMenuItem.Name = "questionnairesMenuItem";
            this.questionnairesMenuItem.Size = new System.Drawing.Size(199, 22);
            this.questionnairesMenuItem.Text = "&Questionnaires";
            this.questionnairesMenuItem.Click += new System.EventHandler(this.HandleMenuItem_Click);
            // 
            // prescriptionsMenuItem
            // 
            this.prescriptionsMenuItem.Name = "prescriptionsMenuItem";
            this.prescriptionsMenuItem.Size = new System.Drawing.Size(199, 22);
            this.prescriptionsMenuItem.Text = "&Prescriptions";
            this.prescriptionsMenuItem.Click += new System.EventHandler(this.HandleMenuItem_Click);
            // 
            // officeJournalMenuItem
            // 
            this.officeJournalMenuItem.Name = "officeJournalMenuItem";
            this.officeJournalMenuItem.Size = new System.Drawing.Size(199, 22);
            this.officeJournalMenuItem.Text = "Office &Journal";
            this.officeJournalMenuItem.Click += new System.EventHandler(this.HandleMenuItem_Click);
            // 
            // patientPictureMenuItem
            // 
            this.patientPictureMenuItem.Name = "patientPictureMenuItem";
            this.patientPictureMenuItem.Size = new System.Drawing.Size(199, 22);
            this.patientPictureMenuItem.Text = "Patient Pict&ure";
            this.patientPictureMenuItem.Click += new System.EventHandler(this.HandleMenuItem_Click);
            // 
            // patientAlertsMenuItem
            // 
            this.patientAlertsMenuItem.Name = "patientAlertsMenuItem";
            this.patientAlertsMenuItem.Size = new System.Drawing.Size(199, 22);
            this.patientAlertsMenuItem.Text = "Pa&tient Alerts";
            this.patientAlertsMenuItem.Click += new System.EventHandler(this.HandleMenuItem_Click);
            // 
            // documentCenterMenuItem
            // 
            this.documentCenterMenuItem.Name = "documentCenterMenuItem";
            this.documentCenterMenuItem.Size = new System.Drawing.Size(199, 22);
            this.documentCenterMenuItem.Text = "Docu&ment Center";
            this.documentCenterMenuItem.Click += new System.EventHandler(this.HandleMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(196, 6);
            // 
            // moreInformationMenuItem
            // 
            this.moreInformationMenuItem.Name = "moreInformationMenuItem";
            this.moreInformationMenuItem.Size = new System.Drawing.Size(199, 22);
            this.moreInformationMenuItem.Text = "More &Information (Dial)";
            this.moreInformationMenuItem.Click += new System.EventHandler(this.HandleMenuItem_Click);
            // 
            // guarantorNoteMenuItem
            // 
            this.guarantorNoteMenuItem.Name = "guarantorNoteMenuItem";
            this.guarantorNoteMenuItem.Size = new System.Drawing.Size(199, 22);
            this.guarantorNoteMenuItem.Text = "&Guarantor Notes";
            this.guarantorNoteMenuItem.Click += new System.EventHandler(this.HandleMenuItem_Click);
            // 
            // treatmentPlannerMenuItem
            // 
            this.treatmentPlannerMenuItem.Name = "treatmentPlannerMenuItem";
            this.treatmentPlannerMenuItem.Size = new System.Drawing.Size(199, 22);
            this.treatmentPlannerMenuItem.Text = "Treatment Planner";
            this.treatmentPlannerMenuItem.Click += new System.EventHandler(this.HandleMenuItem_Click);
            // 
            // otherAppointmentsMenuItem
            // 
            this.otherAppointmentsMenuItem.Name = "otherAppointmentsMenuItem";
            this.otherAppointmentsMenuItem.Size = new System.Drawing.Size(199, 22);
            this.otherAppointmentsMenuItem.Text = "Other Appointments";
            this.otherAppointmentsMenuItem.Click += new System.EventHandler(this.HandleMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(196, 6);
            // 
            // copyMenuItem
            // 
            this.copyMenuItem.Name = "copyMenuItem";
            this.copyMenuItem.Size = new System.Drawing.Size(199, 22);
            this.copyMenuItem.Text = "Cop&y to Clipboard";
            this.copyMenuItem.Click += new System.EventHandler(this.HandleMenuItem_Click);
            // 
            // hidePatientMenuItem
            // 
            this.hidePatientMenuItem.Name = "hidePatientMenuItem";
            this.hidePatientMenuItem.Size = new System.Drawing.Size(199, 22);
            this.hidePatientMenuItem.Text = "&Hide Patient";
            this.hidePatientMenuItem.Click += new System.EventHandler(this.HandleMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(196, 6);
            // 
            // printSetupMenuItem
            // 
            this.printSetupMenuItem.Name = "printSetupMenuItem";
            this.printSetupMenuItem.Size = new System.Drawing.Size(199, 22);
            this.printSetupMenuItem.Text = "Print &Setup";
            this.printSetupMenuItem.Click += new System.EventHandler(this.HandleMenuItem_Click);
            // 
            // mergeLettersMenuItem
            // 
            this.mergeLettersMenuItem.Name = "mergeLettersMenuItem";
            this.mergeLettersMenuItem.Size = new System.Drawing.Size(199, 22);
            this.mergeLettersMenuItem.Text = "Cr&eate Letters";
            this.mergeLettersMenuItem.Click += new System.EventHandler(this.HandleMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(196, 6);
            // 
            // exitMenuItem
            // 
            this.exitMenuItem.Name = "exitMenuItem";
            this.exitMenuItem.Size = new System.Drawing.Size(199, 22);
            this.exitMenuItem.Text = "E&xit";
            this.exitMenuItem.Click += new System.EventHandler(this.HandleMenuItem_Click);
            // 
            // printMenuItem
            // 
            this.printMenuItem.Name = "printMenuItem";
            this.printMenuItem.Size = new System.Drawing.Size(90, 20);
            this.printMenuItem.Text = "&Preview/Print";
            this.printMenuItem.Click += new System.EventHandler(this.HandleMenuItem_Click);
            // 
            // helpMenuItem
            // 
            this.helpMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.pelneroResourceCenterToolStripMenuItem,
            this.pelneroHelpCenterMenuItem,
            this.toolStripSeparator6,
            this.supportKnowledgeBaseMenuItem,
            this.onDemandTrainingMenuItem,
            this.toolStripSeparator18,
            this.enhancementRequestMenuItem,
            this.toolStripSeparator7,
            this.aboutPelneroMenuItem});
            this.helpMenuItem.Name = "helpMenuItem";
            this.helpMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpMenuItem.Text = "&Help";
            // 
            // pelneroHelpCenterMenuItem
            // 
            this.pelneroHelpCenterMenuItem.Name = "pelneroHelpCenterMenuItem";
            this.pelneroHelpCenterMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.pelneroHelpCenterMenuItem.Size = new System.Drawing.Size(201, 22);
            this.pelneroHelpCenterMenuItem.Text = "Pelnero &Help";
            this.pelneroHelpCenterMenuItem.Click += new System.EventHandler(this.HandleMenuItem_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(198, 6);
            // 
            // supportKnowledgeBaseMenuItem
            // 
            this.supportKnowledgeBaseMenuItem.Name = "supportKnowledgeBaseMenuItem";
            this.supportKnowledgeBaseMenuItem.Size = new System.Drawing.Size(201, 22);
            this.supportKnowledgeBaseMenuItem.Text = "Chat with &Support";
            this.supportKnowledgeBaseMenuItem.Click += new System.EventHandler(this.HandleMenuItem_Click);
            // 
            // onDemandTrainingMenuItem
            // 
            this.onDemandTrainingMenuItem.Name = "onDemandTrainingMenuItem";
            this.onDemandTrainingMenuItem.Size = new System.Drawing.Size(201, 22);
            this.onDemandTrainingMenuItem.Text = "Re&mote Assistance";
            this.onDemandTrainingMenuItem.Click += new System.EventHandler(this.HandleMenuItem_Click);
            // 
            // toolStripSeparator18
            // 
            this.toolStripSeparator18.Name = "toolStripSeparator18";
            this.toolStripSeparator18.Size = new System.Drawing.Size(198, 6);
            // 
            // enhancementRequestMenuItem
            // 
            this.enhancementRequestMenuItem.Name = "enhancementRequestMenuItem";
            this.enhancementRequestMenuItem.Size = new System.Drawing.Size(201, 22);
            this.enhancementRequestMenuItem.Text = "&Enhancement Request";
            this.enhancementRequestMenuItem.Click += new System.EventHandler(this.HandleMenuItem_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(198, 6);
            // 
            // aboutPelneroMenuItem
            // 
            this.aboutPelneroMenuItem.Name = "aboutPelneroMenuItem";
            this.aboutPelneroMenuItem.Size = new System.Drawing.Size(201, 22);
            this.aboutPelneroMenuItem.Text = "&About Pelnero…";
            this.aboutPelneroMenuItem.Click += new System.EventHandler(this.HandleMenuItem_Click);
            // 
            // objectListView1
            // 
            this.objectListView1.AllColumns.Add(this.BirthDate);
            this.objectListView1.AllowColumnReorder = true;
            this.objectListView1.AlternateRowBackColor = System.Drawing.SystemColors.ControlLight;
            this.objectListView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.objectListView1.CellEditMaxLength = 4000;
            this.objectListView1.CellEditUseWholeCell = false;
            this.objectListView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.BirthDate});
            this.objectListView1.Cursor = System.Windows.Forms.Cursors.Default;
            this.objectListView1.FullRowSelect = true;
            this.objectListView1.GrandTotalTextDefault = null;
            this.objectListView1.HideSelection = false;
            this.objectListView1.SelectedBackColor = System.Drawing.Color.Empty;
            this.objectListView1.SelectedForeColor = System.Drawing.Color.Empty;
            this.objectListView1.LastColumnFillsFreeSpace = false;
            this.objectListView1.Location = new System.Drawing.Point(0, 58);
            this.objectListView1.Name = "objectListView1";
            this.objectListView1.SelectColumnsOnRightClickBehaviour = Rallato.Controls.Welvavel.ObjectListView.ColumnSelectBehaviour.ModelDialog;
            this.objectListView1.ShowGroups = false;
            this.objectListView1.ShowItemCountOnGroups = true;
            this.objectListView1.Size = new System.Drawing.Size(979, 577);
            this.objectListView1.SubTotalTextDefault = null;
            this.objectListView1.TabIndex = 1;
            this.objectListView1.UseAlternatingBackColors = true;
            this.objectListView1.UseCompatibleStateImageBehavior = false;
            this.objectListView1.UseTempTextBoxForCellEditting = true;
            this.objectListView1.View = System.Windows.Forms.View.Details;
            this.objectListView1.SelectionChanged += new System.EventHandler(this.objectListView1_SelectionChanged);
            this.objectListView1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.objectListView1_MouseClick);
            // 
            // BirthDate
            // 
            this.BirthDate.AspectName = "BirthDate";
            this.BirthDate.MinimumWidth = 3;
            this.BirthDate.Text = "BirthDate";
            // 
            // listViewPrinter1
            // 
            this.listViewPrinter1.CellFormat.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.listViewPrinter1.CellFormat.BottomBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(255)))));
            this.listViewPrinter1.CellFormat.BottomBorderWidth = 0.5F;
            this.listViewPrinter1.CellFormat.CanWrap = true;
            this.listViewPrinter1.CellFormat.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.listViewPrinter1.CellFormat.LeftBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(255)))));
            this.listViewPrinter1.CellFormat.LeftBorderWidth = 0.5F;
            this.listViewPrinter1.CellFormat.MinimumTextHeight = 0F;
            this.listViewPrinter1.CellFormat.RightBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(255)))));
            this.listViewPrinter1.CellFormat.RightBorderWidth = 0.5F;
            this.listViewPrinter1.CellFormat.TextColor = System.Drawing.Color.Empty;
            this.listViewPrinter1.CellFormat.TopBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(255)))));
            this.listViewPrinter1.CellFormat.TopBorderWidth = 0.5F;
            this.listViewPrinter1.FooterFormat.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.listViewPrinter1.FooterFormat.BottomBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.listViewPrinter1.FooterFormat.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Italic);
            this.listViewPrinter1.FooterFormat.LeftBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.listViewPrinter1.FooterFormat.MinimumTextHeight = 0F;
            this.listViewPrinter1.FooterFormat.RightBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.listViewPrinter1.FooterFormat.TextColor = System.Drawing.Color.Black;
            this.listViewPrinter1.FooterFormat.TopBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.listViewPrinter1.FooterFormat.TopBorderWidth = 0.5F;
            this.listViewPrinter1.GroupHeaderFormat.BackgroundColor = System.Drawing.Color.CornflowerBlue;
            this.listViewPrinter1.GroupHeaderFormat.BottomBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.listViewPrinter1.GroupHeaderFormat.BottomBorderWidth = 3F;
            this.listViewPrinter1.GroupHeaderFormat.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Bold);
            this.listViewPrinter1.GroupHeaderFormat.LeftBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.listViewPrinter1.GroupHeaderFormat.MinimumTextHeight = 0F;
            this.listViewPrinter1.GroupHeaderFormat.RightBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.listViewPrinter1.GroupHeaderFormat.TextColor = System.Drawing.Color.White;
            this.listViewPrinter1.GroupHeaderFormat.TopBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.listViewPrinter1.HeaderFormat.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.listViewPrinter1.HeaderFormat.BottomBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.listViewPrinter1.HeaderFormat.Font = new System.Drawing.Font("Verdana", 14F, System.Drawing.FontStyle.Bold);
            this.listViewPrinter1.HeaderFormat.LeftBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.listViewPrinter1.HeaderFormat.MinimumTextHeight = 0F;
            this.listViewPrinter1.HeaderFormat.RightBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.listViewPrinter1.HeaderFormat.TextColor = System.Drawing.Color.Black;
            this.listViewPrinter1.HeaderFormat.TopBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.listViewPrinter1.IsListHeaderOnEachPage = false;
            this.listViewPrinter1.ListFont = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.listViewPrinter1.ListGridColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(255)))));
            this.listViewPrinter1.ListHeaderFormat.BackgroundColor = System.Drawing.Color.LightGray;
            this.listViewPrinter1.ListHeaderFormat.BottomBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(169)))), ((int)(((byte)(169)))), ((int)(((byte)(169)))));
            this.listViewPrinter1.ListHeaderFormat.BottomBorderWidth = 1.5F;
            this.listViewPrinter1.ListHeaderFormat.CanWrap = true;
            this.listViewPrinter1.ListHeaderFormat.Font = new System.Drawing.Font("Verdana", 9F);
            this.listViewPrinter1.ListHeaderFormat.LeftBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(169)))), ((int)(((byte)(169)))), ((int)(((byte)(169)))));
            this.listViewPrinter1.ListHeaderFormat.LeftBorderWidth = 1.5F;
            this.listViewPrinter1.ListHeaderFormat.MinimumTextHeight = 0F;
            this.listViewPrinter1.ListHeaderFormat.RightBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(169)))), ((int)(((byte)(169)))), ((int)(((byte)(169)))));
            this.listViewPrinter1.ListHeaderFormat.RightBorderWidth = 1.5F;
            this.listViewPrinter1.ListHeaderFormat.TextColor = System.Drawing.Color.Black;
            this.listViewPrinter1.ListHeaderFormat.TopBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(169)))), ((int)(((byte)(169)))), ((int)(((byte)(169)))));
            this.listViewPrinter1.ListHeaderFormat.TopBorderWidth = 1.5F;
            this.listViewPrinter1.ListView = this.objectListView1;
            this.listViewPrinter1.WatermarkColor = System.Drawing.Color.Empty;
            this.listViewPrinter1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.listViewPrinter1_PrintPage);
            // 
            // pelneroResourceCenterToolStripMenuItem
            // 
            this.pelneroResourceCenterToolStripMenuItem.Name = "pelneroResourceCenterToolStripMenuItem";
            this.pelneroResourceCenterToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
            this.pelneroResourceCenterToolStripMenuItem.Text = "Pelnero &Resource Center";
            this.pelneroResourceCenterToolStripMenuItem.Click += new System.EventHandler(this.pelneroResourceCenterToolStripMenuItem_Click);
            // 
            // ListManagerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(979, 635);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.objectListView1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "ListManagerForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Pelnero List Manager";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.Shown += new System.EventHandler(this.ListManagerForm_Shown);
            this.contextMenuStrip1.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.objectListView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Rallato.Controls.Welvavel.ObjectListView objectListView1;
        private Rallato.Controls.Welvavel.Printing.ListViewPrinter listViewPrinter1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem moreInformationToolStripMenuItem;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileMenuItem;
        private System.Windows.Forms.ToolStripMenuItem refreshMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem chartMenuItem;
        private System.Windows.Forms.ToolStripMenuItem familyFileMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ledgerMenuItem;
        private System.Windows.Forms.ToolStripMenuItem appointmentsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem officeManagerMenuItem;
        private System.Windows.Forms.ToolStripMenuItem quickLettersMenuItem;
        private System.Windows.Forms.ToolStripMenuItem quickLabelsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sendMessageMenuItem;
        private System.Windows.Forms.ToolStripMenuItem continuingCareMenuItem;
        private System.Windows.Forms.ToolStripMenuItem questionnairesMenuItem;
        private System.Windows.Forms.ToolStripMenuItem prescriptionsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem officeJournalMenuItem;
        private System.Windows.Forms.ToolStripMenuItem patientPictureMenuItem;
        private System.Windows.Forms.ToolStripMenuItem patientAlertsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem documentCenterMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem moreInformationMenuItem;
        private System.Windows.Forms.ToolStripMenuItem guarantorNoteMenuItem;
        private System.Windows.Forms.ToolStripMenuItem treatmentPlannerMenuItem;
        private System.Windows.Forms.ToolStripMenuItem otherAppointmentsMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem copyMenuItem;
        private System.Windows.Forms.ToolStripMenuItem hidePatientMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem mergeLettersMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem exitMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pelneroHelpCenterMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printSetupMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem supportKnowledgeBaseMenuItem;
        private System.Windows.Forms.ToolStripMenuItem onDemandTrainingMenuItem;
        private System.Windows.Forms.ToolStripMenuItem enhancementRequestMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem aboutPelneroMenuItem;
        private System.Windows.Forms.ToolStripButton refreshTBar;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripButton chartTBar;
        private System.Windows.Forms.ToolStripButton familyFileTBar;
        private System.Windows.Forms.ToolStripButton ledgerTBar;
        private System.Windows.Forms.ToolStripButton appointmentsTBar;
        private System.Windows.Forms.ToolStripButton officeManagerTBar;
        private System.Windows.Forms.ToolStripButton bridaToTBar;
        private System.Windows.Forms.ToolStripButton pelneRolinkTBar;
        private System.Windows.Forms.ToolStripButton quickLettersTBar;
        private System.Windows.Forms.ToolStripButton quickLabelsTBar;
        private System.Windows.Forms.ToolStripButton continuingCareTBar;
        private System.Windows.Forms.ToolStripButton sendMessageTBar;
        private System.Windows.Forms.ToolStripButton questionnairesTBar;
        private System.Windows.Forms.ToolStripButton prescriptionsTBar;
        private System.Windows.Forms.ToolStripButton officeJournalTBar;
        private System.Windows.Forms.ToolStripButton documentCenterTBar;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
        private System.Windows.Forms.ToolStripButton patientPictureTBar;
        private System.Windows.Forms.ToolStripButton patientAlertsTBar;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
        private System.Windows.Forms.ToolStripButton moreInformationTBar;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator13;
        private System.Windows.Forms.ToolStripButton guarantorNotesTBar;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator14;
        private System.Windows.Forms.ToolStripButton treatmentPlannerTBar;
        private System.Windows.Forms.ToolStripButton otherAppointmentsTBar;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator15;
        private System.Windows.Forms.ToolStripButton copyTBar;
        private System.Windows.Forms.ToolStripButton printTBar;
        private System.Windows.Forms.ToolStripButton createLettersTBar;
        private System.Windows.Forms.ToolStripMenuItem bridaToMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pelneRolinkMenuItem;
        private System.Windows.Forms.ToolStripMenuItem guarantorNoteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem treatmentPlannerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem otherAppointmentsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator16;
        private System.Windows.Forms.ToolStripMenuItem hidePatientToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator17;
        private System.Windows.Forms.ToolStripMenuItem chartToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem familyFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem legderToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem appointmentsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem officeManagerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem quickLettersToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem quickLabelsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sendMessageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem continuingCareToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem questionnairesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem prescriptionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem officeJournalToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem patientPictureToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem patientAlertsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem documentCenterToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton groupByTBarCheckbox;
        private Rallato.Controls.Welvavel.OLVColumn BirthDate;
        private System.Windows.Forms.ToolStripButton columnNameTBar;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripButton eDexTbar;
        private System.Windows.Forms.ToolStripMenuItem eDexMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator18;
        private System.Windows.Forms.ToolStripMenuItem pelneroResourceCenterToolStripMenuItem;
    }
}
