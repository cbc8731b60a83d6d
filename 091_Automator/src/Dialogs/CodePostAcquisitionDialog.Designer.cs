namespace Automator.Dialogs
{
    partial class CodePostAcquisitionDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(CodePostAcquisitionDialog));
            this.labelPreset = new System.Windows.Forms.Label();
            this.groupBoxPreset = new System.Windows.Forms.GroupBox();
            this.textBoxPreset = new System.Windows.Forms.TextBox();
            this.comboBoxConnector = new System.Windows.Forms.ComboBox();
            this.labelConnector = new System.Windows.Forms.Label();
            this.treeViewPresets = new System.Windows.Forms.TreeView();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonAcquire = new System.Windows.Forms.Button();
            this.groupBoxNotice = new System.Windows.Forms.GroupBox();
            this.labelNotice = new System.Windows.Forms.Label();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.groupBoxCodes = new System.Windows.Forms.GroupBox();
            this.textBoxCodes = new System.Windows.Forms.TextBox();
            this.groupBoxPreset.SuspendLayout();
            this.groupBoxNotice.SuspendLayout();
            this.groupBoxCodes.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelPreset
            // 
            this.labelPreset.AutoSize = true;
            this.labelPreset.Location = new System.Drawing.Point(12, 12);
            this.labelPreset.Name = "labelPreset";
            this.labelPreset.Size = new System.Drawing.Size(82, 13);
            this.labelPreset.TabIndex = 22;
            this.labelPreset.Text = "Select a Preset:";
            // 
            // groupBoxPreset
            // 
            this.groupBoxPreset.Controls.Add(this.textBoxPreset);
            this.groupBoxPreset.Controls.Add(this.comboBoxConnector);
            this.groupBoxPreset.Controls.Add(this.labelConnector);
            this.groupBoxPreset.Location = new System.Drawing.Point(293, 31);
            this.groupBoxPreset.Name = "groupBoxPreset";
            this.groupBoxPreset.Size = new System.Drawing.Size(380, 91);
            this.groupBoxPreset.TabIndex = 21;
            this.groupBoxPreset.TabStop = false;
            this.groupBoxPreset.Text = "Selected Preset:";
            // 
            // textBoxPreset
            // 
            this.textBoxPreset.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.textBoxPreset.Location = new System.Drawing.Point(6, 19);
            this.textBoxPreset.Name = "textBoxPreset";
            this.textBoxPreset.ReadOnly = true;
            this.textBoxPreset.Size = new System.Drawing.Size(368, 20);
            this.textBoxPreset.TabIndex = 9;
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
            // treeViewPresets
            // 
            this.treeViewPresets.HideSelection = false;
            this.treeViewPresets.Location = new System.Drawing.Point(12, 31);
            this.treeViewPresets.Name = "treeViewPresets";
            this.treeViewPresets.ShowNodeToolTips = true;
            this.treeViewPresets.Size = new System.Drawing.Size(275, 250);
            this.treeViewPresets.TabIndex = 20;
            this.treeViewPresets.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewPresets_AfterSelect);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(577, 287);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(90, 23);
            this.buttonCancel.TabIndex = 19;
            this.buttonCancel.Text = "Don\'t Acquire";
            this.toolTip.SetToolTip(this.buttonCancel, "Do not acquire");
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonAcquire
            // 
            this.buttonAcquire.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonAcquire.Enabled = false;
            this.buttonAcquire.Location = new System.Drawing.Point(481, 287);
            this.buttonAcquire.Name = "buttonAcquire";
            this.buttonAcquire.Size = new System.Drawing.Size(90, 23);
            this.buttonAcquire.TabIndex = 18;
            this.buttonAcquire.Text = "Acquire Now";
            this.toolTip.SetToolTip(this.buttonAcquire, "Begin acquisition");
            this.buttonAcquire.UseVisualStyleBackColor = true;
            // 
            // groupBoxNotice
            // 
            this.groupBoxNotice.Controls.Add(this.labelNotice);
            this.groupBoxNotice.Location = new System.Drawing.Point(293, 128);
            this.groupBoxNotice.Name = "groupBoxNotice";
            this.groupBoxNotice.Size = new System.Drawing.Size(380, 89);
            this.groupBoxNotice.TabIndex = 23;
            this.groupBoxNotice.TabStop = false;
            this.groupBoxNotice.Text = "Notice";
            // 
            // labelNotice
            // 
            this.labelNotice.Location = new System.Drawing.Point(6, 16);
            this.labelNotice.Name = "labelNotice";
            this.labelNotice.Size = new System.Drawing.Size(368, 81);
            this.labelNotice.TabIndex = 0;
            this.labelNotice.Text = resources.GetString("labelNotice.Text");
            // 
            // groupBoxCodes
            // 
            this.groupBoxCodes.Controls.Add(this.textBoxCodes);
            this.groupBoxCodes.Location = new System.Drawing.Point(293, 228);
            this.groupBoxCodes.Name = "groupBoxCodes";
            this.groupBoxCodes.Size = new System.Drawing.Size(374, 53);
            this.groupBoxCodes.TabIndex = 24;
            this.groupBoxCodes.TabStop = false;
            this.groupBoxCodes.Text = "Detected Codes:";
            // 
            // textBoxCodes
            // 
            this.textBoxCodes.Location = new System.Drawing.Point(6, 19);
            this.textBoxCodes.Name = "textBoxCodes";
            this.textBoxCodes.ReadOnly = true;
            this.textBoxCodes.Size = new System.Drawing.Size(368, 20);
            this.textBoxCodes.TabIndex = 12;
            // 
            // CodePostAcquisitionDialog
            // 
            this.AcceptButton = this.buttonAcquire;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(684, 324);
            this.Controls.Add(this.groupBoxCodes);
            this.Controls.Add(this.groupBoxNotice);
            this.Controls.Add(this.labelPreset);
            this.Controls.Add(this.groupBoxPreset);
            this.Controls.Add(this.treeViewPresets);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonAcquire);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CodePostAcquisitionDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Smart Image Acquisition";
            this.groupBoxPreset.ResumeLayout(false);
            this.groupBoxPreset.PerformLayout();
            this.groupBoxNotice.ResumeLayout(false);
            this.groupBoxCodes.ResumeLayout(false);
            this.groupBoxCodes.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelPreset;
        private System.Windows.Forms.GroupBox groupBoxPreset;
        private System.Windows.Forms.TextBox textBoxPreset;
        private System.Windows.Forms.ComboBox comboBoxConnector;
        private System.Windows.Forms.Label labelConnector;
        private System.Windows.Forms.TreeView treeViewPresets;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonAcquire;
        private System.Windows.Forms.GroupBox groupBoxNotice;
        private System.Windows.Forms.Label labelNotice;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.GroupBox groupBoxCodes;
        private System.Windows.Forms.TextBox textBoxCodes;
    }
}
