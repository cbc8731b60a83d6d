using System.IO;

namespace Rallato.Shared.Nondb
{
    public partial class RegFuncs
    {
        /// <summary>
        /// The eClaims folder (callserv.ini, eTrans.log), with a trailing separator: General\ecspath,
        /// which the updater sets, else the EClaims folder in the suite's folder.
        /// </summary>
        public static string GetEClaimsPath()
        {
            string path = GetAppSettingsString("General", "ecspath", GetPelneroExePath() + "EClaims" + Path.DirectorySeparatorChar);
            return path.Length == 0 || path.EndsWith("\\") || path.EndsWith("/") ? path : path + Path.DirectorySeparatorChar;
        }
    }
}
