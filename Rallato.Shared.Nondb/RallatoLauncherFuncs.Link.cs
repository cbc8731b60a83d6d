namespace Rallato.Shared.Nondb
{
    public partial class RallatoLauncherFuncs
    {
        /// <summary>Starts the imaging link program, as the Launcher's link item does.</summary>
        public static bool LaunchPelneroLink()
        {
            return LaunchPelneroApp("RallatoLink.exe", string.Empty);
        }
    }
}
