/*
 * Shows a dialog of check boxes that override which WebSync upload and download tasks run. The
 * choices are backed by a WebSyncSettings object that reads each flag from the Ident\WebSync app
 * settings section, defaulting to false. Field initializers load those settings and the
 * DataSyncEnabled switch before the constructor copies them into the boxes. OK copies the boxes
 * back into the public m_settings field. Each task box's CheckedChanged handler recomputes the
 * "All" box, while a user click on "All" pushes its state into every box. When data sync is on,
 * the correspondence box is relabeled, locked and kept checked.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using RegFuncs = Rallato.Shared.Nondb.RegFuncs;
using Rallato.Common;
using Pelnero;
using Rallato.BridaTo.BraroTix;

namespace Rallato.BridaTo.BraroTix
{
    public class WebSyncSettingsForm : Form
    {
        private GroupBox websyncSettingsGroupBox;
        private Button okButton;
        private Button cancelButton;
        private CheckBox toolbarUpdatesCheckBox;
        private CheckBox downloadPatientChangesCheckBox;
        private CheckBox claimTrackingCheckBox;
        private CheckBox ReferralUploadCheckBox;
        private CheckBox patientUploadCheckBox;
        private CheckBox CorrespondenceCheckBox;
        private CheckBox AllCheckBox;
        private CheckBox downloadApptConfirmCheckBox;
        private CheckBox QuestionnaireCheckBox;
        private CheckBox MobileCheckBox;
        private CheckBox LauncheCentralCheckBox;
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// This runs before the constructor body, so the boxes start from the stored settings. OK
        /// writes the user's choices back into this same object.
        /// </summary>
        public WebSyncSettings m_settings = new WebSyncSettings();
        /// <summary>
        /// Only the exact string "true" turns this on. "True", or a missing key that yields the
        /// default "false", leaves it off.
        /// </summary>
        private bool m_isDataSyncEnabled = RegFuncs.GetInfString("WebSync", "DataSyncEnabled", "false") == "true";

        public WebSyncSettingsForm()
        {
            // The controls and their handlers must exist before the assignments below. Each
            // assignment that changes a box fires that box's CheckedChanged, which runs
            // SetAllCheckBox.
            this.InitializeComponent();

            toolbarUpdatesCheckBox.Checked = m_settings.DownloadToolbarUpdates;
            downloadPatientChangesCheckBox.Checked = m_settings.DownloadPatientChanges;
            downloadApptConfirmCheckBox.Checked = m_settings.DownloadApptConfirm;
            // Going through the helper means that outside the USA region claim tracking is cleared
            // and hidden whatever value was stored.
            SetClaimTrackingCheckBox(m_settings.UploadClaimTracking);
            ReferralUploadCheckBox.Checked = m_settings.UploadReferrals;
            patientUploadCheckBox.Checked = m_settings.UploadPatients;
            // With data sync on, the box is checked and disabled, so OK always saves
            // UploadCorrespondences as true.
            if (m_isDataSyncEnabled)
            {
                CorrespondenceCheckBox.Checked = true;
                CorrespondenceCheckBox.Enabled = false;
                CorrespondenceCheckBox.Text = "Eligibilities Upload";
            }
            else
            {
                CorrespondenceCheckBox.Checked = m_settings.UploadCorrespondences;
            }
            QuestionnaireCheckBox.Checked = m_settings.UploadQuestionnaires;
            LauncheCentralCheckBox.Checked = m_settings.LauncheCentral;
            // Called explicitly because All has no stored value, and no CheckedChanged fires for
            // boxes that stay at their default unchecked state.
            SetAllCheckBox();
        }

        /// <summary>
        /// On an explicit dispose the designer container is disposed along with the form. During
        /// finalization only the base cleanup runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// In the USA region the box takes the value as given. Elsewhere it is forced unchecked,
        /// disabled and hidden, so the value is ignored and OK saves UploadClaimTracking as false.
        /// </summary>
        private void SetClaimTrackingCheckBox(bool value)
        {
            if (BussinessRegionGetter.BusinessRuleRegion == EBusinessRuleRegion.USA)
            {
                claimTrackingCheckBox.Checked = value;
            }
            else
            {
                claimTrackingCheckBox.Checked = false;
                claimTrackingCheckBox.Enabled = false;
                claimTrackingCheckBox.Visible = false;
            }
        }

        /// <summary>
        /// The Mobile box is created checked and disabled. OK never reads it, and SetAllCheckBox
        /// does not count it.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WebSyncSettingsForm));
            this.websyncSettingsGroupBox = new System.Windows.Forms.GroupBox();
            this.LauncheCentralCheckBox = new System.Windows.Forms.CheckBox();
            this.MobileCheckBox = new System.Windows.Forms.CheckBox();
            this.QuestionnaireCheckBox = new System.Windows.Forms.CheckBox();
            this.downloadApptConfirmCheckBox = new System.Windows.Forms.CheckBox();
            this.AllCheckBox = new System.Windows.Forms.CheckBox();
            this.CorrespondenceCheckBox = new System.Windows.Forms.CheckBox();
            this.toolbarUpdatesCheckBox = new System.Windows.Forms.CheckBox();
            this.downloadPatientChangesCheckBox = new System.Windows.Forms.CheckBox();
            this.claimTrackingCheckBox = new System.Windows.Forms.CheckBox();
            this.ReferralUploadCheckBox = new System.Windows.Forms.CheckBox();
            this.patientUploadCheckBox = new System.Windows.Forms.CheckBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.websyncSettingsGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // websyncSettingsGroupBox
            // 
            this.websyncSettingsGroupBox.Controls.Add(this.LauncheCentralCheckBox);
            this.websyncSettingsGroupBox.Controls.Add(this.MobileCheckBox);
            this.websyncSettingsGroupBox.Controls.Add(this.QuestionnaireCheckBox);
            this.websyncSettingsGroupBox.Controls.Add(this.downloadApptConfirmCheckBox);
            this.websyncSettingsGroupBox.Controls.Add(this.AllCheckBox);
            this.websyncSettingsGroupBox.Controls.Add(this.CorrespondenceCheckBox);
            this.websyncSettingsGroupBox.Controls.Add(this.toolbarUpdatesCheckBox);
            this.websyncSettingsGroupBox.Controls.Add(this.downloadPatientChangesCheckBox);
            this.websyncSettingsGroupBox.Controls.Add(this.claimTrackingCheckBox);
            this.websyncSettingsGroupBox.Controls.Add(this.ReferralUploadCheckBox);
            this.websyncSettingsGroupBox.Controls.Add(this.patientUploadCheckBox);
            this.websyncSettingsGroupBox.Location = new System.Drawing.Point(8, 8);
            this.websyncSettingsGroupBox.Name = "websyncSettingsGroupBox";
            this.websyncSettingsGroupBox.Size = new System.Drawing.Size(248, 294);
            this.websyncSettingsGroupBox.TabIndex = 0;
            this.websyncSettingsGroupBox.TabStop = false;
            this.websyncSettingsGroupBox.Text = "WebSync Options";
            // 
            // LauncheCentralCheckBox
            // 
            this.LauncheCentralCheckBox.Location = new System.Drawing.Point(16, 233);
            this.LauncheCentralCheckBox.Name = "LauncheCentralCheckBox";
            this.LauncheCentralCheckBox.Size = new System.Drawing.Size(214, 17);
            this.LauncheCentralCheckBox.TabIndex = 11;
            this.LauncheCentralCheckBox.Text = "Launch eCentral after WebSync";
            this.LauncheCentralCheckBox.CheckedChanged += new System.EventHandler(this.LauncheCentralCheckBox_CheckedChanged);
            // 
            // MobileCheckBox
            // 
            this.MobileCheckBox.Checked = true;
            this.MobileCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.MobileCheckBox.Enabled = false;
            this.MobileCheckBox.Location = new System.Drawing.Point(16, 26);
            this.MobileCheckBox.Name = "MobileCheckBox";
            this.MobileCheckBox.Size = new System.Drawing.Size(214, 17);
            this.MobileCheckBox.TabIndex = 10;
            this.MobileCheckBox.Text = "Appointment Manager/Mobile Upload";
            // 
            // QuestionnaireCheckBox
            // 
            this.QuestionnaireCheckBox.Location = new System.Drawing.Point(16, 95);
            this.QuestionnaireCheckBox.Name = "QuestionnaireCheckBox";
            this.QuestionnaireCheckBox.Size = new System.Drawing.Size(214, 17);
            this.QuestionnaireCheckBox.TabIndex = 2;
            this.QuestionnaireCheckBox.Text = "Questionnaire Download/Upload";
            this.QuestionnaireCheckBox.CheckedChanged += new System.EventHandler(this.QuestionnaireCheckBox_CheckedChanged);
            // 
            // downloadApptConfirmCheckBox
            // 
            this.downloadApptConfirmCheckBox.Location = new System.Drawing.Point(16, 187);
            this.downloadApptConfirmCheckBox.Name = "downloadApptConfirmCheckBox";
            this.downloadApptConfirmCheckBox.Size = new System.Drawing.Size(214, 17);
            this.downloadApptConfirmCheckBox.TabIndex = 7;
            this.downloadApptConfirmCheckBox.Text = "Download Appointment Status Updates";
            this.downloadApptConfirmCheckBox.CheckedChanged += new System.EventHandler(this.downloadApptConfirmCheckBox_CheckedChanged);
            // 
            // AllCheckBox
            // 
            this.AllCheckBox.Location = new System.Drawing.Point(8, 267);
            this.AllCheckBox.Name = "AllCheckBox";
            this.AllCheckBox.Size = new System.Drawing.Size(48, 24);
            this.AllCheckBox.TabIndex = 9;
            this.AllCheckBox.Text = "All";
            this.AllCheckBox.CheckedChanged += new System.EventHandler(this.AllCheckBox_CheckedChanged);
            this.AllCheckBox.Click += new System.EventHandler(this.AllCheckBox_Click);
            // 
            // CorrespondenceCheckBox
            // 
            this.CorrespondenceCheckBox.Location = new System.Drawing.Point(16, 49);
            this.CorrespondenceCheckBox.Name = "CorrespondenceCheckBox";
            this.CorrespondenceCheckBox.Size = new System.Drawing.Size(214, 17);
            this.CorrespondenceCheckBox.TabIndex = 0;
            this.CorrespondenceCheckBox.Text = "Correspondence Upload";
            this.CorrespondenceCheckBox.CheckedChanged += new System.EventHandler(this.CorrespondenceCheckBox_CheckedChanged);
            // 
            // toolbarUpdatesCheckBox
            // 
            this.toolbarUpdatesCheckBox.Location = new System.Drawing.Point(16, 210);
            this.toolbarUpdatesCheckBox.Name = "toolbarUpdatesCheckBox";
            this.toolbarUpdatesCheckBox.Size = new System.Drawing.Size(214, 17);
            this.toolbarUpdatesCheckBox.TabIndex = 8;
            this.toolbarUpdatesCheckBox.Text = "BridaTo Toolbar Updates";
            this.toolbarUpdatesCheckBox.CheckedChanged += new System.EventHandler(this.toolbarUpdatesCheckBox_CheckedChanged);
            // 
            // downloadPatientChangesCheckBox
            // 
            this.downloadPatientChangesCheckBox.Location = new System.Drawing.Point(16, 164);
            this.downloadPatientChangesCheckBox.Name = "downloadPatientChangesCheckBox";
            this.downloadPatientChangesCheckBox.Size = new System.Drawing.Size(214, 17);
            this.downloadPatientChangesCheckBox.TabIndex = 6;
            this.downloadPatientChangesCheckBox.Text = "Download Patient Information Changes";
            this.downloadPatientChangesCheckBox.CheckedChanged += new System.EventHandler(this.downloadPatientChangesCheckBox_CheckedChanged);
            // 
            // claimTrackingCheckBox
            // 
            this.claimTrackingCheckBox.Location = new System.Drawing.Point(16, 141);
            this.claimTrackingCheckBox.Name = "claimTrackingCheckBox";
            this.claimTrackingCheckBox.Size = new System.Drawing.Size(214, 17);
            this.claimTrackingCheckBox.TabIndex = 5;
            this.claimTrackingCheckBox.Text = "Insurance Claim Tracking Upload";
            this.claimTrackingCheckBox.CheckedChanged += new System.EventHandler(this.claimTrackingCheckBox_CheckedChanged);
            // 
            // ReferralUploadCheckBox
            // 
            this.ReferralUploadCheckBox.Location = new System.Drawing.Point(16, 118);
            this.ReferralUploadCheckBox.Name = "ReferralUploadCheckBox";
            this.ReferralUploadCheckBox.Size = new System.Drawing.Size(214, 17);
            this.ReferralUploadCheckBox.TabIndex = 3;
            this.ReferralUploadCheckBox.Text = "Referral Upload";
            this.ReferralUploadCheckBox.CheckedChanged += new System.EventHandler(this.ReferralUploadCheckBox_CheckedChanged);
            // 
            // patientUploadCheckBox
            // 
            this.patientUploadCheckBox.Location = new System.Drawing.Point(16, 72);
            this.patientUploadCheckBox.Name = "patientUploadCheckBox";
            this.patientUploadCheckBox.Size = new System.Drawing.Size(214, 17);
            this.patientUploadCheckBox.TabIndex = 1;
            this.patientUploadCheckBox.Text = "Patient Upload";
            this.patientUploadCheckBox.CheckedChanged += new System.EventHandler(this.patientUploadCheckBox_CheckedChanged);
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(47, 318);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 1;
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(135, 318);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // WebSyncSettingsForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(264, 356);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.websyncSettingsGroupBox);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WebSyncSettingsForm";
            this.Text = "WebSync Override Options";
            this.websyncSettingsGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        
        /// <summary>
        /// Only m_settings is updated here; nothing in this method stores the values anywhere else.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            m_settings.DownloadToolbarUpdates = toolbarUpdatesCheckBox.Checked;
            m_settings.DownloadPatientChanges = downloadPatientChangesCheckBox.Checked;
            m_settings.DownloadApptConfirm = downloadApptConfirmCheckBox.Checked;
            m_settings.UploadClaimTracking = claimTrackingCheckBox.Checked;
            m_settings.UploadReferrals = ReferralUploadCheckBox.Checked;
            m_settings.UploadPatients = patientUploadCheckBox.Checked;
            m_settings.UploadCorrespondences = CorrespondenceCheckBox.Checked;
            m_settings.UploadQuestionnaires = QuestionnaireCheckBox.Checked;
            m_settings.LauncheCentral = LauncheCentralCheckBox.Checked;
            // DialogResult is set before Close so that a ShowDialog caller sees OK.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// m_settings keeps the values it loaded, so any box changes made in the dialog are
        /// discarded.
        /// </summary>
        private void cancelButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void AllCheckBox_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// This handles Click rather than CheckedChanged because SetAllCheckBox sets
        /// AllCheckBox.Checked in code. That raises CheckedChanged but not Click, so a recomputed
        /// All state cannot overwrite every box. When Click runs, the check box has already
        /// toggled, so Checked holds the new state.
        /// </summary>
        private void AllCheckBox_Click(object sender, EventArgs e)
        {
            // Each assignment below fires that box's CheckedChanged and recomputes All. All may
            // flip part-way through, but after the last box is set it matches the boxes.
            if (AllCheckBox.Checked)
            {
                toolbarUpdatesCheckBox.Checked = true;
                downloadPatientChangesCheckBox.Checked = true;
                downloadApptConfirmCheckBox.Checked = true;
                // The helper keeps claim tracking cleared and hidden outside the USA even when All
                // is checked.
                SetClaimTrackingCheckBox(true);
                ReferralUploadCheckBox.Checked = true;
                patientUploadCheckBox.Checked = true;
                CorrespondenceCheckBox.Checked = true;
                QuestionnaireCheckBox.Checked = true;
                LauncheCentralCheckBox.Checked = true;
            }
            else
            {
                toolbarUpdatesCheckBox.Checked = false;
                downloadPatientChangesCheckBox.Checked = false;
                downloadApptConfirmCheckBox.Checked = false;
                SetClaimTrackingCheckBox(false);
                ReferralUploadCheckBox.Checked = false;
                patientUploadCheckBox.Checked = false;
                CorrespondenceCheckBox.Checked = false;
                QuestionnaireCheckBox.Checked = false;
                LauncheCentralCheckBox.Checked = false;
            }

            // Data sync keeps correspondence on, so unchecking All still leaves this one box
            // checked, and All then stays unchecked.
            if (m_isDataSyncEnabled)
            {
                CorrespondenceCheckBox.Checked = true;
            }
        }

        /// <summary>
        /// All is checked only when the eight listed boxes are checked and, if the claim box
        /// reports itself visible, that box is checked too. Example: all eight checked and claim
        /// tracking visible but unchecked gives false; all eight checked and the claim box not
        /// visible gives true.
        /// </summary>
        private void SetAllCheckBox()
        {
            if (toolbarUpdatesCheckBox.Checked 
                && downloadPatientChangesCheckBox.Checked 
                && ReferralUploadCheckBox.Checked 
                && patientUploadCheckBox.Checked 
                && CorrespondenceCheckBox.Checked 
                && downloadApptConfirmCheckBox.Checked 
                && QuestionnaireCheckBox.Checked
                && LauncheCentralCheckBox.Checked)
            {
                // Outside the USA the hidden claim box is always unchecked, so it is left out
                // here; otherwise All could never be checked there.
                if (claimTrackingCheckBox.Visible)
                {
                    AllCheckBox.Checked = claimTrackingCheckBox.Checked;
                }
                else
                {
                    AllCheckBox.Checked = true;
                }
            }
            else
            {
                AllCheckBox.Checked = false;
            }
        }

        /// <summary>
        /// Every task box's handler runs the same recomputation, so All follows each change,
        /// whether it comes from the user, the constructor or the All click.
        /// </summary>
        private void patientUploadCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            SetAllCheckBox();
        }

        private void ReferralUploadCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            SetAllCheckBox();
        }

        private void EligibilityCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            SetAllCheckBox();
        }

        private void CorrespondenceCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            SetAllCheckBox();
        }

        private void claimTrackingCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            SetAllCheckBox();
        }


        private void downloadPatientChangesCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            SetAllCheckBox();
        }

        private void toolbarUpdatesCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            SetAllCheckBox();
        }

        private void downloadApptConfirmCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            SetAllCheckBox();
        }

        private void QuestionnaireCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            SetAllCheckBox();
        }

        private void LauncheCentralCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            SetAllCheckBox();
        }
    }

    /// <summary>
    /// Holds one flag per WebSync task, each read once in the constructor with false as the
    /// default. The setters change only the in-memory value.
    /// </summary>
    public class WebSyncSettings
    {
        private bool m_downloadPayment;
        private bool m_toolbarUpdates;
        private bool m_downloadPatientChanges;
        private bool m_downloadApptConfirm;
        private bool m_accountRequest;
        private bool m_claimTracking;
        private bool m_referralUpload;
        private bool m_patientUpload;
        private bool m_eligibilityUpload;
        private bool m_correspondenceUpload;
        private bool m_questionnaireUpload;
        private bool m_launcheCentral;
        private const string SETTINGSSECTION = @"Ident\WebSync";

        public WebSyncSettings()
        {
            // Each stored key feeds exactly one field. The keys are short forms, so match them by
            // this list, not by the property names.
            m_downloadPayment = RegFuncs.GetAppSettingsBool(SETTINGSSECTION, "DlPayment", false);
            m_toolbarUpdates = RegFuncs.GetAppSettingsBool(SETTINGSSECTION, "TbUpdates", false);
            m_downloadPatientChanges = RegFuncs.GetAppSettingsBool(SETTINGSSECTION, "DlPatientChanges", false);
            m_downloadApptConfirm = RegFuncs.GetAppSettingsBool(SETTINGSSECTION, "DlApptConfirm", false);
            m_accountRequest = RegFuncs.GetAppSettingsBool(SETTINGSSECTION, "AccountReq", false);
            m_claimTracking = RegFuncs.GetAppSettingsBool(SETTINGSSECTION, "ClaimTracking", false);
            m_referralUpload = RegFuncs.GetAppSettingsBool(SETTINGSSECTION, "ReferralUl", false);
            m_patientUpload = RegFuncs.GetAppSettingsBool(SETTINGSSECTION, "PatientUl", false);
            m_eligibilityUpload = RegFuncs.GetAppSettingsBool(SETTINGSSECTION, "EligUl", false);
            m_correspondenceUpload = RegFuncs.GetAppSettingsBool(SETTINGSSECTION, "CorrUl", false);
            m_launcheCentral = RegFuncs.GetAppSettingsBool(SETTINGSSECTION, "LauncheCentral", false);
            m_questionnaireUpload = RegFuncs.GetAppSettingsBool(SETTINGSSECTION, "PatQuestUl", false);
        }

        /// <summary>
        /// The form has no boxes for payments or account requests, so it leaves these loaded values
        /// unchanged.
        /// </summary>
        public bool DownloadPayments
        {
            get { return m_downloadPayment; }
            set { m_downloadPayment = value; }
        }

        public bool DownloadToolbarUpdates
        {
            get { return m_toolbarUpdates; }
            set { m_toolbarUpdates = value; }
        }

        public bool DownloadPatientChanges
        {
            get { return m_downloadPatientChanges; }
            set { m_downloadPatientChanges = value; }
        }

        public bool DownloadApptConfirm
        {
            get { return m_downloadApptConfirm; }
            set { m_downloadApptConfirm = value; }
        }

        public bool DownloadAccountRequests
        {
            get { return m_accountRequest; }
            set { m_accountRequest = value; }
        }

        public bool UploadClaimTracking
        {
            get { return m_claimTracking; }
            set { m_claimTracking = value; }
        }

        public bool UploadReferrals
        {
            get { return m_referralUpload; }
            set { m_referralUpload = value; }
        }

        public bool UploadPatients
        {
            get { return m_patientUpload; }
            set { m_patientUpload = value; }
        }

        public bool UploadCorrespondences
        {
            get { return m_correspondenceUpload; }
            set { m_correspondenceUpload = value; }
        }

        public bool UploadQuestionnaires
        {
            get { return m_questionnaireUpload; }
            set { m_questionnaireUpload = value; }
        }

        public bool LauncheCentral
        {
            get { return m_launcheCentral; }
            set { m_launcheCentral = value; }
        }

    }
}
