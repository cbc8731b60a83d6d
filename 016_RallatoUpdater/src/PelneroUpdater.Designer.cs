using System.Windows.Forms;

namespace Rallato.Updater
{
  partial class PelneroUpdater
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Label "Primary Label"
    /// </summary>
    private Label label1;

    /// <summary>
    /// "List of Updates" ListView
    /// </summary>
    private ListView UpdatesView;

    /// <summary>
    /// Label "Updates:"
    /// </summary>
    private Label label2;

    /// <summary>
    /// Label "About the highlighted Update:"
    /// </summary>
    private Label AboutLabel;

    /// <summary>
    /// Label "x of y updates selected"
    /// </summary>
    private Label NumUpdatesSelectedLabel;

    /// <summary>
    /// CheckBox "Select All"
    /// </summary>
    private CheckBox SelectAllCheckBox;

    /// <summary>
    /// Button "Suspend Highlighted"
    /// </summary>
    private Button SuspendSelectedButton;

    /// <summary>
    /// CheckBox "Include all Suspended Updates"
    /// </summary>
    private CheckBox IncludeSuspendCheckBox;

    /// <summary>
    /// LinkLabel "Learn More..."
    /// </summary>
    private LinkLabel LearnMoreLinkLabel;

    /// <summary>
    /// Button "Install"
    /// </summary>
    private Button InstallButton;

    /// <summary>
    /// Button "Close"
    /// </summary>
    private Button cancelButton;

    /// <summary>
    /// Button "Download"
    /// </summary>
    private Button DownloadButton;

    /// <summary>
    /// Button "View Log"
    /// </summary>
    private Button ViewLogButton;

    /// <summary>
    /// Column "Severity" in UpdateView ListView
    /// </summary>
    private ColumnHeader columnHeader1;

    /// <summary>
    /// Column "Update Name" in UpdateView ListView
    /// </summary>
    private ColumnHeader columnHeader2;

    /// <summary>
    /// Column "Status" in UpdateView ListView
    /// </summary>
    private ColumnHeader columnHeader3;

    /// <summary>
    /// Column "Size" in UpdateView ListView
    /// </summary>
    private ColumnHeader columnHeader4;

    /// <summary>
    /// Icon list for UpdateView ListView
    /// </summary>
    private ImageList imageList1;

    /// <summary>
    /// ToolTip
    /// </summary>
    private ToolTip toolTip1;

    /// <summary>
    /// Window that shows update About text on update selection
    /// </summary>
    private RichTextBox AboutUpdateRichTextBox;

    /// <summary>
    /// Column "Server First" in UpdateView ListView
    /// </summary>
    private ColumnHeader columnHeader5;

    /// <summary>
    /// Button "Apply"
    /// </summary>
    private Button buttonApply;

    /// <summary>
    /// ComboBox "Suspend Interval"
    /// </summary>
    private ComboBox comboBoxSuspendInterval;

    /// <summary>
    /// Label "Suspend Auto Check for Updates for:"
    /// </summary>
    private Label labelSuspend;

    /// <summary>
    /// GroupBox "Postpone Controls"
    /// </summary>
    private GroupBox groupBoxPostponeControls;

    /// <summary>
    /// GroupBox "Resume Controls"
    /// </summary>
    private GroupBox groupBoxResumeControls;

    /// <summary>
    /// Button "Resume"
    /// </summary>
    private Button buttonResume;

    /// <summary>
    /// Label "Automatic check for updates suspended until:  {0}"
    /// </summary>
    private Label labelResumeText;

    /// <summary>
    /// LinkLabel "An active Service Plan cannot be verified..."
    /// </summary>
    private LinkLabel NotificationLinkLabel;

