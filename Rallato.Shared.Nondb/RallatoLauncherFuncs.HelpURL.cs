using System;
using System.Diagnostics;

namespace Rallato.Shared.Nondb
{
    public partial class RallatoLauncherFuncs
    {
        /// <summary>The modules' Help menu pages.</summary>
        public enum EHelpURLType
        {
            knowbase,
            trainVideos,
            onlineSupport,
            remoteAssist,
            enhanceRequest,
            marketplace,
            events,
            resourceCenter,
            Henry_Cyterio_on_the_Web
        }

        /// <summary>
        /// Opens the page's address, the value named after the page in the suite's [HelpURL] settings,
        /// in the workstation's browser; false when none is set or none could be started.
        /// </summary>
        public static bool LaunchHelpURL(EHelpURLType urlType)
        {
            string url = RegFuncs.GetAppSettingsString("HelpURL", urlType.ToString(), string.Empty);
            if (string.IsNullOrEmpty(url))
            {
                Console.WriteLine("No address is set for the help page " + urlType);
                return false;
            }
            try
            {
                return Process.Start(new ProcessStartInfo(url) { UseShellExecute = true }) != null;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error opening " + url + " : " + ex.Message);
                return false;
            }
        }
    }
}
