/*
 * Hides the trackbar's keyboard focus rectangle by sending Windows a hide-focus UI-state update
 * each time the control gains focus.
 */
using Rallato.Presenter.Properties;
using Rallato.Shared.Forms;
using Rallato.Shared.Nondb;
using System;
using System.Windows.Forms;

internal class NoFocusTrackBar : TrackBar
{
    const int UISF_HIDEFOCUS = 1;
    const int UIS_SET = 1;
    const int WM_UPDATEUISTATE = 0x0128;

    [System.Runtime.InteropServices.DllImport("user32.dll")]
    static extern int SendMessage(IntPtr hWnd, uint msg, int wParam, int lParam);

    private static int MakeParam(int loWord, int hiWord)
    {
        // Puts hiWord in the upper 16 bits and the masked loWord in the lower 16 bits, so (1, 1)
        // gives 0x00010001.
        return hiWord << 16 | loWord & 0xFFFF;
    }

    protected override void OnGotFocus(EventArgs e)
    {
        base.OnGotFocus(e);
        // Runs after the base handler.
        SendMessage(Handle, WM_UPDATEUISTATE, MakeParam(UISF_HIDEFOCUS, UIS_SET), 0);
    }

}
