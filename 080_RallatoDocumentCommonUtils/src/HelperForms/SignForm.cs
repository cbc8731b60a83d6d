/*
 * Captures a signature for a document attachment and stores it. Launch requires the edit
 * permission and refuses when the page file is locked for editing. Populate then fills in the
 * signer name and the time, and OK is enabled only once the signature control reports a signature.
 * After OK, ApplySignature packs the ink strokes or bitmap into a SignatureRecord, inserts it, and
 * links it to the attachment, deleting the record again if linking fails. For an already locked
 * document, the warning is hidden and a button for viewing existing signatures is shown.
 */
namespace Rallato.Document.CommonUtils.HelperForms
{
    using Rallato.Common.Security;
    using Rallato.Controls;
    using Rallato.Document.CommonUtils.Controls;
    using Rallato.ESignControl;
    using Rallato.PORep.Signature;
    using Rallato.Shared.Legacy;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Windows.Forms;
    using Rallato.Persist.Core;
    using Rallato.Common;
    using Rallato.POAssist;
    using Rallato.POAssist.Documents;

    public class SignForm : RallatoForm
    {
        private AttachmentSignatureControl attachmentSignatureControl1;
        private Button viewSignaturesButton;
        private Button theCancelButton;
        private Button theOKButton;
        private System.ComponentModel.IContainer components;
        private Label warningLabel;
        /// <summary>
        /// Set by Populate and used by the view-signatures button.
        /// </summary>
        private DCDocumentAttachment m_attachment;

        /// <summary>
        /// Private, so forms are created only through Launch, which also calls Populate.
        /// </summary>
        private SignForm()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Raised by the signature control, so OK stays disabled while nothing is signed.
        /// </summary>
        private void attachmentSignatureControl1_SignatureChanged(bool HasSignature)
        {
            this.theOKButton.Enabled = HasSignature;
        }

