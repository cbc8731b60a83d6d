/*
 * Shows one document attachment in a preview window on its own STA thread, with at most one
 * preview open at a time through the static _previewDocumentDlg. Launch by id loads the attachment
 * record, loads every attachment for its key, and opens the one whose Key equals the record's
 * AutoIncKey. Launch by attachment brings an existing window forward, or else it builds a new one
 * and runs Go on a new thread. Go fills the viewer and the note panel and then shows the window
 * modally. The static reference is cleared on close, by the Close button and on failure in Go, so
 * the next Launch can open a fresh window. The window layout is saved and reapplied through the
 * "PrevCatDoc" startup settings file.
 */
using System;
using System.Windows.Forms;
using Rallato.Common.Documents;
using Rallato.POAssist.Documents;
using Rallato.SettingsEngine;

namespace Rallato.Document.SelectAttachment
{
    public partial class PreviewSingleDocument:Form,ISettingEngineAware
    {
        /// <summary>
        /// Used to re-run BringDlgToFront on the thread that owns the window.
        /// </summary>
        public delegate void BringToFrontDelegate();

        private DCDocumentAttachment _attachment;
        /// <summary>
        /// The one open preview; null means none is open and Launch may create a new one.
        /// </summary>
        private static PreviewSingleDocument _previewDocumentDlg = null;
        private PreviewSingleDocument(DCDocumentAttachment attachment)
        {
            _attachment = attachment;
            InitializeComponent();
            documentViewControl1.ShowPagesBar = true;
            // The note panel starts collapsed, and Populate opens it when the document has a note.
            splitContainer2.Panel2Collapsed = true;
            documentViewControl1.ShowPagesBar = false;
        }
        public static void Launch(int attachmentId)
        {
            var rec = new PORep.Documents.DocAttachmentRecord();
            // When no record with this id loads, nothing is opened.
            if (rec.Load<PORep.Documents.DocAttachmentRecord>(attachmentId))
            {
                var dbMan = new DocumentManager();
                var attachments = dbMan.LoadAttachmentsForEntity(rec.DocumentAttachmentKey);
                foreach (var attachment in attachments)
                {
                    // If more than one attachment matches, the first opens the window and each
                    // later one only brings that window forward.
                    if (attachment.Key == rec.AutoIncKey)
                    {
                        Launch(attachment);
                    }
                }
            }
        }

        public static void Launch(DCDocumentAttachment attachment)
        {
            // A second Launch while a preview is open does not show the new attachment; it only
            // raises the existing window.
            if (_previewDocumentDlg != null)
            {
                _previewDocumentDlg.BringDlgToFront();
                return;
            }
            // Assigned before the thread starts, so a Launch arriving after this line finds the
            // window and does not create another.
            _previewDocumentDlg = new PreviewSingleDocument(attachment);
            var thread = new System.Threading.Thread(_previewDocumentDlg.Go);
            // A single-threaded apartment is needed for the WinForms window that Go shows.
            thread.SetApartmentState(System.Threading.ApartmentState.STA);
            thread.Start();
        }

        public static void ForceClose()
        {
            var dlg = _previewDocumentDlg;
            if (dlg != null)
            {
                // Close is marshalled through Invoke to the thread that owns the window handle
                // when called from another thread.
                if (dlg.InvokeRequired)
                {
                    dlg.Invoke(new MethodInvoker(dlg.Close));
                }
                else
                {
                    dlg.Close();
                }
            }
        }

        private void BringDlgToFront()
        {
            if (_previewDocumentDlg != null)
            {
                if (_previewDocumentDlg.InvokeRequired)
                {
                    // Re-enters this method on the window's own thread, where the else branch
                    // runs.
                    this.Invoke(new BringToFrontDelegate(BringDlgToFront), null);
                }
                else
                {
                    // Setting TopMost on and then off raises the window above others without
                    // leaving it pinned on top.
                    _previewDocumentDlg.TopMost = true;
                    _previewDocumentDlg.TopMost = false;
                }
            }
        }

