using System.Windows.Forms;

namespace FeeSchedule
{
    partial class NewFeeScheduleForm
    {
        private System.ComponentModel.IContainer components = null;

        private TextBox FeeScheduleNameTxb;
        private Label label1;
        private GroupBox groupBox1;
        private RadioButton CopyFromFeeScheduleRBTN;
        private RadioButton StartWithBlankFeeScheduleRBTN;
        private Button OKBtn;
        private Button CancelBtn;
        private GroupBox groupBox2;
        private RadioButton UseNextBlankFeeScheduleRBtn;
        private RadioButton SelectFeeSchedulePositionRBtn;
        private TextBox UseBlankFeeScheduleTxb;
        private Rallato.Controls.Selection.SelectFeeScheduleDropMenu CopyFeeScheduleDropMenu;
        private Rallato.Controls.Selection.SelectFeeScheduleDropMenu SelectFeeScheduleDropMenu;
        private Rallato.Controls.Core.Misc.RallatoErrorProvider EP;
        private Button importBrowse;
        private TextBox importFilenameTB;
        private RadioButton importRadio;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewFeeScheduleForm));
            this.FeeScheduleNameTxb = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.importBrowse = new System.Windows.Forms.Button();
            this.importFilenameTB = new System.Windows.Forms.TextBox();
            this.importRadio = new System.Windows.Forms.RadioButton();
            this.CopyFeeScheduleDropMenu = new Rallato.Controls.Selection.SelectFeeScheduleDropMenu();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.SelectFeeScheduleDropMenu = new Rallato.Controls.Selection.SelectFeeScheduleDropMenu();
            this.UseBlankFeeScheduleTxb = new System.Windows.Forms.TextBox();
            this.UseNextBlankFeeScheduleRBtn = new System.Windows.Forms.RadioButton();
            this.SelectFeeSchedulePositionRBtn = new System.Windows.Forms.RadioButton();
            this.CopyFromFeeScheduleRBTN = new System.Windows.Forms.RadioButton();
            this.StartWithBlankFeeScheduleRBTN = new System.Windows.Forms.RadioButton();
            this.OKBtn = new System.Windows.Forms.Button();
            this.CancelBtn = new System.Windows.Forms.Button();
            this.EP = new Rallato.Controls.Core.Misc.RallatoErrorProvider(this.components);
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.EP)).BeginInit();
            this.SuspendLayout();
            // 
            // FeeScheduleNameTxb
            // 
            this.FeeScheduleNameTxb.Location = new System.Drawing.Point(178, 15);
            this.FeeScheduleNameTxb.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.FeeScheduleNameTxb.MaxLength = 50;
            this.FeeScheduleNameTxb.Name = "FeeScheduleNameTxb";
            this.FeeScheduleNameTxb.Size = new System.Drawing.Size(295, 26);
            this.FeeScheduleNameTxb.TabIndex = 2;
            this.FeeScheduleNameTxb.TextChanged += UpdateStateChanges;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(14, 22);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(158, 20);
            this.label1.TabIndex = 1;
            this.label1.Text = "Fee Schedule &Name:";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.importBrowse);
            this.groupBox1.Controls.Add(this.importFilenameTB);
            this.groupBox1.Controls.Add(this.importRadio);
            this.groupBox1.Controls.Add(this.CopyFeeScheduleDropMenu);
            this.groupBox1.Controls.Add(this.groupBox2);
            this.groupBox1.Controls.Add(this.CopyFromFeeScheduleRBTN);
            this.groupBox1.Controls.Add(this.StartWithBlankFeeScheduleRBTN);
            this.groupBox1.Location = new System.Drawing.Point(16, 55);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.groupBox1.Size = new System.Drawing.Size(471, 265);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "New Fee Schedule Options:";
            // 
            // importBrowse
            // 
            this.importBrowse.Enabled = false;
            this.importBrowse.Location = new System.Drawing.Point(342, 95);
            this.importBrowse.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.importBrowse.Name = "importBrowse";
            this.importBrowse.Size = new System.Drawing.Size(93, 35);
            this.importBrowse.TabIndex = 9;
            this.importBrowse.Text = "Browse";
            this.importBrowse.UseVisualStyleBackColor = true;
            this.importBrowse.Click += new System.EventHandler(ImportBrowse_Click);
            // 
            // importFilenameTB
            // 
            this.importFilenameTB.BackColor = System.Drawing.SystemColors.Window;
            this.importFilenameTB.Enabled = false;
            this.importFilenameTB.Location = new System.Drawing.Point(189, 98);
            this.importFilenameTB.Name = "importFilenameTB";
            this.importFilenameTB.ReadOnly = true;
            this.importFilenameTB.Size = new System.Drawing.Size(144, 26);
            this.importFilenameTB.TabIndex = 8;
            // 
            // importRadio
            // 
            this.importRadio.AutoSize = true;
            this.importRadio.Location = new System.Drawing.Point(28, 100);
            this.importRadio.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.importRadio.Name = "importRadio";
            this.importRadio.Size = new System.Drawing.Size(154, 24);
            this.importRadio.TabIndex = 7;
            this.importRadio.Text = "&Import From File:";
            this.importRadio.UseVisualStyleBackColor = true;
            this.importRadio.CheckedChanged += UpdateStateChanges;
            // 
            // CopyFeeScheduleDropMenu
            // 
            this.CopyFeeScheduleDropMenu.BackColor = System.Drawing.Color.White;
            this.CopyFeeScheduleDropMenu.HideUnnamedOption = false;
            this.CopyFeeScheduleDropMenu.Location = new System.Drawing.Point(290, 62);
            this.CopyFeeScheduleDropMenu.Margin = new System.Windows.Forms.Padding(0);
            this.CopyFeeScheduleDropMenu.MinimumSize = new System.Drawing.Size(22, 22);
            this.CopyFeeScheduleDropMenu.MultiSelect = true;
            this.CopyFeeScheduleDropMenu.Name = "CopyFeeScheduleDropMenu";
            this.CopyFeeScheduleDropMenu.Padding = new System.Windows.Forms.Padding(0, 0, 2, 2);
            this.CopyFeeScheduleDropMenu.Size = new System.Drawing.Size(146, 35);
            this.CopyFeeScheduleDropMenu.TabIndex = 6;
            this.CopyFeeScheduleDropMenu.ViewModel = null;
            this.CopyFeeScheduleDropMenu.Closed += UpdateStateChanges  ;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.SelectFeeScheduleDropMenu);
            this.groupBox2.Controls.Add(this.UseBlankFeeScheduleTxb);
            this.groupBox2.Controls.Add(this.UseNextBlankFeeScheduleRBtn);
            this.groupBox2.Controls.Add(this.SelectFeeSchedulePositionRBtn);
            this.groupBox2.Location = new System.Drawing.Point(15, 145);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(442, 108);
            this.groupBox2.TabIndex = 10;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "New Fee Schedule Position:";
            // 
            // SelectFeeScheduleDropMenu
            // 
            this.SelectFeeScheduleDropMenu.BackColor = System.Drawing.Color.White;
            this.SelectFeeScheduleDropMenu.HideUnnamedOption = false;
            this.SelectFeeScheduleDropMenu.Location = new System.Drawing.Point(274, 58);
            this.SelectFeeScheduleDropMenu.Margin = new System.Windows.Forms.Padding(0);
            this.SelectFeeScheduleDropMenu.MinimumSize = new System.Drawing.Size(22, 22);
            this.SelectFeeScheduleDropMenu.MultiSelect = true;
            this.SelectFeeScheduleDropMenu.Name = "SelectFeeScheduleDropMenu";
            this.SelectFeeScheduleDropMenu.Padding = new System.Windows.Forms.Padding(0, 0, 2, 2);
            this.SelectFeeScheduleDropMenu.Size = new System.Drawing.Size(146, 35);
            this.SelectFeeScheduleDropMenu.TabIndex = 14;
            this.SelectFeeScheduleDropMenu.ViewModel = null;
            this.SelectFeeScheduleDropMenu.Closed += UpdateStateChanges;
            // 
            // UseBlankFeeScheduleTxb
            // 
            this.UseBlankFeeScheduleTxb.BackColor = System.Drawing.SystemColors.Window;
            this.UseBlankFeeScheduleTxb.Enabled = false;
            this.UseBlankFeeScheduleTxb.Location = new System.Drawing.Point(274, 23);
            this.UseBlankFeeScheduleTxb.Name = "UseBlankFeeScheduleTxb";
            this.UseBlankFeeScheduleTxb.ReadOnly = true;
            this.UseBlankFeeScheduleTxb.Size = new System.Drawing.Size(142, 26);
            this.UseBlankFeeScheduleTxb.TabIndex = 12;
            // 
            // UseNextBlankFeeScheduleRBtn
            // 
            this.UseNextBlankFeeScheduleRBtn.AutoSize = true;
            this.UseNextBlankFeeScheduleRBtn.Checked = true;
            this.UseNextBlankFeeScheduleRBtn.Location = new System.Drawing.Point(14, 29);
            this.UseNextBlankFeeScheduleRBtn.Name = "UseNextBlankFeeScheduleRBtn";
            this.UseNextBlankFeeScheduleRBtn.Size = new System.Drawing.Size(250, 24);
            this.UseNextBlankFeeScheduleRBtn.TabIndex = 11;
            this.UseNextBlankFeeScheduleRBtn.TabStop = true;
            this.UseNextBlankFeeScheduleRBtn.Text = "&Use Next Blank Fee Schedule:";
            this.UseNextBlankFeeScheduleRBtn.UseVisualStyleBackColor = true;
            this.UseNextBlankFeeScheduleRBtn.CheckedChanged += UpdateStateChanges;
            // 
            // SelectFeeSchedulePositionRBtn
            // 
            this.SelectFeeSchedulePositionRBtn.AutoSize = true;
            this.SelectFeeSchedulePositionRBtn.Location = new System.Drawing.Point(14, 62);
            this.SelectFeeSchedulePositionRBtn.Name = "SelectFeeSchedulePositionRBtn";
            this.SelectFeeSchedulePositionRBtn.Size = new System.Drawing.Size(246, 24);
            this.SelectFeeSchedulePositionRBtn.TabIndex = 13;
            this.SelectFeeSchedulePositionRBtn.Text = "Select Fee Schedule Position:";
            this.SelectFeeSchedulePositionRBtn.UseVisualStyleBackColor = true;
            // 
            // CopyFromFeeScheduleRBTN
            // 
            this.CopyFromFeeScheduleRBTN.AutoSize = true;
            this.CopyFromFeeScheduleRBTN.Location = new System.Drawing.Point(28, 65);
            this.CopyFromFeeScheduleRBTN.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.CopyFromFeeScheduleRBTN.Name = "CopyFromFeeScheduleRBTN";
            this.CopyFromFeeScheduleRBTN.Size = new System.Drawing.Size(218, 24);
            this.CopyFromFeeScheduleRBTN.TabIndex = 5;
            this.CopyFromFeeScheduleRBTN.Text = "&Copy From Fee Schedule:";
            this.CopyFromFeeScheduleRBTN.UseVisualStyleBackColor = true;
            this.CopyFromFeeScheduleRBTN.CheckedChanged += UpdateStateChanges;
            // 
            // StartWithBlankFeeScheduleRBTN
            // 
            this.StartWithBlankFeeScheduleRBTN.AutoSize = true;
            this.StartWithBlankFeeScheduleRBTN.Checked = true;
            this.StartWithBlankFeeScheduleRBTN.Location = new System.Drawing.Point(28, 29);
            this.StartWithBlankFeeScheduleRBTN.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.StartWithBlankFeeScheduleRBTN.Name = "StartWithBlankFeeScheduleRBTN";
            this.StartWithBlankFeeScheduleRBTN.Size = new System.Drawing.Size(248, 24);
            this.StartWithBlankFeeScheduleRBTN.TabIndex = 4;
            this.StartWithBlankFeeScheduleRBTN.TabStop = true;
            this.StartWithBlankFeeScheduleRBTN.Text = "&Start with Blank Fee Schedule";
            this.StartWithBlankFeeScheduleRBTN.UseVisualStyleBackColor = true;
            this.StartWithBlankFeeScheduleRBTN.CheckedChanged += UpdateStateChanges;
            // 
            // OKBtn
            // 
            this.OKBtn.Enabled = false;
            this.OKBtn.Location = new System.Drawing.Point(135, 329);
            this.OKBtn.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.OKBtn.Name = "OKBtn";
            this.OKBtn.Size = new System.Drawing.Size(112, 35);
            this.OKBtn.TabIndex = 15;
            this.OKBtn.Text = "OK";
            this.OKBtn.UseVisualStyleBackColor = true;
            this.OKBtn.Click += new System.EventHandler(this.OKBtn_Click);
            // 
            // CancelBtn
            // 
            this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelBtn.Location = new System.Drawing.Point(255, 329);
            this.CancelBtn.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Size = new System.Drawing.Size(112, 35);
            this.CancelBtn.TabIndex = 16;
            this.CancelBtn.Text = "Cancel";
            this.CancelBtn.UseVisualStyleBackColor = true;
            this.CancelBtn.Click += new System.EventHandler(this.CancelBtn_Click);
            // 
            // EP
            // 
            this.EP.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.EP.ContainerControl = this;
            this.EP.Icon = ((System.Drawing.Icon)(resources.GetObject("EP.Icon")));
            // 
            // NewFeeScheduleForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.CancelBtn;
            this.ClientSize = new System.Drawing.Size(501, 380);
            this.Controls.Add(this.CancelBtn);
            this.Controls.Add(this.OKBtn);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.FeeScheduleNameTxb);
            this.Controls.Add(this.label1);
            this.Location = new System.Drawing.Point(450, 300);
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(514, 378);
            this.Name = "NewFeeScheduleForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "New Fee Schedule";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.EP)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
