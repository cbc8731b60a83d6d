/*
 * Finds processes by name and brings their windows forward through Win32 calls. MakeForeground
 * uses the main window handle. When that handle is zero, it enumerates top-level windows and takes
 * the first visible one owned by the process, then restores it if minimized before focusing it.
 * BringWindowToFrontByName does the same for the first named process that has a main window.
 * FindProcess and EndProcess write exceptions to the console instead of throwing.
 */
using Rallato.Common.WinInvoke;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Rallato.Common.Helpers
{
	public static class ProcessHelper
	{
		[DllImport("user32.dll", SetLastError = true)]
		internal static extern bool ShowWindowAsync(IntPtr windowHandle, int nCmdShow);

		[DllImport("user32.dll", SetLastError = true)]
		internal static extern bool SetForegroundWindow(IntPtr windowHandle);

		public static Process SearchForAnotherInstance()
		{
			// Matches processes named like the entry assembly's file without extension, and
			// returns the first one that is not this process, or null.
			return Process.GetProcessesByName(Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly().Location))
				.FirstOrDefault(p => p.Id != Process.GetCurrentProcess().Id);
		}

		public static void MakeForeground(this Process process)
		{
			if (process != null)
			{
				var hWnd = process.MainWindowHandle;
				if (hWnd == IntPtr.Zero)
				{
					// EnumVisibleWindowCallback fills e.WindowHandlers with the visible windows of
					// this process id, and the first collected handle is used.
					var e = new EnumWndowParameter(process.Id);
					var deleg = new EnumWindowDelegate(EnumVisibleWindowCallback);
					User32.EnumWindows(deleg, e);
					if (e.WindowHandlers.Count >= 1)
						hWnd = (IntPtr)e.WindowHandlers[0];
				}
				if (User32.IsIconic(hWnd))
					User32.ShowWindow(hWnd, EShowWindowCommand.Restore);
				User32.SetForegroundWindow(hWnd);
			}
		}


		public static int BringWindowToFrontByName(string name)
		{
			int iRetVal = 0;

			Process[] processes = Process.GetProcessesByName(name);
			IntPtr ptrWnd = IntPtr.Zero;

			foreach (Process proc in processes)
			{
				ptrWnd = proc.MainWindowHandle;

				if (ptrWnd != IntPtr.Zero)
				{
					// 9 = SW_RESTORE
					ShowWindowAsync(ptrWnd, 9);

					SetForegroundWindow(proc.MainWindowHandle);

					// Returns 1 once the first process with a non-zero main window is brought
					// forward, and 0 if none has one.
					iRetVal = 1;

					break;
				}
			}

			return iRetVal;
		}

		private static bool EnumVisibleWindowCallback(IntPtr hwnd, EnumWndowParameter parameter)
		{
			uint processId = 0;
			User32.GetWindowThreadProcessId(hwnd, out processId);
			if (parameter.ProcessId == processId)
			{
				if (User32.IsWindowVisible(hwnd))
					parameter.WindowHandlers.Add(hwnd);
			}
			// Returning true keeps the enumeration going over every window.
			return true;
		}

		public static bool FindProcess(string processFriendlyName)
		{
			bool exists = false;
			try
			{
				Process[] processes = Process.GetProcessesByName(processFriendlyName);
				if (processes.Length > 0)
				{
					exists = true;
				}
			}
			catch (Exception e)
			{
				exists = false;
				Console.WriteLine(e.Message + "\n\n " + e.StackTrace + "\n\nAttempting to find the following process generated an exception: " + processFriendlyName);
			}

			return exists;
		}

		public static void EndProcess(string processFriendlyName)
		{
			Process[] processes = Process.GetProcessesByName(processFriendlyName);
			foreach (Process process in processes)
			{
				try
				{
					// Every process with the name is killed; a failure on one is logged and the
					// loop continues with the rest.
					process.Kill();
				}
				catch (Exception e)
				{
					Console.WriteLine(e.Message + "\n\n " + e.StackTrace + "\n\nAttempting to end the following process generated an exception: " + processFriendlyName);
				}
			}
		}
	}
}
