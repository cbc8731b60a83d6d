using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinToolbars;

using Rallato.Persist.Core;
using Rallato.Common;
using Rallato.Common.Controls.Core;
using Rallato.Common.Progress;
using Rallato.Shared.Forms.SelectProvider;
using Rallato.Shared.Nondb;
using Rallato.POAssist;
using Rallato.PORep.Signature;
using Rallato.ESignControl;
using Rallato.RptArchitect.SignedConsent;
using PMTS.PMTSTo3rdParty.Interfaces.Signature;
using Pelnero.Common.Helpers;

namespace Rallato.ElectronicConsent.Controls
{
   public partial class SignedConsentControl : System.Windows.Forms.UserControl
   {
      private enum EConsentFontSetting
      {
         Normal = 0,
         Medium = 1,
         Large = 2,
         XLarge = 3
      }

      private float _normalFontSize;
      private float _mediumFontSize;
      private float _largerFontSize;
      private float _xLargeFontSize;
      private EConsentFontSetting _fontSetting;
      private bool _changed;
      private bool _hasPatientSignature;
      private bool _hasPracticeSignature;
      private string _ConsentText;
      private Rallato.POAssist.Progress.TxCases.ElectronicConsent _electricConsent;
      private IESignatureDevice _IESignatureDevice;
      private bool _restoreHeight;
      private string[] FontToolKeys;

      private string _pateintName_FMLT;
      public string PateintName_FMLT
      {
         get { return _pateintName_FMLT; }
         set { _pateintName_FMLT = value; }
      }

      /// <summary>
      /// Gets a value indicating whether patient/representative signature was obtained.
      /// </summary>
      /// <returns>True if patient/representative signed the consent.</returns>
      public bool HasPatientSignature
      {
         get { return this.eSignControlPat.HasSignature; }
      }

      /// <summary>
      /// Used to determine if the Signers Name has been entered into the UI
      /// </summary>
      public bool HasPatientName
      {
         get
         {
            if (this.tbPatName.Text.Length > 0)
            {
               return true;
            }
            else
            {
               return false;
            }
         }
      }

      /// <summary>
      /// Gets a value indicating whether practice/provider signature was obtained.
      /// </summary>
      /// <returns>True if practice signed the consent.</returns>
      public bool HasPracticeSignature
      {
         get { return this.eSignControlPrac.HasSignature; }
      }

      /// <summary>
      /// Used to determine if the Signers Name has been entered into the UI
      /// </summary>
      public bool HasPracticeName
      {
         get
         {
            if (this.tbPracName.Text.Length > 0)
            {
               return true;
            }
            else
            {
               return false;
            }
         }
      }

      /// <summary>
      /// Sets focus to the Patient's Name control
      /// </summary>
      public void SetPatientNameFocus()
      {
         this.tbPatName.Focus();
      }

      /// <summary>
      /// Sets focus to the Practice's Name control
      /// </summary>
      public void SetPracticeNameFocus()
      {
         this.tbPracName.Focus();
      }

      public SignedConsentControl()
      {
         FontToolKeys = new[]
         {
            "NormalFontButton",
            "MediumFontButton",
            "LargeFontButton",
            "XLargeFontButton"
         };
         // This call is required by the Windows.Forms Designer.
         InitializeComponent();

         // These functions will fail when in design mode.
         if (!this.DesignMode)
         {
            this.PopulateControl();

            // set the size of the control based off of settings
            uint formWidth = RegFuncs.GetAppSettingsInt("EConsent", "FormWidth", 0);
            // A stored size is applied only if it is larger than the minimum. A value of 0 or
            // missing keeps the designer size.
            if (formWidth > (uint)this.MinimumSize.Width)
               this.Width = (int)formWidth;
            uint formHeight = RegFuncs.GetAppSettingsInt("EConsent", "FormHeight", 0);
            if (formHeight > (uint)this.MinimumSize.Height)
               this.Height = (int)formHeight;
         }

         // This runs even in design mode, outside the guard above.
         ToolStripPendoHelper.InitToolbarManager(ultraToolbarsManager1);
      }

      protected override void InitLayout()
      {
         base.InitLayout();
      }

