using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Rallato.CommunicationServer;
using Rallato.Snapshot.Classes;
using Rallato.Snapshot.Server;
using Xunit;

namespace Rallato.Snapshot.Tests
{
    /// <summary>
    /// The server machine of one test run: the suite's settings (Mono's machine registry in a
    /// folder of its own) name a common folder in the temp folder and this machine as the server;
    /// the snapshot applet and AdminCore are hosted as the communication server hosts them.
    /// The database folder is where the code puts it, &lt;root of the common folder&gt;/Pelnero/DB/PelneroSQL.DBS.
    /// </summary>
    public class ServerMachine : IDisposable
    {
        static readonly string bin = AppDomain.CurrentDomain.BaseDirectory;
        public readonly string Root = Path.Combine(Path.GetTempPath(), "snapshot-tests-" + Guid.NewGuid().ToString("N"));
        public readonly string DataPath;
        private readonly bool dataPathExisted;

        public ServerMachine()
        {
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Root, "reg"));
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + Path.Combine(Root, "eventlog"));
            Directory.CreateDirectory(Path.Combine(Root, "common", "DOC", "Letters"));
            File.WriteAllText(Path.Combine(Root, "common", "DOC", "Letters", "recall.txt"), "Dear patient");
            using (var key = Registry.LocalMachine.CreateSubKey(@"Software\Pelnero Dental Systems, Inc.\Pelnero\General"))
            {
                key.SetValue("CommonPath", Path.Combine(Root, "common"));
                key.SetValue("ServerMachineName", "localhost");
            }
            // The database's version file, which the client reads when it starts (a missing one is an error box),
            // in the database's data folder.
            Directory.CreateDirectory(Path.Combine(Root, "common", "PelneroSQL"));
            var serverInfo = new InstallationInfo(false);
            serverInfo.WriteIniString("GENERAL", "Data_Version", "19.2.7", Path.Combine(serverInfo.DATAPathCOMMON, "RallatoData.inf"));
            DataPath = serverInfo.ServerDATAPath.Replace('\\', '/');
            dataPathExisted = Directory.Exists(DataPath);
            Directory.CreateDirectory(DataPath);
        }

        /// <summary>
        /// Hosts the applets with the communication server's host class (in this test's domain: Mono
        /// does not unload a domain with WCF listeners cleanly). Each test hosts them anew: the client
        /// (272) never closes its channels, and Mono's WCF serves at most ten sessions a host.
        /// </summary>
        public IDisposable Host()
        {
            var host = new RallatoServiceHost();
            string msg;
            foreach (string applet in new[] { "Rallato.Snapshot.Server.dll", "Rallato.AdminCore.dll" })
            {
                Assert.True(host.Init(Path.Combine(bin, applet), out msg), msg);
            }
            msg = string.Empty;
            bool started = host.Start(ref msg);
            var hosts = new Hosts(host);
            if (!started)
                hosts.Dispose();
            Assert.True(started, msg);
            return hosts;
        }

        private class Hosts : IDisposable
        {
            private readonly RallatoServiceHost host;
            public Hosts(RallatoServiceHost host) { this.host = host; }
            public void Dispose() { host.Shutdown(); }
        }

        /// <summary>A fresh set of database files.</summary>
        public void WriteDatabase(string patients)
        {
            foreach (FileInfo file in new DirectoryInfo(DataPath).GetFiles())
                file.Delete();
            File.WriteAllText(Path.Combine(DataPath, "patient.dat"), patients);
            File.WriteAllBytes(Path.Combine(DataPath, "appt.dat"), new byte[300000]);
            File.WriteAllText(Path.Combine(DataPath, "FAIRCOM.FCS"), "users");
        }

        public InstallationInfo Client(string reason, string reasonRec)
        {
            return new InstallationInfo(true) { Silent = true, ExcludeUI = true, Reason = reason, SilentReasonRec = reasonRec };
        }

        /// <summary>The client's requests class is internal to Snapshot.exe: reached by reflection.</summary>
        public static readonly Type Requests = typeof(ClientFunctions).Assembly.GetType("Rallato.Snapshot.ClientToServerRequests", true);

        public static object Call(string method, InstallationInfo info, params object[] args)
        {
            object requests = Activator.CreateInstance(Requests, new object[] { info });
            return Requests.GetMethod(method).Invoke(requests, args);
        }

        public List<ListViewItem> List(InstallationInfo info)
        {
            return (List<ListViewItem>)Call("RequestServerSSList", info, new object[] { null });
        }

        public void Dispose()
        {
            if (dataPathExisted)
                Directory.Delete(Path.Combine(DataPath, "DSF"), true);
            else
                Directory.Delete(Path.GetFullPath(Path.Combine(DataPath, "..", "..")), true);
            Directory.Delete(Root, true);
        }
    }

    public class SnapshotTests : IClassFixture<ServerMachine>, IDisposable
    {
        private readonly ServerMachine server;
        private readonly IDisposable hosts;

        public void Dispose()
        {
            hosts.Dispose();
        }

        public SnapshotTests(ServerMachine server)
        {
            this.server = server;
            hosts = server.Host();
            foreach (ListViewItem item in server.List(server.Client("x", "")))
                File.Delete(((string[])item.Tag)[0]);
        }

        [Fact]
        public void Create_SendsProgressAndIsListed()
        {
            server.WriteDatabase("Smith;Jones");
            var info = server.Client("Support", "SUP");
            var client = new ClientFunctions(info);
            var percents = new List<int>();
            var files = new List<string>();
            client.PercentUpdate += (s, p) => percents.Add(p);
            client.FileDone += (s, f) => files.Add(f);

            Assert.True(client.CreateDSF());

            Assert.Equal(100, percents.Last());
            Assert.Contains(percents, p => p > 0 && p < 100);
            Assert.Contains("DB/patient.dat", files);
            Assert.Contains("DOC/Letters/recall.txt", files);
            ListViewItem listed = Assert.Single(server.List(info));
            Assert.Equal("Support", listed.SubItems[3].Text);
            Assert.Equal(info.ClientWkstnName, ((string[])listed.Tag)[3]);
        }

        [Fact]
        public void Restore_PutsTheSelectedSnapshotBack_AndRefusesAFileThatIsNoSnapshot()
        {
            server.WriteDatabase("Smith;Jones");
            var info = server.Client("Before update", "UPD");
            Assert.True(new ClientFunctions(info).CreateDSF());
            server.WriteDatabase("damaged");

            info.Create = false;
            string notASnapshot = Path.Combine(server.Root, "notes.DSF");
            File.WriteAllText(notASnapshot, "not a zip");
            info.Selecteditem = new ListViewItem { Tag = new[] { notASnapshot } };
            Assert.False(new ClientFunctions(info).RestoreDSF());
            Assert.Equal("damaged", File.ReadAllText(Path.Combine(server.DataPath, "patient.dat")));

            info.Selecteditem = server.List(info).Single();
            Assert.True(new ClientFunctions(info).RestoreDSF());
            Assert.Equal("Smith;Jones", File.ReadAllText(Path.Combine(server.DataPath, "patient.dat")));
            Assert.Equal(300000, new FileInfo(Path.Combine(server.DataPath, "appt.dat")).Length);
        }

        [Fact]
        public void Delete_RemovesOnlyTheSelectedSnapshot()
        {
            server.WriteDatabase("Smith");
            var info = server.Client("Support", "");
            var client = new ClientFunctions(info);
            Assert.True(client.CreateDSF());
            System.Threading.Thread.Sleep(1100); // snapshot files are named to the second
            Assert.True(client.CreateDSF());
            List<ListViewItem> before = server.List(info);
            Assert.Equal(2, before.Count);

            info.ExecuteType = DSFtype.DELETE;
            info.Selecteditem = before[0];
            client.DeleteDSF();

            string kept = ((string[])before[1].Tag)[0];
            Assert.Equal(new[] { kept }, server.List(info).Select(i => ((string[])i.Tag)[0]));
        }

        [Fact]
        public void SilentCreate_PurgesOlderSnapshotsOfItsType()
        {
            server.WriteDatabase("Smith");
            var manual = server.Client("Support", "");
            Assert.True(new ClientFunctions(manual).CreateDSF());
            var meu = server.Client("MonthEndUpdate", "MEU");
            for (int i = 0; i < 2; i++)
            {
                System.Threading.Thread.Sleep(1100);
                Assert.True(new ClientFunctions(meu).CreateDSF());
            }
            ServerMachine.Call("RequestDSFPurge", meu);

            Assert.Equal(new[] { "MonthEndUpdate", "Support" }, server.List(meu).Select(i => i.SubItems[3].Text).OrderBy(r => r));
        }

        [Fact]
        public void EBackup_CopiesTheDatabaseAndRecordsTheResult()
        {
            server.WriteDatabase("Smith");
            var info = server.Client("EBACKUP", "EBK");
            info.Ebackup = true;

            new ClientFunctions(info).ProcessEBackup();

            Assert.Equal("Smith", File.ReadAllText(Path.Combine(info.DATAPathBACKUP.Replace('\\', '/'), "patient.dat")));
            Assert.Equal("success", info.GetIniString("Status", "Create", "", info.DATAPathCOMMON + "DSF.ini"));
        }

        [Fact]
        public void ServerDiskSpace_ComesFromAdminCore()
        {
            var info = server.Client("x", "");
            info.ServerName = "localhost";
            info.SpaceAvailable = 0;

            var args = new object[] { info };
            string space = (string)ServerMachine.Requests.GetMethod("GetFormattedServerHDSpace").Invoke(null, args);

            Assert.True(info.SpaceAvailable > 0);
            Assert.Equal(info.FormatSpaceAvailable(), space);
        }

        /// <summary>
        /// MkDbCopy (088) asks ServerFunctions for the backup copy with its own option list, which
        /// leaves out documents and images.
        /// </summary>
        [Fact]
        public void MkDbCopyRequest_MakesTheBackupCopy()
        {
            server.WriteDatabase("Smith;Jones");
            var sf = new ServerFunctions(Environment.MachineName + ";UI;ebackup;excludeimages;ebackup;EBK;noreg;nofile;excludedocs");
            var files = new List<string>();
            sf.FileDone += (s, f) => files.Add(f);

            FunctionStatus status = sf.MakeBackupCopy();

            // Mono has no ServiceController: the database server is not stopped and the copy is
            // taken from the running server.
            Assert.Contains(status, new[] { FunctionStatus.SUCCESS, FunctionStatus.TimeoutOccurred });
            Assert.True(sf.Info.ExcludeDocs && sf.Info.ExcludeImages);
            Assert.Equal(new[] { "FAIRCOM.FCS", "appt.dat", "patient.dat" }, files.OrderBy(f => f, StringComparer.Ordinal));
        }

        [Fact]
        public void MakeBackupCopy_WithoutADatabaseFolder_ReportsIt()
        {
            var sf = new ServerFunctions("ws;silent;ebackup;excludeimages;EBACKUP;EBK;;includedocs");
            sf.Info.ServerDATAPath = Path.Combine(server.Root, "no-such-folder") + "/";
            var errors = new List<string>();
            sf.ErrorUpdate += (s, e) => errors.Add(e);

            Assert.Equal(FunctionStatus.FAIL_FOLDER_NOTEXISTS, sf.MakeBackupCopy());
            Assert.Contains("no-such-folder", Assert.Single(errors));
        }
    }
}
