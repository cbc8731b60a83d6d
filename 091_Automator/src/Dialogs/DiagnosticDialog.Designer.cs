namespace Automator.Dialogs
{
    partial class DiagnosticDialog
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panelMenu = new System.Windows.Forms.Panel();
            this.labelSmartImage = new System.Windows.Forms.Label();
            this.buttonResize = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.labelDate = new System.Windows.Forms.Label();
            this.labelCategory = new System.Windows.Forms.Label();
            this.checkBoxPin = new System.Windows.Forms.CheckBox();
            this.panelTools = new System.Windows.Forms.Panel();
            this.buttonSydatra = new System.Windows.Forms.Button();
            this.buttonExport = new System.Windows.Forms.Button();
            this.buttonViewset = new System.Windows.Forms.Button();
            this.trackBarZoom = new System.Windows.Forms.TrackBar();
            this.buttonLaunch = new System.Windows.Forms.Button();
            this.labelContrast = new System.Windows.Forms.Label();
            this.hScrollBarContrast = new System.Windows.Forms.HScrollBar();
            this.labelGamma = new System.Windows.Forms.Label();
            this.hScrollBarGamma = new System.Windows.Forms.HScrollBar();
            this.panelDiagnostic = new System.Windows.Forms.Panel();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.buttonNext = new System.Windows.Forms.Button();
            this.buttonPrevious = new System.Windows.Forms.Button();
            this.contextMenuStripExport = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copyToClipboardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sendInEmailToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripSydatra = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.statusToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.showAIResultsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.submitImageForAIProcessingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.launchSydatraAIToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewIFUToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripFinding = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.hideThisFindingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showOnlyThisFindingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hideAllFindingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showAllFindingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.showCariesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showRBLsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showRootTipsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panelMenu.SuspendLayout();
            this.panelTools.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarZoom)).BeginInit();
            this.contextMenuStripExport.SuspendLayout();
            this.contextMenuStripSydatra.SuspendLayout();
            this.contextMenuStripFinding.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelMenu
            // 
            this.panelMenu.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(152)))), ((int)(((byte)(216)))));
            this.panelMenu.Controls.Add(this.labelSmartImage);
            this.panelMenu.Controls.Add(this.buttonResize);
            this.panelMenu.Controls.Add(this.buttonClose);
            this.panelMenu.Controls.Add(this.labelDate);
            this.panelMenu.Controls.Add(this.labelCategory);
            this.panelMenu.Controls.Add(this.checkBoxPin);
            this.panelMenu.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelMenu.Location = new System.Drawing.Point(0, 0);
            this.panelMenu.Name = "panelMenu";
            this.panelMenu.Size = new System.Drawing.Size(640, 36);
            this.panelMenu.TabIndex = 0;
            this.panelMenu.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelMenu_MouseDown);
            // 
            // labelSmartImage
            // 
            this.labelSmartImage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelSmartImage.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSmartImage.Location = new System.Drawing.Point(436, 7);
            this.labelSmartImage.Name = "labelSmartImage";
            this.labelSmartImage.Size = new System.Drawing.Size(105, 23);
            this.labelSmartImage.TabIndex = 5;
            this.labelSmartImage.Text = "Smart Image";
            this.labelSmartImage.MouseDown += new System.Windows.Forms.MouseEventHandler(this.labelSmartImage_MouseDown);
            // 
            // buttonResize
            // 
            this.buttonResize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonResize.BackColor = System.Drawing.SystemColors.Control;
            this.buttonResize.Image = global::Automator.Properties.Resources.Maximize;
            this.buttonResize.Location = new System.Drawing.Point(547, 7);
            this.buttonResize.Name = "buttonResize";
            this.buttonResize.Size = new System.Drawing.Size(23, 23);
            this.buttonResize.TabIndex = 4;
            this.toolTip.SetToolTip(this.buttonResize, "Click to automatically resize this viewer");
            this.buttonResize.UseVisualStyleBackColor = false;
            this.buttonResize.Click += new System.EventHandler(this.buttonResize_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.BackColor = System.Drawing.SystemColors.Control;
            this.buttonClose.Image = global::Automator.Properties.Resources.Close;
            this.buttonClose.Location = new System.Drawing.Point(605, 7);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(23, 23);
            this.buttonClose.TabIndex = 3;
            this.toolTip.SetToolTip(this.buttonClose, "Click to close this viewer");
            this.buttonClose.UseVisualStyleBackColor = false;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // labelDate
            // 
            this.labelDate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelDate.AutoEllipsis = true;
            this.labelDate.Location = new System.Drawing.Point(32, 7);
            this.labelDate.Name = "labelDate";
            this.labelDate.Size = new System.Drawing.Size(398, 23);
            this.labelDate.TabIndex = 2;
            this.labelDate.Text = "Date";
            this.labelDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelDate.MouseDown += new System.Windows.Forms.MouseEventHandler(this.labelDate_MouseDown);
            // 
            // labelCategory
            // 
            this.labelCategory.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCategory.Location = new System.Drawing.Point(3, 7);
            this.labelCategory.Name = "labelCategory";
            this.labelCategory.Size = new System.Drawing.Size(23, 23);
            this.labelCategory.TabIndex = 1;
            this.labelCategory.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelCategory.MouseDown += new System.Windows.Forms.MouseEventHandler(this.labelCategory_MouseDown);
            // 
            // checkBoxPin
            // 
            this.checkBoxPin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxPin.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBoxPin.BackColor = System.Drawing.SystemColors.Control;
            this.checkBoxPin.Image = global::Automator.Properties.Resources.Pin;
            this.checkBoxPin.Location = new System.Drawing.Point(576, 7);
            this.checkBoxPin.Name = "checkBoxPin";
            this.checkBoxPin.Size = new System.Drawing.Size(23, 23);
            this.checkBoxPin.TabIndex = 0;
            this.toolTip.SetToolTip(this.checkBoxPin, "Click to pin or un-pin this viewer");
            this.checkBoxPin.UseVisualStyleBackColor = false;
            this.checkBoxPin.CheckedChanged += new System.EventHandler(this.checkBoxPin_CheckedChanged);
            // 
            // panelTools
            // 
            this.panelTools.Controls.Add(this.buttonSydatra);
            this.panelTools.Controls.Add(this.buttonExport);
            this.panelTools.Controls.Add(this.buttonViewset);
            this.panelTools.Controls.Add(this.trackBarZoom);
            this.panelTools.Controls.Add(this.buttonLaunch);
            this.panelTools.Controls.Add(this.labelContrast);
            this.panelTools.Controls.Add(this.hScrollBarContrast);
            this.panelTools.Controls.Add(this.labelGamma);
            this.panelTools.Controls.Add(this.hScrollBarGamma);
            this.panelTools.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelTools.Location = new System.Drawing.Point(0, 516);
            this.panelTools.Name = "panelTools";
            this.panelTools.Size = new System.Drawing.Size(640, 36);
            this.panelTools.TabIndex = 1;
            // 
            // buttonSydatra
            // 
            this.buttonSydatra.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSydatra.Image = global::Automator.Properties.Resources.SydatraBlue;
            this.buttonSydatra.Location = new System.Drawing.Point(571, 3);
            this.buttonSydatra.Name = "buttonSydatra";
            this.buttonSydatra.Size = new System.Drawing.Size(30, 28);
            this.buttonSydatra.TabIndex = 10;
            this.toolTip.SetToolTip(this.buttonSydatra, "Click for Sydatra Health AI analysis options.");
            this.buttonSydatra.UseVisualStyleBackColor = false;
            this.buttonSydatra.Visible = false;
            this.buttonSydatra.Click += new System.EventHandler(this.buttonSydatra_Click);
            // 
            // buttonExport
            // 
            this.buttonExport.Image = global::Automator.Properties.Resources.Export;
            this.buttonExport.Location = new System.Drawing.Point(321, 3);
            this.buttonExport.Name = "buttonExport";
            this.buttonExport.Size = new System.Drawing.Size(30, 28);
            this.buttonExport.TabIndex = 9;
            this.toolTip.SetToolTip(this.buttonExport, "Click to export this image");
            this.buttonExport.UseVisualStyleBackColor = false;
            this.buttonExport.Click += new System.EventHandler(this.buttonExport_Click);
            // 
            // buttonViewset
            // 
            this.buttonViewset.BackColor = System.Drawing.SystemColors.Control;
            this.buttonViewset.Image = global::Automator.Properties.Resources.Viewset;
            this.buttonViewset.Location = new System.Drawing.Point(357, 3);
            this.buttonViewset.Name = "buttonViewset";
            this.buttonViewset.Size = new System.Drawing.Size(30, 28);
            this.buttonViewset.TabIndex = 8;
            this.toolTip.SetToolTip(this.buttonViewset, "Click to select an image from a list of images related to this image");
            this.buttonViewset.UseVisualStyleBackColor = false;
            this.buttonViewset.Visible = false;
            this.buttonViewset.Click += new System.EventHandler(this.buttonViewset_Click);
            // 
            // trackBarZoom
            // 
            this.trackBarZoom.AutoSize = false;
            this.trackBarZoom.LargeChange = 1;
            this.trackBarZoom.Location = new System.Drawing.Point(211, 7);
            this.trackBarZoom.Name = "trackBarZoom";
            this.trackBarZoom.Size = new System.Drawing.Size(104, 24);
            this.trackBarZoom.TabIndex = 7;
            this.trackBarZoom.TickStyle = System.Windows.Forms.TickStyle.None;
            this.toolTip.SetToolTip(this.trackBarZoom, "Adjust the image zoom ratio");
            this.trackBarZoom.Value = 5;
            this.trackBarZoom.Scroll += new System.EventHandler(this.trackBarZoom_Scroll);
            // 
            // buttonLaunch
            // 
            this.buttonLaunch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonLaunch.Image = global::Automator.Properties.Resources.OpenInApp;
            this.buttonLaunch.Location = new System.Drawing.Point(607, 3);
            this.buttonLaunch.Name = "buttonLaunch";
            this.buttonLaunch.Size = new System.Drawing.Size(30, 28);
            this.buttonLaunch.TabIndex = 4;
            this.toolTip.SetToolTip(this.buttonLaunch, "Click to launch the imaging software associated with this image and instruct it to load this image");
            this.buttonLaunch.UseVisualStyleBackColor = false;
            this.buttonLaunch.Click += new System.EventHandler(this.buttonLaunch_Click);
            // 
            // labelContrast
            // 
            this.labelContrast.Image = global::Automator.Properties.Resources.Contrast;
            this.labelContrast.Location = new System.Drawing.Point(111, 12);
            this.labelContrast.Name = "labelContrast";
            this.labelContrast.Size = new System.Drawing.Size(15, 15);
            this.labelContrast.TabIndex = 3;
            this.toolTip.SetToolTip(this.labelContrast, "Click to reset the image contrast");
            this.labelContrast.Click += new System.EventHandler(this.labelContrast_Click);
            // 
            // hScrollBarContrast
            // 
            this.hScrollBarContrast.Location = new System.Drawing.Point(128, 10);
            this.hScrollBarContrast.Name = "hScrollBarContrast";
            this.hScrollBarContrast.Size = new System.Drawing.Size(80, 17);
            this.hScrollBarContrast.TabIndex = 2;
            this.toolTip.SetToolTip(this.hScrollBarContrast, "Adjust the image contrast");
            this.hScrollBarContrast.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hScrollBarContrast_Scroll);
            // 
            // labelGamma
            // 
            this.labelGamma.Image = global::Automator.Properties.Resources.Gamma;
            this.labelGamma.Location = new System.Drawing.Point(10, 12);
            this.labelGamma.Name = "labelGamma";
            this.labelGamma.Size = new System.Drawing.Size(15, 15);
            this.labelGamma.TabIndex = 1;
            this.toolTip.SetToolTip(this.labelGamma, "Click to reset the image gamma");
            this.labelGamma.Click += new System.EventHandler(this.labelGamma_Click);
            // 
            // hScrollBarGamma
            // 
            this.hScrollBarGamma.LargeChange = 20;
            this.hScrollBarGamma.Location = new System.Drawing.Point(28, 10);
            this.hScrollBarGamma.Maximum = 200;
            this.hScrollBarGamma.Minimum = 20;
            this.hScrollBarGamma.Name = "hScrollBarGamma";
            this.hScrollBarGamma.Size = new System.Drawing.Size(80, 17);
            this.hScrollBarGamma.SmallChange = 2;
            this.hScrollBarGamma.TabIndex = 0;
            this.toolTip.SetToolTip(this.hScrollBarGamma, "Adjust image gamma");
            this.hScrollBarGamma.Value = 100;
            this.hScrollBarGamma.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hScrollBarGamma_Scroll);
            // 
            // panelDiagnostic
            // 
            this.panelDiagnostic.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(44)))), ((int)(((byte)(44)))), ((int)(((byte)(44)))));
            this.panelDiagnostic.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDiagnostic.Location = new System.Drawing.Point(0, 36);
            this.panelDiagnostic.Name = "panelDiagnostic";
            this.panelDiagnostic.Size = new System.Drawing.Size(640, 480);
            this.panelDiagnostic.TabIndex = 2;
            this.panelDiagnostic.Paint += new System.Windows.Forms.PaintEventHandler(this.panelDiagnostic_Paint);
            this.panelDiagnostic.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.panelDiagnostic_MouseDoubleClick);
            this.panelDiagnostic.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelDiagnostic_MouseDown);
            this.panelDiagnostic.MouseEnter += new System.EventHandler(this.panelDiagnostic_MouseEnter);
            this.panelDiagnostic.MouseLeave += new System.EventHandler(this.panelDiagnostic_MouseLeave);
            this.panelDiagnostic.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panelDiagnostic_MouseMove);
            this.panelDiagnostic.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panelDiagnostic_MouseUp);
            this.panelDiagnostic.Resize += new System.EventHandler(this.panelDiagnostic_Resize);
            // 
            // buttonNext
            // 
            this.buttonNext.BackColor = System.Drawing.SystemColors.Control;
            this.buttonNext.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonNext.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonNext.Image = global::Automator.Properties.Resources.Forward;
            this.buttonNext.Location = new System.Drawing.Point(617, 36);
            this.buttonNext.Margin = new System.Windows.Forms.Padding(0, 3, 6, 3);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new System.Drawing.Size(23, 480);
            this.buttonNext.TabIndex = 15;
            this.toolTip.SetToolTip(this.buttonNext, "Click to go to the next image");
            this.buttonNext.UseVisualStyleBackColor = false;
            this.buttonNext.Visible = false;
            this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            // 
            // buttonPrevious
            // 
            this.buttonPrevious.BackColor = System.Drawing.SystemColors.Control;
            this.buttonPrevious.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonPrevious.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonPrevious.Image = global::Automator.Properties.Resources.Back;
            this.buttonPrevious.Location = new System.Drawing.Point(0, 36);
            this.buttonPrevious.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.buttonPrevious.Name = "buttonPrevious";
            this.buttonPrevious.Size = new System.Drawing.Size(23, 480);
            this.buttonPrevious.TabIndex = 16;
            this.toolTip.SetToolTip(this.buttonPrevious, "Click to go to the previous image");
            this.buttonPrevious.UseVisualStyleBackColor = false;
            this.buttonPrevious.Visible = false;
            this.buttonPrevious.Click += new System.EventHandler(this.buttonPrevious_Click);
            // 
            // contextMenuStripExport
            // 
            this.contextMenuStripExport.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyToClipboardToolStripMenuItem,
            this.saveAsFileToolStripMenuItem,
            this.sendInEmailToolStripMenuItem});
            this.contextMenuStripExport.Name = "contextMenuStripExport";
            this.contextMenuStripExport.Size = new System.Drawing.Size(170, 70);
            // 
            // copyToClipboardToolStripMenuItem
            // 
            this.copyToClipboardToolStripMenuItem.Name = "copyToClipboardToolStripMenuItem";
            this.copyToClipboardToolStripMenuItem.Size = new System.Drawing.Size(169, 22);
            this.copyToClipboardToolStripMenuItem.Text = "Copy to clipboard";
            this.copyToClipboardToolStripMenuItem.Click += new System.EventHandler(this.copyToClipboardToolStripMenuItem_Click);
            // 
            // saveAsFileToolStripMenuItem
            // 
            this.saveAsFileToolStripMenuItem.Name = "saveAsFileToolStripMenuItem";
            this.saveAsFileToolStripMenuItem.Size = new System.Drawing.Size(169, 22);
            this.saveAsFileToolStripMenuItem.Text = "Save as file...";
            this.saveAsFileToolStripMenuItem.Click += new System.EventHandler(this.saveAsFileToolStripMenuItem_Click);
            // 
            // sendInEmailToolStripMenuItem
            // 
            this.sendInEmailToolStripMenuItem.Name = "sendInEmailToolStripMenuItem";
            this.sendInEmailToolStripMenuItem.Size = new System.Drawing.Size(169, 22);
            this.sendInEmailToolStripMenuItem.Text = "Send in email...";
            this.sendInEmailToolStripMenuItem.Click += new System.EventHandler(this.sendInEmailToolStripMenuItem_Click);
            // 
            // contextMenuStripSydatra
            // 
            this.contextMenuStripSydatra.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusToolStripMenuItem,
            this.toolStripSeparator1,
            this.showAIResultsToolStripMenuItem,
            this.submitImageForAIProcessingToolStripMenuItem,
            this.launchSydatraAIToolStripMenuItem,
            this.viewIFUToolStripMenuItem});
            this.contextMenuStripSydatra.Name = "contextMenuStripSydatra";
            this.contextMenuStripSydatra.Size = new System.Drawing.Size(241, 120);
            // 
            // statusToolStripMenuItem
            // 
            this.statusToolStripMenuItem.Enabled = false;
            this.statusToolStripMenuItem.Name = "statusToolStripMenuItem";
            this.statusToolStripMenuItem.Size = new System.Drawing.Size(240, 22);
            this.statusToolStripMenuItem.Text = "Status: None";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(237, 6);
            // 
            // showAIResultsToolStripMenuItem
            // 
            this.showAIResultsToolStripMenuItem.Checked = true;
            this.showAIResultsToolStripMenuItem.CheckOnClick = true;
            this.showAIResultsToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.showAIResultsToolStripMenuItem.Name = "showAIResultsToolStripMenuItem";
            this.showAIResultsToolStripMenuItem.Size = new System.Drawing.Size(240, 22);
            this.showAIResultsToolStripMenuItem.Text = "Show AI findings";
            this.showAIResultsToolStripMenuItem.CheckedChanged += new System.EventHandler(this.showAIResultsToolStripMenuItem_CheckedChanged);
            // 
            // submitImageForAIProcessingToolStripMenuItem
            // 
            this.submitImageForAIProcessingToolStripMenuItem.Name = "submitImageForAIProcessingToolStripMenuItem";
            this.submitImageForAIProcessingToolStripMenuItem.Size = new System.Drawing.Size(240, 22);
            this.submitImageForAIProcessingToolStripMenuItem.Text = "Submit image for AI processing";
            this.submitImageForAIProcessingToolStripMenuItem.Click += new System.EventHandler(this.submitImageForAIProcessingToolStripMenuItem_Click);
            // 
            // launchSydatraAIToolStripMenuItem
            // 
            this.launchSydatraAIToolStripMenuItem.Name = "launchSydatraAIToolStripMenuItem";
            this.launchSydatraAIToolStripMenuItem.Size = new System.Drawing.Size(240, 22);
            this.launchSydatraAIToolStripMenuItem.Text = "View in SydatraAI";
            this.launchSydatraAIToolStripMenuItem.Click += new System.EventHandler(this.launchSydatraAIToolStripMenuItem_Click);
            // 
            // viewIFUToolStripMenuItem
            // 
            this.viewIFUToolStripMenuItem.Name = "viewIFUToolStripMenuItem";
            this.viewIFUToolStripMenuItem.Size = new System.Drawing.Size(240, 22);
            this.viewIFUToolStripMenuItem.Text = "View IFU";
            this.viewIFUToolStripMenuItem.Click += new System.EventHandler(this.viewIFUToolStripMenuItem_Click);
            // 
            // contextMenuStripFinding
            // 
            this.contextMenuStripFinding.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.hideThisFindingToolStripMenuItem,
            this.showOnlyThisFindingToolStripMenuItem,
            this.hideAllFindingsToolStripMenuItem,
            this.showAllFindingsToolStripMenuItem,
            this.toolStripSeparator2,
            this.showCariesToolStripMenuItem,
            this.showRBLsToolStripMenuItem,
            this.showRootTipsToolStripMenuItem});
            this.contextMenuStripFinding.Name = "contextMenuStripFinding";
            this.contextMenuStripFinding.Size = new System.Drawing.Size(193, 164);
            // 
            // hideThisFindingToolStripMenuItem
            // 
            this.hideThisFindingToolStripMenuItem.Name = "hideThisFindingToolStripMenuItem";
            this.hideThisFindingToolStripMenuItem.Size = new System.Drawing.Size(192, 22);
            this.hideThisFindingToolStripMenuItem.Text = "Hide this finding";
            this.hideThisFindingToolStripMenuItem.Click += new System.EventHandler(this.hideThisFindingToolStripMenuItem_Click);
            // 
            // showOnlyThisFindingToolStripMenuItem
            // 
            this.showOnlyThisFindingToolStripMenuItem.Name = "showOnlyThisFindingToolStripMenuItem";
            this.showOnlyThisFindingToolStripMenuItem.Size = new System.Drawing.Size(192, 22);
            this.showOnlyThisFindingToolStripMenuItem.Text = "Show only this finding";
            this.showOnlyThisFindingToolStripMenuItem.Click += new System.EventHandler(this.showOnlyThisFindingToolStripMenuItem_Click);
            // 
            // hideAllFindingsToolStripMenuItem
            // 
            this.hideAllFindingsToolStripMenuItem.Name = "hideAllFindingsToolStripMenuItem";
            this.hideAllFindingsToolStripMenuItem.Size = new System.Drawing.Size(192, 22);
            this.hideAllFindingsToolStripMenuItem.Text = "Hide all findings";
            this.hideAllFindingsToolStripMenuItem.Click += new System.EventHandler(this.hideAllFindingsToolStripMenuItem_Click);
            // 
            // showAllFindingsToolStripMenuItem
            // 
            this.showAllFindingsToolStripMenuItem.Name = "showAllFindingsToolStripMenuItem";
            this.showAllFindingsToolStripMenuItem.Size = new System.Drawing.Size(192, 22);
            this.showAllFindingsToolStripMenuItem.Text = "Show all findings";
            this.showAllFindingsToolStripMenuItem.Click += new System.EventHandler(this.showAllFindingsToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(189, 6);
            // 
            // showCariesToolStripMenuItem
            // 
            this.showCariesToolStripMenuItem.Checked = true;
            this.showCariesToolStripMenuItem.CheckOnClick = true;
            this.showCariesToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.showCariesToolStripMenuItem.Name = "showCariesToolStripMenuItem";
            this.showCariesToolStripMenuItem.Size = new System.Drawing.Size(192, 22);
            this.showCariesToolStripMenuItem.Text = "Show Caries";
            this.showCariesToolStripMenuItem.CheckedChanged += new System.EventHandler(this.showFindingsToolStripMenuItem_CheckedChanged);
            // 
            // showRBLsToolStripMenuItem
            // 
            this.showRBLsToolStripMenuItem.Checked = true;
            this.showRBLsToolStripMenuItem.CheckOnClick = true;
            this.showRBLsToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.showRBLsToolStripMenuItem.Name = "showRBLsToolStripMenuItem";
            this.showRBLsToolStripMenuItem.Size = new System.Drawing.Size(192, 22);
            this.showRBLsToolStripMenuItem.Text = "Show RBLs";
            this.showRBLsToolStripMenuItem.CheckedChanged += new System.EventHandler(this.showFindingsToolStripMenuItem_CheckedChanged);
            // 
            // showRootTipsToolStripMenuItem
            // 
            this.showRootTipsToolStripMenuItem.Checked = true;
            this.showRootTipsToolStripMenuItem.CheckOnClick = true;
            this.showRootTipsToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.showRootTipsToolStripMenuItem.Name = "showRootTipsToolStripMenuItem";
            this.showRootTipsToolStripMenuItem.Size = new System.Drawing.Size(192, 22);
            this.showRootTipsToolStripMenuItem.Text = "Show Root Tips";
            this.showRootTipsToolStripMenuItem.CheckedChanged += new System.EventHandler(this.showFindingsToolStripMenuItem_CheckedChanged);
            // 
            // DiagnosticDialog
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(640, 552);
            this.ControlBox = false;
            this.Controls.Add(this.buttonPrevious);
            this.Controls.Add(this.buttonNext);
            this.Controls.Add(this.panelDiagnostic);
            this.Controls.Add(this.panelTools);
            this.Controls.Add(this.panelMenu);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(440, 330);
            this.Name = "DiagnosticDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.TopMost = true;
            this.Activated += new System.EventHandler(this.DiagnosticDialog_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DiagnosticDialog_FormClosing);
            this.panelMenu.ResumeLayout(false);
            this.panelTools.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.trackBarZoom)).EndInit();
            this.contextMenuStripExport.ResumeLayout(false);
            this.contextMenuStripSydatra.ResumeLayout(false);
            this.contextMenuStripFinding.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelMenu;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Label labelDate;
        private System.Windows.Forms.Label labelCategory;
        private System.Windows.Forms.CheckBox checkBoxPin;
        private System.Windows.Forms.Panel panelTools;
        private System.Windows.Forms.Panel panelDiagnostic;
        private System.Windows.Forms.Button buttonResize;
        private System.Windows.Forms.Button buttonLaunch;
        private System.Windows.Forms.Label labelContrast;
        private System.Windows.Forms.HScrollBar hScrollBarContrast;
        private System.Windows.Forms.Label labelGamma;
        private System.Windows.Forms.HScrollBar hScrollBarGamma;
        private System.Windows.Forms.TrackBar trackBarZoom;
        private System.Windows.Forms.Label labelSmartImage;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Button buttonViewset;
        private System.Windows.Forms.Button buttonExport;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripExport;
        private System.Windows.Forms.ToolStripMenuItem copyToClipboardToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveAsFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sendInEmailToolStripMenuItem;
        private System.Windows.Forms.Button buttonNext;
        private System.Windows.Forms.Button buttonPrevious;
        private System.Windows.Forms.Button buttonSydatra;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripSydatra;
        private System.Windows.Forms.ToolStripMenuItem showAIResultsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem submitImageForAIProcessingToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem statusToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem viewIFUToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem launchSydatraAIToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripFinding;
        private System.Windows.Forms.ToolStripMenuItem hideThisFindingToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showOnlyThisFindingToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem hideAllFindingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showAllFindingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem showCariesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showRBLsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showRootTipsToolStripMenuItem;
    }
}