      void PopulateControl()
      {
         if (null == _electricConsent)
         {
            FormName.Text = string.Empty;
            _ConsentText = string.Empty;
            tbPatName.Text = string.Empty;
            tbRelationship.Text = string.Empty;
         }
         else
         {
            FormName.Text = _electricConsent.FormName;
            _ConsentText = _electricConsent.FormText;
            tbPatName.Text = _pateintName_FMLT;
            tbRelationship.Text = "Self";
         }
         // Set the consent form text into its control on the form.
         this.SetConsentTextControlData();

         // Check to see if a specific eSignature device has been selected.
         // If so, make sure the device is installed and properly configured.
         // If it's not then that device cannot be used as it's selected for
         // exclusive use on this local workstation.
         bool bConnectedDevice = true;
         if (_electricConsent != null)
         {
            // The device is checked only for consents that still need a signature.
            if (!_electricConsent.HasBothSignatures)
            {
               bConnectedDevice = this.GetSigningDevice();
               if (!bConnectedDevice)
               {
                  MessageBox.Show("The selected signature device is not attached to this workstation.", "Pelnero Dental Systems");
               }
            }
         }

         // Finally setup the signature control.
         if (this._electricConsent == null)
         {
            PopulateSignatureControls(null, this.tbPatDate, this.tbPatName, this.eSignControlPat);
            PopulateSignatureControls(null, this.tbPracDate, this.tbPracName, this.eSignControlPrac);
         }
         else
         {
            PopulateSignatureControls(_electricConsent.PatientSignature, this.tbPatDate, this.tbPatName, this.eSignControlPat);
            // The practice name is cleared when there is no practice signature yet. The call below
            // then leaves the box empty and editable.
            if (this._electricConsent.PraticeSignature == null)
            {
               this.tbPracName.Text = string.Empty;
            }
            PopulateSignatureControls(_electricConsent.PraticeSignature, this.tbPracDate, this.tbPracName, this.eSignControlPrac);
         }

         this.ShowHideProviderSignaturePanel();
         this.SetRelationsShipReadOnlyState(true);

         if (_electricConsent == null ||  String.IsNullOrEmpty(_electricConsent.PatientSignerRelationship))
         {
            this.tbRelationship.Text = "Self";
         }
         else
         {
            this.tbRelationship.Text = _electricConsent.PatientSignerRelationship;
         }

         // The zoom sizes are derived from the current text box font. Example: an 8.25 pt base
         // gives about 10.7, 13.2 and 18.2 pt.
         _normalFontSize = rtFormText.Font.Size;
         _mediumFontSize = _normalFontSize * (float)1.3;
         _largerFontSize = _normalFontSize * (float)1.6;
         _xLargeFontSize = _normalFontSize * (float)2.2;

         // Loading a consent raises TextChanged on the name boxes. Resetting the flag here keeps a
         // fresh load from counting as an edit.
         _changed = false;

      }

      private void ShowHideProviderSignaturePanel()
      {
         if (_electricConsent != null)
         {
            this.providerSignaturePanel.Visible = _electricConsent.ShowPracticeSignature;
         }
      }

      /// <summary>
      /// Gets or sets the current consent form shown in the control
      /// </summary>
      [Browsable(false)]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [EditorBrowsable(EditorBrowsableState.Never)]
      public Rallato.POAssist.Progress.TxCases.ElectronicConsent Consent
      {
         get { return _electricConsent; }
         set
         {
            // The form is repopulated only when a different consent object is assigned.
            // Reassigning the same object does not refresh the form.
            if (_electricConsent != value)
            {
               _electricConsent = value;
               PopulateControl();
            }
         }
      }

      /// <summary>
      /// Gets or sets the value indicating whether the user can change the signature of the form.
      /// </summary>
      [Browsable(false)]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [EditorBrowsable(EditorBrowsableState.Never)]
      public bool ReadOnly
      {
         get
         {
            // Only if addnotesbutton is disabled, signature panel is readonly and the controls textboxes readonly property is true do we know this control is readonly
            if ((!this.AddNotesButton.Enabled) && this.tbRelationship.ReadOnly && this.tbPatName.ReadOnly && this.tbPracName.ReadOnly &&
                !this.eSignControlPat.Enabled && !this.eSignControlPrac.Enabled)
            {
               return true;
            }
            return false;
         }
         set
         {
            // Enabling only allows what the consent still permits. Each setter keeps a side locked
            // if that side was signed in the database.
            this.SetAddNotesButtonEnableState(!value);

            //text box readonly properties
            this.SetRelationsShipReadOnlyState(value);
            this.SetPatientNameReadOnlyState(value);

            //Signature panel enable state
            this.SetPatientSignatureEnabledState(!value);

            //text box readonly properties
            this.SetPraticeNameReadOnlyState(value);

            //Signature panel enable state
            this.SetPracticeSignatureEnabledState(!value);
         }
      }

