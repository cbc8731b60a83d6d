using Rallato.Common;

namespace Rallato.Shared.Nondb
{
    public partial class RallatoLauncherFuncs
    {
        /// <summary>Starts the module's program (EPelneroModule.GetApplicationString) with the given arguments.</summary>
        public static bool LaunchPelneroApp(EPelneroModule module, string args)
        {
            return LaunchPelneroApp(module.GetApplicationString(), args);
        }
    }
}
