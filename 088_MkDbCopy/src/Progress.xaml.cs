using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

using System.Net;
using System.Timers;

using Rallato.AdminCore;
using Rallato.Snapshot.Classes;
using Rallato.Snapshot.Server;

namespace MkDbCopy
{
    /// <summary>
    /// Shows the progress of the database export in a progress window
    /// </summary>
    [ExcludeFromCodeCoverage]
    public partial class DbBackupProgress : Window
    {
        [DllImport("kernel32", EntryPoint = "WritePrivateProfileString", SetLastError = true)]
        private static extern int WritePrivateProfileString(string pSection, string pKey, string pValue, string pFile);

        delegate void Set_statusLabelTextCallback(string text);
        delegate void Set_ProgressbarValueCallback(int percentDone);
        delegate void CloseFormDelegate();
        delegate void EnableCloseButtonDelegate();

        private SnapshotHost m_snapshothost;

        private System.Timers.Timer m_timer = new System.Timers.Timer(5000);

        private bool bFirstTime = true;
        private BackgroundWorker m_worker = new BackgroundWorker();       // Used to wait for ServerHost to build and show it's Dialog

        /// <summary>
        /// Initializes a new instance of the <see cref="DbBackupProgress"/> class.
        /// </summary>   
        public DbBackupProgress()
        {
            InitializeComponent();
            
            Title = "Export Progress";

            ProgressStatusLabel.Content = string.Empty;

            m_snapshothost = new SnapshotHost();

            // Create the worker so we can start the thread that will take care of loading and running a processing Form.
            m_worker.WorkerSupportsCancellation = false;
            m_worker.DoWork += new DoWorkEventHandler(MakeCopy_DoWork);
            m_worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(MakeCopy_WorkerCompleted);

            // Fires once only; the window closes 5 seconds after the Close button is enabled.
            m_timer.AutoReset = false;
            m_timer.Elapsed += new ElapsedEventHandler(AutoCloseTimer_Elapsed);

            BackUpCompleted = false;
        }

        private void CloseForm()
        {
            // BeginInvoke queues this method again on the UI thread, where CheckAccess is then
            // true.
            if (this.CheckAccess()) // called on UI thread
            {
                // Close the copy window
                this.Close();
            }
            else
            {
                CloseFormDelegate del = new CloseFormDelegate(CloseForm);
                this.Dispatcher.BeginInvoke(del, null);
            }
        }
        private void AutoCloseTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Elapsed runs on a thread-pool thread, so CloseForm marshals the close to the UI
            // thread.
            m_timer.Enabled = false;
            CloseForm();
        }

        private bool BackUpCompleted
        {
            get;
            set;
        }

