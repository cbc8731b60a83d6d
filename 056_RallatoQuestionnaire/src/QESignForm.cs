/*
 * Shows a modal dialog that collects up to three electronic signatures (patient, provider,
 * witness) for a questionnaire response set. Each signature is stored as a signature record, and
 * that record's id is written back onto the response set. The constructor hides the panels the
 * response set does not require, fills in server dates and default names, loads saved signatures
 * read-only, and picks a capture device. The Load handler shrinks the form and restacks the
 * visible panels. Change events set per-role flags and a shared changed flag, which SaveForm and
 * the Close prompt read before inserting records and saving the response set.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Rallato.POAssist;
using System.IO;
using System.Drawing.Imaging;
using Rallato.Common.Controls.Core;
using Rallato.Shared.Nondb;
using Rallato.Persist.Core;
using Rallato.PORep.Signature;
using PMTS.PMTSTo3rdParty.Interfaces.Signature;

namespace Rallato.Questionnaire
{
    public partial class QESignForm : Form
    {
        /// <summary>
        /// The response set being signed. Signature ids, the relationship text and the authorized
        /// provider id are written onto it, then stored through SaveResponseSetRecord.
        /// </summary>
        private ResponseSet m_ResponseSet;

        #region Constuctor

        /// <summary>
        /// Set by GetSigningDevice. While it is null, signatures are read as ink strokes; when it
        /// is set, SaveSignatureRecord treats control data as a Bitmap and stores BMP bytes.
        /// </summary>
        PMTS.PMTSTo3rdParty.Interfaces.Signature.IESignatureDevice m_SigDevice = null;
        /// <summary>
        /// Set by every edit and signature handler, and cleared at the end of the constructor and
        /// after a completed save. CloseButton_Click reads it to decide whether to prompt.
        /// </summary>
        private bool m_Changed = false;

        /// <summary>
        /// Each flag holds the last HasSignature value reported by that role's control. SaveForm
        /// only inserts a role whose flag is true.
        /// </summary>
        private bool m_HasPatientSignature = false;
        private bool m_HasProviderSignature = false;
        private bool m_HasWitnessSignature = false;

        /// <summary>
        /// Id from the provider picker. SaveForm copies it to ResponseSetProviderId only in
        /// authorized-signature mode; the witness picker never sets it.
        /// </summary>
        private string m_ProviderID = null;

        /// <summary>
        /// Starts true and becomes false only for a Provider_Staff respondent. It chooses the
        /// provider title text, the way the provider name is filled in, and whether a picked
        /// provider id is saved.
        /// </summary>
        private bool m_NeedsAuthorizedSignatureForPatient = true;

        /// <summary>
        /// Sum of the heights of hidden panels, subtracted from the form height in Load. For
        /// example, hiding the patient panel (218) and the witness panel (193) gives 411.
        /// </summary>
        private int m_HeightOffset = 0;

        /// <summary>
        /// Builds the dialog for the given response set and blocks until it closes, returning its
        /// DialogResult.
        /// </summary>
        public static DialogResult ShowQESignForm(ResponseSet responseSet)
        {
            QESignForm form = new QESignForm(responseSet);
            return form.ShowDialog();
        }

        private QESignForm(ResponseSet responseSet)
        {
            m_ResponseSet = responseSet;

            // Controls must exist before any of the steps below touch them, including
            // GetSigningDevice, which assigns the device to the three signature controls.
            InitializeComponent();

            QuestionnaireNameLabel.Text = responseSet.QuestionnaireName;

            // The return value is ignored. When no usable device is found, m_SigDevice stays null
            // and capture falls back to ink strokes.
            GetSigningDevice();

            m_HeightOffset = 0;// pad height for panel resize

            #region PatientSignature

            // Each role follows the same pattern: if not required, hide its panel and add its
            // height to the offset. Otherwise set today's server date, then either load the saved
            // signature or fill in default text.
            if (! responseSet.RequirePatientSignature)
            {
                patientPanel.Hide();
                m_HeightOffset += this.patientPanel.Height;

            }
            else
            {
                // The server date is written as a short date string; SaveSignatureRecord later
                // parses this text back, so the stored signed date has no time part.
                this.PatientDateTextEditor.Text = Connection.GetTheServerTime().ToShortDateString();
                // A stored id above zero means the role was signed earlier. LoadSignature then
                // overwrites the name and date and locks the inputs.
                if (m_ResponseSet.PatientSignatureId > 0)
                {
                    LoadSignature(m_ResponseSet.PatientSignatureId, eSignatureType.patient);
                }
                else if (null != m_ResponseSet.Patient)
                {
                    this.PatientNameTextEditor.Text = m_ResponseSet.Patient.Name_FML;
                    this.PatientRelationshipTextEditor.Text = "Self";
                }
            }

            #endregion

            #region ProviderSignature
            if (! responseSet.RequireProviderSignature)
            {
                providerPanel.Hide();
                m_HeightOffset += this.providerPanel.Height;
            }
            else
            {
                // For any respondent type other than these two, the flag stays true and the
                // designer's title text is kept.
                if (m_ResponseSet.RespondentType == Common.Questionaire.EQFormRespondentTypes.Patient)
                {
                    m_NeedsAuthorizedSignatureForPatient = true;
                    ProviderESignatureControlTitleLabel.Text = "Authorized Signature for Dental Practice:";
                }
                else if (m_ResponseSet.RespondentType == Common.Questionaire.EQFormRespondentTypes.Provider_Staff)
                {
                    m_NeedsAuthorizedSignatureForPatient = false;
                    ProviderESignatureControlTitleLabel.Text = "Provider/Staff Member Signature:";
                }
                this.ProviderDateTextEditor.Text = Connection.GetTheServerTime().ToShortDateString();

                if (m_ResponseSet.ProviderSignatureId > 0)
                {
                    LoadSignature(m_ResponseSet.ProviderSignatureId, eSignatureType.provider);

                }
                else
                {
                    // Provider_Staff respondents are shown the response set's own Provider name.
                    // Otherwise, in authorized mode, the name comes from a previously saved
                    // ResponseSetProviderId.
                    if (m_NeedsAuthorizedSignatureForPatient == false)
                    {
                        if (m_ResponseSet.Provider != null)
                        {
                            this.ProviderNameTextEditor.Text = m_ResponseSet.Provider.Name_FMLT;
                        }
                    }
                    else
                    {
                        // A null or empty id leaves the name blank. The name editor is read-only,
                        // so it can only be filled through SelectProviderBtn.
                        if (m_ResponseSet.ResponseSetProviderId != null && m_ResponseSet.ResponseSetProviderId.Length > 0)
                        {
                            // When the authorized id matches the response set's provider, that
                            // Provider object is reused. Otherwise the provider is loaded by id
                            // and its name is used only if IsValid.
                            if (m_ResponseSet.ProviderId == m_ResponseSet.ResponseSetProviderId)
                            {
                                this.ProviderNameTextEditor.Text = m_ResponseSet.Provider.Name_FMLT;

                            }
                            else
                            {
                                Provider provider = new Provider(m_ResponseSet.ResponseSetProviderId);
                                if (provider.IsValid)
                                {
                                    this.ProviderNameTextEditor.Text = provider.Name_FMLT;
                                }
                            }
                        }
                    }
                }
            }
            #endregion

            #region WitnessSignature
            if (! responseSet.RequireWitnessSignature)
            {
                witnessPanel.Hide();
                m_HeightOffset += witnessPanel.Height;
            }
            else
            {
                // The witness gets no default name; it comes from typing or from the picker.
                this.WitnessDateTextEditor.Text = Connection.GetTheServerTime().ToShortDateString();
                if (m_ResponseSet.WitnessSignatureId > 0)
                {
                    LoadSignature(m_ResponseSet.WitnessSignatureId, eSignatureType.witness);
                }
            }
            #endregion

            // Assigning editor text above can raise the TextChanged handlers, which set m_Changed.
            // Resetting it here makes a freshly opened dialog count as unchanged.
            m_Changed = false;
        }

        #endregion

        /// <summary>
        /// Reads the stored record by id and fills that role's name and date; for the patient, the
        /// relationship text comes from the response set rather than the record. It then rebuilds
        /// the control's signature object from the stored bytes and locks the role.
        /// </summary>
        private void LoadSignature(int signatureRecordID, eSignatureType type)
        {
            if (signatureRecordID > 0)
            {
                Rallato.ESignControl.ESignControl signatureControl = null;

                SignatureRecord signatureRecord = new SignatureRecord(signatureRecordID);

                switch (type)
                {
                    case eSignatureType.patient:
                        this.PatientNameTextEditor.Text = signatureRecord.SignerName;
                        this.PatientDateTextEditor.Text = signatureRecord.SignedDate.ToShortDateString();
                        this.PatientRelationshipTextEditor.Text = m_ResponseSet.SignatureRelationToPatient;

                        signatureControl = eSignControlPatient;
                        break;
                    case eSignatureType.provider:
                        this.ProviderNameTextEditor.Text = signatureRecord.SignerName;
                        this.ProviderDateTextEditor.Text = signatureRecord.SignedDate.ToShortDateString();

                        signatureControl = eSignControlProvider;
                        break;
                    case eSignatureType.witness:
                        this.WitnessNameTextEditor.Text = signatureRecord.SignerName;
                        this.WitnessDateTextEditor.Text = signatureRecord.SignedDate.ToShortDateString();
                        signatureControl = eSignControlWitness;
                        break;
                }

                if (signatureControl != null)
                {
                    // Only ink data uses this stored size; a decoded bitmap carries its own size.
                    Size sigSize = new Size(signatureRecord.Width, signatureRecord.Height);

                    if (signatureRecord.DataType == Rallato.Common.ESignatureDataType.InkStrokes)
                    {
                        ESignControl.InkData sigObject = new ESignControl.InkData(sigSize, signatureRecord.Data);
                        signatureControl.SignatureData = sigObject;
                    }
                    else
                    {
                        // Any type other than ink strokes is decoded as image bytes, which matches
                        // the BMP bytes SaveSignatureRecord writes for device captures. GDI+ needs
                        // the stream to stay open for the bitmap's lifetime.
                        Bitmap sigObject = new Bitmap(new MemoryStream(signatureRecord.Data));
                        signatureControl.SignatureData = sigObject;
                    }
                }

                // Disabling the signature control is what CheckSaveBtn counts as an already saved
                // signature.
                SetReadOnly(type);
            }
        }

        /// <summary>
        /// Locks one role's inputs after its signature is loaded or saved. For patient, the
        /// relationship editor is disabled; for provider and witness, the picker button is
        /// disabled.
        /// </summary>
        private void SetReadOnly(eSignatureType type)
        {
            switch (type)
            {
                case eSignatureType.patient:
                    this.eSignControlPatient.Enabled = false;
                    this.PatientNameTextEditor.Enabled = false;
                    this.PatientRelationshipTextEditor.Enabled = false;
                    break;
                case eSignatureType.provider:
                    this.eSignControlProvider.Enabled = false;
                    this.ProviderNameTextEditor.Enabled = false;
                    this.SelectProviderBtn.Enabled = false;
                    break;
                case eSignatureType.witness:
                    this.eSignControlWitness.Enabled = false;
                    this.WitnessNameTextEditor.Enabled = false;
                    this.SelectWitnessBtn.Enabled = false;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The visible panels are stacked in the order patient, provider, witness. Each is placed
        /// at x=1, directly below the nearest visible panel above it, or below titlePanel. For
        /// example, with only provider and witness shown: provider goes at 34 (the title's bottom)
        /// and witness at 34+189=223.
        /// </summary>
        private void QESignForm_Load(object sender, EventArgs e)
        {
            this.Height = this.Height - m_HeightOffset;

            if (patientPanel.Visible)
            {
                patientPanel.Location = new Point(1, titlePanel.Bottom);
            }
            if (providerPanel.Visible)
            {
                if (patientPanel.Visible)
                {
                    providerPanel.Location = new Point(1, patientPanel.Bottom);
                }
                else
                {
                    providerPanel.Location = new Point(1, titlePanel.Bottom);
                }
            }
            if (witnessPanel.Visible)
            {
                if (providerPanel.Visible)
                {
                    witnessPanel.Location = new Point(1, providerPanel.Bottom);
                }
                else if (patientPanel.Visible)
                {
                    witnessPanel.Location = new Point(1, patientPanel.Bottom);
                }
                else
                {
                    witnessPanel.Location = new Point(1, titlePanel.Bottom);
                }
            }

            // Disables Save when every shown signature was already saved.
            CheckSaveBtn();

        }

        private bool SaveForm()
        {
            // The flag is cleared only when the save completes, so a save that stops on a
            // validation message leaves the form marked as changed.
            bool return_value = false;

            // A role is processed only if its control is visible, no id is stored yet, and the
            // user signed. Visible is false inside a hidden panel, so roles that are not required
            // are skipped.
            if (this.eSignControlPatient.Visible &&
                m_ResponseSet.PatientSignatureId == 0 &&
                m_HasPatientSignature)
            {
                if (this.PatientNameTextEditor.Text.Trim().Length == 0)
                {
                    MessageBox.Show("A Name must be entered.", "Questionnaires", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    this.PatientNameTextEditor.Focus();
                    return false;
                }
                if (this.PatientRelationshipTextEditor.Text.Trim().Length == 0)
                {
                    MessageBox.Show("A Relationship to Patient must be entered.", "Questionnaires", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    this.PatientRelationshipTextEditor.Focus();
                    return false;
                }

                // A false result, for example when the signature data is too small, saves nothing
                // and shows no message.
                if (SaveSignatureRecord(eSignatureType.patient))
                    return_value = true;
            }

            if (this.eSignControlProvider.Visible)
            {
                if (m_ResponseSet.ProviderSignatureId == 0)
                {
                    // A name is required only when a provider signature was drawn. Focus goes to
                    // the picker because the name editor is read-only.
                    if (m_HasProviderSignature && this.ProviderNameTextEditor.Text.Trim().Length == 0)
                    {
                        // An earlier patient record may already be inserted. Saving the response
                        // set here keeps its signature id before returning false.
                        if (return_value)
                            m_ResponseSet.SaveResponseSetRecord(false, null);

                        MessageBox.Show("A Name must be entered.", "Questionnaires", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        this.SelectProviderBtn.Focus();
                        return false;
                    }


                    if (m_HasProviderSignature)
                    {
                        if (SaveSignatureRecord(eSignatureType.provider))
                            return_value = true;
                    }


                    // A provider picked in authorized mode is stored even with no provider
                    // signature, and return_value forces the response set save.
                    if (m_NeedsAuthorizedSignatureForPatient && m_ProviderID != null)
                    {
                        m_ResponseSet.ResponseSetProviderId = m_ProviderID;
                        return_value = true;
                    }
                }
            }

            if (this.eSignControlWitness.Visible && m_ResponseSet.WitnessSignatureId == 0 && m_HasWitnessSignature)
            {
                if (this.WitnessNameTextEditor.Text.Trim().Length == 0)
                {
                    // Same reasoning as the provider branch: it keeps signature ids inserted
                    // earlier in this call.
                    if (return_value)
                        m_ResponseSet.SaveResponseSetRecord(false, null);

                    MessageBox.Show("A Name must be entered.", "Questionnaires", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    this.WitnessNameTextEditor.Focus();
                    return false;
                }

                if (SaveSignatureRecord(eSignatureType.witness))
                    return_value = true;
            }

            // The response set is written once for all roles saved in this call. The method still
            // returns true when nothing was stored.
            if (return_value)
                m_ResponseSet.SaveResponseSetRecord(false, null);

            CheckSaveBtn();

            m_Changed = false;

            return true;
        }

        /// <summary>
        /// Counts the visible signature controls and how many of them are disabled (already saved).
        /// When the counts are equal, Save is disabled; nothing here turns it back on. For example,
        /// patient and provider shown with only the patient saved gives 2 against 1, so Save stays
        /// enabled. With no panel shown, 0 equals 0 and Save is disabled.
        /// </summary>
        private void CheckSaveBtn()
        {
            short signControlCount = 0;
            short savedSignatureCount = 0;
            if (eSignControlPatient.Visible)
            {
                signControlCount++;
                if (!eSignControlPatient.Enabled)
                    savedSignatureCount++;
            }
            if (eSignControlProvider.Visible)
            {
                signControlCount++;
                if (!eSignControlProvider.Enabled)
                    savedSignatureCount++;
            }
            if (eSignControlWitness.Visible)
            {
                signControlCount++;
                if (!eSignControlWitness.Enabled)
                    savedSignatureCount++;
            }

            if (signControlCount == savedSignatureCount)
                SaveButton.Enabled = false;

        }

        /// <summary>
        /// Builds a new record from the role's date and name and reads the drawn data. It inserts
        /// the record only if the data passes the size checks, then stores the new id on the
        /// response set and locks the role. Returns true only when a record was inserted.
        /// </summary>
        private bool SaveSignatureRecord(eSignatureType type)
        {
            ESignControl.InkData sigdata = null;
            Bitmap cameraSigData;
            SignatureRecord signatureRecord;
            Rallato.ESignControl.ESignControl signatureControl = null;

            signatureRecord = new SignatureRecord();

            switch (type)
            {
                case eSignatureType.patient:
                    // Parses the text written by ToShortDateString in the constructor, using the
                    // current culture.
                    signatureRecord.SignedDate = Convert.ToDateTime(this.PatientDateTextEditor.Text);
                    signatureRecord.SignerName = this.PatientNameTextEditor.Text;
                    signatureControl = eSignControlPatient;
                    break;
                case eSignatureType.provider:
                    signatureRecord.SignedDate = Convert.ToDateTime(this.ProviderDateTextEditor.Text);
                    signatureRecord.SignerName = this.ProviderNameTextEditor.Text;
                    signatureControl = eSignControlProvider;
                    break;
                case eSignatureType.witness:
                    signatureRecord.SignedDate = Convert.ToDateTime(this.WitnessDateTextEditor.Text);
                    signatureRecord.SignerName = this.WitnessNameTextEditor.Text;
                    signatureControl = eSignControlWitness;
                    break;
            }

            if (signatureControl != null)
            {
                if (m_SigDevice == null)
                {
                    signatureRecord.DataType = Common.ESignatureDataType.InkStrokes;
                    // A null SignatureData leaves sigdata null, and the guard below then skips the
                    // insert.
                    sigdata = (ESignControl.InkData)signatureControl.SignatureData;
                }
                else
                {
                    signatureRecord.DataType = Common.ESignatureDataType.Bitmap;
                    try
                    {
                        cameraSigData = (Bitmap)signatureControl.SignatureData;
                    }
                    catch
                    {
                        // Data that cannot be cast to a Bitmap becomes a 1x1 placeholder, which
                        // the width check below rejects.
                        cameraSigData = new Bitmap(1, 1);
                    }


                    MemoryStream st = new MemoryStream();
                    cameraSigData.Save(st, System.Drawing.Imaging.ImageFormat.Bmp);
                    // InkData is used here only as a size-plus-bytes carrier, so both capture
                    // paths share the checks below.
                    sigdata = new ESignControl.InkData(cameraSigData.Size, st.ToArray());
                }
            }

            // The data must be more than 2 bytes and wider than 1 pixel; anything smaller is
            // treated as no signature.
            if (sigdata != null && sigdata.Data.Length > 2)
            {
                if (sigdata.Size.Width > 1)
                {
                    signatureRecord.Data = sigdata.Data;
                    signatureRecord.Width = sigdata.Size.Width;
                    signatureRecord.Height = sigdata.Size.Height;

                    // SignatureId is read only after Insert has run.
                    signatureRecord.Insert();

                    switch (type)
                    {
                        case eSignatureType.patient:
                            m_ResponseSet.PatientSignatureId = signatureRecord.SignatureId;
                            // The relationship is kept on the response set, not on the signature
                            // record; LoadSignature reads it back from there.
                            m_ResponseSet.SignatureRelationToPatient = this.PatientRelationshipTextEditor.Text;
                            break;
                        case eSignatureType.provider:

                            m_ResponseSet.ProviderSignatureId = signatureRecord.SignatureId;
                            break;
                        case eSignatureType.witness:
                            m_ResponseSet.WitnessSignatureId = signatureRecord.SignatureId;
                            break;
                    }
                    SetReadOnly(type);

                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Reads the configured device id. An empty id or "DEFAULT" means no external device: it
        /// returns true with m_SigDevice null. Otherwise it loads the device from its DLL path, and
        /// only a connected instance is attached to all three controls. Any missing path, missing
        /// file or unconnected device returns false.
        /// </summary>
        private bool GetSigningDevice()
        {
            SignatureDevice thisSigningDevice = new SignatureDevice();

            bool result = false;

            string sigDeviceId = thisSigningDevice.GetCurrentSigningDeviceId();

            m_SigDevice = null;

            if (sigDeviceId != string.Empty && sigDeviceId != "DEFAULT")
            {
                string sigDevicaPath = thisSigningDevice.GetSigningDeviceDllPath(sigDeviceId);

                if (sigDevicaPath != string.Empty)
                {
                    if (File.Exists(sigDevicaPath))
                    {
                        m_SigDevice = thisSigningDevice.CreateDeviceInstance(sigDevicaPath);

                        if (m_SigDevice != null && m_SigDevice.Connected)
                        {
                            eSignControlPatient.SignatureDevice = m_SigDevice;
                            eSignControlProvider.SignatureDevice = m_SigDevice;
                            eSignControlWitness.SignatureDevice = m_SigDevice;
        
                            result = true;
                        }
                    }
                }
            }
            else
            {
                result = true;
            }            

            if (!result)
            {
                // Drops an instance that was created but not connected, so SaveSignatureRecord
                // uses the ink path.
                m_SigDevice = null;
            }

            return result;
        }

        /// <summary>
        /// Opens the provider/staff picker. On a selection it sets the name and id and returns
        /// true; on cancel it returns false and leaves both refs untouched.
        /// </summary>
        private bool GetProviderName(ref string name, ref string ID)
        {
            IProviderControlData selectedProvider = Rallato.Shared.Forms.SelectProvider.SelectProviderStaffForm.LaunchReturnProvider(Common.Progress.EUserFilter.PrimarySecondaryStaff, false, null, false);

            if (selectedProvider != null)
            {
                if (selectedProvider is Provider)
                {
                    name = (selectedProvider as Provider).Name_FMLT;
                }
                else
                {
                    // Selections that are not Provider objects are resolved by id through the
                    // cached user list.
                    Provider provider = RallatoSysCache.Users.FindById(selectedProvider.ProviderId);
                    name = provider.Name_FMLT;

                }
                ID = selectedProvider.ProviderId;
                return true;
            }

            return false;
        }

        #region Events

        /// <summary>
        /// CloseButton carries DialogResult.OK and is also the Accept and Cancel button, so Enter
        /// and Esc reach this handler too. Setting the form's DialogResult to None keeps the modal
        /// dialog open after a failed save or a Cancel answer.
        /// </summary>
        private void CloseButton_Click(object sender, EventArgs e)
        {
            if (m_Changed)
            {
                DialogResult response = MessageBox.Show(this, "There is Signature information that has not been saved. Save changes?",
                        "Questionnaire Signature(s)", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                // Answering No falls through and closes without saving.
                if (response == System.Windows.Forms.DialogResult.Yes)
                {
                    if (!SaveForm())
                    {
                        this.DialogResult = DialogResult.None;
                        return;
                    }
                }
                else if (response == System.Windows.Forms.DialogResult.Cancel)
                {
                    this.DialogResult = DialogResult.None;
                    return;
                }
            }

            this.Close();
        }

        private void SaveButton_Click(object sender, EventArgs e)
        {
            // The result is ignored; SaveForm has already shown any validation message.
            SaveForm();
        }
        #endregion

        #region Patient
        /// <summary>
        /// HasSignature reports whether the control currently holds a signature; clearing the pad
        /// sets it back to false.
        /// </summary>
        private void eSignControlPatient_SignatureChanged(bool HasSignature)
        {
            m_Changed = true;
            m_HasPatientSignature = HasSignature;
        }

        private void PatientNameTextEditor_TextChanged(object sender, EventArgs e)
        {
            m_Changed = true;
        }

        private void PatientRelationshipTextEditor_TextChanged(object sender, EventArgs e)
        {
            m_Changed = true;
        }
        #endregion

        #region Provider
        private void eSignControlProvider_SignatureChanged(bool HasSignature)
        {
            m_Changed = true;
            m_HasProviderSignature = HasSignature;
        }

        /// <summary>
        /// Fills the read-only name box and keeps the id, which SaveForm uses in
        /// authorized-signature mode.
        /// </summary>
        private void SelectProviderBtn_Click(object sender, EventArgs e)
        {
            string name = string.Empty;
            string ID = string.Empty;
            if (GetProviderName(ref name, ref ID))
            {
                this.ProviderNameTextEditor.Text = name;
                m_ProviderID = ID;
                m_Changed = true;
            }
        }
        #endregion

        #region Witness
        private void eSignControlWitness_SignatureChanged(bool HasSignature)
        {
            m_Changed = true;
            m_HasWitnessSignature = HasSignature;
        }

        private void WitnessNameTextEditor_TextChanged(object sender, EventArgs e)
        {
            m_Changed = true;
        }

        /// <summary>
        /// Only the name is kept for the witness; the picked id is discarded.
        /// </summary>
        private void SelectWitnessBtn_Click(object sender, EventArgs e)
        {
            string name = string.Empty;
            string ID = string.Empty;
            if (GetProviderName(ref name, ref ID))
            {
                this.WitnessNameTextEditor.Text = name;
                m_Changed = true;
            }
        }
        #endregion

        #region Signature

        /// <summary>
        /// Selects which role's controls and which response-set id the shared load, save and lock
        /// methods act on.
        /// </summary>
        private enum eSignatureType : short
        {
            patient = 0,
            provider = 1,
            witness = 2
        }


        #endregion

    }
#region Windows Form Designer generated code
    partial class QESignForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the components container is disposed here; the child controls are disposed by
            // base.Dispose through the Controls collection.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QESignForm));
            this.titlePanel = new System.Windows.Forms.Panel();
            this.QuestionnaireNameLabel = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.patientPanel = new System.Windows.Forms.Panel();
            this.patientLine = new System.Windows.Forms.Label();
            this.PatientESignatureControlTitleLabel = new Infragistics.Win.Misc.UltraLabel();
            this.PatientRelationshipTextEditor = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.PatientRelationshipLabel = new Infragistics.Win.Misc.UltraLabel();
            this.PatientDateTextEditor = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.PatientDateLabel = new Infragistics.Win.Misc.UltraLabel();
            this.PatientNameTextEditor = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.PatientNameLabel = new Infragistics.Win.Misc.UltraLabel();
            this.eSignControlPatient = new Rallato.ESignControl.ESignControl();
            this.providerPanel = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.SelectProviderBtn = new Infragistics.Win.Misc.UltraButton();
            this.ProviderDateTextEditor = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ProviderNameTextEditor = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ProviderDateLabel = new Infragistics.Win.Misc.UltraLabel();
            this.ProviderESignatureControlTitleLabel = new Infragistics.Win.Misc.UltraLabel();
            this.ProviderNameLabel = new Infragistics.Win.Misc.UltraLabel();
            this.eSignControlProvider = new Rallato.ESignControl.ESignControl();
            this.witnessPanel = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.SelectWitnessBtn = new Infragistics.Win.Misc.UltraButton();
            this.WitnessDateTextEditor = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.WitnessNameTextEditor = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.WitnessDateLabel = new Infragistics.Win.Misc.UltraLabel();
            this.WitnessNameLabel = new Infragistics.Win.Misc.UltraLabel();
            this.WitnessESignatureControlTitle = new Infragistics.Win.Misc.UltraLabel();
            this.eSignControlWitness = new Rallato.ESignControl.ESignControl();
            this.footerPanel = new System.Windows.Forms.Panel();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.CloseButton = new Infragistics.Win.Misc.UltraButton();
            this.SaveButton = new Infragistics.Win.Misc.UltraButton();
            this.titlePanel.SuspendLayout();
            this.patientPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PatientRelationshipTextEditor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PatientDateTextEditor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PatientNameTextEditor)).BeginInit();
            this.providerPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ProviderDateTextEditor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ProviderNameTextEditor)).BeginInit();
            this.witnessPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.WitnessDateTextEditor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.WitnessNameTextEditor)).BeginInit();
            this.footerPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // titlePanel
            // 
            this.titlePanel.Controls.Add(this.QuestionnaireNameLabel);
            this.titlePanel.Controls.Add(this.ultraLabel2);
            this.titlePanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.titlePanel.Location = new System.Drawing.Point(0, 0);
            this.titlePanel.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.titlePanel.Name = "titlePanel";
            this.titlePanel.Size = new System.Drawing.Size(486, 34);
            this.titlePanel.TabIndex = 25;
            // 
            // QuestionnaireNameLabel
            // 
            this.QuestionnaireNameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.QuestionnaireNameLabel.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.Raised;
            this.QuestionnaireNameLabel.Location = new System.Drawing.Point(49, 4);
            this.QuestionnaireNameLabel.Margin = new System.Windows.Forms.Padding(4);
            this.QuestionnaireNameLabel.Name = "QuestionnaireNameLabel";
            this.QuestionnaireNameLabel.Padding = new System.Drawing.Size(0, 2);
            this.QuestionnaireNameLabel.Size = new System.Drawing.Size(416, 25);
            this.QuestionnaireNameLabel.TabIndex = 1;
            this.QuestionnaireNameLabel.Text = "<Questionnaire Title>";
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.Location = new System.Drawing.Point(8, 7);
            this.ultraLabel2.Margin = new System.Windows.Forms.Padding(4);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(48, 23);
            this.ultraLabel2.TabIndex = 0;
            this.ultraLabel2.Text = "Form:";
            // 
            // patientPanel
            // 
            this.patientPanel.Controls.Add(this.patientLine);
            this.patientPanel.Controls.Add(this.PatientESignatureControlTitleLabel);
            this.patientPanel.Controls.Add(this.PatientRelationshipTextEditor);
            this.patientPanel.Controls.Add(this.PatientRelationshipLabel);
            this.patientPanel.Controls.Add(this.PatientDateTextEditor);
            this.patientPanel.Controls.Add(this.PatientDateLabel);
            this.patientPanel.Controls.Add(this.PatientNameTextEditor);
            this.patientPanel.Controls.Add(this.PatientNameLabel);
            this.patientPanel.Controls.Add(this.eSignControlPatient);
            this.patientPanel.Location = new System.Drawing.Point(0, 37);
            this.patientPanel.Name = "patientPanel";
            this.patientPanel.Size = new System.Drawing.Size(485, 218);
            this.patientPanel.TabIndex = 26;
            // 
            // patientLine
            // 
            this.patientLine.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.patientLine.Location = new System.Drawing.Point(6, 209);
            this.patientLine.Name = "patientLine";
            this.patientLine.Size = new System.Drawing.Size(476, 2);
            this.patientLine.TabIndex = 23;
            // 
            // PatientESignatureControlTitleLabel
            // 
            this.PatientESignatureControlTitleLabel.Location = new System.Drawing.Point(16, 5);
            this.PatientESignatureControlTitleLabel.Margin = new System.Windows.Forms.Padding(4);
            this.PatientESignatureControlTitleLabel.Name = "PatientESignatureControlTitleLabel";
            this.PatientESignatureControlTitleLabel.Size = new System.Drawing.Size(279, 20);
            this.PatientESignatureControlTitleLabel.TabIndex = 0;
            this.PatientESignatureControlTitleLabel.Text = "Patient/Representative Signature:";
            // 
            // PatientRelationshipTextEditor
            // 
            this.PatientRelationshipTextEditor.Location = new System.Drawing.Point(159, 181);
            this.PatientRelationshipTextEditor.Margin = new System.Windows.Forms.Padding(4);
            this.PatientRelationshipTextEditor.MaxLength = 29;
            this.PatientRelationshipTextEditor.Name = "PatientRelationshipTextEditor";
            this.PatientRelationshipTextEditor.Size = new System.Drawing.Size(241, 24);
            this.PatientRelationshipTextEditor.TabIndex = 1;
            this.PatientRelationshipTextEditor.TextChanged += new System.EventHandler(this.PatientRelationshipTextEditor_TextChanged);
            // 
            // PatientRelationshipLabel
            // 
            this.PatientRelationshipLabel.Location = new System.Drawing.Point(17, 183);
            this.PatientRelationshipLabel.Margin = new System.Windows.Forms.Padding(4);
            this.PatientRelationshipLabel.Name = "PatientRelationshipLabel";
            this.PatientRelationshipLabel.Size = new System.Drawing.Size(148, 22);
            this.PatientRelationshipLabel.TabIndex = 6;
            this.PatientRelationshipLabel.Text = "Relationship to Patient:";
            // 
            // PatientDateTextEditor
            // 
            this.PatientDateTextEditor.Enabled = false;
            this.PatientDateTextEditor.Location = new System.Drawing.Point(58, 149);
            this.PatientDateTextEditor.Margin = new System.Windows.Forms.Padding(4);
            this.PatientDateTextEditor.Name = "PatientDateTextEditor";
            this.PatientDateTextEditor.ReadOnly = true;
            this.PatientDateTextEditor.Size = new System.Drawing.Size(111, 24);
            this.PatientDateTextEditor.TabIndex = 5;
            this.PatientDateTextEditor.TabStop = false;
            // 
            // PatientDateLabel
            // 
            this.PatientDateLabel.Location = new System.Drawing.Point(17, 152);
            this.PatientDateLabel.Margin = new System.Windows.Forms.Padding(4);
            this.PatientDateLabel.Name = "PatientDateLabel";
            this.PatientDateLabel.Size = new System.Drawing.Size(48, 32);
            this.PatientDateLabel.TabIndex = 4;
            this.PatientDateLabel.Text = "Date:";
            // 
            // PatientNameTextEditor
            // 
            this.PatientNameTextEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.PatientNameTextEditor.Location = new System.Drawing.Point(58, 117);
            this.PatientNameTextEditor.Margin = new System.Windows.Forms.Padding(4);
            this.PatientNameTextEditor.MaxLength = 45;
            this.PatientNameTextEditor.Name = "PatientNameTextEditor";
            this.PatientNameTextEditor.Size = new System.Drawing.Size(342, 24);
            this.PatientNameTextEditor.TabIndex = 0;
            this.PatientNameTextEditor.TextChanged += new System.EventHandler(this.PatientNameTextEditor_TextChanged);
            // 
            // PatientNameLabel
            // 
            this.PatientNameLabel.Location = new System.Drawing.Point(17, 122);
            this.PatientNameLabel.Margin = new System.Windows.Forms.Padding(4);
            this.PatientNameLabel.Name = "PatientNameLabel";
            this.PatientNameLabel.Size = new System.Drawing.Size(67, 23);
            this.PatientNameLabel.TabIndex = 2;
            this.PatientNameLabel.Text = "Name:";
            // 
            // eSignControlPatient
            // 
            this.eSignControlPatient.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.eSignControlPatient.Location = new System.Drawing.Point(16, 25);
            this.eSignControlPatient.Margin = new System.Windows.Forms.Padding(4);
            this.eSignControlPatient.Name = "eSignControlPatient";
            this.eSignControlPatient.SignatureDevice = null;
            this.eSignControlPatient.Size = new System.Drawing.Size(453, 88);
            this.eSignControlPatient.TabIndex = 1;
            this.eSignControlPatient.SignatureChanged += new Rallato.ESignControl.SignatureChangedHandler(this.eSignControlPatient_SignatureChanged);
            // 
            // providerPanel
            // 
            this.providerPanel.Controls.Add(this.label1);
            this.providerPanel.Controls.Add(this.SelectProviderBtn);
            this.providerPanel.Controls.Add(this.ProviderDateTextEditor);
            this.providerPanel.Controls.Add(this.ProviderNameTextEditor);
            this.providerPanel.Controls.Add(this.ProviderDateLabel);
            this.providerPanel.Controls.Add(this.ProviderESignatureControlTitleLabel);
            this.providerPanel.Controls.Add(this.ProviderNameLabel);
            this.providerPanel.Controls.Add(this.eSignControlProvider);
            this.providerPanel.Location = new System.Drawing.Point(0, 256);
            this.providerPanel.Name = "providerPanel";
            this.providerPanel.Size = new System.Drawing.Size(485, 189);
            this.providerPanel.TabIndex = 27;
            // 
            // label1
            // 
            this.label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label1.Location = new System.Drawing.Point(6, 181);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(476, 2);
            this.label1.TabIndex = 31;
            // 
            // SelectProviderBtn
            // 
            this.SelectProviderBtn.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            this.SelectProviderBtn.Location = new System.Drawing.Point(373, 121);
            this.SelectProviderBtn.Margin = new System.Windows.Forms.Padding(4);
            this.SelectProviderBtn.Name = "SelectProviderBtn";
            this.SelectProviderBtn.Size = new System.Drawing.Size(33, 24);
            this.SelectProviderBtn.TabIndex = 0;
            this.SelectProviderBtn.Text = ">...";
            this.SelectProviderBtn.Click += new System.EventHandler(this.SelectProviderBtn_Click);
            // 
            // ProviderDateTextEditor
            // 
            this.ProviderDateTextEditor.Enabled = false;
            this.ProviderDateTextEditor.Location = new System.Drawing.Point(69, 153);
            this.ProviderDateTextEditor.Margin = new System.Windows.Forms.Padding(4);
            this.ProviderDateTextEditor.Name = "ProviderDateTextEditor";
            this.ProviderDateTextEditor.ReadOnly = true;
            this.ProviderDateTextEditor.Size = new System.Drawing.Size(111, 24);
            this.ProviderDateTextEditor.TabIndex = 6;
            this.ProviderDateTextEditor.TabStop = false;
            // 
            // ProviderNameTextEditor
            // 
            this.ProviderNameTextEditor.Location = new System.Drawing.Point(69, 121);
            this.ProviderNameTextEditor.Margin = new System.Windows.Forms.Padding(4);
            this.ProviderNameTextEditor.MaxLength = 40;
            this.ProviderNameTextEditor.Name = "ProviderNameTextEditor";
            this.ProviderNameTextEditor.ReadOnly = true;
            this.ProviderNameTextEditor.Size = new System.Drawing.Size(299, 24);
            this.ProviderNameTextEditor.TabIndex = 3;
            this.ProviderNameTextEditor.TabStop = false;
            // 
            // ProviderDateLabel
            // 
            this.ProviderDateLabel.Location = new System.Drawing.Point(17, 155);
            this.ProviderDateLabel.Margin = new System.Windows.Forms.Padding(4);
            this.ProviderDateLabel.Name = "ProviderDateLabel";
            this.ProviderDateLabel.Size = new System.Drawing.Size(48, 21);
            this.ProviderDateLabel.TabIndex = 5;
            this.ProviderDateLabel.Text = "Date:";
            // 
            // ProviderESignatureControlTitleLabel
            // 
            this.ProviderESignatureControlTitleLabel.Location = new System.Drawing.Point(17, 4);
            this.ProviderESignatureControlTitleLabel.Margin = new System.Windows.Forms.Padding(4);
            this.ProviderESignatureControlTitleLabel.Name = "ProviderESignatureControlTitleLabel";
            this.ProviderESignatureControlTitleLabel.Size = new System.Drawing.Size(279, 23);
            this.ProviderESignatureControlTitleLabel.TabIndex = 0;
            this.ProviderESignatureControlTitleLabel.Text = "Authorized Signature for Dental Practice:";
            // 
            // ProviderNameLabel
            // 
            this.ProviderNameLabel.Location = new System.Drawing.Point(17, 123);
            this.ProviderNameLabel.Margin = new System.Windows.Forms.Padding(4);
            this.ProviderNameLabel.Name = "ProviderNameLabel";
            this.ProviderNameLabel.Size = new System.Drawing.Size(67, 21);
            this.ProviderNameLabel.TabIndex = 2;
            this.ProviderNameLabel.Text = "Name:";
            // 
            // eSignControlProvider
            // 
            this.eSignControlProvider.Location = new System.Drawing.Point(16, 27);
            this.eSignControlProvider.Margin = new System.Windows.Forms.Padding(4);
            this.eSignControlProvider.Name = "eSignControlProvider";
            this.eSignControlProvider.SignatureDevice = null;
            this.eSignControlProvider.Size = new System.Drawing.Size(459, 88);
            this.eSignControlProvider.TabIndex = 1;
            this.eSignControlProvider.SignatureChanged += new Rallato.ESignControl.SignatureChangedHandler(this.eSignControlProvider_SignatureChanged);
            // 
            // witnessPanel
            // 
            this.witnessPanel.Controls.Add(this.label2);
            this.witnessPanel.Controls.Add(this.SelectWitnessBtn);
            this.witnessPanel.Controls.Add(this.WitnessDateTextEditor);
            this.witnessPanel.Controls.Add(this.WitnessNameTextEditor);
            this.witnessPanel.Controls.Add(this.WitnessDateLabel);
            this.witnessPanel.Controls.Add(this.WitnessNameLabel);
            this.witnessPanel.Controls.Add(this.WitnessESignatureControlTitle);
            this.witnessPanel.Controls.Add(this.eSignControlWitness);
            this.witnessPanel.Location = new System.Drawing.Point(1, 446);
            this.witnessPanel.Name = "witnessPanel";
            this.witnessPanel.Size = new System.Drawing.Size(485, 193);
            this.witnessPanel.TabIndex = 28;
            // 
            // label2
            // 
            this.label2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label2.Location = new System.Drawing.Point(6, 184);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(476, 2);
            this.label2.TabIndex = 32;
            // 
            // SelectWitnessBtn
            // 
            this.SelectWitnessBtn.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            this.SelectWitnessBtn.Location = new System.Drawing.Point(372, 121);
            this.SelectWitnessBtn.Margin = new System.Windows.Forms.Padding(4);
            this.SelectWitnessBtn.Name = "SelectWitnessBtn";
            this.SelectWitnessBtn.Size = new System.Drawing.Size(33, 24);
            this.SelectWitnessBtn.TabIndex = 1;
            this.SelectWitnessBtn.Text = ">...";
            this.SelectWitnessBtn.Click += new System.EventHandler(this.SelectWitnessBtn_Click);
            // 
            // WitnessDateTextEditor
            // 
            this.WitnessDateTextEditor.Enabled = false;
            this.WitnessDateTextEditor.Location = new System.Drawing.Point(68, 153);
            this.WitnessDateTextEditor.Margin = new System.Windows.Forms.Padding(4);
            this.WitnessDateTextEditor.Name = "WitnessDateTextEditor";
            this.WitnessDateTextEditor.ReadOnly = true;
            this.WitnessDateTextEditor.Size = new System.Drawing.Size(111, 24);
            this.WitnessDateTextEditor.TabIndex = 6;
            this.WitnessDateTextEditor.TabStop = false;
            // 
            // WitnessNameTextEditor
            // 
            this.WitnessNameTextEditor.Location = new System.Drawing.Point(68, 121);
            this.WitnessNameTextEditor.Margin = new System.Windows.Forms.Padding(4);
            this.WitnessNameTextEditor.MaxLength = 40;
            this.WitnessNameTextEditor.Name = "WitnessNameTextEditor";
            this.WitnessNameTextEditor.Size = new System.Drawing.Size(299, 24);
            this.WitnessNameTextEditor.TabIndex = 0;
            this.WitnessNameTextEditor.TextChanged += new System.EventHandler(this.WitnessNameTextEditor_TextChanged);
            // 
            // WitnessDateLabel
            // 
            this.WitnessDateLabel.Location = new System.Drawing.Point(16, 155);
            this.WitnessDateLabel.Margin = new System.Windows.Forms.Padding(4);
            this.WitnessDateLabel.Name = "WitnessDateLabel";
            this.WitnessDateLabel.Size = new System.Drawing.Size(48, 21);
            this.WitnessDateLabel.TabIndex = 5;
            this.WitnessDateLabel.Text = "Date:";
            // 
            // WitnessNameLabel
            // 
            this.WitnessNameLabel.Location = new System.Drawing.Point(16, 123);
            this.WitnessNameLabel.Margin = new System.Windows.Forms.Padding(4);
            this.WitnessNameLabel.Name = "WitnessNameLabel";
            this.WitnessNameLabel.Size = new System.Drawing.Size(67, 21);
            this.WitnessNameLabel.TabIndex = 2;
            this.WitnessNameLabel.Text = "Name:";
            // 
            // WitnessESignatureControlTitle
            // 
            this.WitnessESignatureControlTitle.Location = new System.Drawing.Point(16, 4);
            this.WitnessESignatureControlTitle.Margin = new System.Windows.Forms.Padding(4);
            this.WitnessESignatureControlTitle.Name = "WitnessESignatureControlTitle";
            this.WitnessESignatureControlTitle.Size = new System.Drawing.Size(279, 20);
            this.WitnessESignatureControlTitle.TabIndex = 0;
            this.WitnessESignatureControlTitle.Text = "Witness Signature:";
            // 
            // eSignControlWitness
            // 
            this.eSignControlWitness.Location = new System.Drawing.Point(16, 27);
            this.eSignControlWitness.Margin = new System.Windows.Forms.Padding(4);
            this.eSignControlWitness.Name = "eSignControlWitness";
            this.eSignControlWitness.SignatureDevice = null;
            this.eSignControlWitness.Size = new System.Drawing.Size(459, 88);
            this.eSignControlWitness.TabIndex = 1;
            this.eSignControlWitness.SignatureChanged += new Rallato.ESignControl.SignatureChangedHandler(this.eSignControlWitness_SignatureChanged);
            // 
            // footerPanel
            // 
            this.footerPanel.Controls.Add(this.ultraLabel1);
            this.footerPanel.Controls.Add(this.CloseButton);
            this.footerPanel.Controls.Add(this.SaveButton);
            this.footerPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.footerPanel.Location = new System.Drawing.Point(0, 641);
            this.footerPanel.Name = "footerPanel";
            this.footerPanel.Size = new System.Drawing.Size(486, 50);
            this.footerPanel.TabIndex = 29;
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ultraLabel1.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.Raised;
            this.ultraLabel1.Location = new System.Drawing.Point(17, 4);
            this.ultraLabel1.Margin = new System.Windows.Forms.Padding(4);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Padding = new System.Drawing.Size(0, 2);
            this.ultraLabel1.Size = new System.Drawing.Size(248, 42);
            this.ultraLabel1.TabIndex = 7;
            this.ultraLabel1.Text = "Saving a signature will prohibit editing or deleting the Questionnaire responses." +
                "";
            // 
            // CloseButton
            // 
            this.CloseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.CloseButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.CloseButton.Location = new System.Drawing.Point(376, 18);
            this.CloseButton.Margin = new System.Windows.Forms.Padding(4);
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.Size = new System.Drawing.Size(91, 28);
            this.CloseButton.TabIndex = 1;
            this.CloseButton.Text = "Close";
            this.CloseButton.Click += new System.EventHandler(this.CloseButton_Click);
            // 
            // SaveButton
            // 
            this.SaveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.SaveButton.Location = new System.Drawing.Point(280, 18);
            this.SaveButton.Margin = new System.Windows.Forms.Padding(4);
            this.SaveButton.Name = "SaveButton";
            this.SaveButton.Size = new System.Drawing.Size(88, 28);
            this.SaveButton.TabIndex = 0;
            this.SaveButton.Text = "Save";
            this.SaveButton.Click += new System.EventHandler(this.SaveButton_Click);
            // 
            // QESignForm
            // 
            this.AcceptButton = this.CloseButton;
            this.CancelButton = this.CloseButton;
            this.ClientSize = new System.Drawing.Size(486, 691);
            this.ControlBox = false;
            this.Controls.Add(this.footerPanel);
            this.Controls.Add(this.witnessPanel);
            this.Controls.Add(this.titlePanel);
            this.Controls.Add(this.providerPanel);
            this.Controls.Add(this.patientPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "QESignForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Questionnaire Signature(s)";
            this.Load += new System.EventHandler(this.QESignForm_Load);
            this.titlePanel.ResumeLayout(false);
            this.patientPanel.ResumeLayout(false);
            this.patientPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PatientRelationshipTextEditor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PatientDateTextEditor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PatientNameTextEditor)).EndInit();
            this.providerPanel.ResumeLayout(false);
            this.providerPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ProviderDateTextEditor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ProviderNameTextEditor)).EndInit();
            this.witnessPanel.ResumeLayout(false);
            this.witnessPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.WitnessDateTextEditor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.WitnessNameTextEditor)).EndInit();
            this.footerPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Docked to the top; its Bottom is where Load starts stacking panels.
        /// </summary>
        private System.Windows.Forms.Panel titlePanel;
        private Infragistics.Win.Misc.UltraLabel QuestionnaireNameLabel;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        /// <summary>
        /// 218 high; added to m_HeightOffset when hidden.
        /// </summary>
        private System.Windows.Forms.Panel patientPanel;
        private Infragistics.Win.Misc.UltraLabel PatientESignatureControlTitleLabel;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor PatientRelationshipTextEditor;
        private Infragistics.Win.Misc.UltraLabel PatientRelationshipLabel;
        /// <summary>
        /// Read-only and disabled; its text is set only by code and later parsed as the signed
        /// date.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraTextEditor PatientDateTextEditor;
        private Infragistics.Win.Misc.UltraLabel PatientDateLabel;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor PatientNameTextEditor;
        private Infragistics.Win.Misc.UltraLabel PatientNameLabel;
        private Rallato.ESignControl.ESignControl eSignControlPatient;
        private System.Windows.Forms.Label patientLine;
        /// <summary>
        /// 189 high; positioned in Load below the patient panel or the title.
        /// </summary>
        private System.Windows.Forms.Panel providerPanel;
        private System.Windows.Forms.Label label1;
        private Infragistics.Win.Misc.UltraButton SelectProviderBtn;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor ProviderDateTextEditor;
        /// <summary>
        /// Read-only, so the provider name comes only from defaults, a loaded record or the picker.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraTextEditor ProviderNameTextEditor;
        private Infragistics.Win.Misc.UltraLabel ProviderDateLabel;
        private Infragistics.Win.Misc.UltraLabel ProviderESignatureControlTitleLabel;
        private Infragistics.Win.Misc.UltraLabel ProviderNameLabel;
        private Rallato.ESignControl.ESignControl eSignControlProvider;
        /// <summary>
        /// 193 high; the last panel in the stacking order.
        /// </summary>
        private System.Windows.Forms.Panel witnessPanel;
        private System.Windows.Forms.Label label2;
        private Infragistics.Win.Misc.UltraButton SelectWitnessBtn;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor WitnessDateTextEditor;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor WitnessNameTextEditor;
        private Infragistics.Win.Misc.UltraLabel WitnessDateLabel;
        private Infragistics.Win.Misc.UltraLabel WitnessNameLabel;
        private Infragistics.Win.Misc.UltraLabel WitnessESignatureControlTitle;
        private Rallato.ESignControl.ESignControl eSignControlWitness;
        /// <summary>
        /// Docked to the bottom, so it follows the form when Load reduces its height.
        /// </summary>
        private System.Windows.Forms.Panel footerPanel;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.Misc.UltraButton CloseButton;
        /// <summary>
        /// Disabled by CheckSaveBtn once every shown signature is saved.
        /// </summary>
        private Infragistics.Win.Misc.UltraButton SaveButton;
    }
#endregion
}
