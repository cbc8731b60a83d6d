namespace Rallato.Common.WinInvoke
{
	/// <summary>
	/// The window message by which a second start of a single-instance window asks the first one to come
	/// to the front (registered, so every process gets the same number).
	/// </summary>
	public static class SingleInstance
	{
		public static readonly int WM_SHOWFIRSTINSTANCE = (int)Win32.RegisterWindowMessage("RALLATO_SHOWFIRSTINSTANCE");
	}

	public static partial class Win32
	{
		private const int SW_SHOWNORMAL = 1;

		/// <summary>Shows the window in its normal state and makes it the foreground window.</summary>
		public static void ShowToFront(System.IntPtr hWnd)
		{
			ShowWindow(hWnd, SW_SHOWNORMAL);
			SetForegroundWindow(hWnd);
		}
	}
}