    /// <summary>
    /// Check Box "Include Installed Updates"
    /// </summary>
    private CheckBox IncludeInstalledCheckBox;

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
      System.Windows.Forms.ListViewGroup listViewGroup1 = new System.Windows.Forms.ListViewGroup("Available Updates", System.Windows.Forms.HorizontalAlignment.Left);
      System.Windows.Forms.ListViewGroup listViewGroup2 = new System.Windows.Forms.ListViewGroup("Requires Active Service Plan", System.Windows.Forms.HorizontalAlignment.Left);
      System.Windows.Forms.ListViewGroup listViewGroup3 = new System.Windows.Forms.ListViewGroup("Already Installed", System.Windows.Forms.HorizontalAlignment.Left);
      System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem(new string[] {
            "",
            "Pelnero G6",
            "Downloaded",
            "Yes",
            "1.3 GB"}, 0, System.Drawing.Color.DarkRed, System.Drawing.Color.Empty, null);
      System.Windows.Forms.ListViewItem listViewItem2 = new System.Windows.Forms.ListViewItem(new string[] {
            "",
            "Voice Pro 5.2 Update",
            "Service Plan Required",
            "Yes",
            "67.8 MB"}, 1, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.Window, null);
      System.Windows.Forms.ListViewItem listViewItem3 = new System.Windows.Forms.ListViewItem(new string[] {
            "",
            "CDT 2016 Update",
            "Service Plan Required",
            "No",
            "32.3 MB"}, 2, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.Window, null);
      System.Windows.Forms.ListViewItem listViewItem4 = new System.Windows.Forms.ListViewItem(new string[] {
            "",
            "Last Update, the end of the road",
            "Service Plan Required",
            "Maybe",
            "444.55 MB"}, 2, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.Window, null);
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PelneroUpdater));
      this.label1 = new System.Windows.Forms.Label();
      this.UpdatesView = new System.Windows.Forms.ListView();
      this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
      this.imageList1 = new System.Windows.Forms.ImageList(this.components);
      this.label2 = new System.Windows.Forms.Label();
      this.NumUpdatesSelectedLabel = new System.Windows.Forms.Label();
      this.SelectAllCheckBox = new System.Windows.Forms.CheckBox();
      this.SuspendSelectedButton = new System.Windows.Forms.Button();
      this.IncludeSuspendCheckBox = new System.Windows.Forms.CheckBox();
      this.AboutLabel = new System.Windows.Forms.Label();
      this.LearnMoreLinkLabel = new System.Windows.Forms.LinkLabel();
      this.InstallButton = new System.Windows.Forms.Button();
      this.cancelButton = new System.Windows.Forms.Button();
      this.DownloadButton = new System.Windows.Forms.Button();
      this.ViewLogButton = new System.Windows.Forms.Button();
      this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
      this.AboutUpdateRichTextBox = new System.Windows.Forms.RichTextBox();
      this.IncludeInstalledCheckBox = new System.Windows.Forms.CheckBox();
      this.buttonApply = new System.Windows.Forms.Button();
      this.comboBoxSuspendInterval = new System.Windows.Forms.ComboBox();
      this.labelSuspend = new System.Windows.Forms.Label();
      this.groupBoxPostponeControls = new System.Windows.Forms.GroupBox();
      this.groupBoxResumeControls = new System.Windows.Forms.GroupBox();
      this.buttonResume = new System.Windows.Forms.Button();
      this.labelResumeText = new System.Windows.Forms.Label();
      this.NotificationLinkLabel = new System.Windows.Forms.LinkLabel();
      this.groupBoxPostponeControls.SuspendLayout();
      this.groupBoxResumeControls.SuspendLayout();
      this.SuspendLayout();
      // 
      // label1
      // 
      this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label1.Location = new System.Drawing.Point(12, 9);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(528, 32);
      this.label1.TabIndex = 12;
      this.label1.Text = "The Pelnero Update Manager has found 55 updates";
      this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // UpdatesView
      // 
      this.UpdatesView.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.UpdatesView.CheckBoxes = true;
      this.UpdatesView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader5,
            this.columnHeader4});
      this.UpdatesView.FullRowSelect = true;
      this.UpdatesView.GridLines = true;
      listViewGroup1.Header = "Available Updates";
      listViewGroup1.Name = Rallato.Updater.PelneroUpdater.LISTVIEW_AVAILABLE_GROUP_NAME;
      listViewGroup2.Header = "Requires Active Service Plan";
      listViewGroup2.Name = Rallato.Updater.PelneroUpdater.LISTVIEW_CSP_REQUIRED_GROUP_NAME;
      listViewGroup3.Header = "Already Installed";
      listViewGroup3.Name = Rallato.Updater.PelneroUpdater.LISTVIEW_ALREADY_INST_GROUP_NAME;
      this.UpdatesView.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] {
            listViewGroup1,
            listViewGroup2,
            listViewGroup3});
      listViewItem1.Group = listViewGroup1;
      listViewItem1.StateImageIndex = 0;
      listViewItem1.ToolTipText = "hola";
      listViewItem2.Group = listViewGroup2;
      listViewItem2.StateImageIndex = 0;
      listViewItem2.ToolTipText = "me too";
      listViewItem3.Group = listViewGroup2;
      listViewItem3.StateImageIndex = 0;
      listViewItem3.ToolTipText = "me three";
      listViewItem4.Group = listViewGroup2;
      listViewItem4.StateImageIndex = 0;
      listViewItem4.ToolTipText = "This little piggy had none.";
      this.UpdatesView.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem1,
            listViewItem2,
            listViewItem3,
            listViewItem4});
      this.UpdatesView.LabelWrap = false;
      this.UpdatesView.Location = new System.Drawing.Point(12, 86);
      this.UpdatesView.MultiSelect = false;
      this.UpdatesView.Name = "UpdatesView";
      this.UpdatesView.ShowItemToolTips = true;
      this.UpdatesView.Size = new System.Drawing.Size(528, 177);
      this.UpdatesView.SmallImageList = this.imageList1;
      this.UpdatesView.TabIndex = 5;
      this.toolTip1.SetToolTip(this.UpdatesView, "Click a line for more information and/or click the checkboxes to select items for" +
        " download/install.");
      this.UpdatesView.UseCompatibleStateImageBehavior = false;
      this.UpdatesView.View = System.Windows.Forms.View.Details;
      this.UpdatesView.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.UpdatesView_ItemCheck);
      this.UpdatesView.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.UpdatesView_ItemChecked);
      this.UpdatesView.SelectedIndexChanged += new System.EventHandler(this.UpdatesView_SelectedIndexChanged);
      // 
      // columnHeader1
      // 
      this.columnHeader1.Text = "Severity";
      this.columnHeader1.Width = 50;
      // 
      // columnHeader2
      // 
      this.columnHeader2.Text = "Update Name";
      this.columnHeader2.Width = 180;
      // 
      // columnHeader3
      // 
      this.columnHeader3.Text = "Status";
      this.columnHeader3.Width = 140;
      // 
      // columnHeader5
      // 
      this.columnHeader5.Text = "Server First";
      this.columnHeader5.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      this.columnHeader5.Width = 67;
      // 
      // columnHeader4
      // 
      this.columnHeader4.Text = "Size";
      this.columnHeader4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      this.columnHeader4.Width = 70;
      // 
      // imageList1
      // 
      this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
      this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
      this.imageList1.Images.SetKeyName(0, "DL_Critical.png");
      this.imageList1.Images.SetKeyName(1, "DL_Required.png");
      this.imageList1.Images.SetKeyName(2, "DL_Optional.png");
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.Location = new System.Drawing.Point(12, 70);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(50, 13);
      this.label2.TabIndex = 13;
      this.label2.Text = "Updates:";
      // 
      // NumUpdatesSelectedLabel
      // 
      this.NumUpdatesSelectedLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.NumUpdatesSelectedLabel.Location = new System.Drawing.Point(398, 70);
      this.NumUpdatesSelectedLabel.Name = "NumUpdatesSelectedLabel";
      this.NumUpdatesSelectedLabel.Size = new System.Drawing.Size(142, 13);
      this.NumUpdatesSelectedLabel.TabIndex = 14;
      this.NumUpdatesSelectedLabel.Text = "x of x updates selected";
      this.NumUpdatesSelectedLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // SelectAllCheckBox
      // 
      this.SelectAllCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.SelectAllCheckBox.AutoSize = true;
      this.SelectAllCheckBox.Location = new System.Drawing.Point(12, 286);
      this.SelectAllCheckBox.Name = "SelectAllCheckBox";
      this.SelectAllCheckBox.Size = new System.Drawing.Size(70, 17);
      this.SelectAllCheckBox.TabIndex = 6;
      this.SelectAllCheckBox.Text = "Select &All";
      this.SelectAllCheckBox.ThreeState = true;
      this.SelectAllCheckBox.UseVisualStyleBackColor = true;
      this.SelectAllCheckBox.CheckStateChanged += new System.EventHandler(this.SelectAllCheckBox_CheckStateChanged);
      // 
      // SuspendSelectedButton
      // 
      this.SuspendSelectedButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.SuspendSelectedButton.Location = new System.Drawing.Point(245, 269);
      this.SuspendSelectedButton.Name = "SuspendSelectedButton";
      this.SuspendSelectedButton.Size = new System.Drawing.Size(131, 23);
      this.SuspendSelectedButton.TabIndex = 7;
      this.SuspendSelectedButton.Text = "Suspend &Highlighted";
      this.toolTip1.SetToolTip(this.SuspendSelectedButton, "Clicking this button will hide this update for a period of time.");
      this.SuspendSelectedButton.UseVisualStyleBackColor = true;
      this.SuspendSelectedButton.Click += new System.EventHandler(this.SuspendSelectedButton_Click);
      // 
      // IncludeSuspendCheckBox
      // 
      this.IncludeSuspendCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.IncludeSuspendCheckBox.AutoSize = true;
      this.IncludeSuspendCheckBox.Location = new System.Drawing.Point(382, 273);
      this.IncludeSuspendCheckBox.Name = "IncludeSuspendCheckBox";
      this.IncludeSuspendCheckBox.Size = new System.Drawing.Size(161, 17);
      this.IncludeSuspendCheckBox.TabIndex = 8;
      this.IncludeSuspendCheckBox.Text = "Include &Suspended Updates";
      this.toolTip1.SetToolTip(this.IncludeSuspendCheckBox, "Checking this box will temporarily include updates that have been suspended.");
      this.IncludeSuspendCheckBox.UseVisualStyleBackColor = true;
      this.IncludeSuspendCheckBox.CheckedChanged += new System.EventHandler(this.IncludeSuspendedCheckBox_CheckedChanged);
      // 
      // AboutLabel
      // 
      this.AboutLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.AboutLabel.AutoSize = true;
      this.AboutLabel.Location = new System.Drawing.Point(9, 317);
      this.AboutLabel.Name = "AboutLabel";
      this.AboutLabel.Size = new System.Drawing.Size(148, 13);
      this.AboutLabel.TabIndex = 15;
      this.AboutLabel.Text = "About the highlighted Update:";
      // 
      // LearnMoreLinkLabel
      // 
      this.LearnMoreLinkLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.LearnMoreLinkLabel.AutoSize = true;
      this.LearnMoreLinkLabel.Location = new System.Drawing.Point(12, 495);
      this.LearnMoreLinkLabel.Name = "LearnMoreLinkLabel";
      this.LearnMoreLinkLabel.Size = new System.Drawing.Size(70, 13);
      this.LearnMoreLinkLabel.TabIndex = 11;
      this.LearnMoreLinkLabel.TabStop = true;
      this.LearnMoreLinkLabel.Text = "Learn &More...";
      this.LearnMoreLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LearnMoreLinkLabel_LinkClicked);
      // 
      // InstallButton
      // 
      this.InstallButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.InstallButton.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.InstallButton.Location = new System.Drawing.Point(12, 536);
      this.InstallButton.Name = "InstallButton";
      this.InstallButton.Size = new System.Drawing.Size(75, 23);
      this.InstallButton.TabIndex = 0;
      this.InstallButton.Text = "&Install";
      this.toolTip1.SetToolTip(this.InstallButton, "Download the selected updates if necessary then Install them.");
      this.InstallButton.UseVisualStyleBackColor = true;
      this.InstallButton.Click += new System.EventHandler(this.InstallButton_Click);
      // 
      // cancelButton
      // 
      this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.cancelButton.Location = new System.Drawing.Point(464, 536);
      this.cancelButton.Name = "cancelButton";
      this.cancelButton.Size = new System.Drawing.Size(75, 23);
      this.cancelButton.TabIndex = 3;
      this.cancelButton.Text = "&Close";
      this.cancelButton.UseVisualStyleBackColor = true;
      this.cancelButton.Click += new System.EventHandler(this.CancelButton_Click);
      // 
      // DownloadButton
      // 
      this.DownloadButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.DownloadButton.DialogResult = System.Windows.Forms.DialogResult.Yes;
      this.DownloadButton.Location = new System.Drawing.Point(93, 536);
      this.DownloadButton.Name = "DownloadButton";
      this.DownloadButton.Size = new System.Drawing.Size(75, 23);
      this.DownloadButton.TabIndex = 1;
      this.DownloadButton.Text = "&Download";
      this.toolTip1.SetToolTip(this.DownloadButton, "Download the checked updates without installing.");
      this.DownloadButton.UseVisualStyleBackColor = true;
      this.DownloadButton.Click += new System.EventHandler(this.DownloadButton_Click);
      // 
      // ViewLogButton
      // 
      this.ViewLogButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.ViewLogButton.Location = new System.Drawing.Point(245, 536);
      this.ViewLogButton.Name = "ViewLogButton";
      this.ViewLogButton.Size = new System.Drawing.Size(75, 23);
      this.ViewLogButton.TabIndex = 2;
      this.ViewLogButton.Text = "View &Log";
      this.ViewLogButton.UseVisualStyleBackColor = true;
      this.ViewLogButton.Click += new System.EventHandler(this.ViewLogButton_Click);
      // 
      // AboutUpdateRichTextBox
      // 
      this.AboutUpdateRichTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.AboutUpdateRichTextBox.BackColor = System.Drawing.SystemColors.Window;
      this.AboutUpdateRichTextBox.Location = new System.Drawing.Point(12, 333);
      this.AboutUpdateRichTextBox.Name = "AboutUpdateRichTextBox";
      this.AboutUpdateRichTextBox.ReadOnly = true;
      this.AboutUpdateRichTextBox.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
      this.AboutUpdateRichTextBox.Size = new System.Drawing.Size(528, 151);
      this.AboutUpdateRichTextBox.TabIndex = 10;
      this.AboutUpdateRichTextBox.Text = "T\ne\ns\nt\n1,\n2,\n3";
      this.toolTip1.SetToolTip(this.AboutUpdateRichTextBox, "Additional descriptive text shows here if you click on one of the Update Names ab" +
        "ove.");
      this.AboutUpdateRichTextBox.Visible = false;
      // 
      // IncludeInstalledCheckBox
      // 
      this.IncludeInstalledCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.IncludeInstalledCheckBox.AutoSize = true;
      this.IncludeInstalledCheckBox.Location = new System.Drawing.Point(382, 296);
      this.IncludeInstalledCheckBox.Name = "IncludeInstalledCheckBox";
      this.IncludeInstalledCheckBox.Size = new System.Drawing.Size(146, 17);
      this.IncludeInstalledCheckBox.TabIndex = 9;
      this.IncludeInstalledCheckBox.Text = "Include I&nstalled Updates";
      this.toolTip1.SetToolTip(this.IncludeInstalledCheckBox, "Checking this box will list the updates that have already been installed on this c" +
        "omputer.");
      this.IncludeInstalledCheckBox.UseVisualStyleBackColor = true;
      this.IncludeInstalledCheckBox.CheckedChanged += new System.EventHandler(this.IncludeInstalledCheckBox_CheckedChanged);
      // 
      // buttonApply
      // 
      this.buttonApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonApply.Location = new System.Drawing.Point(319, 11);
      this.buttonApply.Name = "buttonApply";
      this.buttonApply.Size = new System.Drawing.Size(75, 23);
      this.buttonApply.TabIndex = 1;
      this.buttonApply.Text = "A&pply";
      this.buttonApply.UseVisualStyleBackColor = true;
      this.buttonApply.Click += new System.EventHandler(this.ButtonApply_Click);
      // 
      // comboBoxSuspendInterval
      // 
      this.comboBoxSuspendInterval.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.comboBoxSuspendInterval.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBoxSuspendInterval.FormattingEnabled = true;
      this.comboBoxSuspendInterval.Items.AddRange(new object[] {
            "1 Day",
            "1 Week",
            "1 Month"});
      this.comboBoxSuspendInterval.Location = new System.Drawing.Point(222, 13);
      this.comboBoxSuspendInterval.Name = "comboBoxSuspendInterval";
      this.comboBoxSuspendInterval.Size = new System.Drawing.Size(88, 21);
      this.comboBoxSuspendInterval.TabIndex = 0;
      // 
      // labelSuspend
      // 
      this.labelSuspend.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.labelSuspend.AutoSize = true;
      this.labelSuspend.Location = new System.Drawing.Point(28, 16);
      this.labelSuspend.Name = "labelSuspend";
      this.labelSuspend.Size = new System.Drawing.Size(184, 13);
      this.labelSuspend.TabIndex = 0;
      this.labelSuspend.Text = "Suspend Auto Check for Updates for:";
      // 
      // groupBoxPostponeControls
      // 
      this.groupBoxPostponeControls.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.groupBoxPostponeControls.Controls.Add(this.buttonApply);
      this.groupBoxPostponeControls.Controls.Add(this.labelSuspend);
      this.groupBoxPostponeControls.Controls.Add(this.comboBoxSuspendInterval);
      this.groupBoxPostponeControls.Location = new System.Drawing.Point(143, 490);
      this.groupBoxPostponeControls.Name = "groupBoxPostponeControls";
      this.groupBoxPostponeControls.Size = new System.Drawing.Size(400, 40);
      this.groupBoxPostponeControls.TabIndex = 0;
      this.groupBoxPostponeControls.TabStop = false;
      // 
      // groupBoxResumeControls
      // 
      this.groupBoxResumeControls.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.groupBoxResumeControls.Controls.Add(this.buttonResume);
      this.groupBoxResumeControls.Controls.Add(this.labelResumeText);
      this.groupBoxResumeControls.Location = new System.Drawing.Point(143, 490);
      this.groupBoxResumeControls.Name = "groupBoxResumeControls";
      this.groupBoxResumeControls.Size = new System.Drawing.Size(400, 40);
      this.groupBoxResumeControls.TabIndex = 1;
      this.groupBoxResumeControls.TabStop = false;
      this.groupBoxResumeControls.Visible = false;
      // 
      // buttonResume
      // 
      this.buttonResume.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonResume.Location = new System.Drawing.Point(319, 11);
      this.buttonResume.Name = "buttonResume";
      this.buttonResume.Size = new System.Drawing.Size(75, 23);
      this.buttonResume.TabIndex = 2;
      this.buttonResume.Text = "&Resume";
      this.buttonResume.UseVisualStyleBackColor = true;
      this.buttonResume.Click += new System.EventHandler(this.ButtonResume_Click);
      // 
      // labelResumeText
      // 
      this.labelResumeText.Anchor = System.Windows.Forms.AnchorStyles.Right;
      this.labelResumeText.AutoSize = true;
      this.labelResumeText.ForeColor = System.Drawing.Color.Red;
      this.labelResumeText.Location = new System.Drawing.Point(8, 16);
      this.labelResumeText.Name = "labelResumeText";
      this.labelResumeText.Size = new System.Drawing.Size(313, 13);
      this.labelResumeText.TabIndex = 0;
      this.labelResumeText.Text = "Automatic check for updates suspended until:  10.10.200199999";
      this.labelResumeText.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // NotificationLinkLabel
      // 
      this.NotificationLinkLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.NotificationLinkLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.NotificationLinkLabel.ForeColor = System.Drawing.Color.Firebrick;
      this.NotificationLinkLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
      this.NotificationLinkLabel.LinkColor = System.Drawing.Color.Blue;
      this.NotificationLinkLabel.Location = new System.Drawing.Point(12, 36);
      this.NotificationLinkLabel.Name = "NotificationLinkLabel";
      this.NotificationLinkLabel.Size = new System.Drawing.Size(531, 34);
      this.NotificationLinkLabel.TabIndex = 4;
      this.NotificationLinkLabel.Text = "An active Service Plan cannot be verified.\r\nA Support Representative can be conta" +
        "cted at <PhoneNumber>.";
      this.NotificationLinkLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.NotificationLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.NotificationLinkLabel_LinkClicked);
      // 
      // PelneroUpdater
      // 
      this.AcceptButton = this.InstallButton;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.cancelButton;
      this.ClientSize = new System.Drawing.Size(552, 571);
      this.Controls.Add(this.IncludeInstalledCheckBox);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.AboutUpdateRichTextBox);
      this.Controls.Add(this.ViewLogButton);
      this.Controls.Add(this.DownloadButton);
      this.Controls.Add(this.cancelButton);
      this.Controls.Add(this.InstallButton);
      this.Controls.Add(this.LearnMoreLinkLabel);
      this.Controls.Add(this.AboutLabel);
      this.Controls.Add(this.IncludeSuspendCheckBox);
      this.Controls.Add(this.SuspendSelectedButton);
      this.Controls.Add(this.SelectAllCheckBox);
      this.Controls.Add(this.NumUpdatesSelectedLabel);
      this.Controls.Add(this.label2);
      this.Controls.Add(this.UpdatesView);
      this.Controls.Add(this.groupBoxPostponeControls);
      this.Controls.Add(this.NotificationLinkLabel);
      this.Controls.Add(this.groupBoxResumeControls);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.MinimumSize = new System.Drawing.Size(460, 420);
      this.Name = "PelneroUpdater";
      this.ShowIcon = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Pelnero Updater";
      this.TopMost = true;
      this.Shown += new System.EventHandler(this.PelneroUpdater_Shown);
      this.groupBoxPostponeControls.ResumeLayout(false);
      this.groupBoxPostponeControls.PerformLayout();
      this.groupBoxResumeControls.ResumeLayout(false);
      this.groupBoxResumeControls.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion
  }
}
