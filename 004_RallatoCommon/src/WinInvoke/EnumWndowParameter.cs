using System;
using System.Collections.Generic;

namespace Rallato.Common.WinInvoke
{
    /// <summary>
    /// Parameter Passed from a EnumWindowDelegate callback.
    /// </summary>
    public struct EnumWndowParameter
    {
        /// <summary>
        /// the class of the hwnd passed from a callback.
        /// get filled and return from the callback funciton
        /// </summary>
        public string WindowClass;
        /// <summary>
        /// the title of the hwnd passed from a callback
        /// get filled and return from the callback funciton
        /// </summary>
        public string WindowText;
        /// <summary>
        /// true if the hwnd is visible
        /// get filled from the callback function
        /// </summary>
        public bool Visible;
        /// <summary>
        /// the process whose windows are looked for
        /// </summary>
        public uint ProcessId;
        /// <summary>
        /// the matching windows the callback collects
        /// </summary>
        public List<IntPtr> WindowHandlers;

        public EnumWndowParameter(int processId)
        {
            WindowClass = null;
            WindowText = null;
            Visible = false;
            ProcessId = (uint)processId;
            WindowHandlers = new List<IntPtr>();
        }
    }
}
