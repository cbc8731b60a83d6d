using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Microsoft.CSharp;
using Microsoft.Win32;
using Pelnero.DorroRix.ConfigUtility;
using Pelnero.DorroRix.Upgrade;
using Rallato.Persist.Core;
using Xunit;

namespace Pelnero.DorroRix.Upgrade.Tests
{
    /// <summary>
    /// The upgrade program's steps, run from its start on an office of the test's own: the suite's folder
    /// (General\ExePath) with the PowerPay Le EMV EasyPay32.dll and Ledger.exe.config, the data folder
    /// (General\CommonPath + Data) with RallatoData.inf and the PowerPay global settings, and the practice database
    /// stand-in (admin.options, DorroRixGlobalSettings and DorroRix). Enabling DorroRix goes through 077's entry point;
    /// the plug-in's uninstall goes to the Digital Highway (licence refused): the steps run up to there.
    /// </summary>
    public class UpgradeTests : IDisposable
    {
        private const string Pelnero = @"Software\Pelnero Dental Systems, Inc.\Pelnero\General";
        private readonly string folder = Path.Combine(Path.GetTempPath(), "upgrade-" + Guid.NewGuid().ToString("N"));
        private readonly string exe, data, oldDirectory = Environment.CurrentDirectory;
        private readonly object oldExePath = Get("ExePath"), oldCommonPath = Get("CommonPath");
        private readonly object oldSettings = Scalar("SELECT optionvalue FROM admin.options WHERE optionsection = 'DorroRixGlobalSettings' AND optionkey = 'DorroRix'");

        public UpgradeTests()
        {
            exe = Path.Combine(folder, "Pelnero") + "/";
            data = Path.Combine(folder, "Common", "Data") + "/";
            Directory.CreateDirectory(exe);
            Directory.CreateDirectory(data + "PowerPay");
            Directory.CreateDirectory(folder + "/cwd");
            Set("ExePath", exe);
            Set("CommonPath", Path.Combine(folder, "Common") + "/");
            Sql("DELETE FROM admin.options WHERE optionsection IN ('DorroRixGlobalSettings', 'DorroRix')");
            File.WriteAllText(data + "RallatoData.inf", "[EASYPAY DEFINITION MAP]\r\nInstalled=1\r\nDefID1=7\r\n[Features]\r\nIsProduction=0\r\n");
            File.WriteAllText(data + "PowerPay/DorroRix.EmvLite.GlobalSettings.xml", "<DorroRixGlobalSettings />");
            File.WriteAllText(exe + "Ledger.exe.config", "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<configuration>\n  <appSettings>\n    <add key=\"LedgerMode\" value=\"Standard\" />\n  </appSettings>\n</configuration>\n");
            // Mono has no WMI, so the Digital Highway Server's folder is not found and the settings file is looked for
            // in the current folder.
            File.WriteAllText(folder + "/cwd/PowerPayLiteSettings.xml", "<PowerPayLiteSettings><MerchantId>12345</MerchantId></PowerPayLiteSettings>");
            Environment.CurrentDirectory = folder + "/cwd";
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = oldDirectory;
            Set("ExePath", oldExePath);
            Set("CommonPath", oldCommonPath);
            Sql("DELETE FROM admin.options WHERE optionsection IN ('DorroRixGlobalSettings', 'DorroRix')");
            if (oldSettings != null)
                Sql("INSERT INTO admin.options (optionsection, optionkey, optionvalue) VALUES ('DorroRixGlobalSettings', 'DorroRix', ?)", oldSettings.ToString());
            Directory.Delete(folder, true);
        }

