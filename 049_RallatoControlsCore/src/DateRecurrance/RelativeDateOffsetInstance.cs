using Rallato.Common.RecurringTasks;

namespace Rallato.Controls.Core.DateRecurrance
{
    /// <summary>
    /// A plain holder for a relative-date offset: the kind of interval together with its count.
    /// </summary>
    class RelativeDateOffsetInstance : IRelativeDateOffsetData
    {
        #region IRelativeDateOffsetData

        public ERelativeDateOffset InternvalOffset
        {
            get;
            set;
        }

        public int IntervalValue
        {
            get;
            set;
        }
        #endregion
    }
}
