using System;
using System.Runtime.InteropServices;

namespace Rallato.Common.WinInvoke
{
	public static partial class Win32
	{
		/// <summary>ShowWindow command: restores a minimized or maximized window.</summary>
		public const int SW_RESTORE = 9;

		[DllImport("user32.dll")]
		public static extern bool ShowWindowAsync(IntPtr hWnd, int nCmdShow);
	}
}
