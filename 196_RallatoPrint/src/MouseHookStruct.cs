using System;
using System.Runtime.InteropServices;

namespace RallatoPrint
{
	/// <summary>
	/// The Win32 MOUSEHOOKSTRUCT that a WH_MOUSE hook receives in lParam; pt is in screen coordinates.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct MouseHookStruct
	{
		public POINT pt;
		public IntPtr hwnd;
		public int wHitTestCode;
		public IntPtr dwExtraInfo;
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct POINT
	{
		public int x;
		public int y;
	}
}
