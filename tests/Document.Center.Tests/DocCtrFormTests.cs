using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using DocumentCenter;
using Infragistics.Win.UltraWinStatusBar;
using Rallato.Common.Documents;
using Rallato.Document.CommonUtils.CaptureDevices;
using Rallato.Document.CommonUtils.Controls;
using Rallato.POAssist;
using Rallato.POAssist.Documents;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Xunit;

namespace Document.Center.Tests
{
    /// <summary>
    /// The Document Center's main window (105) over the practice database stand-in (db/setup.sh must have run), under Xvfb:
    /// its start on a patient, documents acquired into it, and its filter's status line. Each test uses a patient of its own.
    /// </summary>
    public class DocCtrFormTests : IDisposable
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        private readonly int _patId = 1050000 + new Random().Next(90000);
        private readonly DocCtrForm _form;
        private readonly List<DCDocumentAttachment> _acquired = new List<DCDocumentAttachment>();

        public DocCtrFormTests()
        {
            Sql("INSERT INTO admin.patient (patid, firstname, lastname) VALUES (?, 'Dora', 'Dokument')", _patId);
            Sql("INSERT INTO admin.doccat (name, isreserved, claimrequirementenum, x12defid) SELECT 'X-Rays', false, 0, 0 WHERE NOT EXISTS (SELECT 1 FROM admin.doccat WHERE name = 'X-Rays')");
            _form = new DocCtrForm();
        }

        public void Dispose()
        {
            _form.Dispose();
            foreach (DCDocumentAttachment attachment in _acquired)
                attachment?.Document.DbDelete(null);
            Sql("DELETE FROM admin.patient WHERE patid = ?", _patId);
            Sql("DELETE FROM admin.v_provider WHERE provider_id = ?", "D" + _patId);
        }

        private static void Sql(string sql, params object[] values)
        {
            using (Connection con = Manager.GetNewConnection()) con.ExecuteSQLNonQuery(sql, values.Select((v, i) => new SPParamTuple("@p" + i, v)).ToArray());
        }

        private T Field<T>(string name) => (T)typeof(DocCtrForm).GetField(name, Private).GetValue(_form);

        private object Call(string method, params object[] args) => typeof(DocCtrForm).GetMethod(method, Private).Invoke(_form, args);

        /// <summary>A screen capture handed to the window as its acquisition manager does (no document information asked).</summary>
        private DCDocumentAttachment Acquire()
        {
            var bitmap = new Bitmap(60, 40);
            using (Graphics g = Graphics.FromImage(bitmap)) g.Clear(Color.Red);
            var captured = new CapturedDocument(bitmap, EDocumentFormat.Image, ECapturedObjectDataFormat.DataFormatIsActualObject);
            Call("OnDocumentsAcquired", "Screen Capture", new List<CapturedDocument> { captured });
            DCDocumentAttachment attachment = Field<Rallato.Document.CommonUtils.Import.DCAcqusitionManager>("_acquisitionManager").MostRecentAttachment;
            _acquired.Add(attachment);
            return attachment;
        }

        [Fact]
        public void StartsOnThePatientOfTheCommandLineAndOnlyOnAPatientThatStands()
        {
            Assert.Null(Call("GetEntityFromCommandLine", new object[] { new[] { "/IDabc" } }));
            Assert.Null(Call("GetEntityFromCommandLine", new object[] { new[] { "/ID" + (_patId + 1) } }));

            Call("SelectStartupEntity", new[] { "/ID", _patId.ToString() }, true);

            Assert.Equal("Pelnero Document Center - Dokument, Dora ", _form.Text);
            Assert.True(_form.SinglePatientSelected);
            Assert.Equal(0, Field<DocumentTreeControl>("documentTreeControl1").NodeCount);
        }