        [Fact]
        public void TheUpgradeCopiesTheSettingsCarriesThePaymentTypeAndMakesLedgerRunOnNet4()
        {
            EasyPay("DorroRix.EmvLite");

            RunProgram();

            Assert.Contains("<MerchantId>12345</MerchantId>", File.ReadAllText(data + "PowerPayLiteSettings.xml"));
            Assert.Contains("\"PaymentTypeIDs\":[7]", (string)Scalar("SELECT optionvalue FROM admin.options WHERE optionsection = 'DorroRixGlobalSettings' AND optionkey = 'DorroRix'"));
            XElement config = XDocument.Load(exe + "Ledger.exe.config").Root;
            Assert.Equal("v4.0", (string)config.Element("startup").Element("supportedRuntime").Attribute("version"));
            Assert.Equal("Standard", (string)config.Element("appSettings").Element("add").Attribute("value"));
            Assert.Equal("1", (string)Scalar("SELECT optionvalue FROM admin.options WHERE optionsection = 'DorroRix' AND optionkey = 'IsActivated'"));

            // Run again: the payment type is not listed twice, the earlier copy of the settings is kept, the config
            // is not written again.
            File.WriteAllText(folder + "/cwd/PowerPayLiteSettings.xml", "<PowerPayLiteSettings />");
            DateTime written = File.GetLastWriteTimeUtc(exe + "Ledger.exe.config");
            RunProgram();
            Assert.Contains("\"PaymentTypeIDs\":[7]", (string)Scalar("SELECT optionvalue FROM admin.options WHERE optionsection = 'DorroRixGlobalSettings' AND optionkey = 'DorroRix'"));
            Assert.Contains("12345", File.ReadAllText(data + "PowerPayLiteSettings.xml"));
            Assert.Equal(written, File.GetLastWriteTimeUtc(exe + "Ledger.exe.config"));
        }

        [Fact]
        public void AnotherEasyPay32LeavesTheOfficeAsItIs()
        {
            EasyPay("EasyPay Classic");

            new DorroRix().EnableIfUsingPowerPayLeEmv();

            Assert.Null(Scalar("SELECT optionvalue FROM admin.options WHERE optionsection = 'DorroRixGlobalSettings' AND optionkey = 'DorroRix'"));
        }

        [Fact]
        public void APaymentTypeThatIsNoByteIsNotCarriedButTheUpgradeGoesOn()
        {
            EasyPay("DorroRix.EmvLite");
            File.WriteAllText(data + "RallatoData.inf", "[EASYPAY DEFINITION MAP]\r\nInstalled=1\r\nDefID1=300\r\n");

            new DorroRix().EnableIfUsingPowerPayLeEmv();

            Assert.Null(Scalar("SELECT optionvalue FROM admin.options WHERE optionsection = 'DorroRixGlobalSettings' AND optionkey = 'DorroRix'"));
        }

        [Fact]
        public void WithoutLedgerExeConfigNoneIsMade()
        {
            File.Delete(exe + "Ledger.exe.config");

            new ModifyLedgerConfigUtility(new LedgerConfigDao()).Execute();

            Assert.False(File.Exists(exe + "Ledger.exe.config"));
        }

        private void EasyPay(string product)
        {
            var built = new CSharpCodeProvider().CompileAssemblyFromSource(new CompilerParameters { OutputAssembly = exe + "EasyPay32.dll" },
                "[assembly: System.Reflection.AssemblyProduct(\"" + product + "\")] class EasyPay {}");
            Assert.False(built.Errors.HasErrors);
        }

        private static void RunProgram()
        {
            typeof(DorroRix).Assembly.GetType("Pelnero.DorroRix.Upgrade.Program").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
        }

        private static object Get(string name)
        {
            using (var key = Registry.CurrentUser.OpenSubKey(Pelnero))
                return key?.GetValue(name);
        }

        private static void Set(string name, object value)
        {
            using (var key = Registry.CurrentUser.CreateSubKey(Pelnero))
            {
                if (value == null) key.DeleteValue(name, false); else key.SetValue(name, value);
            }
        }

        private static void Sql(string sql, params object[] values)
        {
            using (Connection con = Manager.GetNewConnection())
                con.ExecuteSQLNonQuery(sql, values.Select((v, i) => new Rallato.Persist.Common.SPParamTuple("@p" + i, v)).ToArray());
        }

        private static object Scalar(string sql)
        {
            using (Connection con = Manager.GetNewConnection())
                return con.ExecuteSQLQuerySelect(sql).FirstOrDefault();
        }
    }
}
