using System;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Rallato.Common.Progress;
using Rallato.POAssist.Progress.TxCases;
using Rallato.Shared.Nondb;

namespace Rallato.ElectronicConsent {
    /// <summary>
    /// Modal dialog that shows one consent record, saves it through the consent control and asks
    /// once about unsaved changes when closing.
    /// </summary>
    public class SignedConsentForm : Form {

        #region Private Fields & Constructors

        private UltraButton btnPrint;
        private UltraButton btnSave;
        private UltraButton btnClose;
        private Controls.SignedConsentControl signedConsentControl1;
        /// <summary>
        /// Set by the first call to PromptAndSave so that Close_Click followed by FormClosing asks
        /// the user only once.
        /// </summary>
        private bool _alreadyPrompted;
        private bool _recordSaved;
        /// <summary>
        /// True when the case info note exceeds the limit; PromptAndSave then returns without
        /// prompting, so closing never tries to save.
        /// </summary>
        private bool _saveDisabled;
        private const string _ConsentFormChangedString = "The selected consent form has been changed, do you wish to save your changes?";
        private const string ConsentMessageBoxCaption = "Signed Consent";
        private const string SavingConsentFormError = "Error saving consent form.";
        private const string NameMustBeEnteredError = "A Name must be entered.";
        /// <summary>
        /// Launch compares this against CaseInfoNote.Length; a note of 11001 characters disables
        /// saving for the whole dialog.
        /// </summary>
        private const int CaseInfoNoteMaxLength = 11000;

        #endregion

        #region Public Properties

        /// <summary>
        /// Patient name that the Launch method passes on to the consent control.
        /// </summary>
        public static string PatientName_FMLT {
            get;
            set;
        }

        #endregion

        #region Main Windows Form Designer generated code

        private void InitializeComponent () {
            btnPrint = new UltraButton();
            btnSave = new UltraButton();
            btnClose = new UltraButton();
            signedConsentControl1 = new Controls.SignedConsentControl();
            SuspendLayout();
            // 
            // btnPrint
            // 
            btnPrint.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            // Print and Close carry DialogResult.Cancel, so a click would also close a modal
            // dialog; PromptAndSave sets DialogResult to None after a failed save to keep the form
            // open.
            btnPrint.DialogResult = DialogResult.Cancel;
            btnPrint.Location = new System.Drawing.Point(438, 415);
            btnPrint.Name = "btnPrint";
            btnPrint.Size = new System.Drawing.Size(75, 23);
            btnPrint.TabIndex = 15;
            btnPrint.Text = "Print...";
            btnPrint.Click += new System.EventHandler(Print_Click);
            // 
            // btnSave
            // 
            btnSave.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnSave.DialogResult = DialogResult.None;
            btnSave.Location = new System.Drawing.Point(526, 415);
            btnSave.Name = "btnSave";
            btnSave.Size = new System.Drawing.Size(75, 23);
            btnSave.TabIndex = 16;
            btnSave.Click += new System.EventHandler(Save_Click);
            btnSave.Text = "Save";
            // 
            // btnClose
            // 
            btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnClose.DialogResult = DialogResult.Cancel;
            btnClose.Location = new System.Drawing.Point(614, 415);
            btnClose.Name = "btnClose";
            btnClose.Size = new System.Drawing.Size(75, 23);
            btnClose.TabIndex = 17;
            btnClose.Text = "Close";
            btnClose.Click += new System.EventHandler(Close_Click);
            // 
            // signedConsentControl1
            // 
            signedConsentControl1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            signedConsentControl1.Location = new System.Drawing.Point(0, 0);
            signedConsentControl1.MinimumSize = new System.Drawing.Size(300, 300);
            signedConsentControl1.Name = "signedConsentControl1";
            signedConsentControl1.PateintName_FMLT = null;
            signedConsentControl1.Size = new System.Drawing.Size(689, 409);
            signedConsentControl1.TabIndex = 23;
            //SignedConsentForm
            // 
            AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            ClientSize = new System.Drawing.Size(700, 444);
            Controls.Add(signedConsentControl1);
            Controls.Add(btnClose);
            Controls.Add(btnSave);
            Controls.Add(btnPrint);
            MinimumSize = new System.Drawing.Size(300, 400);
            Name = "SignedConsentForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Consent Form";
            FormClosing += new FormClosingEventHandler(SignedConsentForm_FormClosing);
            ResumeLayout(false);
        }

