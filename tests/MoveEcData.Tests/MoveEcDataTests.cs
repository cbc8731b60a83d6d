using System;
using System.IO;
using System.Reflection;
using Rallato.PORep.Misc;
using Rallato.Shared.Nondb;
using Xunit;

namespace MoveEcData.Tests
{
    /// <summary>
    /// Runs the program's Main on a callserv.ini and eTrans.log of its own in the eClaims folder
    /// (General\ecspath, else bin/EClaims), against the practice database stand-in.
    /// </summary>
    public class MoveEcDataTests : IDisposable
    {
        readonly string folder = RegFuncs.GetEClaimsPath();
        readonly string ini, log;

        public MoveEcDataTests()
        {
            Directory.CreateDirectory(folder);
            ini = Path.Combine(folder, "callserv.ini");
            log = Path.Combine(folder, "eTrans.log");
        }

        public void Dispose()
        {
            File.Delete(ini);
            File.Delete(log);
        }

        static void RunMain() =>
            Assembly.Load("MoveEcData").GetType("MoveEcData.Program")
                .GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);

        [Fact]
        public void MovesLogonAndServerOutOfTheIniOnlyWhenTheLogIsRecent()
        {
            string server = "ezgateway" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string text = "[Logon]\nUserID=u1\nPassword=p1\n[FTPSERVER]\nDefaultServer=" + server + "\n";
            File.WriteAllText(ini, text);
            File.WriteAllText(log, "");

            File.SetLastWriteTime(log, DateTime.Today.AddDays(-40));
            RunMain();
            Assert.Equal(text, File.ReadAllText(ini));

            File.SetLastWriteTime(log, DateTime.Now);
            RunMain();
            Assert.Equal("NONE", RegFuncs.GetIniString("Logon", "UserID", "NONE", ini));
            Assert.Equal("NONE", RegFuncs.GetIniString("FTPSERVER", "DefaultServer", "NONE", ini));
            Assert.NotEmpty(esUserInfoRecord.LoadUserInfoByType(null, (short)1));
            Assert.Equal(server, new OptionsRecord("eTransLogon", "DefaultFTPServer").Optionvalue);
        }
    }
}
