#region

using System;
using System.Threading;
using System.Windows.Forms;
using Rallato.Snapshot.Classes;
using Timer = System.Windows.Forms.Timer;

#endregion

namespace Rallato.Snapshot
{
    /// <summary>
    ///     Progress bar form displayed when Create/Restore are invoked.
    ///     Contains code; see also the form's designer partial class for other controls and code.
    /// </summary>
    public partial class SShotProgressBar : Form
    {
        #region Class data members

        private Thread zipthread;
        private InstallationInfo installInfo;
        private ClientFunctions CF;
        private string statusBaseText;
        private bool bAllowClose;
        private Timer timer;

        #endregion

        #region Properties

        /// <summary>
        ///     Get/Set contents of status label.
        /// </summary>
        public string Status
        {
            get => statusLabel.Text;
            set => statusLabel.Text = value;
        }

        /// <summary>
        ///     Get/Set the progress bar percent done.
        /// </summary>
        public int CurrentProgressPercent
        {
            get => progressBar.Value;
            set => progressBar.Value = value;
        }

        #endregion

        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="info">Pointer to global information</param>
        /// <param name="clientFunctions">Pointer to global information</param>
        public SShotProgressBar(InstallationInfo info, ClientFunctions clientFunctions)
        {
            InitializeComponent();
            installInfo = info;
            CF = clientFunctions;

            CF.FileDone += SShotProgressBar_FileDoneEvent;
            CF.PercentUpdate += SShotProgressBar_PercentUpdate;

        }

        #region Events Handlers

        /// <summary>
        ///     If Cancel button is clicked, abort the thread since most work is done there.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_Click(object sender, EventArgs e)
        {
            // Abort raises ThreadAbortException inside ThreadFunction, whose catch block sets
            // AbortZipProcess and logs the error.
            zipthread.Abort(); // had to do Abort because normal cancel event is checked in compression/decompression loop.
            installInfo.LogMessage("User Canceled Snapshot Create.", true);
        }

        /// <summary>
        ///     When the progress dialog shows, kick off a thead to begin Create or Restore.
        ///     Start a timer that goes off every second to see if the thread has finished its work.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SShotProgressBar_Shown(object sender, EventArgs e)
        {
            if (installInfo.ExecuteType == DSFtype.CREATE)
            {
                Text = "Creating Snapshot...";
                statusBaseText = "Verifying Database Files... ";
                Status = statusBaseText;
            }
            else if (installInfo.ExecuteType == DSFtype.RESTORE)
            {
                Text = "Restoring Snapshot...";
                statusBaseText = "Restoring Database Files... ";
                Status = statusBaseText;
            }

            // Continue marks the work as in progress. ThreadFunction replaces it with Normal or
            // UnexpectedError, but if the thread is aborted it stays Continue.
            CF.InstallInfo.DialogExit = DialogExitType.Continue;

            // Start the thread function to process the Create/Restore, start a time (to check its status), and then start the thread.
            zipthread = new Thread(ThreadFunction);
            // The WinForms timer ticks on the UI thread, so Timer_Tick can close the form
            // directly. It is started before the thread so polling is already running when the
            // work begins.
            timer = new Timer {Interval = 1000};
            timer.Tick += Timer_Tick;
            timer.Start();
            zipthread.Start();
        }

        /// <summary>
        ///     Every second, see if the thread has finished.
        ///     Stop the timer, then close this dialog and log that the progress bar form has terminated.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Timer_Tick(object sender, EventArgs e)
        {
            // IsAlive becomes false once ThreadFunction returns, whether the work finished, failed
            // or was aborted.
            if (!zipthread.IsAlive)
            {
                timer.Stop();
                // Close() from code also reports CloseReason.UserClosing, so without this flag
                // FormClosing would cancel the close.
                bAllowClose = true;
                Close();

                // If you get here normally, the thread has done its work and finished...
                var sAction = installInfo.Create ? "Create" : "Restore";
                // This is logged after Close and picks the wording from installInfo.Create, not
                // ExecuteType.
                installInfo.LogMessage("Completed Snapshot " + sAction + " process - UI Mode - Normal Exit.", true);
            }
        }

