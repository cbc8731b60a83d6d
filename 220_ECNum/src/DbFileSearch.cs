/*
 * Dialog that scans fixed drives for a set list of old claim database and index files and lets the
 * user delete what it finds. A form timer starts the BackgroundWorker once. Its DoWork walks each
 * ready fixed drive through the recursive DirSearch, which reports the folder being scanned as
 * progress and passes each matching file to the list view on the UI thread. The completion handler
 * turns the stop button into a delete button, whose click then deletes the paths kept in each
 * item's Tag.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Rallato.Shared.Nondb;

#endregion

namespace ECNum
{
    public partial class DbFileSearch : Form
    {
        /// <summary>
        /// Upper-case names; a file is listed only when its upper-cased name equals one of these
        /// sixteen entries, whatever the search pattern matched.
        /// </summary>
        private List<string> dbFilesList = new List<string>(new[]
        {
            "SYSINFO.DBF", "NXTCID.DBF", "EXTRINFO.DBF", "EXPLINFO.DBF", "NOTEINFO.DBF", "EMAIL.DBF", "PROCINFO.DBF",
            "CLMINFO.DBF", "SYSINFO.CDX", "NXTCID.CDX", "EXTRINFO.CDX", "EXPLINFO.CDX", "NOTEINFO.CDX", "EMAIL.CDX",
            "PROCINFO.CDX", "CLMINFO.CDX"
        });

        private List<string> patterns = new List<string>(new[] { "*.dbf", "*.cdx" });
        private Timer autoStart = new Timer();
        private BackgroundWorker m_worker = new BackgroundWorker();

        public DbFileSearch()
        {
            InitializeComponent();

            m_worker.WorkerSupportsCancellation = true;
            m_worker.WorkerReportsProgress = true;
            m_worker.DoWork += m_worker_DoWork;
            m_worker.RunWorkerCompleted += m_worker_RunWorkerCompleted;
            m_worker.ProgressChanged += m_worker_ProgressChanged;

            // Close stays disabled until the worker completes, and ControlBox is off, so the form
            // cannot be closed while a search is running.
            CloseBtn.Enabled = false;
            autoStart.Interval = 500;
            autoStart.Tick += AutoStart_Tick;
            autoStart.Start();
        }

        private void m_worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // UserState is the folder path DirSearch passes to ReportProgress; this handler runs
            // on the UI thread, so the label is set directly.
            CurrentSearchFolderLabel.Text = e.UserState as string;
        }

        private void m_worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // DoneButton changes role here: from now on m_worker.IsBusy is false, so
            // DoneButton_Click deletes instead of cancelling.
            DoneButton.Text = "Delete all listed files";
            CloseBtn.Enabled = true;
            if (!e.Cancelled)
            {
                CurrentSearchFolderLabel.Text = "Search completed...";
                if (FoundFilesListview.Items.Count != 0)
                {
                    CurrentSearchFolderLabel.Visible = false;
                    DoneButton.Enabled = true;
                    InfoLabel.Text =
                        "The files listed below are no longer used by Pelnero. It is recommended that they be deleted.";
                }
            }
            else
            {
                // After a stop, DoneButton stays disabled, so files found before the stop cannot
                // be deleted from this dialog.
                CurrentSearchFolderLabel.Text = "Search stopped...";
                DoneButton.Enabled = false;
            }
        }

        private void m_worker_DoWork(object sender, DoWorkEventArgs e)
        {
            //Get all the logical drives of computer
            var lstDrives = DriveInfo.GetDrives();
            // Cancellation is checked after each drive as well as inside DirSearch, so a stop ends
            // the loop before the next drive.
            foreach (var oSingleDrive in lstDrives)
            {
                //If drive type is harddrive and is ready
                if (oSingleDrive.DriveType == DriveType.Fixed && oSingleDrive.IsReady)
                {
                    //Get files of the drive
                    DirSearch(oSingleDrive.RootDirectory.FullName, patterns, dbFilesList);
                }

                if (m_worker.CancellationPending)
                    break;
            }

            if (m_worker.CancellationPending)
                e.Cancel = true;
        }

        private void AutoStart_Tick(object sender, EventArgs e)
        {
            // Stopping first keeps the timer from ticking again, so RunWorkerAsync is called only
            // once; a second call while busy would throw.
            autoStart.Stop();
            m_worker.RunWorkerAsync();
        }

        private void AddItemToListview(ListViewItem lvi)
        {
            // DirSearch runs on the worker thread; Invoke waits while this same method runs again
            // on the UI thread, where InvokeRequired is false and the item is added.
            if (InvokeRequired == true)
            {
                MethodInvoker mi = delegate
                {
                    AddItemToListview(lvi);
                };
                Invoke(mi);
            }
            else
            {
                FoundFilesListview.Items.Add(lvi);
            }
        }

        private void GetFilesInDirectory(string d, string pattern, List<string> specificFiles)
        {
            string[] filesInDir = Directory.GetFiles(d, pattern);

            foreach (string file in filesInDir)
            {
                var fi = new FileInfo(file);

                // Upper-casing makes the match case-insensitive but still whole-name, so
                // SysInfo.dbf matches SYSINFO.DBF while OLDSYSINFO.DBF is skipped.
                if (specificFiles.Contains(fi.Name.ToUpper()))
                {
                    var lvi = new ListViewItem();
                    lvi.Text = fi.Name;
                    lvi.SubItems.Add(fi.DirectoryName);
                    // Tag keeps the full path that DoneButton_Click deletes; the visible text is
                    // only the name.
                    lvi.Tag = file;
                    lvi.SubItems.Add(DateUtilities.DateToString(fi.LastWriteTime, "dd MMM yyyy"));
                    AddItemToListview(lvi);
                }
            }
        }

        /// <summary>
        /// Depth 2 from a drive root lists files in each top-level folder and in each of its
        /// subfolders, e.g. C:\A and C:\A\B, but not C:\A\B\C or the root itself; the call with
        /// depth 0 returns at once.
        /// </summary>
        private void DirSearch(string startingDir, List<string> pattern, List<string> specificFiles, int dirDepth = 2)
        {
            if (m_worker.CancellationPending)
                return;

            if (dirDepth == 0)
                return;

            //Now find all the subdirectories under this directory that we should recurse into.
            try
            {
                //We mustn't modify the incoming iterator!
                var incomingDirDepth = dirDepth;

                m_worker.ReportProgress(0, startingDir);
                string[] subDirs = Directory.GetDirectories(startingDir);

                foreach (string subDir in subDirs)
                {
                    // A failure in one subfolder, such as access denied, is written to the console
                    // and skips that folder and its whole subtree while the loop moves on to its
                    // siblings.
                    try
                    {
                        //Do the files in all of the subdirs
                        foreach (string onepattern in pattern)
                        {
                            GetFilesInDirectory(subDir, onepattern, specificFiles);
                        }

                        DirSearch(subDir, pattern, specificFiles, incomingDirDepth - 1);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.Message);
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        private void DoneButton_Click(object sender, EventArgs e)
        {
            if (m_worker.IsBusy)
            {
                m_worker.CancelAsync();
                DoneButton.Enabled = false;
            }
            else
            {
                if (MessageBox.Show("The listed files will be deleted. Continue?", "Pelnero Dental Systems",
                        MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    var errorDeleting = false;
                    for (var i = 0; i < FoundFilesListview.Items.Count; i++)
                    {
                        ListViewItem lvi = FoundFilesListview.Items[i];
                        if (lvi.Tag is string tag)
                        {
                            try
                            {
                                File.Delete(tag);
                                lvi.Text = "Deleted:" + lvi.Text;
                            }
                            catch
                            {
                                // Failures only set a flag, so the user gets one message however
                                // many files could not be deleted.
                                errorDeleting = true;
                            }
                        }
                    }

                    if (errorDeleting)
                    {
                        MessageBox.Show("Unable to delete one or more files.", "Pelnero Dental Systems", MessageBoxButtons.OK);
                    }
                }

                // Disabled whether the user answered Yes or No; the worker runs only once, so
                // deletion is offered only once per dialog.
                DoneButton.Enabled = false;
            }
        }

        private void CloseBtn_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
