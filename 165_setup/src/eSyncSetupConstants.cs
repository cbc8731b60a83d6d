/*
 * Status strings that GeteSyncVersion returns and Program compares by value to decide whether the
 * upgrade runs.
 */
namespace setup
{
    public class eSyncSetupConstants
    {
        public static readonly string ESYNC_PRE_3X = "eSync Pre 3X";
        public static readonly string NO_ESYNC = "No eSync Installed";
        public static readonly string ESYNC_3X = "eSync 3.X Installed";
    }
}
