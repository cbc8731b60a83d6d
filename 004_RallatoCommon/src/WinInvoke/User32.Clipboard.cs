using System;
using System.Runtime.InteropServices;

namespace Rallato.Common.WinInvoke
{
	/// <summary>The clipboard-viewer chain messages a window gets once it joins the chain.</summary>
	public enum EWinMsgs
	{
		WM_DRAWCLIPBOARD = 0x0308,
		WM_CHANGECBCHAIN = 0x030D
	}

	/// <summary>user32.dll calls that join and leave the clipboard-viewer chain.</summary>
	public static partial class User32
	{
		[DllImport("user32.dll")]
		public static extern IntPtr SetClipboardViewer(IntPtr hWndNewViewer);

		[DllImport("user32.dll")]
		public static extern bool ChangeClipboardChain(IntPtr hWndRemove, IntPtr hWndNewNext);
	}
}
