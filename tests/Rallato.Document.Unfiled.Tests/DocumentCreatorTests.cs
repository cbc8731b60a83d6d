using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Rallato.Document.Unfiled;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Xunit;

namespace Rallato.Document.Unfiled.Tests
{
    public class DocumentCreatorTests
    {
        /// <summary>
        /// A printed file with its XML sidecar is filed under the patient that the sidecar names,
        /// in the stand-in database (db/setup.sh must have run); a missing file is refused.
        /// </summary>
        [Fact]
        public void CreateUnfiledFilesTheDocumentUnderTheSidecarsPatient()
        {
            string dir = Path.Combine(Path.GetTempPath(), "unfiled" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string file = Path.Combine(dir, "scan.txt");
            File.WriteAllText(file, "printed letter");
            int patientId = new Random().Next(1000000, 2000000);
            var info = new FilingInfo(new FilingInfoAttachment { TypeString = "patient", IdKey = patientId })
            {
                Description = "A letter about the treatment plan and its costs, page 1",
                Category = "no such category",
                DocumentTypeString = "SIMPLETEXT"
            };
            FilingInfo.WriteToFile(info, Path.Combine(dir, "scan.XML"));

            Assert.False(DocumentCreator.CreateUnfiled(Path.Combine(dir, "missing.txt"), false));
            Assert.True(DocumentCreator.CreateUnfiled(file, true));
            Assert.False(File.Exists(file));
            Assert.False(File.Exists(Path.Combine(dir, "scan.XML")));

            using (Connection con = Manager.GetNewConnection())
            {
                var p = new[] { new SPParamTuple("@id", patientId) };
                object docId = con.ExecuteSQLScalarQuery("SELECT docid FROM admin.docattach WHERE attachtotype = 1 AND attachtoentityid = ?", p);
                Assert.NotNull(docId);
                var d = new[] { new SPParamTuple("@doc", Convert.ToInt32(docId)) };
                Assert.Equal("A letter about the treatment plan and it", Convert.ToString(con.ExecuteSQLScalarQuery("SELECT descript FROM admin.document WHERE docid = ?", d)));
                string page = Path.Combine(Rallato.Shared.Nondb.RegFuncs.GetDocPath(), "DocCenter", docId + ".txt");
                Assert.Equal("printed letter", File.ReadAllText(page));
                File.Delete(page);
                con.ExecuteSQLNonQuery("DELETE FROM admin.docattach WHERE docid = ?", d);
                con.ExecuteSQLNonQuery("DELETE FROM admin.document WHERE docid = ?", new[] { new SPParamTuple("@doc", Convert.ToInt32(docId)) });
            }
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// A sidecar naming a medical carrier as interop writes it (the type's own name) files the
        /// document under that carrier and, when it asks for the viewer, opens Document Center on
        /// that medical carrier.
        /// </summary>
        [Fact]
        public void CreateUnfiledFilesAMedicalCarriersDocumentUnderTheCarrierAndOpensItsViewer()
        {
            string dir = Path.Combine(Path.GetTempPath(), "unfiled" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string file = Path.Combine(dir, "carrier.txt");
            File.WriteAllText(file, "carrier letter");
            int carrierId = new Random().Next(1000000, 2000000);
            var info = new FilingInfo(new FilingInfoAttachment { TypeString = "MedicalCarrier", IdKey = carrierId }) { DocumentTypeString = "SIMPLETEXT", OpenDocCenter = true };
            FilingInfo.WriteToFile(info, Path.Combine(dir, "carrier.XML"));
            // The viewer is started by name from the working folder: here a script that logs its arguments.
            string log = Path.Combine(dir, "viewer.log");
            File.WriteAllText(Path.Combine(dir, "Document.Center.exe"), "#!/bin/sh\necho \"$@\" > \"" + log + "\"\n");
            Process.Start("chmod", "+x \"" + Path.Combine(dir, "Document.Center.exe") + "\"").WaitForExit();
            string cwd = Environment.CurrentDirectory;
            Environment.CurrentDirectory = dir;
            try { Assert.True(DocumentCreator.CreateUnfiled(file, true)); }
            finally { Environment.CurrentDirectory = cwd; }
            Assert.True(SpinWait.SpinUntil(() => File.Exists(log) && File.ReadAllText(log).StartsWith("/MEDINS" + carrierId + " -o"), 10000));

            using (Connection con = Manager.GetNewConnection())
            {
                var p = new[] { new SPParamTuple("@id", carrierId) };
                object docId = con.ExecuteSQLScalarQuery("SELECT docid FROM admin.docattach WHERE attachtoentityid = ?", p);
                var d = new[] { new SPParamTuple("@doc", Convert.ToInt32(docId)) };
                Assert.Equal(5, Convert.ToInt32(con.ExecuteSQLScalarQuery("SELECT attachtotype FROM admin.docattach WHERE docid = ?", d)));
                File.Delete(Path.Combine(Rallato.Shared.Nondb.RegFuncs.GetDocPath(), "DocCenter", docId + ".txt"));
                con.ExecuteSQLNonQuery("DELETE FROM admin.docattach WHERE docid = ?", d);
                con.ExecuteSQLNonQuery("DELETE FROM admin.document WHERE docid = ?", new[] { new SPParamTuple("@doc", Convert.ToInt32(docId)) });
            }
            Directory.Delete(dir, true);
        }
    }
}
