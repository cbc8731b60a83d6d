using System;
using System.IO;
using System.Reflection;
using Microsoft.Win32;
using Xunit;

namespace RallatoLinkRegKey.Tests
{
    // Mono keeps LocalMachine in files and picks their folder once a process: one throwaway folder for the class.
    public class PelneroInstall : IDisposable
    {
        public readonly string Root = Path.Combine(Path.GetTempPath(), "lrk_test_" + Guid.NewGuid().ToString("N"));
        public readonly string ExeDir;
        public readonly string App;

        public PelneroInstall()
        {
            ExeDir = Path.Combine(Root, "pel");
            Directory.CreateDirectory(ExeDir);
            File.WriteAllText(Path.Combine(ExeDir, "mylink.dll"), "");
            App = Path.Combine(Root, "app.exe");
            File.WriteAllText(App, "");
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Root, "reg"));
            using (RegistryKey k = Registry.LocalMachine.CreateSubKey("SOFTWARE\\Pelnero Dental Systems, Inc.\\Pelnero\\General"))
            {
                k.SetValue("EXEPATH", ExeDir);
                k.SetValue("Installed Version", "21.3.7");
                k.Flush();
            }
        }

        public void Dispose() { Directory.Delete(Root, true); }
    }

    public class LinkRegKeyTests : IClassFixture<PelneroInstall>
    {
        private readonly string exeDir;
        private readonly string app;

        public LinkRegKeyTests(PelneroInstall install) { exeDir = install.ExeDir; app = install.App; }

        private static int Run(params string[] args)
        {
            Type program = Assembly.Load("RallatoLinkRegKey").GetType("RallatoLinkRegKey.Program");
            return (int)program.GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { args });
        }

        [Fact]
        public void RegistersRefusesDuplicateAndUnregisters()
        {
            string ini = Path.Combine(exeDir, "RallatoLink.ini");
            Assert.Equal(0, Run("%R", "%KeyName=MyLink", "%KeyDLL=/mylink.dll", "%AppExe=" + app));
            string text = File.ReadAllText(ini);
            Assert.StartsWith("[General]", text);
            Assert.Contains("[mylink]", text);
            Assert.Contains("Installed Link Version=21.3" + Environment.NewLine, text);
            Assert.Contains("WorkDir=" + exeDir, text);

            Assert.Equal(6, Run("%R", "%KeyName=MYLINK", "%KeyDLL=/mylink.dll", "%AppExe=" + app));

            Assert.Equal(0, Run("%U", "%KeyName=mylink"));
            Assert.False(File.Exists(ini)); // only [General] was left
        }

        [Fact]
        public void BadArgumentsGiveTheirExitCodes()
        {
            Assert.Equal(7, Run("%KeyName=MyLink"));
            Assert.Equal(5, Run("%U"));
            Assert.Equal(2, Run("%R", "%KeyName=x", "%KeyDLL=/nosuch.dll", "%AppExe=" + app));
            Assert.Equal(4, Run("%R", "%KeyName=x", "%KeyDLL=/mylink.dll"));
            Assert.False(File.Exists(Path.Combine(exeDir, "RallatoLink.ini")));
        }

        [Fact]
        public void UnregisteringRemovesOnlyTheNamedLink()
        {
            string ini = Path.Combine(exeDir, "RallatoLink.ini");
            Assert.Equal(9, Run("%U", "%KeyName=mylink")); // no RallatoLink.ini yet
            Assert.Equal(0, Run("%R", "%KeyName=MyLink", "%KeyDLL=/mylink.dll", "%AppExe=" + app));
            Assert.Equal(0, Run("%R", "%KeyName=MyLink2", "%KeyDLL=/mylink.dll", "%AppExe=" + app));

            Assert.Equal(5, Run("%U", "%KeyName="));
            Assert.Equal(0, Run("%U", "%KeyName=mylink"));
            string text = File.ReadAllText(ini);
            Assert.StartsWith("[General]", text);
            Assert.DoesNotContain("[mylink]", text);
            Assert.Contains("[mylink2]", text);

            Assert.Equal(0, Run("%U", "%KeyName=mylink2"));
            Assert.False(File.Exists(ini));
        }
    }
}
