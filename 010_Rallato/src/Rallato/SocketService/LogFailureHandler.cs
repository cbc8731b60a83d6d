/*
 * Fallback message handler. CanHandleType rejects every type, so type matching never selects it,
 * and Execute only logs that no plugin handled the message.
 */
using System;
using System.Threading.Tasks;
using Rallato.Common.SocketService;
using Brivino.Logging;

namespace Rallato.SocketService;

public class LogFailureHandler : IMessageHandler
{
    private static ILog log = Logging.MakeLogger<LogFailureHandler>();

    public string GUID => "SocketHandler_Bad";

    public bool CanHandleType(string type)
    {
        return false;
    }

    public void Execute(string message, Func<Task<string>>? getToken)
    {
        log?.Error("Message not handled by plugin.");
    }

}
