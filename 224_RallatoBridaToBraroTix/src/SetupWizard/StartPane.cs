/*
 * First pane of a setup wizard: a borderless form whose buttons hand control back to the parent
 * wizard object given to the constructor. The constructor builds the controls, sets the parent's
 * title, and fills the intro label. The intro text is picked by business region, then replaced
 * entirely when a data-sync setting reads "true". Next and Cancel forward to the parent's
 * handlers. The help link opens a page on the web server named in the wizard settings.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Rallato.Common;
using Rallato.CustomControl.PinkieControls;
using Rallato.Shared.Nondb;
using Rallato.Controls;

namespace Rallato.BridaTo.BraroTix.SetupWizard
{
	/// <summary>
	/// Summary description for StartPane.
	/// </summary>
	public class StartPane : RallatoForm
	{
		private ButtonXP bttnCancel;
		private ButtonXP bttnNext;
		private Label label1;
		private LinkLabel llHelp;
		/// <summary>
		/// Kept only to read webServer when the help link is clicked.
		/// </summary>
		private WizardSettings m_wSettings;
		/// <summary>
		/// Receives the title change and the Next and Cancel requests, so the parent decides which
		/// pane appears next.
		/// </summary>
		private SetupWizardMain m_parent;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// InitializeComponent must run first, because label1 is null until it does and is written
		/// later in this constructor.
		/// </summary>
		public StartPane(SetupWizardMain myParent, ref WizardSettings settings)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
			m_parent = myParent;
			m_wSettings =settings;
            
			m_parent.TitleModifier("WebSync Wizard - Start");

			string introText;
			// The USA text lists two extra features, Patient Financing and Insurance Claim
			// Tracking; every other region gets the shorter list.
			if(BussinessRegionGetter.BusinessRuleRegion == EBusinessRuleRegion.USA)
			{
				introText = "\r\nThe WebSync Wizard helps you set up the WebSync.  This wizard will take you through steps to set up the WebSync options and these features of the WebSync: Correspondence, Patient Uploads, Patient Questionnaire, Patient Financing, Referral Uploads, and Insurance Claim Tracking.";
			}
			else
			{
				introText = "\r\nThe WebSync Wizard helps you set up the WebSync.  This wizard will take you through steps to set up the WebSync options and these features of the WebSync: Correspondence, Patient Uploads, Patient Questionnaire and Referral Uploads.";
			}
			//base set of informatoin
			label1.Text = introText + "\r\n\r\nIf you want to set up each WebSync option in the wizard, click Next to continue to the next step and proceed through the wizard.  If at any time you need to return to a previous step, click Back to return to the previous step in the Wizard.\r\n\r\n" +
				"If you want to set up a specific feature of the WebSync without going through all the steps in the Wizard, click the feature in the navigation list to go directly to that setup step.  Please note that you must complete the wizard once in its entirety before you can jump to individual steps.\r\n\r\n" +
				"You must go to the Finish step of the wizard and click Finish to save any changes you make before you exit the wizard.  If you need to exit the wizard before you click Finish, click Cancel.  If you cancel and leave the wizard without clicking Finish, all your changes will be lost.\r\n\r\n" +
				"If you need help at any time while you are using the WebSync Wizard, click the Help button (question mark) to open the help topics for the wizard.\r\n\r\n" +
				"By enabling and configuring each of the WebSync uploads, you empower PELNERO to improve the productivity and profitability of your practice through automated processes. Each upload performs a function that is necessary for the components of eCentral to operate effectively and provide you with the full benefit of the program. Click Next to learn more about each upload and to continue the WebSync set up.\r\n\r\n";
			//override anything if datasync is enabled
			if (RegFuncs.GetInfString("WebSync", "DataSyncEnabled", "false") == "true")
			{
				// This overwrites the whole label, so the region choice above has no effect here
				// and this text always names financing and claim tracking. The test is an exact,
				// case-sensitive match with "true", so a value such as "True" keeps the earlier
				// text.
				label1.Text = "\r\nThe WebSync Wizard helps you set up the WebSync.  This wizard will take you through steps to set up the WebSync options and these features of the WebSync: Patient Uploads, Patient Questionnaire, Patient Financing, Referral Uploads, and Insurance Claim Tracking.\r\n\r\n" +
					"If you want to set up each WebSync option in the wizard, click Next to continue to the next step and proceed through the wizard.  If at any time you need to return to a previous step, click Back to return to the previous step in the Wizard.\r\n\r\n" +
					"If you want to set up a specific feature of the WebSync without going through all the steps in the Wizard, click the feature in the navigation list to go directly to that setup step.  Please note that you must complete the wizard once in its entirety before you can jump to individual steps.\r\n\r\n" +
					"You must go to the Finish step of the wizard and click Finish to save any changes you make before you exit the wizard.  If you need to exit the wizard before you click Finish, click Cancel.  If you cancel and leave the wizard without clicking Finish, all your changes will be lost.\r\n\r\n" +
					"If you need help at any time while you are using the WebSync Wizard, click the Help button (question mark) to open the help topics for the wizard.\r\n\r\n" +
					"By enabling and configuring each of the WebSync uploads, you empower PELNERO to improve the productivity and profitability of your practice through automated processes. Each upload performs a function that is necessary for the components of eCentral to operate effectively and provide you with the full benefit of the program. Click Next to learn more about each upload and to continue the WebSync set up.\r\n\r\n";
			}
		}

		#region Buttons
		private void bttnCancel_Click(object sender, System.EventArgs e)
		{
			// Leaving the wizard is left entirely to the parent, which owns what happens to
			// unsaved changes.
			m_parent.CancelHandler();
		}
		
		private void bttnNext_Click(object sender, System.EventArgs e)
		{
			// Child.Start tells the parent which pane is moving on, so it can choose the step that
			// follows the start pane.
			m_parent.NextHandler(Child.Start);		
		}

		private void llHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			string strEcentralPage = @"https://" + m_wSettings.webServer + @"/outside_login.jsp";

			// The query is built unencoded:
			// "goto=ecentral_help&help_url=help/WebSync_Setup_Wizard/BridaTo_Toolbar_Setup_Wizard.htm".
			string  sLinkDestination = "goto=ecentral_help";
			sLinkDestination += "&help_url=help/WebSync_Setup_Wizard/";
			sLinkDestination += "BridaTo_Toolbar_Setup_Wizard.htm";

			// The page and the query string go in as separate arguments, and the query is never
			// encoded here.
			BridaToLegacyLink.OpenWebPage(strEcentralPage, sLinkDestination);
		}
		#endregion

		#region Disposer
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// disposing is true only on an explicit Dispose call; on the finalizer path, managed
			// objects are left alone.
			if( disposing )
			{
				// components stays null unless the designer created a container, so the check
				// avoids a null dereference.
				if(components != null)
				{
					components.Dispose();
				}
			}
			// The base class is always called, whichever path was taken, so it can release its own
			// resources.
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.bttnCancel = new Rallato.CustomControl.PinkieControls.ButtonXP();
            this.bttnNext = new Rallato.CustomControl.PinkieControls.ButtonXP();
            this.label1 = new System.Windows.Forms.Label();
            this.llHelp = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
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
            this.bttnCancel.TabIndex = 1;
            this.bttnCancel.Text = "Cancel";
            this.bttnCancel.TextAlignment = Rallato.CustomControl.PinkieControls.ButtonBase.Alignments.Center;
            this.bttnCancel.Click += new System.EventHandler(this.bttnCancel_Click);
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
            this.bttnNext.TabIndex = 0;
            this.bttnNext.Text = "Next";
            this.bttnNext.TextAlignment = Rallato.CustomControl.PinkieControls.ButtonBase.Alignments.Center;
            this.bttnNext.Click += new System.EventHandler(this.bttnNext_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label1.Location = new System.Drawing.Point(12, 58);
            this.label1.MaximumSize = new System.Drawing.Size(578, 347);
            this.label1.Name = "label1";
            this.label1.Padding = new System.Windows.Forms.Padding(5, 10, 0, 10);
            this.label1.Size = new System.Drawing.Size(42, 35);
            this.label1.TabIndex = 3;
            this.label1.Text = "label1";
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
            this.llHelp.TabIndex = 7;
            this.llHelp.TabStop = true;
            this.llHelp.Text = "    ";
            this.llHelp.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llHelp_LinkClicked);
            // 
            // StartPane
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(217)))), ((int)(((byte)(217)))));
            this.BackgroundImage = global::Rallato.BridaTo.BraroTix.Properties.Resources.WizBkgWtrMrk;
            this.ClientSize = new System.Drawing.Size(620, 487);
            this.Controls.Add(this.llHelp);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.bttnNext);
            this.Controls.Add(this.bttnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StartPane";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