      private void SetAddNotesButtonEnableState(bool enabled)
      {
         if (null == this._electricConsent)
         {
            this.AddNotesButton.Enabled = false;
         }
         else
         {
            // Make sure we do not enable the button if either we want it disabled OR we do want
            // to enable it BUT it is signed from the database..NOTE: we never want to enable it if both signatures are in place
            if (enabled == true)
            {
               // A signed consent never lets notes be added.
               this.AddNotesButton.Enabled = !this._electricConsent.IsSigned;
            }
            else
            {
               this.AddNotesButton.Enabled = false;
            }
         }
         this.AddNotesButton.TabStop = this.AddNotesButton.Enabled;
      }

      private void SetPracticeSignatureEnabledState(bool enabled)
      {
         if (enabled == true)  // As long as it is enabled AND signature does not already exist in database then we want to enable it otherwise not
         {
            if (this._electricConsent != null)
            {
               if (this._electricConsent.PracticeSigned == false)
               {
                  this.eSignControlPrac.Enabled = true;
                  return;
               }
            }
         }
         this.eSignControlPrac.Enabled = false;
      }

      private void SetPatientSignatureEnabledState(bool enabled)
      {
         if (enabled == true)  // As long as it is enabled AND signature does not already exist in database then we want to enable it otherwise no
         {
            if (this._electricConsent!=null)
            {
               if (this._electricConsent.PatientSigned == false)
               {
                  this.eSignControlPat.Enabled = true;
                  return;
               }
            }
         }
         this.eSignControlPat.Enabled = false;
      }

      private void SetRelationsShipReadOnlyState(bool readOnly)
      {
         if (readOnly == true)
         {
            this.tbRelationship.ReadOnly = true;
         }
         else
         {
            if (this._electricConsent != null)
            {
               if (this._electricConsent.PatientSigned == true)
               {
                  this.tbRelationship.ReadOnly = true;
               }
               else
               {
                  this.tbRelationship.ReadOnly = false;
               }
            }
            else
            {
               this.tbRelationship.ReadOnly = false;
            }
         }

         this.tbRelationship.TabStop = !this.tbRelationship.ReadOnly;
      }

      private void SetPatientNameReadOnlyState(bool readOnly)
      {
         if (readOnly == true)
         {
            this.tbPatName.ReadOnly = true;
         }
         else
         {
            if (this._electricConsent != null)
            {
               if (this._electricConsent.PatientSigned == true)
               {
                  this.tbPatName.ReadOnly = true;
               }
               else
               {
                  this.tbPatName.ReadOnly = false;
               }
            }
            else
            {
               this.tbPatName.ReadOnly = false;
            }
         }

         this.tbPatName.TabStop = !this.tbPatName.ReadOnly;
      }

      private void SetPraticeNameReadOnlyState(bool readOnly)
      {
         if (readOnly == true)
         {
            this.tbPracName.ReadOnly = true;
         }
         else
         {
            if (this._electricConsent != null)
            {
               if (this._electricConsent.PracticeSigned == true)
               {
                  this.tbPracName.ReadOnly = true;
               }
               else
               {
                  this.tbPracName.ReadOnly = false;
               }
            }
            else
            {
               this.tbPracName.ReadOnly = false;
            }
         }

         // The provider picker button follows the read-only state of the name box.
         this.tbPracName.ButtonsRight[0].Enabled = !this.tbPracName.ReadOnly;
         this.tbPracName.TabStop = !this.tbPracName.ReadOnly;
      }

