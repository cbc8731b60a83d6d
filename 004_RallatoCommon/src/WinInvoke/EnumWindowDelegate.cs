/*
 * Window callback; the parameter struct is copied, but its handle list is shared.
 */
using System;


namespace Rallato.Common.WinInvoke
{
    public delegate bool EnumWindowDelegate(IntPtr hwnd, EnumWndowParameter parameter);
}
