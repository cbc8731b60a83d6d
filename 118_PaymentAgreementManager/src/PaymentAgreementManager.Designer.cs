using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Rallato.Controls.Welvavel;
using Rallato.Data;
using Rallato.Common;

namespace PaymentAgreementManager
{
    partial class PaymentAgreementManager
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private ToolStrip toolStrip1;
        private WelvavelControl PaymentAgreementListWelvavelCtrl;
        private OLVColumn PatientNameCol;
        private OLVColumn PrimaryProviderCol;
        private OLVColumn PhoneCol;
        private OLVColumn AgreementDateCol;
        private OLVColumn IntervalCol;
        private OLVColumn NextPmtDateCol;
        private OLVColumn AmtPastDueCol;
        private OLVColumn PayAmtCol;
        private OLVColumn BalanceRemainingCol;
        private OLVColumn MissedPaymentsCol;
        private OLVColumn PaymentDueCol;
        private OLVColumn FamilyBalanceCol;
        private OLVColumn BillingTypeCol;
        private OLVColumn AgreementNotesFlagCol;
        private OLVColumn GuarantorNotesFlagCol;
        private OLVColumn OriginalBalanceCol;
        private OLVColumn FirstPaymentDueDateCol;
        private OLVColumn TotalNumOfPaymentsCol;
        private OLVColumn RemaingNumOfPaymentsCol;
        private OLVColumn WorkPhoneCol;
        private OLVColumn MobileCol;
        private OLVColumn LastPaymentDateCol;
        private OLVColumn LastPaymentAmountCol;
        private OLVColumn LastStatementDateCol;
        private OLVColumn CreditCardColumn;
        private OLVColumn CreditCardExpirationColumn;
        private OLVColumn LastCreditCardPaymentStatusColumn;
        private SearchBar searchBar1;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem refreshToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem moreInformationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewPaymentAgreementToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem guarantorNoteToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem copyToClipBoardToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem hideAccountToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem switchToToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem chartToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem familyFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ledgerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem appointmentsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem officeManagerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem eDexToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem quickLetterToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem quickLabelsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sendMessageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem continuingCareToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem questionnairesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rxToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem officeJournalToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem docCenterToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem patientPictureToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem patientAlertsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem enterPaymentToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pelneroHelpToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripMenuItem chatWithSupportToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem remoteAssistanceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem enhancementRequestToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripMenuItem aboutPelneroToolStripMenuItem;
        #region via special drawing routine
        private ToolStripButton ChartBtn;
        private ToolStripButton FamilyFileBtn;
        private ToolStripButton LedgerBtn;
        private ToolStripButton AppointmentsBtn;
        private ToolStripButton OfficeManagerBtn;
        private ToolStripButton eDexBtn;
        private ToolStripButton BridaToBtn;
        private ToolStripButton pelneRolinkBtn;
        private ToolStripButton QuickLettersBtn;
        private ToolStripButton QuickLabelsBtn;
        private ToolStripButton ContinuingCareBtn;
        private ToolStripButton SendMessageBtn;
        private ToolStripButton QuestionnairesBtn;
        private ToolStripButton PrescriptionsBtn;
        private ToolStripButton OfficeJournalBtn;
        private ToolStripButton DocumentCenterBtn;
        private ToolStripButton PatientPictureBtn;
        private ToolStripButton PatientAlertsBtn;
        private ToolStripButton MoreInformationBtn;
        private ToolStripButton GuarantorNoteBtn;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripButton RefreshBtn;
        private ToolStripButton EnterPaymentBtn;
        private ToolStripButton PrintBtn;
        #endregion
        private ToolStripButton CopyBtn;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem chartToolStripMenuItem1;
        private ToolStripMenuItem familyFileToolStripMenuItem1;
        private ToolStripMenuItem ledgerToolStripMenuItem1;
        private ToolStripMenuItem appointmentsToolStripMenuItem1;
        private ToolStripMenuItem officeManagerToolStripMenuItem1;
        private ToolStripMenuItem eDexToolStripMenuItem1;
        private ToolStripMenuItem quickLettersToolStripMenuItem;
        private ToolStripMenuItem quickLabelsToolStripMenuItem1;
        private ToolStripMenuItem sendMessageToolStripMenuItem1;
        private ToolStripMenuItem continuingCareToolStripMenuItem1;
        private ToolStripMenuItem questionnairesToolStripMenuItem1;
        private ToolStripMenuItem prescriptionsToolStripMenuItem;
        private ToolStripMenuItem officeJournalToolStripMenuItem1;
        private ToolStripMenuItem documentCenterToolStripMenuItem;
        private ToolStripMenuItem patientPictureToolStripMenuItem1;
        private ToolStripMenuItem patientAlertsToolStripMenuItem1;
        private ToolStripSeparator toolStripSeparator10;
        private ToolStripMenuItem hidePaymentAgreementToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator11;
        private ToolStripMenuItem moreInformationToolStripMenuItem1;
        private ToolStripMenuItem viewPaymentAgreementToolStripMenuItem1;
        private ToolStripMenuItem enterPaymentToolStripMenuItem1;
        private ToolStripMenuItem copyToClipboardToolStripMenuItem1;
        private ToolStripMenuItem guarantorNoteToolStripMenuItem1;
        private ImageList imageList1;
        private OLVColumn BillingTypeDescriptionCol;

        private ToolStripMenuItem hideAgreementsWithZeroBalancesToolStripMenuItem;
        private System.Windows.Forms.Button processCardButton;
        private Panel bottomPanel;
        private Panel panel1;
        private ToolStripButton HealthHistoryBtn;
        private ToolStripMenuItem healthHistoryToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator12;
        private ToolStripMenuItem pelneroResourceCenterToolStripMenuItem;
        private ToolStripButton ViewPaymentAgreementBtn;

