/*
 * Wraps a DCDocument and the attachment it was opened through, passing most IEditableDocument
 * members straight to the document and adding message boxes around locking and saving. Pages
 * assigned through DocumentPages are held locally in _modifiedPages and take the place of the
 * document's own page list and count until they are cleared, saved or discarded. SavePageFile
 * brings these together: it copies the held pages into the document, sends documents without
 * exactly one attachment to DivergeDocumentForm, and otherwise asks the user whether to save or
 * reload. A flag is set during that save or reload so any SavePageFile call made meanwhile returns
 * false at once.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Rallato.Common.Documents;
using Rallato.POAssist.Documents;
using Rallato.Document.CommonUtils.HelperForms;

namespace DocumentCenter
{
    /// <summary>
    /// This class will test for the existance of additional (or missing) attachments for a document
    /// and launch UI and do try common practices to alert and/or fix inconsistencies whenever SaveDocument is called
    /// </summary>
    public class DocumentWithUIWrapper : IEditableDocument
    {
        private DCDocument _document;
        private DCDocumentAttachment _attachment;
        /// <summary>
        /// Null means no local edits, so reads fall through to the document's own pages.
        /// </summary>
        public List<IDocumentPage> _modifiedPages;
        /// <summary>
        /// Only true around the divergence form, the document save and the reload.
        /// </summary>
        private bool _IJustTiggeredTheReload = false;
        public DocumentWithUIWrapper(DCDocumentAttachment attachment)
        {
            _attachment = attachment;
            _document = attachment.Document;
        }

        public DCDocument Document
        {
            get { return _document; }
        }

        /// <summary>
        /// If you modify the pages collection of the document then clear the cache such that the re-request for those pages will
        /// return the proper updated data
        /// </summary>
        public void ClearCachedPageData()
        {
            _document.ClearCachedPageData();
            // Dropping the held pages makes DocumentPages and NumberOfPages read from the document
            // again.
            _modifiedPages = null;
        }
        #region interface IDocument Members

        public int NumberOfPages
        {
            get
            {
                // Keeps the count in step with whichever list DocumentPages returns.
                if (_modifiedPages != null)
                    return _modifiedPages.Count;
                return _document.NumberOfPages;
            }
        }

        public Rallato.Common.Documents.EDocumentFormat DocumentFormat
        {
            get { return _document.DocumentFormat; }
        }

        public List<Rallato.Common.Documents.IDocumentPage> DocumentPages
        {
            get
            {
                if (_modifiedPages != null)
                    return _modifiedPages;
                return _document.DocumentPages;
            }
            // The list is only stored here; the document's pages change only when SavePageFile
            // copies it over, and assigning null reverts to them.
            set { _modifiedPages = value; }
        }
        #endregion

        #region IEditableDocument Members

        public bool DocumentDataCanBeEdited
        {
            get { return _document.DocumentDataCanBeEdited; }
        }

        public bool IsLocked
        {
            get { return _document.IsLocked; }
        }

        public bool DocumentPageModified
        {
            get { return _document.DocumentPageModified; }
            set { _document.DocumentPageModified = value; }
        }

        public IDocumentPage CreateBlankPage()
        {
            return _document.CreateBlankPage();
        }

        public bool LockPageFile()
        {
            if (_document.LockPageFile())
                return true;

            // A failed lock is reported to the user and returned as false.
            MessageBox.Show("This document is being edited on another machine. It may not be edited at this time.", "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            return false;
        }

        public bool SavePageFile()
        {
            if (_IJustTiggeredTheReload)
                return false;

            // Copied first so the document holds the edited pages before either save path below
            // runs.
            if (_modifiedPages != null)
                _document.DocumentPages = _modifiedPages;

            // For example, a document with two attachments, or none, goes to the form; one with
            // exactly one attachment goes to the save prompt.
            if (_document.Attachments.Length != 1)
            {
                _IJustTiggeredTheReload = true;
                EDivergeDocumentResult result = DivergeDocumentForm.LaunchAndSave(_attachment);
                _IJustTiggeredTheReload = false;

                // Failure and cancel return false; every other result returns true, since the form
                // has handled the save itself.
                switch (result)
                {
                    case EDivergeDocumentResult.Diverge_FailedToDiverge:
                        return false;
                    case EDivergeDocumentResult.NotLinked_JustSave:
                    case EDivergeDocumentResult.Relink_JustConsolidated:
                    case EDivergeDocumentResult.Relink_SingleDocAttachedAfter_Diverged:
                        return true;  // these results all resulted in saves that we dont need to worry about here
                    case EDivergeDocumentResult.CancelOperation:
                        return false;
                    default:
                        return true;

                }
            }
            
            // Yes writes the pages; No throws the edits away by reloading.
            if(MessageBox.Show("Save Changes to this document?", "Pelnero Dental Systems",MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                _IJustTiggeredTheReload = true;
                if (_document.SavePageFile() == false)
                {
                    // The flag is cleared before the error box so a later call can try to save
                    // again.
                    _IJustTiggeredTheReload = false;
                    MessageBox.Show("Error saving page data", "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return false;
                }
                _IJustTiggeredTheReload = false;
            }
            else
            {
                _IJustTiggeredTheReload = true;
                // Reloading and clearing the held pages removes the unsaved edits, and the method
                // still returns true.
                _document.Reload();
                _modifiedPages = null;
                _IJustTiggeredTheReload = false;
            }
            return true;
        }

        public void UnlockPageFile()
        {
            _document.UnlockPageFile();
        }

        public void RefreshManager()
        {
            _document.RefreshManager();
        }

        #endregion
    }
}
