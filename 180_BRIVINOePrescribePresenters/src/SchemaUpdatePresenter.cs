/*
 * Runs the local database schema update on a BackgroundWorker while a modal dialog shows its
 * progress, and reports through Show whether the update succeeded. Opening the dialog raises
 * Loaded, which starts the worker. DoWork calls UpdateSchema, progress events from the data layer
 * are forwarded through ReportProgress to the view's message list, and the completion handler sets
 * the buttons. After a failure, Try Again restarts the same worker, so the update can run more
 * than once per dialog.
 */
using System;
using System.ComponentModel;
using System.Windows;

using BRIVINO.ePrescribe.Data;
using BRIVINO.ePrescribe.UI;
using BRIVINO.ePrescribe.UI.Common;
using BRIVINO.ePrescribe.Common;
using BRIVINO.ePrescribe.Data.Common;

namespace BRIVINO.ePrescribe.Presenters
{
    public class SchemaUpdatePresenter
    {
        private ISchemaUpdateView view;
        private PrescribeData model;
        private BackgroundWorker backgroundWorker;

        public SchemaUpdatePresenter(ISchemaUpdateView tempView, PrescribeData tempModel)
        {
            view = tempView;
            model = tempModel;

            backgroundWorker = new BackgroundWorker();
            // ReportProgress throws unless this is true, and LocalData_SchemaUpdateProgress
            // depends on it to pass messages to the view.
            backgroundWorker.WorkerReportsProgress = true;
            backgroundWorker.ProgressChanged += new ProgressChangedEventHandler(backgroundWorker_ProgressChanged);
            backgroundWorker.DoWork += new DoWorkEventHandler(backgroundWorker_DoWork);
            backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker_RunWorkerCompleted);

            view.Loaded += new RoutedEventHandler(view_Loaded);

            view.TryAgainClicked += new EventHandler(view_TryAgainClicked);

            model.LocalData.SchemaUpdateProgress += new EventHandler<SchemaUpdateEventArgs>(LocalData_SchemaUpdateProgress);
        }

        public bool Show()
        {
            bool returnValue = false;
            // OK and Cancel start disabled and Try Again hidden; only the completion handler turns
            // them on, so none of them is usable before the first run ends.
            view.SetCancelEnabled(false);
            view.SetOkEnabled(false);
            view.SetTryAgainVisible(Visibility.Hidden);

            bool? result = view.ShowDialog();

            // A null dialog result counts as false, the same as a failed update.
            if (result.HasValue)
            {
                returnValue = result.Value;
            }

            return returnValue;
        }

        /// <summary>
        /// RunWorkerAsync throws if the worker is still busy, and Try Again stays visible while a
        /// retry runs, so a click during a running update is ignored.
        /// </summary>
        void view_TryAgainClicked(object sender, EventArgs e)
        {
            if (!backgroundWorker.IsBusy)
            {
                backgroundWorker.RunWorkerAsync();
            }
        }

        void view_Loaded(object sender, RoutedEventArgs e)
        {
            backgroundWorker.RunWorkerAsync();
        }

        void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The && short-circuit matters: reading e.Result when e.Error is set rethrows the
            // worker's exception, so Result is read only after a run without error.
            bool result = e.Error == null && (bool)e.Result;

            if (e.Error != null)
            {
                string message = "An error has occurred updating the database";
                TraceLog.LogError(message, e.Error);
                view.AddMessage(message);
            }

            if (result)
            {
                view.SetOkEnabled(true);
                view.SetCancelEnabled(false);
                view.SetTryAgainVisible(Visibility.Hidden);
            }
            else
            {
                view.SetOkEnabled(false);
                view.SetCancelEnabled(true);
                view.SetTryAgainVisible(Visibility.Visible);
            }
        }

        void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            e.Result = model.LocalData.UpdateSchema();
        }

        void LocalData_SchemaUpdateProgress(object sender, SchemaUpdateEventArgs e)
        {
            // The message is sent as user state, so AddMessage runs in
            // backgroundWorker_ProgressChanged, which BackgroundWorker raises through the
            // synchronization context of the thread that started it.
            backgroundWorker.ReportProgress(0, e.Message);
        }

        void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            view.AddMessage(e.UserState.ToString());
        }
    }
}
