/*
 * Records one run of a recurring task as a log entry row and reads it back. CreateTaskLog picks a
 * status from the run's outcome and error text, stores the start as CreateTimestamp and the
 * duration in milliseconds as ElapsedTime, then inserts the entry. On read, StartDate, StartTime,
 * EndTime and RunTime are all derived from those two stored values. AdditionalInfo holds
 * serialized detail logs, which GetLogDetails rebuilds into a list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rallato.PORep.Misc;
using Rallato.Persist;
using Rallato.Common.Misc;
using Rallato.Persist.Common;

namespace Rallato.PORep.RecurringTask
{
    [ConstantColumnParameter("Logtype", (Int32)ELOG_Type.RecurringTask)]
    public class RTaskErrorLog : LogFileEntryRecord
    {
        /// <summary>
        /// Returns at most one row: the newest entry by createtimestamp for the name bound to the
        /// single positional parameter.
        /// </summary>
        public const String LastEntryByLogName = @"SELECT TOP 1 * FROM admin.logfileentry WHERE logtype = 2 and name = ? order by createtimestamp desc";

        private Int32 _elapsedTime;
        private ELogStatus _status;
        private String _data;

        [ColumnMapping("Runtime")]
        public Int32 ElapsedTime
        {
            get
            {
                return _elapsedTime;
            }

            set
            {
                // Dirty is set only when the value really changes, so assigning the current value
                // again leaves the record clean; the other setters follow the same rule.
                if (_elapsedTime != value)
                {
                    Dirty = true;
                    _elapsedTime = value;
                }
            }
        }

        [ColumnMapping("Status")]
        public ELogStatus Status
        {
            get
            {
                return _status;
            }

            set
            {
                if (_status != value)
                {
                    Dirty = true;
                    _status = value;
                }
            }
        }

        public String StatusString
        {
           get
            {
                return (this.Status.StringValue());
            }
        }

        [ColumnMapping("Data")]
        public String AdditionalInfo
        {
            get
            {
                return _data;
            }

            set
            {
                if (_data != value)
                {
                    Dirty = true;
                    _data = value;
                }
            }
        }

        /// <summary>
        /// Rebuilds the detail entries by feeding AdditionalInfo to a DetailLogger created at the
        /// Trace5 level. A blank or whitespace string, or a reconstitution that throws, yields an
        /// empty list; a throw is written to the console rather than passed on.
        /// </summary>
        public List<DetailLogData> GetLogDetails()
        {
            if (!String.IsNullOrWhiteSpace(this.AdditionalInfo))
            {
                try
                {
                    var reConstituted = new DetailLogger(Common.RecurringTasks.ELogLevel.Trace5);
                    reConstituted.Reconstitute(this.AdditionalInfo);

                    return reConstituted.Logs;
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Unable to reconstitute log details : " + ex.Message);
                }
            }
            return new List<DetailLogData>();
        }

        /// <summary>
        /// Get the run start date for the log entry
        /// </summary>
        public DateTime StartDate
        {
            get
            {
                return (this.CreateTimestamp.Date);
            }
        }

        /// <summary>
        /// Get the run start timestamp for the log entry
        /// </summary>
        public DateTime StartTime
        {
            get
            {
                return (this.CreateTimestamp);
            }
        }

        /// <summary>
        /// Return END Time for the run 
        /// </summary>
        public DateTime EndTime
        {
            get
            {
                // Adds the stored duration to the start, e.g. a start of 10:00:00 with ElapsedTime
                // 1500 gives 10:00:01.5.
                return (this.CreateTimestamp.AddMilliseconds(this.ElapsedTime));
            }
        }

        /// <summary>
        /// Return runtime as timespan
        /// </summary>
        public TimeSpan RunTime
        {
            get
            {
                // The milliseconds argument becomes the whole span, so 1500 gives 1.5 seconds and
                // 90000 gives 1.5 minutes.
                return (new TimeSpan(0, 0, 0, 0, this.ElapsedTime));
            }
        }

        public static void DeleteAllEntries()
        {
            using (var con = Persist.Core.Manager.GetNewConnection())
            {
                // Removes every row whose Logtype equals the RecurringTask value, bound as a
                // parameter; the using block disposes the connection even if the delete throws.
                con.ExecuteSQLNonQuery("delete from admin.logfileentry where Logtype = ?", new SPParamTuple("@LogType", (Int32)ELOG_Type.RecurringTask));
            }
        }

        /// <summary>
        /// Returns true only when Insert reports success; any exception is written to the console
        /// and the result stays false.
        /// </summary>
        public static Boolean CreateTaskLog(Boolean runSuccess, String taskName, DateTime started, DateTime ended, String errorLog)
        {
            Boolean retVal = false;
            try
            {
                RTaskErrorLog rtskLog = new RTaskErrorLog();

                rtskLog.AdditionalInfo = errorLog;
                rtskLog.Name = taskName;

                // Status grid: success with blank error text gives Success, success with text
                // gives Success_With_Warnings, failure with blank text gives Fail, failure with
                // text gives Fail_WithErrorMessages.
                if (runSuccess)
                {
                    if (String.IsNullOrWhiteSpace(errorLog))
                        rtskLog.Status = ELogStatus.Success;
                    else
                        rtskLog.Status = ELogStatus.Success_With_Warnings;
                }
                else
                {
                    if (String.IsNullOrWhiteSpace(errorLog))
                        rtskLog.Status = ELogStatus.Fail;
                    else
                        rtskLog.Status = ELogStatus.Fail_WithErrorMessages;
                }

                rtskLog.CreateTimestamp = started;
                // The duration is stored in whole milliseconds, with fractions dropped, so EndTime
                // and RunTime can later rebuild the end from the start.
                rtskLog.ElapsedTime = (Int32)ended.Subtract(started).TotalMilliseconds;

                retVal = rtskLog.Insert();
            }
            catch (Exception ex)
            {
                Console.WriteLine("Unable to add RTaskLogEntry : " + ex.Message);
            }
            return retVal;
        }
    }
}
