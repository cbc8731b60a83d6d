namespace Pelnero.BillingStatements.UI
{
    partial class VerifyStatementsView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Pelnero.BillingStatements.VerifyStatements.LaunchGuarantorConsentCheckboxDialogViewModel guarantorConsentCheckboxViewModel;
        private const int NOTES_ROW_HEIGHT = 240;
        private const int CONSENT_CHECKBOX_VIEW_HEIGHT = 30;
        private const int CONSENT_CHECKBOX_VIEW_WIDTH = 160;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VerifyStatementsView));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.groupBoxStatements = new System.Windows.Forms.GroupBox();
            this.panelList = new System.Windows.Forms.Panel();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.tableLayoutPanelLeft = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanelGridView = new System.Windows.Forms.TableLayoutPanel();
            this.welvavelControlStatements = new Rallato.Controls.Welvavel.WelvavelControl();
            this.columnName = new Rallato.Controls.Welvavel.OLVColumn();
            this.columnMail = new Rallato.Controls.Welvavel.OLVColumn();
            this.columnEmail = new Rallato.Controls.Welvavel.OLVColumn();
            this.columnText = new Rallato.Controls.Welvavel.OLVColumn();
            this.columnBalance = new Rallato.Controls.Welvavel.OLVColumn();
            this.column0to30 = new Rallato.Controls.Welvavel.OLVColumn();
            this.column31to60 = new Rallato.Controls.Welvavel.OLVColumn();
            this.column61to90 = new Rallato.Controls.Welvavel.OLVColumn();
            this.columnOver90 = new Rallato.Controls.Welvavel.OLVColumn();
            this.columnAmountDue = new Rallato.Controls.Welvavel.OLVColumn();
            this.columnInsuranceEstimate = new Rallato.Controls.Welvavel.OLVColumn();
            this.columnLastVisit = new Rallato.Controls.Welvavel.OLVColumn();
            this.columnLastPaymentDate = new Rallato.Controls.Welvavel.OLVColumn();
            this.columnLastPaymentAmount = new Rallato.Controls.Welvavel.OLVColumn();
            this.columnLastStatement = new Rallato.Controls.Welvavel.OLVColumn();
            this.columnChartNumber = new Rallato.Controls.Welvavel.OLVColumn();
            this.columnBirthdate = new Rallato.Controls.Welvavel.OLVColumn();
            this.columnEmailAddress = new Rallato.Controls.Welvavel.OLVColumn();
            this.columnPhone = new Rallato.Controls.Welvavel.OLVColumn();
            this.columnMobilePhone = new Rallato.Controls.Welvavel.OLVColumn();
            this.columnProvider = new Rallato.Controls.Welvavel.OLVColumn();
            this.columnAddress = new Rallato.Controls.Welvavel.OLVColumn();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuItemMarkSelectedToBeMailed = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemMarkSelectedToBeEmailed = new System.Windows.Forms.ToolStripMenuItem();
            this.markSelectedToBeSentByTextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemUnMarkSelectedToBeMailed = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemUnMarkSelectedToBeEmailed = new System.Windows.Forms.ToolStripMenuItem();
            this.unmarkSelectedToBeSentByTextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.imageListColumnHeaders = new System.Windows.Forms.ImageList(this.components);
            this.panelSearch = new System.Windows.Forms.Panel();
            this.flowLayoutPanelBtnBar = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonCollapseNotes = new System.Windows.Forms.Button();
            this.buttonCollapsePreviewPanel = new System.Windows.Forms.Button();
            this.buttonLedger = new System.Windows.Forms.Button();
            this.searchBar = new Rallato.Controls.Welvavel.SearchBar();
            this.groupBoxNotes = new System.Windows.Forms.GroupBox();
            this.textBoxBillingStatementNote = new System.Windows.Forms.RichTextBox();
            this.textBoxAccountNote = new System.Windows.Forms.RichTextBox();
            this.labelPrintUntil = new System.Windows.Forms.Label();
            this.textBoxPrintUntil = new System.Windows.Forms.TextBox();
            this.labelAccountNote = new System.Windows.Forms.Label();
            this.labelBillingStatementNote = new System.Windows.Forms.Label();
            this.buttonEditNotes = new System.Windows.Forms.Button();
            this.tableLayoutPanelWebView = new System.Windows.Forms.TableLayoutPanel();
            this.panelHideWebView = new System.Windows.Forms.Panel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonMailPreview = new System.Windows.Forms.Button();
            this.buttonEmailPreview = new System.Windows.Forms.Button();
            this.panelWebControl = new System.Windows.Forms.Panel();
            this.webBrowser = new Rallato.Controls.RallatoWebBrowser();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.labelQuickBillId = new System.Windows.Forms.Label();
            this.comboBoxQuickBillUser = new System.Windows.Forms.ComboBox();
            this.buttonSend = new System.Windows.Forms.Button();
            this.buttonManageQbAccounts = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.labelWarning = new System.Windows.Forms.Label();
            this.labelError = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.toolTipMain = new System.Windows.Forms.ToolTip(this.components);
            this.addTextConsentButton = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.groupBoxStatements.SuspendLayout();
            this.panelList.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.tableLayoutPanelLeft.SuspendLayout();
            this.tableLayoutPanelGridView.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.welvavelControlStatements)).BeginInit();
            this.contextMenuStrip.SuspendLayout();
            this.panelSearch.SuspendLayout();
            this.flowLayoutPanelBtnBar.SuspendLayout();
            this.groupBoxNotes.SuspendLayout();
            this.tableLayoutPanelWebView.SuspendLayout();
            this.panelHideWebView.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.panelWebControl.SuspendLayout();
            this.panelBottom.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.groupBoxStatements, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.panelBottom, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(15, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 34F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(978, 637);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // groupBoxStatements
            // 
            this.groupBoxStatements.Controls.Add(this.panelList);
            this.groupBoxStatements.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxStatements.Location = new System.Drawing.Point(3, 27);
            this.groupBoxStatements.Name = "groupBoxStatements";
            this.groupBoxStatements.Padding = new System.Windows.Forms.Padding(15, 3, 15, 3);
            this.groupBoxStatements.Size = new System.Drawing.Size(972, 573);
            this.groupBoxStatements.TabIndex = 0;
            this.groupBoxStatements.TabStop = false;
            this.groupBoxStatements.Text = "Statements to be sent";
            // 
            // panelList
            // 
            this.panelList.Controls.Add(this.splitContainer);
            this.panelList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelList.Location = new System.Drawing.Point(15, 16);
            this.panelList.Name = "panelList";
            this.panelList.Size = new System.Drawing.Size(942, 554);
            this.panelList.TabIndex = 0;
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.Location = new System.Drawing.Point(0, 0);
            this.splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.tableLayoutPanelLeft);
            this.splitContainer.Panel1MinSize = 450;
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.tableLayoutPanelWebView);
            this.splitContainer.Panel2MinSize = 100;
            this.splitContainer.Size = new System.Drawing.Size(942, 554);
            this.splitContainer.SplitterDistance = 461;
            this.splitContainer.TabIndex = 0;
            // 
            // tableLayoutPanelLeft
            // 
            this.tableLayoutPanelLeft.ColumnCount = 1;
            this.tableLayoutPanelLeft.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelLeft.Controls.Add(this.tableLayoutPanelGridView, 0, 0);
            this.tableLayoutPanelLeft.Controls.Add(this.groupBoxNotes, 0, 1);
            this.tableLayoutPanelLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelLeft.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelLeft.Name = "tableLayoutPanelLeft";
            this.tableLayoutPanelLeft.RowCount = 2;
            this.tableLayoutPanelLeft.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelLeft.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 240F));
            this.tableLayoutPanelLeft.Size = new System.Drawing.Size(461, 554);
            this.tableLayoutPanelLeft.TabIndex = 2;
            // 
            // tableLayoutPanelGridView
            // 
            this.tableLayoutPanelGridView.ColumnCount = 1;
            this.tableLayoutPanelGridView.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelGridView.Controls.Add(this.welvavelControlStatements, 0, 1);
            this.tableLayoutPanelGridView.Controls.Add(this.panelSearch, 0, 0);
            this.tableLayoutPanelGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelGridView.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelGridView.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanelGridView.Name = "tableLayoutPanelGridView";
            this.tableLayoutPanelGridView.RowCount = 2;
            this.tableLayoutPanelGridView.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanelGridView.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelGridView.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanelGridView.Size = new System.Drawing.Size(461, 314);
            this.tableLayoutPanelGridView.TabIndex = 2;
            // 
            // welvavelControlStatements
            // 
            this.welvavelControlStatements.AllColumns.Add(this.columnName);
            this.welvavelControlStatements.AllColumns.Add(this.columnMail);
            this.welvavelControlStatements.AllColumns.Add(this.columnEmail);
            this.welvavelControlStatements.AllColumns.Add(this.columnText);
            this.welvavelControlStatements.AllColumns.Add(this.columnBalance);
            this.welvavelControlStatements.AllColumns.Add(this.column0to30);
            this.welvavelControlStatements.AllColumns.Add(this.column31to60);
            this.welvavelControlStatements.AllColumns.Add(this.column61to90);
            this.welvavelControlStatements.AllColumns.Add(this.columnOver90);
            this.welvavelControlStatements.AllColumns.Add(this.columnAmountDue);
            this.welvavelControlStatements.AllColumns.Add(this.columnInsuranceEstimate);
            this.welvavelControlStatements.AllColumns.Add(this.columnLastVisit);
            this.welvavelControlStatements.AllColumns.Add(this.columnLastPaymentDate);
            this.welvavelControlStatements.AllColumns.Add(this.columnLastPaymentAmount);
            this.welvavelControlStatements.AllColumns.Add(this.columnLastStatement);
            this.welvavelControlStatements.AllColumns.Add(this.columnChartNumber);
            this.welvavelControlStatements.AllColumns.Add(this.columnBirthdate);
            this.welvavelControlStatements.AllColumns.Add(this.columnEmailAddress);
            this.welvavelControlStatements.AllColumns.Add(this.columnPhone);
            this.welvavelControlStatements.AllColumns.Add(this.columnMobilePhone);
            this.welvavelControlStatements.AllColumns.Add(this.columnProvider);
            this.welvavelControlStatements.AllColumns.Add(this.columnAddress);
            this.welvavelControlStatements.AllowColumnReorder = true;
            this.welvavelControlStatements.CellEditActivation = Rallato.Controls.Welvavel.ObjectListView.CellEditActivateMode.SingleClickAlways;
            this.welvavelControlStatements.CellEditEnterChangesRows = true;
            this.welvavelControlStatements.CheckBoxes = false;
            this.welvavelControlStatements.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnName,
            this.columnMail,
            this.columnEmail,
            this.columnText,
            this.columnBalance,
            this.column0to30,
            this.column31to60,
            this.column61to90,
            this.columnOver90,
            this.columnAmountDue,
            this.columnInsuranceEstimate});
            this.welvavelControlStatements.ContextMenuStrip = this.contextMenuStrip;
            this.welvavelControlStatements.Dock = System.Windows.Forms.DockStyle.Fill;
            this.welvavelControlStatements.FullRowSelect = true;
            this.welvavelControlStatements.GrandTotalTextDefault = null;
            this.welvavelControlStatements.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Clickable;
            this.welvavelControlStatements.Location = new System.Drawing.Point(3, 33);
            this.welvavelControlStatements.LowLevelScroll = new System.Drawing.Point(0, 0);
            this.welvavelControlStatements.MultiRowSelect = true;
            this.welvavelControlStatements.Name = "welvavelControlStatements";
            this.welvavelControlStatements.ShowCommandMenuOnRightClick = true;
            this.welvavelControlStatements.ShowGroups = false;
            this.welvavelControlStatements.Size = new System.Drawing.Size(455, 278);
            this.welvavelControlStatements.SmallImageList = this.imageListColumnHeaders;
            this.welvavelControlStatements.SubTotalTextDefault = null;
            this.welvavelControlStatements.TabIndex = 0;
            this.welvavelControlStatements.TileSize = new System.Drawing.Size(0, 0);
            this.welvavelControlStatements.UseCellFormatEvents = true;
            this.welvavelControlStatements.View = System.Windows.Forms.View.Details;
            this.welvavelControlStatements.CellRightClick += new System.EventHandler<Rallato.Controls.Welvavel.CellRightClickEventArgs>(this.welvavelControlStatements_CellRightClick);
            this.welvavelControlStatements.CellEditFinishing += new Rallato.Controls.Welvavel.CellEditEventHandler(this.welvavelControlStatements_CellEditFinishing);
            this.welvavelControlStatements.SelectionChanged += new System.EventHandler(this.welvavelControlStatements_SelectionChanged);
            this.welvavelControlStatements.FormatCell += new System.EventHandler<Rallato.Controls.Welvavel.FormatCellEventArgs>(this.welvavelControlStatements_FormatCell);
            this.welvavelControlStatements.CellToolTipShowing += new System.EventHandler<Rallato.Controls.Welvavel.ToolTipShowingEventArgs>(this.welvavelControlStatements_CellToolTipShowing);
            // 
            // columnName
            // 
            this.columnName.AspectName = "GuarantorName";
            this.columnName.CellPadding = new System.Nullable<System.Drawing.Rectangle>(new System.Drawing.Rectangle(2, 0, 2, 0));
            this.columnName.HeaderTextAlign = new System.Nullable<System.Windows.Forms.HorizontalAlignment>(System.Windows.Forms.HorizontalAlignment.Center);
            this.columnName.IsEditable = false;
            this.columnName.MinimumWidth = 25;
            this.columnName.Text = "Guarantor Name";
            this.columnName.ToolTipText = "Guarantor Name";
            this.columnName.Width = 140;
            // 
            // columnMail
            // 
            this.columnMail.AspectName = "SendByMail";
            this.columnMail.CellPadding = new System.Nullable<System.Drawing.Rectangle>(new System.Drawing.Rectangle(2, 0, 2, 0));
            this.columnMail.CheckBoxes = true;
            this.columnMail.EnableButtonWhenItemIsDisabled = true;
            this.columnMail.HeaderCheckBox = true;
            this.columnMail.HeaderCheckState = System.Windows.Forms.CheckState.Checked;
            this.columnMail.HeaderTextAlign = new System.Nullable<System.Windows.Forms.HorizontalAlignment>(System.Windows.Forms.HorizontalAlignment.Right);
            this.columnMail.MinimumWidth = 25;
            this.columnMail.Searchable = false;
            this.columnMail.Text = "Mail";
            this.columnMail.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnMail.ToolTipText = "Select statements to be mailed";
            // 
            // columnEmail
            // 
            this.columnEmail.AspectName = "SendElectronically";
            this.columnEmail.CellPadding = new System.Nullable<System.Drawing.Rectangle>(new System.Drawing.Rectangle(2, 0, 2, 0));
            this.columnEmail.CheckBoxes = true;
            this.columnEmail.EnableButtonWhenItemIsDisabled = true;
            this.columnEmail.HeaderCheckBox = true;
            this.columnEmail.HeaderCheckState = System.Windows.Forms.CheckState.Checked;
            this.columnEmail.HeaderTextAlign = new System.Nullable<System.Windows.Forms.HorizontalAlignment>(System.Windows.Forms.HorizontalAlignment.Right);
            this.columnEmail.MinimumWidth = 25;
            this.columnEmail.Searchable = false;
            this.columnEmail.Text = "Email";
            this.columnEmail.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnEmail.ToolTipText = "Select statements to be emailed";
            // 
            // columnText
            // 
            this.columnText.AspectName = "SendByText";
            this.columnText.CellPadding = new System.Nullable<System.Drawing.Rectangle>(new System.Drawing.Rectangle(2, 0, 2, 0));
            this.columnText.CheckBoxes = true;
            this.columnText.EnableButtonWhenItemIsDisabled = true;
            this.columnText.HeaderCheckBox = true;
            this.columnText.HeaderCheckState = System.Windows.Forms.CheckState.Checked;
            this.columnText.HeaderTextAlign = new System.Nullable<System.Windows.Forms.HorizontalAlignment>(System.Windows.Forms.HorizontalAlignment.Right);
            this.columnText.MinimumWidth = 25;
            this.columnText.Searchable = false;
            this.columnText.Text = "Text";
            this.columnText.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // columnBalance
            // 
            this.columnBalance.AspectName = "Balance";
            this.columnBalance.AspectToStringFormat = "{0:N2}";
            this.columnBalance.CellPadding = new System.Nullable<System.Drawing.Rectangle>(new System.Drawing.Rectangle(2, 0, 2, 0));
            this.columnBalance.HeaderTextAlign = new System.Nullable<System.Windows.Forms.HorizontalAlignment>(System.Windows.Forms.HorizontalAlignment.Center);
            this.columnBalance.IsEditable = false;
            this.columnBalance.MinimumWidth = 25;
            this.columnBalance.Text = "Balance";
            this.columnBalance.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnBalance.ToolTipText = "Total Balance";
            // 
            // column0to30
            // 
            this.column0to30.AspectName = "Aging0to30";
            this.column0to30.AspectToStringFormat = "{0:N2}";
            this.column0to30.CellPadding = new System.Nullable<System.Drawing.Rectangle>(new System.Drawing.Rectangle(2, 0, 2, 0));
            this.column0to30.HeaderTextAlign = new System.Nullable<System.Windows.Forms.HorizontalAlignment>(System.Windows.Forms.HorizontalAlignment.Center);
            this.column0to30.IsEditable = false;
            this.column0to30.MinimumWidth = 25;
            this.column0to30.Text = "0-30";
            this.column0to30.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.column0to30.ToolTipText = "0 to 30 Amount";
            // 
            // column31to60
            // 
            this.column31to60.AspectName = "Aging31to60";
            this.column31to60.AspectToStringFormat = "{0:N2}";
            this.column31to60.CellPadding = new System.Nullable<System.Drawing.Rectangle>(new System.Drawing.Rectangle(2, 0, 2, 0));
            this.column31to60.HeaderTextAlign = new System.Nullable<System.Windows.Forms.HorizontalAlignment>(System.Windows.Forms.HorizontalAlignment.Center);
            this.column31to60.IsEditable = false;
            this.column31to60.MinimumWidth = 25;
            this.column31to60.Text = "31-60";
            this.column31to60.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.column31to60.ToolTipText = "31 to 60 Amount";
            // 
            // column61to90
            // 
            this.column61to90.AspectName = "Aging61to90";
            this.column61to90.AspectToStringFormat = "{0:N2}";
            this.column61to90.CellPadding = new System.Nullable<System.Drawing.Rectangle>(new System.Drawing.Rectangle(2, 0, 2, 0));
            this.column61to90.HeaderTextAlign = new System.Nullable<System.Windows.Forms.HorizontalAlignment>(System.Windows.Forms.HorizontalAlignment.Center);
            this.column61to90.IsEditable = false;
            this.column61to90.MinimumWidth = 25;
            this.column61to90.Text = "61-90";
            this.column61to90.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.column61to90.ToolTipText = "61 to 90 Amount";
            // 
            // columnOver90
            // 
            this.columnOver90.AspectName = "AgingOver90";
            this.columnOver90.AspectToStringFormat = "{0:N2}";
            this.columnOver90.CellPadding = new System.Nullable<System.Drawing.Rectangle>(new System.Drawing.Rectangle(2, 0, 2, 0));
            this.columnOver90.HeaderTextAlign = new System.Nullable<System.Windows.Forms.HorizontalAlignment>(System.Windows.Forms.HorizontalAlignment.Center);
            this.columnOver90.IsEditable = false;
            this.columnOver90.MinimumWidth = 25;
            this.columnOver90.Text = "91->";
            this.columnOver90.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnOver90.ToolTipText = "Over 90 Amount";
            // 
            // columnAmountDue
            // 
            this.columnAmountDue.AspectName = "AmountDue";
            this.columnAmountDue.AspectToStringFormat = "{0:N2}";
            this.columnAmountDue.CellPadding = new System.Nullable<System.Drawing.Rectangle>(new System.Drawing.Rectangle(2, 0, 2, 0));
            this.columnAmountDue.HeaderTextAlign = new System.Nullable<System.Windows.Forms.HorizontalAlignment>(System.Windows.Forms.HorizontalAlignment.Center);
            this.columnAmountDue.IsEditable = false;
            this.columnAmountDue.MinimumWidth = 25;
            this.columnAmountDue.Text = "Amt Due";
            this.columnAmountDue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnAmountDue.ToolTipText = "Amount Due";
            // 
            // columnInsuranceEstimate
            // 
            this.columnInsuranceEstimate.AspectName = "InsuranceEstimate";
            this.columnInsuranceEstimate.AspectToStringFormat = "";
            this.columnInsuranceEstimate.CellPadding = new System.Nullable<System.Drawing.Rectangle>(new System.Drawing.Rectangle(2, 0, 2, 0));
            this.columnInsuranceEstimate.HeaderTextAlign = new System.Nullable<System.Windows.Forms.HorizontalAlignment>(System.Windows.Forms.HorizontalAlignment.Center);
            this.columnInsuranceEstimate.IsEditable = false;
            this.columnInsuranceEstimate.MinimumWidth = 25;
            this.columnInsuranceEstimate.Text = "Ins Est";
            this.columnInsuranceEstimate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnInsuranceEstimate.ToolTipText = "Insurance Estimate";
            // 
            // columnLastVisit
            // 
            this.columnLastVisit.AspectName = "LastVisitDate";
            this.columnLastVisit.CellPadding = new System.Nullable<System.Drawing.Rectangle>(new System.Drawing.Rectangle(2, 0, 2, 0));
            this.columnLastVisit.DisplayIndex = 10;
            this.columnLastVisit.HeaderTextAlign = new System.Nullable<System.Windows.Forms.HorizontalAlignment>(System.Windows.Forms.HorizontalAlignment.Center);
            this.columnLastVisit.IsEditable = false;
            this.columnLastVisit.IsVisible = false;
            this.columnLastVisit.MinimumWidth = 25;
            this.columnLastVisit.Text = "Last Visit";
            this.columnLastVisit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnLastVisit.ToolTipText = "Last Visit Date";
            this.columnLastVisit.Width = 70;
            // 
            // columnLastPaymentDate
            // 
            this.columnLastPaymentDate.AspectName = "LastPaymentDate";
            this.columnLastPaymentDate.CellPadding = new System.Nullable<System.Drawing.Rectangle>(new System.Drawing.Rectangle(2, 0, 2, 0));
            this.columnLastPaymentDate.DisplayIndex = 11;
            this.columnLastPaymentDate.HeaderTextAlign = new System.Nullable<System.Windows.Forms.HorizontalAlignment>(System.Windows.Forms.HorizontalAlignment.Center);
            this.columnLastPaymentDate.IsEditable = false;
            this.columnLastPaymentDate.IsVisible = false;
            this.columnLastPaymentDate.MinimumWidth = 25;
            this.columnLastPaymentDate.Text = "Last Pmt";
            this.columnLastPaymentDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnLastPaymentDate.ToolTipText = "Last Payment Date";
            this.columnLastPaymentDate.Width = 70;
            // 
            // columnLastPaymentAmount
            // 
            this.columnLastPaymentAmount.AspectName = "LastPaymentAmount";
            this.columnLastPaymentAmount.AspectToStringFormat = "{0:N2}";
            this.columnLastPaymentAmount.CellPadding = new System.Nullable<System.Drawing.Rectangle>(new System.Drawing.Rectangle(2, 0, 2, 0));
            this.columnLastPaymentAmount.DisplayIndex = 12;
            this.columnLastPaymentAmount.HeaderTextAlign = new System.Nullable<System.Windows.Forms.HorizontalAlignment>(System.Windows.Forms.HorizontalAlignment.Center);
            this.columnLastPaymentAmount.IsEditable = false;
            this.columnLastPaymentAmount.IsVisible = false;
            this.columnLastPaymentAmount.MinimumWidth = 25;
            this.columnLastPaymentAmount.Text = "Last Pmt Amt";
            this.columnLastPaymentAmount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnLastPaymentAmount.ToolTipText = "Last Payment Amount";
            // 
            // columnLastStatement
            // 
            this.columnLastStatement.AspectName = "LastStatementDate";
            this.columnLastStatement.CellPadding = new System.Nullable<System.Drawing.Rectangle>(new System.Drawing.Rectangle(2, 0, 2, 0));
            this.columnLastStatement.DisplayIndex = 13;
            this.columnLastStatement.HeaderTextAlign = new System.Nullable<System.Windows.Forms.HorizontalAlignment>(System.Windows.Forms.HorizontalAlignment.Center);
            this.columnLastStatement.IsEditable = false;
            this.columnLastStatement.IsVisible = false;
            this.columnLastStatement.MinimumWidth = 25;
            this.columnLastStatement.Text = "Last Stmt";
            this.columnLastStatement.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnLastStatement.ToolTipText = "Last Statement Date";
            this.columnLastStatement.Width = 70;
            // 
            // columnChartNumber
            // 
            this.columnChartNumber.AspectName = "ChartNumber";
            this.columnChartNumber.CellPadding = new System.Nullable<System.Drawing.Rectangle>(new System.Drawing.Rectangle(2, 0, 2, 0));
            this.columnChartNumber.DisplayIndex = 14;
            this.columnChartNumber.HeaderTextAlign = new System.Nullable<System.Windows.Forms.HorizontalAlignment>(System.Windows.Forms.HorizontalAlignment.Center);
            this.columnChartNumber.IsEditable = false;
            this.columnChartNumber.IsVisible = false;
            this.columnChartNumber.MinimumWidth = 25;
            this.columnChartNumber.Text = "Chart #";
            this.columnChartNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnChartNumber.ToolTipText = "Chart Number";
            this.columnChartNumber.Width = 50;
            // 
            // columnBirthdate
            // 
            this.columnBirthdate.AspectName = "DateOfBirth";
            this.columnBirthdate.CellPadding = new System.Nullable<System.Drawing.Rectangle>(new System.Drawing.Rectangle(2, 0, 2, 0));
            this.columnBirthdate.DisplayIndex = 15;
            this.columnBirthdate.HeaderTextAlign = new System.Nullable<System.Windows.Forms.HorizontalAlignment>(System.Windows.Forms.HorizontalAlignment.Center);
            this.columnBirthdate.IsVisible = false;
            this.columnBirthdate.MinimumWidth = 25;
            this.columnBirthdate.Text = "Birthdate";
            this.columnBirthdate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnBirthdate.ToolTipText = "Date of Birth";
            this.columnBirthdate.Width = 70;
            // 
            // columnEmailAddress
            // 
            this.columnEmailAddress.AspectName = "Email";
            this.columnEmailAddress.CellPadding = new System.Nullable<System.Drawing.Rectangle>(new System.Drawing.Rectangle(2, 0, 2, 0));
            this.columnEmailAddress.DisplayIndex = 16;
            this.columnEmailAddress.HeaderTextAlign = new System.Nullable<System.Windows.Forms.HorizontalAlignment>(System.Windows.Forms.HorizontalAlignment.Center);
            this.columnEmailAddress.IsVisible = false;
            this.columnEmailAddress.MinimumWidth = 25;
            this.columnEmailAddress.Text = "Email Address";
            this.columnEmailAddress.ToolTipText = "Email Address";
            this.columnEmailAddress.Width = CONSENT_CHECKBOX_VIEW_WIDTH;
            // 
            // columnPhone
            // 
            this.columnPhone.AspectName = "Phone";
            this.columnPhone.CellPadding = new System.Nullable<System.Drawing.Rectangle>(new System.Drawing.Rectangle(2, 0, 2, 0));
            this.columnPhone.DisplayIndex = 17;
            this.columnPhone.HeaderTextAlign = new System.Nullable<System.Windows.Forms.HorizontalAlignment>(System.Windows.Forms.HorizontalAlignment.Center);
            this.columnPhone.IsEditable = false;
            this.columnPhone.IsVisible = false;
            this.columnPhone.MinimumWidth = 25;
            this.columnPhone.Text = "Home";
            this.columnPhone.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnPhone.ToolTipText = "Home Phone Number";
            this.columnPhone.Width = 90;
            // 
            // columnMobilePhone
            // 
            this.columnMobilePhone.AspectName = "MobilePhone";
            this.columnMobilePhone.CellPadding = new System.Nullable<System.Drawing.Rectangle>(new System.Drawing.Rectangle(2, 0, 2, 0));
            this.columnMobilePhone.DisplayIndex = 18;
            this.columnMobilePhone.HeaderTextAlign = new System.Nullable<System.Windows.Forms.HorizontalAlignment>(System.Windows.Forms.HorizontalAlignment.Center);
            this.columnMobilePhone.IsVisible = false;
            this.columnMobilePhone.MinimumWidth = 25;
            this.columnMobilePhone.Text = "Mobile";
            this.columnMobilePhone.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnMobilePhone.ToolTipText = "Mobile Phone Number";
            this.columnMobilePhone.Width = 90;
            // 
            // columnProvider
            // 
            this.columnProvider.AspectName = "ProviderId";
            this.columnProvider.CellPadding = new System.Nullable<System.Drawing.Rectangle>(new System.Drawing.Rectangle(2, 0, 2, 0));
            this.columnProvider.DisplayIndex = 19;
            this.columnProvider.HeaderTextAlign = new System.Nullable<System.Windows.Forms.HorizontalAlignment>(System.Windows.Forms.HorizontalAlignment.Center);
            this.columnProvider.IsEditable = false;
            this.columnProvider.IsVisible = false;
            this.columnProvider.MinimumWidth = 25;
            this.columnProvider.Text = "Provider";
            this.columnProvider.ToolTipText = "Provider";
            // 
            // columnAddress
            // 
            this.columnAddress.AspectName = "Address";
            this.columnAddress.CellPadding = new System.Nullable<System.Drawing.Rectangle>(new System.Drawing.Rectangle(2, 0, 2, 0));
            this.columnAddress.DisplayIndex = 20;
            this.columnAddress.HeaderTextAlign = new System.Nullable<System.Windows.Forms.HorizontalAlignment>(System.Windows.Forms.HorizontalAlignment.Center);
            this.columnAddress.IsEditable = false;
            this.columnAddress.IsVisible = false;
            this.columnAddress.MinimumWidth = 25;
            this.columnAddress.Text = "Address";
            this.columnAddress.ToolTipText = "Address";
            this.columnAddress.Width = 250;
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemMarkSelectedToBeMailed,
            this.menuItemMarkSelectedToBeEmailed,
            this.markSelectedToBeSentByTextToolStripMenuItem,
            this.menuItemUnMarkSelectedToBeMailed,
            this.menuItemUnMarkSelectedToBeEmailed,
            this.unmarkSelectedToBeSentByTextToolStripMenuItem});
            this.contextMenuStrip.Name = "contextMenuStrip";
            this.contextMenuStrip.Size = new System.Drawing.Size(257, 136);
            // 
            // menuItemMarkSelectedToBeMailed
            // 
            this.menuItemMarkSelectedToBeMailed.Name = "menuItemMarkSelectedToBeMailed";
            this.menuItemMarkSelectedToBeMailed.Size = new System.Drawing.Size(256, 22);
            this.menuItemMarkSelectedToBeMailed.Text = "Mark selected to be mailed";
            this.menuItemMarkSelectedToBeMailed.Click += new System.EventHandler(this.menuItemCheckedToBeMailed_Click);
            // 
            // menuItemMarkSelectedToBeEmailed
            // 
            this.menuItemMarkSelectedToBeEmailed.Name = "menuItemMarkSelectedToBeEmailed";
            this.menuItemMarkSelectedToBeEmailed.Size = new System.Drawing.Size(256, 22);
            this.menuItemMarkSelectedToBeEmailed.Text = "Mark selected to be emailed";
            this.menuItemMarkSelectedToBeEmailed.Click += new System.EventHandler(this.menuItemCheckedToBeEmailed_Click);
            // 
            // markSelectedToBeSentByTextToolStripMenuItem
            // 
            this.markSelectedToBeSentByTextToolStripMenuItem.Name = "markSelectedToBeSentByTextToolStripMenuItem";
            this.markSelectedToBeSentByTextToolStripMenuItem.Size = new System.Drawing.Size(256, 22);
            this.markSelectedToBeSentByTextToolStripMenuItem.Text = "Mark selected to be sent by text";
            this.markSelectedToBeSentByTextToolStripMenuItem.Click += new System.EventHandler(this.menuItemCheckedToBeSentByText_Click);
            // 
            // menuItemUnMarkSelectedToBeMailed
            // 
            this.menuItemUnMarkSelectedToBeMailed.Name = "menuItemUnMarkSelectedToBeMailed";
            this.menuItemUnMarkSelectedToBeMailed.Size = new System.Drawing.Size(256, 22);
            this.menuItemUnMarkSelectedToBeMailed.Text = "Unmark selected to be mailed";
            this.menuItemUnMarkSelectedToBeMailed.Click += new System.EventHandler(this.menuItemUnCheckedToBeMailed_Click);
            // 
            // menuItemUnMarkSelectedToBeEmailed
            // 
            this.menuItemUnMarkSelectedToBeEmailed.Name = "menuItemUnMarkSelectedToBeEmailed";
            this.menuItemUnMarkSelectedToBeEmailed.Size = new System.Drawing.Size(256, 22);
            this.menuItemUnMarkSelectedToBeEmailed.Text = "Unmark selected to be emailed";
            this.menuItemUnMarkSelectedToBeEmailed.Click += new System.EventHandler(this.menuItemUnCheckedToBeEmailed_Click);
            // 
            // unmarkSelectedToBeSentByTextToolStripMenuItem
            // 
            this.unmarkSelectedToBeSentByTextToolStripMenuItem.Name = "unmarkSelectedToBeSentByTextToolStripMenuItem";
            this.unmarkSelectedToBeSentByTextToolStripMenuItem.Size = new System.Drawing.Size(256, 22);
            this.unmarkSelectedToBeSentByTextToolStripMenuItem.Text = "Unmark selected to be sent by text";
            this.unmarkSelectedToBeSentByTextToolStripMenuItem.Click += new System.EventHandler(this.menuItemUnCheckedToBeSentByText_Click);
            // 
            // imageListColumnHeaders
            // 
            this.imageListColumnHeaders.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListColumnHeaders.ImageStream")));
            this.imageListColumnHeaders.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListColumnHeaders.Images.SetKeyName(0, "checkbox-unchecked");
            this.imageListColumnHeaders.Images.SetKeyName(1, "checkbox-indeterminate");
            this.imageListColumnHeaders.Images.SetKeyName(2, "checkbox-checked");
            this.imageListColumnHeaders.Images.SetKeyName(3, "pencil");
            // 
            // panelSearch
            // 
            this.panelSearch.Controls.Add(this.addTextConsentButton);
            this.panelSearch.Controls.Add(this.flowLayoutPanelBtnBar);
            this.panelSearch.Controls.Add(this.searchBar);
            this.panelSearch.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelSearch.Location = new System.Drawing.Point(0, 0);
            this.panelSearch.Margin = new System.Windows.Forms.Padding(0);
            this.panelSearch.Name = "panelSearch";
            this.panelSearch.Size = new System.Drawing.Size(461, CONSENT_CHECKBOX_VIEW_HEIGHT);
            this.panelSearch.TabIndex = 1;
            // 
            // flowLayoutPanelBtnBar
            // 
            this.flowLayoutPanelBtnBar.Controls.Add(this.buttonCollapseNotes);
            this.flowLayoutPanelBtnBar.Controls.Add(this.buttonCollapsePreviewPanel);
            this.flowLayoutPanelBtnBar.Controls.Add(this.buttonLedger);
            this.flowLayoutPanelBtnBar.Location = new System.Drawing.Point(3, 0);
            this.flowLayoutPanelBtnBar.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanelBtnBar.Name = "flowLayoutPanelBtnBar";
            this.flowLayoutPanelBtnBar.Size = new System.Drawing.Size(87, CONSENT_CHECKBOX_VIEW_HEIGHT);
            this.flowLayoutPanelBtnBar.TabIndex = 3;
            this.flowLayoutPanelBtnBar.WrapContents = false;
            // 
            // buttonCollapseNotes
            // 
            this.buttonCollapseNotes.FlatAppearance.BorderSize = 0;
            this.buttonCollapseNotes.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonCollapseNotes.Image = global::Pelnero.BillingStatements.UI.Properties.Resources.qbGuarantorNotesOn;
            this.buttonCollapseNotes.Location = new System.Drawing.Point(0, 0);
            this.buttonCollapseNotes.Margin = new System.Windows.Forms.Padding(0);
            this.buttonCollapseNotes.Name = "buttonCollapseNotes";
            this.buttonCollapseNotes.Size = new System.Drawing.Size(28, 28);
            this.buttonCollapseNotes.TabIndex = 0;
            this.buttonCollapseNotes.UseVisualStyleBackColor = true;
            this.buttonCollapseNotes.Click += new System.EventHandler(this.buttonCollapseNotes_Click);
            // 
            // buttonCollapsePreviewPanel
            // 
            this.buttonCollapsePreviewPanel.FlatAppearance.BorderSize = 0;
            this.buttonCollapsePreviewPanel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonCollapsePreviewPanel.Image = global::Pelnero.BillingStatements.UI.Properties.Resources.qbEStatementsPreviewOn;
            this.buttonCollapsePreviewPanel.Location = new System.Drawing.Point(28, 0);
            this.buttonCollapsePreviewPanel.Margin = new System.Windows.Forms.Padding(0);
            this.buttonCollapsePreviewPanel.Name = "buttonCollapsePreviewPanel";
            this.buttonCollapsePreviewPanel.Size = new System.Drawing.Size(28, 28);
            this.buttonCollapsePreviewPanel.TabIndex = 1;
            this.buttonCollapsePreviewPanel.UseVisualStyleBackColor = true;
            this.buttonCollapsePreviewPanel.Click += new System.EventHandler(this.buttonCollapsePreviewPanel_Click);
            // 
            // buttonLedger
            // 
            this.buttonLedger.FlatAppearance.BorderSize = 0;
            this.buttonLedger.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonLedger.Image = global::Pelnero.BillingStatements.UI.Properties.Resources.ledger;
            this.buttonLedger.Location = new System.Drawing.Point(56, 0);
            this.buttonLedger.Margin = new System.Windows.Forms.Padding(0);
            this.buttonLedger.Name = "buttonLedger";
            this.buttonLedger.Size = new System.Drawing.Size(28, 28);
            this.buttonLedger.TabIndex = 2;
            this.buttonLedger.UseVisualStyleBackColor = true;
            this.buttonLedger.Click += new System.EventHandler(this.buttonLedger_Click);
            // 
            // searchBar
            // 
            this.searchBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.searchBar.BoundControl = this.welvavelControlStatements;
            this.searchBar.ClearSelectionOnSearch = true;
            this.searchBar.CueText = "Search";
            this.searchBar.Location = new System.Drawing.Point(280, 3);
            this.searchBar.Margin = new System.Windows.Forms.Padding(4);
            this.searchBar.Name = "searchBar";
            this.searchBar.Size = new System.Drawing.Size(177, 20);
            this.searchBar.TabIndex = 1;
            // 
            // groupBoxNotes
            // 
            this.groupBoxNotes.Controls.Add(this.textBoxBillingStatementNote);
            this.groupBoxNotes.Controls.Add(this.textBoxAccountNote);
            this.groupBoxNotes.Controls.Add(this.labelPrintUntil);
            this.groupBoxNotes.Controls.Add(this.textBoxPrintUntil);
            this.groupBoxNotes.Controls.Add(this.labelAccountNote);
            this.groupBoxNotes.Controls.Add(this.labelBillingStatementNote);
            this.groupBoxNotes.Controls.Add(this.buttonEditNotes);
            this.groupBoxNotes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxNotes.Location = new System.Drawing.Point(3, 322);
            this.groupBoxNotes.Margin = new System.Windows.Forms.Padding(3, 8, 3, 3);
            this.groupBoxNotes.MinimumSize = new System.Drawing.Size(350, 0);
            this.groupBoxNotes.Name = "groupBoxNotes";
            this.groupBoxNotes.Padding = new System.Windows.Forms.Padding(3, 8, 3, 3);
            this.groupBoxNotes.Size = new System.Drawing.Size(455, 229);
            this.groupBoxNotes.TabIndex = 3;
            this.groupBoxNotes.TabStop = false;
            this.groupBoxNotes.Text = "Guarantor Notes for:";
            // 
            // textBoxBillingStatementNote
            // 
            this.textBoxBillingStatementNote.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxBillingStatementNote.Location = new System.Drawing.Point(3, 129);
            this.textBoxBillingStatementNote.Name = "textBoxBillingStatementNote";
            this.textBoxBillingStatementNote.ReadOnly = true;
            this.textBoxBillingStatementNote.Size = new System.Drawing.Size(443, 65);
            this.textBoxBillingStatementNote.TabIndex = 9;
            this.textBoxBillingStatementNote.TabStop = false;
            this.textBoxBillingStatementNote.Text = "";
            // 
            // textBoxAccountNote
            // 
            this.textBoxAccountNote.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxAccountNote.Location = new System.Drawing.Point(3, 38);
            this.textBoxAccountNote.Name = "textBoxAccountNote";
            this.textBoxAccountNote.ReadOnly = true;
            this.textBoxAccountNote.Size = new System.Drawing.Size(443, 65);
            this.textBoxAccountNote.TabIndex = 8;
            this.textBoxAccountNote.TabStop = false;
            this.textBoxAccountNote.Text = "";
            // 
            // labelPrintUntil
            // 
            this.labelPrintUntil.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.labelPrintUntil.AutoSize = true;
            this.labelPrintUntil.Location = new System.Drawing.Point(200, 203);
            this.labelPrintUntil.Name = "labelPrintUntil";
            this.labelPrintUntil.Size = new System.Drawing.Size(119, 13);
            this.labelPrintUntil.TabIndex = 7;
            this.labelPrintUntil.Text = "Print on Statement until:";
            this.labelPrintUntil.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxPrintUntil
            // 
            this.textBoxPrintUntil.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxPrintUntil.Location = new System.Drawing.Point(326, 200);
            this.textBoxPrintUntil.Name = "textBoxPrintUntil";
            this.textBoxPrintUntil.ReadOnly = true;
            this.textBoxPrintUntil.Size = new System.Drawing.Size(121, 20);
            this.textBoxPrintUntil.TabIndex = 6;
            this.textBoxPrintUntil.TabStop = false;
            // 
            // labelAccountNote
            // 
            this.labelAccountNote.AutoSize = true;
            this.labelAccountNote.Location = new System.Drawing.Point(1, 22);
            this.labelAccountNote.Name = "labelAccountNote";
            this.labelAccountNote.Size = new System.Drawing.Size(73, 13);
            this.labelAccountNote.TabIndex = 5;
            this.labelAccountNote.Text = "Account Note";
            this.labelAccountNote.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelBillingStatementNote
            // 
            this.labelBillingStatementNote.AutoSize = true;
            this.labelBillingStatementNote.Location = new System.Drawing.Point(1, 112);
            this.labelBillingStatementNote.Name = "labelBillingStatementNote";
            this.labelBillingStatementNote.Size = new System.Drawing.Size(111, 13);
            this.labelBillingStatementNote.TabIndex = 4;
            this.labelBillingStatementNote.Text = "Billing Statement Note";
            this.labelBillingStatementNote.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // buttonEditNotes
            // 
            this.buttonEditNotes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonEditNotes.Location = new System.Drawing.Point(3, 200);
            this.buttonEditNotes.Name = "buttonEditNotes";
            this.buttonEditNotes.Size = new System.Drawing.Size(75, 23);
            this.buttonEditNotes.TabIndex = 0;
            this.buttonEditNotes.Text = "Edit...";
            this.buttonEditNotes.UseVisualStyleBackColor = true;
            this.buttonEditNotes.Click += new System.EventHandler(this.buttonEditNotes_Click);
            // 
            // tableLayoutPanelWebView
            // 
            this.tableLayoutPanelWebView.ColumnCount = 1;
            this.tableLayoutPanelWebView.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelWebView.Controls.Add(this.panelHideWebView, 0, 0);
            this.tableLayoutPanelWebView.Controls.Add(this.panelWebControl, 0, 1);
            this.tableLayoutPanelWebView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelWebView.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelWebView.Name = "tableLayoutPanelWebView";
            this.tableLayoutPanelWebView.RowCount = 2;
            this.tableLayoutPanelWebView.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanelWebView.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelWebView.Size = new System.Drawing.Size(477, 554);
            this.tableLayoutPanelWebView.TabIndex = 0;
            // 
            // panelHideWebView
            // 
            this.panelHideWebView.Controls.Add(this.flowLayoutPanel1);
            this.panelHideWebView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelHideWebView.Location = new System.Drawing.Point(0, 0);
            this.panelHideWebView.Margin = new System.Windows.Forms.Padding(0);
            this.panelHideWebView.Name = "panelHideWebView";
            this.panelHideWebView.Size = new System.Drawing.Size(477, 30);
            this.panelHideWebView.TabIndex = 1;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.BackColor = System.Drawing.SystemColors.ControlLight;
            this.flowLayoutPanel1.Controls.Add(this.buttonMailPreview);
            this.flowLayoutPanel1.Controls.Add(this.buttonEmailPreview);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(57, CONSENT_CHECKBOX_VIEW_HEIGHT);
            this.flowLayoutPanel1.TabIndex = 7;
            this.flowLayoutPanel1.WrapContents = false;
            // 
            // buttonMailPreview
            // 
            this.buttonMailPreview.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.buttonMailPreview.FlatAppearance.BorderSize = 0;
            this.buttonMailPreview.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonMailPreview.Image = global::Pelnero.BillingStatements.UI.Properties.Resources.mailPreviewOff;
            this.buttonMailPreview.Location = new System.Drawing.Point(0, 0);
            this.buttonMailPreview.Margin = new System.Windows.Forms.Padding(0);
            this.buttonMailPreview.Name = "buttonMailPreview";
            this.buttonMailPreview.Size = new System.Drawing.Size(28, 28);
            this.buttonMailPreview.TabIndex = 5;
            this.buttonMailPreview.UseVisualStyleBackColor = true;
            this.buttonMailPreview.Click += new System.EventHandler(this.buttonMailPreview_Click);
            // 
            // buttonEmailPreview
            // 
            this.buttonEmailPreview.FlatAppearance.BorderSize = 0;
            this.buttonEmailPreview.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonEmailPreview.Image = global::Pelnero.BillingStatements.UI.Properties.Resources.emailPreviewOff;
            this.buttonEmailPreview.Location = new System.Drawing.Point(28, 0);
            this.buttonEmailPreview.Margin = new System.Windows.Forms.Padding(0);
            this.buttonEmailPreview.Name = "buttonEmailPreview";
            this.buttonEmailPreview.Size = new System.Drawing.Size(28, 28);
            this.buttonEmailPreview.TabIndex = 6;
            this.buttonEmailPreview.UseVisualStyleBackColor = true;
            this.buttonEmailPreview.Click += new System.EventHandler(this.buttonEmailPreview_Click);
            // 
            // panelWebControl
            // 
            this.panelWebControl.Controls.Add(this.webBrowser);
            this.panelWebControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelWebControl.Location = new System.Drawing.Point(3, 33);
            this.panelWebControl.MinimumSize = new System.Drawing.Size(100, 0);
            this.panelWebControl.Name = "panelWebControl";
            this.panelWebControl.Size = new System.Drawing.Size(471, 518);
            this.panelWebControl.TabIndex = 2;
            // 
            // webBrowser
            // 
            this.webBrowser.AllowWebBrowserDrop = false;
            this.webBrowser.AutoZoom = true;
            this.webBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser.IsWebBrowserContextMenuEnabled = false;
            this.webBrowser.Location = new System.Drawing.Point(0, 0);
            this.webBrowser.MinimumSize = new System.Drawing.Size(25, 25);
            this.webBrowser.Name = "webBrowser";
            this.webBrowser.PageWidth = 816;
            this.webBrowser.Size = new System.Drawing.Size(471, 518);
            this.webBrowser.TabIndex = 0;
            this.webBrowser.Url = new System.Uri("", System.UriKind.Relative);
            this.webBrowser.WebBrowserShortcutsEnabled = false;
            // 
            // panelBottom
            // 
            this.panelBottom.Controls.Add(this.labelQuickBillId);
            this.panelBottom.Controls.Add(this.comboBoxQuickBillUser);
            this.panelBottom.Controls.Add(this.buttonSend);
            this.panelBottom.Controls.Add(this.buttonManageQbAccounts);
            this.panelBottom.Controls.Add(this.buttonCancel);
            this.panelBottom.Controls.Add(this.labelWarning);
            this.panelBottom.Controls.Add(this.labelError);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelBottom.Location = new System.Drawing.Point(3, 606);
            this.panelBottom.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(975, 28);
            this.panelBottom.TabIndex = 1;
            // 
            // labelQuickBillId
            // 
            this.labelQuickBillId.AutoSize = true;
            this.labelQuickBillId.Location = new System.Drawing.Point(0, 7);
            this.labelQuickBillId.Name = "labelQuickBillId";
            this.labelQuickBillId.Size = new System.Drawing.Size(65, 13);
            this.labelQuickBillId.TabIndex = 3;
            this.labelQuickBillId.Text = "QuickBill ID:";
            // 
            // comboBoxQuickBillUser
            // 
            this.comboBoxQuickBillUser.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxQuickBillUser.FormattingEnabled = true;
            this.comboBoxQuickBillUser.Location = new System.Drawing.Point(71, 3);
            this.comboBoxQuickBillUser.Name = "comboBoxQuickBillUser";
            this.comboBoxQuickBillUser.Size = new System.Drawing.Size(154, 21);
            this.comboBoxQuickBillUser.TabIndex = 2;
            this.comboBoxQuickBillUser.SelectedIndexChanged += new System.EventHandler(this.comboBoxQuickBillUser_SelectedIndexChanged);
            // 
            // buttonSend
            // 
            this.buttonSend.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSend.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonSend.Location = new System.Drawing.Point(816, 2);
            this.buttonSend.Name = "buttonSend";
            this.buttonSend.Size = new System.Drawing.Size(75, 23);
            this.buttonSend.TabIndex = 0;
            this.buttonSend.TabStop = false;
            this.buttonSend.Text = "&Send";
            this.buttonSend.UseVisualStyleBackColor = true;
            this.buttonSend.Click += new System.EventHandler(this.buttonSend_Click);
            // 
            // buttonManageQbAccounts
            // 
            this.buttonManageQbAccounts.FlatAppearance.BorderSize = 0;
            this.buttonManageQbAccounts.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonManageQbAccounts.Image = global::Pelnero.BillingStatements.UI.Properties.Resources.RallatoSettings_22;
            this.buttonManageQbAccounts.Location = new System.Drawing.Point(227, -1);
            this.buttonManageQbAccounts.Margin = new System.Windows.Forms.Padding(0);
            this.buttonManageQbAccounts.Name = "buttonManageQbAccounts";
            this.buttonManageQbAccounts.Size = new System.Drawing.Size(28, 28);
            this.buttonManageQbAccounts.TabIndex = 4;
            this.buttonManageQbAccounts.UseVisualStyleBackColor = true;
            this.buttonManageQbAccounts.Click += new System.EventHandler(this.buttonManageQbAccounts_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(897, 2);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // labelWarning
            // 
            this.labelWarning.AutoSize = true;
            this.labelWarning.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelWarning.ForeColor = System.Drawing.Color.DarkOrange;
            this.labelWarning.Image = global::Pelnero.BillingStatements.UI.Properties.Resources.warning_14;
            this.labelWarning.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.labelWarning.Location = new System.Drawing.Point(262, 6);
            this.labelWarning.Name = "labelWarning";
            this.labelWarning.Padding = new System.Windows.Forms.Padding(1);
            this.labelWarning.Size = new System.Drawing.Size(288, 15);
            this.labelWarning.TabIndex = 29;
            this.labelWarning.Text = "     QuickBill account missing. Add account in settings.";
            // 
            // labelError
            // 
            this.labelError.AutoSize = true;
            this.labelError.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelError.ForeColor = System.Drawing.Color.Red;
            this.labelError.Image = global::Pelnero.BillingStatements.UI.Properties.Resources.error_141;
            this.labelError.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.labelError.Location = new System.Drawing.Point(262, 7);
            this.labelError.Name = "labelError";
            this.labelError.Padding = new System.Windows.Forms.Padding(1);
            this.labelError.Size = new System.Drawing.Size(279, 15);
            this.labelError.TabIndex = CONSENT_CHECKBOX_VIEW_HEIGHT;
            this.labelError.Text = "     Credentials have been modified. Review settings.";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.buttonHelp);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(978, 24);
            this.panel1.TabIndex = 2;
            // 
            // buttonHelp
            // 
            this.buttonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonHelp.FlatAppearance.BorderSize = 0;
            this.buttonHelp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonHelp.Image = global::Pelnero.BillingStatements.UI.Properties.Resources.help;
            this.buttonHelp.Location = new System.Drawing.Point(953, 0);
            this.buttonHelp.Margin = new System.Windows.Forms.Padding(0);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Size = new System.Drawing.Size(23, 23);
            this.buttonHelp.TabIndex = 0;
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // addTextConsentButton
            // 
            this.addTextConsentButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.addTextConsentButton.Location = new System.Drawing.Point(93, 2);
            this.addTextConsentButton.Name = "addTextConsentButton";
            this.addTextConsentButton.Size = new System.Drawing.Size(183, 22);
            this.addTextConsentButton.TabIndex = 4;
            this.addTextConsentButton.Text = "Add Text Consent for Guarantors";
            this.addTextConsentButton.UseVisualStyleBackColor = true;
            this.addTextConsentButton.Click += new System.EventHandler(this.addTextConsentButton_Click);
            // 
            // VerifyStatementsView
            // 
            this.AcceptButton = this.buttonSend;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(1008, 644);
            this.Controls.Add(this.tableLayoutPanel1);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(560, 489);
            this.Name = "VerifyStatementsView";
            this.Padding = new System.Windows.Forms.Padding(15, 2, 15, 5);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "VerifyStatementsView";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.VerifyStatementsView_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.VerifyStatementsView_FormClosed);
            this.Load += new System.EventHandler(this.VerifyStatementsView_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.groupBoxStatements.ResumeLayout(false);
            this.panelList.ResumeLayout(false);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            this.tableLayoutPanelLeft.ResumeLayout(false);
            this.tableLayoutPanelGridView.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.welvavelControlStatements)).EndInit();
            this.contextMenuStrip.ResumeLayout(false);
            this.panelSearch.ResumeLayout(false);
            this.flowLayoutPanelBtnBar.ResumeLayout(false);
            this.groupBoxNotes.ResumeLayout(false);
            this.groupBoxNotes.PerformLayout();
            this.tableLayoutPanelWebView.ResumeLayout(false);
            this.panelHideWebView.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.panelWebControl.ResumeLayout(false);
            this.panelBottom.ResumeLayout(false);
            this.panelBottom.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.GroupBox groupBoxStatements;
        private System.Windows.Forms.Panel panelBottom;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Panel panelList;
        private Rallato.Controls.Welvavel.WelvavelControl welvavelControlStatements;
        private Rallato.Controls.Welvavel.OLVColumn columnEmail;
        private Rallato.Controls.Welvavel.OLVColumn columnName;
        private Rallato.Controls.Welvavel.OLVColumn columnBalance;
        private Rallato.Controls.Welvavel.OLVColumn column0to30;
        private Rallato.Controls.Welvavel.OLVColumn column31to60;
        private Rallato.Controls.Welvavel.OLVColumn column61to90;
        private Rallato.Controls.Welvavel.OLVColumn columnOver90;
        private Rallato.Controls.Welvavel.OLVColumn columnAmountDue;
        private Rallato.Controls.Welvavel.OLVColumn columnInsuranceEstimate;
        private System.Windows.Forms.Button buttonSend;
        private System.Windows.Forms.Label labelQuickBillId;
        private System.Windows.Forms.ComboBox comboBoxQuickBillUser;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelGridView;
        private System.Windows.Forms.Panel panelSearch;
        private Rallato.Controls.Welvavel.SearchBar searchBar;
        private System.Windows.Forms.SplitContainer splitContainer;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelWebView;
        private Rallato.Controls.RallatoWebBrowser webBrowser;
        private System.Windows.Forms.Panel panelHideWebView;
        private System.Windows.Forms.Panel panelWebControl;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem menuItemMarkSelectedToBeEmailed;
        private System.Windows.Forms.ToolStripMenuItem menuItemUnMarkSelectedToBeEmailed;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelBtnBar;
        private Rallato.Controls.Welvavel.OLVColumn columnLastVisit;
        private Rallato.Controls.Welvavel.OLVColumn columnLastPaymentDate;
        private Rallato.Controls.Welvavel.OLVColumn columnLastPaymentAmount;
        private Rallato.Controls.Welvavel.OLVColumn columnLastStatement;
        private Rallato.Controls.Welvavel.OLVColumn columnChartNumber;
        private Rallato.Controls.Welvavel.OLVColumn columnBirthdate;
        private Rallato.Controls.Welvavel.OLVColumn columnEmailAddress;
        private Rallato.Controls.Welvavel.OLVColumn columnPhone;
        private Rallato.Controls.Welvavel.OLVColumn columnProvider;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelLeft;
        private System.Windows.Forms.Button buttonCollapsePreviewPanel;
        private System.Windows.Forms.GroupBox groupBoxNotes;
        private System.Windows.Forms.Label labelAccountNote;
        private System.Windows.Forms.Label labelBillingStatementNote;
        private System.Windows.Forms.Button buttonEditNotes;
        private System.Windows.Forms.Label labelPrintUntil;
        private System.Windows.Forms.TextBox textBoxPrintUntil;
        private System.Windows.Forms.Button buttonCollapseNotes;
        private System.Windows.Forms.RichTextBox textBoxBillingStatementNote;
        private System.Windows.Forms.RichTextBox textBoxAccountNote;
        private System.Windows.Forms.Button buttonLedger;
        private System.Windows.Forms.ToolTip toolTipMain;
        private System.Windows.Forms.Button buttonManageQbAccounts;
        private System.Windows.Forms.Label labelWarning;
        private Rallato.Controls.Welvavel.OLVColumn columnMail;
        private System.Windows.Forms.ToolStripMenuItem menuItemMarkSelectedToBeMailed;
        private System.Windows.Forms.ToolStripMenuItem menuItemUnMarkSelectedToBeMailed;
        private System.Windows.Forms.ImageList imageListColumnHeaders;
        private Rallato.Controls.Welvavel.OLVColumn columnMobilePhone;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Button buttonMailPreview;
        private System.Windows.Forms.Button buttonEmailPreview;
        private Rallato.Controls.Welvavel.OLVColumn columnAddress;
        private System.Windows.Forms.Label labelError;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button buttonHelp;
        private Rallato.Controls.Welvavel.OLVColumn columnText;
        private System.Windows.Forms.ToolStripMenuItem markSelectedToBeSentByTextToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem unmarkSelectedToBeSentByTextToolStripMenuItem;
        private System.Windows.Forms.Button addTextConsentButton;
    }
}