      // set the contents of the text control on the form to be the same as the form data text
      internal void SetConsentTextControlData()
      {
         if (_electricConsent != null)
         {
            string sText = _electricConsent.FormText;
            // **** Important:  This must occur before the signature is attempted to be saved.
            try
            {
               // Assigning non-RTF text to Rtf throws. The catch block then shows the same content
               // as plain text and still caches an RtfString.
               this.rtFormText.Rtf = sText;

               // Note: we don't append the text to the text member because we don't want to save the appended notes in the member
               this.rtFormText.AppendText(Environment.NewLine + Environment.NewLine + _electricConsent.CaseInfoNote 
                                          + Environment.NewLine + _electricConsent.Note);
               // Cache the formatted text so this format can be saved later.
               _electricConsent.RtfString = rtFormText.Rtf;
            }
            catch
            {
               this.rtFormText.Clear();
               this.rtFormText.AppendText(sText + Environment.NewLine + Environment.NewLine + _electricConsent.CaseInfoNote
                                          + Environment.NewLine + _electricConsent.Note);

               // Cache the formatted text so this format can be saved later.
               _electricConsent.RtfString = rtFormText.Rtf;
            }
         }
         else
         {
            this.rtFormText.Clear();
         }
      }

      protected override void OnLayout(LayoutEventArgs e)
      {
         base.OnLayout(e);
         LayoutSetupStuff();
      }

      protected override void OnResize(EventArgs e)
      {
         base.OnResize(e);
         LayoutSetupStuff();
      }

      /// <summary>
      /// This function is not supposed to do any validation.  No error checking necessary
      /// as this function is just getting our mean, green controls in place.
      /// </summary>
      void LayoutSetupStuff()
      {
         // OnLayout and OnResize both run this, so every resize moves the panels. Suspending
         // layout batches the moves into one pass.
         this.SuspendLayout();

         // The panels sit side by side only when both minimum widths plus a 10-pixel gap fit in
         // the control width less 15. Example: a 699-wide control gives 684, and 270 + 270 + 10 =
         // 550 < 684, so each panel gets 342.
         int shrink = Math.Abs(this.Width - 15);

         Point startingAddNotesButtonLocation = this.AddNotesButton.Location;
         Point startingPracSignLocation = this.providerSignaturePanel.Location;
         Point startingPatSignLocation = this.patientSignaturePanel.Location;

         if (this.patientSignaturePanel.MinimumSize.Width + this.providerSignaturePanel.MinimumSize.Width + 10 < shrink)
         {
            shrink = shrink / 2;
            // Equal X positions mean the panels are currently stacked. This branch moves them side
            // by side and gives the text box back the height that was taken when they were
            // stacked.
            if (this.providerSignaturePanel.Location.X == this.patientSignaturePanel.Location.X)
            {
               // _restoreHeight is true only after the stacked branch has shrunk the text box.
               // Clearing it here keeps the height from being restored twice.
               if (_restoreHeight == true) // Locations need to reflex vertical placement as well
               {
                  _restoreHeight = false;
                  rtFormText.Height = this.Height - (3 + this.FontSizeDropDownButton.Height + 3 + this.AddNotesButton.Height + 3
                     + patientSignaturePanel.Height + 3 + 3);
               }
               startingAddNotesButtonLocation = new Point(this.AddNotesButton.Location.X, this.rtFormText.Location.Y + this.rtFormText.Height + 5);
               startingPatSignLocation = new Point(this.patientSignaturePanel.Location.X, startingAddNotesButtonLocation.Y + this.AddNotesButton.Height + 5);
            }
            // The provider panel starts just past the half width and on the same row as the
            // patient panel.
            startingPracSignLocation = new Point(shrink + 5, startingPatSignLocation.Y);
         }
         else if (this.providerSignaturePanel.Location.X != this.patientSignaturePanel.Location.X)
         {
            // This shrinks the text box once, by the provider panel height plus 8, to make room
            // for the stacked panel. The shrink happens only if the text box is taller than one
            // panel, so repeated layouts do not keep shrinking it.
            if ((_restoreHeight == false) && (this.rtFormText.Height > this.patientSignaturePanel.Height))
            {
               _restoreHeight = true;
               this.rtFormText.Height -= this.providerSignaturePanel.Height + 8;
            }
            startingAddNotesButtonLocation = new Point(this.AddNotesButton.Location.X, this.rtFormText.Location.Y + this.rtFormText.Height + 5);
            startingPatSignLocation = new Point(this.patientSignaturePanel.Location.X, startingAddNotesButtonLocation.Y + this.AddNotesButton.Height + 5);
            // When stacked, the provider panel goes 5 pixels below the patient panel. Both panels
            // keep the full width here because shrink was not halved.
            startingPracSignLocation = new Point(startingPatSignLocation.X, startingPatSignLocation.Y + this.patientSignaturePanel.Height + 5);
         }
         this.AddNotesButton.Location = startingAddNotesButtonLocation;
         this.patientSignaturePanel.Location = startingPatSignLocation;
         this.providerSignaturePanel.Location = startingPracSignLocation;

         this.providerSignaturePanel.Width = shrink;
         this.patientSignaturePanel.Width = shrink;

         this.ResumeLayout();
      }

