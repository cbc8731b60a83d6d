/*
 * Modal dialog that asks whether a referral is by the patient or by a doctor/other, and exposes
 * the answer through ReferralType. The OK and Cancel buttons return DialogResult.OK and
 * DialogResult.Cancel to the caller. Only the OK click records the choice, so callers should read
 * ReferralType only after an OK result.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win.Misc;

using Rallato.Common.Referral;

namespace Rallato.Questionnaire
{
	public class SelectReferralByTypeForm : System.Windows.Forms.Form
	{
		#region Constructor
		public SelectReferralByTypeForm()
		{
			InitializeComponent();
			
		}
		#endregion
		
		#region Controls
		private System.Windows.Forms.RadioButton patientRadioButton;
		private System.Windows.Forms.RadioButton drOtherRadioButton;			
		private Infragistics.Win.Misc.UltraButton okButton;
		private Infragistics.Win.Misc.UltraButton cancelButton;
		#endregion
		#region Non-Control Components
				
		
		private System.ComponentModel.IContainer components;
		#endregion
		
		#region Public Properties
		public Rallato.Common.Referral.EReferralType ReferralType
		{
			get
			{
				return m_ReferralType;
			}
			set
			{
			}
		}
		#endregion

		#region Protected Methods
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Control Event Handler Methods
		private void okButton_Click(object sender, System.EventArgs e)
		{
			// Any state other than the patient button being checked, including neither button
			// checked, yields ByOther.
			if(this.patientRadioButton.Checked == true)
			{
				m_ReferralType = Rallato.Common.Referral.EReferralType.ByPatient;
			}
			else
			{
				m_ReferralType = Rallato.Common.Referral.EReferralType.ByOther;
			}
			this.ReferralType = m_ReferralType;
		}
		#endregion
		
		#region Private Member Variables
		/// <summary>
		/// Holds the chosen type; it stays at the enum's default value until OK is clicked.
		/// </summary>
		private EReferralType m_ReferralType;
		#endregion
		#region Designer Generated Code
		private void InitializeComponent()
		{
			this.patientRadioButton = new System.Windows.Forms.RadioButton();
			this.drOtherRadioButton = new System.Windows.Forms.RadioButton();
			this.okButton = new Infragistics.Win.Misc.UltraButton();
			this.cancelButton = new Infragistics.Win.Misc.UltraButton();
			this.SuspendLayout();
			// 
			// patientRadioButton
			// 
			this.patientRadioButton.AutoSize = true;
			this.patientRadioButton.Location = new System.Drawing.Point(51, 12);
			this.patientRadioButton.Name = "patientRadioButton";
			this.patientRadioButton.Size = new System.Drawing.Size(58, 17);
			this.patientRadioButton.TabIndex = 0;
			this.patientRadioButton.TabStop = true;
			this.patientRadioButton.Text = "Patient";
			this.patientRadioButton.UseVisualStyleBackColor = true;
			// 
			// drOtherRadioButton
			// 
			this.drOtherRadioButton.AutoSize = true;
			this.drOtherRadioButton.Location = new System.Drawing.Point(51, 35);
			this.drOtherRadioButton.Name = "drOtherRadioButton";
			this.drOtherRadioButton.Size = new System.Drawing.Size(88, 17);
			this.drOtherRadioButton.TabIndex = 1;
			this.drOtherRadioButton.TabStop = true;
			this.drOtherRadioButton.Text = "Doctor/Other";
			this.drOtherRadioButton.UseVisualStyleBackColor = true;
			// 
			// okButton
			// 
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(12, 61);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 2;
			this.okButton.Text = "OK";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(93, 61);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 3;
			this.cancelButton.Text = "Cancel";
			// 
			// SelectReferralByTypeForm
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(181, 94);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.drOtherRadioButton);
			this.Controls.Add(this.patientRadioButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SelectReferralByTypeForm";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Select Referral Type";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
