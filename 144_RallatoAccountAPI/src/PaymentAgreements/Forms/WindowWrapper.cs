/*
 * Wraps a raw window handle so it can be passed wherever WinForms expects an IWin32Window, such as
 * a dialog owner.
 */
using System;
using System.Windows.Forms;

namespace Rallato.AccountAPI.PaymentAgreements.Forms
{
    public class WindowWrapper : IWin32Window
    {
        private IntPtr _hwnd;

        public WindowWrapper(IntPtr handle)
        {
            _hwnd = handle;
        }

        public IntPtr Handle
        {
            get
            {
                return _hwnd;
            }
        }
    }
}
