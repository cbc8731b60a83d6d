namespace InsuranceCoverage.Views
{
	partial class SubscriberInfoCtrl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose( );
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent( )
		{
			this.components = new System.ComponentModel.Container( );
			this.label_Subscriber = new System.Windows.Forms.Label( );
			this.label_BenefitBeginDate = new System.Windows.Forms.Label( );
			this.PatientBenefitBeginDateLbl = new System.Windows.Forms.Label( );
			this.SubscriberIdTB = new System.Windows.Forms.TextBox( );
			this.SignatureOnFileLabel = new System.Windows.Forms.Label( );
			this.AssignmentBenefitsCheckBox = new System.Windows.Forms.CheckBox( );
			this.label_SubscriberId = new System.Windows.Forms.Label( );
			this.ReleaseInformationCheckBox = new System.Windows.Forms.CheckBox( );
			this.patientNameTextLabel = new System.Windows.Forms.Label( );
			this.SubscriberNameLbl = new System.Windows.Forms.Label( );
			this.patientNameLabel = new System.Windows.Forms.Label( );
			this.pictureBox2 = new System.Windows.Forms.PictureBox( );
			this.ContinuingCareBtn = new System.Windows.Forms.Button( );
			this.toolTip1 = new System.Windows.Forms.ToolTip( this.components );
			this.switchInsuranceButton = new System.Windows.Forms.Button( );
			this.labelOrphanedInsWarning = new System.Windows.Forms.Label( );
			this.label1 = new System.Windows.Forms.Label( );
			this.SubscriberBenefitBeginDateDTP = new Rallato.Controls.RallatoDateTimePicker( );
			this.PatientBenefitBeginDateDTP = new Rallato.Controls.RallatoDateTimePicker( );
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit( );
			this.SuspendLayout( );
			// 
			// label_Subscriber
			// 
			this.label_Subscriber.AutoSize = true;
			this.label_Subscriber.BackColor = System.Drawing.Color.FromArgb( 219, 234, 247 );
			this.label_Subscriber.Location = new System.Drawing.Point( 7, 9 );
			this.label_Subscriber.Name = "label_Subscriber";
			this.label_Subscriber.Size = new System.Drawing.Size( 60, 13 );
			this.label_Subscriber.TabIndex = 0;
			this.label_Subscriber.Text = "Subscriber:";
			// 
			// label_BenefitBeginDate
			// 
			this.label_BenefitBeginDate.AutoSize = true;
			this.label_BenefitBeginDate.BackColor = System.Drawing.Color.FromArgb( 219, 234, 247 );
			this.label_BenefitBeginDate.Location = new System.Drawing.Point( 212, 9 );
			this.label_BenefitBeginDate.Name = "label_BenefitBeginDate";
			this.label_BenefitBeginDate.Size = new System.Drawing.Size( 100, 13 );
			this.label_BenefitBeginDate.TabIndex = 2;
			this.label_BenefitBeginDate.Text = "&Benefit Begin Date*";
			// 
			// PatientBenefitBeginDateLbl
			// 
			this.PatientBenefitBeginDateLbl.AutoSize = true;
			this.PatientBenefitBeginDateLbl.BackColor = System.Drawing.Color.Transparent;
			this.PatientBenefitBeginDateLbl.Location = new System.Drawing.Point( 212, 39 );
			this.PatientBenefitBeginDateLbl.Name = "PatientBenefitBeginDateLbl";
			this.PatientBenefitBeginDateLbl.Size = new System.Drawing.Size( 100, 13 );
			this.PatientBenefitBeginDateLbl.TabIndex = 8;
			this.PatientBenefitBeginDateLbl.Text = "Benefit Begin Date*";
			// 
			// SubscriberIdTB
			// 
			this.SubscriberIdTB.Enabled = false;
			this.SubscriberIdTB.Location = new System.Drawing.Point( 507, 5 );
			this.SubscriberIdTB.MaxLength = 24;
			this.SubscriberIdTB.Name = "SubscriberIdTB";
			this.SubscriberIdTB.Size = new System.Drawing.Size( 100, 20 );
			this.SubscriberIdTB.TabIndex = 5;
			this.SubscriberIdTB.TextChanged += new System.EventHandler( this.SubscriberIdTB_TextChanged );
			// 
			// SignatureOnFileLabel
			// 
			this.SignatureOnFileLabel.AutoSize = true;
			this.SignatureOnFileLabel.BackColor = System.Drawing.SystemColors.Control;
			this.SignatureOnFileLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.SignatureOnFileLabel.Location = new System.Drawing.Point( 635, 6 );
			this.SignatureOnFileLabel.Name = "SignatureOnFileLabel";
			this.SignatureOnFileLabel.Size = new System.Drawing.Size( 89, 13 );
			this.SignatureOnFileLabel.TabIndex = 10;
			this.SignatureOnFileLabel.Text = "Si&gnature on File:";
			// 
			// AssignmentBenefitsCheckBox
			// 
			this.AssignmentBenefitsCheckBox.Enabled = false;
			this.AssignmentBenefitsCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.AssignmentBenefitsCheckBox.Location = new System.Drawing.Point( 647, 42 );
			this.AssignmentBenefitsCheckBox.Name = "AssignmentBenefitsCheckBox";
			this.AssignmentBenefitsCheckBox.Size = new System.Drawing.Size( 137, 17 );
			this.AssignmentBenefitsCheckBox.TabIndex = 12;
			this.AssignmentBenefitsCheckBox.Text = "Assignment of Benefits";
			this.AssignmentBenefitsCheckBox.UseVisualStyleBackColor = true;
			// 
			// label_SubscriberId
			// 
			this.label_SubscriberId.AutoSize = true;
			this.label_SubscriberId.BackColor = System.Drawing.Color.FromArgb( 219, 234, 247 );
			this.label_SubscriberId.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label_SubscriberId.Location = new System.Drawing.Point( 430, 9 );
			this.label_SubscriberId.Name = "label_SubscriberId";
			this.label_SubscriberId.Size = new System.Drawing.Size( 74, 13 );
			this.label_SubscriberId.TabIndex = 4;
			this.label_SubscriberId.Text = "Subscriber &ID:";
			// 
			// ReleaseInformationCheckBox
			// 
			this.ReleaseInformationCheckBox.Enabled = false;
			this.ReleaseInformationCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.ReleaseInformationCheckBox.Location = new System.Drawing.Point( 647, 23 );
			this.ReleaseInformationCheckBox.Name = "ReleaseInformationCheckBox";
			this.ReleaseInformationCheckBox.Size = new System.Drawing.Size( 137, 17 );
			this.ReleaseInformationCheckBox.TabIndex = 11;
			this.ReleaseInformationCheckBox.Text = "Release of Information";
			this.ReleaseInformationCheckBox.UseVisualStyleBackColor = true;
			// 
			// patientNameTextLabel
			// 
			this.patientNameTextLabel.AutoSize = true;
			this.patientNameTextLabel.Location = new System.Drawing.Point( 72, 39 );
			this.patientNameTextLabel.Name = "patientNameTextLabel";
			this.patientNameTextLabel.Size = new System.Drawing.Size( 47, 13 );
			this.patientNameTextLabel.TabIndex = 7;
			this.patientNameTextLabel.Text = "<empty>";
			this.patientNameTextLabel.UseMnemonic = false;
			// 
			// SubscriberNameLbl
			// 
			this.SubscriberNameLbl.AutoSize = true;
			this.SubscriberNameLbl.BackColor = System.Drawing.Color.FromArgb( 219, 234, 247 );
			this.SubscriberNameLbl.Location = new System.Drawing.Point( 72, 9 );
			this.SubscriberNameLbl.Name = "SubscriberNameLbl";
			this.SubscriberNameLbl.Size = new System.Drawing.Size( 22, 13 );
			this.SubscriberNameLbl.TabIndex = 1;
			this.SubscriberNameLbl.Text = "-----";
			this.SubscriberNameLbl.UseMnemonic = false;
			// 
			// patientNameLabel
			// 
			this.patientNameLabel.AutoSize = true;
			this.patientNameLabel.Location = new System.Drawing.Point( 7, 39 );
			this.patientNameLabel.Name = "patientNameLabel";
			this.patientNameLabel.Size = new System.Drawing.Size( 43, 13 );
			this.patientNameLabel.TabIndex = 6;
			this.patientNameLabel.Text = "Patient:";
			// 
			// pictureBox2
			// 
			this.pictureBox2.BackColor = System.Drawing.Color.FromArgb( 219, 234, 247 );
			this.pictureBox2.Location = new System.Drawing.Point( 7, 1 );
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new System.Drawing.Size( 601, 29 );
			this.pictureBox2.TabIndex = 56;
			this.pictureBox2.TabStop = false;
			// 
			// ContinuingCareBtn
			// 
			this.ContinuingCareBtn.Location = new System.Drawing.Point( 792, 33 );
			this.ContinuingCareBtn.Name = "ContinuingCareBtn";
			this.ContinuingCareBtn.Size = new System.Drawing.Size( 95, 23 );
			this.ContinuingCareBtn.TabIndex = 14;
			this.ContinuingCareBtn.Text = "&Continuing Care";
			this.ContinuingCareBtn.UseVisualStyleBackColor = true;
			this.ContinuingCareBtn.Click += new System.EventHandler( this.ContinuingCareBtn_Click );
			// 
			// switchInsuranceButton
			// 
			this.switchInsuranceButton.Location = new System.Drawing.Point( 792, 5 );
			this.switchInsuranceButton.Name = "switchInsuranceButton";
			this.switchInsuranceButton.Size = new System.Drawing.Size( 95, 23 );
			this.switchInsuranceButton.TabIndex = 13;
			this.switchInsuranceButton.Text = "&View Secondary";
			this.switchInsuranceButton.UseVisualStyleBackColor = true;
			this.switchInsuranceButton.Click += new System.EventHandler( this.SwitchInsuranceButton_Click );
			// 
			// labelOrphanedInsWarning
			// 
			this.labelOrphanedInsWarning.AutoSize = true;
			this.labelOrphanedInsWarning.Location = new System.Drawing.Point( 212, 39 );
			this.labelOrphanedInsWarning.Name = "labelOrphanedInsWarning";
			this.labelOrphanedInsWarning.Size = new System.Drawing.Size( 302, 13 );
			this.labelOrphanedInsWarning.TabIndex = 57;
			this.labelOrphanedInsWarning.Text = "The patient no longer has this insurance plan in the Family File.";
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.Gainsboro;
			this.label1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.label1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.label1.Location = new System.Drawing.Point( 0, 62 );
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size( 900, 2 );
			this.label1.TabIndex = 58;
			// 
			// SubscriberBenefitBeginDateDTP
			// 
			this.SubscriberBenefitBeginDateDTP.Checked = true;
			this.SubscriberBenefitBeginDateDTP.CustomFormat = "M/d/yyyy";
			this.SubscriberBenefitBeginDateDTP.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.SubscriberBenefitBeginDateDTP.Location = new System.Drawing.Point( 318, 5 );
			this.SubscriberBenefitBeginDateDTP.MaxValue = new System.DateTime( 9998, 12, 31, 0, 0, 0, 0 );
			this.SubscriberBenefitBeginDateDTP.MinValue = new System.DateTime( 1753, 1, 1, 0, 0, 0, 0 );
			this.SubscriberBenefitBeginDateDTP.Name = "SubscriberBenefitBeginDateDTP";
			this.SubscriberBenefitBeginDateDTP.ShowCheckBox = true;
			this.SubscriberBenefitBeginDateDTP.Size = new System.Drawing.Size( 100, 20 );
			this.SubscriberBenefitBeginDateDTP.TabIndex = 3;
			this.SubscriberBenefitBeginDateDTP.Value = new System.DateTime( 2020, 5, 27, 13, 14, 25, 27 );
			this.SubscriberBenefitBeginDateDTP.ValueChanged += new System.EventHandler( this.SubscriberBenefitBeginDateDTP_ValueChanged );
			this.SubscriberBenefitBeginDateDTP.DropDown += new System.EventHandler( this.SubscriberBenefitBeginDateDTP_DropDown );
			// 
			// PatientBenefitBeginDateDTP
			// 
			this.PatientBenefitBeginDateDTP.Checked = true;
			this.PatientBenefitBeginDateDTP.CustomFormat = "M/d/yyyy";
			this.PatientBenefitBeginDateDTP.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.PatientBenefitBeginDateDTP.Location = new System.Drawing.Point( 318, 36 );
			this.PatientBenefitBeginDateDTP.MaxValue = new System.DateTime( 9998, 12, 31, 0, 0, 0, 0 );
			this.PatientBenefitBeginDateDTP.MinValue = new System.DateTime( 1753, 1, 1, 0, 0, 0, 0 );
			this.PatientBenefitBeginDateDTP.Name = "PatientBenefitBeginDateDTP";
			this.PatientBenefitBeginDateDTP.ShowCheckBox = true;
			this.PatientBenefitBeginDateDTP.Size = new System.Drawing.Size( 100, 22 );
			this.PatientBenefitBeginDateDTP.TabIndex = 9;
			this.PatientBenefitBeginDateDTP.Value = new System.DateTime( 2020, 5, 27, 13, 26, 10, 302 );
			this.PatientBenefitBeginDateDTP.ValueChanged += new System.EventHandler( this.PatientBenefitBeginDateDTP_ValueChanged );
			this.PatientBenefitBeginDateDTP.DropDown += new System.EventHandler( this.PatientBenefitBeginDateDTP_DropDown );
			// 
			// SubscriberInfoCtrl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add( this.SubscriberBenefitBeginDateDTP );
			this.Controls.Add( this.label1 );
			this.Controls.Add( this.labelOrphanedInsWarning );
			this.Controls.Add( this.switchInsuranceButton );
			this.Controls.Add( this.ContinuingCareBtn );
			this.Controls.Add( this.label_Subscriber );
			this.Controls.Add( this.label_BenefitBeginDate );
			this.Controls.Add( this.PatientBenefitBeginDateLbl );
			this.Controls.Add( this.PatientBenefitBeginDateDTP );
			this.Controls.Add( this.SubscriberIdTB );
			this.Controls.Add( this.SignatureOnFileLabel );
			this.Controls.Add( this.AssignmentBenefitsCheckBox );
			this.Controls.Add( this.label_SubscriberId );
			this.Controls.Add( this.ReleaseInformationCheckBox );
			this.Controls.Add( this.patientNameTextLabel );
			this.Controls.Add( this.SubscriberNameLbl );
			this.Controls.Add( this.patientNameLabel );
			this.Controls.Add( this.pictureBox2 );
			this.Name = "SubscriberInfoCtrl";
			this.Size = new System.Drawing.Size( 900, 64 );
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit( );
			this.ResumeLayout( false );
			this.PerformLayout( );

		}

		#endregion

		private System.Windows.Forms.Label label_Subscriber;
		private System.Windows.Forms.Label label_BenefitBeginDate;
		private System.Windows.Forms.Label PatientBenefitBeginDateLbl;
		private System.Windows.Forms.TextBox SubscriberIdTB;
		private System.Windows.Forms.Label SignatureOnFileLabel;
		private System.Windows.Forms.CheckBox AssignmentBenefitsCheckBox;
		private System.Windows.Forms.Label label_SubscriberId;
		private System.Windows.Forms.CheckBox ReleaseInformationCheckBox;
		private System.Windows.Forms.Label patientNameTextLabel;
		private System.Windows.Forms.Label SubscriberNameLbl;
		private System.Windows.Forms.Label patientNameLabel;
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.Button ContinuingCareBtn;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.Button switchInsuranceButton;
		private System.Windows.Forms.Label labelOrphanedInsWarning;
		private System.Windows.Forms.Label label1;
		private Rallato.Controls.RallatoDateTimePicker SubscriberBenefitBeginDateDTP;
		private Rallato.Controls.RallatoDateTimePicker PatientBenefitBeginDateDTP;
	}
}
