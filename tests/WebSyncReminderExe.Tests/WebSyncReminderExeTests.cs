using System;
using System.Reflection;
using Microsoft.Win32;
using Rallato.Persist.Core;
using Xunit;

namespace WebSyncReminderExe.Tests
{
    /// <summary>
    /// The program without arguments, as the reminder starts it: it records in HKCU ...\IDENT\WebSync whether the
    /// practice's WebSync account (the "-PR-" row of the database stand-in) is set up. The key and row are put back.
    /// </summary>
    public class WebSyncReminderExeTests : IDisposable
    {
        private const string WebSync = @"SOFTWARE\Pelnero Dental Systems, Inc.\Pelnero\IDENT\WebSync";
        private readonly bool keyExisted = Registry.CurrentUser.OpenSubKey(WebSync) != null;
        private readonly object oldValid = Registry.CurrentUser.OpenSubKey(WebSync)?.GetValue("ValidAccount");

        public void Dispose()
        {
            Sql("UPDATE admin.webrsc SET userid = '', password = '' WHERE webrscid = '-PR-'");
            if (!keyExisted)
                Registry.CurrentUser.DeleteSubKeyTree(WebSync, false);
            else
                using (var key = Registry.CurrentUser.CreateSubKey(WebSync))
                {
                    if (oldValid == null) key.DeleteValue("ValidAccount", false); else key.SetValue("ValidAccount", oldValid);
                }
        }

        [Fact]
        public void TheAccountsValidityIsRecorded()
        {
            Registry.CurrentUser.CreateSubKey(WebSync).Close();
            Sql("UPDATE admin.webrsc SET userid = 'office9', password = 'pw9' WHERE webrscid = '-PR-'");
            Run();
            Assert.Equal(1, ValidAccount());

            // A practice whose web account has no password yet.
            Sql("UPDATE admin.webrsc SET password = '' WHERE webrscid = '-PR-'");
            Run();
            Assert.Equal(0, ValidAccount());
        }

        private static int ValidAccount()
        {
            using (var key = Registry.CurrentUser.OpenSubKey(WebSync))
                return Convert.ToInt32(key.GetValue("ValidAccount"));
        }

        /// <summary>The program's worker with no arguments, in this process so that it shares the registry's view.</summary>
        private static void Run()
        {
            Type worker = Assembly.Load("WebSyncReminderExe").GetType("WebSyncReminderExe.Worker", true);
            Activator.CreateInstance(worker, BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { new string[0] }, null);
        }

        private static void Sql(string sql)
        {
            using (Connection con = Manager.GetNewConnection())
                con.ExecuteSQLNonQuery(sql);
        }
    }
}
