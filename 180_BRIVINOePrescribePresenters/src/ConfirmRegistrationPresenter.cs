/*
 * Shows a modal message list for confirming one user's registration at a site, with the work run
 * on a BackgroundWorker. Show stores the user and site and opens the dialog. Its Loaded event
 * disables OK and starts the worker, so the work begins only once the window exists. When the
 * worker completes, any error is logged and listed, and OK is enabled again either way.
 */
using System.Windows;
using System.ComponentModel;

using System.Diagnostics;

using BRIVINO.ePrescribe.UI.Default;

using BRIVINO.ePrescribe.Data;
using BRIVINO.ePrescribe.Data.Common;
using BRIVINO.ePrescribe.Common;

namespace BRIVINO.ePrescribe.Presenters
{
    internal class ConfirmRegistrationPresenter
    {
        private MessageListView view;
        private PrescribeData model;

        private BackgroundWorker backgroundWorker;
        private User confirmUser;
        private Site currentSite;

        public ConfirmRegistrationPresenter(PrescribeData tempModel)
        {
            this.model = tempModel;
            this.view = new MessageListView();
            // Fixed size of 420 by 420 units for the message list.
            this.view.Width = 420.0;
            this.view.Height = 420.0;

            backgroundWorker = new BackgroundWorker();
            // Without this flag, BackgroundWorker.ReportProgress throws InvalidOperationException.
            this.backgroundWorker.WorkerReportsProgress = true;
            this.backgroundWorker.ProgressChanged += new ProgressChangedEventHandler(backgroundWorker_ProgressChanged);
            this.backgroundWorker.DoWork += new DoWorkEventHandler(backgroundWorker_DoWork);
            this.backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker_RunWorkerCompleted);

            view.Loaded += new RoutedEventHandler(view_Loaded);
        }
        public void Show(User tempUser, Site tempSite)
        {
            confirmUser = tempUser;
            currentSite = tempSite;

            view.SetHeaderMessage("Confirming registration...");
            view.ShowDialog();
        }
        void view_Loaded(object sender, RoutedEventArgs e)
        {
            // OK stays disabled until the worker's completion handler runs.
            view.SetOkButtonEnabled(false);

            this.backgroundWorker.RunWorkerAsync();
        }
        void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            e.Result = true;
        }
        /// <summary>
        /// Raised on the thread that started the worker, here the UI thread from Loaded, so the
        /// view can be updated directly; the message is the user state passed to ReportProgress.
        /// </summary>
        void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            view.AddMessage(e.UserState.ToString());
        }
        void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // e.Error holds any exception thrown inside DoWork; accessing e.Result when it is set
            // would rethrow it, so only Error is read.
            if (e.Error != null)
            {
                string errorMessage = "An error has occurred preparing the registration handoff";
                TraceLog.LogError(errorMessage, e.Error);
                view.AddMessage(errorMessage);
            }

            view.SetOkButtonEnabled(true);
        }
        /// <summary>
        /// Logs the message at the given level, then sends it as the user state with a percentage
        /// of 0, so the ProgressChanged handler adds it to the view.
        /// </summary>
        private void ReportProgress(TraceLevel traceLevel, string message)
        {
            TraceLog.LogAny(traceLevel, message);
            this.backgroundWorker.ReportProgress(0, message);
        }

    }// End of Class
}// End of Namespace