        /// <summary>
        /// Returns true only when the record was inserted and SignAttachment reported Success. If
        /// SignatureData is neither InkData nor Bitmap, Data stays null and nothing is saved.
        /// Launch does not use the return value.
        /// </summary>
        private bool ApplySignature(DCDocumentAttachment attachment)
        {
            bool flag = false;
            SignatureRecord item = new SignatureRecord();
            item.SignedDate = ServerTime.Now;
            if (this.attachmentSignatureControl1.SignatureData is Rallato.ESignControl.InkData)
            {
                Rallato.ESignControl.InkData signatureData = (Rallato.ESignControl.InkData) this.attachmentSignatureControl1.SignatureData;
                item.Data = signatureData.Data;
                item.Width = signatureData.Size.Width;
                item.Height = signatureData.Size.Height;
                item.DataType = Rallato.Common.ESignatureDataType.InkStrokes;
            }
            else if (this.attachmentSignatureControl1.SignatureData is Bitmap)
            {
                Bitmap bitmap = (Bitmap) this.attachmentSignatureControl1.SignatureData;
                MemoryStream stream = new MemoryStream();
                // The bitmap is stored as BMP bytes together with its pixel width and height.
                bitmap.Save(stream, ImageFormat.Bmp);
                item.Data = stream.ToArray();
                item.Width = bitmap.Width;
                item.Height = bitmap.Height;
                item.DataType = Rallato.Common.ESignatureDataType.Bitmap;
            }
            item.SignerName = this.attachmentSignatureControl1.SignatureName;
            // The && order skips Insert when there are no signature bytes. SignAttachment runs
            // only after a successful Insert.
            if (((item.Data != null) && (item.Data.Length != 0)) && item.Insert())
            {
                if (attachment.SignAttachment(item).Result == EDBResult.Success)
                {
                    flag = true;
                }
                else
                {
                    // Removes the just-inserted record so it is not left without an attachment
                    // when linking fails.
                    item.Delete();
                    MessageBox.Show("Error: Unable to apply signature to attachment", "Example Practice Software", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            return flag;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        public static void Launch(DCDocumentAttachment attachment)
        {
            // When CheckRights returns false, nothing further happens here.
            if (Password.CheckRights(EPermission.DocCenterAttachmentsEdit))
            {
                if (attachment.Document.PageFileIsLocked(true))
                {
                    MessageBox.Show("Document is currently being edited, it may not be signed at this time.", "Example Practice Software", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else
                {
                    SignForm form = new SignForm();
                    form.Populate(attachment);
                    // The signature is saved only on OK; Cancel discards whatever was drawn.
                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        form.ApplySignature(attachment);
                    }
                }
            }
        }

        private void InitializeComponent()
        {
            this.warningLabel = new Label();
            this.viewSignaturesButton = new Button();
            this.theOKButton = new Button();
            this.theCancelButton = new Button();
            this.attachmentSignatureControl1 = new AttachmentSignatureControl();
            base.SuspendLayout();
            this.warningLabel.BorderStyle = BorderStyle.FixedSingle;
            this.warningLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Italic, GraphicsUnit.Point, 0);
            this.warningLabel.Location = new Point(9, 0x7a);
            this.warningLabel.Name = "warningLabel";
            this.warningLabel.Size = new Size(0xfb, 0x1c);
            this.warningLabel.TabIndex = 1;
            this.warningLabel.Text = "WARNING:  Adding a signature will prohibit\r\nany editing of the Document Information";
            this.viewSignaturesButton.Enabled = false;
            this.viewSignaturesButton.Location = new Point(9, 0x7f);
            this.viewSignaturesButton.Name = "viewSignaturesButton";
            this.viewSignaturesButton.Size = new Size(0x75, 0x17);
            this.viewSignaturesButton.TabIndex = 2;
            this.viewSignaturesButton.Text = "&View Signatures...";
            this.viewSignaturesButton.UseVisualStyleBackColor = true;
            this.viewSignaturesButton.Visible = false;
            this.viewSignaturesButton.Click += new EventHandler(this.viewSignaturesButton_Click);
            this.theOKButton.DialogResult = DialogResult.OK;
            this.theOKButton.Enabled = false;
            this.theOKButton.Location = new Point(302, 0x7f);
            this.theOKButton.Name = "theOKButton";
            this.theOKButton.Size = new Size(0x4e, 0x17);
            this.theOKButton.TabIndex = 3;
            this.theOKButton.Text = "OK";
            this.theOKButton.UseVisualStyleBackColor = true;
            this.theCancelButton.DialogResult = DialogResult.Cancel;
            this.theCancelButton.Location = new Point(0x183, 0x7f);
            this.theCancelButton.Name = "theCancelButton";
            this.theCancelButton.Size = new Size(0x4d, 0x17);
            this.theCancelButton.TabIndex = 4;
            this.theCancelButton.Text = "Cancel";
            this.theCancelButton.UseVisualStyleBackColor = true;
            this.attachmentSignatureControl1.Location = new Point(6, 2);
            this.attachmentSignatureControl1.MinimumSize = new Size(0x127, 0x67);
            this.attachmentSignatureControl1.Name = "attachmentSignatureControl1";
            this.attachmentSignatureControl1.ReadOnly = false;
            this.attachmentSignatureControl1.SignatureName = string.Empty;
            this.attachmentSignatureControl1.SignatureTime = new DateTime(0x7d7, 5, 5, 0x10, 0x24, 0x34, 0xda);
            this.attachmentSignatureControl1.Size = new Size(0x1cf, 0x75);
            this.attachmentSignatureControl1.TabIndex = 0;
            this.attachmentSignatureControl1.SignatureChanged += new SignatureChangedHandler(this.attachmentSignatureControl1_SignatureChanged);
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.BackColor = Color.Transparent;
            base.ClientSize = new Size(0x1d9, 0x9d);
            base.ControlBox = false;
            base.Controls.Add(this.theCancelButton);
            base.Controls.Add(this.theOKButton);
            base.Controls.Add(this.viewSignaturesButton);
            base.Controls.Add(this.warningLabel);
            base.Controls.Add(this.attachmentSignatureControl1);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "SignForm";
            base.ShowIcon = false;
            base.ShowInTaskbar = false;
            this.Text = "Sign Document";
            base.ResumeLayout(false);
        }

        private void Populate(DCDocumentAttachment attachment)
        {
            // An unlocked document shows the warning that signing prohibits editing. A locked one
            // instead gets the enabled, visible view-signatures button.
            bool isLocked = attachment.Document.IsLocked;
            this.m_attachment = attachment;
            this.warningLabel.Visible = !isLocked;
            this.viewSignaturesButton.Enabled = isLocked;
            this.viewSignaturesButton.Visible = isLocked;
            // Only Provider and Patient entities prefill the signer name. Other entity types keep
            // the designer's empty name.
            if (attachment.Entity is Provider)
            {
                this.attachmentSignatureControl1.SignatureName = ((Provider) attachment.Entity).Name_FMLT;
            }
            else if (attachment.Entity is Patient)
            {
                this.attachmentSignatureControl1.SignatureName = ((Patient) attachment.Entity).Name_FMLT;
            }
            // Replaces the fixed time set in InitializeComponent with the current server time.
            this.attachmentSignatureControl1.SignatureTime = ServerTime.Now;
        }

        private void viewSignaturesButton_Click(object sender, EventArgs e)
        {
            ViewSignaturesForm.Launch(this.m_attachment.Document);
        }
    }
}
