namespace eDex
{
    partial class EDexForm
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EDexForm));
            this.toolStrip1 = new eDex.Common.ToolStripEx();
            this.patientTabControl = new System.Windows.Forms.TabPage();
            this._patientPreviewControl = new eDex.PatientInfoControl();
            this.insCarrierTabControl = new System.Windows.Forms.TabPage();
            this.insInfoControl = new eDex.InsuranceInfoControl();
            this.employerTabControl = new System.Windows.Forms.TabPage();
            this.empInfoControl = new eDex.Controls.EmployerInfoControl();
            this.staffInfoTabControl = new System.Windows.Forms.TabPage();
            this._staffInfoControl = new eDex.Controls.StaffInfoControl();
            this.referralInfoTab = new System.Windows.Forms.TabPage();
            this._referralInfoControl = new eDex.Controls.ReferralInfoControl();
            this.expandCollaspeButton = new System.Windows.Forms.Button();
            this.lockedButton = new System.Windows.Forms.Button();
            this._ContactInfoControl = new System.Windows.Forms.TabPage();
            this._customContactControl = new eDex.Controls.CustomContactInfoControl();
            this.ModuleToolBar = new eDex.Common.ToolStripEx();
            this.loadingControl1 = new eDex.Controls.LoadingControl();
            this.viewerTabControl = new eDex.Controls.CloseableTabControl();
            this.roloControl = new eDex.RolodexControl();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.addContactButton = new System.Windows.Forms.ToolStripButton();
            this.editCategoryBtn = new System.Windows.Forms.ToolStripButton();
            this.expandCollapseTBButton = new System.Windows.Forms.ToolStripButton();
            this.refreshBtn = new System.Windows.Forms.ToolStripButton();
            this.SettingsButton = new System.Windows.Forms.ToolStripButton();
            this.helpBtn = new System.Windows.Forms.ToolStripDropDownButton();
            this.button1 = new System.Windows.Forms.Button();
            this.FamFileDrop = new System.Windows.Forms.ToolStripDropDownButton();
            this.LedgerDropBtn = new System.Windows.Forms.ToolStripDropDownButton();
            this.ApptBookDropBtn = new System.Windows.Forms.ToolStripDropDownButton();
            this.ChartDropBtn = new System.Windows.Forms.ToolStripDropDownButton();
            this.DocCenterDropBtn = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStrip1.SuspendLayout();
            this.patientTabControl.SuspendLayout();
            this.insCarrierTabControl.SuspendLayout();
            this.employerTabControl.SuspendLayout();
            this.staffInfoTabControl.SuspendLayout();
            this.referralInfoTab.SuspendLayout();
            this._ContactInfoControl.SuspendLayout();
            this.ModuleToolBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackColor = System.Drawing.SystemColors.Control;
            this.toolStrip1.ClickThrough = true;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton3,
            this.addContactButton,
            this.editCategoryBtn,
            this.expandCollapseTBButton,
            this.refreshBtn,
            this.SettingsButton,
            this.helpBtn});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.MinimumSize = new System.Drawing.Size(850, 44);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.toolStrip1.Size = new System.Drawing.Size(850, 44);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // patientTabControl
            // 
            this.patientTabControl.BackColor = System.Drawing.SystemColors.Control;
            this.patientTabControl.Controls.Add(this._patientPreviewControl);
            this.patientTabControl.Location = new System.Drawing.Point(4, 22);
            this.patientTabControl.Name = "patientTabControl";
            this.patientTabControl.Padding = new System.Windows.Forms.Padding(3);
            this.patientTabControl.Size = new System.Drawing.Size(483, 564);
            this.patientTabControl.TabIndex = 0;
            this.patientTabControl.Text = "Patient";
            // 
            // _patientPreviewControl
            // 
            this._patientPreviewControl.AutoSize = true;
            this._patientPreviewControl.Location = new System.Drawing.Point(0, 0);
            this._patientPreviewControl.Margin = new System.Windows.Forms.Padding(4);
            this._patientPreviewControl.Name = "_patientPreviewControl";
            this._patientPreviewControl.PatId = 0;
            this._patientPreviewControl.Size = new System.Drawing.Size(486, 641);
            this._patientPreviewControl.TabIndex = 0;
            this._patientPreviewControl.OnRequestNewPreview += new eDex.Controls.RequestNewPreview(this.OnRequestNewPreview);
            // 
            // insCarrierTabControl
            // 
            this.insCarrierTabControl.BackColor = System.Drawing.SystemColors.Control;
            this.insCarrierTabControl.Controls.Add(this.insInfoControl);
            this.insCarrierTabControl.Location = new System.Drawing.Point(4, 22);
            this.insCarrierTabControl.Name = "insCarrierTabControl";
            this.insCarrierTabControl.Size = new System.Drawing.Size(483, 564);
            this.insCarrierTabControl.TabIndex = 1;
            this.insCarrierTabControl.Text = "Ins Carrier";
            // 
            // insInfoControl
            // 
            this.insInfoControl.AutoSize = true;
            this.insInfoControl.Location = new System.Drawing.Point(-1, 3);
            this.insInfoControl.Margin = new System.Windows.Forms.Padding(4);
            this.insInfoControl.Name = "insInfoControl";
            this.insInfoControl.Size = new System.Drawing.Size(483, 637);
            this.insInfoControl.TabIndex = 0;
            this.insInfoControl.OnRequestNewPreview += new eDex.Controls.RequestNewPreview(this.OnRequestNewPreview);
            // 
            // employerTabControl
            // 
            this.employerTabControl.Controls.Add(this.empInfoControl);
            this.employerTabControl.Location = new System.Drawing.Point(4, 22);
            this.employerTabControl.Name = "employerTabControl";
            this.employerTabControl.Padding = new System.Windows.Forms.Padding(3);
            this.employerTabControl.Size = new System.Drawing.Size(483, 564);
            this.employerTabControl.TabIndex = 2;
            this.employerTabControl.Text = "Employer";
            this.employerTabControl.UseVisualStyleBackColor = true;
            // 
            // empInfoControl
            // 
            this.empInfoControl.AutoSize = true;
            this.empInfoControl.BackColor = System.Drawing.SystemColors.Control;
            this.empInfoControl.Location = new System.Drawing.Point(0, 0);
            this.empInfoControl.Margin = new System.Windows.Forms.Padding(4);
            this.empInfoControl.Name = "empInfoControl";
            this.empInfoControl.Size = new System.Drawing.Size(482, 635);
            this.empInfoControl.TabIndex = 0;
            this.empInfoControl.OnRequestNewPreview += new eDex.Controls.RequestNewPreview(this.OnRequestNewPreview);
            // 
            // staffInfoTabControl
            // 
            this.staffInfoTabControl.Controls.Add(this._staffInfoControl);
            this.staffInfoTabControl.Location = new System.Drawing.Point(4, 22);
            this.staffInfoTabControl.Name = "staffInfoTabControl";
            this.staffInfoTabControl.Padding = new System.Windows.Forms.Padding(3);
            this.staffInfoTabControl.Size = new System.Drawing.Size(483, 564);
            this.staffInfoTabControl.TabIndex = 3;
            this.staffInfoTabControl.Text = "Staff";
            this.staffInfoTabControl.UseVisualStyleBackColor = true;
            // 
            // _staffInfoControl
            // 
            this._staffInfoControl.AutoSize = true;
            this._staffInfoControl.BackColor = System.Drawing.SystemColors.Control;
            this._staffInfoControl.Location = new System.Drawing.Point(0, 0);
            this._staffInfoControl.Margin = new System.Windows.Forms.Padding(4);
            this._staffInfoControl.Name = "_staffInfoControl";
            this._staffInfoControl.Size = new System.Drawing.Size(485, 641);
            this._staffInfoControl.TabIndex = 0;
            this._staffInfoControl.OnRequestNewPreview += new eDex.Controls.RequestNewPreview(this.OnRequestNewPreview);
            // 
            // referralInfoTab
            // 
            this.referralInfoTab.BackColor = System.Drawing.SystemColors.Control;
            this.referralInfoTab.Controls.Add(this._referralInfoControl);
            this.referralInfoTab.Location = new System.Drawing.Point(4, 22);
            this.referralInfoTab.Name = "referralInfoTab";
            this.referralInfoTab.Padding = new System.Windows.Forms.Padding(3);
            this.referralInfoTab.Size = new System.Drawing.Size(483, 564);
            this.referralInfoTab.TabIndex = 4;
            this.referralInfoTab.Text = "Referral";
            // 
            // _referralInfoControl
            // 
            this._referralInfoControl.AutoSize = true;
            this._referralInfoControl.Location = new System.Drawing.Point(0, 0);
            this._referralInfoControl.Margin = new System.Windows.Forms.Padding(4);
            this._referralInfoControl.Name = "_referralInfoControl";
            this._referralInfoControl.Size = new System.Drawing.Size(489, 637);
            this._referralInfoControl.TabIndex = 0;
            // 
            // expandCollaspeButton
            // 
            this.expandCollaspeButton.BackColor = System.Drawing.Color.Transparent;
            this.expandCollaspeButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.expandCollaspeButton.FlatAppearance.BorderSize = 0;
            this.expandCollaspeButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.expandCollaspeButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.expandCollaspeButton.Location = new System.Drawing.Point(337, 300);
            this.expandCollaspeButton.Name = "expandCollaspeButton";
            this.expandCollaspeButton.Size = new System.Drawing.Size(17, 27);
            this.expandCollaspeButton.TabIndex = 4;
            this.expandCollaspeButton.Text = "<";
            this.expandCollaspeButton.UseVisualStyleBackColor = false;
            this.expandCollaspeButton.Click += new System.EventHandler(this.ExpandCollapse_Click);
            // 
            // lockedButton
            // 
            this.lockedButton.BackColor = System.Drawing.Color.Black;
            this.lockedButton.Enabled = false;
            this.lockedButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lockedButton.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.lockedButton.Location = new System.Drawing.Point(289, 0);
            this.lockedButton.Name = "lockedButton";
            this.lockedButton.Size = new System.Drawing.Size(124, 41);
            this.lockedButton.TabIndex = 5;
            this.lockedButton.Text = "Application Locked - Click to Continue";
            this.lockedButton.UseVisualStyleBackColor = false;
            this.lockedButton.Visible = false;
            this.lockedButton.Click += new System.EventHandler(this.LockedButton_Click);
            // 
            // _ContactInfoControl
            // 
            this._ContactInfoControl.BackColor = System.Drawing.SystemColors.Control;
            this._ContactInfoControl.Controls.Add(this._customContactControl);
            this._ContactInfoControl.Location = new System.Drawing.Point(4, 22);
            this._ContactInfoControl.Name = "_ContactInfoControl";
            this._ContactInfoControl.Padding = new System.Windows.Forms.Padding(3);
            this._ContactInfoControl.Size = new System.Drawing.Size(483, 564);
            this._ContactInfoControl.TabIndex = 0;
            this._ContactInfoControl.Text = "Contact";
            // 
            // _customContactControl
            // 
            this._customContactControl.AutoSize = true;
            this._customContactControl.Location = new System.Drawing.Point(0, 0);
            this._customContactControl.Margin = new System.Windows.Forms.Padding(4);
            this._customContactControl.Name = "_customContactControl";
            this._customContactControl.Size = new System.Drawing.Size(483, 643);
            this._customContactControl.TabIndex = 0;
            // 
            // ModuleToolBar
            // 
            this.ModuleToolBar.BackColor = System.Drawing.SystemColors.Control;
            this.ModuleToolBar.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ModuleToolBar.ClickThrough = true;
            this.ModuleToolBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ModuleToolBar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.ModuleToolBar.ImageScalingSize = new System.Drawing.Size(64, 64);
            this.ModuleToolBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.FamFileDrop,
            this.LedgerDropBtn,
            this.ApptBookDropBtn,
            this.ChartDropBtn,
            this.DocCenterDropBtn});
            this.ModuleToolBar.Location = new System.Drawing.Point(0, 616);
            this.ModuleToolBar.Name = "ModuleToolBar";
            this.ModuleToolBar.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.ModuleToolBar.Size = new System.Drawing.Size(850, 71);
            this.ModuleToolBar.TabIndex = 6;
            this.ModuleToolBar.Text = "ModuleToolBar";
            // 
            // loadingControl1
            // 
            this.loadingControl1.Enabled = false;
            this.loadingControl1.Location = new System.Drawing.Point(144, 254);
            this.loadingControl1.Name = "loadingControl1";
            this.loadingControl1.Size = new System.Drawing.Size(331, 82);
            this.loadingControl1.TabIndex = 7;
            this.loadingControl1.Visible = false;
            this.loadingControl1.AbortRequested += new System.EventHandler(this.LoadingControl_AbortRequested);
            // 
            // viewerTabControl
            // 
            this.viewerTabControl.Location = new System.Drawing.Point(360, 3);
            this.viewerTabControl.Name = "viewerTabControl";
            this.viewerTabControl.Size = new System.Drawing.Size(490, 667);
            this.viewerTabControl.TabIndex = 2;
            this.viewerTabControl.NewCloseTabRequest += new eDex.Controls.CloseableTabControl.CloseTabRequest(this.viewerTabControl_NewCloseTabRequest);
            this.viewerTabControl.DblClickRequest += new System.Windows.Forms.MouseEventHandler(this.viewerTabControl_DblClickRequest);
            this.viewerTabControl.Load += new System.EventHandler(this.ViewerTabControl_Load);
            // 
            // roloControl
            // 
            this.roloControl.AutoSize = true;
            this.roloControl.FilterText = "All";
            this.roloControl.Location = new System.Drawing.Point(0, 40);
            this.roloControl.Margin = new System.Windows.Forms.Padding(4);
            this.roloControl.Name = "roloControl";
            this.roloControl.Size = new System.Drawing.Size(334, 634);
            this.roloControl.TabIndex = 1;
            this.roloControl.RequestingClear += new System.EventHandler(this.RoloControl_RequestingClear);
            this.roloControl.SelectedIndexChanged += new System.EventHandler(this.RoloControl_SelectedIndexChanged);
            // 
            // toolStripButton3
            // 
            this.toolStripButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripButton3.Image = global::eDex.Properties.Resources.EZD_eDex_change_current_filter_64;
            this.toolStripButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Size = new System.Drawing.Size(36, 41);
            this.toolStripButton3.Text = "Set Filters";
            this.toolStripButton3.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.toolStripButton3.TextDirection = System.Windows.Forms.ToolStripTextDirection.Vertical270;
            this.toolStripButton3.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.toolStripButton3.Click += new System.EventHandler(this.LaunchFilterSelect);
            // 
            // addContactButton
            // 
            this.addContactButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.addContactButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.addContactButton.Image = global::eDex.Properties.Resources.newcontact;
            this.addContactButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.addContactButton.Name = "addContactButton";
            this.addContactButton.Size = new System.Drawing.Size(36, 41);
            this.addContactButton.Text = "New Contact";
            this.addContactButton.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.addContactButton.TextDirection = System.Windows.Forms.ToolStripTextDirection.Vertical270;
            this.addContactButton.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.addContactButton.Click += new System.EventHandler(this.LaunchNewContact);
            // 
            // editCategoryBtn
            // 
            this.editCategoryBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.editCategoryBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.editCategoryBtn.Image = global::eDex.Properties.Resources.categorysetup;
            this.editCategoryBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.editCategoryBtn.Name = "editCategoryBtn";
            this.editCategoryBtn.Size = new System.Drawing.Size(36, 41);
            this.editCategoryBtn.Text = "Edit Contact Categories";
            this.editCategoryBtn.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.editCategoryBtn.TextDirection = System.Windows.Forms.ToolStripTextDirection.Vertical270;
            this.editCategoryBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.editCategoryBtn.Click += new System.EventHandler(this.LaunchSetupCategory);
            // 
            // expandCollapseTBButton
            // 
            this.expandCollapseTBButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.expandCollapseTBButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.expandCollapseTBButton.Image = global::eDex.Properties.Resources.lessinfo;
            this.expandCollapseTBButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.expandCollapseTBButton.Name = "expandCollapseTBButton";
            this.expandCollapseTBButton.Size = new System.Drawing.Size(36, 41);
            this.expandCollapseTBButton.Text = "Less Information";
            this.expandCollapseTBButton.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.expandCollapseTBButton.TextDirection = System.Windows.Forms.ToolStripTextDirection.Vertical270;
            this.expandCollapseTBButton.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.expandCollapseTBButton.Click += new System.EventHandler(this.ExpandCollapse_Click);
            // 
            // refreshBtn
            // 
            this.refreshBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.refreshBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.refreshBtn.Image = global::eDex.Properties.Resources.refresh;
            this.refreshBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.refreshBtn.Name = "refreshBtn";
            this.refreshBtn.Size = new System.Drawing.Size(36, 41);
            this.refreshBtn.Text = "Refresh";
            this.refreshBtn.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.refreshBtn.TextDirection = System.Windows.Forms.ToolStripTextDirection.Vertical270;
            this.refreshBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.refreshBtn.ToolTipText = "Refresh";
            this.refreshBtn.Click += new System.EventHandler(this.RefreshClick);
            // 
            // SettingsButton
            // 
            this.SettingsButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.SettingsButton.Image = ((System.Drawing.Image)(resources.GetObject("SettingsButton.Image")));
            this.SettingsButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SettingsButton.Name = "SettingsButton";
            this.SettingsButton.Size = new System.Drawing.Size(36, 41);
            this.SettingsButton.Text = "eDex Settings";
            this.SettingsButton.Click += new System.EventHandler(this.SettingsButton_Click);
            // 
            // helpBtn
            // 
            this.helpBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.helpBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.helpBtn.Image = global::eDex.Properties.Resources.help;
            this.helpBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.helpBtn.Name = "helpBtn";
            this.helpBtn.ShowDropDownArrow = false;
            this.helpBtn.Size = new System.Drawing.Size(36, 41);
            this.helpBtn.Text = "Help";
            this.helpBtn.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.helpBtn.TextDirection = System.Windows.Forms.ToolStripTextDirection.Vertical270;
            this.helpBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.helpBtn.DropDownOpening += new System.EventHandler(this.helpBtn_DropDownOpening);
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.SystemColors.Control;
            this.button1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button1.BackgroundImage")));
            this.button1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.button1.FlatAppearance.BorderSize = 0;
            this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button1.Location = new System.Drawing.Point(342, 33);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(6, 572);
            this.button1.TabIndex = 3;
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.ExpandCollapse_Click);
            // 
            // FamFileDrop
            // 
            this.FamFileDrop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.FamFileDrop.Image = global::eDex.Properties.Resources.famifile;
            this.FamFileDrop.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.FamFileDrop.Name = "FamFileDrop";
            this.FamFileDrop.ShowDropDownArrow = false;
            this.FamFileDrop.Size = new System.Drawing.Size(68, 68);
            this.FamFileDrop.ToolTipText = "Family File";
            this.FamFileDrop.DropDownOpening += new System.EventHandler(this.FamFileDrop_DropDownOpening);
            // 
            // LedgerDropBtn
            // 
            this.LedgerDropBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.LedgerDropBtn.Image = global::eDex.Properties.Resources.ledger;
            this.LedgerDropBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.LedgerDropBtn.Name = "LedgerDropBtn";
            this.LedgerDropBtn.ShowDropDownArrow = false;
            this.LedgerDropBtn.Size = new System.Drawing.Size(68, 68);
            this.LedgerDropBtn.ToolTipText = "Ledger";
            this.LedgerDropBtn.DropDownOpening += new System.EventHandler(this.LedgerDropBtn_DropDownOpening);
            // 
            // ApptBookDropBtn
            // 
            this.ApptBookDropBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ApptBookDropBtn.Image = global::eDex.Properties.Resources.apptbook;
            this.ApptBookDropBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ApptBookDropBtn.Name = "ApptBookDropBtn";
            this.ApptBookDropBtn.ShowDropDownArrow = false;
            this.ApptBookDropBtn.Size = new System.Drawing.Size(68, 68);
            this.ApptBookDropBtn.ToolTipText = "Appointment Book";
            this.ApptBookDropBtn.DropDownOpening += new System.EventHandler(this.ApptBookDropBtn_DropDownOpening);
            // 
            // ChartDropBtn
            // 
            this.ChartDropBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ChartDropBtn.Image = global::eDex.Properties.Resources.Chart_tooth_64;
            this.ChartDropBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ChartDropBtn.Name = "ChartDropBtn";
            this.ChartDropBtn.ShowDropDownArrow = false;
            this.ChartDropBtn.Size = new System.Drawing.Size(68, 68);
            this.ChartDropBtn.ToolTipText = "Patient Chart";
            this.ChartDropBtn.DropDownOpening += new System.EventHandler(this.ChartDropBtn_DropDownOpening);
            // 
            // DocCenterDropBtn
            // 
            this.DocCenterDropBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.DocCenterDropBtn.Image = global::eDex.Properties.Resources.doccntr;
            this.DocCenterDropBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.DocCenterDropBtn.Name = "DocCenterDropBtn";
            this.DocCenterDropBtn.ShowDropDownArrow = false;
            this.DocCenterDropBtn.Size = new System.Drawing.Size(68, 68);
            this.DocCenterDropBtn.ToolTipText = "Document Center";
            this.DocCenterDropBtn.DropDownOpening += new System.EventHandler(this.DocCenterDropBtn_DropDownOpening);
            // 
            // EDexForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(850, 687);
            this.Controls.Add(this.lockedButton);
            this.Controls.Add(this.loadingControl1);
            this.Controls.Add(this.viewerTabControl);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.expandCollaspeButton);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.ModuleToolBar);
            this.Controls.Add(this.roloControl);
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "eDexForm";
            this.Text = "eDex";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.EDexForm_FormClosed);
            this.Load += new System.EventHandler(this.EDexForm_Load);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.EDexForm_KeyUp);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.patientTabControl.ResumeLayout(false);
            this.patientTabControl.PerformLayout();
            this.insCarrierTabControl.ResumeLayout(false);
            this.insCarrierTabControl.PerformLayout();
            this.employerTabControl.ResumeLayout(false);
            this.employerTabControl.PerformLayout();
            this.staffInfoTabControl.ResumeLayout(false);
            this.staffInfoTabControl.PerformLayout();
            this.referralInfoTab.ResumeLayout(false);
            this.referralInfoTab.PerformLayout();
            this._ContactInfoControl.ResumeLayout(false);
            this._ContactInfoControl.PerformLayout();
            this.ModuleToolBar.ResumeLayout(false);
            this.ModuleToolBar.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private eDex.Common.ToolStripEx toolStrip1;
        private System.Windows.Forms.ToolStripButton addContactButton;
        private System.Windows.Forms.ToolStripButton toolStripButton3;
        private System.Windows.Forms.ToolStripButton expandCollapseTBButton;
        private System.Windows.Forms.ToolStripButton editCategoryBtn;
        private System.Windows.Forms.ToolStripButton refreshBtn;
        private System.Windows.Forms.ToolStripDropDownButton helpBtn;
        private RolodexControl roloControl;
        private eDex.Controls.CloseableTabControl viewerTabControl;
        private System.Windows.Forms.TabPage patientTabControl;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button expandCollaspeButton;
        private PatientInfoControl _patientPreviewControl;
        private System.Windows.Forms.TabPage insCarrierTabControl;
        private InsuranceInfoControl insInfoControl;
        private System.Windows.Forms.TabPage employerTabControl;
        private eDex.Controls.EmployerInfoControl empInfoControl;
        private System.Windows.Forms.TabPage staffInfoTabControl;
        private eDex.Controls.StaffInfoControl _staffInfoControl;
        private System.Windows.Forms.TabPage referralInfoTab;
        private eDex.Controls.ReferralInfoControl _referralInfoControl;
        private System.Windows.Forms.Button lockedButton;
        private System.Windows.Forms.TabPage _ContactInfoControl;
        private eDex.Controls.CustomContactInfoControl _customContactControl;
        private System.Windows.Forms.ToolStripButton SettingsButton;
        private eDex.Common.ToolStripEx ModuleToolBar;
        private System.Windows.Forms.ToolStripDropDownButton FamFileDrop;
        private System.Windows.Forms.ToolStripDropDownButton LedgerDropBtn;
        private System.Windows.Forms.ToolStripDropDownButton ApptBookDropBtn;
        private System.Windows.Forms.ToolStripDropDownButton ChartDropBtn;
        private System.Windows.Forms.ToolStripDropDownButton DocCenterDropBtn;
        private eDex.Controls.LoadingControl loadingControl1;
    }
}