        #region Windows Form Designer generated code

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

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PaymentAgreementManager));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.ChartBtn = new System.Windows.Forms.ToolStripButton();
            this.FamilyFileBtn = new System.Windows.Forms.ToolStripButton();
            this.LedgerBtn = new System.Windows.Forms.ToolStripButton();
            this.AppointmentsBtn = new System.Windows.Forms.ToolStripButton();
            this.OfficeManagerBtn = new System.Windows.Forms.ToolStripButton();
            this.eDexBtn = new System.Windows.Forms.ToolStripButton();
            this.BridaToBtn = new System.Windows.Forms.ToolStripButton();
            this.pelneRolinkBtn = new System.Windows.Forms.ToolStripButton();
            this.QuickLettersBtn = new System.Windows.Forms.ToolStripButton();
            this.QuickLabelsBtn = new System.Windows.Forms.ToolStripButton();
            this.ContinuingCareBtn = new System.Windows.Forms.ToolStripButton();
            this.SendMessageBtn = new System.Windows.Forms.ToolStripButton();
            this.QuestionnairesBtn = new System.Windows.Forms.ToolStripButton();
            this.HealthHistoryBtn = new System.Windows.Forms.ToolStripButton();
            this.PrescriptionsBtn = new System.Windows.Forms.ToolStripButton();
            this.OfficeJournalBtn = new System.Windows.Forms.ToolStripButton();
            this.DocumentCenterBtn = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.PatientPictureBtn = new System.Windows.Forms.ToolStripButton();
            this.PatientAlertsBtn = new System.Windows.Forms.ToolStripButton();
            this.MoreInformationBtn = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.RefreshBtn = new System.Windows.Forms.ToolStripButton();
            this.GuarantorNoteBtn = new System.Windows.Forms.ToolStripButton();
            this.EnterPaymentBtn = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.CopyBtn = new System.Windows.Forms.ToolStripButton();
            this.PrintBtn = new System.Windows.Forms.ToolStripButton();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.refreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.moreInformationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewPaymentAgreementToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.guarantorNoteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.copyToClipBoardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hideAccountToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hideAgreementsWithZeroBalancesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.switchToToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.chartToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.familyFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ledgerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.appointmentsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.officeManagerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.eDexToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.quickLetterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.quickLabelsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sendMessageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.continuingCareToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.questionnairesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.healthHistoryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rxToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.officeJournalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.docCenterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.patientPictureToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.patientAlertsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.enterPaymentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pelneroResourceCenterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pelneroHelpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.chatWithSupportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.remoteAssistanceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.enhancementRequestToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.aboutPelneroToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.moreInformationToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.guarantorNoteToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.enterPaymentToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.viewPaymentAgreementToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToClipboardToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.hidePaymentAgreementToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.chartToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.familyFileToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.ledgerToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.appointmentsToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.officeManagerToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.eDexToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.quickLettersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.quickLabelsToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.continuingCareToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.sendMessageToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.questionnairesToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.prescriptionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.officeJournalToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.documentCenterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.patientPictureToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.patientAlertsToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.processCardButton = new System.Windows.Forms.Button();
            this.bottomPanel = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.PaymentAgreementListWelvavelCtrl = new Rallato.Controls.Welvavel.WelvavelControl();
            this.PatientNameCol = new Rallato.Controls.Welvavel.OLVColumn();
            this.PrimaryProviderCol = new Rallato.Controls.Welvavel.OLVColumn();
            this.BillingTypeCol = new Rallato.Controls.Welvavel.OLVColumn();
            this.BillingTypeDescriptionCol = new Rallato.Controls.Welvavel.OLVColumn();
            this.IntervalCol = new Rallato.Controls.Welvavel.OLVColumn();
            this.NextPmtDateCol = new Rallato.Controls.Welvavel.OLVColumn();
            this.BalanceRemainingCol = new Rallato.Controls.Welvavel.OLVColumn();
            this.PayAmtCol = new Rallato.Controls.Welvavel.OLVColumn();
            this.AmtPastDueCol = new Rallato.Controls.Welvavel.OLVColumn();
            this.PaymentDueCol = new Rallato.Controls.Welvavel.OLVColumn();
            this.MissedPaymentsCol = new Rallato.Controls.Welvavel.OLVColumn();
            this.AgreementNotesFlagCol = new Rallato.Controls.Welvavel.OLVColumn();
            this.GuarantorNotesFlagCol = new Rallato.Controls.Welvavel.OLVColumn();
            this.AgreementDateCol = new Rallato.Controls.Welvavel.OLVColumn();
            this.OriginalBalanceCol = new Rallato.Controls.Welvavel.OLVColumn();
            this.FirstPaymentDueDateCol = new Rallato.Controls.Welvavel.OLVColumn();
            this.TotalNumOfPaymentsCol = new Rallato.Controls.Welvavel.OLVColumn();
            this.RemaingNumOfPaymentsCol = new Rallato.Controls.Welvavel.OLVColumn();
            this.PhoneCol = new Rallato.Controls.Welvavel.OLVColumn();
            this.WorkPhoneCol = new Rallato.Controls.Welvavel.OLVColumn();
            this.MobileCol = new Rallato.Controls.Welvavel.OLVColumn();
            this.FamilyBalanceCol = new Rallato.Controls.Welvavel.OLVColumn();
            this.LastPaymentDateCol = new Rallato.Controls.Welvavel.OLVColumn();
            this.LastPaymentAmountCol = new Rallato.Controls.Welvavel.OLVColumn();
            this.LastStatementDateCol = new Rallato.Controls.Welvavel.OLVColumn();
            this.searchBar1 = new Rallato.Controls.Welvavel.SearchBar();
            this.CreditCardColumn = new Rallato.Controls.Welvavel.OLVColumn();
            this.CreditCardExpirationColumn = new Rallato.Controls.Welvavel.OLVColumn();
            this.LastCreditCardPaymentStatusColumn = new Rallato.Controls.Welvavel.OLVColumn();
            this.ViewPaymentAgreementBtn = new System.Windows.Forms.ToolStripButton();
            this.toolStrip1.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.bottomPanel.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PaymentAgreementListWelvavelCtrl)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ChartBtn,
            this.FamilyFileBtn,
            this.LedgerBtn,
            this.AppointmentsBtn,
            this.OfficeManagerBtn,
            this.eDexBtn,
            this.BridaToBtn,
            this.pelneRolinkBtn,
            this.QuickLettersBtn,
            this.QuickLabelsBtn,
            this.ContinuingCareBtn,
            this.SendMessageBtn,
            this.QuestionnairesBtn,
            this.HealthHistoryBtn,
            this.PrescriptionsBtn,
            this.OfficeJournalBtn,
            this.DocumentCenterBtn,
            this.toolStripSeparator1,
            this.PatientPictureBtn,
            this.PatientAlertsBtn,
            this.MoreInformationBtn,
            this.toolStripSeparator2,
            this.RefreshBtn,
            this.GuarantorNoteBtn,
            this.EnterPaymentBtn,
            this.ViewPaymentAgreementBtn,
            this.toolStripSeparator4,
            this.CopyBtn,
            this.PrintBtn});
            this.toolStrip1.Location = new System.Drawing.Point(0, 24);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Padding = new System.Windows.Forms.Padding(10, 0, 5, 0);
            this.toolStrip1.Size = new System.Drawing.Size(1059, 31);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // ChartBtn
            // 
            this.ChartBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ChartBtn.Image = ResourcePNG.chart;
            this.ChartBtn.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.ChartBtn.Name = "ChartBtn";
            this.ChartBtn.Size = new System.Drawing.Size(28, 28);
            this.ChartBtn.Text = "Chart";
            this.ChartBtn.Click += new System.EventHandler(this.HandleMenuButtonItem_Click);
            // 
            // FamilyFileBtn
            // 
            this.FamilyFileBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.FamilyFileBtn.Image = ResourcePNG.famifile;
            this.FamilyFileBtn.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.FamilyFileBtn.Name = "FamilyFileBtn";
            this.FamilyFileBtn.Size = new System.Drawing.Size(28, 28);
            this.FamilyFileBtn.Text = "Family File";
            this.FamilyFileBtn.Click += new System.EventHandler(this.HandleMenuButtonItem_Click);
            // 
            // LedgerBtn
            // 
            this.LedgerBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.LedgerBtn.Image = ResourcePNG.ledger;
            this.LedgerBtn.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.LedgerBtn.Name = "LedgerBtn";
            this.LedgerBtn.Size = new System.Drawing.Size(28, 28);
            this.LedgerBtn.Text = "Ledger";
            this.LedgerBtn.Click += new System.EventHandler(this.HandleMenuButtonItem_Click);
            // 
            // AppointmentsBtn
            // 
            this.AppointmentsBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.AppointmentsBtn.Image = ResourcePNG.apptbook;
            this.AppointmentsBtn.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.AppointmentsBtn.Name = "AppointmentsBtn";
            this.AppointmentsBtn.Size = new System.Drawing.Size(28, 28);
            this.AppointmentsBtn.Text = "Appointments";
            this.AppointmentsBtn.Click += new System.EventHandler(this.HandleMenuButtonItem_Click);
            // 
            // OfficeManagerBtn
            // 
            this.OfficeManagerBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.OfficeManagerBtn.Image = ResourcePNG.office;
            this.OfficeManagerBtn.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.OfficeManagerBtn.Name = "OfficeManagerBtn";
            this.OfficeManagerBtn.Size = new System.Drawing.Size(28, 28);
            this.OfficeManagerBtn.Text = "Office Manager";
            this.OfficeManagerBtn.Click += new System.EventHandler(this.HandleMenuButtonItem_Click);
            // 
            // eDexBtn
            // 
            this.eDexBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.eDexBtn.Image = ResourcePNG.eDex_04_22;
            this.eDexBtn.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.eDexBtn.Name = "eDexBtn";
            this.eDexBtn.Size = new System.Drawing.Size(28, 28);
            this.eDexBtn.Text = "eDex";
            this.eDexBtn.Click += new System.EventHandler(this.HandleMenuButtonItem_Click);
            // 
            // BridaToBtn
            // 
            this.BridaToBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BridaToBtn.Image = ResourcePNG.bridato;
            this.BridaToBtn.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.BridaToBtn.Name = "BridaToBtn";
            this.BridaToBtn.Size = new System.Drawing.Size(28, 28);
            this.BridaToBtn.Text = "BridaTo";
            this.BridaToBtn.Click += new System.EventHandler(this.HandleMenuButtonItem_Click);
            // 
            // pelneRolinkBtn
            // 
            this.pelneRolinkBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.pelneRolinkBtn.Image = ResourcePNG.dtxlink;
            this.pelneRolinkBtn.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.pelneRolinkBtn.Name = "pelneRolinkBtn";
            this.pelneRolinkBtn.Size = new System.Drawing.Size(28, 28);
            this.pelneRolinkBtn.Text = "pelneRolink";
            this.pelneRolinkBtn.Click += new System.EventHandler(this.HandleMenuButtonItem_Click);
            // 
            // QuickLettersBtn
            // 
            this.QuickLettersBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.QuickLettersBtn.Image = ResourcePNG.qkletter;
            this.QuickLettersBtn.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.QuickLettersBtn.Name = "QuickLettersBtn";
            this.QuickLettersBtn.Size = new System.Drawing.Size(28, 28);
            this.QuickLettersBtn.Text = "Quick Letters";
            this.QuickLettersBtn.Click += new System.EventHandler(this.HandleMenuButtonItem_Click);
            // 
            // QuickLabelsBtn
            // 
            this.QuickLabelsBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.QuickLabelsBtn.Image = ResourcePNG.qklabel;
            this.QuickLabelsBtn.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.QuickLabelsBtn.Name = "QuickLabelsBtn";
            this.QuickLabelsBtn.Size = new System.Drawing.Size(28, 28);
            this.QuickLabelsBtn.Text = "Quick Labels";
            this.QuickLabelsBtn.Click += new System.EventHandler(this.HandleMenuButtonItem_Click);
            // 
            // ContinuingCareBtn
            // 
            this.ContinuingCareBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ContinuingCareBtn.Image = ResourcePNG.recall;
            this.ContinuingCareBtn.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.ContinuingCareBtn.Name = "ContinuingCareBtn";
            this.ContinuingCareBtn.Size = new System.Drawing.Size(28, 28);
            this.ContinuingCareBtn.Text = "Continuing Care";
            this.ContinuingCareBtn.Click += new System.EventHandler(this.HandleMenuButtonItem_Click);
            // 
            // SendMessageBtn
            // 
            this.SendMessageBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.SendMessageBtn.Image = ResourcePNG.send;
            this.SendMessageBtn.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.SendMessageBtn.Name = "SendMessageBtn";
            this.SendMessageBtn.Size = new System.Drawing.Size(28, 28);
            this.SendMessageBtn.Text = "Send Message";
            this.SendMessageBtn.Click += new System.EventHandler(this.HandleMenuButtonItem_Click);
            // 
            // QuestionnairesBtn
            // 
            this.QuestionnairesBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.QuestionnairesBtn.Image = ResourcePNG.patq;
            this.QuestionnairesBtn.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.QuestionnairesBtn.Name = "QuestionnairesBtn";
            this.QuestionnairesBtn.Size = new System.Drawing.Size(28, 28);
            this.QuestionnairesBtn.Text = "Questionnaires";
            this.QuestionnairesBtn.Click += new System.EventHandler(this.HandleMenuButtonItem_Click);
            // 
            // HealthHistoryBtn
            // 
            this.HealthHistoryBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.HealthHistoryBtn.Image = ResourcePNG.healthhistW;
            this.HealthHistoryBtn.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.HealthHistoryBtn.Name = "HealthHistoryBtn";
            this.HealthHistoryBtn.Size = new System.Drawing.Size(28, 28);
            this.HealthHistoryBtn.Text = "Health History";
            this.HealthHistoryBtn.Click += new System.EventHandler(this.HandleMenuButtonItem_Click);
            // 
            // PrescriptionsBtn
            // 
            this.PrescriptionsBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.PrescriptionsBtn.Image = ResourcePNG.RX_no_perscriptions_22;
            this.PrescriptionsBtn.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.PrescriptionsBtn.Name = "PrescriptionsBtn";
            this.PrescriptionsBtn.Size = new System.Drawing.Size(28, 28);
            this.PrescriptionsBtn.Text = "Prescriptions";
            this.PrescriptionsBtn.Click += new System.EventHandler(this.HandleMenuButtonItem_Click);
            // 
            // OfficeJournalBtn
            // 
            this.OfficeJournalBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.OfficeJournalBtn.Image = ResourcePNG.cont_clr;
            this.OfficeJournalBtn.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.OfficeJournalBtn.Name = "OfficeJournalBtn";
            this.OfficeJournalBtn.Size = new System.Drawing.Size(28, 28);
            this.OfficeJournalBtn.Text = "Office Journal";
            this.OfficeJournalBtn.Click += new System.EventHandler(this.HandleMenuButtonItem_Click);
            // 
            // DocumentCenterBtn
            // 
            this.DocumentCenterBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.DocumentCenterBtn.Image = ResourcePNG.doccntr;
            this.DocumentCenterBtn.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.DocumentCenterBtn.Name = "DocumentCenterBtn";
            this.DocumentCenterBtn.Size = new System.Drawing.Size(28, 28);
            this.DocumentCenterBtn.Text = "Document Center";
            this.DocumentCenterBtn.Click += new System.EventHandler(this.HandleMenuButtonItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 31);
            // 
            // PatientPictureBtn
            // 
            this.PatientPictureBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.PatientPictureBtn.Image = ResourcePNG.patImage_22x22;
            this.PatientPictureBtn.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.PatientPictureBtn.Name = "PatientPictureBtn";
            this.PatientPictureBtn.Size = new System.Drawing.Size(28, 28);
            this.PatientPictureBtn.Text = "Patient Picture";
            this.PatientPictureBtn.Click += new System.EventHandler(this.HandleMenuButtonItem_Click);
            // 
            // PatientAlertsBtn
            // 
            this.PatientAlertsBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.PatientAlertsBtn.Image = ResourcePNG.palertn;
            this.PatientAlertsBtn.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.PatientAlertsBtn.Name = "PatientAlertsBtn";
            this.PatientAlertsBtn.Size = new System.Drawing.Size(28, 28);
            this.PatientAlertsBtn.Text = "Patient Alerts";
            this.PatientAlertsBtn.Click += new System.EventHandler(this.HandleMenuButtonItem_Click);
            // 
            // MoreInformationBtn
            // 
            this.MoreInformationBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.MoreInformationBtn.Image = ResourcePNG.infoMore;
            this.MoreInformationBtn.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.MoreInformationBtn.Name = "MoreInformationBtn";
            this.MoreInformationBtn.Size = new System.Drawing.Size(28, 28);
            this.MoreInformationBtn.Text = "More Information";
            this.MoreInformationBtn.ToolTipText = "More Information";
            this.MoreInformationBtn.Click += new System.EventHandler(this.HandleMenuButtonItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 31);
            // 
            // RefreshBtn
            // 
            this.RefreshBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.RefreshBtn.Image = ResourcePNG.refresh_32;
            this.RefreshBtn.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.RefreshBtn.Name = "RefreshBtn";
            this.RefreshBtn.Size = new System.Drawing.Size(28, 28);
            this.RefreshBtn.Text = "Refresh";
            this.RefreshBtn.Click += new System.EventHandler(this.HandleMenuButtonItem_Click);
            // 
            // GuarantorNoteBtn
            // 
            this.GuarantorNoteBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.GuarantorNoteBtn.Image = ResourcePNG.Guarantor_Notes_bw_22;
            this.GuarantorNoteBtn.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.GuarantorNoteBtn.Name = "GuarantorNoteBtn";
            this.GuarantorNoteBtn.Size = new System.Drawing.Size(28, 28);
            this.GuarantorNoteBtn.Text = "Guarantor Notes";
            this.GuarantorNoteBtn.Click += new System.EventHandler(this.HandleMenuButtonItem_Click);
            // 
            // EnterPaymentBtn
            // 
            this.EnterPaymentBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.EnterPaymentBtn.Image = ResourcePNG.Enter_Payment_22;
            this.EnterPaymentBtn.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.EnterPaymentBtn.Name = "EnterPaymentBtn";
            this.EnterPaymentBtn.Size = new System.Drawing.Size(28, 28);
            this.EnterPaymentBtn.Text = "Enter Payment";
            this.EnterPaymentBtn.Click += new System.EventHandler(this.HandleMenuButtonItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 31);
            // 
            // CopyBtn
            // 
            this.CopyBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.CopyBtn.Image = ResourcePNG.copyClipBoard;
            this.CopyBtn.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.CopyBtn.Name = "CopyBtn";
            this.CopyBtn.Size = new System.Drawing.Size(28, 28);
            this.CopyBtn.Text = "Copy to Clipboard";
            this.CopyBtn.Click += new System.EventHandler(this.HandleMenuButtonItem_Click);
            // 
            // PrintBtn
            // 
            this.PrintBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.PrintBtn.Image = ResourcePNG.printer_32;
            this.PrintBtn.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.PrintBtn.Name = "PrintBtn";
            this.PrintBtn.Size = new System.Drawing.Size(28, 28);
            this.PrintBtn.Text = "Print";
            this.PrintBtn.Click += new System.EventHandler(this.HandleMenuButtonItem_Click);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.enterPaymentToolStripMenuItem,
            this.printToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1059, 24);
            this.menuStrip1.TabIndex = 7;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.refreshToolStripMenuItem,
            this.toolStripSeparator3,
            this.moreInformationToolStripMenuItem,
            this.viewPaymentAgreementToolStripMenuItem,
            this.guarantorNoteToolStripMenuItem,
            this.toolStripSeparator5,
            this.copyToClipBoardToolStripMenuItem,
            this.hideAccountToolStripMenuItem,
            this.hideAgreementsWithZeroBalancesToolStripMenuItem,
            this.toolStripSeparator6,
            this.switchToToolStripMenuItem,
            this.toolStripSeparator7,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // refreshToolStripMenuItem
            // 
            this.refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
            this.refreshToolStripMenuItem.Size = new System.Drawing.Size(293, 22);
            this.refreshToolStripMenuItem.Text = "&Refresh";
            this.refreshToolStripMenuItem.Click += new System.EventHandler(this.HandleMenuButtonItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(290, 6);
            // 
            // moreInformationToolStripMenuItem
            // 
            this.moreInformationToolStripMenuItem.Name = "moreInformationToolStripMenuItem";
            this.moreInformationToolStripMenuItem.Size = new System.Drawing.Size(293, 22);
            this.moreInformationToolStripMenuItem.Text = "More &Information";
            this.moreInformationToolStripMenuItem.Click += new System.EventHandler(this.HandleMenuButtonItem_Click);
            // 
            // viewPaymentAgreementToolStripMenuItem
            // 
            this.viewPaymentAgreementToolStripMenuItem.Name = "viewPaymentAgreementToolStripMenuItem";
            this.viewPaymentAgreementToolStripMenuItem.Size = new System.Drawing.Size(293, 22);
            this.viewPaymentAgreementToolStripMenuItem.Text = "&Billing / Payment Agreement Information";
            this.viewPaymentAgreementToolStripMenuItem.Click += new System.EventHandler(this.HandleMenuButtonItem_Click);
            // 
            // guarantorNoteToolStripMenuItem
            // 
            this.guarantorNoteToolStripMenuItem.Name = "guarantorNoteToolStripMenuItem";
            this.guarantorNoteToolStripMenuItem.Size = new System.Drawing.Size(293, 22);
            this.guarantorNoteToolStripMenuItem.Text = "&Guarantor Notes";
            this.guarantorNoteToolStripMenuItem.Click += new System.EventHandler(this.HandleMenuButtonItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(290, 6);
            // 
            // copyToClipBoardToolStripMenuItem
            // 
            this.copyToClipBoardToolStripMenuItem.Name = "copyToClipBoardToolStripMenuItem";
            this.copyToClipBoardToolStripMenuItem.Size = new System.Drawing.Size(293, 22);
            this.copyToClipBoardToolStripMenuItem.Text = "Cop&y to Clipboard";
            this.copyToClipBoardToolStripMenuItem.Click += new System.EventHandler(this.HandleMenuButtonItem_Click);
            // 
            // hideAccountToolStripMenuItem
            // 
            this.hideAccountToolStripMenuItem.Name = "hideAccountToolStripMenuItem";
            this.hideAccountToolStripMenuItem.Size = new System.Drawing.Size(293, 22);
            this.hideAccountToolStripMenuItem.Text = "&Hide Account";
            this.hideAccountToolStripMenuItem.Click += new System.EventHandler(this.HandleMenuButtonItem_Click);
            // 
            // hideAgreementsWithZeroBalancesToolStripMenuItem
            // 
            this.hideAgreementsWithZeroBalancesToolStripMenuItem.CheckOnClick = true;
            this.hideAgreementsWithZeroBalancesToolStripMenuItem.Name = "hideAgreementsWithZeroBalancesToolStripMenuItem";
            this.hideAgreementsWithZeroBalancesToolStripMenuItem.Size = new System.Drawing.Size(293, 22);
            this.hideAgreementsWithZeroBalancesToolStripMenuItem.Text = "Hide Agreements with &Zero Balances";
            this.hideAgreementsWithZeroBalancesToolStripMenuItem.Click += new System.EventHandler(this.hideAgreementsWithZeroBalancesToolStripMenuItem_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(290, 6);
            // 
            // switchToToolStripMenuItem
            // 
            this.switchToToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.chartToolStripMenuItem,
            this.familyFileToolStripMenuItem,
            this.ledgerToolStripMenuItem,
            this.appointmentsToolStripMenuItem,
            this.officeManagerToolStripMenuItem,
            this.eDexToolStripMenuItem,
            this.quickLetterToolStripMenuItem,
            this.quickLabelsToolStripMenuItem,
            this.sendMessageToolStripMenuItem,
            this.continuingCareToolStripMenuItem,
            this.questionnairesToolStripMenuItem,
            this.healthHistoryToolStripMenuItem,
            this.rxToolStripMenuItem,
            this.officeJournalToolStripMenuItem,
            this.docCenterToolStripMenuItem,
            this.patientPictureToolStripMenuItem,
            this.patientAlertsToolStripMenuItem});
            this.switchToToolStripMenuItem.Name = "switchToToolStripMenuItem";
            this.switchToToolStripMenuItem.Size = new System.Drawing.Size(293, 22);
            this.switchToToolStripMenuItem.Text = "&Switch To";
            // 
            // chartToolStripMenuItem
            // 
            this.chartToolStripMenuItem.Name = "chartToolStripMenuItem";
            this.chartToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.chartToolStripMenuItem.Text = "&Chart";
            this.chartToolStripMenuItem.Click += new System.EventHandler(this.HandleMenuButtonItem_Click);
            // 
            // familyFileToolStripMenuItem
            // 
            this.familyFileToolStripMenuItem.Name = "familyFileToolStripMenuItem";
            this.familyFileToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.familyFileToolStripMenuItem.Text = "&Family File";
            this.familyFileToolStripMenuItem.Click += new System.EventHandler(this.HandleMenuButtonItem_Click);
            // 
            // ledgerToolStripMenuItem
            // 
            this.ledgerToolStripMenuItem.Name = "ledgerToolStripMenuItem";
            this.ledgerToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.ledgerToolStripMenuItem.Text = "&Ledger";
            this.ledgerToolStripMenuItem.Click += new System.EventHandler(this.HandleMenuButtonItem_Click);
            // 
            // appointmentsToolStripMenuItem
            // 
            this.appointmentsToolStripMenuItem.Name = "appointmentsToolStripMenuItem";
            this.appointmentsToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.appointmentsToolStripMenuItem.Text = "&Appointments";
            this.appointmentsToolStripMenuItem.Click += new System.EventHandler(this.HandleMenuButtonItem_Click);
            // 
            // officeManagerToolStripMenuItem
            // 
            this.officeManagerToolStripMenuItem.Name = "officeManagerToolStripMenuItem";
            this.officeManagerToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.officeManagerToolStripMenuItem.Text = "&Office Manager";
            this.officeManagerToolStripMenuItem.Click += new System.EventHandler(this.HandleMenuButtonItem_Click);
            // 
            // eDexToolStripMenuItem
            // 
            this.eDexToolStripMenuItem.Name = "eDexToolStripMenuItem";
            this.eDexToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.eDexToolStripMenuItem.Text = "e&Dex";
            this.eDexToolStripMenuItem.Click += new System.EventHandler(this.HandleMenuButtonItem_Click);
            // 
            // quickLetterToolStripMenuItem
            // 
            this.quickLetterToolStripMenuItem.Name = "quickLetterToolStripMenuItem";
            this.quickLetterToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.quickLetterToolStripMenuItem.Text = "Quic&k Letters";
            this.quickLetterToolStripMenuItem.ToolTipText = "Quick Letters";
            this.quickLetterToolStripMenuItem.Click += new System.EventHandler(this.HandleMenuButtonItem_Click);
            // 
            // quickLabelsToolStripMenuItem
            // 
            this.quickLabelsToolStripMenuItem.Name = "quickLabelsToolStripMenuItem";
            this.quickLabelsToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.quickLabelsToolStripMenuItem.Text = "Quick La&bels";
            this.quickLabelsToolStripMenuItem.Click += new System.EventHandler(this.HandleMenuButtonItem_Click);
            // 
            // sendMessageToolStripMenuItem
            // 
            this.sendMessageToolStripMenuItem.Name = "sendMessageToolStripMenuItem";
            this.sendMessageToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.sendMessageToolStripMenuItem.Text = "&Send Message";
            this.sendMessageToolStripMenuItem.Click += new System.EventHandler(this.HandleMenuButtonItem_Click);
            // 
            // continuingCareToolStripMenuItem
            // 
            this.continuingCareToolStripMenuItem.Name = "continuingCareToolStripMenuItem";
            this.continuingCareToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.continuingCareToolStripMenuItem.Text = "Co&ntinuing Care";
            this.continuingCareToolStripMenuItem.Click += new System.EventHandler(this.HandleMenuButtonItem_Click);
            // 
            // questionnairesToolStripMenuItem
            // 
            this.questionnairesToolStripMenuItem.Name = "questionnairesToolStripMenuItem";
            this.questionnairesToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.questionnairesToolStripMenuItem.Text = "&Questionnaires";
            this.questionnairesToolStripMenuItem.Click += new System.EventHandler(this.HandleMenuButtonItem_Click);
            // 
            // healthHistoryToolStripMenuItem
            // 
            this.healthHistoryToolStripMenuItem.Name = "healthHistoryToolStripMenuItem";
            this.healthHistoryToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.healthHistoryToolStripMenuItem.Text = "&Health History";
            this.healthHistoryToolStripMenuItem.Click += new System.EventHandler(this.HandleMenuButtonItem_Click);
            // 
            // rxToolStripMenuItem
            // 
            this.rxToolStripMenuItem.Name = "rxToolStripMenuItem";
            this.rxToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.rxToolStripMenuItem.Text = "&Prescriptions";
            this.rxToolStripMenuItem.Click += new System.EventHandler(this.HandleMenuButtonItem_Click);
            // 
            // officeJournalToolStripMenuItem
            // 
            this.officeJournalToolStripMenuItem.Name = "officeJournalToolStripMenuItem";
            this.officeJournalToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.officeJournalToolStripMenuItem.Text = "Office &Journal";
            this.officeJournalToolStripMenuItem.Click += new System.EventHandler(this.HandleMenuButtonItem_Click);
            // 
            // docCenterToolStripMenuItem
            // 
            this.docCenterToolStripMenuItem.Name = "docCenterToolStripMenuItem";
            this.docCenterToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.docCenterToolStripMenuItem.Text = "Docu&ment Center";
            this.docCenterToolStripMenuItem.Click += new System.EventHandler(this.HandleMenuButtonItem_Click);
            // 
            // patientPictureToolStripMenuItem
            // 
            this.patientPictureToolStripMenuItem.Name = "patientPictureToolStripMenuItem";
            this.patientPictureToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.patientPictureToolStripMenuItem.Text = "Patient Pict&ure";
            this.patientPictureToolStripMenuItem.Click += new System.EventHandler(this.HandleMenuButtonItem_Click);
            // 
            // patientAlertsToolStripMenuItem
            // 
            this.patientAlertsToolStripMenuItem.Name = "patientAlertsToolStripMenuItem";
            this.patientAlertsToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.patientAlertsToolStripMenuItem.Text = "Pa&tient Alerts";
            this.patientAlertsToolStripMenuItem.Click += new System.EventHandler(this.HandleMenuButtonItem_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(290, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(293, 22);
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.HandleMenuButtonItem_Click);
            // 
            // enterPaymentToolStripMenuItem
            // 
            this.enterPaymentToolStripMenuItem.Name = "enterPaymentToolStripMenuItem";
            this.enterPaymentToolStripMenuItem.Size = new System.Drawing.Size(96, 20);
            this.enterPaymentToolStripMenuItem.Text = "&Enter Payment";
            this.enterPaymentToolStripMenuItem.Click += new System.EventHandler(this.HandleMenuButtonItem_Click);
            // 
            // printToolStripMenuItem
            // 
            this.printToolStripMenuItem.Name = "printToolStripMenuItem";
            this.printToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.printToolStripMenuItem.Text = "&Print";
            this.printToolStripMenuItem.Click += new System.EventHandler(this.HandleMenuButtonItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.pelneroResourceCenterToolStripMenuItem,
            this.pelneroHelpToolStripMenuItem,
            this.toolStripSeparator8,
            this.chatWithSupportToolStripMenuItem,
            this.remoteAssistanceToolStripMenuItem,
            this.toolStripSeparator12,
            this.enhancementRequestToolStripMenuItem,
            this.toolStripSeparator9,
            this.aboutPelneroToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem.Text = "&Help";
            // 
            // pelneroResourceCenterToolStripMenuItem
            // 
            this.pelneroResourceCenterToolStripMenuItem.Name = "pelneroResourceCenterToolStripMenuItem";
            this.pelneroResourceCenterToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
            this.pelneroResourceCenterToolStripMenuItem.Text = "Pelnero &Resource Center";
            this.pelneroResourceCenterToolStripMenuItem.Click += new System.EventHandler(this.pelneroResourceCenterToolStripMenuItem_Click);
            // 
            // pelneroHelpToolStripMenuItem
            // 
            this.pelneroHelpToolStripMenuItem.Name = "pelneroHelpToolStripMenuItem";
            this.pelneroHelpToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.pelneroHelpToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
            this.pelneroHelpToolStripMenuItem.Text = "Pelnero &Help";
            this.pelneroHelpToolStripMenuItem.Click += new System.EventHandler(this.HandleMenuButtonItem_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(198, 6);
            // 
            // chatWithSupportToolStripMenuItem
            // 
            this.chatWithSupportToolStripMenuItem.Name = "chatWithSupportToolStripMenuItem";
            this.chatWithSupportToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
            this.chatWithSupportToolStripMenuItem.Text = "Chat with &Support";
            this.chatWithSupportToolStripMenuItem.Click += new System.EventHandler(this.HandleMenuButtonItem_Click);
            // 
            // remoteAssistanceToolStripMenuItem
            // 
            this.remoteAssistanceToolStripMenuItem.Name = "remoteAssistanceToolStripMenuItem";
            this.remoteAssistanceToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
            this.remoteAssistanceToolStripMenuItem.Text = "Re&mote Assistance";
            this.remoteAssistanceToolStripMenuItem.Click += new System.EventHandler(this.HandleMenuButtonItem_Click);
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            this.toolStripSeparator12.Size = new System.Drawing.Size(198, 6);
            // 
            // enhancementRequestToolStripMenuItem
            // 
            this.enhancementRequestToolStripMenuItem.Name = "enhancementRequestToolStripMenuItem";
            this.enhancementRequestToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
            this.enhancementRequestToolStripMenuItem.Text = "&Enhancement Request";
            this.enhancementRequestToolStripMenuItem.Click += new System.EventHandler(this.HandleMenuButtonItem_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(198, 6);
            // 
            // aboutPelneroToolStripMenuItem
            // 
            this.aboutPelneroToolStripMenuItem.Name = "aboutPelneroToolStripMenuItem";
            this.aboutPelneroToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
            this.aboutPelneroToolStripMenuItem.Text = "&About Pelnero...";
            this.aboutPelneroToolStripMenuItem.Click += new System.EventHandler(this.HandleMenuButtonItem_Click);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.moreInformationToolStripMenuItem1,
            this.guarantorNoteToolStripMenuItem1,
            this.enterPaymentToolStripMenuItem1,
            this.viewPaymentAgreementToolStripMenuItem1,
            this.copyToClipboardToolStripMenuItem1,
            this.toolStripSeparator10,
            this.hidePaymentAgreementToolStripMenuItem,
            this.toolStripSeparator11,
            this.chartToolStripMenuItem1,
            this.familyFileToolStripMenuItem1,
            this.ledgerToolStripMenuItem1,
            this.appointmentsToolStripMenuItem1,
            this.officeManagerToolStripMenuItem1,
            this.eDexToolStripMenuItem1,
            this.quickLettersToolStripMenuItem,
            this.quickLabelsToolStripMenuItem1,
            this.continuingCareToolStripMenuItem1,
            this.sendMessageToolStripMenuItem1,
            this.questionnairesToolStripMenuItem1,
            this.prescriptionsToolStripMenuItem,
            this.officeJournalToolStripMenuItem1,
            this.documentCenterToolStripMenuItem,
            this.patientPictureToolStripMenuItem1,
            this.patientAlertsToolStripMenuItem1});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(294, 500);
            this.contextMenuStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.contextMenuStrip1_ItemClicked);
            // 
            // moreInformationToolStripMenuItem1
            // 
            this.moreInformationToolStripMenuItem1.Name = "moreInformationToolStripMenuItem1";
            this.moreInformationToolStripMenuItem1.Size = new System.Drawing.Size(293, 22);
            this.moreInformationToolStripMenuItem1.Text = "More Information";
            // 
            // guarantorNoteToolStripMenuItem1
            // 
            this.guarantorNoteToolStripMenuItem1.Name = "guarantorNoteToolStripMenuItem1";
            this.guarantorNoteToolStripMenuItem1.Size = new System.Drawing.Size(293, 22);
            this.guarantorNoteToolStripMenuItem1.Text = "Guarantor Notes";
            // 
            // enterPaymentToolStripMenuItem1
            // 
            this.enterPaymentToolStripMenuItem1.Name = "enterPaymentToolStripMenuItem1";
            this.enterPaymentToolStripMenuItem1.Size = new System.Drawing.Size(293, 22);
            this.enterPaymentToolStripMenuItem1.Text = "Enter Payment";
            // 
            // viewPaymentAgreementToolStripMenuItem1
            // 
            this.viewPaymentAgreementToolStripMenuItem1.Name = "viewPaymentAgreementToolStripMenuItem1";
            this.viewPaymentAgreementToolStripMenuItem1.Size = new System.Drawing.Size(293, 22);
            this.viewPaymentAgreementToolStripMenuItem1.Text = "Billing / Payment Agreement Information";
            // 
            // copyToClipboardToolStripMenuItem1
            // 
            this.copyToClipboardToolStripMenuItem1.Name = "copyToClipboardToolStripMenuItem1";
            this.copyToClipboardToolStripMenuItem1.Size = new System.Drawing.Size(293, 22);
            this.copyToClipboardToolStripMenuItem1.Text = "Copy to Clipboard";
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new System.Drawing.Size(290, 6);
            // 
            // hidePaymentAgreementToolStripMenuItem
            // 
            this.hidePaymentAgreementToolStripMenuItem.Name = "hidePaymentAgreementToolStripMenuItem";
            this.hidePaymentAgreementToolStripMenuItem.Size = new System.Drawing.Size(293, 22);
            this.hidePaymentAgreementToolStripMenuItem.Text = "Hide Account";
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(290, 6);
            // 
            // chartToolStripMenuItem1
            // 
            this.chartToolStripMenuItem1.Name = "chartToolStripMenuItem1";
            this.chartToolStripMenuItem1.Size = new System.Drawing.Size(293, 22);
            this.chartToolStripMenuItem1.Text = "Chart";
            // 
            // familyFileToolStripMenuItem1
            // 
            this.familyFileToolStripMenuItem1.Name = "familyFileToolStripMenuItem1";
            this.familyFileToolStripMenuItem1.Size = new System.Drawing.Size(293, 22);
            this.familyFileToolStripMenuItem1.Text = "Family File";
            // 
            // ledgerToolStripMenuItem1
            // 
            this.ledgerToolStripMenuItem1.Name = "ledgerToolStripMenuItem1";
            this.ledgerToolStripMenuItem1.Size = new System.Drawing.Size(293, 22);
            this.ledgerToolStripMenuItem1.Text = "Ledger";
            // 
            // appointmentsToolStripMenuItem1
            // 
            this.appointmentsToolStripMenuItem1.Name = "appointmentsToolStripMenuItem1";
            this.appointmentsToolStripMenuItem1.Size = new System.Drawing.Size(293, 22);
            this.appointmentsToolStripMenuItem1.Text = "Appointments";
            // 
            // officeManagerToolStripMenuItem1
            // 
            this.officeManagerToolStripMenuItem1.Name = "officeManagerToolStripMenuItem1";
            this.officeManagerToolStripMenuItem1.Size = new System.Drawing.Size(293, 22);
            this.officeManagerToolStripMenuItem1.Text = "Office Manager";
            // 
            // eDexToolStripMenuItem1
            // 
            this.eDexToolStripMenuItem1.Name = "eDexToolStripMenuItem1";
            this.eDexToolStripMenuItem1.Size = new System.Drawing.Size(293, 22);
            this.eDexToolStripMenuItem1.Text = "eDex";
            // 
            // quickLettersToolStripMenuItem
            // 
            this.quickLettersToolStripMenuItem.Name = "quickLettersToolStripMenuItem";
            this.quickLettersToolStripMenuItem.Size = new System.Drawing.Size(293, 22);
            this.quickLettersToolStripMenuItem.Text = "Quick Letters";
            // 
            // quickLabelsToolStripMenuItem1
            // 
            this.quickLabelsToolStripMenuItem1.Name = "quickLabelsToolStripMenuItem1";
            this.quickLabelsToolStripMenuItem1.Size = new System.Drawing.Size(293, 22);
            this.quickLabelsToolStripMenuItem1.Text = "Quick Labels";
            // 
            // continuingCareToolStripMenuItem1
            // 
            this.continuingCareToolStripMenuItem1.Name = "continuingCareToolStripMenuItem1";
            this.continuingCareToolStripMenuItem1.Size = new System.Drawing.Size(293, 22);
            this.continuingCareToolStripMenuItem1.Text = "Continuing Care";
            // 
            // sendMessageToolStripMenuItem1
            // 
            this.sendMessageToolStripMenuItem1.Name = "sendMessageToolStripMenuItem1";
            this.sendMessageToolStripMenuItem1.Size = new System.Drawing.Size(293, 22);
            this.sendMessageToolStripMenuItem1.Text = "Send Message";
            // 
            // questionnairesToolStripMenuItem1
            // 
            this.questionnairesToolStripMenuItem1.Name = "questionnairesToolStripMenuItem1";
            this.questionnairesToolStripMenuItem1.Size = new System.Drawing.Size(293, 22);
            this.questionnairesToolStripMenuItem1.Text = "Questionnaires";
            // 
            // prescriptionsToolStripMenuItem
            // 
            this.prescriptionsToolStripMenuItem.Name = "prescriptionsToolStripMenuItem";
            this.prescriptionsToolStripMenuItem.Size = new System.Drawing.Size(293, 22);
            this.prescriptionsToolStripMenuItem.Text = "Prescriptions";
            // 
            // officeJournalToolStripMenuItem1
            // 
            this.officeJournalToolStripMenuItem1.Name = "officeJournalToolStripMenuItem1";
            this.officeJournalToolStripMenuItem1.Size = new System.Drawing.Size(293, 22);
            this.officeJournalToolStripMenuItem1.Text = "Office Journal";
            // 
            // documentCenterToolStripMenuItem
            // 
            this.documentCenterToolStripMenuItem.Name = "documentCenterToolStripMenuItem";
            this.documentCenterToolStripMenuItem.Size = new System.Drawing.Size(293, 22);
            this.documentCenterToolStripMenuItem.Text = "Document Center";
            // 
            // patientPictureToolStripMenuItem1
            // 
            this.patientPictureToolStripMenuItem1.Name = "patientPictureToolStripMenuItem1";
            this.patientPictureToolStripMenuItem1.Size = new System.Drawing.Size(293, 22);
            this.patientPictureToolStripMenuItem1.Text = "Patient Picture";
            // 
            // patientAlertsToolStripMenuItem1
            // 
            this.patientAlertsToolStripMenuItem1.Name = "patientAlertsToolStripMenuItem1";
            this.patientAlertsToolStripMenuItem1.Size = new System.Drawing.Size(293, 22);
            this.patientAlertsToolStripMenuItem1.Text = "Patient Alerts";
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "NO_NOTE.png");
            this.imageList1.Images.SetKeyName(1, "NOTE.png");
            // 
            // processCardButton
            // 
            this.processCardButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.processCardButton.Location = new System.Drawing.Point(892, 2);
            this.processCardButton.Name = "processCardButton";
            this.processCardButton.Size = new System.Drawing.Size(155, 28);
            this.processCardButton.TabIndex = 8;
            this.processCardButton.Text = "Process &Due Amounts ()";
            this.processCardButton.UseVisualStyleBackColor = true;
            this.processCardButton.Click += new System.EventHandler(this.processCardButton_Click);
            // 
            // bottomPanel
            // 
            this.bottomPanel.Controls.Add(this.processCardButton);
            this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bottomPanel.Location = new System.Drawing.Point(0, 440);
            this.bottomPanel.Name = "bottomPanel";
            this.bottomPanel.Size = new System.Drawing.Size(1059, 36);
            this.bottomPanel.TabIndex = 9;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.PaymentAgreementListWelvavelCtrl);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 55);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(12, 0, 12, 10);
            this.panel1.Size = new System.Drawing.Size(1059, 385);
            this.panel1.TabIndex = 10;
            // 
            // PaymentAgreementListWelvavelCtrl
            // 
            this.PaymentAgreementListWelvavelCtrl.AllColumns.Add(this.PatientNameCol);
            this.PaymentAgreementListWelvavelCtrl.AllColumns.Add(this.PrimaryProviderCol);
            this.PaymentAgreementListWelvavelCtrl.AllColumns.Add(this.BillingTypeCol);
            this.PaymentAgreementListWelvavelCtrl.AllColumns.Add(this.BillingTypeDescriptionCol);
            this.PaymentAgreementListWelvavelCtrl.AllColumns.Add(this.IntervalCol);
            this.PaymentAgreementListWelvavelCtrl.AllColumns.Add(this.NextPmtDateCol);
            this.PaymentAgreementListWelvavelCtrl.AllColumns.Add(this.BalanceRemainingCol);
            this.PaymentAgreementListWelvavelCtrl.AllColumns.Add(this.PayAmtCol);
            this.PaymentAgreementListWelvavelCtrl.AllColumns.Add(this.AmtPastDueCol);
            this.PaymentAgreementListWelvavelCtrl.AllColumns.Add(this.PaymentDueCol);
            this.PaymentAgreementListWelvavelCtrl.AllColumns.Add(this.MissedPaymentsCol);
            this.PaymentAgreementListWelvavelCtrl.AllColumns.Add(this.AgreementNotesFlagCol);
            this.PaymentAgreementListWelvavelCtrl.AllColumns.Add(this.GuarantorNotesFlagCol);
            this.PaymentAgreementListWelvavelCtrl.AllColumns.Add(this.AgreementDateCol);
            this.PaymentAgreementListWelvavelCtrl.AllColumns.Add(this.OriginalBalanceCol);
            this.PaymentAgreementListWelvavelCtrl.AllColumns.Add(this.FirstPaymentDueDateCol);
            this.PaymentAgreementListWelvavelCtrl.AllColumns.Add(this.TotalNumOfPaymentsCol);
            this.PaymentAgreementListWelvavelCtrl.AllColumns.Add(this.RemaingNumOfPaymentsCol);
            this.PaymentAgreementListWelvavelCtrl.AllColumns.Add(this.PhoneCol);
            this.PaymentAgreementListWelvavelCtrl.AllColumns.Add(this.WorkPhoneCol);
            this.PaymentAgreementListWelvavelCtrl.AllColumns.Add(this.MobileCol);
            this.PaymentAgreementListWelvavelCtrl.AllColumns.Add(this.FamilyBalanceCol);
            this.PaymentAgreementListWelvavelCtrl.AllColumns.Add(this.LastPaymentDateCol);
            this.PaymentAgreementListWelvavelCtrl.AllColumns.Add(this.LastPaymentAmountCol);
            this.PaymentAgreementListWelvavelCtrl.AllColumns.Add(this.LastStatementDateCol);
            this.PaymentAgreementListWelvavelCtrl.AllowColumnReorder = true;
            this.PaymentAgreementListWelvavelCtrl.CellEditEnterChangesRows = true;
            this.PaymentAgreementListWelvavelCtrl.CheckBoxes = false;
            this.PaymentAgreementListWelvavelCtrl.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.PatientNameCol,
            this.NextPmtDateCol,
            this.BalanceRemainingCol,
            this.PayAmtCol,
            this.AmtPastDueCol,
            this.PaymentDueCol,
            this.MissedPaymentsCol,
            this.AgreementNotesFlagCol,
            this.GuarantorNotesFlagCol,
            this.MobileCol});
            this.PaymentAgreementListWelvavelCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PaymentAgreementListWelvavelCtrl.FullRowSelect = true;
            this.PaymentAgreementListWelvavelCtrl.GrandTotalTextDefault = null;
            this.PaymentAgreementListWelvavelCtrl.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Clickable;
            this.PaymentAgreementListWelvavelCtrl.HeaderWordWrap = true;
            this.PaymentAgreementListWelvavelCtrl.LastColumnFillsFreeSpace = true;
            this.PaymentAgreementListWelvavelCtrl.Location = new System.Drawing.Point(12, 0);
            this.PaymentAgreementListWelvavelCtrl.LowLevelScroll = new System.Drawing.Point(0, 0);
            this.PaymentAgreementListWelvavelCtrl.MultiRowSelect = true;
            this.PaymentAgreementListWelvavelCtrl.Name = "PaymentAgreementListWelvavelCtrl";
            this.PaymentAgreementListWelvavelCtrl.ShowCommandMenuOnRightClick = true;
            this.PaymentAgreementListWelvavelCtrl.ShowGroups = false;
            this.PaymentAgreementListWelvavelCtrl.Size = new System.Drawing.Size(1035, 375);
            this.PaymentAgreementListWelvavelCtrl.SubTotalTextDefault = null;
            this.PaymentAgreementListWelvavelCtrl.TabIndex = 3;
            this.PaymentAgreementListWelvavelCtrl.TileSize = new System.Drawing.Size(0, 0);
            this.PaymentAgreementListWelvavelCtrl.UseCellFormatEvents = true;
            this.PaymentAgreementListWelvavelCtrl.View = System.Windows.Forms.View.Details;
            this.PaymentAgreementListWelvavelCtrl.SelectionChanged += new System.EventHandler(this.PaymentAgreementListWelvavelCtrl_SelectionChanged);
            this.PaymentAgreementListWelvavelCtrl.FormatCell += new System.EventHandler<Rallato.Controls.Welvavel.FormatCellEventArgs>(this.PaymentAgreementListWelvavelCtrl_FormatCell);
            this.PaymentAgreementListWelvavelCtrl.CellToolTipShowing += CellToolTipShowing;
            this.PaymentAgreementListWelvavelCtrl.CellEditStarting += new Rallato.Controls.Welvavel.CellEditEventHandler(this.PaymentAgreementListWelvavelCtrl_CellEditStarting);
            this.PaymentAgreementListWelvavelCtrl.Load += new System.EventHandler(this.PaymentAgreementListWelvavelCtrl_Load);
            this.PaymentAgreementListWelvavelCtrl.MouseClick += new System.Windows.Forms.MouseEventHandler(this.PaymentAgreementListWelvavelCtrl_MouseClick);
            // 
            // PatientNameCol
            // 
            this.PatientNameCol.AspectName = "Name_LFM";
            this.PatientNameCol.MinimumWidth = 100;
            this.PatientNameCol.Text = "Guarantor";
            this.PatientNameCol.UseInitialLetterForGroup = true;
            this.PatientNameCol.Width = 150;
            // 
            // PrimaryProviderCol
            // 
            this.PrimaryProviderCol.AspectName = "Provid1";
            this.PrimaryProviderCol.IsVisible = false;
            this.PrimaryProviderCol.MinimumWidth = 50;
            this.PrimaryProviderCol.Text = "Primary Provider";
            this.PrimaryProviderCol.Width = 100;
            // 
            // BillingTypeCol
            // 
            this.BillingTypeCol.AspectName = "Billingtype";
            this.BillingTypeCol.IsVisible = false;
            this.BillingTypeCol.MinimumWidth = 40;
            this.BillingTypeCol.Text = "Billing Type";
            this.BillingTypeCol.ToolTipText = "Billing Type";
            this.BillingTypeCol.Width = 40;
            this.BillingTypeCol.WordWrap = true;
            // 
            // BillingTypeDescriptionCol
            // 
            this.BillingTypeDescriptionCol.AspectName = "BTDescription";
            this.BillingTypeDescriptionCol.IsVisible = false;
            this.BillingTypeDescriptionCol.MinimumWidth = 70;
            this.BillingTypeDescriptionCol.Text = "Billing Type Description";
            this.BillingTypeDescriptionCol.ToolTipText = "Billing Type Description";
            this.BillingTypeDescriptionCol.Width = 70;
            // 
            // IntervalCol
            // 
            this.IntervalCol.AspectName = "IntervalString";
            this.IntervalCol.IsVisible = false;
            this.IntervalCol.MinimumWidth = 75;
            this.IntervalCol.Text = "Interval";
            this.IntervalCol.Width = 100;
            // 
            // NextPmtDateCol
            // 
            this.NextPmtDateCol.AspectName = "NextPaymentDate";
            this.NextPmtDateCol.AspectToStringFormat = "{0:d}";
            this.NextPmtDateCol.MinimumWidth = 75;
            this.NextPmtDateCol.Text = "Next Payment Date";
            this.NextPmtDateCol.Width = 100;
            // 
            // BalanceRemainingCol
            // 
            this.BalanceRemainingCol.AspectName = "RemainingBalance";
            this.BalanceRemainingCol.AspectToStringFormat = "{0:C}";
            this.BalanceRemainingCol.MinimumWidth = 75;
            this.BalanceRemainingCol.Text = "Balance Remaining";
            this.BalanceRemainingCol.Width = 100;
            // 
            // PayAmtCol
            // 
            this.PayAmtCol.AspectName = "Paymentamt";
            this.PayAmtCol.AspectToStringFormat = "{0:C}";
            this.PayAmtCol.MinimumWidth = 75;
            this.PayAmtCol.Text = "Payment Amount";
            this.PayAmtCol.Width = 100;
            // 
            // AmtPastDueCol
            // 
            this.AmtPastDueCol.AspectName = "AmtPastDue";
            this.AmtPastDueCol.AspectToStringFormat = "{0:C}";
            this.AmtPastDueCol.MinimumWidth = 75;
            this.AmtPastDueCol.Text = "Amount Past Due";
            this.AmtPastDueCol.Width = 100;
            // 
            // PaymentDueCol
            // 
            this.PaymentDueCol.AspectName = "AmountDue";
            this.PaymentDueCol.AspectToStringFormat = "{0:C}";
            this.PaymentDueCol.MinimumWidth = 85;
            this.PaymentDueCol.Text = "Payment Due";
            this.PaymentDueCol.Width = 100;
            // 
            // MissedPaymentsCol
            // 
            this.MissedPaymentsCol.AspectName = "NumberofPaymentsMissed";
            this.MissedPaymentsCol.MinimumWidth = 50;
            this.MissedPaymentsCol.Text = "Missed Payments";
            this.MissedPaymentsCol.ToolTipText = "Number of missed payments";
            this.MissedPaymentsCol.Width = 80;
            // 
            // AgreementNotesFlagCol
            // 
            this.AgreementNotesFlagCol.AspectName = "";
            this.AgreementNotesFlagCol.HeaderTextAlign = new System.Nullable<System.Windows.Forms.HorizontalAlignment>(System.Windows.Forms.HorizontalAlignment.Left);
            this.AgreementNotesFlagCol.MinimumWidth = 20;
            this.AgreementNotesFlagCol.Text = "Agreement Note";
            this.AgreementNotesFlagCol.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.AgreementNotesFlagCol.ToolTipText = "Has a agreement note";
            this.AgreementNotesFlagCol.Width = 80;
            // 
            // GuarantorNotesFlagCol
            // 
            this.GuarantorNotesFlagCol.AspectName = "";
            this.GuarantorNotesFlagCol.HeaderTextAlign = new System.Nullable<System.Windows.Forms.HorizontalAlignment>(System.Windows.Forms.HorizontalAlignment.Left);
            this.GuarantorNotesFlagCol.MinimumWidth = 20;
            this.GuarantorNotesFlagCol.Text = "Guarantor Notes";
            this.GuarantorNotesFlagCol.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.GuarantorNotesFlagCol.ToolTipText = "Has a guarantor note";
            this.GuarantorNotesFlagCol.Width = 35;
            // 
            // AgreementDateCol
            // 
            this.AgreementDateCol.AspectName = "Agreementdate";
            this.AgreementDateCol.AspectToStringFormat = "{0:d}";
            this.AgreementDateCol.IsVisible = false;
            this.AgreementDateCol.MinimumWidth = 70;
            this.AgreementDateCol.Text = "Agreement Date";
            this.AgreementDateCol.Width = 100;
            // 
            // OriginalBalanceCol
            // 
            this.OriginalBalanceCol.AspectName = "Pabalance";
            this.OriginalBalanceCol.AspectToStringFormat = "{0:C}";
            this.OriginalBalanceCol.IsVisible = false;
            this.OriginalBalanceCol.MinimumWidth = 70;
            this.OriginalBalanceCol.Text = "Total Agreed Amount";
            this.OriginalBalanceCol.Width = 70;
            // 
            // FirstPaymentDueDateCol
            // 
            this.FirstPaymentDueDateCol.AspectName = "Firstpaymentdate";
            this.FirstPaymentDueDateCol.AspectToStringFormat = "{0:d}";
            this.FirstPaymentDueDateCol.IsVisible = false;
            this.FirstPaymentDueDateCol.MinimumWidth = 75;
            this.FirstPaymentDueDateCol.Text = "First Payment Due";
            this.FirstPaymentDueDateCol.Width = 75;
            // 
            // TotalNumOfPaymentsCol
            // 
            this.TotalNumOfPaymentsCol.AspectName = "Paymentcount";
            this.TotalNumOfPaymentsCol.IsVisible = false;
            this.TotalNumOfPaymentsCol.MinimumWidth = 70;
            this.TotalNumOfPaymentsCol.Text = "Total # of Payments";
            this.TotalNumOfPaymentsCol.Width = 70;
            // 
            // RemaingNumOfPaymentsCol
            // 
            this.RemaingNumOfPaymentsCol.AspectName = "RemainingPaymentCount";
            this.RemaingNumOfPaymentsCol.IsVisible = false;
            this.RemaingNumOfPaymentsCol.MinimumWidth = 70;
            this.RemaingNumOfPaymentsCol.Text = "Remaining # of Payments";
            this.RemaingNumOfPaymentsCol.Width = 70;
            // 
            // PhoneCol
            // 
            this.PhoneCol.AspectName = "PhoneStr";
            this.PhoneCol.IsVisible = false;
            this.PhoneCol.MinimumWidth = 82;
            this.PhoneCol.Text = "Home Phone";
            this.PhoneCol.Width = 100;
            // 
            // WorkPhoneCol
            // 
            this.WorkPhoneCol.AspectName = "WorkPhoneStr";
            this.WorkPhoneCol.IsVisible = false;
            this.WorkPhoneCol.MinimumWidth = 82;
            this.WorkPhoneCol.Text = "Work Phone";
            this.WorkPhoneCol.Width = 82;
            // 
            // MobileCol
            // 
            this.MobileCol.AspectName = "MobilePhoneStr";
            this.MobileCol.MinimumWidth = 82;
            this.MobileCol.Text = "Mobile Phone";
            this.MobileCol.Width = 100;
            // 
            // FamilyBalanceCol
            // 
            this.FamilyBalanceCol.AspectName = "FamilyBalance";
            this.FamilyBalanceCol.AspectToStringFormat = "{0:C}";
            this.FamilyBalanceCol.IsVisible = false;
            this.FamilyBalanceCol.MinimumWidth = 75;
            this.FamilyBalanceCol.Text = "Family Balance";
            this.FamilyBalanceCol.Width = 75;
            // 
            // LastPaymentDateCol
            // 
            this.LastPaymentDateCol.AspectName = "Lastpaydate";
            this.LastPaymentDateCol.AspectToStringFormat = "{0:d}";
            this.LastPaymentDateCol.IsVisible = false;
            this.LastPaymentDateCol.MinimumWidth = 75;
            this.LastPaymentDateCol.Text = "Last Payment Date";
            this.LastPaymentDateCol.Width = 75;
            // 
            // LastPaymentAmountCol
            // 
            this.LastPaymentAmountCol.AspectName = "Lastpayamt";
            this.LastPaymentAmountCol.AspectToStringFormat = "{0:C}";
            this.LastPaymentAmountCol.IsVisible = false;
            this.LastPaymentAmountCol.MinimumWidth = 75;
            this.LastPaymentAmountCol.Text = "Last Payment Amount";
            this.LastPaymentAmountCol.Width = 75;
            // 
            // LastStatementDateCol
            // 
            this.LastStatementDateCol.AspectName = "Lastbillingdate";
            this.LastStatementDateCol.AspectToStringFormat = "{0:d}";
            this.LastStatementDateCol.IsVisible = false;
            this.LastStatementDateCol.MinimumWidth = 75;
            this.LastStatementDateCol.Text = "Last Statement Date";
            this.LastStatementDateCol.Width = 75;
            // 
            // searchBar1
            // 
            this.searchBar1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.searchBar1.BoundControl = this.PaymentAgreementListWelvavelCtrl;
            this.searchBar1.ClearSelectionOnSearch = true;
            this.searchBar1.CueText = "Search";
            this.searchBar1.Location = new System.Drawing.Point(907, 5);
            this.searchBar1.Name = "searchBar1";
            this.searchBar1.Size = new System.Drawing.Size(140, 20);
            this.searchBar1.TabIndex = 6;
            // 
            // CreditCardColumn
            // 
            this.CreditCardColumn.AspectName = "TypeOfPaymentText";
            this.CreditCardColumn.MinimumWidth = 100;
            this.CreditCardColumn.Text = "Credit Card";
            this.CreditCardColumn.Width = 100;
            //
            // CreditCardExpiration
            //
            this.CreditCardExpirationColumn.AspectName = "CreditCardExpiration";
            this.CreditCardExpirationColumn.MinimumWidth = 55;
            this.CreditCardExpirationColumn.Text = "Credit Card Expiration";
            this.CreditCardExpirationColumn.Width = 70;
            // 
            // Last Credit Card Payment Status
            // 
            this.LastCreditCardPaymentStatusColumn.AspectName = "LastCreditCardPaymentStatusColumn";
            this.LastCreditCardPaymentStatusColumn.MinimumWidth = 80;
            this.LastCreditCardPaymentStatusColumn.Text = "Last CC Payment Status";
            this.LastCreditCardPaymentStatusColumn.Width = 80;
            // 
            // ViewPaymentAgreementBtn
            // 
            this.ViewPaymentAgreementBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ViewPaymentAgreementBtn.Image = ResourcePNG.billclr;
            this.ViewPaymentAgreementBtn.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.ViewPaymentAgreementBtn.Name = "ViewPaymentAgreementBtn";
            this.ViewPaymentAgreementBtn.Size = new System.Drawing.Size(28, 28);
            this.ViewPaymentAgreementBtn.Text = "Billing / Payment Agreement Information";
            this.ViewPaymentAgreementBtn.Click += new System.EventHandler(this.HandleMenuButtonItem_Click);
            // 
            // PaymentAgreementManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1059, 476);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.bottomPanel);
            this.Controls.Add(this.searchBar1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.MinimumSize = new System.Drawing.Size(500, 300);
            this.Name = "PaymentAgreementManager";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Payment Agreement Manager";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.PaymentAgreementManager_FormClosed);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.bottomPanel.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PaymentAgreementListWelvavelCtrl)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
