using System;
using System.Drawing;
using System.Windows.Forms;

using Rallato.POAssist.Progress.TxCases;

namespace Rallato.ElectronicConsent
{
	/// <summary>
	/// Summary description for ConsentListForm.
	/// </summary>
	public class ConsentsListForm : System.Windows.Forms.Form
	{
		#region member variables
		private TxCase          m_case;
		private ESelectConsentUserControl eSelectConsentUserControl1;
		private Infragistics.Win.Misc.UltraButton ultraButton1;
		private Label label1;
		private System.ComponentModel.Container components = null;

		#endregion member variables
		/// <summary>
		/// Creates a new instance of the ConsentsListForm class.
		/// </summary>
		/// <param name="txcase">A Rallato.POAssist.Progress.Txcase.TxCase object that is the displayed case</param>
		/// <remarks>
		/// This method is called from the method that doesn't dispose properly.
		/// </remarks>
		private ConsentsListForm(TxCase txcase) 
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
			// With a null case the dialog still opens, showing an empty list, and CurrentCase
			// stays null.
			if (txcase != null) 
			{
				this.CurrentCase		= txcase;
				// The control is given the collection object the case returns, so it lists that
				// case's forms.
				eSelectConsentUserControl1.EConsentList = txcase.ElectronicConsents;

			}
           
		}

		/// <summary>
		/// Creates and shows a ConsentListForm dialog.
		/// </summary>
		/// <param name="txCase">A Rallato.POAssist.Progress.Txcase.TxCase object that is the displayed case</param>
		/// <returns>A <see cref='System.Windows.Forms.DialogResult'/> with the result of the user's closing the Electronic Consents dialog</returns>
		public static DialogResult ShowConsentFormsDialog(TxCase txCase) 
		{
			ConsentsListForm form = new ConsentsListForm(txCase);
			// ControlBox is off and the only button is Close, whose DialogResult is Cancel, so
			// callers should expect Cancel. With no owner passed, the active window becomes the
			// owner.
			return form.ShowDialog();
		}

		#region Component Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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

		#endregion Component Designer generated code

		/// <summary>
		/// Gets or sets the <see cref='Rallato.POAssist.Progress.TxCases.TxCase'/> currently displayed in the
		/// <see cref='Rallato.ElectronicConsent.ConsentsListForm'/>
		/// </summary>
		/// <value>The displayed case.</value>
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

		#region InitializeComponent
		private void InitializeComponent()
		{
            this.eSelectConsentUserControl1 = new ESelectConsentUserControl();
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
            // ConsentsListForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(304, 310);
            this.ControlBox = false;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ultraButton1);
            this.Controls.Add(this.eSelectConsentUserControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConsentsListForm";
            this.ShowInTaskbar = false;
            this.Text = "Pelnero Consent Forms";
            this.ResumeLayout(false);

        }
        #endregion InitializeComponent
    }
    }
