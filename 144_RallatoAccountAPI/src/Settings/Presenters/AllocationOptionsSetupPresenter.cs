using System;
using Rallato.AccountAPI.Settings.Views;
using System.Windows.Forms;

namespace Rallato.AccountAPI.Settings.Presenters
{
    /// <summary>
    /// Helper class to launch the settings for Balance allocation Type
    /// </summary>
    public static class AllocationOptionsSetupPresenter
    {
        /// <summary>
        /// Instantiates the AllocationOptionsSetupView form and launches the dialog
        /// </summary>
        /// <param name="hWndParent">Parent form handle</param>
        /// <returns>Returns the value in an int that indicates whether the form is accepted (that is, if the user clicks OK or Save) </returns>
        public static int Launch(IntPtr hWndParent)
        {
            // Wraps the raw parent handle so ShowDialog can take it as its owner, which keeps the
            // dialog modal over a window that is not a WinForms form.
            NativeWindow ownerPointer = new NativeWindow();
            ownerPointer.AssignHandle(hWndParent);
            using (AllocationOptionsSetupView setupView = new AllocationOptionsSetupView())
            {
                setupView.OwnerHandle = hWndParent;
                // Returns the DialogResult as its integer value, for callers that can only use the
                // handle-based entry point.
                return (int)setupView.ShowDialog(ownerPointer);
            }
        }

        /// <summary>
        /// Instantiates the AllocationOptionsSetupView form and launches the dialog
        /// </summary>
        /// <param name="hWndParent">Parent form handle</param>
        /// <param name="showText">Optional param show or hide the description text.</param>
        /// <returns>Returns the value in an int that indicates whether the form is accepted (that is, if the user clicks OK or Save) </returns>
        public static int Launch(IntPtr hWndParent, bool showText)
        {
            NativeWindow ownerPointer = new NativeWindow();
            ownerPointer.AssignHandle(hWndParent);
            // Same as the overload above, except the flag passes through to the view to show or
            // hide its description text.
            using (AllocationOptionsSetupView setupView = new AllocationOptionsSetupView(showText))
            {
                setupView.OwnerHandle = hWndParent;
                return (int)setupView.ShowDialog(ownerPointer);
            }
        }
    }
}
