using System;

namespace Rallato.Common.RecurringTasks
{
    /// <summary>
    /// should be ++ developer unspecifc - hidden tasks only!
    /// </summary>
    public interface IAbortableRecurringTaskManager : IRecurringTaskManager
    {
        /// <summary>
        /// Handler with the event signature, so it can be wired straight to an abort event.
        /// </summary>
        void AbortHandler(object sender, EventArgs e);
    }
}
