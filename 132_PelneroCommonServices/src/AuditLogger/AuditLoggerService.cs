namespace Pelnero.Common.Services.AuditLogger
{
    /// <summary>
    /// The audit logger that 077 binds for the due payment agreements notice; nothing in that graph
    /// asks it for anything yet.
    /// </summary>
    public interface IAuditLoggerService
    {
    }

    public class AuditLoggerService : IAuditLoggerService
    {
    }
}
