/*
 * An internal contract listing the five audit columns that AuditLogRecord exposes as read-write
 * properties.
 */
using System;

namespace AuditProvider.Service
{
    internal interface IAuditLogRecord
    {
        #region Public Properties

        DateTime AuditDate { get; set; }
        int AuditTime { get; set; }
        int AuditType { get; set; }
        sbyte[] UserId { get; set; }
        sbyte[] Data { get; set; }

        #endregion Public Properties
    }
}
