namespace Rallato.Document.CommonUtils.Controls
{
    partial class AttachmentSignatureControl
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
            this.eSignControl1 = new global::Rallato.ESignControl.ESignControl();
            this.label1 = new System.Windows.Forms.Label();
            this.nameTextBox = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.rallatoDateTimePicker1 = new global::Rallato.Controls.RallatoDateTimePicker();
            this.SuspendLayout();
            // 
            // eSignControl1
            // 
            this.eSignControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.eSignControl1.Location = new System.Drawing.Point(3, 3);
            this.eSignControl1.Name = "eSignControl1";
            this.eSignControl1.SignatureDevice = null;
            this.eSignControl1.Size = new System.Drawing.Size(491, 82);
            this.eSignControl1.TabIndex = 0;
            this.eSignControl1.SignatureChanged += new global::Rallato.ESignControl.SignatureChangedHandler(this.eSignControl1_SignatureChanged);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 99);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(35, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "&Name";
            // 
            // nameTextBox
            // 
            this.nameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.nameTextBox.Location = new System.Drawing.Point(44, 96);
            this.nameTextBox.MaxLength = 60;
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.Size = new System.Drawing.Size(290, 20);
            this.nameTextBox.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(352, 99);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(30, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "&Date";
            // 
            // rallatoDateTimePicker1
            // 
            this.rallatoDateTimePicker1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.rallatoDateTimePicker1.Checked = true;
            this.rallatoDateTimePicker1.CustomFormat = "";
            this.rallatoDateTimePicker1.Enabled = false;
            this.rallatoDateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.rallatoDateTimePicker1.Location = new System.Drawing.Point(388, 96);
            this.rallatoDateTimePicker1.MaxValue = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
            this.rallatoDateTimePicker1.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.rallatoDateTimePicker1.Name = "rallatoDateTimePicker1";
            this.rallatoDateTimePicker1.ShowCheckBox = false;
            this.rallatoDateTimePicker1.Size = new System.Drawing.Size(100, 22);
            this.rallatoDateTimePicker1.TabIndex = 4;
            this.rallatoDateTimePicker1.Value = new System.DateTime(2007, 5, 5, 16, 36, 52, 218);
            // 
            // AttachmentSignatureControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.rallatoDateTimePicker1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.nameTextBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.eSignControl1);
            this.MinimumSize = new System.Drawing.Size(295, 103);
            this.Name = "AttachmentSignatureControl";
            this.Size = new System.Drawing.Size(494, 124);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private global::Rallato.ESignControl.ESignControl eSignControl1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox nameTextBox;
        private System.Windows.Forms.Label label2;
        private global::Rallato.Controls.RallatoDateTimePicker rallatoDateTimePicker1;
    }
}
