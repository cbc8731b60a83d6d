using System;
using System.ComponentModel;

namespace CalnoVan.View
{
    /// <summary>
    /// How the startup progress dialog's work ended.
    /// </summary>
    public class ProgressDialogResult
    {
        public object Result { get; private set; }
        public bool Cancelled { get; private set; }
        public Exception Error { get; private set; }

        public ProgressDialogResult(RunWorkerCompletedEventArgs e)
        {
            Cancelled = e.Cancelled;
            Error = e.Error;
            Result = e.Error == null && !e.Cancelled ? e.Result : null;
        }
    }
}
