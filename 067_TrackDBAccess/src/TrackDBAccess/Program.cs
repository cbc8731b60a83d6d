/*
 * Entry point: it processes the file path given as the only argument, but only when legacy startup
 * without UI succeeds. Any other argument count exits silently.
 */
using TrackDBAccess.UseCase;
using TrackDBAccess.Helpers;
using TrackDBAccess.Dao;
using TrackDBAccess.Controllers;
using TrackDBAccess.Controllers.Factory;
using Rallato.Shared.Legacy;
using Persist2 = Rallato.Persist.Core;

namespace TrackDBAccess
{
    class Program
    {
        static void Main(string[] args)
        {
            if (args != null
                && args.Length == 1
                && LegacyFuncs.InitRallato32WithoutUIStartup())
            {
                var trackDbAccessController = TrackDbAccessController.Factory.Make();
                trackDbAccessController.Execute(args[0]);
            }
        }
    }
}
