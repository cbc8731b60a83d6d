/*
 * Opens the daily huddle dialog through its static Launch method.
 */
using RptDailyHuddle;

public class DailyHuddleDlgWrap
{
    public void LaunchDailyHuddleDlg()
    {
        DailyHuddleDlg.Launch();
    }
}