        /// <summary>
        ///  Private constructor because one can only be created using Launch()
        /// </summary>
        private SignedConsentForm () {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the consent form for the given consent record
        /// </summary>
        /// <param name="econsent"></param>
        /// <returns></returns>
        public static DialogResult Launch (Rallato.POAssist.Progress.TxCases.ElectronicConsent econsent) {
            var econsentForm = new SignedConsentForm();
            // Copied from the static property before anything else, so whatever value was set
            // before Launch reaches the control.
            econsentForm.signedConsentControl1.PateintName_FMLT = PatientName_FMLT;
            // the device is not present on the machine
            if (!econsent.HasBothSignatures && !econsentForm.signedConsentControl1.GetSigningDevice()
                && econsent.ConsentType != EConsentType.CreditCardConsent) {
                MessageBox.Show("The selected signature device is not attached to this workstation.", "Pelnero Dental Systems");
                return DialogResult.Abort;
            }
            econsentForm.signedConsentControl1.Consent = econsent;
            // A record with both signatures is shown read-only and its Save button is disabled
            // just below.
            econsentForm.signedConsentControl1.ReadOnly = econsent.HasBothSignatures;
            // A signed credit card consent hides Save entirely, whereas a record with both
            // signatures only greys it out.
            if (econsent.IsSigned && econsent.ConsentType == EConsentType.CreditCardConsent) {
                econsentForm.btnSave.Visible = false;
            }
            if (econsent.HasBothSignatures) {
                econsentForm.btnSave.Enabled = false;
            }

            // A null note counts as within the limit.
            if (econsent.CaseInfoNote != null && econsent.CaseInfoNote.Length > CaseInfoNoteMaxLength) {
                MessageBox.Show(ConsentMaxCharacterLimitText, ConsentMessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                // set save to disabled
                econsentForm._saveDisabled = true;
                econsentForm.btnSave.Enabled = false;
            }

            return econsentForm.ShowDialog();
        }
        #endregion

        #region Protected & Private functions

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose (bool disposing) {
            base.Dispose(disposing);
        }

        /// <summary>
        /// Close and save before closing
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Close_Click (object sender, EventArgs e) {
            // PromptAndSave returning false means the user chose to save and the save failed, so
            // the form stays open.
            if (!PromptAndSave()) {
                // failed to "Save" so stay open
                return;
            }

            // OK is reported only when something was saved during this session; otherwise the
            // dialog's result stays whatever the Close button's Cancel left.
            if (_recordSaved) {
                DialogResult = DialogResult.OK;
            }

            this.Close();
        }

        /// <summary>
        /// Calls the save function wherever necessary
        /// </summary>
        /// <returns></returns>
        private bool SaveForm () {
            // a patient signature without a patient name then we do not allow 
            if (IsPatientInfoValid()) {
                MessageBox.Show(NameMustBeEnteredError, ConsentMessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                signedConsentControl1.SetPatientNameFocus();
                return false;
            }
            // a practice signature without a practice name then we do not allow 
            if (IsPracticeInfoValid()) {
                MessageBox.Show(NameMustBeEnteredError, ConsentMessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                signedConsentControl1.SetPracticeNameFocus();
                return false;
            }
            // The outcome is kept in a field so Close_Click can report OK even when the save came
            // from the Save button.
            _recordSaved = signedConsentControl1.SaveForm();
            // Once both signatures exist the record cannot be saved again, so Save is disabled
            // whether or not this save succeeded.
            if (signedConsentControl1.Consent.HasBothSignatures) {
                btnSave.Enabled = false;
            }
            if (!_recordSaved) {
                MessageBox.Show(SavingConsentFormError, ConsentMessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error); // Fail
            }
            return _recordSaved;
        }

        /// <summary>
        /// Returns true when there is a patient signature but no patient name
        /// </summary>
        /// <returns></returns>
        private bool IsPatientInfoValid () {
            return signedConsentControl1.HasPatientSignature && !signedConsentControl1.HasPatientName;
        }

        /// <summary>
        /// Returns true when there is a practice signature but no practice name
        /// </summary>
        /// <returns></returns>
        private bool IsPracticeInfoValid () {
            return signedConsentControl1.HasPracticeSignature && !signedConsentControl1.HasPracticeName;
        }

        /// <summary>
        /// Saves the Consent form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Save_Click (object sender, EventArgs e) {
            SaveForm();
        }

        /// <summary>
        /// Print the Consent form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Print_Click (object sender, EventArgs e) {
            signedConsentControl1.Print();
        }

        /// <summary>
        /// Stores the form size and prompts for saving before closing
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void SignedConsentForm_FormClosing (object sender, FormClosingEventArgs e) {
            // Save values for the form width size, so next time it opens
            Rallato.Shared.Nondb.RegFuncs.WriteAppSettings("EConsent", "FormWidth", Width);
            Rallato.Shared.Nondb.RegFuncs.WriteAppSettings("EConsent", "FormHeight", Height);

            // Cancelling here keeps the form open after a failed save, including when the close
            // came from the window frame.
            if (!PromptAndSave()) {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Prompt for Save
        /// </summary>
        /// <returns></returns>
        private bool PromptAndSave () {
            // if we shouldn't be saving the record then return
            if (_saveDisabled) {
                return true;
            }
            if (_alreadyPrompted) { // we have already prompted once
                return true;
            }
            // Set before asking, so even a failed save is not asked about again on the next close
            // attempt.
            _alreadyPrompted = true;
            // Only prompt to save if the user has made changes
            if (signedConsentControl1.ConsentModified && MessageBox.Show(this, _ConsentFormChangedString, "Consent", MessageBoxButtons.YesNo) == DialogResult.Yes) {
                if (!SaveForm()) {
                    // Save failed - don't close
                    DialogResult = DialogResult.None;
                    return false;
                }
                _recordSaved = true;
            }
            return true;
        }

        #endregion

        /// <summary>
        /// Static readonly rather than const because it is an interpolated string built from
        /// CaseInfoNoteMaxLength.
        /// </summary>
        private static readonly string ConsentMaxCharacterLimitText = $"The procedure information exceeds the maximum character limit of {CaseInfoNoteMaxLength}. Save functionality will be disabled until the procedure information to include in this consent is reduced.";
    }

    /// <summary>
    /// Event Arg for when consent has changed via checkboxes
    /// </summary>
    public class ConsentInfoChangeEventArgs : EventArgs {
        private readonly ConsentInfoChangeType modType;
        public ConsentInfoChangeEventArgs (ConsentInfoChangeType ModificationType) {
            modType = ModificationType;
        }

        public ConsentInfoChangeType ModificationType {
            get {
                return modType;
            }
        }
    }
}
