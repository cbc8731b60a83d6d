/*
 * Shows a modal dialog where a credit-card-on-file consent is viewed, signed, saved and printed
 * through an embedded SignedConsentControl. Launch is the only way to create it: it builds the
 * form, passes the patient name and consent record to the control, and makes the control read-only
 * with OK disabled once the consent has both signatures. OK saves and closes only when the save
 * succeeds, Cancel closes without saving, and Print saves pending changes before printing. Before
 * any save, a patient signature with no patient name is rejected and focus moves to the name
 * field.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Rallato.POAssist.Progress.TxCases;

namespace Rallato.ElectronicConsent.Forms {
    public class CreditCardConsentForm : Form {
        private IContainer components;
        private Controls.SignedConsentControl signedConsentControl1;
        private Button cancelButton;
        private Button okButton;
        private Button printButton;
        private const string ConsentMessageBoxCaption = "Signed Consent";
        private const string SavingConsentFormError = "Error saving consent form.";
        private const string NameMustBeEnteredError = "A Name must be entered.";

        /// <summary>
        /// Blocks until the dialog closes; the result is OK only after a successful save from the
        /// OK button, and Cancel when the dialog is closed by the Cancel button, Esc or the
        /// window's close box.
        /// </summary>
        public static DialogResult Launch (Rallato.POAssist.Progress.TxCases.ElectronicConsent eConsent, string patientName) {
            var econsentForm = new CreditCardConsentForm(eConsent, patientName);
            return econsentForm.ShowDialog();
        }

        private CreditCardConsentForm (Rallato.POAssist.Progress.TxCases.ElectronicConsent eConsent, string patientName) {
            InitializeComponent();
            Initialize(eConsent, patientName);
        }

        private void Initialize (Rallato.POAssist.Progress.TxCases.ElectronicConsent eConsent, string patientName) {
            signedConsentControl1.PateintName_FMLT = patientName;
            signedConsentControl1.Consent = eConsent;
            // A consent that already has both signatures is shown read-only and cannot be saved
            // through OK.
            signedConsentControl1.ReadOnly = eConsent.HasBothSignatures;
            // The result of the device lookup is not used here; HasSigningDevice runs the same
            // lookup again whenever a caller asks.
            signedConsentControl1.GetSigningDevice();
            if (eConsent.HasBothSignatures) {
                okButton.Enabled = false;
            }
        }
        public bool HasSigningDevice {
            get {
                return signedConsentControl1.GetSigningDevice();
            }
        }
        private void okButton_Click (object sender, EventArgs e) {
            // The dialog stays open when SaveData returns false, so the user can enter the missing
            // name or try again.
            if (SaveData()) {
                DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private bool SaveData () {
            // a patient signature without a patient name then we do not allow 
            if (IsPatientInfoValid()) {
                MessageBox.Show(NameMustBeEnteredError, ConsentMessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                signedConsentControl1.SetPatientNameFocus();
                return false;
            }
            var result = signedConsentControl1.SaveForm();
            // Checked after the save attempt, so OK is disabled once the record holds both
            // signatures.
            if (signedConsentControl1.Consent.HasBothSignatures) {
                okButton.Enabled = false;
            }
            // A failed save shows an error and returns false, which keeps the dialog open in
            // okButton_Click.
            if (!result) {
                MessageBox.Show(SavingConsentFormError, ConsentMessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);  // Fail);
            }
            return result;
        }

        /// <summary>
        /// Returns true when there is a patient signature but no patient name
        /// </summary>
        /// <returns></returns>
        private bool IsPatientInfoValid () {
            // Example: a signature with an empty name gives true && true, so true; with no
            // signature the result is false whatever the name.
            return signedConsentControl1.HasPatientSignature && !signedConsentControl1.HasPatientName;
        }
        private void cancelButton_Click (object sender, EventArgs e) {
            // Closes without calling SaveData.
            DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void printButton_Click (object sender, EventArgs e) {
            // Only a modified consent is saved before printing; the save's result is not checked,
            // so Print runs even after a blocked or failed save.
            if (signedConsentControl1.ConsentModified) {
                SaveData();
            }
            signedConsentControl1.Print();
        }

        protected override void Dispose (bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent () {
            this.signedConsentControl1 = new Rallato.ElectronicConsent.Controls.SignedConsentControl();
            this.cancelButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.printButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // signedConsentControl1
            // 
            this.signedConsentControl1.Location = new System.Drawing.Point(8, 1);
            this.signedConsentControl1.MinimumSize = new System.Drawing.Size(170, 200);
            this.signedConsentControl1.Name = "signedConsentControl1";
            this.signedConsentControl1.PateintName_FMLT = null;
            this.signedConsentControl1.Size = new System.Drawing.Size(699, 543);
            this.signedConsentControl1.TabIndex = 0;
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(627, 550);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(546, 550);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 2;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // printButton
            // 
            this.printButton.Location = new System.Drawing.Point(465, 550);
            this.printButton.Name = "printButton";
            this.printButton.Size = new System.Drawing.Size(75, 23);
            this.printButton.TabIndex = 3;
            this.printButton.Text = "Print";
            this.printButton.UseVisualStyleBackColor = true;
            this.printButton.Click += new System.EventHandler(this.printButton_Click);
            // 
            // CreditCardConsentForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(714, 584);
            this.Controls.Add(this.printButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.signedConsentControl1);
            // A fixed dialog border without maximize or minimize keeps the designed 714 by 584
            // client layout.
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CreditCardConsentForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Credit Card on File Consent";
            this.ResumeLayout(false);
        }
    }
}
