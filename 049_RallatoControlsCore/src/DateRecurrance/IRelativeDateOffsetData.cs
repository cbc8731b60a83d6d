using Rallato.Common.RecurringTasks;

namespace Rallato.Controls.Core.DateRecurrance
{

    /// <summary>
    /// Defines the relative date offset data struct
    /// </summary>
    public interface IRelativeDateOffsetData
    {
        /// <summary>
        /// Offset
        /// </summary>
        ERelativeDateOffset InternvalOffset { get; }

        /// <summary>
        /// Interval value
        /// </summary>
        int IntervalValue { get; }
    }

}