      public bool SaveForm()
      {
         return this.SaveConsent();
      }

      private bool ApplySignatureToConsentRecord(bool isPatientSignature, ESignControl.ESignControl control)
      {
         // This function just applys the given signature image to the signature consent object.
         // It does not save anything to the database.
         bool result = true;

         // A signature is attached only when the record has none yet. A signature already stored
         // is never overwritten.
         if ((isPatientSignature && (null == this._electricConsent.PatientSignature)) ||
              ((isPatientSignature == false) && (null == this._electricConsent.PraticeSignature)))
         {
            SignatureRecord sig;
            // _hasPatientSignature and _hasPracticeSignature come from SignatureChanged events. If
            // the signer never drew, nothing is attached.
            if (isPatientSignature && this._hasPatientSignature)
            {
               result = FillSignatureRecord(out sig, tbPatDate.Text, tbPatName.Text, control);
               if (result && (this._electricConsent.PatientSignature == null))
                  this._electricConsent.PatientSignature = sig;
            }
            else if (!isPatientSignature && this._hasPracticeSignature)
            {
               result = this.FillSignatureRecord(out sig, this.tbPracDate.Text, this.tbPracName.Text, control);
               if (result && (this._electricConsent.PraticeSignature == null))
                  this._electricConsent.PraticeSignature = sig;
            }
         }

         // true returns means the record was succesfully applied to a new consent.
         // It will not be returning true if we are updating an existing consent.
         return result;
      }

      private bool SaveConsent()
      {
         bool allOk = true;

         // A new consent is always written, even if nothing changed. An existing one is written
         // only after an edit has set _changed.
         if (this._changed || this._electricConsent.IsNew)
         {
            // _changed is cleared only after the database result is known. A failed update still
            // leaves the control reporting pending changes.
            allOk = false;
            using (Connection conn = Manager.GetNewConnection())
            {
               conn.Open(true);
               // Signatures are applied to the record inside the open connection but before DbAdd
               // or DbUpdate, so they are written in the same transaction.
               this.ApplySignatureToConsentRecord(true, this.eSignControlPat);
               this.ApplySignatureToConsentRecord(false, this.eSignControlPrac);

               this._electricConsent.PatientSignerRelationship = this.tbRelationship.Text;

               if (this._electricConsent.IsNew)
               {
                  if (this._electricConsent.DbAdd(conn).Result == EDBResult.Success)
                  {
                     allOk = true;
                  }
               }
               else
               {
                  // Update Electronic consent object.
                  if (this._electricConsent.DbUpdate(conn).Result == EDBResult.Success)
                  {
                     allOk = true;
                  }
               }

               // The transaction commits only if the add or update returned Ok, and rolls back
               // otherwise.
               if (!allOk)
               {
                  conn.Rollback();
               }
               else
               {
                  conn.Commit();
                  this._changed = false;
               }
               conn.Close();
            }
            // After both signatures are stored, the whole control locks. Otherwise, setting
            // ReadOnly to false re-runs the per-field rules, which still keep fields read-only for
            // a side that was already signed.
            if (this._electricConsent.HasBothSignatures)
            {
               this.ReadOnly = true;
            }
            else
            {
               this.ReadOnly = false; // We need to clear out Note area and Relationship information none-the-less
            }
         }
         return allOk;
      }

      private void AddNotesButton_Click(object sender, EventArgs e)
      {
         // The note is compared after the dialog closes, so cancelling or leaving it unchanged
         // does not mark the form as changed.
         string notes = _electricConsent.Note;

         if (AdditionalNote.Show(this.ParentForm,ref notes) == DialogResult.OK)
         {
            if (notes != _electricConsent.Note)
            {
               this._changed = true;
               _electricConsent.Note = notes;
               SetConsentTextControlData();
            }
         }
      }

      private void eSignControlPat_SignatureChanged(bool HasSignature)
      {
         this._changed = true;
         this._hasPatientSignature = HasSignature;
      }

