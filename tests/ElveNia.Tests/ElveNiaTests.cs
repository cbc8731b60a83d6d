using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Xunit;

namespace ElveNia.Tests
{
    /// <summary>
    /// The viewer over the practice database stand-in: the web account's "-PR-" row and a
    /// TOOLBAR LOG folder in a temporary common path (General\CommonPath, put back afterwards).
    /// </summary>
    public class ElveNiaTests : IDisposable
    {
        private const string General = @"Software\Pelnero Dental Systems, Inc.\Pelnero\General";
        private const string Log = "<WebSync><Upload patients=\"1\"><Patient id=\"7\">Ann</Patient></Upload></WebSync>";
        private readonly string common = Path.Combine(Path.GetTempPath(), "elvenia-" + Guid.NewGuid().ToString("N")) + "/";
        private readonly object oldCommon = Registry.CurrentUser.OpenSubKey(General)?.GetValue("CommonPath");
        private readonly string logFolder;

        public ElveNiaTests()
        {
            logFolder = Path.Combine(common, "Data", "TOOLBAR LOG");
            Directory.CreateDirectory(Path.Combine(logFolder, "2026-12"));
            File.WriteAllText(Path.Combine(logFolder, "2026-12", "upload.dat"), Encrypt(Log, "OFFICE7secret"));
            File.WriteAllText(Path.Combine(logFolder, "key.dat"), "key");
            using (var key = Registry.CurrentUser.CreateSubKey(General))
                key.SetValue("CommonPath", common);
            using (Connection con = Manager.GetNewConnection())
            {
                con.ExecuteSQLNonQuery("UPDATE admin.webrsc SET userid = ?, password = ? WHERE webrscid = '-PR-'",
                    new SPParamTuple("@u", "OFFICE7 "), new SPParamTuple("@p", "secret  "));
            }
        }

        public void Dispose()
        {
            using (Connection con = Manager.GetNewConnection())
                con.ExecuteSQLNonQuery("UPDATE admin.webrsc SET userid = '', password = '' WHERE webrscid = '-PR-'");
            using (var key = Registry.CurrentUser.CreateSubKey(General))
            {
                if (oldCommon == null) key.DeleteValue("CommonPath", false); else key.SetValue("CommonPath", oldCommon);
            }
            Directory.Delete(common, true);
        }

        /// <summary>The toolbar's log encryption as the viewer undoes it: 3DES (ECB) keyed by MD5 of user and password, Base64.</summary>
        private static string Encrypt(string text, string key)
        {
            var des = new TripleDESCryptoServiceProvider { Key = MD5.Create().ComputeHash(Encoding.ASCII.GetBytes(key)), Mode = CipherMode.ECB };
            byte[] plain = Encoding.ASCII.GetBytes(text);
            return Convert.ToBase64String(des.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length));
        }

        [Fact]
        public void LogIsListedDecryptedWithTheWebAccountAndFormatted()
        {
            using (var form = new ViewWebSyncHistory())
            {
                form.Show();
                Assert.Equal("OFFICE7", form.TbUsername.Text);
                TreeNode root = form.TvDirs.Nodes[0];
                Assert.Equal(new[] { "2026-12" }, root.Nodes.Cast<TreeNode>().Select(n => n.Text));   // key.dat is not listed

                form.TvDirs.SelectedNode = root.Nodes[0].Nodes[0];
                Assert.Equal(Log, form.TbContents.Text);
                form.BtnChangeFormat.PerformClick();
                Assert.StartsWith("<WebSync>" + Environment.NewLine + "     <Upload", form.TbContents.Text);
                form.BtnChangeFormat.PerformClick();
                Assert.Equal(Log, form.TbContents.Text);
            }
        }

        [Fact]
        public void WrongPasswordIsReportedInsteadOfTheLog()
        {
            using (var form = new ViewWebSyncHistory())
            {
                form.Show();
                form.TbPassword.Text = "guess";
                TreeNode folder = form.TvDirs.Nodes[0].Nodes[0];
                form.TvDirs.SelectedNode = folder.Nodes[0];
                Assert.Equal("Invalid username and/or password", form.TbContents.Text);
                Assert.Same(folder, form.TvDirs.SelectedNode);
            }
        }
    }
}
