/*
 * Shows the offsetting-adjustment dialog modally over a window known only by its native handle and
 * returns the dialog result as an int.
 */
using System;
using System.Windows.Forms;
using FamilyEdit.Models;
using FamilyEdit.Views;

namespace FamilyEdit.Presenters
{
    public static class FamilyEditOffsettingAdjustmentPresenter
    {
        public static int Launch(IntPtr hWndParent, bool showText = true)
        {
            NativeWindow win = new NativeWindow();
            // The NativeWindow wrapper gives ShowDialog an owner; finally releases the handle even
            // if showing throws.
            win.AssignHandle(hWndParent);

            try
            {
                using (var view = new FamilyEditOffsettingAdjustmentView(showText))
                {
                    view.OwnerHandle = hWndParent;
                    return (int)view.ShowDialog(win);
                }
            }
            finally
            {
                win.ReleaseHandle();
            }
        }
    }
}