      private void eSignControlPrac_SignatureChanged(bool HasSignature)
      {
         this._changed = true;
         this._hasPracticeSignature = HasSignature;
      }

      private void tbPatName_TextChanged(object sender, EventArgs e)
      {
         this._changed = true;
      }

      public bool ConsentModified => this._changed;

      public void Print()
      {
         // A signed consent is saved before printing. If that save fails, printing stops so that
         // unsaved changes are not lost.
         if (_electricConsent.IsSigned == true)
         {
            if (this.SaveConsent() == false)
            {
               return;  // Can not lose valid changes
            }
         }
         SignedConsentReport.PrintReport(_electricConsent);
      }

      #region Signature handling code.
      private bool FillSignatureRecord(out SignatureRecord sigRecord, string signedDate, string signerName, ESignControl.ESignControl signControl)
      {
         bool result = false;
         sigRecord = new SignatureRecord();
         // Convert.ToDateTime throws if the date box text is not a parseable date. The date box is
         // read-only and filled with ToShortDateString, so it parses under the same culture.
         sigRecord.SignedDate = Convert.ToDateTime(signedDate);
         sigRecord.SignerName = signerName;

         InkData ink;
         // Without a device, or when the control already holds ink, the data is stored as ink.
         // Only device pixel data is stored as a bitmap.
         if (this._IESignatureDevice == null ||
             signControl.SignatureData is InkData)
         {
            sigRecord.DataType = ESignatureDataType.InkStrokes;
            ink = (InkData)signControl.SignatureData;
         }
         else
         {
            sigRecord.DataType = ESignatureDataType.Bitmap;

            Bitmap bmp;
            try
            {
               bmp = (Bitmap)signControl.SignatureData;  // fix problem occurring when PMTS gets whacked and data gets messed up
            }
            catch
            {
               // A 1x1 placeholder stands in for unreadable device data. Its width of 1 fails the
               // check below, so the record is reported as not filled.
               bmp = new Bitmap(1, 1);
            }
            MemoryStream mem = new MemoryStream();
            bmp.Save(mem, System.Drawing.Imaging.ImageFormat.Bmp);

            ink = new InkData(bmp.Size, mem.ToArray());

         }

         // A record counts as filled only if it has more than 2 bytes of data and is wider than 1
         // pixel. Otherwise the method returns false and the caller attaches no signature.
         if (ink.Data.Length > 2)
         {
            if (ink.Size.Width > 1)
            {
               sigRecord.Data = ink.Data;
               sigRecord.Width = ink.Size.Width;
               sigRecord.Height = ink.Size.Height;
               result = true;
            }
         }

         return result;
      }


      private void PopulateSignatureControls(SignatureRecord signRecord, Control signedDateControl, UltraTextEditor signerNameControl, ESignControl.ESignControl signControl)
      {
         if (null == signRecord) // Name and date need updated for both electronic sig controls (on data not present)
         {
            // An unsigned side always shows today's date from the server clock rather than the
            // local clock.
            signedDateControl.Text = Connection.GetTheServerTime().ToShortDateString();
            signControl.SignatureData = null;
            signControl.Enabled = true;
            signerNameControl.ReadOnly = false;
            signedDateControl.TabStop = true;
         }
         else // Name and date need updated for both electronic sig controls (on data present)
         {
            signedDateControl.Text = signRecord.SignedDate.ToShortDateString();
            signerNameControl.Text = signRecord.SignerName;

            if (signRecord.DataType == ESignatureDataType.InkStrokes)
            {
               InkData inkData = new InkData(new Size(signRecord.Width, signRecord.Height), signRecord.Data);
               signControl.SignatureData = inkData;
            }
            else
            {
               Bitmap bm = this.ConvertSignedDataToBitmap(signRecord);
               signControl.SignatureData = bm;
            }

            // A stored signature makes its side read-only: the pad is disabled and the name is
            // locked.
            signControl.Enabled = false;
            signerNameControl.ReadOnly = true;
            signedDateControl.TabStop = false;
         }

      }

