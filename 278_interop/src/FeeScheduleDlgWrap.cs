/*
 * Opens the fee schedule maintenance form and the automatic fee change form, wrapping the native
 * window handle in an IntPtr for each.
 */
using System;
using Rallato.Shared;
using FeeSchedule;

public class FeeScheduleDlgWrap
{
    unsafe public void LaunchFeeScheduleMaintDlg(HWND__ * hWnd)
    {
        FeeScheduleBL.LaunchFeeScheduleMaintenanceForm(new IntPtr(hWnd));
    }

    unsafe public void LaunchFeeScheduleSetupDlg(HWND__ * hWnd)
    {
        AutoFeeScheduleChangesForm.Launch(new IntPtr(hWnd));
    }
}
