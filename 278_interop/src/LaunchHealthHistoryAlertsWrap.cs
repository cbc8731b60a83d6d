using Rallato.Shared;
using HealthHistoryAlerts;

public class LaunchHealthHistoryAlertsWrap
{
    public void LaunchHealthHistoryAlertDlg(int patId, int HHAlertLocation)
    {
        // The int is cast directly to HHALERTLOCATION, so the native caller must send a value that
        // enum defines.
        PopupAlertForm.LaunchAlertDlg(patId, (HHALERTLOCATION)HHAlertLocation);
    }
}
