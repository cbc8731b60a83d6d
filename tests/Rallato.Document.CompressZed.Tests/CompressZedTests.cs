using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using Rallato.Document.CompressZed;
using Rallato.POAssist.Documents;
using Rallato.PORep.Misc;
using Rallato.Persist.Core;
using Xunit;

namespace Rallato.Document.CompressZed.Tests
{
    /// <summary>The Document Center maintenance forms over the practice database stand-in (db/setup.sh must have run), under Xvfb.</summary>
    public class CompressZedTests
    {
        /// <summary>Document rows with ids above any other run's; the page files get the given extensions (null: no file, "bad": not a zip of images).</summary>
        private static int[] NewDocuments(params string[] kinds)
        {
            int first = 93000000 + new Random().Next(900000) * 10;
            using (Connection con = Manager.GetNewConnection())
            {
                for (int i = 0; i < kinds.Length; i++)
                {
                    con.ExecuteSQLNonQuery("INSERT INTO admin.document (docid, descript, docfmt, pages) VALUES (?, ?, 1, 1)", new Rallato.Persist.Common.SPParamTuple("@id", first + i), new Rallato.Persist.Common.SPParamTuple("@descript", "scan " + i));
                    if (kinds[i] == null) continue;
                    string file = Path.ChangeExtension(new DCDocument(null, first + i).ZFileName, kinds[i] == "bad" ? ".ZENI" : kinds[i]);
                    Directory.CreateDirectory(Path.GetDirectoryName(file.Replace('\\', '/')));
                    using (ZipArchive zip = ZipFile.Open(file, ZipArchiveMode.Create))
                    using (Stream s = zip.CreateEntry(kinds[i] == "bad" ? "page.txt" : "page.png").Open())
                    {
                        if (kinds[i] == "bad") s.WriteByte(42);
                        else using (var bmp = new Bitmap(20, 10)) bmp.Save(s, ImageFormat.Png);
                    }
                }
            }
            OptionsRecord.SetOptionsValue("Document.EncryptPoint", "LastDocumentId", first - 1);
            return Enumerable.Range(first, kinds.Length).ToArray();
        }

        private static void Remove(int[] ids)
        {
            using (Connection con = Manager.GetNewConnection())
            {
                foreach (int id in ids)
                {
                    string file = new DCDocument(null, id).ZFileName;
                    if (File.Exists(file)) File.Delete(file);
                    con.ExecuteSQLNonQuery("DELETE FROM admin.document WHERE docid = ?", new Rallato.Persist.Common.SPParamTuple("@id", id));
                }
            }
        }

        private static string[] Entries(int id)
        {
            using (ZipArchive zip = ZipFile.OpenRead(new DCDocument(null, id).ZFileName))
                return zip.Entries.Select(e => e.Name).ToArray();
        }

        /// <summary>Runs the form; every 200 ms hands it to poll, which returns true when done, and answers a message box with OK.</summary>
        private static void Run(Form form, Func<Form, bool> poll)
        {
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                    if (f != form) f.Controls.OfType<Button>().FirstOrDefault(b => b.Text == "OK")?.PerformClick();
                if (poll(form)) { timer.Stop(); form.Close(); }
            };
            timer.Start();
            Application.Run(form);
            timer.Dispose();
        }

        [Fact]
        public void CompressionRewritesImagePagesAsJpegAndResetsTheResumePoint()
        {
            int[] ids = NewDocuments(".ZENI", null);
            try
            {
                Run(new CompressionForm(true, false, "new password"), f => f.IsDisposed || !f.Visible);
                Assert.Equal(new[] { "page.jpg" }, Entries(ids[0]));
                Assert.Equal(0, OptionsRecord.GetOptionsValue("Document.EncryptPoint", "LastDocumentId", -1));
            }
            finally { Remove(ids); }
        }

        [Fact]
        public void ReEncryptingOnlyZedFilesLeavesZeniFilesAlone()
        {
            int[] ids = NewDocuments(".ZENI", ".ZED");
            try
            {
                DateTime zeni = File.GetLastWriteTimeUtc(new DCDocument(null, ids[0]).ZFileName);
                System.Threading.Thread.Sleep(1100);
                Run(new CompressionForm(false, true, "new password"), f => f.IsDisposed || !f.Visible);
                Assert.Equal(zeni, File.GetLastWriteTimeUtc(new DCDocument(null, ids[0]).ZFileName));
                Assert.True(File.GetLastWriteTimeUtc(new DCDocument(null, ids[1]).ZFileName) > zeni);
                Assert.Equal(new[] { "page.png" }, Entries(ids[1]));
            }
            finally { Remove(ids); }
        }

        [Fact]
        public void FindBadZeniListsOnlyFilesThatCannotBeUnpacked()
        {
            int[] ids = NewDocuments(".ZENI", "bad", null);
            try
            {
                var form = new BadZeniForm();
                ListBox list = form.Controls.OfType<ListBox>().Single();
                bool started = false;
                Run(form, f =>
                {
                    Button start = f.Controls.OfType<Button>().Single(b => b.Name == "_abortStartButton");
                    if (!started) { started = true; start.PerformClick(); return false; }
                    return start.Text == "Start";
                });
                var listed = list.Items.Cast<DCDocument>().Select(d => d.DocumentId).ToArray();
                Assert.Contains(ids[1], listed);
                Assert.DoesNotContain(ids[0], listed);
                Assert.DoesNotContain(ids[2], listed);
            }
            finally { Remove(ids); }
        }
    }
}
