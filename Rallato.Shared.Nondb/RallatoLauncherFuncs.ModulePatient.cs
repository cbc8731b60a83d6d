using Rallato.Common;

namespace Rallato.Shared.Nondb
{
    public partial class RallatoLauncherFuncs
    {
        /// <summary>Starts the module's program on the patient ("/ID&lt;patient&gt;", as the module buttons start it).</summary>
        public static bool LaunchPelneroAppWithPatient(EPelneroModule module, int patientId)
        {
            return LaunchPelneroApp(module, "/ID" + patientId);
        }
    }
}