        private void OKBtn_Click(object sender, EventArgs e)
        {
            // Saves the window layout before closing so that Populate can reapply it on the next
            // preview.
            SettingsEngine.SettingsEngine.GenerateSettingFile(this, "PrevCatDoc", ESettingFileType.Startup, "");
            // Detaches the document from the viewer before the window closes.
            documentViewControl1.Document = null;
            Close();
            _previewDocumentDlg = null;
        }
        private void Populate(DCDocumentAttachment attachment)
        {
            var doc = attachment.Document;
          
                // The note panel is shown only for a document with a non-empty Note; a null
                // document or an empty note keeps it collapsed.
                if (doc != null)
                {
                    if (doc.Note != null && doc.Note.Length > 0)
                    {
                        splitContainer2.Panel2Collapsed = false;
                    }
                    else
                    {
                        splitContainer2.Panel2Collapsed = true;
                    }
                }
                else
                {
                    splitContainer2.Panel2Collapsed = true;
                }

                documentViewControl1.Document = doc;



            // Reapplies the layout saved by the Close button.
            SettingsEngine.SettingsEngine.ApplySettingFile(this, "PrevCatDoc", ESettingFileType.Startup, "");
            var attachmentEntity = string.Empty;
            // If reading the entity's title-bar name throws, the title ends with just the closing
            // quote. A document described as Bitewing gives Document Center "Bitewing" for
            // followed by the name, or just Document Center "Bitewing".
            try
            {
                attachmentEntity = "\" for " + attachment.Entity.Name_TitleBar;
            }
            catch (Exception ex)
            {
                attachmentEntity = "\"";
                Console.WriteLine("[W]Error previewing single file :" + ex.Message);
            }
            this.Text = "Document Center \"" + doc.Description + attachmentEntity;
        }

        private void Go()
        {
            try
            {
                Populate(_attachment);

                // ShowDialog blocks this worker thread until the window closes.
                ShowDialog();
            }
            catch (Exception ex)
            {
                Console.WriteLine("Unhandle exception caught in document.SelectAttachment.PreviewSingleDocument. : " + ex.Message);
                DialogResult = DialogResult.Abort;
                // Clearing the static reference lets a later Launch open a new window after a
                // failure.
                _previewDocumentDlg = null;
            }

        }

        public SettingsArray GetSaveSettings()
        {
            var settings=new SettingsArray();
            settings.AddFormInfo(this, true, false);
            return settings;
        }

        public void ApplySavedSettings(SettingInfo info, SettingsArray settings)
        {
           settings.ApplyFormInfo(this);
        }

        private void PreviewSingleDocument_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Runs on every close, including ForceClose, so the next Launch creates a new window.
            _previewDocumentDlg = null;
        }

        internal class AttachmentDisplayClass:IComparable
        {
            internal AttachmentDisplayClass(DCDocumentAttachment attachment)
            {
                Attachment=attachment;
            }

            internal DCDocumentAttachment Attachment { get; set; }

            public override string ToString()
            {
                var result = Attachment.Document.GetNodeDescription;
                // The page count is added only for documents with more than one page, for example
                // "  [3 pages]".
                if (Attachment.Document.NumberOfPages > 1)
                {
                    result += "  [" + Attachment.Document.NumberOfPages.ToString() + " pages]";
                }
                return result;
            }

            public int CompareTo(object obj)
            {
                if (obj is AttachmentDisplayClass)
                {
                    // The other item's date is compared with this one's, so a sort puts later
                    // reference dates first.
                    return (obj as AttachmentDisplayClass).Attachment.Document.ReferenceDate.CompareTo(
                        Attachment.Document.ReferenceDate);
                }
                // Any object that is not an AttachmentDisplayClass compares as equal.
                return 0; //same
            }
        }
    }


}
