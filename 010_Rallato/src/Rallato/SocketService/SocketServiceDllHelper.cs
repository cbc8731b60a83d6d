/*
 * Initializes legacy database access for each instance. A success is cached and returned on later
 * calls, while a false result or an exception is logged and tried again on the next call.
 */
using System;
using Rallato.Shared.Legacy;
using Brivino.Logging;
namespace Rallato.SocketService;

internal class SocketServiceDllHelper : IDllHelper
{
    private static readonly ILog log = Logging.MakeLogger<SocketServiceDllHelper>();
    private bool initialized;

    public bool InitDbAccess()
    {
        if (!initialized)
        {
            log?.Info("Initializing Database");
            try
            {
                initialized = LegacyFuncs.InitRallato32WithoutUIStartupAndFlushConnectionPool();
                if (!initialized)
                {
                    log?.Error("Could not initialize database access");
                }
            }
            catch (Exception ex)
            {
                initialized = false;
                log?.Info("Unable to initialize the DB", ex);
            }
        }

        return initialized;
    }
}
