/*
 * A form for browsing a log folder as a tree and showing a selected file's text, decrypting files
 * ending in ".dat" with a key built from the username and password boxes. The constructor prefills
 * those credentials from a database row and the default log path, then builds the tree. Selecting
 * a node reads the file; for a decrypted file the format button toggles between indented XML and
 * the text as decrypted, keeping the unformatted text in OrigXML. Choosing another folder rebuilds
 * the tree and clears the shown file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Rallato.Persist.Core;
using Rallato.Shared.Nondb;

namespace ElveNia
{
    public partial class ViewWebSyncHistory : Form
    {
        public ViewWebSyncHistory()
        {
            InitializeComponent();

            // The format button stays disabled until a ".dat" file has been decrypted in
            // TvDirs_AfterSelect.
            BtnChangeFormat.Text = "Format XML";
            BtnChangeFormat.Enabled = false;

            using (var conn = Manager.GetNewConnection())
            {

                var lst = conn.ExecuteSQLQuerySelect(
                    "SELECT userid, password FROM admin.webrsc where webrscid = '-PR-'");
                // The credentials are filled only when exactly one row comes back; otherwise both
                // boxes stay empty and the user must type them before any ".dat" file can be
                // decrypted.
                if ((lst != null) && lst.Count == 1)
                {
                    var subLst = lst[0] as List<Object>;
                    if (subLst != null)
                    {
                        // Columns follow the SELECT order: index 0 is userid and index 1 is
                        // password.
                        TbUsername.Text = Convert.ToString(subLst[0]).Trim();
                        TbPassword.Text = Convert.ToString(subLst[1]).Trim();
                    }
                }
            }
            TbLogPath.Text = Path.Combine(RegFuncs.GetDatabasePath(), "TOOLBAR LOG");

            PopulateTree();
        }

        private void PopulateTree() 
        {
            TvDirs.Nodes.Clear();

            if (!Directory.Exists(TbLogPath.Text))
            {
                TbContents.Text = @"Path not accessible";
                return;
            }

            // The root node's text is the full folder path, so each descendant's
            // TreeNode.FullPath, joined with the default backslash separator, is a real file
            // system path that TvDirs_AfterSelect and BtnChangeFormat_Click can open.
            var node = new TreeNode(TbLogPath.Text);
            TvDirs.Nodes.Add(node);
            node.Expand();

            GetSubDirectoryNodes(node, node.Text, 1);
            Application.DoEvents();
        }

        private class FileComparer : IComparer<FileInfo>
        {
            public int Compare(FileInfo x, FileInfo y)
            {
                if (x.LastWriteTime < y.LastWriteTime)
                {
                    return -1;
                }
                // Orders files oldest first by last write time; equal times return 0, so List.Sort
                // may leave those files in any order.
                return (x.LastWriteTime > y.LastWriteTime) ? 1 : 0;
            }
        }

        private void GetSubDirectoryNodes(TreeNode parentNode, string fullname, int level)
        {
            try
            {
                var thisDir = new DirectoryInfo(fullname);

                foreach (var directoryInfo in thisDir.GetDirectories())
                {
                    TreeNode node = new TreeNode(directoryInfo.Name);
                    parentNode.Nodes.Add(node);
                    // Started at level 1, the recursion lists subdirectories three levels deep,
                    // but files only for the root and the first two levels; third-level folders
                    // appear as empty nodes.
                    if (level < 3)
                    {
                        GetSubDirectoryNodes(node, directoryInfo.FullName, level + 1);
                    }
                }

                var fileData = thisDir.GetFiles();
                var lst = new List<FileInfo>();

                foreach (FileInfo file in fileData)
                {
                    lst.Add(file);
                }

                IComparer<FileInfo> fileComparer = new FileComparer();
                lst.Sort(fileComparer);

                foreach (FileInfo file in lst)
                {
                    var fileNode = new TreeNode(file.Name);
                    // Files whose name compares equal to "key.dat" are left out of the tree, so
                    // they can never be selected.
                    if (file.Name.CompareTo("key.dat") != 0)
                    {
                        fileNode.ToolTipText = file.Length + @" bytes";
                        parentNode.Nodes.Add(fileNode);
                    }
                }
            }
            catch (Exception exc)
            {
                // A failure, for example an unreadable folder, stops only this directory's
                // listing; the caller keeps adding the remaining siblings.
                MessageBox.Show(exc.Message);
            }
        }

        private void BtnDone_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void BtnExpandAll_Click(object sender, EventArgs e)
        {
            TvDirs.ExpandAll();
        }

        private void BtnCollapseAll_Click(object sender, EventArgs e)
        {
            TvDirs.CollapseAll();
        }

        private void TvDirs_AfterSelect(object sender, TreeViewEventArgs e)
        {
            var fullName = TvDirs.SelectedNode.FullPath;
            var file = new FileInfo(fullName);
            // Directory nodes fail this check, so selecting a folder leaves the previous file
            // shown.
            if (!file.Exists)
            {
                return;
            }
            TbFileName.Text = file.Name;
            var sr = new StreamReader(fullName);
            var inputStr = sr.ReadToEnd();
            sr.Close();
            if (file.Name.EndsWith(".dat"))
            {
                try
                {
                    // The key is the plain concatenation, so "ab" + "c" and "a" + "bc" give the
                    // same key.
                    string key = TbUsername.Text + TbPassword.Text;
                    TbContents.Text = DecryptString(inputStr, key);
                    BtnChangeFormat.Text = @"Format XML";
                    BtnChangeFormat.Enabled = true;
                }
                catch
                {
                    TbContents.Text = @"Invalid username and/or password";
                    // Moving the selection to the parent raises AfterSelect again; the parent is a
                    // directory, so that call returns early and the error text stays.
                    TvDirs.SelectedNode = TvDirs.SelectedNode.Parent;
                    TbUsername.Focus();
                }

                
            }
            else
            {
                TbContents.Text = inputStr;
                BtnChangeFormat.Enabled = false;
            }
        }

        private void BtnFolderPicker_Click(object sender, EventArgs e)
        {
            if (FolderBrowserDialog1.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            TbLogPath.Text = FolderBrowserDialog1.SelectedPath;
            PopulateTree();
            TbContents.Text = @"";
            TbFileName.Text = @"";
            BtnChangeFormat.Enabled = false;
        }

        private static string DecryptString(string inputStr, string key)
        {
            var md5 = new MD5CryptoServiceProvider();
            // MD5 yields 16 bytes, which TripleDES takes as a two-part key in which the first 8
            // bytes are reused as the third key.
            var arr1 = md5.ComputeHash(Encoding.ASCII.GetBytes(key));
            md5.Clear();

            var td = new TripleDESCryptoServiceProvider();
            td.Key = arr1;
            td.Mode = CipherMode.ECB;

            var arr0 = Convert.FromBase64String(inputStr);
            // A wrong key usually surfaces here as a padding error, and bad Base64 throws in the
            // line above; both reach the catch in TvDirs_AfterSelect.
            var arr2 = td.CreateDecryptor().TransformFinalBlock(arr0, 0, arr0.Length);
            td.Clear();

            // ASCII decoding turns any byte above 127 into '?'.
            return Encoding.ASCII.GetString(arr2);
        }

        private string OrigXML { get; set; }
        public static string PrettyPrint(string XML)
        {
            var outputStream = new MemoryStream();

            // Configure the XmlTextWriter.
            var writer = new XmlTextWriter(outputStream, Encoding.Unicode);
            // See http://msdn.microsoft.com/xml/general/filetransform.asp
            var doc = new XmlDocument();
            // With no resolver, LoadXml does not fetch external DTDs or entities named in the
            // text.
            doc.XmlResolver = null;
            string outputString;
            try
            {
                doc.LoadXml(XML);
                writer.Formatting = System.Xml.Formatting.Indented;
                writer.Indentation = 5;
                doc.WriteContentTo(writer);
                writer.Flush();
                outputStream.Flush();

                // Have to rewind the MemoryStream in order to read
                // its contents.
                outputStream.Position = 0;

                // Read MemoryStream contents into a StreamReader.
                var outputReader = new StreamReader(outputStream);

                // Extract the text from the StreamReader.
                outputString = outputReader.ReadToEnd();
            }
            catch (XmlException)
            {
                MessageBox.Show(@"Can't format this XML.");
                // On malformed XML the input is returned unchanged, so the caller's toggle still
                // flips its label.
                return XML;
            }
            outputStream.Close();
            writer.Close();

            return outputString;
        }

        private void BtnChangeFormat_Click(object sender, EventArgs e)
        {
            var file = new FileInfo(TvDirs.SelectedNode.FullPath);
            // Guards against clicks while a non-".dat" file is selected.
            if (!file.Exists || !file.Name.EndsWith(".dat"))
            {
                return;
            }

            if (BtnChangeFormat.Text == @"Format XML")
            {
                // The label doubles as toggle state; OrigXML is saved before formatting so the
                // other branch can restore the exact decrypted text.
                OrigXML = TbContents.Text;
                TbContents.Text = PrettyPrint(TbContents.Text);
                BtnChangeFormat.Text = @"Original XML";
            }
            else
            {
                TbContents.Text = OrigXML;
                BtnChangeFormat.Text = @"Format XML";
            }
            
        }
    }
}
