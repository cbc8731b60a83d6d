/*
 * Entry point that hands one RallatoCommServer instance to the Windows service control manager to
 * run.
 */
using System.ServiceProcess;

namespace Rallato.CommunicationServer
{
    static class Program
    {
        static void Main()
        {
            ServiceBase[] ServicesToRun = new ServiceBase[] { new RallatoCommServer() };
            ServiceBase.Run(ServicesToRun);
        }
    }
}
