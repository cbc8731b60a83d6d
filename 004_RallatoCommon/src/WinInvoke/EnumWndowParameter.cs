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
        /// the process whose windows are looked for
        /// </summary>
        public uint ProcessId;
        /// <summary>
        /// the matching windows the callback collects
        /// </summary>
        public List<IntPtr> WindowHandlers;

        public EnumWndowParameter(int processId)
        {
            ProcessId = (uint)processId;
            WindowHandlers = new List<IntPtr>();
        }
    }
}
