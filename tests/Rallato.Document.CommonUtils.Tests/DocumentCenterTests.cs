using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Rallato.Common.Documents;
using Rallato.Common.Security;
using Rallato.Document.CommonUtils.CaptureDevices;
using Rallato.Document.CommonUtils.Controls;
using Rallato.Document.CommonUtils.Export;
using Rallato.Document.CommonUtils.HelperForms;
using Rallato.Document.CommonUtils.HelperForms.SetupForms;
using Rallato.Document.CommonUtils.Import;
using Rallato.Document.CommonUtils.Settings;
using Rallato.POAssist;
using Rallato.POAssist.Documents;
using Xunit;

namespace Rallato.Document.CommonUtils.Tests
{
    /// <summary>
    /// The Document Center's jobs through 080's own code on the database stand-in (db/setup.sh must have run):
    /// acquire, list, attach and unfile, merge, export. Each test files its documents under a patient id of its own.
    /// </summary>
    public class DocumentCenterTests : IDisposable
    {
        private readonly DocumentManager _manager = new DocumentManager();
        private readonly int _patientId = 3000000 + (Guid.NewGuid().GetHashCode() & 0x7ffffff) % 1000000;
        private readonly Patient _patient;
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "dctest" + Guid.NewGuid().ToString("N"));

        public DocumentCenterTests()
        {
            Directory.CreateDirectory(_dir);
            Sql("INSERT INTO admin.patient (patid, lastname, firstname) VALUES (?, 'Doccenter', 'Test')");
            _patient = new Patient(_patientId);
        }

        private void Sql(string sql)
        {
            using (var con = Rallato.Persist.Core.Manager.GetNewConnection())
                con.ExecuteSQLNonQuery(sql, new[] { new Rallato.Persist.Common.SPParamTuple("@id", _patientId) });
        }

        public void Dispose()
        {
            foreach (DCDocumentAttachment attachment in _manager.LoadAttachmentsForEntity(_patient.AttachmentKey))
                attachment.Document.DbDelete(null);
            Sql("DELETE FROM admin.patient WHERE patid = ?");
            Directory.Delete(_dir, true);
        }

