using System;
using Rallato.Common.RecurringTasks;

namespace Rallato.Controls.Core.DateRecurrance
{
    /// <summary>
    /// This is he interface for any recurance pattern control
    /// </summary>
    interface IRecurrancePatternControl
    {

        /// <summary>
        /// Gets the current recurance pattern
        /// </summary>
        IRecurrencePatternData CurrentPatternData { get; set; }

        /// <summary>
        /// Event fired when the recurrance pattern data has been changed
        /// </summary>
        event EventHandler PatternChanged;

    }

}
