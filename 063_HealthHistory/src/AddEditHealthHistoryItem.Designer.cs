namespace HealthHistory
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using global::HealthHistory.Forms;

    partial class AddEditHealthHistoryItem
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddEditHealthHistoryItem));
            this.DescLbl = new System.Windows.Forms.Label();
            this.DescTB = new System.Windows.Forms.TextBox();
            this.DefaultPopupChkB = new System.Windows.Forms.CheckBox();
            this.DefaultQuestChkB = new System.Windows.Forms.CheckBox();
            this.OKBtn = new System.Windows.Forms.Button();
            this.CancelBtn = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.DefaultCriticalChkB = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.flowLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // DescLbl
            // 
            this.DescLbl.AutoSize = true;
            this.DescLbl.Location = new System.Drawing.Point(13, 13);
            this.DescLbl.Name = "DescLbl";
            this.DescLbl.Size = new System.Drawing.Size(63, 13);
            this.DescLbl.TabIndex = 0;
            this.DescLbl.Text = "&Description:";
            // 
            // DescTB
            // 
            this.DescTB.Location = new System.Drawing.Point(82, 10);
            this.DescTB.MaxLength = 80;
            this.DescTB.Name = "DescTB";
            this.DescTB.Size = new System.Drawing.Size(345, 20);
            this.DescTB.TabIndex = 3;
            // 
            // DefaultPopupChkB
            // 
            this.DefaultPopupChkB.Checked = true;
            this.DefaultPopupChkB.CheckState = System.Windows.Forms.CheckState.Checked;
            this.DefaultPopupChkB.Location = new System.Drawing.Point(3, 49);
            this.DefaultPopupChkB.Name = "DefaultPopupChkB";
            this.DefaultPopupChkB.Size = new System.Drawing.Size(412, 17);
            this.DefaultPopupChkB.TabIndex = 7;
            this.DefaultPopupChkB.Text = "Display as &Pop-up Alert";
            this.DefaultPopupChkB.UseVisualStyleBackColor = true;
            // 
            // DefaultQuestChkB
            // 
            this.DefaultQuestChkB.Checked = true;
            this.DefaultQuestChkB.CheckState = System.Windows.Forms.CheckState.Checked;
            this.DefaultQuestChkB.Location = new System.Drawing.Point(3, 3);
            this.DefaultQuestChkB.Name = "DefaultQuestChkB";
            this.DefaultQuestChkB.Size = new System.Drawing.Size(412, 17);
            this.DefaultQuestChkB.TabIndex = 8;
            this.DefaultQuestChkB.Text = "Show as an &Medication in the Patient Questionnaire";
            this.DefaultQuestChkB.UseVisualStyleBackColor = true;
            // 
            // OKBtn
            // 
            this.OKBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.OKBtn.Location = new System.Drawing.Point(3, 3);
            this.OKBtn.Name = "OKBtn";
            this.OKBtn.Size = new System.Drawing.Size(75, 23);
            this.OKBtn.TabIndex = 10;
            this.OKBtn.Text = "OK";
            this.OKBtn.UseVisualStyleBackColor = true;
            this.OKBtn.Click += new System.EventHandler(this.OKBtn_Click);
            // 
            // CancelBtn
            // 
            this.CancelBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelBtn.Location = new System.Drawing.Point(84, 3);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Size = new System.Drawing.Size(75, 23);
            this.CancelBtn.TabIndex = 11;
            this.CancelBtn.Text = "Cancel";
            this.CancelBtn.UseVisualStyleBackColor = true;
            this.CancelBtn.Click += new System.EventHandler(this.CancelBtn_Click);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(3, 69);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(412, 56);
            this.label1.TabIndex = 12;
            this.label1.Text = resources.GetString("label1.Text");
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel1.Controls.Add(this.DefaultQuestChkB);
            this.flowLayoutPanel1.Controls.Add(this.DefaultCriticalChkB);
            this.flowLayoutPanel1.Controls.Add(this.DefaultPopupChkB);
            this.flowLayoutPanel1.Controls.Add(this.label1);
            this.flowLayoutPanel1.Controls.Add(this.panel1);
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(16, 50);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(418, 159);
            this.flowLayoutPanel1.TabIndex = 13;
            // 
            // DefaultCriticalChkB
            // 
            this.DefaultCriticalChkB.Checked = true;
            this.DefaultCriticalChkB.CheckState = System.Windows.Forms.CheckState.Checked;
            this.DefaultCriticalChkB.Location = new System.Drawing.Point(3, 26);
            this.DefaultCriticalChkB.Name = "DefaultCriticalChkB";
            this.DefaultCriticalChkB.Size = new System.Drawing.Size(412, 17);
            this.DefaultCriticalChkB.TabIndex = 14;
            this.DefaultCriticalChkB.Text = "Show as &Critical";
            this.DefaultCriticalChkB.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.OKBtn);
            this.panel1.Controls.Add(this.CancelBtn);
            this.panel1.Location = new System.Drawing.Point(252, 128);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(163, 28);
            this.panel1.TabIndex = 13;
            // 
            // AddEditHealthHistoryItem
            // 
            this.AcceptButton = this.OKBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.CancelButton = this.CancelBtn;
            this.ClientSize = new System.Drawing.Size(439, 211);
            this.ControlBox = false;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.DescTB);
            this.Controls.Add(this.DescLbl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddEditHealthHistoryItem";
            this.Padding = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Add New Medication";
            this.Load += new System.EventHandler(this.AddEditHealthHistoryItem_Load);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label DescLbl;
        private System.Windows.Forms.TextBox DescTB;
        private System.Windows.Forms.CheckBox DefaultPopupChkB;
        private System.Windows.Forms.CheckBox DefaultQuestChkB;
        private System.Windows.Forms.Button OKBtn;
        private System.Windows.Forms.Button CancelBtn;
        private Label label1;
        private FlowLayoutPanel flowLayoutPanel1;
        private Panel panel1;
        private CheckBox DefaultCriticalChkB;
    }
}
