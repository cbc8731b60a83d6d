/*
 * Writes one IAuditLogEntry and returns a bool result.
 */
namespace Rallato.Common
{
	public interface IAuditLogService
	{
		bool WriteAuditLogEntry(IAuditLogEntry auditLogEntry);
	}
}
