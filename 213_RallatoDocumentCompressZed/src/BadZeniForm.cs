/*
 * Scans all document records on a background worker and lists the documents whose ZED file exists
 * but cannot be unpacked, then lets the user copy those files to a folder. One button either
 * starts the worker or asks it to cancel, and StartRunning and StopRunning swap the button caption
 * and show or hide the progress bar and the Close and Export buttons. The worker never changes
 * controls itself: InitMaxValue, UpdateStatus and AddDocumentToList call themselves again on the
 * UI thread through Invoke. RunWorkerCompleted sends both normal ends and cancellations back to
 * StopRunning.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace Rallato.Document.CompressZed
{
    public partial class BadZeniForm : Form
    {
        public BadZeniForm()
        {
            InitializeComponent();
        }

        private void AbortStartButton_Click(object sender, EventArgs e)
        {
            if (!_findThemWorker.IsBusy)
            {
                StartRunning();
            }
            else
            {
                StopRunning();
            }
        }

        /// <summary>
        /// Runs on Abort and again from RunWorkerCompleted. CancelAsync only sets a flag that the
        /// DoWork loop checks, so the controls are reset here before the worker has stopped. Export
        /// is offered only when at least one document was found.
        /// </summary>
        private void StopRunning()
        {
            if (_findThemWorker.IsBusy)
            {
                _findThemWorker.CancelAsync();
            }
            _abortStartButton.Text = "Start";
            _progressBar.Enabled = false;
            _progressBar.Visible = false;
            _closeButton.Enabled = true;
            _closeButton.Visible = true;
            if (_badFilesZeniListBox.Items.Count > 0)
            {
                _exportButton.Visible = true;
                _exportButton.Enabled = true;
            }
        }

        /// <summary>
        /// Shows the form modally, so the caller waits until Close is pressed.
        /// </summary>
        internal static void Launch()
        {
            BadZeniForm frm = new BadZeniForm();
            frm.ShowDialog();
        }

        private void StartRunning()
        {
            if (_findThemWorker.IsBusy)
            {
                MessageBox.Show("The process is already running.");
                return;
            }
            // Clears the results of the previous run. The list holds DCDocument objects, and
            // DisplayMember makes it show their ZFileName. Close is hidden while running because
            // the dialog has no control box.
            _badFilesZeniListBox.Items.Clear();
            _badFilesZeniListBox.DisplayMember = "ZFileName";
            _abortStartButton.Text = "Abort";
            _progressBar.Enabled = true;
            _progressBar.Visible = true;
            _closeButton.Enabled = false;
            _closeButton.Visible = false;
            _findThemWorker.RunWorkerAsync();
        }

        private void FindThemWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            POAssist.Documents.DocumentManager wf = new POAssist.Documents.DocumentManager();
            using (Persist.Core.Connection con = Rallato.Persist.Core.Manager.GetNewConnection())
            {
                Persist.EntityCollection<PORep.Documents.DCDocumentRecord> recs = Persist.EntityCollection<PORep.Documents.DCDocumentRecord>.LoadAll();
                int pos = 0;
                // The bar maximum is the record count, so pos, the number of records visited, maps
                // straight onto the bar.
                InitMaxValue(recs.Count);
                foreach (PORep.Documents.DCDocumentRecord rec in recs)
                {
                    // Checked before each record. Setting e.Cancel marks the run as cancelled.
                    if (_findThemWorker.CancellationPending)
                    {
                        e.Cancel = true;
                        break;
                    }
                    pos++;
                    POAssist.Documents.DCDocument doc = new POAssist.Documents.DCDocument(wf, rec.DocId);
                    // Only existing ZED files that fail to unpack are listed. Missing files are
                    // passed over.
                    if (doc.ZedFileExists())
                    {
                        if (!doc.CanBeUnpacked())
                        {
                            AddDocumentToList(doc);
                        }
                    }
                    // The bar moves only every fifth record. With 12 records it updates at 5 and
                    // 10, so the last two never show.
                    if ((pos % 5) == 0)
                    {
                        UpdateStatus(pos);
                    }
                }
            }
        }

        private void UpdateStatus(int pos)
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker( () => 
                {
                    this.UpdateStatus(pos);
                }));
            }
            else
            {
                _progressBar.Value = pos;
            }
        }

        private void InitMaxValue(int max)
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker( () => 
                {
                    this.InitMaxValue(max);
                }));
            }
            else
            {
                _progressBar.Maximum = max;
            }
        }

        private void AddDocumentToList(POAssist.Documents.DCDocument doc)
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker( () => 
                {
                    this.AddDocumentToList(doc);
                }));
            }
            else
            {
                _badFilesZeniListBox.Items.Add(doc);
            }
        }

        private void FindThemWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.StopRunning();
        }

        private void ExportButton_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            fbd.RootFolder = Environment.SpecialFolder.Desktop;
            fbd.ShowNewFolderButton = true;
            fbd.Description = "Select export folder";
            if (fbd.ShowDialog() == DialogResult.OK)
            {
                if (!System.IO.Directory.Exists(fbd.SelectedPath))
                {
                    System.IO.Directory.CreateDirectory(fbd.SelectedPath);
                }
                foreach (object item in _badFilesZeniListBox.Items)
                {
                    string srcFn = (item as POAssist.Documents.DCDocument).ZFileName;
                    // Keeps the path from the DocFiles folder down. For example,
                    // "D:\Data\DocFiles\A\DC0001.ZED" becomes "DocFiles\A\DC0001.ZED", because the
                    // +1 drops the backslash. Under "C:\Out" that gives
                    // "C:\Out\DocFiles\A\DC0001.ZED", and cutting it at "\DC0" gives the folder
                    // "C:\Out\DocFiles\A", which is created first.
                    string dir = srcFn.Substring(srcFn.IndexOf(@"\DocFiles\", StringComparison.CurrentCultureIgnoreCase) + 1);
                    string dstFn = System.IO.Path.Combine(fbd.SelectedPath, dir);
                    string dstDir = dstFn.Substring(0, dstFn.IndexOf(@"\DC0", StringComparison.CurrentCultureIgnoreCase));
                    if (!System.IO.Directory.Exists(dstDir))
                    {
                        System.IO.Directory.CreateDirectory(dstDir);
                    }
                    // A file of the same name in the export folder is overwritten.
                    System.IO.File.Copy(srcFn, dstFn, true);
                }
            }
        }

        private void CloseButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

    }
}