      private Bitmap ConvertSignedDataToBitmap(SignatureRecord signRecord)
      {
         MemoryStream str = new MemoryStream(signRecord.Data);
         Bitmap sigBitmap = null;

         try
         {
            sigBitmap = new Bitmap(str);
         }
         catch (Exception ex)
         {
            System.Console.WriteLine(ex.Message);

            // If the stored bytes cannot be decoded, a blank bitmap of the recorded size is shown
            // instead, with a notice drawn a third of the way down.
            sigBitmap = new Bitmap(signRecord.Width, signRecord.Height);
            Graphics grph = Graphics.FromImage(sigBitmap);
            grph.DrawString("Unable to Display Signature", new System.Drawing.Font("Arial", 12), System.Drawing.Brushes.Black, 0, signRecord.Height / 3);
            grph.Flush();
         }

         return sigBitmap;
      }

      /// <summary>
      /// This function allows the practice name to be selected from a select provider form.
      /// </summary>
      private void PracName_EditorButtonClick(object sender, Infragistics.Win.UltraWinEditors.EditorButtonEventArgs e)
      {
         IProviderControlData pd = SelectProviderStaffForm.LaunchReturnProvider(EUserFilter.All, false);
         if (pd != null)
         {
            // The selected provider data is cast to Provider, so a different implementation of
            // IProviderControlData would throw here.
            this.tbPracName.Text = ((Provider)pd).Name_FMLT;
         }
      }
      #endregion Signature Handling Code

      /// <summary>
      /// This method checks to see if this machine is defined in the database
      /// for use with a particular type of eSignature pad.  If not then it
      /// simply returns false.  If there is one set up for this local computer
      /// then we just want to start the signature relates process.
      /// </summary>
      /// <returns>True if managed PMTS devices are being used on a given workstation and exist, false otherwise</returns>
      internal bool GetSigningDevice()
      {
         SignatureDevice sig = new SignatureDevice();
         bool result = false;

         string deviceId = sig.GetCurrentSigningDeviceId();
         // The device is reset first so that a failed lookup leaves both signature controls using
         // their own input.
         _IESignatureDevice = null;
         // An empty id or "DEFAULT" means no dedicated pad is set, and that counts as success. A
         // configured id succeeds only if its DLL file exists and the device reports that it is
         // connected.
         if (deviceId != String.Empty && deviceId != "DEFAULT")
         {
            string dllPath = sig.GetSigningDeviceDllPath(deviceId);
            if (dllPath != string.Empty && System.IO.File.Exists(dllPath))
            {
               this._IESignatureDevice = sig.CreateDeviceInstance(dllPath);
               if ((this._IESignatureDevice != null) && (_IESignatureDevice.Connected))
               {
                  eSignControlPat.SignatureDevice = _IESignatureDevice;
                  eSignControlPrac.SignatureDevice = _IESignatureDevice;
                  result = true;
               }
            }
         }
         else
         {
            result = true;
         }

         return result;
      }

      private void ultraToolbarsManager1_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
      {
         Font newFont;
         switch (e.Tool.Key)
         {
            case "XLargeFontButton":
               newFont = new Font(rtFormText.Font.Name, this._xLargeFontSize);
               rtFormText.Font = newFont;
               _fontSetting = EConsentFontSetting.XLarge;
               break;
            case "LargeFontButton":
               newFont = new Font(rtFormText.Font.Name, this._largerFontSize);
               rtFormText.Font = newFont;
               _fontSetting = EConsentFontSetting.Large;
               break;
            case "MediumFontButton":
               newFont = new Font(rtFormText.Font.Name, this._mediumFontSize);
               rtFormText.Font = newFont;
               _fontSetting = EConsentFontSetting.Medium;
               break;
            case "NormalFontButton":
               newFont = new Font(rtFormText.Font.Name, this._normalFontSize);
               rtFormText.Font = newFont;
               _fontSetting = EConsentFontSetting.Normal;
               break;
         }
         // The chosen size is persisted on every tool click, including clicks on tools that are
         // not font buttons.
         RegFuncs.WriteAppSettings("EConsent", "FontSetting", (uint)_fontSetting);
      }

      private void SignedConsentControl_Load(object sender, EventArgs e)
      {
         uint fontSetting = RegFuncs.GetAppSettingsInt("EConsent", "FontSetting", 0);
         // An out-of-range stored value is ignored, and the designer default of Normal stays
         // checked. The index maps directly into FontToolKeys, whose order must match the enum.
         if (fontSetting > (uint)EConsentFontSetting.XLarge)
            return;
         _fontSetting = (EConsentFontSetting)fontSetting;
         ((StateButtonTool)ultraToolbarsManager1.Tools[FontToolKeys[(int)_fontSetting]]).Checked = true;
      }
   }
}
