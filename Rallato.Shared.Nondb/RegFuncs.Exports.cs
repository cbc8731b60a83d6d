using System.IO;

namespace Rallato.Shared.Nondb
{
    public partial class RegFuncs
    {
        /// <summary>
        /// The folder that exports and logs go to, with a trailing separator: General\ExportsPath
        /// when it is set (an empty one stays empty), else Doc\Exports in the common folder.
        /// </summary>
        public static string GetExportsPath()
        {
            string path = GetAppSettingsString("General", "ExportsPath", Path.Combine(GetCommonPath(), "Doc", "Exports"));
            return path.Length == 0 || path.EndsWith("\\") || path.EndsWith("/") ? path : path + Path.DirectorySeparatorChar;
        }
    }
}
