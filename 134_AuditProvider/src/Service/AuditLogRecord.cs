/*
 * The persisted row for the Proclog3 table, with one property per mapped column. Every setter
 * passes through the inherited SetValue instead of assigning its backing field directly.
 */
using System;
using Rallato.Persist;

namespace AuditProvider.Service
{
    [TableMapping("Proclog3")]
    [IgnoreAutoTimestamp]
    public class AuditLogRecord : PersistData, IAuditLogRecord
    {
        #region Constructors

        public AuditLogRecord()
        {
        }

        #endregion 

        #region IAuditLogRecord Members

        private DateTime _auditDate;
        /// <summary>
        /// Holds the full server DateTime, even though the time of day is also stored separately in
        /// AuditTime.
        /// </summary>
        [ColumnMapping("auditdate")]
        public DateTime AuditDate
        {
            get { return _auditDate; }
            set { SetValue(ref _auditDate, value); }
        }

        private int _auditTime;
        /// <summary>
        /// Whole seconds since midnight of the same server time, in the range 0 to 86399.
        /// </summary>
        [ColumnMapping("audittime")]
        public int AuditTime
        {
            get { return _auditTime; }
            set { SetValue(ref _auditTime, value); }
        }

        private int _auditType;
        /// <summary>
        /// The numeric value of the entry's EAuditType.
        /// </summary>
        [ColumnMapping("audittype")]
        public int AuditType
        {
            get { return _auditType; }
            set { SetValue(ref _auditType, value); }
        }

        private sbyte[] _userId;
        /// <summary>
        /// The logged-in user id in encrypted form, stored as signed bytes.
        /// </summary>
        [ColumnMapping("userid")]
        public sbyte[] UserId
        {
            get { return _userId; }
            set { SetValue(ref _userId, value); }
        }

        private sbyte[] _data;
        /// <summary>
        /// The encrypted rendered entry, or a single zero byte when the rendered text was empty.
        /// </summary>
        [ColumnMapping("data")]
        public sbyte[] Data
        {
            get { return _data; }
            set { SetValue(ref _data, value); }
        }

        #endregion 
    }
}
