using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using Microsoft.Win32;
using Rallato.Updater;

namespace Rallato.Updater.Tests
{
    /// <summary>
    /// A Pelnero server install in a folder of its own (program folder, common folder with its data and
    /// settings files), its registry in a machine store of its own (MONO_REGISTRY_PATH, set before the
    /// first registry access of this test process), and the update check stand-in on the loopback
    /// address that 132's URL table and the test config name, offering one hotfix package.
    /// </summary>
    public sealed class UpdaterInstall : IDisposable
    {
        public const string Serial = "123456-DAB12H34";
        private const string ProductKey = "Software\\Pelnero Dental Systems, Inc.\\Pelnero\\General";

        public readonly string Root = Path.Combine(Path.GetTempPath(), "updater-tests-" + Guid.NewGuid().ToString("N"));
        public string ExeFolder => Path.Combine(Root, "exe") + "/";
        public string CommonFolder => Path.Combine(Root, "common") + "/";
        public string SettingsFile => Path.Combine(CommonFolder, "Installs", "AutoDLSettings.ini");
        public string Catalogue => Path.Combine(Root, "catalogue", "RALLATO", "updates.ini");
        private readonly UpdateCheckStandIn.UpdateCheckStandIn server;

        public UpdaterInstall()
        {
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Root, "registry"));
            Environment.SetEnvironmentVariable("temp", Path.Combine(Root, "temp"));
            Directory.CreateDirectory(Path.Combine(Root, "temp"));
            Reset();
            WriteCatalogue();
            server = new UpdateCheckStandIn.UpdateCheckStandIn(Path.Combine(Root, "catalogue"), 8795);
        }

        /// <summary>
        /// The install as it is before any update: version 6.2.0.0, nothing downloaded or installed.
        /// </summary>
        public void Reset()
        {
            foreach (var folder in new[] { ExeFolder, CommonFolder })
            {
                if (Directory.Exists(folder)) Directory.Delete(folder, true);
            }
            Directory.CreateDirectory(ExeFolder);
            File.WriteAllText(Path.Combine(ExeFolder, "AppLauncher.exe"), string.Empty);
            Directory.CreateDirectory(Path.Combine(CommonFolder, "Data"));
            Directory.CreateDirectory(Path.Combine(CommonFolder, "Installs"));
            File.WriteAllText(Path.Combine(CommonFolder, "Data", "RallatoData.inf"), "[GENERAL]\r\nData_Version=6.2.0.0\r\n");
            File.WriteAllText(SettingsFile, "[General]\r\nupdatePrefsMask=" + new ObfuscationService().EncodeSerialNumber(Serial) + "\r\n"
                + "[NetworkWide]\r\nAutoDownLoad=1\r\nAutoInstall=1\r\n");

            using (var key = Registry.LocalMachine.CreateSubKey(ProductKey))
            {
                key.SetValue("NodeType", "SERVERANDWKSTN");
                key.SetValue("ExePath", ExeFolder);
                key.SetValue("CommonPath", CommonFolder);
                key.SetValue("Installed Version", "6.2.0.0");
                key.SetValue("ServerMachineName", Environment.MachineName);
            }
            // The database server's service marks this machine as the Pelnero server.
            using (var key = Registry.LocalMachine.CreateSubKey("SYSTEM\\CurrentControlSet\\Services\\PELNEROACESERVER"))
            {
                key.SetValue("imagePath", Path.Combine(Root, "server", "PelneroSQL.exe"));
            }

        }

        /// <summary>
        /// A hotfix package (a zip with the server manifests) that drops readme.txt into the program
        /// folder, offered to every office; its code is the zip's MD5.
        /// </summary>
        private void WriteCatalogue()
        {
            var folder = Path.GetDirectoryName(Catalogue);
            var source = Path.Combine(Root, "package");
            Directory.CreateDirectory(source);
            Directory.CreateDirectory(Path.Combine(folder, "pkg"));
            File.WriteAllText(Path.Combine(source, "readme.txt"), "hotfix 1");
            File.WriteAllText(Path.Combine(source, "SrvrPkg.xml"),
                "<ManifestInfoForFileDrop><ProductName>Pelnero 6.2 Hotfix 1</ProductName><ProductVersion>6.2.1.0</ProductVersion>"
                + "<RequiredVersion>6.2.0.0</RequiredVersion><CompatibleDBnum>0.0.0.0</CompatibleDBnum><FilesToDrop><FileDropInfo>"
                + "<FileToDrop>readme.txt</FileToDrop><Destination>%EXEPATH%\\</Destination><CheckSum>" + Md5(Path.Combine(source, "readme.txt"))
                + "</CheckSum></FileDropInfo></FilesToDrop></ManifestInfoForFileDrop>");
            File.WriteAllText(Path.Combine(source, "SrvrPkg_I.xml"),
                "<ManifestInfoForInstall><ProductName>Pelnero 6.2 Hotfix 1</ProductName><ProductVersion>6.2.1.0</ProductVersion></ManifestInfoForInstall>");
            var zip = Path.Combine(Root, "package.zip");
            ZipFile.CreateFromDirectory(source, zip);
            var code = Md5(zip);
            File.Copy(zip, Path.Combine(folder, "pkg", code + ".zip"));
            File.WriteAllText(Path.Combine(folder, "open.pl"), new ObfuscationService().Obfuscate("<OPENTOALLNOW>"));
            File.WriteAllText(Catalogue, "[" + code + "]\r\nOff=F\r\nSelected=RALLATO/open.pl\r\nMaxVersion=6.9.0.0\r\nRequiredPMVersion=6.0.0.0\r\n"
                + "URL=RALLATO/pkg/" + code + ".zip\r\nUserFriendlyDescription=Pelnero 6.2 Hotfix 1\r\nUINeeded=F\r\nInstallOrder=1\r\n"
                + "PatchSize=2048\r\nRestartPatcher=F\r\nServerReq=F\r\nSeverity=Normal\r\nNonCspAvailable=T\r\nAutoInstall=T\r\nInstallType=Hotfix\r\n");
        }

        private static string Md5(string file)
        {
            using (var md5 = MD5.Create())
            using (var stream = File.OpenRead(file))
            {
                return BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", string.Empty);
            }
        }

        /// <summary>
        /// Runs the Update Manager program (050) from the suite's folder with this install's registry.
        /// </summary>
        public int RunUpdateManager(string arguments)
        {
            var start = new ProcessStartInfo("mono", "UpdateManagerCore.exe " + arguments)
            {
                UseShellExecute = false,
                WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory
            };
            start.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(Root, "registry");
            start.EnvironmentVariables["temp"] = Path.Combine(Root, "temp");
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (var process = Process.Start(start))
            {
                if (!process.WaitForExit(120000))
                {
                    process.Kill();
                    return int.MinValue;
                }
                return process.ExitCode;
            }
        }

        public void Dispose()
        {
            server.Dispose();
            try { Directory.Delete(Root, true); } catch { }
        }
    }
}
