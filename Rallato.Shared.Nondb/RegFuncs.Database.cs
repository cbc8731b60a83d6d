using System.IO;

namespace Rallato.Shared.Nondb
{
    public partial class RegFuncs
    {
        /// <summary>
        /// The practice's data folder, with a trailing separator: the Data folder in the common
        /// path, where RallatoData.inf and the shared customisation files (Cust) are kept.
        /// </summary>
        public static string GetDatabasePath()
        {
            return GetCommonPath() + "Data" + Path.DirectorySeparatorChar;
        }
    }
}
