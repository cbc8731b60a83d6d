using System;
using System.Runtime.InteropServices;

namespace Rallato.Common.WinInvoke
{
	/// <summary>
	/// The start of the application-defined messages, and a SendMessage whose parameters are pointers
	/// (262's CDT update log sends a string pointer to the legacy window).
	/// </summary>
	public static partial class Win32
	{
		public const int WM_USER = 0x0400;

		[DllImport("user32.dll")]
		public static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);
	}
}
