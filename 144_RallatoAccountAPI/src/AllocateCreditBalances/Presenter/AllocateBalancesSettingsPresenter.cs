/*
 * Shows the allocation settings dialog, owned by a native window handle, and returns the dialog
 * result as an int.
 */
using System.Windows.Forms;
using Rallato.AccountAPI.AllocateCreditBalances.View;
using Rallato.AccountAPI.Payments;

namespace Rallato.AccountAPI.AllocateCreditBalances.Presenter
{
    public static class AllocateBalancesSettingsPresenter
    {
        public static int Launch(nint hWndParent, bool showText)
        {
            var newWindow = new NativeWindow();
            // The native handle is wrapped in a NativeWindow so that ShowDialog can treat it as
            // the owner window.
            newWindow.AssignHandle(hWndParent);

            using var form = new AllocateBalancesSettingsView(showText);
            form.OwnerHandle = hWndParent;
            var result       = form.ShowDialog(newWindow);

            return (int)result;
        }

        public static int Launch(nint hWndParent)
        {
            // Defaults showText to true.
            return Launch(hWndParent, true);
        }
    }
}
