using System;
using System.IO;
using System.Threading;
using Microsoft.Win32;
using UpdateManager.Core.Logging;
using Xunit;

namespace UpdateManager.Close.Shell.Tests
{
    /// <summary>
    /// The first step of the OnClose (176) and OnReboot (037) shells' start: their log goes to the Logs folder
    /// of the program folder that the product's registry names (UpdaterLogInitializer, internal to the exes;
    /// the App around it is WPF).
    /// </summary>
    public class OnCloseLogTests
    {
        [Fact]
        public void OnCloseLogsIntoTheProgramFoldersLogs()
        {
            var root = Path.Combine(Path.GetTempPath(), "onclose-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(root, "registry"));
            var exeFolder = Path.Combine(root, "exe");
            Directory.CreateDirectory(Path.Combine(exeFolder, "Logs"));
            using (var key = Registry.LocalMachine.CreateSubKey("Software\\Pelnero Dental Systems, Inc.\\Pelnero\\General"))
                key.SetValue("EXEPATH", exeFolder);   // spelled as the shells read it: Mono's registry matches value names case-sensitively

            var type = System.Reflection.Assembly.Load("OnClose").GetType("UpdateManager.Close.Shell.Core.Utils.UpdaterLogInitializer");
            var initializer = Activator.CreateInstance(type, true);
            type.GetMethod("InitFileLogger").Invoke(initializer, new object[] { "LoggerFileName_OnClose", "TraceEnabled" });
            LogExt.ErrorLog(this, "OnClose could not replace a file");

            var log = Path.Combine(exeFolder, "Logs", "RallatoUpdateCenter.log");
            for (var i = 0; i < 100 && !(File.Exists(log) && File.ReadAllText(log).Contains("could not replace")); i++)
                Thread.Sleep(100);
            Assert.Contains("OnClose could not replace a file", File.ReadAllText(log));
        }
    }
}
