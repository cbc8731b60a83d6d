namespace Rallato.Controls.Core.Misc
{
    partial class PatientContactInfo
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.PictureBox PatientPictureBox;
        private System.Windows.Forms.Label NameLbl;
        private System.Windows.Forms.Label BirthdayLbl;
        private System.Windows.Forms.Label HomePhoneLbl;
        private System.Windows.Forms.Label MobilePhoneLbl;
        private System.Windows.Forms.Label NameText;
        private System.Windows.Forms.Label BirthdayText;
        private System.Windows.Forms.Label HomePhoneText;
        private System.Windows.Forms.Label MobilePhoneText;
        private System.Windows.Forms.PictureBox pictureBox1;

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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.NameLbl = new System.Windows.Forms.Label();
            this.BirthdayLbl = new System.Windows.Forms.Label();
            this.HomePhoneLbl = new System.Windows.Forms.Label();
            this.MobilePhoneLbl = new System.Windows.Forms.Label();
            this.NameText = new System.Windows.Forms.Label();
            this.BirthdayText = new System.Windows.Forms.Label();
            this.HomePhoneText = new System.Windows.Forms.Label();
            this.MobilePhoneText = new System.Windows.Forms.Label();
            this.PatientPictureBox = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.PatientPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // NameLbl
            // 
            this.NameLbl.AutoSize = true;
            this.NameLbl.Location = new System.Drawing.Point(115, 30);
            this.NameLbl.Name = "NameLbl";
            this.NameLbl.Size = new System.Drawing.Size(38, 13);
            this.NameLbl.TabIndex = 1;
            this.NameLbl.Text = "Name:";
            this.NameLbl.Visible = false;
            // 
            // BirthdayLbl
            // 
            this.BirthdayLbl.AutoSize = true;
            this.BirthdayLbl.Location = new System.Drawing.Point(113, 69);
            this.BirthdayLbl.Name = "BirthdayLbl";
            this.BirthdayLbl.Size = new System.Drawing.Size(48, 13);
            this.BirthdayLbl.TabIndex = 2;
            this.BirthdayLbl.Text = "Birthday:";
            // 
            // HomePhoneLbl
            // 
            this.HomePhoneLbl.AutoSize = true;
            this.HomePhoneLbl.Location = new System.Drawing.Point(113, 84);
            this.HomePhoneLbl.Name = "HomePhoneLbl";
            this.HomePhoneLbl.Size = new System.Drawing.Size(72, 13);
            this.HomePhoneLbl.TabIndex = 3;
            this.HomePhoneLbl.Text = "Home Phone:";
            // 
            // MobilePhoneLbl
            // 
            this.MobilePhoneLbl.AutoSize = true;
            this.MobilePhoneLbl.Location = new System.Drawing.Point(113, 99);
            this.MobilePhoneLbl.Name = "MobilePhoneLbl";
            this.MobilePhoneLbl.Size = new System.Drawing.Size(75, 13);
            this.MobilePhoneLbl.TabIndex = 4;
            this.MobilePhoneLbl.Text = "Mobile Phone:";
            // 
            // NameText
            // 
            this.NameText.AutoSize = true;
            this.NameText.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NameText.Location = new System.Drawing.Point(114, 45);
            this.NameText.Name = "NameText";
            this.NameText.Size = new System.Drawing.Size(69, 25);
            this.NameText.TabIndex = 5;
            this.NameText.Text = "TEST";
            // 
            // BirthdayText
            // 
            this.BirthdayText.AutoSize = true;
            this.BirthdayText.Location = new System.Drawing.Point(191, 69);
            this.BirthdayText.Name = "BirthdayText";
            this.BirthdayText.Size = new System.Drawing.Size(0, 13);
            this.BirthdayText.TabIndex = 6;
            // 
            // HomePhoneText
            // 
            this.HomePhoneText.AutoSize = true;
            this.HomePhoneText.Location = new System.Drawing.Point(191, 84);
            this.HomePhoneText.Name = "HomePhoneText";
            this.HomePhoneText.Size = new System.Drawing.Size(0, 13);
            this.HomePhoneText.TabIndex = 7;
            // 
            // MobilePhoneText
            // 
            this.MobilePhoneText.AutoSize = true;
            this.MobilePhoneText.Location = new System.Drawing.Point(191, 99);
            this.MobilePhoneText.Name = "MobilePhoneText";
            this.MobilePhoneText.Size = new System.Drawing.Size(0, 13);
            this.MobilePhoneText.TabIndex = 8;
            // 
            // PatientPictureBox
            // 
            this.PatientPictureBox.BackgroundImage = global::Rallato.Controls.Core.Properties.Resources.noPhotoTrans;
            this.PatientPictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PatientPictureBox.Image = global::Rallato.Controls.Core.Properties.Resources.noPhotoTrans;
            this.PatientPictureBox.Location = new System.Drawing.Point(4, 4);
            this.PatientPictureBox.Name = "PatientPictureBox";
            this.PatientPictureBox.Size = new System.Drawing.Size(100, 120);
            this.PatientPictureBox.TabIndex = 0;
            this.PatientPictureBox.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Image = global::Rallato.Controls.Core.Properties.Resources.family_file_32;
            this.pictureBox1.InitialImage = global::Rallato.Controls.Core.Properties.Resources.family_file_32;
            this.pictureBox1.Location = new System.Drawing.Point(234, 11);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(32, 32);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 10;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            // 
            // PatientContactInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.MobilePhoneText);
            this.Controls.Add(this.HomePhoneText);
            this.Controls.Add(this.BirthdayText);
            this.Controls.Add(this.NameText);
            this.Controls.Add(this.MobilePhoneLbl);
            this.Controls.Add(this.HomePhoneLbl);
            this.Controls.Add(this.BirthdayLbl);
            this.Controls.Add(this.NameLbl);
            this.Controls.Add(this.PatientPictureBox);
            this.MinimumSize = new System.Drawing.Size(278, 130);
            this.Name = "PatientContactInfo";
            this.Size = new System.Drawing.Size(278, 130);
            ((System.ComponentModel.ISupportInitialize)(this.PatientPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
