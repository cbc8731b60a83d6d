using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel.Description;
using Microsoft.Win32;
using Rallato.Snapshot.Classes;
using Xunit;

namespace Rallato.Snapshot.Classes.Tests
{
    public class SnapshotClassesTests
    {
        [Fact]
        public void SnapshotList_RoundTripsThroughTheContract()
        {
            var contract = ContractDescription.GetContract(typeof(ISnapshot));
            Assert.Equal(typeof(ISnapshotCallback), contract.CallbackContractType);
            Assert.Contains(contract.Operations, o => o.Name == "RequestSnapshotList");
            Assert.Contains(contract.Operations, o => o.Name == "OnSnapshotProgressEvent" && o.IsOneWay);

            var sent = new SnapshotListData
            {
                returnValue = true,
                Snapshots = new[]
                {
                    new SnapshotInfo { ssDate = "20261213", ssTime = "14:05:09", DatabaseVersion = "19.2", Reason = "Support", DSFFullPath = @"D:\Pelnero\DB\PelneroSQL.DBS\DSF\PelneroSQL_20261213_140509.DSF", ServerName = "PRACTICESRV" },
                    new SnapshotInfo { ssDate = "20261212", Reason = "Before update" },
                }
            };
            var serializer = new DataContractSerializer(typeof(SnapshotListData));
            var stream = new MemoryStream();
            serializer.WriteObject(stream, sent);
            stream.Position = 0;
            var got = (SnapshotListData)serializer.ReadObject(stream);

            Assert.True(got.returnValue);
            Assert.Equal(new[] { "Support", "Before update" }, got.Snapshots.Select(s => s.Reason));
            Assert.Equal(sent.Snapshots[0].DSFFullPath, got.Snapshots[0].DSFFullPath);
            Assert.Null(got.Snapshots[1].ServerName);
        }

        /// <summary>
        /// The settings the suite's install writes (HKLM, Mono's machine registry in a folder of the
        /// test's own) and the database's RallatoData.inf, read through the INI functions; the INI
        /// path is built by the code, Windows style, and the native stand-in maps its backslashes.
        /// </summary>
        [Fact]
        public void InstallationInfo_ReadsPathsVersionAndDiskSpace()
        {
            string root = Path.Combine(Path.GetTempPath(), "snapshot-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(root, "reg"));
            using (var key = Registry.LocalMachine.CreateSubKey(@"Software\Pelnero Dental Systems, Inc.\Pelnero\General"))
            {
                key.SetValue("CommonPath", root + "/common");
                key.SetValue("ServerMachineName", "PRACTICESRV");
            }

            try
            {
                // No RallatoData.inf yet: the version stays "none".
                var first = new InstallationInfo(false);
                Assert.Equal(DialogExitType.NONE, first.InitializeExit);
                Assert.Equal(root + @"/common\", first.COMMONPath);
                Assert.Equal(root + @"/common\PelneroSQL\", first.DATAPathCOMMON);
                Assert.Equal(@"C:\Program Files\Pelnero\", first.EXEPath);
                Assert.Equal("PRACTICESRV", first.ServerName);
                Assert.Equal("none", first.RALLATODataVer);

                // The database's data folder, where the install keeps RallatoData.inf.
                Directory.CreateDirectory(Path.Combine(root, "common", "PelneroSQL"));
                string inf = Path.Combine(first.DATAPathCOMMON, "RallatoData.inf");
                Assert.Equal(1, first.WriteIniString("GENERAL", "Data_Version", "19.2.0.114", inf));
                var second = new InstallationInfo(false);
                Assert.Equal("19.2.0.114", second.RALLATODataVer);
                Assert.Contains("Find database version successful: 19.2.0.114", File.ReadAllText(Path.Combine(root, "common", "DOC", "Exports", "DSF.log")));

                Assert.True(second.SpaceAvailable > 0);
                Assert.Equal(second.FormatSpaceAvailable(), second.GetDriveSpaceAvailable());
                Assert.Equal("/", second.DSFDrive);
                Assert.False(second.PassKeyGood("12345", DSFtype.CREATE));
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void FormatSpaceAvailable_ShowsMegabytesBelowOneGigabyte()
        {
            var info = (InstallationInfo)FormatterServices.GetUninitializedObject(typeof(InstallationInfo));
            info.SpaceAvailable = 512L * 1024 * 1024;
            Assert.Equal("512.00 MB", info.FormatSpaceAvailable());
            info.SpaceAvailable = 5368709120;
            Assert.Equal("5.00 GB", info.FormatSpaceAvailable());
        }
    }
}