        /// <summary>
        ///     This function is thead that create/restores the Snapshot.
        ///     Tell that data compression/decompression thread to abort and clean up.
        /// </summary>
        private void ThreadFunction()
        {
            try
            {
                var bResult = false;
                // Any ExecuteType other than Create or Restore leaves bResult false, which is
                // recorded as UnexpectedError.
                switch (installInfo.ExecuteType)
                {
                    case DSFtype.CREATE:
                        bResult = CF.CreateDSF();
                        break;
                    case DSFtype.RESTORE:
                        bResult = CF.RestoreDSF();
                        break;
                }

                CF.InstallInfo.DialogExit = bResult
                    ? DialogExitType.SUCCESS
                    : DialogExitType.FAIL;
            }
            catch (ThreadAbortException ex)
            {
                // Tells the compression/decompression code to stop. The abort exception is
                // re-raised automatically when this catch block ends.
                CF.AbortZipProcess = true;
                Console.WriteLine(ex.Message);
                if (installInfo.ExecuteType == DSFtype.CREATE)
                {
                    installInfo.LogMessage("Unspecified Error Creating Snapshot.", true);
                }
                else
                {
                    installInfo.LogMessage("Unspecified Error Restoring Snapshot.", true);
                }
            }
        }

        /// <summary>
        ///     Subscribe to event that the client managed has issued that the percent complete has changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="percent"></param>
        private void SShotProgressBar_PercentUpdate(object sender, int percent)
        {
            // PercentUpdate is raised on the worker thread, so the update is marshalled through
            // SetProgressPercent.
            SetProgressPercent(percent);
        }

        /// <summary>
        ///     Delegate callback method that allows the percent complete event to update the progress bar.
        ///     Called from the Client Managed thread.
        /// </summary>
        /// <param name="percent">Percent complete</param>
        private delegate void Set_progressBarPercentCallback(int percent);

        /// <summary>
        ///     Invokes the percent complete delegate callback method.
        /// </summary>
        /// <param name="percent">Percent complete</param>
        private void SetProgressPercent(int percent)
        {
            // Invoke is synchronous, so the worker waits until the UI thread has applied the
            // value.
            if (progressBar.InvokeRequired)
            {
                var d = new Set_progressBarPercentCallback(SetProgressPercent);
                Invoke(d, new object[] {percent});
            }
            else
            {
                // The value must lie within the bar's Minimum..Maximum range (0..100 by default),
                // or the setter throws ArgumentOutOfRangeException.
                CurrentProgressPercent = percent;
            }
        }

        /// <summary>
        ///     Subscribe to event that the client managed has issued fired that a database file has been processed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="fileName">Name of file processed</param>
        private void SShotProgressBar_FileDoneEvent(object sender, string fileName)
        {
            // FileDone is also raised on the worker thread and has to go through the Invoke path
            // below.
            Set_statusLabelText(fileName);
        }

        /// <summary>
        ///     Delegate callback method that allows a file processed event to update the status label on the form
        /// </summary>
        /// <param name="text">Name of file processed</param>
        private delegate void Set_statusLabelTextCallback(string text);

        /// <summary>
        ///     Invokes the delegate for updating the status.
        /// </summary>
        /// <param name="text">Name of file processed</param>
        private void Set_statusLabelText(string text)
        {
            if (statusLabel.InvokeRequired)
            {
                var d = new Set_statusLabelTextCallback(Set_statusLabelText);
                // This blocks the worker until the label is updated. It relies on the UI thread
                // not waiting on the worker at that moment.
                Invoke(d, new object[] {text});
            }
            else
            {
                // The file name is appended to the mode prefix, e.g. "Restoring Database Files...
                // " + the name of the file just processed.
                Status = statusBaseText + text;
            }
        }

        /// <summary>
        ///     Don't allow progress bar form to be closed unless the thread has completed its work
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SShotProgressBar_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Users could not cancel so no need for logging.
            if ((e.CloseReason == CloseReason.UserClosing) && (bAllowClose == false))
            {
                // With no control box, a user-initiated close can only come from keys such as
                // Alt+F4. These are refused until Timer_Tick sets bAllowClose.
                e.Cancel = true;
            }
        }

        #endregion
    }
}
