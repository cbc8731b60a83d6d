using Rallato.Common.WinInvoke;
using Rallato.Shared;
using System;
using System.Runtime.InteropServices;

namespace Rallato.Office.API.ProcedureCodes
{
    /// <summary>
    /// Forwards log text to a window by sending WM_COMMAND, with a custom user message id in wParam
    /// and a pointer to an ANSI copy of the text in lParam.
    /// </summary>
    public class CDTUtilLogger : ISimpleLogger
    {
        private const int WM_COMMAND = 0x0111;
        private const int WM_USER_LOG_MESSAGE = Win32.WM_USER + 101;
        private readonly IntPtr _hWnd;

        public CDTUtilLogger(IntPtr hWnd)
        {
            _hWnd = hWnd;
        }

        public void LogMessage(string message)
        {
            var messageHandle = Marshal.StringToHGlobalAnsi(message);
            try
            {
                Win32.SendMessage(_hWnd, WM_COMMAND, new IntPtr(WM_USER_LOG_MESSAGE), messageHandle);
            }
            finally
            {
                // SendMessage returns only after the window has handled the message, so the buffer
                // can be freed here.
                Marshal.FreeHGlobal(messageHandle);
            }
        }
    }
}
