using System.Runtime.InteropServices;

namespace Rallato.Common.WinInvoke
{
	/// <summary>
	/// Win32 RECT: edges in screen or client pixels.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct Rect
	{
		public int Left;
		public int Top;
		public int Right;
		public int Bottom;
	}
}
