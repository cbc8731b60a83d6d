using System;
using System.Runtime.InteropServices;

namespace Rallato.Common.WinInvoke
{
	/// <summary>
	/// user32.dll window calls used by the helpers.
	/// </summary>
	public static partial class User32
	{
		private delegate bool EnumWindowsProc(IntPtr hwnd, IntPtr lParam);

		[DllImport("user32.dll", EntryPoint = "EnumWindows")]
		private static extern bool EnumWindowsNative(EnumWindowsProc callback, IntPtr lParam);

		/// <summary>
		/// Calls the callback for every top-level window, handing it the caller's parameter.
		/// </summary>
		public static bool EnumWindows(EnumWindowDelegate callback, EnumWndowParameter parameter)
		{
			return EnumWindowsNative((hwnd, lParam) => callback(hwnd, parameter), IntPtr.Zero);
		}

		[DllImport("user32.dll")]
		public static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint processId);

		[DllImport("user32.dll")]
		public static extern bool IsWindowVisible(IntPtr hWnd);

		[DllImport("user32.dll")]
		public static extern bool IsIconic(IntPtr hWnd);

		[DllImport("user32.dll")]
		public static extern bool ShowWindow(IntPtr hWnd, EShowWindowCommand nCmdShow);

		[DllImport("user32.dll")]
		public static extern bool SetForegroundWindow(IntPtr hWnd);

		[DllImport("user32.dll")]
		public static extern IntPtr GetForegroundWindow();

		[DllImport("user32.dll")]
		public static extern IntPtr GetActiveWindow();

		[DllImport("user32.dll")]
		public static extern IntPtr GetLastActivePopup(IntPtr hWnd);

		[DllImport("user32.dll")]
		public static extern IntPtr SetFocus(IntPtr hWnd);

		[DllImport("user32.dll")]
		public static extern bool LockWindowUpdate(IntPtr hWndLock);

		[DllImport("user32.dll")]
		public static extern bool EnableWindow(IntPtr hWnd, bool enable);

		[DllImport("user32.dll")]
		public static extern bool GetWindowRect(IntPtr hWnd, ref Rect rect);
	}

	/// <summary>
	/// ShowWindow commands (SW_*).
	/// </summary>
	public enum EShowWindowCommand
	{
		SW_SHOWMINIMIZED = 2,
		Restore = 9
	}

	/// <summary>
	/// Plain show-state calls with integer commands.
	/// </summary>
	public static partial class Win32
	{
		[DllImport("user32.dll")]
		public static extern bool IsIconic(IntPtr hWnd);

		[DllImport("user32.dll")]
		public static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

		[DllImport("user32.dll")]
		public static extern bool SetForegroundWindow(IntPtr hWnd);

		[DllImport("user32.dll")]
		public static extern IntPtr GetLastActivePopup(IntPtr hWnd);

		[DllImport("user32.dll")]
		public static extern bool PostMessage(IntPtr hWnd, uint msg, int wParam, int lParam);

		[DllImport("user32.dll")]
		public static extern IntPtr SendMessage(IntPtr hWnd, uint msg, int wParam, int lParam);

		public const uint WM_COMMAND = 0x0111;
	}

	public static class Shlwapi
	{
		[DllImport("shlwapi.dll", CharSet = CharSet.Unicode)]
		private static extern int StrCmpLogicalW(string x, string y);

		/// <summary>
		/// Compares as Explorer sorts names: digit runs by their number value.
		/// </summary>
		public static int NaturalCompare(string x, string y)
		{
			return StrCmpLogicalW(x, y);
		}
	}
}
