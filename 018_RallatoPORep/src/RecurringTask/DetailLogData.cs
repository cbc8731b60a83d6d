/*
 * Holds one log entry with its level, text and a local-time stamp set by the two-argument
 * constructor; the empty constructor lets XmlSerializer rebuild entries.
 */
using System;
using Rallato.Common.RecurringTasks;

namespace Rallato.PORep.RecurringTask
{
    public class DetailLogData
    {
        public DetailLogData(ELogLevel level, String details)
        {
            this.LogStamp = DateTime.Now;
            this.LogLevel = level;
            this.Details = details;
        }

        public DetailLogData()
        {
        }

        #region public props
        public DateTime LogStamp { get; set; }

        public ELogLevel LogLevel { get; set; }

        public String Details { get; set; }

        #endregion
    }
}
