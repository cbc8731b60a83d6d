using System;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.ServiceModel;
using Microsoft.Win32;
using TallaZa.BusinessLogic;
using TallaZa.WcfService;
using Xunit;

namespace TallaZa.Tests
{
    /// <summary>
    /// The updater service that TallaZa hosts for the workstations, called as its WCF host calls it, on a
    /// server's common folder of its own (registry in a machine store of its own: MONO_REGISTRY_PATH).
    /// </summary>
    public sealed class UpdaterServiceTests : IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), "tallaza-tests-" + Guid.NewGuid().ToString("N"));
        private readonly string installs;

        public UpdaterServiceTests()
        {
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(root, "registry"));
            // Windows' %temp%, where the service decodes the list of updates.
            Environment.SetEnvironmentVariable("temp", Path.Combine(root, "temp"));
            installs = Path.Combine(root, "common", "Installs");
            Directory.CreateDirectory(Path.Combine(installs, "Hotfix 1"));
            File.WriteAllText(Path.Combine(installs, "Hotfix 1", "readme.txt"), "hotfix 1");
            // The server's list of updates, as the Update Manager writes it (016's obfuscation).
            File.WriteAllText(Path.Combine(installs, "Patches.enc"),
                new Rallato.Updater.ObfuscationService().Obfuscate("[PKG1]\nLocation=Hotfix 1\nDownloaded=T\n"));
            using (var key = Registry.LocalMachine.CreateSubKey("Software\\Pelnero Dental Systems, Inc.\\Pelnero\\General"))
            {
                key.SetValue("CommonPath", Path.Combine(root, "common"));
            }
        }

        [Fact]
        public void PackageIsBuiltFromItsFolderAndItsChecksumValidates()
        {
            var service = new UpdaterService(new IocContainer());

            string checksum;
            using (var package = service.GetUpdatePackage("PKG1"))
            using (var copy = new MemoryStream())
            {
                package.CopyTo(copy);
                copy.Position = 0;
                using (var zip = new ZipArchive(copy))
                {
                    Assert.Equal("readme.txt", Assert.Single(zip.Entries).FullName);
                }
                using (var md5 = MD5.Create())
                {
                    checksum = BitConverter.ToString(md5.ComputeHash(copy.ToArray())).Replace("-", string.Empty);
                }
            }

            Assert.True(service.IsValidPackage("PKG1", checksum));
            Assert.False(service.IsValidPackage("PKG1", "0123456789ABCDEF0123456789ABCDEF"));
            Assert.Throws<FaultException<UpdaterServiceFault>>(() => service.GetUpdatePackage("UNKNOWN"));
        }

        public void Dispose()
        {
            try { Directory.Delete(root, true); } catch { }
        }
    }
}
