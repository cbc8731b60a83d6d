using System.Runtime.InteropServices;

namespace Rallato.Shared.Nondb
{
    public partial class RegFuncs
    {
        /// <summary>
        /// Returns 1 when the practice software is attached to the sample (tutor) database.
        /// </summary>
        [DllImport("Rallato32.DLL", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern int RALLATO_InTutorMode();

        /// <summary>
        /// True while the suite runs on the sample database (the native core's tutor-mode flag).
        /// </summary>
        public static bool InTutorMode()
        {
            return RALLATO_InTutorMode() == 1;
        }
    }
}
