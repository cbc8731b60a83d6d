namespace Automator.Controls
{
    partial class FilteredPreviewPanel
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.buttonPreferences = new System.Windows.Forms.Button();
            this.buttonPageForward = new System.Windows.Forms.Button();
            this.buttonPageBack = new System.Windows.Forms.Button();
            this.comboBoxSource = new System.Windows.Forms.ComboBox();
            this.comboBoxDate = new System.Windows.Forms.ComboBox();
            this.radioButtonVolume = new System.Windows.Forms.RadioButton();
            this.radioButtonModel = new System.Windows.Forms.RadioButton();
            this.radioButtonExtraoralColor = new System.Windows.Forms.RadioButton();
            this.radioButtonIntraoralColor = new System.Windows.Forms.RadioButton();
            this.radioButtonExtraoralXray = new System.Windows.Forms.RadioButton();
            this.radioButtonIntraoralXray = new System.Windows.Forms.RadioButton();
            this.radioButtonAll = new System.Windows.Forms.RadioButton();
            this.buttonFilterImages = new System.Windows.Forms.Button();
            this.radioButtonAI = new System.Windows.Forms.RadioButton();
            this.labelPage = new System.Windows.Forms.Label();
            this.labelSource = new System.Windows.Forms.Label();
            this.labelDate = new System.Windows.Forms.Label();
            this.panelFilter = new System.Windows.Forms.Panel();
            this.previewPanel = new Automator.Controls.PreviewPanel();
            this.panelFilter.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonPreferences
            // 
            this.buttonPreferences.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonPreferences.Image = global::Automator.Properties.Resources.Settings;
            this.buttonPreferences.Location = new System.Drawing.Point(968, 4);
            this.buttonPreferences.Margin = new System.Windows.Forms.Padding(6, 3, 3, 3);
            this.buttonPreferences.Name = "buttonPreferences";
            this.buttonPreferences.Size = new System.Drawing.Size(23, 23);
            this.buttonPreferences.TabIndex = 14;
            this.toolTip.SetToolTip(this.buttonPreferences, "Show Smart Image preferences");
            this.buttonPreferences.UseVisualStyleBackColor = true;
            this.buttonPreferences.Click += new System.EventHandler(this.buttonPreferences_Click);
            // 
            // buttonPageForward
            // 
            this.buttonPageForward.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonPageForward.Image = global::Automator.Properties.Resources.Forward;
            this.buttonPageForward.Location = new System.Drawing.Point(936, 4);
            this.buttonPageForward.Margin = new System.Windows.Forms.Padding(0, 3, 6, 3);
            this.buttonPageForward.Name = "buttonPageForward";
            this.buttonPageForward.Size = new System.Drawing.Size(20, 23);
            this.buttonPageForward.TabIndex = 12;
            this.toolTip.SetToolTip(this.buttonPageForward, "Click to go to the next page of images");
            this.buttonPageForward.UseVisualStyleBackColor = true;
            this.buttonPageForward.Click += new System.EventHandler(this.buttonPageForward_Click);
            // 
            // buttonPageBack
            // 
            this.buttonPageBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonPageBack.Image = global::Automator.Properties.Resources.Back;
            this.buttonPageBack.Location = new System.Drawing.Point(880, 4);
            this.buttonPageBack.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.buttonPageBack.Name = "buttonPageBack";
            this.buttonPageBack.Size = new System.Drawing.Size(20, 23);
            this.buttonPageBack.TabIndex = 11;
            this.toolTip.SetToolTip(this.buttonPageBack, "Click to go to the previous page of images");
            this.buttonPageBack.UseVisualStyleBackColor = true;
            this.buttonPageBack.Click += new System.EventHandler(this.buttonPageBack_Click);
            // 
            // comboBoxSource
            // 
            this.comboBoxSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSource.FormattingEnabled = true;
            this.comboBoxSource.Items.AddRange(new object[] {
            "<All>"});
            this.comboBoxSource.Location = new System.Drawing.Point(772, 4);
            this.comboBoxSource.Name = "comboBoxSource";
            this.comboBoxSource.Size = new System.Drawing.Size(91, 21);
            this.comboBoxSource.TabIndex = 9;
            this.toolTip.SetToolTip(this.comboBoxSource, "Filter preview images by imaging software source");
            this.comboBoxSource.SelectedIndexChanged += new System.EventHandler(this.comboBoxSource_SelectedIndexChanged);
            // 
            // comboBoxDate
            // 
            this.comboBoxDate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDate.FormattingEnabled = true;
            this.comboBoxDate.Items.AddRange(new object[] {
            "<All>",
            "<3 months",
            "<6 months",
            "<12 months",
            "<24 months",
            ">24 months"});
            this.comboBoxDate.Location = new System.Drawing.Point(42, 4);
            this.comboBoxDate.Name = "comboBoxDate";
            this.comboBoxDate.Size = new System.Drawing.Size(91, 21);
            this.comboBoxDate.TabIndex = 7;
            this.toolTip.SetToolTip(this.comboBoxDate, "Filter preview images by acquisition date");
            this.comboBoxDate.SelectedIndexChanged += new System.EventHandler(this.comboBoxDate_SelectedIndexChanged);
            // 
            // radioButtonVolume
            // 
            this.radioButtonVolume.Appearance = System.Windows.Forms.Appearance.Button;
            this.radioButtonVolume.Location = new System.Drawing.Point(685, 4);
            this.radioButtonVolume.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.radioButtonVolume.Name = "radioButtonVolume";
            this.radioButtonVolume.Size = new System.Drawing.Size(31, 23);
            this.radioButtonVolume.TabIndex = 6;
            this.radioButtonVolume.Text = "3D";
            this.radioButtonVolume.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip.SetToolTip(this.radioButtonVolume, "Show 3D volumes only");
            this.radioButtonVolume.UseVisualStyleBackColor = false;
            this.radioButtonVolume.CheckedChanged += new System.EventHandler(this.radioButtonVolume_CheckedChanged);
            // 
            // radioButtonModel
            // 
            this.radioButtonModel.Appearance = System.Windows.Forms.Appearance.Button;
            this.radioButtonModel.Location = new System.Drawing.Point(618, 4);
            this.radioButtonModel.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.radioButtonModel.Name = "radioButtonModel";
            this.radioButtonModel.Size = new System.Drawing.Size(67, 23);
            this.radioButtonModel.TabIndex = 5;
            this.radioButtonModel.Text = "CAD/CAM";
            this.radioButtonModel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip.SetToolTip(this.radioButtonModel, "Show CAD/CAM models only");
            this.radioButtonModel.UseVisualStyleBackColor = false;
            this.radioButtonModel.CheckedChanged += new System.EventHandler(this.radioButtonModel_CheckedChanged);
            // 
            // radioButtonExtraoralColor
            // 
            this.radioButtonExtraoralColor.Appearance = System.Windows.Forms.Appearance.Button;
            this.radioButtonExtraoralColor.Location = new System.Drawing.Point(497, 4);
            this.radioButtonExtraoralColor.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.radioButtonExtraoralColor.Name = "radioButtonExtraoralColor";
            this.radioButtonExtraoralColor.Size = new System.Drawing.Size(121, 23);
            this.radioButtonExtraoralColor.TabIndex = 4;
            this.radioButtonExtraoralColor.Text = "Extraoral Photographs";
            this.radioButtonExtraoralColor.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip.SetToolTip(this.radioButtonExtraoralColor, "Show extraoral photographs only");
            this.radioButtonExtraoralColor.UseVisualStyleBackColor = false;
            this.radioButtonExtraoralColor.CheckedChanged += new System.EventHandler(this.radioButtonExtraoralColor_CheckedChanged);
            // 
            // radioButtonIntraoralColor
            // 
            this.radioButtonIntraoralColor.Appearance = System.Windows.Forms.Appearance.Button;
            this.radioButtonIntraoralColor.Location = new System.Drawing.Point(379, 4);
            this.radioButtonIntraoralColor.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.radioButtonIntraoralColor.Name = "radioButtonIntraoralColor";
            this.radioButtonIntraoralColor.Size = new System.Drawing.Size(118, 23);
            this.radioButtonIntraoralColor.TabIndex = 3;
            this.radioButtonIntraoralColor.Text = "Intraoral Photographs";
            this.radioButtonIntraoralColor.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip.SetToolTip(this.radioButtonIntraoralColor, "Show intraoral photographs only");
            this.radioButtonIntraoralColor.UseVisualStyleBackColor = false;
            this.radioButtonIntraoralColor.CheckedChanged += new System.EventHandler(this.radioButtonIntraoralColor_CheckedChanged);
            // 
            // radioButtonExtraoralXray
            // 
            this.radioButtonExtraoralXray.Appearance = System.Windows.Forms.Appearance.Button;
            this.radioButtonExtraoralXray.Location = new System.Drawing.Point(289, 4);
            this.radioButtonExtraoralXray.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.radioButtonExtraoralXray.Name = "radioButtonExtraoralXray";
            this.radioButtonExtraoralXray.Size = new System.Drawing.Size(90, 23);
            this.radioButtonExtraoralXray.TabIndex = 2;
            this.radioButtonExtraoralXray.Text = "Extraoral X-rays";
            this.radioButtonExtraoralXray.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip.SetToolTip(this.radioButtonExtraoralXray, "Show extraoral x-rays only");
            this.radioButtonExtraoralXray.UseVisualStyleBackColor = false;
            this.radioButtonExtraoralXray.CheckedChanged += new System.EventHandler(this.radioButtonExtraoralXray_CheckedChanged);
            // 
            // radioButtonIntraoralXray
            // 
            this.radioButtonIntraoralXray.Appearance = System.Windows.Forms.Appearance.Button;
            this.radioButtonIntraoralXray.Location = new System.Drawing.Point(202, 4);
            this.radioButtonIntraoralXray.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.radioButtonIntraoralXray.Name = "radioButtonIntraoralXray";
            this.radioButtonIntraoralXray.Size = new System.Drawing.Size(87, 23);
            this.radioButtonIntraoralXray.TabIndex = 1;
            this.radioButtonIntraoralXray.Text = "Intraoral X-rays";
            this.radioButtonIntraoralXray.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip.SetToolTip(this.radioButtonIntraoralXray, "Show intraoral x-rays only");
            this.radioButtonIntraoralXray.UseVisualStyleBackColor = false;
            this.radioButtonIntraoralXray.CheckedChanged += new System.EventHandler(this.radioButtonIntraoralXray_CheckedChanged);
            // 
            // radioButtonAll
            // 
            this.radioButtonAll.Appearance = System.Windows.Forms.Appearance.Button;
            this.radioButtonAll.BackColor = System.Drawing.Color.LightBlue;
            this.radioButtonAll.Checked = true;
            this.radioButtonAll.Location = new System.Drawing.Point(139, 4);
            this.radioButtonAll.Name = "radioButtonAll";
            this.radioButtonAll.Size = new System.Drawing.Size(60, 23);
            this.radioButtonAll.TabIndex = 0;
            this.radioButtonAll.TabStop = true;
            this.radioButtonAll.Text = "All Types";
            this.radioButtonAll.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip.SetToolTip(this.radioButtonAll, "Show all types of images, models and volumes");
            this.radioButtonAll.UseVisualStyleBackColor = false;
            this.radioButtonAll.CheckedChanged += new System.EventHandler(this.radioButtonAll_CheckedChanged);
            // 
            // buttonFilterImages
            // 
            this.buttonFilterImages.Location = new System.Drawing.Point(3, 4);
            this.buttonFilterImages.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.buttonFilterImages.Name = "buttonFilterImages";
            this.buttonFilterImages.Size = new System.Drawing.Size(40, 23);
            this.buttonFilterImages.TabIndex = 15;
            this.buttonFilterImages.Text = "Filter";
            this.toolTip.SetToolTip(this.buttonFilterImages, "Click to change what types of images are shown");
            this.buttonFilterImages.UseVisualStyleBackColor = true;
            this.buttonFilterImages.Visible = false;
            this.buttonFilterImages.Click += new System.EventHandler(this.buttonFilterImages_Click);
            // 
            // radioButtonAI
            // 
            this.radioButtonAI.Appearance = System.Windows.Forms.Appearance.Button;
            this.radioButtonAI.Location = new System.Drawing.Point(716, 4);
            this.radioButtonAI.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.radioButtonAI.Name = "radioButtonAI";
            this.radioButtonAI.Size = new System.Drawing.Size(31, 23);
            this.radioButtonAI.TabIndex = 7;
            this.radioButtonAI.Text = "AI";
            this.radioButtonAI.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip.SetToolTip(this.radioButtonAI, "Show AI results only");
            this.radioButtonAI.UseVisualStyleBackColor = false;
            this.radioButtonAI.Visible = false;
            this.radioButtonAI.CheckedChanged += new System.EventHandler(this.radioButtonAI_CheckedChanged);
            // 
            // labelPage
            // 
            this.labelPage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelPage.AutoEllipsis = true;
            this.labelPage.Location = new System.Drawing.Point(900, 4);
            this.labelPage.Margin = new System.Windows.Forms.Padding(0);
            this.labelPage.Name = "labelPage";
            this.labelPage.Size = new System.Drawing.Size(36, 23);
            this.labelPage.TabIndex = 13;
            this.labelPage.Text = "/";
            this.labelPage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelSource
            // 
            this.labelSource.Location = new System.Drawing.Point(722, 8);
            this.labelSource.Name = "labelSource";
            this.labelSource.Size = new System.Drawing.Size(44, 13);
            this.labelSource.TabIndex = 10;
            this.labelSource.Text = "Source:";
            this.labelSource.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelDate
            // 
            this.labelDate.Location = new System.Drawing.Point(3, 8);
            this.labelDate.Name = "labelDate";
            this.labelDate.Size = new System.Drawing.Size(33, 13);
            this.labelDate.TabIndex = 8;
            this.labelDate.Text = "Date:";
            this.labelDate.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panelFilter
            // 
            this.panelFilter.BackColor = System.Drawing.SystemColors.Control;
            this.panelFilter.Controls.Add(this.radioButtonAI);
            this.panelFilter.Controls.Add(this.buttonPreferences);
            this.panelFilter.Controls.Add(this.labelPage);
            this.panelFilter.Controls.Add(this.buttonPageForward);
            this.panelFilter.Controls.Add(this.buttonPageBack);
            this.panelFilter.Controls.Add(this.labelSource);
            this.panelFilter.Controls.Add(this.comboBoxSource);
            this.panelFilter.Controls.Add(this.labelDate);
            this.panelFilter.Controls.Add(this.comboBoxDate);
            this.panelFilter.Controls.Add(this.radioButtonVolume);
            this.panelFilter.Controls.Add(this.radioButtonModel);
            this.panelFilter.Controls.Add(this.radioButtonExtraoralColor);
            this.panelFilter.Controls.Add(this.radioButtonIntraoralColor);
            this.panelFilter.Controls.Add(this.radioButtonExtraoralXray);
            this.panelFilter.Controls.Add(this.radioButtonIntraoralXray);
            this.panelFilter.Controls.Add(this.radioButtonAll);
            this.panelFilter.Controls.Add(this.buttonFilterImages);
            this.panelFilter.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelFilter.Location = new System.Drawing.Point(0, 0);
            this.panelFilter.Name = "panelFilter";
            this.panelFilter.Size = new System.Drawing.Size(994, 31);
            this.panelFilter.TabIndex = 2;
            // 
            // previewPanel
            // 
            this.previewPanel.AllowPreviewSelection = false;
            this.previewPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(44)))), ((int)(((byte)(44)))), ((int)(((byte)(44)))));
            this.previewPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.previewPanel.Location = new System.Drawing.Point(0, 31);
            this.previewPanel.Name = "previewPanel";
            this.previewPanel.Size = new System.Drawing.Size(994, 142);
            this.previewPanel.TabIndex = 3;
            this.previewPanel.RequestUncachedPreviews += new System.EventHandler(this.previewPanel_RequestUncachedPreviews);
            this.previewPanel.PreviewPagesUpdated += new System.EventHandler(this.previewPanel_PreviewPagesUpdated);
            this.previewPanel.PreviewClick += new System.EventHandler<Automator.Connector.ConnectorAssetPair>(this.previewPanel_PreviewClick);
            this.previewPanel.PreviewDoubleClick += new System.EventHandler<Automator.Connector.ConnectorAssetPair>(this.previewPanel_PreviewDoubleClick);
            // 
            // FilteredPreviewPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.previewPanel);
            this.Controls.Add(this.panelFilter);
            this.Name = "FilteredPreviewPanel";
            this.Size = new System.Drawing.Size(994, 173);
            this.Layout += new System.Windows.Forms.LayoutEventHandler(this.FilteredPreviewPanel_Layout);
            this.panelFilter.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ToolTip toolTip;
        private PreviewPanel previewPanel;
        private System.Windows.Forms.Button buttonPreferences;
        private System.Windows.Forms.Label labelPage;
        private System.Windows.Forms.Button buttonPageForward;
        private System.Windows.Forms.Button buttonPageBack;
        private System.Windows.Forms.Label labelSource;
        private System.Windows.Forms.ComboBox comboBoxSource;
        private System.Windows.Forms.Label labelDate;
        private System.Windows.Forms.ComboBox comboBoxDate;
        private System.Windows.Forms.RadioButton radioButtonVolume;
        private System.Windows.Forms.RadioButton radioButtonModel;
        private System.Windows.Forms.RadioButton radioButtonExtraoralColor;
        private System.Windows.Forms.RadioButton radioButtonIntraoralColor;
        private System.Windows.Forms.RadioButton radioButtonExtraoralXray;
        private System.Windows.Forms.RadioButton radioButtonIntraoralXray;
        private System.Windows.Forms.RadioButton radioButtonAll;
        private System.Windows.Forms.Button buttonFilterImages;
        private System.Windows.Forms.Panel panelFilter;
        private System.Windows.Forms.RadioButton radioButtonAI;
    }
}