        private string Png(string name, Color color)
        {
            string file = Path.Combine(_dir, name);
            using (var bitmap = new Bitmap(40, 30))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                    g.Clear(color);
                bitmap.Save(file, System.Drawing.Imaging.ImageFormat.Png);
            }
            return file;
        }

        private DCDocumentAttachment ImageDocument(params string[] files)
        {
            DCDocumentAttachment attachment;
            Assert.Equal(EDBResult.Success, _manager.CreateNewImageDocument(files.ToList(), _patient.AttachmentKey, null, out attachment, "x-ray", EImageOrientation.Normal).Result);
            return attachment;
        }

        [Fact]
        public void ScreenCaptureIsFiledUnderThePatientAndListedByTheFilter()
        {
            var acquire = new StandardAcqusitionManager(null);
            var capture = new CapturedDocument(new Bitmap(Png("screen.png", Color.Red)), EDocumentFormat.Image, ECapturedObjectDataFormat.DataFormatIsActualObject);

            Assert.Equal(EDocumentAcquisitionResult.Success, acquire.CreateNewDocuments("Screen Capture", new List<CapturedDocument> { capture }, _patient, _manager));

            var filter = new DocumentFilter(_manager, EAttachmentEntityType.Patient) { DefaultEntity = _patient };
            DCDocumentAttachment listed = filter.GetFilteredAttachments(filter.FilteredEntities.Single()).Single();
            Assert.Equal(EDocumentFormat.Image, listed.Document.DocumentFormat);
            Assert.Equal(1, listed.Document.DocumentPages.Count);
            Assert.True(File.Exists(listed.Document.ZFileName));
            Assert.Equal(listed.Document.DocumentId, acquire.MostRecentAttachment.Document.DocumentId);
        }

        [Fact]
        public void AttachingToAnotherEntityAndUnfilingMoveTheDocument()
        {
            DCDocumentAttachment attachment = ImageDocument(Png("a.png", Color.Blue));
            var employer = new DocumentAttachmentKey { Type = EAttachmentEntityType.Employer, ForiegnKey = _patient.PatientId };

            Assert.True(attachment.Document.CreateNewAttachment(employer).IsValid);
            Assert.True(attachment.Document.EntityIsAttachedToDocument(employer, null));
            Assert.Equal(2, attachment.Document.Attachments.Length);

            Assert.Equal(EDBResult.Success, attachment.Document.Unfile().Result);
            Assert.Empty(_manager.LoadAttachmentsForEntity(_patient.AttachmentKey));
            DCDocumentAttachment unfiled = _manager.UnfiledAttachments.Single(a => a.Document.DocumentId == attachment.Document.DocumentId);

            // Filing it again under the patient (drag from the unfiled list onto the patient).
            Assert.Equal(EDBResult.Success, unfiled.RassignUnfiledDocument(_patient, null).Result);
            Assert.Single(_manager.LoadAttachmentsForEntity(_patient.AttachmentKey));
        }

        [Fact]
        public void MergingAppendsThePagesAndDeletesTheSourceButNotIntoASignedDocument()
        {
            DCDocumentAttachment target = ImageDocument(Png("1.png", Color.Red));
            DCDocumentAttachment source = ImageDocument(Png("2.png", Color.Green), Png("3.png", Color.Blue));

            Assert.Equal(EDBResult.Success, target.Document.MergeDocuments(new List<DCDocument> { source.Document }).Result);
            target.Document.Reload();
            Assert.Equal(3, target.Document.NumberOfPages);
            Assert.Equal(3, target.Document.DocumentPages.Count);
            Assert.False(new DCDocumentRecordProbe(source.Document.DocumentId).Exists);

            var signature = new Rallato.PORep.Signature.SignatureRecord { SignerName = "Test", Data = new byte[] { 1 }, Width = 1, Height = 1 };
            Assert.True(signature.Insert());
            Assert.Equal(EDBResult.Success, target.SignAttachment(signature).Result);
            DCDocumentAttachment other = ImageDocument(Png("4.png", Color.Black));
            target.Document.Reload();
            Assert.True(target.Document.IsLocked);
            Assert.NotEqual(EDBResult.Success, target.Document.MergeDocuments(new List<DCDocument> { other.Document }).Result);
            Assert.NotEqual(EDBResult.Success, target.DbDelete().Result);
            signature.Delete();
        }

        [Fact]
        public void ExportForAnElectronicAttachmentWritesEveryPageAsJpeg()
        {
            DCDocumentAttachment attachment = ImageDocument(Png("p1.png", Color.Red), Png("p2.png", Color.Blue));
            string exportDir = Path.Combine(_dir, "out");
            Directory.CreateDirectory(exportDir);

            Assert.Equal((int)EEformRes.rSUCCESS, Exporter.SaveToFileForEAttachment(exportDir, "claim.jpg", attachment.Document, 80, 60));
            // The exporter joins the folder with a backslash; under Mono, GDI+ keeps it in the file's name.
            Assert.Equal(2, Directory.GetFiles(_dir, "*", SearchOption.AllDirectories).Count(f => f.EndsWith("claim-1.jpg") || f.EndsWith("claim-2.jpg")));

            var empty = new DCDocument(new Rallato.PORep.Documents.DCDocumentRecord { DocumentFormat = EDocumentFormat.Image });
            Assert.Equal((int)EEformRes.rNO_DATA, Exporter.SaveToFileForEAttachment(exportDir, "none", empty, 80, 60));
        }

        [Fact]
        public void AStoredLeaveForAllStillWritesAFileThatIsNotThereYet()
        {
            DCDocumentAttachment attachment = ImageDocument(Png("e.png", Color.Red));
            var exporter = new Exporter(attachment.Document) { IsFolderSelectionAllowed = false, ExportDirectory = _dir, ExportImageFormat = EImageExportFormat.Png, OverwriteFileAction = OverwriteFileAction.Leave };

            exporter.Export();

            Assert.True(File.Exists(exporter.ExportFullFileName));
        }

        [Fact]
        public void RemovingEveryAttachmentWithDeleteDocumentDeletesTheDocument()
        {
            DCDocumentAttachment attachment = ImageDocument(Png("r.png", Color.Red));
            attachment.Document.CreateNewAttachment(new DocumentAttachmentKey { Type = EAttachmentEntityType.Employer, ForiegnKey = _patient.PatientId });
            var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
            var form = (ModifyAttachmentForm)Activator.CreateInstance(typeof(ModifyAttachmentForm), true);
            typeof(ModifyAttachmentForm).GetMethod("Populate", flags).Invoke(form, new object[] { attachment.Document, _manager });
            var list = typeof(ModifyAttachmentForm).GetField("attachmentListControl1", flags).GetValue(form);
            var tree = (TreeView)typeof(AttachmentListControl).GetField("ultraTree1", flags).GetValue(list);
            foreach (TreeNode group in tree.Nodes)
                foreach (Infragistics.Win.UltraWinTree.UltraTreeNode node in group.Nodes)
                    node.Selected = true;
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                RadioMessageBox box = Application.OpenForms.OfType<RadioMessageBox>().FirstOrDefault();
                if (box == null)
                    return;
                timer.Stop();
                ((RadioButton)typeof(RadioMessageBox).GetField("_radioTwo", flags).GetValue(box)).Checked = true;
                box.DialogResult = DialogResult.OK;
            };
            timer.Start();

            typeof(ModifyAttachmentForm).GetMethod("RemoveAttachmentButton_Click", flags).Invoke(form, new object[] { null, EventArgs.Empty });

            Assert.False(new DCDocumentRecordProbe(attachment.Document.DocumentId).Exists);
        }

        [Fact]
        public void AcquisitionDefaultsShowTheSavedDocumentType()
        {
            DCDocumentCategory saved = _manager.CreateNewCategory("Type " + _patientId, 0, false);
            const string section = @"DocCenter\AqcuireDeviceDefaults\Import From File";
            Rallato.Shared.Nondb.RegFuncs.WriteAppSettings(section, "CATEGORY", saved.Name);
            try
            {
                var acquire = new DCAcqusitionManager(null);
                using (var form = new DeviceDefaultSetupForm(acquire, _manager, acquire.FindDeviceByName("Import From File")))
                {
                    var combo = (ComboBox)typeof(DeviceDefaultSetupForm).GetField("defaultDocumentTypeComboBox", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(form);
                    Assert.Equal(saved.Key, (combo.SelectedItem as DCDocumentCategory)?.Key);
                }
            }
            finally
            {
                Rallato.Shared.Nondb.RegFuncs.DeleteRegistryObject(section, "CATEGORY");
                saved.DbDelete();
            }
        }

        [Fact]
        public void AScannerWhoseOlderSettingTurnedQuickScanOffKeepsTheMakersDialog()
        {
            const string device = "Legacy Scanner";
            const string section = @"DocCenter\AqcuireDeviceDefaults\" + device;
            Rallato.Shared.Nondb.RegFuncs.WriteAppSettings(section, "QUICKSCAN", false);
            try
            {
                Type defaults = typeof(DCAcqusitionManager).Assembly.GetType("Rallato.Document.CommonUtils.Import.DCDeviceDefaults");
                object loaded = Activator.CreateInstance(defaults, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new object[] { device, _manager }, null);
                Assert.Equal(EScannerAcquireMode.UseOEMScan, defaults.GetProperty("ScannerAcquireMode", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(loaded));
            }
            finally
            {
                Rallato.Shared.Nondb.RegFuncs.DeleteRegistryObject(section, "QUICKSCAN");
            }
        }

        [Fact]
        public void PasteUnderTheImageRestrictionTakesOnlyTheImageFiles()
        {
            string text = Path.Combine(_dir, "note.txt");
            File.WriteAllText(text, "note");
            var files = new System.Collections.Specialized.StringCollection { Png("paste.png", Color.Red), text };
            Clipboard.SetFileDropList(files);
            var clipboard = new ClipboardCapture { CheckRightRestriction = (EPermission)(-1), AllowMultipleSelection = true };
            List<CapturedDocument> pasted = null;
            clipboard.DocumentsAcquiredHandler += (device, documents) => pasted = documents;

            clipboard.DoDeviceAcquire();

            Assert.Equal(EDocumentFormat.Image, pasted.Single().EDocumentFormat);
        }

        [Fact]
        public void EnterOnANamedZoomKeepsIt()
        {
            using (var zoom = new PreviewZoomCombo())
            {
                zoom.SelectedPreviewZoom = new ZoomPreviewFactor(EZoomPreviewType.WholeDocument);
                ComboBox combo = zoom.Controls.OfType<ComboBox>().Single();
                typeof(Control).GetMethod("OnKeyUp", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(combo, new object[] { new KeyEventArgs(Keys.Enter) });

                Assert.Equal(new ZoomPreviewFactor(EZoomPreviewType.WholeDocument).ToString(), combo.Text);
            }
        }

        private class DCDocumentRecordProbe
        {
            public DCDocumentRecordProbe(int docId)
            {
                Exists = new Rallato.PORep.Documents.DCDocumentRecord(docId).DocId == docId;
            }

            public bool Exists { get; }
        }
    }
}
