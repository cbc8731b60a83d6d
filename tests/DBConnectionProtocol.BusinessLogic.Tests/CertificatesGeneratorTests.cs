using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using DBConnectionProtocol.BusinessLogic;
using DBConnectionProtocol.Interfaces;
using Xunit;

namespace DBConnectionProtocol.BusinessLogic.Tests
{
    // Runs the renewal with Debian's openssl. The product's LaunchApplicationHelper refuses any
    // unsigned executable, so these tests start behind that check with a plain launcher; the
    // c-tree service can't be had, so its stop and start are recorded.
    public class CertificatesGeneratorTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "certgen" + Guid.NewGuid().ToString("N"));
        readonly List<string> calls = new List<string>();

        public CertificatesGeneratorTests()
        {
            Directory.CreateDirectory(dir);
            File.Copy("/usr/lib/ssl/openssl.cnf", Path.Combine(dir, "openssl.cnf"));
            Run("/usr/bin/openssl", $"req -x509 -newkey rsa:2048 -nodes -keyout \"{dir}/ctsrvr.key\" -out \"{dir}/ctsrvr.pem\" -days 30 -subj /CN=old");
            File.SetLastWriteTimeUtc(Path.Combine(dir, "ctsrvr.pem"), DateTime.UtcNow.AddHours(-2));
        }

        public void Dispose() => Directory.Delete(dir, true);

        static string Run(string exe, string args)
        {
            var p = Process.Start(new ProcessStartInfo(exe, args) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return output;
        }

        CertificatesGenerator Generator(ILaunchApplicationHelper launcher = null) =>
            new CertificatesGenerator(new Settings(dir), new Messages(calls), new FileHelper(), new Services(calls), launcher ?? new Launcher(), new CertificatesHelper());

        [Fact]
        public void Renew_StopsService_WritesMatchingFourYearPair_StartsService()
        {
            var generator = Generator();
            string oldPem = File.ReadAllText(Path.Combine(dir, "ctsrvr.pem"));

            generator.GenerateNewCertificates();

            Assert.Equal(new[] { "stop PelneroACEServer", "info", "start PelneroACEServer" }, calls);
            Assert.NotEqual(oldPem, File.ReadAllText(Path.Combine(dir, "ctsrvr.pem")));
            Assert.True(generator.IsCurrentCertificatesValid());
            Assert.True(generator.GetCertificateExpirationDate(out DateTime expires));
            Assert.InRange((expires - DateTime.Now).TotalDays, 1459, 1461);
            Assert.False(File.Exists(Path.Combine(dir, "ctsrvr.pem_backup")));
        }

        [Fact]
        public void Renew_WhenOpenSslFails_RestoresBackedUpPair()
        {
            File.Delete(Path.Combine(dir, "openssl.cnf"));
            string oldPem = File.ReadAllText(Path.Combine(dir, "ctsrvr.pem"));

            Generator().GenerateNewCertificates();

            Assert.Equal(new[] { "stop PelneroACEServer", "error", "start PelneroACEServer" }, calls);
            Assert.Equal(oldPem, File.ReadAllText(Path.Combine(dir, "ctsrvr.pem")));
            Assert.True(File.Exists(Path.Combine(dir, "ctsrvr.key")));
        }

        [Fact]
        public void Validity_FailsForForeignKey_AndWhenSignatureCheckRefusesOpenSsl()
        {
            Assert.True(Generator().IsCurrentCertificatesValid());
            // The product's own launcher: openssl here is unsigned, so nothing is compared.
            Assert.False(Generator(new LaunchApplicationHelper(new Messages(calls))).IsCurrentCertificatesValid());

            Run("/usr/bin/openssl", $"genrsa -out \"{dir}/ctsrvr.key\" 2048");
            Assert.False(Generator().IsCurrentCertificatesValid());
        }

        class Settings : IRegistrySettingsProvider
        {
            readonly string path;
            public Settings(string path) { this.path = path; }
            public string GetPelneroInstallType() => "Server";
            public string GetAceEnginePath() => path;
        }

        class Messages : IMessageService
        {
            readonly List<string> calls;
            public Messages(List<string> calls) { this.calls = calls; }
            public void ShowErrorMessage(string message) => calls.Add("error");
            public void ShowInfoMessage(string message) => calls.Add("info");
            public DialogResult ShowSslUacWarning() => DialogResult.Cancel;
        }

        class Services : IServicesHelper
        {
            readonly List<string> calls;
            public Services(List<string> calls) { this.calls = calls; }
            public bool StartService(string name) { calls.Add("start " + name); return true; }
            public bool StopService(string name) { calls.Add("stop " + name); return true; }
        }

        class Launcher : ILaunchApplicationHelper
        {
            public bool LaunchApplication(string command, string args, bool wait, bool hidden) => TryGetLaunchApplicationOutput(command, args, out _, wait, hidden);

            public bool TryGetLaunchApplicationOutput(string command, string args, out string output, bool wait, bool hidden)
            {
                output = Run("/usr/bin/openssl", args); // the code names openssl.exe in the engine folder
                return true;
            }
        }
    }
}
