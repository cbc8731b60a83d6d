namespace Rallato.Common.Tracker
{
    /// <summary>
    /// The tracker host (140) and its clients (047) meet on one pipe per Windows user.
    /// </summary>
    public static class TrackerPipes
    {
        public static string GetPipeNameForCurrentWindowsUser()
        {
            return "UsageTracker_" + System.Environment.UserName;
        }
    }
}