        // Started with /ID, Sign Document... opens the sign window for the patient's unsigned document.
        [Fact]
        public void SignDocumentOpensTheSignWindowAfterAStartOnAPatient()
        {
            Call("SelectStartupEntity", new[] { "/ID" + _patId }, true);
            Acquire();
            string opened = null;
            var timer = new System.Windows.Forms.Timer { Interval = 500 };
            timer.Tick += (s, e) =>
            {
                var form = System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().LastOrDefault(f => f != _form);
                if (form == null)
                    return;
                timer.Stop();
                opened = form.GetType().Name;
                form.Close();
            };
            timer.Start();
            var toolbars = Field<Infragistics.Win.UltraWinToolbars.UltraToolbarsManager>("ultraToolbarsManager1");
            Call("ToolbarManager_ToolClick", toolbars, new Infragistics.Win.UltraWinToolbars.ToolClickEventArgs(toolbars.Tools["Sign Document..."], null));
            timer.Dispose();
            Assert.Equal("SignForm", opened);
        }

        [Fact]
        public void AcquiredDocumentIsFiledUnderThePatientListedAndSelected()
        {
            _form.Setup(new Patient(_patId));

            DCDocumentAttachment acquired = Acquire();

            var tree = Field<DocumentTreeControl>("documentTreeControl1");
            DCDocumentAttachment selected = tree.SelectedDocumentAttachments.Single();
            Assert.Equal(acquired.Document.DocumentId, selected.Document.DocumentId);
            Assert.Equal(EAttachmentEntityType.Patient, selected.DocumentAttachmentKey.Type);
            Assert.Equal(_patId, selected.DocumentAttachmentKey.ForiegnKey);
            Assert.Equal(1, tree.NodeCount);
            Assert.Single(new DocumentManager().LoadAttachmentsForEntity(new Patient(_patId).AttachmentKey));
        }

        [Fact]
        public void ProviderChosenShowsTheDocumentsFiledUnderTheProvider()
        {
            Sql("INSERT INTO admin.v_provider (provider_id, last_name, first_name, mi) VALUES (?, 'Molar', 'Paul', '')", "D" + _patId);
            _form.Setup(new Patient(_patId));
            DCDocumentAttachment acquired = Acquire();
            var provider = new Provider("D" + _patId);
            Assert.True(acquired.Document.CreateNewAttachment(provider.AttachmentKey).IsValid);

            // As the provider picker (080's SelectEntityForm) hands its choice to the window's filter.
            Field<DocumentFilter>("_filter").DefaultEntity = provider;

            var tree = Field<DocumentTreeControl>("documentTreeControl1");
            Assert.Equal(1, tree.NodeCount);
            Assert.Equal("By Provider/Staff - All Dates - All Types", Field<UltraStatusBar>("ultraStatusBar1").Text);
            Assert.Equal("Pelnero Document Center - Molar, Paul", _form.Text);
        }

        [Fact]
        public void DeletedSelectedDocumentLeavesTheListAndTheSelection()
        {
            _form.Setup(new Patient(_patId));
            DCDocumentAttachment acquired = Acquire();

            Assert.Equal(EDBResult.Success, acquired.Document.DbDelete(null).Result);

            var tree = Field<DocumentTreeControl>("documentTreeControl1");
            Assert.Empty(tree.SelectedDocumentAttachments);
            Assert.Equal(0, tree.NodeCount);
            _acquired.Clear();
        }

        [Fact]
        public void DocumentAcquiredWithNoEntityShownGoesToTheUnfiledDocuments()
        {
            DCDocumentAttachment acquired = Acquire();

            Assert.Single(new DocumentManager().UnfiledAttachments, a => a.Document.DocumentId == acquired.Document.DocumentId);
            Assert.Empty(Field<DocumentTreeControl>("documentTreeControl1").SelectedDocumentAttachments);
        }

        [Fact]
        public void StatusLineFollowsTheFilterDatesAndTypes()
        {
            _form.Setup(new Patient(_patId));
            var filter = Field<DocumentFilter>("_filter");
            var status = Field<UltraStatusBar>("ultraStatusBar1");
            Assert.Equal("By Patient - All Dates - All Types", status.Text);

            filter.FromDate = new DateTime(2026, 1, 2);
            Assert.Equal("By Patient - " + new DateTime(2026, 1, 2).ToShortDateString() + " to <All> - All Types", status.Text);

            filter.FromDate = DateTime.MinValue;
            filter.ToDate = new DateTime(2026, 3, 4);
            filter.Categories = new DCDocumentCategory[0];
            Assert.Equal("By Patient - <All> to " + new DateTime(2026, 3, 4).ToShortDateString() + " - Selected Types", status.Text);
        }
    }
}
