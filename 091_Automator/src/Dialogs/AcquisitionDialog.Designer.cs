namespace Automator.Dialogs
{
    partial class AcquisitionDialog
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
            this.components = new System.ComponentModel.Container();
            this.buttonAcquire = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.checkBoxDoNotApply = new System.Windows.Forms.CheckBox();
            this.checkBoxDoNotBill = new System.Windows.Forms.CheckBox();
            this.treeViewPresets = new System.Windows.Forms.TreeView();
            this.labelProvider = new System.Windows.Forms.Label();
            this.comboBoxProvider = new System.Windows.Forms.ComboBox();
            this.textBoxPreset = new System.Windows.Forms.TextBox();
            this.checkBoxDoNotPost = new System.Windows.Forms.CheckBox();
            this.textBoxCodes = new System.Windows.Forms.TextBox();
            this.comboBoxConnector = new System.Windows.Forms.ComboBox();
            this.labelConnector = new System.Windows.Forms.Label();
            this.groupBoxCodes = new System.Windows.Forms.GroupBox();
            this.groupBoxPreset = new System.Windows.Forms.GroupBox();
            this.labelPreset = new System.Windows.Forms.Label();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.checkBoxCreateVALDETIACase = new System.Windows.Forms.CheckBox();
            this.groupBoxCodes.SuspendLayout();
            this.groupBoxPreset.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonAcquire
            // 
            this.buttonAcquire.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonAcquire.Enabled = false;
            this.buttonAcquire.Location = new System.Drawing.Point(487, 326);
            this.buttonAcquire.Name = "buttonAcquire";
            this.buttonAcquire.Size = new System.Drawing.Size(90, 23);
            this.buttonAcquire.TabIndex = 0;
            this.buttonAcquire.Text = "Acquire Now";
            this.toolTip.SetToolTip(this.buttonAcquire, "Begin acquisition and post codes if selected");
            this.buttonAcquire.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(583, 326);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(90, 23);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Don't Acquire";
            this.toolTip.SetToolTip(this.buttonCancel, "Do not acquire or post codes");
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // checkBoxDoNotApply
            // 
            this.checkBoxDoNotApply.AutoSize = true;
            this.checkBoxDoNotApply.Enabled = false;
            this.checkBoxDoNotApply.Location = new System.Drawing.Point(6, 72);
            this.checkBoxDoNotApply.Name = "checkBoxDoNotApply";
            this.checkBoxDoNotApply.Size = new System.Drawing.Size(131, 17);
            this.checkBoxDoNotApply.TabIndex = 2;
            this.checkBoxDoNotApply.Text = "Do Not Apply Charges";
            this.toolTip.SetToolTip(this.checkBoxDoNotApply, "Do not apply charges to the posted codes");
            this.checkBoxDoNotApply.UseVisualStyleBackColor = true;
            this.checkBoxDoNotApply.CheckedChanged += new System.EventHandler(this.checkBoxDoNotApply_CheckedChanged);
            // 
            // checkBoxDoNotBill
            // 
            this.checkBoxDoNotBill.AutoSize = true;
            this.checkBoxDoNotBill.Enabled = false;
            this.checkBoxDoNotBill.Location = new System.Drawing.Point(6, 95);
            this.checkBoxDoNotBill.Name = "checkBoxDoNotBill";
            this.checkBoxDoNotBill.Size = new System.Drawing.Size(138, 17);
            this.checkBoxDoNotBill.TabIndex = 3;
            this.checkBoxDoNotBill.Text = "Do Not Bill to Insurance";
            this.toolTip.SetToolTip(this.checkBoxDoNotBill, "Do not bill insurance for the posted codes");
            this.checkBoxDoNotBill.UseVisualStyleBackColor = true;
            // 
            // treeViewPresets
            // 
            this.treeViewPresets.HideSelection = false;
            this.treeViewPresets.Location = new System.Drawing.Point(12, 31);
            this.treeViewPresets.Name = "treeViewPresets";
            this.treeViewPresets.ShowNodeToolTips = true;
            this.treeViewPresets.Size = new System.Drawing.Size(275, 318);
            this.treeViewPresets.TabIndex = 4;
            this.treeViewPresets.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewPresets_AfterSelect);
            // 
            // labelProvider
            // 
            this.labelProvider.AutoSize = true;
            this.labelProvider.Location = new System.Drawing.Point(6, 125);
            this.labelProvider.Name = "labelProvider";
            this.labelProvider.Size = new System.Drawing.Size(49, 13);
            this.labelProvider.TabIndex = 6;
            this.labelProvider.Text = "Provider:";
            // 
            // comboBoxProvider
            // 
            this.comboBoxProvider.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxProvider.Enabled = false;
            this.comboBoxProvider.FormattingEnabled = true;
            this.comboBoxProvider.Location = new System.Drawing.Point(61, 122);
            this.comboBoxProvider.Name = "comboBoxProvider";
            this.comboBoxProvider.Size = new System.Drawing.Size(313, 21);
            this.comboBoxProvider.TabIndex = 7;
            this.toolTip.SetToolTip(this.comboBoxProvider, "Select the associated provider to post codes from");
            // 
            // textBoxPreset
            // 
            this.textBoxPreset.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxPreset.Location = new System.Drawing.Point(6, 19);
            this.textBoxPreset.Name = "textBoxPreset";
            this.textBoxPreset.ReadOnly = true;
            this.textBoxPreset.Size = new System.Drawing.Size(368, 20);
            this.textBoxPreset.TabIndex = 9;
            // 
            // checkBoxDoNotPost
            // 
            this.checkBoxDoNotPost.AutoSize = true;
            this.checkBoxDoNotPost.Enabled = false;
            this.checkBoxDoNotPost.Location = new System.Drawing.Point(6, 49);
            this.checkBoxDoNotPost.Name = "checkBoxDoNotPost";
            this.checkBoxDoNotPost.Size = new System.Drawing.Size(117, 17);
            this.checkBoxDoNotPost.TabIndex = 10;
            this.checkBoxDoNotPost.Text = "Do Not Post Codes";
            this.toolTip.SetToolTip(this.checkBoxDoNotPost, "Do not post the associated codes");
            this.checkBoxDoNotPost.UseVisualStyleBackColor = true;
            this.checkBoxDoNotPost.CheckedChanged += new System.EventHandler(this.checkBoxDoNotPost_CheckedChanged);
            // 
            // textBoxCodes
            // 
            this.textBoxCodes.Location = new System.Drawing.Point(6, 19);
            this.textBoxCodes.Name = "textBoxCodes";
            this.textBoxCodes.ReadOnly = true;
            this.textBoxCodes.Size = new System.Drawing.Size(368, 20);
            this.textBoxCodes.TabIndex = 11;
            // 
            // comboBoxConnector
            // 
            this.comboBoxConnector.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxConnector.Enabled = false;
            this.comboBoxConnector.FormattingEnabled = true;
            this.comboBoxConnector.Location = new System.Drawing.Point(104, 53);
            this.comboBoxConnector.Name = "comboBoxConnector";
            this.comboBoxConnector.Size = new System.Drawing.Size(270, 21);
            this.comboBoxConnector.TabIndex = 13;
            this.toolTip.SetToolTip(this.comboBoxConnector, "Select the imaging software that you would like to acquire with");
            this.comboBoxConnector.SelectedIndexChanged += new System.EventHandler(this.comboBoxConnector_SelectedIndexChanged);
            // 
            // labelConnector
            // 
            this.labelConnector.AutoSize = true;
            this.labelConnector.Location = new System.Drawing.Point(6, 56);
            this.labelConnector.Name = "labelConnector";
            this.labelConnector.Size = new System.Drawing.Size(92, 13);
            this.labelConnector.TabIndex = 14;
            this.labelConnector.Text = "Imaging Software:";
            // 
            // groupBoxCodes
            // 
            this.groupBoxCodes.Controls.Add(this.textBoxCodes);
            this.groupBoxCodes.Controls.Add(this.checkBoxDoNotApply);
            this.groupBoxCodes.Controls.Add(this.checkBoxDoNotBill);
            this.groupBoxCodes.Controls.Add(this.checkBoxDoNotPost);
            this.groupBoxCodes.Controls.Add(this.comboBoxProvider);
            this.groupBoxCodes.Controls.Add(this.labelProvider);
            this.groupBoxCodes.Location = new System.Drawing.Point(293, 128);
            this.groupBoxCodes.Name = "groupBoxCodes";
            this.groupBoxCodes.Size = new System.Drawing.Size(380, 158);
            this.groupBoxCodes.TabIndex = 15;
            this.groupBoxCodes.TabStop = false;
            this.groupBoxCodes.Text = "Associated Codes:";
            // 
            // groupBoxPreset
            // 
            this.groupBoxPreset.Controls.Add(this.textBoxPreset);
            this.groupBoxPreset.Controls.Add(this.comboBoxConnector);
            this.groupBoxPreset.Controls.Add(this.labelConnector);
            this.groupBoxPreset.Location = new System.Drawing.Point(293, 31);
            this.groupBoxPreset.Name = "groupBoxPreset";
            this.groupBoxPreset.Size = new System.Drawing.Size(380, 91);
            this.groupBoxPreset.TabIndex = 16;
            this.groupBoxPreset.TabStop = false;
            this.groupBoxPreset.Text = "Selected Preset:";
            // 
            // labelPreset
            // 
            this.labelPreset.AutoSize = true;
            this.labelPreset.Location = new System.Drawing.Point(12, 12);
            this.labelPreset.Name = "labelPreset";
            this.labelPreset.Size = new System.Drawing.Size(82, 13);
            this.labelPreset.TabIndex = 17;
            this.labelPreset.Text = "Select a Preset:";
            // 
            // checkBoxCreateVALDETIACase
            // 
            this.checkBoxCreateVALDETIACase.AutoSize = true;
            this.checkBoxCreateVALDETIACase.Location = new System.Drawing.Point(299, 292);
            this.checkBoxCreateVALDETIACase.Name = "checkBoxCreateVALDETIACase";
            this.checkBoxCreateVALDETIACase.Size = new System.Drawing.Size(180, 17);
            this.checkBoxCreateVALDETIACase.TabIndex = 18;
            this.checkBoxCreateVALDETIACase.Text = "Create associated VALDETIA lab case";
            this.toolTip.SetToolTip(this.checkBoxCreateVALDETIACase, "Create a new associated lab case in VALDETIA");
            this.checkBoxCreateVALDETIACase.UseVisualStyleBackColor = true;
            this.checkBoxCreateVALDETIACase.Visible = false;
            // 
            // AcquisitionDialog
            // 
            this.AcceptButton = this.buttonAcquire;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(684, 361);
            this.Controls.Add(this.checkBoxCreateVALDETIACase);
            this.Controls.Add(this.labelPreset);
            this.Controls.Add(this.groupBoxPreset);
            this.Controls.Add(this.groupBoxCodes);
            this.Controls.Add(this.treeViewPresets);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonAcquire);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AcquisitionDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Smart Image Acquisition";
            this.groupBoxCodes.ResumeLayout(false);
            this.groupBoxCodes.PerformLayout();
            this.groupBoxPreset.ResumeLayout(false);
            this.groupBoxPreset.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button buttonAcquire;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.CheckBox checkBoxDoNotApply;
        private System.Windows.Forms.CheckBox checkBoxDoNotBill;
        private System.Windows.Forms.TreeView treeViewPresets;
        private System.Windows.Forms.Label labelProvider;
        private System.Windows.Forms.ComboBox comboBoxProvider;
        private System.Windows.Forms.TextBox textBoxPreset;
        private System.Windows.Forms.CheckBox checkBoxDoNotPost;
        private System.Windows.Forms.TextBox textBoxCodes;
        private System.Windows.Forms.ComboBox comboBoxConnector;
        private System.Windows.Forms.Label labelConnector;
        private System.Windows.Forms.GroupBox groupBoxCodes;
        private System.Windows.Forms.GroupBox groupBoxPreset;
        private System.Windows.Forms.Label labelPreset;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.CheckBox checkBoxCreateVALDETIACase;
    }
}
