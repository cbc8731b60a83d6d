using System;
using System.Drawing;
using System.Windows.Forms;
using Rallato.Common;
using Rallato.ESignControl;
using Rallato.Persist.Core;
using Rallato.PORep;
using Rallato.PORep.Progress;
using Rallato.PORep.Signature;
using Rallato.POAssist;
using Rallato.POAssist.Progress.Items;

namespace Rallato.Controls.ClinicalNotes.Helper_Forms
{
    /// <summary>
    /// Signs a stored clinical note: shows the note, the signing provider and a signature box. Sign stores
    /// the signature (admin.signature), puts its id on the note and adds the line "Signed by ..." at the
    /// note's end; Cancel leaves the note unsigned.
    /// </summary>
    public class SignClinicalNotesForm : Form
    {
        private readonly ClinicalNoteRecord _note;
        private readonly TextBox _noteText = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill };
        private readonly TextBox _signerName = new TextBox { Dock = DockStyle.Top };
        private readonly ESignControl.ESignControl _signature = new ESignControl.ESignControl { Dock = DockStyle.Bottom, Height = 100 };
        private readonly Button _sign = new Button { Text = "Sign", DialogResult = DialogResult.None, Enabled = false };
        private readonly Button _cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };

        public SignClinicalNotesForm(ClinicalNoteContainer clinicalNote, Patient patient, string provId)
        {
            _note = new ClinicalNoteRecord(clinicalNote.Key);
            Text = "Sign Clinical Note - " + patient.Name_LFM;
            Size = new Size(520, 420);
            StartPosition = FormStartPosition.CenterScreen;
            CancelButton = _cancel;

            _noteText.Text = _note.Text;
            var provider = new Provider(provId);
            _signerName.Text = provider.IsValid ? provider.Name_FML : provId;
            _signature.SignatureChanged += hasSignature => _sign.Enabled = hasSignature;
            _sign.Click += (s, e) => SignNote();

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            buttons.Controls.Add(_cancel);
            buttons.Controls.Add(_sign);
            Controls.Add(_noteText);
            Controls.Add(_signerName);
            Controls.Add(_signature);
            Controls.Add(buttons);
        }

        /// <summary>The box's signature, which a signature pad or the mouse puts there.</summary>
        public ESignControl.ESignControl SignatureBox => _signature;

        public static DialogResult Launch(ClinicalNoteContainer clinicalNote, Patient patient, string provId)
        {
            using (var form = new SignClinicalNotesForm(clinicalNote, patient, provId))
            {
                return form.ShowDialog();
            }
        }

        private void SignNote()
        {
            var ink = _signature.SignatureData as InkData;
            var bitmap = _signature.SignatureData as Bitmap;
            if (ink == null && bitmap != null)
            {
                using (var mem = new System.IO.MemoryStream())
                {
                    bitmap.Save(mem, System.Drawing.Imaging.ImageFormat.Bmp);
                    ink = new InkData(bitmap.Size, mem.ToArray());
                }
            }
            var signature = new SignatureRecord
            {
                SignerName = _signerName.Text.Trim(),
                SignedDate = ServerTime.Now,
                DataType = bitmap != null ? ESignatureDataType.Bitmap : ESignatureDataType.InkStrokes,
                Data = ink?.Data,
                Width = ink?.Size.Width ?? 0,
                Height = ink?.Size.Height ?? 0
            };
            if (ink == null || !signature.Insert())
            {
                MessageBox.Show("The signature could not be stored.", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            _note.SignatureId = signature.SignatureId;
            _note.Text = _note.Text + "\r\nSigned by " + signature.SignerName + " on " + signature.SignedDate.ToString("g");
            _note.Update();
            DialogResult = DialogResult.OK;
        }
    }
}
