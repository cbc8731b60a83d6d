/*
 * Starts the server and returns 1 when StartUpServer returns true, otherwise 0.
 */
using Rallato.Shared;
using Rallato.Shared.Forms;

public class ServerStartupWrapper
{
    public int StartupServer()
    {
        return SrvrStartup.StartUpServer() ? 1 : 0;
    }
}
