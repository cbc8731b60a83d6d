/*
 * A fixed dialog that shows a treatment case's electronic consents, with one Close button serving
 * as both accept and cancel. The constructor stores the patient and builds the controls. It fills
 * the consent list from the case only when the patient is present and valid; otherwise it sets the
 * list to null and leaves the case unset.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Rallato.POAssist;
using Rallato.POAssist.Progress.TxCases;
using Rallato.ElectronicConsent;

namespace Rallato.Controls.Presenter
{
	/// <summary>
	/// Summary description for PresInformedConsentForm.
	/// </summary>
	public class PresInformedConsentForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.Container components = null;

		private Patient m_Patient;
		public Patient Patient
		{
			get
			{
				return m_Patient;
			}
			set
			{
				m_Patient = value;
			}
		}
		private TxCase CurrentCase
		{
			get
			{
				return m_case;
			}
			set
			{
				m_case = value;
			}
		}

		private TxCase m_case;
		#region Constructor
		public PresInformedConsentForm(Patient inPatient, TxCase txcase)
		{
			Patient = inPatient;
			// This must run before the checks below, since both branches write to the consent
			// control it creates.
			InitializeComponent();
			// Check for valid patient
			if ( Patient == null || ! Patient.IsValid )
			{
				// no consents to show 
				this.eSelectConsentUserControl1.EConsentList = null;
				// Returning here leaves CurrentCase null even when a case was passed.
				return;
			}
		
			// With a valid patient but no case, the consent list is not assigned here.
			if(txcase != null)
			{
				this.CurrentCase = txcase;
				this.eSelectConsentUserControl1.EConsentList = txcase.ElectronicConsents;
			}
		}
		#endregion

		#region Disposer
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Component Designer generated code
		private Rallato.ElectronicConsent.ESelectConsentUserControl eSelectConsentUserControl1;
		private Infragistics.Win.Misc.UltraButton ultraButton1;
		private System.Windows.Forms.Label label1;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.eSelectConsentUserControl1 = new Rallato.ElectronicConsent.ESelectConsentUserControl();
			this.ultraButton1 = new Infragistics.Win.Misc.UltraButton();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// eSelectConsentUserControl1
			// 
			this.eSelectConsentUserControl1.Location = new System.Drawing.Point(8, 24);
			this.eSelectConsentUserControl1.Name = "eSelectConsentUserControl1";
			this.eSelectConsentUserControl1.Size = new System.Drawing.Size(296, 256);
			this.eSelectConsentUserControl1.TabIndex = 15;
			// 
			// ultraButton1
			// 
			this.ultraButton1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.ultraButton1.Location = new System.Drawing.Point(121, 280);
			this.ultraButton1.Name = "ultraButton1";
			this.ultraButton1.Size = new System.Drawing.Size(63, 20);
			this.ultraButton1.TabIndex = 16;
			this.ultraButton1.Text = "Close";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(13, 14);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(160, 20);
			this.label1.TabIndex = 17;
			this.label1.Text = "Forms for selected Case:";
			// 
			// PresInformedConsentForm
			// 
			this.AcceptButton = this.ultraButton1;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.ultraButton1;
			this.ClientSize = new System.Drawing.Size(304, 310);
			this.ControlBox = false;
			this.Controls.Add(this.label1);
			this.Controls.Add(this.ultraButton1);
			this.Controls.Add(this.eSelectConsentUserControl1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PresInformedConsentForm";
			this.ShowInTaskbar = false;
			this.Text = "Pelnero Presenter ";
			this.ResumeLayout(false);
		}

		#endregion
	}
}