        private void MakeCopy_WorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            EnableCloseButton();
        }

        private void Set_statusLabelText(string text)
        {
            // Progress events arrive on the worker thread; the update is posted to the label's
            // dispatcher without waiting.
            if (this.ProgressStatusLabel.CheckAccess())       // called on UI thread
                this.ProgressStatusLabel.Content = text;
            else
            {
                Set_statusLabelTextCallback d = new Set_statusLabelTextCallback(Set_statusLabelText);
                this.ProgressStatusLabel.Dispatcher.BeginInvoke(d, new object[] { text });
            }
        }
        private void Set_progressValue(int percentDone)
        {
            if (this.ExportRestoreProgressBar.CheckAccess())       // called on UI thread
            {
                this.ExportRestoreProgressBar.Value = percentDone;
                this.ProgressPercentLabel.Text = percentDone.ToString() + "%"; 
            }
            else
            {
                Set_ProgressbarValueCallback d = new Set_ProgressbarValueCallback(Set_progressValue);
                this.ExportRestoreProgressBar.Dispatcher.BeginInvoke(d, new object[] { percentDone });
            }
        }

        public void OnSnapshotProgressEvent(object sender, int percentDone)
        {
            Set_progressValue(percentDone);
        }
        public void OnSnapshotFileDoneEvent(object sender, string fileName)
        {
            Set_statusLabelText(fileName);
        }

        private void Window_Activated(object sender, System.EventArgs e)
        {
            // Activated fires every time focus returns, so this flag makes sure only one export is
            // ever started.
            if (bFirstTime)
            {
                // This handler will run each time that the window is activated or focus is returned to
                // this window.  This test will prevent us from running more than one copy of the worker thread
                bFirstTime = false;
                if (!m_worker.IsBusy)
                {
                    m_worker.RunWorkerAsync();
                    // Will start the thread that controls the load of the progress dialog.
                }
            }
        }
        private void MakeCopy_DoWork(object sender, DoWorkEventArgs e)
        {
            PerformDbOperation();
        }

        private void EnableCloseButton()
        {
            if (CloseButton.CheckAccess())       // called on UI thread
            {
                // Starts the 5 second auto-close countdown once the export ends, whether or not it
                // succeeded.
                m_timer.Enabled = true;
                CloseButton.IsEnabled = true;
            }
            else
            {
                EnableCloseButtonDelegate d = new EnableCloseButtonDelegate(EnableCloseButton);
                CloseButton.Dispatcher.BeginInvoke(d, null);
            }
        }

        private void PerformDbOperation()
        {
            ServerFunctions serverFunctions = null;
            // Semicolon-separated options passed as they stand to ServerFunctions; the host name
            // comes first.
            string actionType = System.Net.Dns.GetHostName() + ";UI;ebackup;excludeimages;ebackup;EBK;noreg;nofile;excludedocs";
            try
            {
                serverFunctions = new ServerFunctions(actionType);
                serverFunctions.FileDone += new SnapshotFileDoneEventHandler(OnSnapshotFileDoneEvent);
                serverFunctions.PercentUpdate += new SnapshotPercentUpdateEventHandler(OnSnapshotProgressEvent);

                FunctionStatus nStatus = serverFunctions.MakeBackupCopy();

                // WARNING_CANT_CHG_FILE_OWNER still counts as a success, so the success time is
                // recorded for both statuses.
                if (nStatus == FunctionStatus.SUCCESS || nStatus == FunctionStatus.WARN_SET_PERMISSION)
                {
                    //Mark the success time for showing on EService
                    string infPath = RallatoRegistry.InfFile(RallatoRegistry.GetAppSettingsString("General", "DatabaseName", "PelneroSQL"));
                    //Write With new a date to inf file
                    WritePrivateProfileString(App.InfSettingSection, App.InfSettingSuccess, DateTime.Now.ToString(App.LastSuccessfulBackupDateFormat), infPath);
                    // The Started key is removed only on a clean OK; after a warning or an error
                    // it stays behind as the job lock.
                    if (nStatus == FunctionStatus.SUCCESS)
                    {
                        //Remove the job lock
                        WritePrivateProfileString(App.InfSettingSection, App.InfSettingStart, null, infPath);
                        Set_statusLabelText("Export complete");
                    }
                    else
                    {
                        // "1" flags the permission warning; App clears this key at the next start.
                        WritePrivateProfileString(App.InfSettingSection, App.InfSettingSetPermission, "1", infPath);
                        Set_statusLabelText("Export completed with warnings");
                    }
                    
                    // Unhooked before forcing 100% so a late percent event cannot overwrite the
                    // final value.
                    serverFunctions.PercentUpdate -= new SnapshotPercentUpdateEventHandler(OnSnapshotProgressEvent);
                    serverFunctions.FileDone -= new SnapshotFileDoneEventHandler(OnSnapshotFileDoneEvent);
                    Set_progressValue(100);
                    BackUpCompleted = true;
                }
                else
                {
                      Set_statusLabelText("Error during export");
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("There was an error :" + ex.Message);
                Set_statusLabelText("Error during export");

                if (serverFunctions != null)
                {
                    serverFunctions.PercentUpdate -= new SnapshotPercentUpdateEventHandler(OnSnapshotProgressEvent);
                    serverFunctions.FileDone -= new SnapshotFileDoneEventHandler(OnSnapshotFileDoneEvent);
                    //Keep the lock
                }
                BackUpCompleted = false;
            }
        }

        /// <summary>
        /// The Close button click event handler.
        /// </summary>
        /// <param name="sender">Object that fired the event.</param>
        /// <param name="e">A RoutedEventArgs that contains the event data.</param>
        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            // Stops the pending auto-close so it cannot try to close a window that is already
            // closed.
            m_timer.Enabled = false;
            this.Close();
        }
    }

}
