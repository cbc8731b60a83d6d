using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Rallato.Common.WinInvoke
{
	/// <summary>
	/// user32.dll calls and message numbers for rich edit boxes (paragraph format, formatting
	/// rectangle) and their scroll position, as Rallato.Controls.Core's text controls send them.
	/// </summary>
	public static partial class User32
	{
		public enum RTFParagraphStuff : uint
		{
			PFM_LINESPACING = 0x00000100
		}

		[StructLayout(LayoutKind.Sequential)]
		public struct PARAFORMAT2
		{
			public int cbSize;
			public uint dwMask;
			public short wNumbering;
			public short wReserved;
			public int dxStartIndent;
			public int dxRightIndent;
			public int dxOffset;
			public short wAlignment;
			public short cTabCount;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
			public int[] rgxTabs;
			public int dySpaceBefore;
			public int dySpaceAfter;
			public int dyLineSpacing;
			public short sStyle;
			public byte bLineSpacingRule;
			public byte bOutlineLevel;
			public short wShadingWeight;
			public short wShadingStyle;
			public short wNumberingStart;
			public short wNumberingStyle;
			public short wNumberingTab;
			public short wBorderSpace;
			public short wBorderWidth;
			public short wBorders;
		}

		[DllImport("user32.dll")]
		public static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, ref PARAFORMAT2 lParam);

		[DllImport("user32.dll")]
		public static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, ref Rectangle lParam);
	}

	public static partial class Win32
	{
		[DllImport("user32.dll")]
		public static extern int GetScrollPos(IntPtr hWnd, int nBar);
	}

	public enum EditMessageTypes
	{
		EM_SETPARAFORMAT = 0x0447
	}

	public enum WindowMessages : uint
	{
		WM_VSCROLL = 0x0115
	}

	public enum ScrollBarComponents
	{
		SBHorz = 0,
		SBVert = 1
	}

	public enum ScrollBarCommands
	{
		SB_THUMBPOSITION = 4
	}
}
