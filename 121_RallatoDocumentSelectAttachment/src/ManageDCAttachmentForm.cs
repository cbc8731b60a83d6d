/*
 * Shows a checklist of a patient's image and PDF documents and turns the user's check changes into
 * attachment creates and deletes. DCManageAttachmentViewModel loads the documents once and marks
 * each one as included if its id is among the provider's current selections. It then caches that
 * list. The form binds the same list to the grid, whose checkboxes edit IncludeAttachment, and on
 * OK the model compares each item's IncludeAttachment with its InitialInclude. Launch skips the
 * dialog when the list is empty, and the form's window layout is saved and restored through the
 * settings engine.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Rallato.Common.Documents;
using Rallato.Document.SelectAttachment.AttachmentProviders;
using Rallato.POAssist.Documents;
using Rallato.SettingsEngine;

namespace Rallato.Document.SelectAttachment
{
    public partial class ManageDCAttachmentForm:Form,ISettingEngineAware
    {
        private readonly DCManageAttachmentViewModel _model;
        public ManageDCAttachmentForm(DCManageAttachmentViewModel model)
        {
            InitializeComponent();
            _model = model;
            _welvavelControl.SplitDistance = 350;
            // The grid's preview panel shows the selected document in a document viewer.
            _welvavelControl.SetPreviewControl(new Viewer.DocumentViewControl());
        }

        private void OKBtn_Click(object sender, EventArgs e)
        {
            // DialogResult is set to OK before saving, so the dialog reports OK even if
            // SaveSelections fails; that failure only produces a message box.
            this.DialogResult = DialogResult.OK;
            if (!_model.SaveSelections())
            {
                MessageBox.Show("There was an error updating the Document Center attachments.","Pelnero Dental Systems");
            }
            Close();
        }

        public static void Launch(DCManageAttachmentViewModel model)
        {
            var frm = new ManageDCAttachmentForm(model);
            // This first call loads and caches the list, so the Load handler and the grid reuse
            // the same objects.
            if (model.GetDocuments().Count == 0)
            {
                MessageBox.Show("This patient does not have any documents with a file format that can be attached to a claim and sent electronically.",
                    "Document Center",MessageBoxButtons.OK,MessageBoxIcon.Information);
            }
            else
            {
                frm.ShowDialog();
            }
        }

        private void ManageAttachmentForm_Load(object sender, EventArgs e)
        {
            var model = _model.GetDocuments();
            if (model == null || model.Count == 0)
            {
                Close();
                return;
            }

            // Binding the cached list means checkbox edits change the very objects that
            // SaveSelections reads.
            _welvavelControl.SetObjects(_model.GetDocuments());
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
    }

    public class DCManageAttachmentViewModel
    {
        private readonly DCAttachmentProvider _dcAttachProvider;
        private readonly DocumentManager _man;
        /// <summary>
        /// Null until GetDocuments runs, so GetDocuments must be called before SaveSelections.
        /// </summary>
        private List<DCSelectAttachmentDocument> _cachedList;
        public DCManageAttachmentViewModel(DCAttachmentProvider dcAttachProvider)
        {
            _man=new DocumentManager();
            _dcAttachProvider = dcAttachProvider;
        }

        public List<DCSelectAttachmentDocument> GetDocuments()
        {
            // Only the first call loads from the document manager, and later calls return the same
            // list.
            if (_cachedList == null)
            {
                _cachedList=new List<DCSelectAttachmentDocument>();
                var patientId = _dcAttachProvider.GetPatient();
                // Keeps only attachments whose document format is Image or PDF.
                var docs = _man.LoadAttachmentsForEntity(patientId.AttachmentKey).Where(x => x.Document.DocumentFormat == EDocumentFormat.Image ||
                                                                                             x.Document.DocumentFormat == EDocumentFormat.Image ||
                                                                                             x.Document.DocumentFormat == EDocumentFormat.PDF).ToList();
                _cachedList=new List<DCSelectAttachmentDocument>();
                // Selections hold document ids. An item starts checked when its DocumentId is
                // among them, and InitialInclude records that starting state.
                var selections = _dcAttachProvider.GetCurrentSelections();
                foreach (var doc in docs)
                {
                    _cachedList.Add(new DCSelectAttachmentDocument(doc, doc.Key, selections.Contains(doc.Document.DocumentId)));
                }

            }
            return _cachedList;
        }

        public bool SaveSelections()
        {
            // An item that started unchecked and is now checked is created, one that started
            // checked and is now unchecked is deleted, and unchanged items are left alone.
            bool result = _dcAttachProvider.CreateAttachments(_cachedList.Where(x => x.InitialInclude == false && x.IncludeAttachment).ToList());
            // Deletions run only if the creates succeeded, and a false result from either step is
            // returned.
            if (result)
            {
                result = _dcAttachProvider.DeleteAttachments(_cachedList.Where(x => x.InitialInclude && x.IncludeAttachment == false).ToList());
            }
            return result;
        }
    }
}
