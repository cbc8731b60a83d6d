using System;

namespace Rallato.Common
{
    /// <summary>
    /// Provides list of member which are accessible to Audit Services during logging.
    /// </summary>
    public interface IAuditLogEntry
    {
        /// <summary>
        /// The audit category of the entry. It can be AuditTypeUnknown (-1).
        /// </summary>
        EAuditType Type { get; }
        IAuditElement Root { get; }
    }
}
