/*
 * Runs one page of a setup wizard where the user enters login details, a daily run time, a
 * log-retention period and which sync options to enable. The constructor copies the shared
 * WizardSettings into the controls. Each option's CheckedChanged handler keeps the "All" box in
 * step and reports the new state to the parent wizard. Back and Next first validate the
 * credentials. When the form is deactivated without a cancel, UpdateSettings writes the controls
 * back into the same settings object. Entering an option box shows its description text in
 * lblMarketing.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text.RegularExpressions;

using Rallato.Common;
using Rallato.Controls;
using Rallato.CustomControl.PinkieControls;
using Rallato.Shared.Nondb;
using Rallato.Shared.Legacy;
using Rallato.BridaTo.BraroTix.IdentServices;

namespace Rallato.BridaTo.BraroTix.SetupWizard
{
	/// <summary>
	/// Hosted by SetupWizardMain, which receives Back, Next and Cancel through its handler methods,
	/// tagged with Child.WebSync.
	/// </summary>
	public class WebSyncPane : RallatoForm
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.CheckBox cbPatientUpload;
        private System.Windows.Forms.CheckBox cbReferralUpload;
        private System.Windows.Forms.CheckBox cbBridaToUpdates;
        private System.Windows.Forms.CheckBox cbDownloadApptStatus;
        private System.Windows.Forms.CheckBox cbDownloadPatInfo;
        /// <summary>
        /// Only meaningful in the USA business region; SetClaimTrackingChecked hides and unchecks
        /// it everywhere else.
        /// </summary>
        private CheckBox _cbClaimTracking;
        private System.Windows.Forms.CheckBox cbCorrUpload;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbPassword;
        private System.Windows.Forms.TextBox tbUserID;
        private System.Windows.Forms.CheckBox cbAll;
        private System.Windows.Forms.RadioButton rbDoNotRunAuto;
        private System.Windows.Forms.RadioButton rbOnceDaily;
        private System.Windows.Forms.DateTimePicker ctrlTimePicker;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.LinkLabel llHelp;
        private ButtonXP bttnNext;
        private ButtonXP bttnCancel;
        private ButtonXP bttnBack;
        private System.Windows.Forms.Label lblMarketing;
        private RallatoGroupBox rallatoGroupBox1;
        private RallatoGroupBox rallatoGroupBox2;
        private RallatoGroupBox rallatoGroupBox3;
        private CheckBox cbQuestionnaireUpload;
        private CheckBox cbLauncheCentral;
        private RallatoGroupBox rallatoGroupBox4;
        private Label label1;
        private Label label4;
        private NumericUpDown nudKeepLogWeeks;
        private System.Windows.Forms.CheckBox MobileCheckBox;

        /// <summary>
        /// Set by Cancel so the Deactivate handler skips UpdateSettings and leaves the settings as
        /// they were.
        /// </summary>
        private bool m_cancelled;
        /// <summary>
        /// Read once in the constructor; when true, the correspondence box is forced on, relabelled
        /// and locked, and unchecking "All" leaves it checked.
        /// </summary>
        private readonly bool m_isDataSyncEnabled;

		/// <summary>
		/// Settings object received from the wizard; the constructor reads it and UpdateSettings
		/// writes it back.
		/// </summary>
		private readonly WizardSettings     m_wSettings;
		private readonly SetupWizardMain    m_parent;


		public WebSyncPane(SetupWizardMain myParent, ref WizardSettings settings)
		{
			InitializeComponent();

			// The Canadian layout moves the boxes below claim tracking up into its slot, because
			// that box is hidden outside the USA.
			if(BussinessRegionGetter.BusinessRuleRegion == EBusinessRuleRegion.Canada)
			{
				MoveLabels();
			}

            // The comparison is case-sensitive, so only the exact string "true" turns data sync
            // on; a missing entry falls back to "false".
            m_isDataSyncEnabled = RegFuncs.GetInfString("WebSync", "DataSyncEnabled", "false") == "true";
			// m_parent must be assigned before any checkbox is set below, because changing Checked
			// raises CheckedChanged and those handlers call m_parent.MenuModifer.
			m_parent = myParent;
			m_wSettings = settings;

            cbCorrUpload.Checked = settings.WebSyncSettings.correspondenceUpload;

            // With data sync on, this overrides the stored correspondence flag, so the box is
            // always checked and cannot be changed.
            if (m_isDataSyncEnabled)
            {
                cbCorrUpload.Checked = true;
                cbCorrUpload.Text = "Eligibilities Upload";
                cbCorrUpload.Enabled = false;
            }
            cbPatientUpload.Checked = settings.WebSyncSettings.patientUpload;
			cbQuestionnaireUpload.Checked = settings.WebSyncSettings.patQuestUpload;
			cbReferralUpload.Checked = settings.WebSyncSettings.referralUpload;
            // Routed through SetClaimTrackingChecked so that outside the USA the stored value is
            // ignored and the box is hidden.
            SetClaimTrackingChecked( settings.WebSyncSettings.insClaimTrackUpload );
			cbDownloadPatInfo.Checked = settings.WebSyncSettings.downloadPatInfoChgs;
			cbDownloadApptStatus.Checked = settings.WebSyncSettings.downloadApptStatus;
			cbBridaToUpdates.Checked = settings.WebSyncSettings.bridatoUpdates;
			cbLauncheCentral.Checked = settings.WebSyncSettings.LauncheCentral;

			// Same rule as SetAllCB. It is repeated here because SetAllCB only runs from a
			// CheckedChanged event, and a box whose value did not change raises none.
			if(	cbCorrUpload.Checked &&	cbPatientUpload.Checked && cbQuestionnaireUpload.Checked &&
				cbReferralUpload.Checked &&	cbDownloadPatInfo.Checked && cbDownloadApptStatus.Checked &&
				cbBridaToUpdates.Checked && cbLauncheCentral.Checked)
			{
                // A visible claim-tracking box must also be checked for "All" to be checked; a
                // hidden one is left out of the test.
                if(_cbClaimTracking.Visible)
                {
                    cbAll.Checked = _cbClaimTracking.Checked;
                }
                else
                {
                    cbAll.Checked = true;
                }        
			}

			// Custom format string for the time picker, giving a 12-hour clock with AM/PM.
			ctrlTimePicker.CustomFormat = "h:mm tt";
			tbUserID.Text = settings.WebSyncSettings.userID;
			tbPassword.Text = settings.WebSyncSettings.password;

			// Only doNotRunAuto is stored, so the "once daily" button is always set to its
			// opposite here.
			rbDoNotRunAuto.Checked = settings.WebSyncSettings.doNotRunAuto;
			
			if (rbDoNotRunAuto.Checked)
			{
				rbOnceDaily.Checked = false;
				ctrlTimePicker.Enabled = false;
			}
			else
			{
				rbOnceDaily.Checked = true;
				ctrlTimePicker.Enabled = true;
			}
			
			// A stored start time of 0 means none has been set.
			if (settings.WebSyncSettings.startTime == 0)
			{
				//set a random time
				Random rn = new Random();   
				// Random.Next excludes its upper bound, so iRand is in -29..28 and the minute
				// lands between 16:01 and 16:58.
				int iRand = rn.Next(-29, 29);	
				ctrlTimePicker.Value = new DateTime(2001,1,1, 16, 30 + iRand,0);

			}
			else
			{
				// startTime is packed as hour*100+minute; for example, 1430 gives hour 14, minute
				// 30. Only the time part of the date is used later.
				ctrlTimePicker.Value = new DateTime(2001,1,1,(settings.WebSyncSettings.startTime/100),(settings.WebSyncSettings.startTime%100), 0);
			}

			m_parent.TitleModifier("WebSync Wizard - WebSync Setup");
			
			// The cast applies before the division, so the quotient is decimal; 14 days gives 2
			// weeks. The control's Minimum is 2 and its Maximum is 52, and setting Value outside
			// that range throws.
			nudKeepLogWeeks.Value = (decimal)settings.keepLogDays/7;
			// Called last so the text reflects the checkbox states loaded above.
			SetMarketingText();
		}

        #region MoveLabels
	    /// <summary>
	    /// Each box moves up 21 pixels. For example, patient info goes from y=153 to 132, the
	    /// y-position the designer gives claim tracking.
	    /// </summary>
	    private void MoveLabels()
		{
			cbBridaToUpdates.Location = new Point(29,174);
			cbDownloadApptStatus.Location = new Point(29,153);
			cbDownloadPatInfo.Location = new Point(29,132);
            cbLauncheCentral.Location = new Point(29, 195); 
		}
	    #endregion

        #region SetClaimTrackingChecked
        /// <summary>
        /// Outside the USA the value argument is ignored. The box is forced off, disabled and
        /// hidden, so UpdateSettings always saves false there.
        /// </summary>
        private void SetClaimTrackingChecked( bool value )
        {
            if( BussinessRegionGetter.BusinessRuleRegion == EBusinessRuleRegion.USA )
            {
                _cbClaimTracking.Checked = value;
            }
            else
            {
                _cbClaimTracking.Checked = false;
                _cbClaimTracking.Enabled = false;
                _cbClaimTracking.Visible = false;
            }
        }
	    #endregion

        #region Button Handlers
	    /// <summary>
	    /// Validation must pass before the wizard is told to move; a failed check leaves the page
	    /// open with a warning shown.
	    /// </summary>
	    private void BttnBack_Click(object sender, EventArgs e)
		{
			if (VerifyData())
			{
				m_parent.BackHandler(Child.WebSync);
			}
		}

		private void BttnNext_Click(object sender, EventArgs e)
		{
			if (VerifyData())
			{
				m_parent.NextHandler(Child.WebSync);
			}
		}

		/// <summary>
		/// The flag must be set before CancelHandler runs, because the wizard's response may
		/// deactivate this form and trigger the Deactivate handler.
		/// </summary>
		private void BttnCancel_Click(object sender, EventArgs e)
		{
			m_cancelled = true;
			m_parent.CancelHandler();
		}

		/// <summary>
		/// Returns false at the first failed rule, after showing one warning box. On success it may
		/// also call the remote service, so it has a side effect on both Back and Next.
		/// </summary>
		private bool VerifyData()
		{
			if (this.tbUserID.Text.Length == 0)
			{
				MessageBox.Show("UserID cannot be blank.", "WebSync Wizard",
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}

			if (this.tbPassword.Text.Length == 0)
			{
				MessageBox.Show("Password cannot be blank.", "WebSync Wizard",
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}

			// Any one of the characters # % & < > ? ^ fails the check.
			Regex regExpression = new Regex(@"[#%&<>?^]");

			// The character check applies only when the user ID differs from the stored value, so
			// an unchanged stored ID passes even if it contains those characters.
			if ((this.tbUserID.Text != m_wSettings.WebSyncSettings.userID) &&
				regExpression.IsMatch(this.tbUserID.Text))
			{
				MessageBox.Show("UserID cannot contain special characters.", "WebSync Wizard",
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}

			if ((this.tbPassword.Text != m_wSettings.WebSyncSettings.password) &&
				regExpression.IsMatch(this.tbPassword.Text))
			{
				MessageBox.Show("Password cannot contain special characters.", "WebSync Wizard",
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}

			// Runs on every successful validation while the box is unchecked, so each Back or Next
			// press repeats the remote call.
			if (cbCorrUpload.Checked == false)
			{
				turnOffCommServices();
			}

			return true;
		}

		/// <summary>
		/// Builds an XML document that sets the email, text-messaging and postcard channels to
		/// "false", then sends it with the credentials typed on this page.
		/// </summary>
		private void turnOffCommServices()
		{
			string mn = "correspondence";
			string status = "false";

			string sXML = "<?xml version=\"1.0\"?>";
			sXML += "<" + mn + ">";
			sXML += "<comm_type name=\"email\">" + status + "</comm_type>";
			// The text-messaging element carries the local UTC offset and DST flag. The offset
			// uses only TimeSpan.Hours, so a -5:30 zone is sent as -5.
			bool isDST = System.TimeZone.CurrentTimeZone.IsDaylightSavingTime(System.DateTime.Now);
			sXML += "<comm_type name=\"text_messaging\" timezone=\"" + System.TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now).Hours + "\" dst=\"" + isDST + "\">" + status + "</comm_type>";
			sXML += "<comm_type name=\"postcards\">" + status + "</comm_type>";
			sXML += "</" + mn + ">";

			IdentServices.IdentServices identServices = new IdentServices.IdentServices();
			// This is a direct remote call. Any failure it raises propagates out of VerifyData and
			// the Back or Next handler.
			identServices.setCorrespondenceStatus(tbUserID.Text, tbPassword.Text, sXML);
           	
		}
	    #region CheckBox events

        #region cbCorrUpload_CheckedChanged
        private void CbCorrUpload_CheckedChanged(object sender, EventArgs e)
        {
            // When data sync is on, the box is locked checked, so there is nothing to report to
            // the wizard or reflect in "All".
            if (m_isDataSyncEnabled == false)
            {
                bool value; if (cbCorrUpload.Checked) value = true; else value = false;
                SetAllCB();
                // value is just the box's Checked state. Child.Corr identifies this option to the
                // parent's MenuModifer.
                m_parent.MenuModifer(Child.Corr, value);
            }
        }
        #endregion

        #region cbPatientUpload_CheckedChanged
        /// <summary>
        /// Handlers of this shape recompute "All" and then pass the option's new state to the
        /// parent under its own Child value.
        /// </summary>
        private void CbPatientUpload_CheckedChanged(object sender, EventArgs e)
		{
			bool value; if (cbPatientUpload.Checked) value = true; else value = false;
			SetAllCB();
			m_parent.MenuModifer(Child.PatUp, value);
		}
	    #endregion

        #region cbQuestionnaireUpload_CheckedChanged
        private void CbQuestionnaireUpload_CheckedChanged(object sender, EventArgs e)
		{
			bool value; if (cbQuestionnaireUpload.Checked) value = true; else value = false;
			SetAllCB();
			m_parent.MenuModifer(Child.QuestUp, value);	
		}
	    #endregion

        #region cbReferralUpload_CheckedChanged
        private void CbReferralUpload_CheckedChanged(object sender, EventArgs e)
		{
			bool value; if (cbReferralUpload.Checked) value = true; else value = false;
			SetAllCB();
			m_parent.MenuModifer(Child.RefUp, value);	
		}
	    #endregion

        #region cbClaimTracking_CheckedChanged
        /// <summary>
        /// When SetClaimTrackingChecked hides the box outside the USA, this handler still fires if
        /// the box was previously checked, and reports false.
        /// </summary>
        private void CbClaimTracking_CheckedChanged(object sender, EventArgs e)
		{
            bool value; 
            if (_cbClaimTracking.Checked) 
            {
                value = true; 
            }
            else 
            {
                value = false;
            }

            SetAllCB();
			m_parent.MenuModifer(Child.InsTrack, value);			
		}
	    #endregion
	    #endregion
	    #endregion

        /// <summary>
        /// Copies every control back into m_wSettings; the Deactivate handler calls it unless the
        /// page was cancelled.
        /// </summary>
        private void UpdateSettings()
		{
			m_wSettings.WebSyncSettings.password = tbPassword.Text;
			m_wSettings.WebSyncSettings.userID = tbUserID.Text;
			// Weeks are stored as days; 3 weeks gives 21.
			m_wSettings.keepLogDays = Convert.ToInt32(nudKeepLogWeeks.Value) * 7;

			m_wSettings.WebSyncSettings.doNotRunAuto = rbDoNotRunAuto.Checked;
			// 0 is reserved for "no automatic run", so midnight cannot be saved as 0.
			if (rbDoNotRunAuto.Checked == true)
			{
				m_wSettings.WebSyncSettings.startTime = 0;
			}
			else if (ctrlTimePicker.Value.Hour == 0 && ctrlTimePicker.Value.Minute == 0)
			{
				// Midnight is saved as 1 instead. When the constructor reloads it, 1 decodes as
				// hour 0, minute 1, which shows as 12:01 AM.
				m_wSettings.WebSyncSettings.startTime = 1;
			}
			else
			{
				// Packs the time as hour*100+minute; 2:45 PM becomes 1445.
				m_wSettings.WebSyncSettings.startTime = ctrlTimePicker.Value.Hour * 100 + ctrlTimePicker.Value.Minute;
			}

            m_wSettings.WebSyncSettings.correspondenceUpload = cbCorrUpload.Checked;
			m_wSettings.WebSyncSettings.patientUpload = cbPatientUpload.Checked;
			m_wSettings.WebSyncSettings.patQuestUpload = cbQuestionnaireUpload.Checked;
			m_wSettings.WebSyncSettings.referralUpload = cbReferralUpload.Checked;
            m_wSettings.WebSyncSettings.insClaimTrackUpload = _cbClaimTracking.Checked;
			m_wSettings.WebSyncSettings.downloadPatInfoChgs = cbDownloadPatInfo.Checked;
			m_wSettings.WebSyncSettings.downloadApptStatus = cbDownloadApptStatus.Checked;
			m_wSettings.WebSyncSettings.bridatoUpdates = cbBridaToUpdates.Checked;
			m_wSettings.WebSyncSettings.LauncheCentral = cbLauncheCentral.Checked;
		}

        #region RadioButton events

        /// <summary>
        /// This handler and the next both drive the picker's Enabled state from the radio group, so
        /// whichever event fires leaves it consistent.
        /// </summary>
        private void RbOnceDaily_CheckedChanged(object sender, EventArgs e)
		{
			if (rbOnceDaily.Checked)
			{
				ctrlTimePicker.Enabled = true;
			}
			else
			{
				ctrlTimePicker.Enabled = false;
			}
		}

		private void RbDoNotRunAuto_CheckedChanged(object sender, EventArgs e)
		{
			if (rbDoNotRunAuto.Checked)
			{
				ctrlTimePicker.Enabled = false;
			}
			else
			{
				ctrlTimePicker.Enabled = true;
			}
		}
		#endregion

		/// <summary>
		/// Saving on deactivation means the settings are captured whenever focus leaves this pane,
		/// not only on Next or Back.
		/// </summary>
		private void WebSyncPane_Deactivate(object sender, EventArgs e)
		{
			if (m_cancelled == false)
			{
				UpdateSettings();
			}
		}

        #region SetMarketingText
        /// <summary>
        /// Shows the description of the first unchecked option in a fixed order, or of
        /// correspondence when all are checked. The Enter handlers ignore their arguments, so null
        /// is passed.
        /// </summary>
        private void SetMarketingText()
        {
            object sender = null;
            EventArgs e = null;

            //If any settings return unchecked, then return the marketing text of that setting
            if (!cbCorrUpload.Checked)
            {
                CbCorrUpload_Enter(sender, e);
            }
            else if (!cbPatientUpload.Checked)
            {
                CbPatientUpload_Enter(sender, e);
            }
            else if (!cbQuestionnaireUpload.Checked)
            {
                CbQuestionnaireUpload_Enter(sender, e);
            }
            else if (!cbReferralUpload.Checked)
            {
                CbReferralUpload_Enter(sender, e);
            }
            else if (!_cbClaimTracking.Checked)
            {
                CbClaimTracking_Enter(sender, e);
            }
            else if (!cbDownloadPatInfo.Checked)
            {
                CbDownloadPatInfo_Enter(sender, e);
            }
            else if (!cbDownloadApptStatus.Checked)
            {
                CbDownloadApptStatus_Enter(sender, e);
            }
            else if (!cbBridaToUpdates.Checked)
            {
                CbBridaToUpdates_Enter(sender, e);
            }
            else if (!cbLauncheCentral.Checked)
            {
                CbLauncheCentral_Enter(sender, e);
            }
            else
            {
                //All options are selected
                CbCorrUpload_Enter(sender, e);
            }
        }
	    #endregion

        #region OnEnter methods for each checkbox
	    /// <summary>
	    /// These handlers run on focus entering a box and also from SetMarketingText. Each fills
	    /// the label as a heading line, a description, a blank line and a detail line.
	    /// </summary>
	    private void CbCorrUpload_Enter(object sender, EventArgs e)
	    {
		    lblMarketing.Text = string.Format("{0}\r\n{1}\r\n\r\n{2}",
			    "-Correspondence Upload",
                "Reduce missed appointments while saving time and money by automating your patient appointment reminders. This fully customizable process will automatically send printed postcard, email and text message reminders systematically to effectively remind your patients of upcoming appointments. The program will also send continuing care reminders and post-appointment surveys.",
			    "This upload will update the eCentral correspondence feature with patient appointment information from your PELNERO software and automatically distribute the proper communication."
			    );
	    }

        private void CbPatientUpload_Enter(object sender, EventArgs e)
        {
            lblMarketing.Text = string.Format("{0}\r\n{1}\r\n\r\n{2}",
                "-Patient Upload",
                "Give patients access to their account information 24 hours a day through your Web site. Your patients will have access to account balances, treatment plans and upcoming appointments. Patients will even have the ability to request future appointments and make online payments.",
                "This upload ensures that the information on your eCentral Web site is current and accurate with the information in your PELNERO software."
                );
        }

        private void CbReferralUpload_Enter(object sender, EventArgs e)
        {
            lblMarketing.Text = string.Format("{0}\r\n{1}\r\n\r\n{2}",
                "-Referral Upload",
                "Referrals created in your PELNERO software for other industry professionals will automatically include charts, insurance information, progress notes and more, as per your upload settings. eCentral will also receive referrals sent to you from other industry professionals.",
                "This upload allows the sending and receiving process to take place before storing inbound referrals for later retrieval."
                );
        }

        private void CbClaimTracking_Enter(object sender, EventArgs e)
        {
            lblMarketing.Text = string.Format("{0}\r\n{1}\r\n\r\n{2}",
                "-Insurance Claim Tracking Upload",
                "More effectively manage your electronic insurance claims process. This great compliment to eClaims helps keep you well informed of the status of your electronic claims by checking aging and allowing you to view claim status and information. It equips you will all the necessary tools to catch problems early and track electronic claims from inception to reimbursement.",
                "This upload works to keep your electronic claims reports up-to-date and accurate."
                );
        }

        private void CbDownloadPatInfo_Enter(object sender, EventArgs e)
        {
            lblMarketing.Text = string.Format("{0}\r\n{1}\r\n\r\n{2}",
                "-Download Patient Information Changes",
                "Keep your patient account data up-to-date. Patients will have the ability to logon to their accounts on your Web site and submit changes to their account information and make payments against their outstanding balance. You'll have the ability to view any personal updates with the option to accept or deny the information changes, which will lead to more accurate mailings of statements and reminders. The online payments will be updated into your PELNERO Ledger.",
                "This update allows the transfer of submitted customer information from your Web site to PELNERO."
                );
        }

        private void CbDownloadApptStatus_Enter(object sender, EventArgs e)
        {
            lblMarketing.Text = string.Format("{0}\r\n{1}\r\n\r\n{2}",
                "-Download Appointment Status Updates",
                "Stay on top of your appointment schedule by knowing which patients have confirmed appointments and which patients have not. The reminder system in eCentral automatically sends email appointment reminders to your patients. Included in the email is the option to confirm the appointment.",
                "This download process will update your PELNERO appointment book with the confirmation of appointment by your patient."
                );
        }

        private void CbBridaToUpdates_Enter(object sender, EventArgs e)
        {
            lblMarketing.Text = string.Format("{0}\r\n{1}\r\n\r\n{2}",
                "-BridaTo Toolbar Update",
                "Maintain the full functionality of eCentral by keeping your BridaTo Toolbar updated. The BridaTo Toolbar is the key to seamless integration between eCentral and your PELNERO software. You'll automatically receive any new releases or program updates without the inconvenience of manually performing the process. This will keep your software (and your practice) running smoothly.",
                "This update automatically verifies that your version of the BridaTo Toolbar is the most current and update version available."
                );
        }

	    private void CbQuestionnaireUpload_Enter(object sender, EventArgs e)
	    {
		    lblMarketing.Text = string.Format("{0}\r\n{1}\r\n\r\n{2}",
			    "-Upload Patient Questionnaires",
                "Allow your patients to fill out questionnaires online.  Patients will have the ability to logon to their accounts on your Web site and submit responses to the questionnaires that you have uploaded.  The online responses to the questionnaires will be updated into your PELNERO Questionnaire.",
			    "This update allows the transfer of questionnaires and patient submitted responses between your Web site and PELNERO."
			    );
	    }

        private void CbLauncheCentral_Enter(object sender, EventArgs e)
	    {
		    // The third part is empty, so the label ends after the description and a blank line.
		    lblMarketing.Text = string.Format("{0}\r\n{1}\r\n\r\n{2}",
			    "-Launch eCentral",
                "Allows you to launch the eCentral WebSite after a WebSync.",
                ""
			    );
	    }
	    #endregion OnEnter methods for each checkbox

        #region LlHelp_LinkClicked
        /// <summary>
        /// Builds the help address from the configured webServer and posts a form that names the
        /// help page to open.
        /// </summary>
        private void LlHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			string sUrl = "https://" + m_wSettings.webServer + "/outside_login.jsp";
			string postData = "goto=ecentral_help";
			postData += "&help_url=help/WebSync_Setup_Wizard/WebSync/";
			postData += "WebSync.htm";

            BridaToLegacyLink.OpenWebPage(sUrl, postData); 
		}
	    #endregion

	    #region SetAllCB
	    /// <summary>
	    /// Called from every option's CheckedChanged handler. It sets "All" only when every option
	    /// is checked, counting claim tracking only while it is visible.
	    /// </summary>
	    private void SetAllCB()
		{
			// When All is check and user unchecks any item, the 'All' should also uncheck
			// or All should be checked if all items are checked

			if(	cbCorrUpload.Checked &&	cbPatientUpload.Checked && cbQuestionnaireUpload.Checked &&
				cbReferralUpload.Checked &&	cbDownloadPatInfo.Checked && cbDownloadApptStatus.Checked &&
				cbBridaToUpdates.Checked && cbLauncheCentral.Checked)
			{
                if(_cbClaimTracking.Visible)
                {
                    cbAll.Checked = _cbClaimTracking.Checked;
                }
                else
                {
                    cbAll.Checked = true;
                }

			}
			else
			{
				cbAll.Checked = false;
			}
		}
	    #endregion SetAllCB

        #region cbDownloadPatInfo_CheckedChanged
        private void CbDownloadPatInfo_CheckedChanged(object sender, EventArgs e)
		{
			this.SetAllCB();
		}
		#endregion

        #region cbDownloadApptStatus_CheckedChanged
        private void CbDownloadApptStatus_CheckedChanged(object sender, EventArgs e)
		{
			this.SetAllCB();
		}
	    #endregion

        #region cbBridaToUpdates_CheckedChanged
        private void CbBridaToUpdates_CheckedChanged(object sender, EventArgs e)
		{
			this.SetAllCB();
		}
        #endregion

        #region cbCLauncheCentral_CheckedChanged
        private void CbLauncheCentral_CheckedChanged(object sender, EventArgs e)
	    {
		    this.SetAllCB();
	    }
        #endregion

        #region cbAll_Click
        /// <summary>
        /// Handles Click rather than CheckedChanged, so it runs only for user clicks on "All",
        /// after the box has already toggled, and not when SetAllCB changes it in code.
        /// </summary>
        private void CbAll_Click(object sender, EventArgs e)
		{
			if (cbAll.Checked == true)
			{
				// Each assignment raises that box's CheckedChanged, which calls SetAllCB and may
				// clear "All" partway through. The last assignment, when all are set, checks it
				// again.
				cbCorrUpload.Checked = true;
				cbPatientUpload.Checked = true;
				cbQuestionnaireUpload.Checked = true;
				cbReferralUpload.Checked = true;
				SetClaimTrackingChecked( true );
				cbDownloadPatInfo.Checked = true;
				cbDownloadApptStatus.Checked = true;
				cbBridaToUpdates.Checked = true;
				cbLauncheCentral.Checked = true;
			}
			else
			{
				// With data sync on, correspondence stays checked, so SetAllCB leaves "All"
				// unchecked after this branch.
				cbCorrUpload.Checked = m_isDataSyncEnabled;
				cbPatientUpload.Checked = false;
				cbQuestionnaireUpload.Checked = false;
				cbReferralUpload.Checked = false;
				SetClaimTrackingChecked( false );
				cbDownloadPatInfo.Checked = false;
				cbDownloadApptStatus.Checked = false;
				cbBridaToUpdates.Checked = false;
				cbLauncheCentral.Checked = false;	
			}
		}
		#endregion

        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components can be null when the designer created no container-owned parts.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
		#endregion

   

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.cbAll = new System.Windows.Forms.CheckBox();
            this.cbPatientUpload = new System.Windows.Forms.CheckBox();
            this.cbReferralUpload = new System.Windows.Forms.CheckBox();
            this.cbBridaToUpdates = new System.Windows.Forms.CheckBox();
            this.cbDownloadApptStatus = new System.Windows.Forms.CheckBox();
            this.cbDownloadPatInfo = new System.Windows.Forms.CheckBox();
            this._cbClaimTracking = new System.Windows.Forms.CheckBox();
            this.cbCorrUpload = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.tbPassword = new System.Windows.Forms.TextBox();
            this.tbUserID = new System.Windows.Forms.TextBox();
            this.ctrlTimePicker = new System.Windows.Forms.DateTimePicker();
            this.rbDoNotRunAuto = new System.Windows.Forms.RadioButton();
            this.rbOnceDaily = new System.Windows.Forms.RadioButton();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.llHelp = new System.Windows.Forms.LinkLabel();
            this.bttnNext = new Rallato.CustomControl.PinkieControls.ButtonXP();
            this.bttnCancel = new Rallato.CustomControl.PinkieControls.ButtonXP();
            this.bttnBack = new Rallato.CustomControl.PinkieControls.ButtonXP();
            this.lblMarketing = new System.Windows.Forms.Label();
            this.rallatoGroupBox1 = new Rallato.Controls.RallatoGroupBox();
            this.rallatoGroupBox2 = new Rallato.Controls.RallatoGroupBox();
            this.cbLauncheCentral = new System.Windows.Forms.CheckBox();
            this.MobileCheckBox = new System.Windows.Forms.CheckBox();
            this.cbQuestionnaireUpload = new System.Windows.Forms.CheckBox();
            this.rallatoGroupBox3 = new Rallato.Controls.RallatoGroupBox();
            this.rallatoGroupBox4 = new Rallato.Controls.RallatoGroupBox();
            this.nudKeepLogWeeks = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.rallatoGroupBox1.SuspendLayout();
            this.rallatoGroupBox2.SuspendLayout();
            this.rallatoGroupBox3.SuspendLayout();
            this.rallatoGroupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudKeepLogWeeks)).BeginInit();
            this.SuspendLayout();
            // 
            // cbAll
            // 
            this.cbAll.AutoSize = true;
            this.cbAll.Location = new System.Drawing.Point(15, 247);
            this.cbAll.Name = "cbAll";
            this.cbAll.Size = new System.Drawing.Size(37, 17);
            this.cbAll.TabIndex = 9;
            this.cbAll.Text = "All";
            this.cbAll.UseVisualStyleBackColor = true;
            this.cbAll.Click += new System.EventHandler(this.CbAll_Click);
            // 
            // cbPatientUpload
            // 
            this.cbPatientUpload.AutoSize = true;
            this.cbPatientUpload.Location = new System.Drawing.Point(29, 69);
            this.cbPatientUpload.Name = "cbPatientUpload";
            this.cbPatientUpload.Size = new System.Drawing.Size(96, 17);
            this.cbPatientUpload.TabIndex = 1;
            this.cbPatientUpload.Text = "Patient Upload";
            this.cbPatientUpload.UseVisualStyleBackColor = true;
            this.cbPatientUpload.CheckedChanged += new System.EventHandler(this.CbPatientUpload_CheckedChanged);
            this.cbPatientUpload.Enter += new System.EventHandler(this.CbPatientUpload_Enter);
            // 
            // cbReferralUpload
            // 
            this.cbReferralUpload.AutoSize = true;
            this.cbReferralUpload.Location = new System.Drawing.Point(29, 111);
            this.cbReferralUpload.Name = "cbReferralUpload";
            this.cbReferralUpload.Size = new System.Drawing.Size(100, 17);
            this.cbReferralUpload.TabIndex = 3;
            this.cbReferralUpload.Text = "Referral Upload";
            this.cbReferralUpload.UseVisualStyleBackColor = true;
            this.cbReferralUpload.CheckedChanged += new System.EventHandler(this.CbReferralUpload_CheckedChanged);
            this.cbReferralUpload.Enter += new System.EventHandler(this.CbReferralUpload_Enter);
            // 
            // cbBridaToUpdates
            // 
            this.cbBridaToUpdates.AutoSize = true;
            this.cbBridaToUpdates.Location = new System.Drawing.Point(29, 195);
            this.cbBridaToUpdates.Name = "cbBridaToUpdates";
            this.cbBridaToUpdates.Size = new System.Drawing.Size(146, 17);
            this.cbBridaToUpdates.TabIndex = 8;
            this.cbBridaToUpdates.Text = "BridaTo Toolbar Updates";
            this.cbBridaToUpdates.UseVisualStyleBackColor = true;
            this.cbBridaToUpdates.CheckedChanged += new System.EventHandler(this.CbBridaToUpdates_CheckedChanged);
            this.cbBridaToUpdates.Enter += new System.EventHandler(this.CbBridaToUpdates_Enter);
            // 
            // cbDownloadApptStatus
            // 
            this.cbDownloadApptStatus.AutoSize = true;
            this.cbDownloadApptStatus.Location = new System.Drawing.Point(29, 174);
            this.cbDownloadApptStatus.Name = "cbDownloadApptStatus";
            this.cbDownloadApptStatus.Size = new System.Drawing.Size(212, 17);
            this.cbDownloadApptStatus.TabIndex = 7;
            this.cbDownloadApptStatus.Text = "Download Appointment Status Updates";
            this.cbDownloadApptStatus.UseVisualStyleBackColor = true;
            this.cbDownloadApptStatus.CheckedChanged += new System.EventHandler(this.CbDownloadApptStatus_CheckedChanged);
            this.cbDownloadApptStatus.Enter += new System.EventHandler(this.CbDownloadApptStatus_Enter);
            // 
            // cbDownloadPatInfo
            // 
            this.cbDownloadPatInfo.AutoSize = true;
            this.cbDownloadPatInfo.Location = new System.Drawing.Point(29, 153);
            this.cbDownloadPatInfo.Name = "cbDownloadPatInfo";
            this.cbDownloadPatInfo.Size = new System.Drawing.Size(210, 17);
            this.cbDownloadPatInfo.TabIndex = 6;
            this.cbDownloadPatInfo.Text = "Download Patient Information Changes";
            this.cbDownloadPatInfo.UseVisualStyleBackColor = true;
            this.cbDownloadPatInfo.CheckedChanged += new System.EventHandler(this.CbDownloadPatInfo_CheckedChanged);
            this.cbDownloadPatInfo.Enter += new System.EventHandler(this.CbDownloadPatInfo_Enter);
            // 
            // _cbClaimTracking
            // 
            this._cbClaimTracking.AutoSize = true;
            this._cbClaimTracking.Location = new System.Drawing.Point(29, 132);
            this._cbClaimTracking.Name = "_cbClaimTracking";
            this._cbClaimTracking.Size = new System.Drawing.Size(183, 17);
            this._cbClaimTracking.TabIndex = 5;
            this._cbClaimTracking.Text = "Insurance Claim Tracking Upload";
            this._cbClaimTracking.UseVisualStyleBackColor = true;
            this._cbClaimTracking.CheckedChanged += new System.EventHandler(this.CbClaimTracking_CheckedChanged);
            this._cbClaimTracking.Enter += new System.EventHandler(this.CbClaimTracking_Enter);
            // 
            // cbCorrUpload
            // 
            this.cbCorrUpload.AutoSize = true;
            this.cbCorrUpload.Location = new System.Drawing.Point(29, 48);
            this.cbCorrUpload.Name = "cbCorrUpload";
            this.cbCorrUpload.Size = new System.Drawing.Size(141, 17);
            this.cbCorrUpload.TabIndex = 0;
            this.cbCorrUpload.Text = "Correspondence Upload";
            this.cbCorrUpload.UseVisualStyleBackColor = true;
            this.cbCorrUpload.CheckedChanged += new System.EventHandler(this.CbCorrUpload_CheckedChanged);
            this.cbCorrUpload.Enter += new System.EventHandler(this.CbCorrUpload_Enter);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(42, 56);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(56, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "Password:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(42, 30);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(46, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "User ID:";
            // 
            // tbPassword
            // 
            this.tbPassword.Location = new System.Drawing.Point(110, 53);
            this.tbPassword.MaxLength = 20;
            this.tbPassword.Name = "tbPassword";
            this.tbPassword.Size = new System.Drawing.Size(100, 20);
            this.tbPassword.TabIndex = 1;
            this.tbPassword.UseSystemPasswordChar = true;
            // 
            // tbUserID
            // 
            this.tbUserID.Location = new System.Drawing.Point(110, 30);
            this.tbUserID.MaxLength = 20;
            this.tbUserID.Name = "tbUserID";
            this.tbUserID.Size = new System.Drawing.Size(100, 20);
            this.tbUserID.TabIndex = 0;
            // 
            // ctrlTimePicker
            // 
            this.ctrlTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.ctrlTimePicker.Location = new System.Drawing.Point(125, 26);
            this.ctrlTimePicker.Name = "ctrlTimePicker";
            this.ctrlTimePicker.ShowUpDown = true;
            this.ctrlTimePicker.Size = new System.Drawing.Size(96, 20);
            this.ctrlTimePicker.TabIndex = 3;
            // 
            // rbDoNotRunAuto
            // 
            this.rbDoNotRunAuto.AutoSize = true;
            this.rbDoNotRunAuto.Location = new System.Drawing.Point(40, 48);
            this.rbDoNotRunAuto.Name = "rbDoNotRunAuto";
            this.rbDoNotRunAuto.Size = new System.Drawing.Size(190, 17);
            this.rbDoNotRunAuto.TabIndex = 1;
            this.rbDoNotRunAuto.TabStop = true;
            this.rbDoNotRunAuto.Text = "Do not run WebSync Automatically";
            this.rbDoNotRunAuto.UseVisualStyleBackColor = true;
            this.rbDoNotRunAuto.CheckedChanged += new System.EventHandler(this.RbDoNotRunAuto_CheckedChanged);
            // 
            // rbOnceDaily
            // 
            this.rbOnceDaily.AutoSize = true;
            this.rbOnceDaily.Location = new System.Drawing.Point(40, 26);
            this.rbOnceDaily.Name = "rbOnceDaily";
            this.rbOnceDaily.Size = new System.Drawing.Size(89, 17);
            this.rbOnceDaily.TabIndex = 0;
            this.rbOnceDaily.TabStop = true;
            this.rbOnceDaily.Text = "Once Daily at";
            this.rbOnceDaily.UseVisualStyleBackColor = true;
            this.rbOnceDaily.CheckedChanged += new System.EventHandler(this.RbOnceDaily_CheckedChanged);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Image = global::Rallato.BridaTo.BraroTix.Properties.Resources.webSyncTitles;
            this.pictureBox1.Location = new System.Drawing.Point(25, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(210, 72);
            this.pictureBox1.TabIndex = 10;
            this.pictureBox1.TabStop = false;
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
            this.llHelp.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LlHelp_LinkClicked);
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
            this.bttnNext.TextAlignment = Rallato.CustomControl.PinkieControls.ButtonBase.Alignments.Center;
            this.bttnNext.Click += new System.EventHandler(this.BttnNext_Click);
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
            this.bttnCancel.TextAlignment = Rallato.CustomControl.PinkieControls.ButtonBase.Alignments.Center;
            this.bttnCancel.Click += new System.EventHandler(this.BttnCancel_Click);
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
            this.bttnBack.TextAlignment = Rallato.CustomControl.PinkieControls.ButtonBase.Alignments.Center;
            this.bttnBack.Click += new System.EventHandler(this.BttnBack_Click);
            // 
            // lblMarketing
            // 
            this.lblMarketing.AutoSize = true;
            this.lblMarketing.BackColor = System.Drawing.Color.Transparent;
            this.lblMarketing.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblMarketing.Location = new System.Drawing.Point(25, 193);
            this.lblMarketing.MaximumSize = new System.Drawing.Size(302, 202);
            this.lblMarketing.MinimumSize = new System.Drawing.Size(302, 202);
            this.lblMarketing.Name = "lblMarketing";
            this.lblMarketing.Padding = new System.Windows.Forms.Padding(5, 10, 0, 10);
            this.lblMarketing.Size = new System.Drawing.Size(302, 202);
            this.lblMarketing.TabIndex = 30;
            this.lblMarketing.Text = "label1";
            // 
            // rallatoGroupBox1
            // 
            this.rallatoGroupBox1.BackColor = System.Drawing.Color.Transparent;
            this.rallatoGroupBox1.Controls.Add(this.tbUserID);
            this.rallatoGroupBox1.Controls.Add(this.tbPassword);
            this.rallatoGroupBox1.Controls.Add(this.label3);
            this.rallatoGroupBox1.Controls.Add(this.label2);
            this.rallatoGroupBox1.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(209)))), ((int)(((byte)(209)))));
            this.rallatoGroupBox1.GradientColor2 = System.Drawing.Color.White;
            this.rallatoGroupBox1.GroupBoxStyle = Rallato.Controls.ERallatoBackgroundStyle.Color;
            this.rallatoGroupBox1.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.rallatoGroupBox1.Location = new System.Drawing.Point(25, 87);
            this.rallatoGroupBox1.Name = "rallatoGroupBox1";
            this.rallatoGroupBox1.Size = new System.Drawing.Size(302, 103);
            this.rallatoGroupBox1.TabIndex = 1;
            this.rallatoGroupBox1.TabStop = false;
            this.rallatoGroupBox1.Text = "Login Setup";
            this.rallatoGroupBox1.TextOrientation = Rallato.Controls.ETextOrientation.Left;
            this.rallatoGroupBox1.TitleBarColor = System.Drawing.SystemColors.ControlDark;
            this.rallatoGroupBox1.UseBackgroundGradientInTitle = false;
            // 
            // rallatoGroupBox2
            // 
            this.rallatoGroupBox2.BackColor = System.Drawing.Color.Transparent;
            this.rallatoGroupBox2.Controls.Add(this.cbLauncheCentral);
            this.rallatoGroupBox2.Controls.Add(this.MobileCheckBox);
            this.rallatoGroupBox2.Controls.Add(this.cbQuestionnaireUpload);
            this.rallatoGroupBox2.Controls.Add(this.cbAll);
            this.rallatoGroupBox2.Controls.Add(this.cbPatientUpload);
            this.rallatoGroupBox2.Controls.Add(this.cbCorrUpload);
            this.rallatoGroupBox2.Controls.Add(this.cbReferralUpload);
            this.rallatoGroupBox2.Controls.Add(this._cbClaimTracking);
            this.rallatoGroupBox2.Controls.Add(this.cbBridaToUpdates);
            this.rallatoGroupBox2.Controls.Add(this.cbDownloadPatInfo);
            this.rallatoGroupBox2.Controls.Add(this.cbDownloadApptStatus);
            this.rallatoGroupBox2.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(209)))), ((int)(((byte)(209)))));
            this.rallatoGroupBox2.GradientColor2 = System.Drawing.Color.White;
            this.rallatoGroupBox2.GroupBoxStyle = Rallato.Controls.ERallatoBackgroundStyle.Color;
            this.rallatoGroupBox2.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.rallatoGroupBox2.Location = new System.Drawing.Point(351, 166);
            this.rallatoGroupBox2.Name = "rallatoGroupBox2";
            this.rallatoGroupBox2.Size = new System.Drawing.Size(252, 282);
            this.rallatoGroupBox2.TabIndex = 3;
            this.rallatoGroupBox2.TabStop = false;
            this.rallatoGroupBox2.Text = "WebSync Options";
            this.rallatoGroupBox2.TextOrientation = Rallato.Controls.ETextOrientation.Left;
            this.rallatoGroupBox2.TitleBarColor = System.Drawing.SystemColors.ControlDark;
            this.rallatoGroupBox2.UseBackgroundGradientInTitle = false;
            // 
            // cbLauncheCentral
            // 
            this.cbLauncheCentral.AutoSize = true;
            this.cbLauncheCentral.Checked = true;
            this.cbLauncheCentral.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbLauncheCentral.Location = new System.Drawing.Point(29, 216);
            this.cbLauncheCentral.Name = "cbLauncheCentral";
            this.cbLauncheCentral.Size = new System.Drawing.Size(178, 17);
            this.cbLauncheCentral.TabIndex = 11;
            this.cbLauncheCentral.Text = "Launch eCentral after WebSync";
            this.cbLauncheCentral.UseVisualStyleBackColor = true;
            this.cbLauncheCentral.CheckedChanged += new System.EventHandler(this.CbLauncheCentral_CheckedChanged);
            this.cbLauncheCentral.Enter += new System.EventHandler(this.CbLauncheCentral_Enter);
            // 
            // MobileCheckBox
            // 
            this.MobileCheckBox.AutoSize = true;
            this.MobileCheckBox.Checked = true;
            this.MobileCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.MobileCheckBox.Enabled = false;
            this.MobileCheckBox.Location = new System.Drawing.Point(29, 27);
            this.MobileCheckBox.Name = "MobileCheckBox";
            this.MobileCheckBox.Size = new System.Drawing.Size(203, 17);
            this.MobileCheckBox.TabIndex = 10;
            this.MobileCheckBox.TabStop = false;
            this.MobileCheckBox.Text = "Appointment Manager/Mobile Upload";
            this.MobileCheckBox.UseVisualStyleBackColor = true;
            // 
            // cbQuestionnaireUpload
            // 
            this.cbQuestionnaireUpload.AutoSize = true;
            this.cbQuestionnaireUpload.Location = new System.Drawing.Point(29, 90);
            this.cbQuestionnaireUpload.Name = "cbQuestionnaireUpload";
            this.cbQuestionnaireUpload.Size = new System.Drawing.Size(128, 17);
            this.cbQuestionnaireUpload.TabIndex = 2;
            this.cbQuestionnaireUpload.Text = "Questionnaire Upload";
            this.cbQuestionnaireUpload.UseVisualStyleBackColor = true;
            this.cbQuestionnaireUpload.CheckedChanged += new System.EventHandler(this.CbQuestionnaireUpload_CheckedChanged);
            this.cbQuestionnaireUpload.Enter += new System.EventHandler(this.CbQuestionnaireUpload_Enter);
            // 
            // rallatoGroupBox3
            // 
            this.rallatoGroupBox3.BackColor = System.Drawing.Color.Transparent;
            this.rallatoGroupBox3.Controls.Add(this.ctrlTimePicker);
            this.rallatoGroupBox3.Controls.Add(this.rbDoNotRunAuto);
            this.rallatoGroupBox3.Controls.Add(this.rbOnceDaily);
            this.rallatoGroupBox3.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(209)))), ((int)(((byte)(209)))));
            this.rallatoGroupBox3.GradientColor2 = System.Drawing.Color.White;
            this.rallatoGroupBox3.GroupBoxStyle = Rallato.Controls.ERallatoBackgroundStyle.Color;
            this.rallatoGroupBox3.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.rallatoGroupBox3.Location = new System.Drawing.Point(351, 87);
            this.rallatoGroupBox3.Name = "rallatoGroupBox3";
            this.rallatoGroupBox3.Size = new System.Drawing.Size(252, 73);
            this.rallatoGroupBox3.TabIndex = 2;
            this.rallatoGroupBox3.TabStop = false;
            this.rallatoGroupBox3.Text = "Schedule WebSync";
            this.rallatoGroupBox3.TextOrientation = Rallato.Controls.ETextOrientation.Left;
            this.rallatoGroupBox3.TitleBarColor = System.Drawing.SystemColors.ControlDark;
            this.rallatoGroupBox3.UseBackgroundGradientInTitle = false;
            // 
            // rallatoGroupBox4
            // 
            this.rallatoGroupBox4.BackColor = System.Drawing.Color.Transparent;
            this.rallatoGroupBox4.Controls.Add(this.nudKeepLogWeeks);
            this.rallatoGroupBox4.Controls.Add(this.label1);
            this.rallatoGroupBox4.Controls.Add(this.label4);
            this.rallatoGroupBox4.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(209)))), ((int)(((byte)(209)))));
            this.rallatoGroupBox4.GradientColor2 = System.Drawing.Color.White;
            this.rallatoGroupBox4.GroupBoxStyle = Rallato.Controls.ERallatoBackgroundStyle.Color;
            this.rallatoGroupBox4.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.rallatoGroupBox4.Location = new System.Drawing.Point(25, 401);
            this.rallatoGroupBox4.Name = "rallatoGroupBox4";
            this.rallatoGroupBox4.Size = new System.Drawing.Size(302, 47);
            this.rallatoGroupBox4.TabIndex = 31;
            this.rallatoGroupBox4.TabStop = false;
            this.rallatoGroupBox4.Text = "BridaTo Toolbar History";
            this.rallatoGroupBox4.TextOrientation = Rallato.Controls.ETextOrientation.Left;
            this.rallatoGroupBox4.TitleBarColor = System.Drawing.SystemColors.ControlDark;
            this.rallatoGroupBox4.UseBackgroundGradientInTitle = false;
            // 
            // nudKeepLogWeeks
            // 
            this.nudKeepLogWeeks.Location = new System.Drawing.Point(153, 22);
            this.nudKeepLogWeeks.Maximum = new decimal(new int[] {
            52,
            0,
            0,
            0});
            this.nudKeepLogWeeks.Minimum = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.nudKeepLogWeeks.Name = "nudKeepLogWeeks";
            this.nudKeepLogWeeks.Size = new System.Drawing.Size(42, 20);
            this.nudKeepLogWeeks.TabIndex = 1;
            this.nudKeepLogWeeks.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(197, 25);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "weeks.";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(58, 25);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(92, 13);
            this.label4.TabIndex = 0;
            this.label4.Text = "Keep Log Files for";
            // 
            // WebSyncPane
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
            this.Controls.Add(this.lblMarketing);
            this.Controls.Add(this.bttnBack);
            this.Controls.Add(this.bttnNext);
            this.Controls.Add(this.bttnCancel);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.llHelp);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WebSyncPane";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Deactivate += new System.EventHandler(this.WebSyncPane_Deactivate);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.rallatoGroupBox1.ResumeLayout(false);
            this.rallatoGroupBox1.PerformLayout();
            this.rallatoGroupBox2.ResumeLayout(false);
            this.rallatoGroupBox2.PerformLayout();
            this.rallatoGroupBox3.ResumeLayout(false);
            this.rallatoGroupBox3.PerformLayout();
            this.rallatoGroupBox4.ResumeLayout(false);
            this.rallatoGroupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudKeepLogWeeks)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
