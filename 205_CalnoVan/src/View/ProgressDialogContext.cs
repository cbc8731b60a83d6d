/*
 * Bundles a background worker with its work arguments so work code can poll for cancellation and
 * report formatted progress.
 */
using System;
using System.ComponentModel;


namespace CalnoVan.View
{
    public class ProgressDialogContext
    {
        public BackgroundWorker Worker { get; private set; }
        public DoWorkEventArgs Arguments { get; private set; }
        public ProgressDialogContext(
            BackgroundWorker worker,
            DoWorkEventArgs arguments)
        {
            if (worker == null)
            {
                throw new ArgumentNullException("worker");
            }
            if (arguments == null)
            {
                throw new ArgumentNullException("arguments");
            }

            this.Worker = worker;
            this.Arguments = arguments;
        }

        /// <summary>
        /// Sets Arguments.Cancel when the worker supports cancellation and one is pending, then
        /// returns Cancel, so a flag already set elsewhere also returns true.
        /// </summary>
        public bool CheckCancellationPending()
        {
            if (this.Worker.WorkerSupportsCancellation && this.Worker.CancellationPending)
            {
                this.Arguments.Cancel = true;
            }

            return this.Arguments.Cancel;
        }

        /// <summary>
        /// Only formats and reports progress, and only if the worker reports progress; for example
        /// 40, "Row {0}", 7 sends 40 with "Row 7".
        /// </summary>
        public void ReportWithCancellationCheck(int percentProgress, string format, params object[] arg)
        {
            if (this.Worker.WorkerReportsProgress)
            {
                this.Worker.ReportProgress(percentProgress, String.Format(format, arg));
            }
        }
    }
}
