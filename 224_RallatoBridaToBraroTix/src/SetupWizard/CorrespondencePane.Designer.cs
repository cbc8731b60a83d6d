namespace Rallato.BridaTo.BraroTix.SetupWizard {
    partial class CorrespondencePane {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.cbPostcard = new System.Windows.Forms.CheckBox();
            this.cbTextMsg = new System.Windows.Forms.CheckBox();
            this.cbEmail = new System.Windows.Forms.CheckBox();
            this.llTerms = new System.Windows.Forms.LinkLabel();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.bttnNew = new Rallato.CustomControl.PinkieControls.ButtonXP();
            this.lbCorrFilters = new System.Windows.Forms.ListBox();
            this.bttnEdit = new Rallato.CustomControl.PinkieControls.ButtonXP();
            this.bttnDelete = new Rallato.CustomControl.PinkieControls.ButtonXP();
            this.cmbStatus = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.llHelp = new System.Windows.Forms.LinkLabel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.bttnBack = new Rallato.CustomControl.PinkieControls.ButtonXP();
            this.bttnNext = new Rallato.CustomControl.PinkieControls.ButtonXP();
            this.bttnCancel = new Rallato.CustomControl.PinkieControls.ButtonXP();
            this.rallatoGroupBox1 = new Rallato.Controls.RallatoGroupBox();
            this.rallatoGroupBox2 = new Rallato.Controls.RallatoGroupBox();
            this.rallatoGroupBox3 = new Rallato.Controls.RallatoGroupBox();
            this.labelFull = new System.Windows.Forms.Label();
            this.rallatoGroupBox4 = new Rallato.Controls.RallatoGroupBox();
            this.lbUploadConfirmStatuses = new System.Windows.Forms.ListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.rallatoGroupBox1.SuspendLayout();
            this.rallatoGroupBox2.SuspendLayout();
            this.rallatoGroupBox3.SuspendLayout();
            this.rallatoGroupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // cbPostcard
            // 
            this.cbPostcard.AutoSize = true;
            this.cbPostcard.Location = new System.Drawing.Point(267, 53);
            this.cbPostcard.Name = "cbPostcard";
            this.cbPostcard.Size = new System.Drawing.Size(145, 17);
            this.cbPostcard.TabIndex = 2;
            this.cbPostcard.Text = "*Postcard (Print and Mail)";
            this.cbPostcard.UseVisualStyleBackColor = true;
            // 
            // cbTextMsg
            // 
            this.cbTextMsg.AutoSize = true;
            this.cbTextMsg.Location = new System.Drawing.Point(87, 53);
            this.cbTextMsg.Name = "cbTextMsg";
            this.cbTextMsg.Size = new System.Drawing.Size(174, 17);
            this.cbTextMsg.TabIndex = 1;
            this.cbTextMsg.Text = "*Text Message (Cellular Phone)";
            this.cbTextMsg.UseVisualStyleBackColor = true;
            // 
            // cbEmail
            // 
            this.cbEmail.AutoSize = true;
            this.cbEmail.Location = new System.Drawing.Point(27, 53);
            this.cbEmail.Name = "cbEmail";
            this.cbEmail.Size = new System.Drawing.Size(55, 17);
            this.cbEmail.TabIndex = 0;
            this.cbEmail.Text = "*Email";
            this.cbEmail.UseVisualStyleBackColor = true;
            // 
            // llTerms
            // 
            this.llTerms.AutoSize = true;
            this.llTerms.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.llTerms.Location = new System.Drawing.Point(411, 76);
            this.llTerms.Name = "llTerms";
            this.llTerms.Size = new System.Drawing.Size(126, 13);
            this.llTerms.TabIndex = 4;
            this.llTerms.TabStop = true;
            this.llTerms.Text = "Pricing and Terms of Use";
            this.llTerms.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llTerms_LinkClicked);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(22, 76);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(369, 13);
            this.label3.TabIndex = 3;
            this.label3.Text = "*Enabling Email, Postcards or Text Messaging indicates that you agree to the";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(22, 33);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(291, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Select the following reminders to be sent during a WebSync:";
            // 
            // bttnNew
            // 
            this.bttnNew.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.bttnNew.DefaultScheme = true;
            this.bttnNew.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bttnNew.Hint = "";
            this.bttnNew.Location = new System.Drawing.Point(31, 206);
            this.bttnNew.Name = "bttnNew";
            this.bttnNew.Scheme = Rallato.CustomControl.PinkieControls.ButtonXP.Schemes.Blue;
            this.bttnNew.Size = new System.Drawing.Size(76, 23);
            this.bttnNew.TabIndex = 1;
            this.bttnNew.Text = "New";
            this.bttnNew.TextAlignment = Rallato.CustomControl.PinkieControls.ButtonBase.Alignments.MiddleCenter;
            this.bttnNew.Click += new System.EventHandler(this.bttnNew_Click);
            // 
            // lbCorrFilters
            // 
            this.lbCorrFilters.FormattingEnabled = true;
            this.lbCorrFilters.HorizontalScrollbar = true;
            this.lbCorrFilters.Location = new System.Drawing.Point(13, 26);
            this.lbCorrFilters.Name = "lbCorrFilters";
            this.lbCorrFilters.Size = new System.Drawing.Size(281, 160);
            this.lbCorrFilters.Sorted = true;
            this.lbCorrFilters.TabIndex = 0;
            // 
            // bttnEdit
            // 
            this.bttnEdit.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.bttnEdit.DefaultScheme = true;
            this.bttnEdit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bttnEdit.Hint = "";
            this.bttnEdit.Location = new System.Drawing.Point(111, 206);
            this.bttnEdit.Name = "bttnEdit";
            this.bttnEdit.Scheme = Rallato.CustomControl.PinkieControls.ButtonXP.Schemes.Blue;
            this.bttnEdit.Size = new System.Drawing.Size(76, 23);
            this.bttnEdit.TabIndex = 2;
            this.bttnEdit.Text = "Edit";
            this.bttnEdit.TextAlignment = Rallato.CustomControl.PinkieControls.ButtonBase.Alignments.MiddleCenter;
            this.bttnEdit.Click += new System.EventHandler(this.bttnEdit_Click);
            // 
            // bttnDelete
            // 
            this.bttnDelete.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.bttnDelete.DefaultScheme = true;
            this.bttnDelete.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bttnDelete.Hint = "";
            this.bttnDelete.Location = new System.Drawing.Point(192, 206);
            this.bttnDelete.Name = "bttnDelete";
            this.bttnDelete.Scheme = Rallato.CustomControl.PinkieControls.ButtonXP.Schemes.Blue;
            this.bttnDelete.Size = new System.Drawing.Size(76, 23);
            this.bttnDelete.TabIndex = 3;
            this.bttnDelete.Text = "Delete";
            this.bttnDelete.TextAlignment = Rallato.CustomControl.PinkieControls.ButtonBase.Alignments.MiddleCenter;
            this.bttnDelete.Click += new System.EventHandler(this.bttnDelete_Click);
            // 
            // cmbStatus
            // 
            this.cmbStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbStatus.FormattingEnabled = true;
            this.cmbStatus.Location = new System.Drawing.Point(61, 74);
            this.cmbStatus.Name = "cmbStatus";
            this.cmbStatus.Size = new System.Drawing.Size(148, 21);
            this.cmbStatus.TabIndex = 0;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(11, 74);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(40, 13);
            this.label6.TabIndex = 8;
            this.label6.Text = "Status:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(11, 38);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(216, 13);
            this.label5.TabIndex = 7;
            this.label5.Text = "management system when appointments are";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(11, 23);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(223, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "Select the status to download to your practice";
            // 
            // llHelp
            // 
            this.llHelp.AutoSize = true;
            this.llHelp.BackColor = System.Drawing.Color.Transparent;
            this.llHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.llHelp.Image = global::Rallato.BridaTo.BraroTix.Properties.Resources.icon_help_with_circle22;
            this.llHelp.Location = new System.Drawing.Point(565, 13);
            this.llHelp.Name = "llHelp";
            this.llHelp.Size = new System.Drawing.Size(30, 24);
            this.llHelp.TabIndex = 6;
            this.llHelp.TabStop = true;
            this.llHelp.Text = "    ";
            this.llHelp.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llHelp_LinkClicked);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Image = global::Rallato.BridaTo.BraroTix.Properties.Resources.correspondTitle;
            this.pictureBox1.Location = new System.Drawing.Point(25, 13);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(217, 68);
            this.pictureBox1.TabIndex = 13;
            this.pictureBox1.TabStop = false;
            // 
            // bttnBack
            // 
            this.bttnBack.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(217)))), ((int)(((byte)(217)))), ((int)(((byte)(217)))));
            this.bttnBack.DefaultScheme = true;
            this.bttnBack.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bttnBack.Hint = "";
            this.bttnBack.Location = new System.Drawing.Point(332, 454);
            this.bttnBack.Name = "bttnBack";
            this.bttnBack.Scheme = Rallato.CustomControl.PinkieControls.ButtonXP.Schemes.Blue;
            this.bttnBack.Size = new System.Drawing.Size(76, 23);
            this.bttnBack.TabIndex = 4;
            this.bttnBack.Text = "Back";
            this.bttnBack.TextAlignment = Rallato.CustomControl.PinkieControls.ButtonBase.Alignments.MiddleCenter;
            this.bttnBack.Click += new System.EventHandler(this.bttnBack_Click);
            // 
            // bttnNext
            // 
            this.bttnNext.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(217)))), ((int)(((byte)(217)))), ((int)(((byte)(217)))));
            this.bttnNext.DefaultScheme = true;
            this.bttnNext.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bttnNext.Hint = "";
            this.bttnNext.Location = new System.Drawing.Point(414, 454);
            this.bttnNext.Name = "bttnNext";
            this.bttnNext.Scheme = Rallato.CustomControl.PinkieControls.ButtonXP.Schemes.Blue;
            this.bttnNext.Size = new System.Drawing.Size(76, 23);
            this.bttnNext.TabIndex = 3;
            this.bttnNext.Text = "Next";
            this.bttnNext.TextAlignment = Rallato.CustomControl.PinkieControls.ButtonBase.Alignments.MiddleCenter;
            this.bttnNext.Click += new System.EventHandler(this.bttnNext_Click);
            // 
            // bttnCancel
            // 
            this.bttnCancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(217)))), ((int)(((byte)(217)))), ((int)(((byte)(217)))));
            this.bttnCancel.DefaultScheme = true;
            this.bttnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bttnCancel.Hint = "";
            this.bttnCancel.Location = new System.Drawing.Point(514, 454);
            this.bttnCancel.Name = "bttnCancel";
            this.bttnCancel.Scheme = Rallato.CustomControl.PinkieControls.ButtonXP.Schemes.Blue;
            this.bttnCancel.Size = new System.Drawing.Size(76, 23);
            this.bttnCancel.TabIndex = 5;
            this.bttnCancel.Text = "Cancel";
            this.bttnCancel.TextAlignment = Rallato.CustomControl.PinkieControls.ButtonBase.Alignments.MiddleCenter;
            this.bttnCancel.Click += new System.EventHandler(this.bttnCancel_Click);
            // 
            // rallatoGroupBox1
            // 
            this.rallatoGroupBox1.BackColor = System.Drawing.Color.Transparent;
            this.rallatoGroupBox1.Controls.Add(this.cbPostcard);
            this.rallatoGroupBox1.Controls.Add(this.cbTextMsg);
            this.rallatoGroupBox1.Controls.Add(this.label2);
            this.rallatoGroupBox1.Controls.Add(this.cbEmail);
            this.rallatoGroupBox1.Controls.Add(this.label3);
            this.rallatoGroupBox1.Controls.Add(this.llTerms);
            this.rallatoGroupBox1.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(209)))), ((int)(((byte)(209)))));
            this.rallatoGroupBox1.GradientColor2 = System.Drawing.Color.White;
            this.rallatoGroupBox1.GroupBoxStyle = Rallato.Controls.ERallatoBackgroundStyle.Gradient;
            this.rallatoGroupBox1.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.rallatoGroupBox1.Location = new System.Drawing.Point(25, 78);
            this.rallatoGroupBox1.Name = "rallatoGroupBox1";
            this.rallatoGroupBox1.Size = new System.Drawing.Size(564, 106);
            this.rallatoGroupBox1.TabIndex = 0;
            this.rallatoGroupBox1.TabStop = false;
            this.rallatoGroupBox1.Text = "Correspondence Types";
            this.rallatoGroupBox1.TextOrientation = Rallato.Controls.ETextOrientation.OutsideTopHorz;
            this.rallatoGroupBox1.TitleBarColor = System.Drawing.SystemColors.ControlDark;
            this.rallatoGroupBox1.UseBackgroundGradientInTitle = false;
            // 
            // rallatoGroupBox2
            // 
            this.rallatoGroupBox2.BackColor = System.Drawing.Color.Transparent;
            this.rallatoGroupBox2.Controls.Add(this.label9);
            this.rallatoGroupBox2.Controls.Add(this.cmbStatus);
            this.rallatoGroupBox2.Controls.Add(this.label6);
            this.rallatoGroupBox2.Controls.Add(this.label4);
            this.rallatoGroupBox2.Controls.Add(this.label5);
            this.rallatoGroupBox2.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(209)))), ((int)(((byte)(209)))));
            this.rallatoGroupBox2.GradientColor2 = System.Drawing.Color.White;
            this.rallatoGroupBox2.GroupBoxStyle = Rallato.Controls.ERallatoBackgroundStyle.Gradient;
            this.rallatoGroupBox2.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.rallatoGroupBox2.Location = new System.Drawing.Point(349, 340);
            this.rallatoGroupBox2.Name = "rallatoGroupBox2";
            this.rallatoGroupBox2.Size = new System.Drawing.Size(241, 102);
            this.rallatoGroupBox2.TabIndex = 2;
            this.rallatoGroupBox2.TabStop = false;
            this.rallatoGroupBox2.Text = "Practice Management Appointment Status";
            this.rallatoGroupBox2.TextOrientation = Rallato.Controls.ETextOrientation.OutsideTopHorz;
            this.rallatoGroupBox2.TitleBarColor = System.Drawing.SystemColors.ControlDark;
            this.rallatoGroupBox2.UseBackgroundGradientInTitle = false;
            // 
            // rallatoGroupBox3
            // 
            this.rallatoGroupBox3.BackColor = System.Drawing.Color.Transparent;
            this.rallatoGroupBox3.Controls.Add(this.labelFull);
            this.rallatoGroupBox3.Controls.Add(this.bttnNew);
            this.rallatoGroupBox3.Controls.Add(this.lbCorrFilters);
            this.rallatoGroupBox3.Controls.Add(this.bttnDelete);
            this.rallatoGroupBox3.Controls.Add(this.bttnEdit);
            this.rallatoGroupBox3.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(209)))), ((int)(((byte)(209)))));
            this.rallatoGroupBox3.GradientColor2 = System.Drawing.Color.White;
            this.rallatoGroupBox3.GroupBoxStyle = Rallato.Controls.ERallatoBackgroundStyle.Gradient;
            this.rallatoGroupBox3.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.rallatoGroupBox3.Location = new System.Drawing.Point(25, 190);
            this.rallatoGroupBox3.Name = "rallatoGroupBox3";
            this.rallatoGroupBox3.Size = new System.Drawing.Size(307, 252);
            this.rallatoGroupBox3.TabIndex = 1;
            this.rallatoGroupBox3.TabStop = false;
            this.rallatoGroupBox3.Text = "Select Correspondence";
            this.rallatoGroupBox3.TextOrientation = Rallato.Controls.ETextOrientation.OutsideTopHorz;
            this.rallatoGroupBox3.TitleBarColor = System.Drawing.SystemColors.ControlDark;
            this.rallatoGroupBox3.UseBackgroundGradientInTitle = false;
            // 
            // labelFull
            // 
            this.labelFull.AutoSize = true;
            this.labelFull.Location = new System.Drawing.Point(31, 215);
            this.labelFull.Name = "labelFull";
            this.labelFull.Size = new System.Drawing.Size(0, 13);
            this.labelFull.TabIndex = 4;
            // 
            // rallatoGroupBox4
            // 
            this.rallatoGroupBox4.BackColor = System.Drawing.Color.Transparent;
            this.rallatoGroupBox4.Controls.Add(this.lbUploadConfirmStatuses);
            this.rallatoGroupBox4.Controls.Add(this.label1);
            this.rallatoGroupBox4.Controls.Add(this.label7);
            this.rallatoGroupBox4.Controls.Add(this.label8);
            this.rallatoGroupBox4.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(209)))), ((int)(((byte)(209)))));
            this.rallatoGroupBox4.GradientColor2 = System.Drawing.Color.White;
            this.rallatoGroupBox4.GroupBoxStyle = Rallato.Controls.ERallatoBackgroundStyle.Gradient;
            this.rallatoGroupBox4.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.rallatoGroupBox4.Location = new System.Drawing.Point(349, 190);
            this.rallatoGroupBox4.Name = "rallatoGroupBox4";
            this.rallatoGroupBox4.Size = new System.Drawing.Size(241, 144);
            this.rallatoGroupBox4.TabIndex = 14;
            this.rallatoGroupBox4.TabStop = false;
            this.rallatoGroupBox4.Text = "eCentral Appointment Status";
            this.rallatoGroupBox4.TextOrientation = Rallato.Controls.ETextOrientation.OutsideTopHorz;
            this.rallatoGroupBox4.TitleBarColor = System.Drawing.SystemColors.ControlDark;
            this.rallatoGroupBox4.UseBackgroundGradientInTitle = false;
            // 
            // lbUploadConfirmStatuses
            // 
            this.lbUploadConfirmStatuses.FormattingEnabled = true;
            this.lbUploadConfirmStatuses.Location = new System.Drawing.Point(65, 55);
            this.lbUploadConfirmStatuses.Name = "lbUploadConfirmStatuses";
            this.lbUploadConfirmStatuses.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.lbUploadConfirmStatuses.Size = new System.Drawing.Size(144, 82);
            this.lbUploadConfirmStatuses.TabIndex = 9;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(11, 55);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(40, 13);
            this.label1.TabIndex = 8;
            this.label1.Text = "Status:";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(11, 22);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(219, 13);
            this.label7.TabIndex = 6;
            this.label7.Text = "Select the statuses to upload to eCentral that";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(11, 37);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(194, 13);
            this.label8.TabIndex = 7;
            this.label8.Text = "correspond to a confirmed appointment.";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(11, 53);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(120, 13);
            this.label9.TabIndex = 9;
            this.label9.Text = "confirmed electronically.";
            // 
            // CorrespondencePane
            // 
            this.AcceptButton = this.bttnNext;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(217)))), ((int)(((byte)(217)))));
            this.BackgroundImage = global::Rallato.BridaTo.BraroTix.Properties.Resources.WizBkgWtrMrk;
            this.CancelButton = this.bttnCancel;
            this.ClientSize = new System.Drawing.Size(620, 487);
            this.Controls.Add(this.rallatoGroupBox4);
            this.Controls.Add(this.rallatoGroupBox3);
            this.Controls.Add(this.rallatoGroupBox2);
            this.Controls.Add(this.rallatoGroupBox1);
            this.Controls.Add(this.bttnBack);
            this.Controls.Add(this.bttnNext);
            this.Controls.Add(this.bttnCancel);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.llHelp);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CorrespondencePane";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "CorrespondencePane";
            this.Deactivate += new System.EventHandler(this.CorrespondencePane_Deactivate);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.rallatoGroupBox1.ResumeLayout(false);
            this.rallatoGroupBox1.PerformLayout();
            this.rallatoGroupBox2.ResumeLayout(false);
            this.rallatoGroupBox2.PerformLayout();
            this.rallatoGroupBox3.ResumeLayout(false);
            this.rallatoGroupBox3.PerformLayout();
            this.rallatoGroupBox4.ResumeLayout(false);
            this.rallatoGroupBox4.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.LinkLabel llTerms;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ListBox lbCorrFilters;
        private System.Windows.Forms.ComboBox cmbStatus;
        private System.Windows.Forms.CheckBox cbEmail;
        private System.Windows.Forms.CheckBox cbPostcard;
        private System.Windows.Forms.CheckBox cbTextMsg;
        private System.Windows.Forms.LinkLabel llHelp;
        private System.Windows.Forms.PictureBox pictureBox1;
        private Rallato.CustomControl.PinkieControls.ButtonXP bttnBack;
        private Rallato.CustomControl.PinkieControls.ButtonXP bttnNext;
        private Rallato.CustomControl.PinkieControls.ButtonXP bttnCancel;
        private Rallato.CustomControl.PinkieControls.ButtonXP bttnNew;
        private Rallato.CustomControl.PinkieControls.ButtonXP bttnEdit;
        private Rallato.CustomControl.PinkieControls.ButtonXP bttnDelete;
        private Rallato.Controls.RallatoGroupBox rallatoGroupBox1;
        private Rallato.Controls.RallatoGroupBox rallatoGroupBox2;
        private Rallato.Controls.RallatoGroupBox rallatoGroupBox3;
        private System.Windows.Forms.Label labelFull;
        private Rallato.Controls.RallatoGroupBox rallatoGroupBox4;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ListBox lbUploadConfirmStatuses;
        private System.Windows.Forms.Label label9;
    }
    #endregion
}
