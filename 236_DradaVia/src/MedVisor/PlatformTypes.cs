using System;
using System.Runtime.InteropServices;
using System.IO;
using System.Text;
using System.Drawing;

namespace DradaVia.MedVisor
{
	/// <summary>
	/// Native layouts for P/Invoke. With Sequential layout, field order and types must match the
	/// native structs, or marshalling reads the wrong offsets.
	/// </summary>
	class PlatformTypes
	{
		public PlatformTypes()
		{
		}


		[StructLayout(LayoutKind.Sequential)]
		internal struct WINDOWPOS
		{
			public IntPtr hwnd;
			public IntPtr hwndInsertAfter;
			public int x;
			public int y;
			public int cx;
			public int cy;
			[MarshalAs(UnmanagedType.U4)]
			public SetWindowPosFlags flags;

			public override string ToString()
			{
				// Index 5 puts hwndInsertAfter first. The "x" format prints the flags enum as hex.
				return String.Format("after={5} x={0}, y={1}, cx={2}, cy={3}, flags={4:x}", x, y, cx, cy, flags,
									 hwndInsertAfter);

			}
		}


		[StructLayout(LayoutKind.Sequential)]
		internal struct POINT
		{
			public int x;
			public int y;

			public POINT(int x, int y)
			{
				this.x = x;
				this.y = y;
			}

			public override string ToString()
			{
				return String.Format("({0}, {1})", x, y);
			}
		}


		[StructLayout(LayoutKind.Sequential)]
		internal struct MINMAXINFO
		{
			/// <summary>
			/// ptReserved must stay first even though it is not printed. Removing it shifts every
			/// later field by 8 bytes.
			/// </summary>
			public POINT ptReserved;
			public POINT ptMaxSize;
			public POINT ptMaxPosition;
			public POINT ptMinTrackSize;
			public POINT ptMaxTrackSize;

			public override string ToString()
			{
				return String.Format("Max Size: {0}\nMax Position: {1}\nMin Track Size: {2}\nMax Track Size{3}\n",
									 ptMaxSize, ptMaxPosition, ptMinTrackSize, ptMaxTrackSize);
			}
		}

		// For more info on this, see http://blogs.msdn.com/oldnewthing/archive/2003/09/11/54885.aspx despite the 
		// title, it describes how this can be used to customize windows desktop applications
		// Idea for implementation from http://www.pinvoke.net/default.aspx/user32.NCCALCSIZE_PARAMS
		[StructLayout(LayoutKind.Sequential)]
		internal struct NCCALCSIZE_PARAMS
		{
			/// <summary>
			/// ByValArray keeps the three RECTs inline (3 × 16 = 48 bytes), so lppos follows at
			/// offset 48.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)] public RECT[] rgrc;
			public IntPtr lppos;
		}

		[StructLayout(LayoutKind.Sequential)]
		internal struct RECT
		{
			public int left;
			public int top;
			public int right;
			public int bottom;

			public RECT(int left, int top, int right, int bottom)
			{
				this.left = left;
				this.top = top;
				this.right = right;
				this.bottom = bottom;
			}

			/// <summary>
			/// Rectangle.Right and Bottom are X+Width and Y+Height, so the edge values carry over
			/// unchanged.
			/// </summary>
			public RECT(Rectangle rect)
			{
				this.left = rect.Left;
				this.top = rect.Top;
				this.right = rect.Right;
				this.bottom = rect.Bottom;
			}

			public override string ToString()
			{
				return String.Format("{{Left={0},Top={1},Right={2},Bottom={3}}}", left, top, right, bottom);
			}

			public static implicit operator RECT(Rectangle rect)
			{
				return new RECT(rect);
			}

			/// <summary>
			/// Example: RECT(10,20,110,70) becomes Rectangle(10,20,100,50).
			/// </summary>
			public static implicit operator Rectangle(RECT rect)
			{
				return new Rectangle(rect.left, rect.top, rect.right - rect.left, rect.bottom - rect.top);
			}
		}

		[StructLayout(LayoutKind.Sequential)]
		[Serializable()]
		internal struct FileDescriptor
		{
			// Which descriptor fields are valid
			public uint dwFlags;

			// Class ID (if FD_CLSID set)
			public Guid clsid;

			// Size of file (if FD_SIZEPOINT set)
			public SIZE sizel;

			// Point of file icon in file list (FD_POINTER)
			public POINT pointl;

			// File attributes (FD_ATTRIBUTES spec'd)
			public uint dwFileAttribute;

			// System.Runtime.InteropServices.ComTypes.FILETIMEs
			public System.Runtime.InteropServices.ComTypes.FILETIME ftCreationTime;
			public System.Runtime.InteropServices.ComTypes.FILETIME ftLastAccessTime;
			public System.Runtime.InteropServices.ComTypes.FILETIME ftLastWriteTime;

			// Size of file (if FD_FILESIZE set)
			public uint nFileSizeHigh;
			public uint nFileSizeLow;

			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
			public string cFileName; // Full path name

			/// <summary>
			/// Writes the fields little-endian in declaration order into a buffer of exactly
			/// Marshal.SizeOf bytes. With the default Ansi charset, the name field takes 260 bytes:
			/// the fields before it take 72 bytes (total 332). Writing past the fixed MemoryStream
			/// would throw.
			/// </summary>
			public byte[] ToByteArray()
			{
				byte[] retval = new byte[Marshal.SizeOf(typeof (FileDescriptor))];
				MemoryStream ms = new MemoryStream(retval);
				BinaryWriter bw = new BinaryWriter(ms);
				bw.Write(dwFlags);
				bw.Write(clsid.ToByteArray());
				bw.Write(sizel.cx);
				bw.Write(sizel.cy);
				bw.Write(pointl.x);
				bw.Write(pointl.y);
				bw.Write(dwFileAttribute);
                bw.Write(ftCreationTime.dwLowDateTime);
				bw.Write(ftCreationTime.dwHighDateTime);
                bw.Write(ftLastAccessTime.dwLowDateTime);
                bw.Write(ftLastAccessTime.dwHighDateTime);
                bw.Write(ftLastWriteTime.dwLowDateTime);
                bw.Write(ftLastWriteTime.dwHighDateTime);
				bw.Write(nFileSizeHigh);
				bw.Write(nFileSizeLow);
				bw.Flush();
				// ASCIIEncoding turns non-ASCII characters into '?'. A null cFileName throws here.
				byte[] ascii_bytes = (new ASCIIEncoding()).GetBytes(cFileName);
				// Capped at 259 bytes so at least the last byte of the buffer stays zero and ends
				// the name.
				bw.Write(ascii_bytes, 0, Math.Min(ascii_bytes.Length, 259));
				bw.Close();
				return retval;
			}
		}


		/// <summary>
		/// Bits are meant to be OR-ed into dwFlags. dwFlags is uint while this enum is int, so a
		/// cast is needed.
		/// </summary>
		[Flags()]
		internal enum FileDescriptorFlags : int
		{
			FD_CLSID = 0x0001,
			FD_SIZEPOINT = 0x0002,
			FD_ATTRIBUTES = 0x0004,
			FD_CREATETIME = 0x0008,
			FD_ACCESSTIME = 0x0010,
			FD_WRITESTIME = 0x0020,
			FD_FILESIZE = 0x0040,
			FD_PROGRESSUI = 0x4000,
			FD_LINKUI = 0x8000,
		}


		[StructLayout(LayoutKind.Sequential)]
		internal struct SIZE
		{
			public int cx;
			public int cy;
		}


		[StructLayout(LayoutKind.Sequential)]
		internal struct COPYDATASTRUCT
		{
			public IntPtr dwData;
			/// <summary>
			/// Byte count of the block at lpData.
			/// </summary>
			public uint cbData;
			public IntPtr lpData;
		}


		/// <summary>
		/// Combinable bits. In WINDOWPOS they are marshalled as a 4-byte unsigned value.
		/// </summary>
		[Flags()]
		internal enum SetWindowPosFlags : int
		{
			/// <summary>Retains the current size (ignores the cx and cy parameters).</summary>
			/// <remarks>SWP_NOSIZE</remarks>
			SWP_NOSIZE = 0x0001,

			/// <summary>Retains the current position (ignores X and Y parameters).</summary>
			/// <remarks>SWP_NOMOVE</remarks>
			SWP_NOMOVE = 0x0002,

			/// <summary>Retains the current Z order (ignores the hWndInsertAfter parameter).</summary>
			/// <remarks>SWP_NOZORDER</remarks>
			SWP_NOZORDER = 0x0004,

			/// <summary>Does not redraw changes. If this flag is set, no repainting of any kind occurs. This applies to 
			/// the client area, the nonclient area (including the title bar and scroll bars), and any part of the parent 
			/// window uncovered as a result of the window being moved. When this flag is set, the application must 
			/// explicitly invalidate or redraw any parts of the window and parent window that need redrawing.</summary>
			/// <remarks>SWP_NOREDRAW</remarks>
			SWP_NOREDRAW = 0x0008,

			/// <summary>Does not activate the window. If this flag is not set, the window is activated and moved to the 
			/// top of either the topmost or non-topmost group (depending on the setting of the hWndInsertAfter 
			/// parameter).</summary>
			/// <remarks>SWP_NOACTIVATE</remarks>
			SWP_NOACTIVATE = 0x0010,

			/// <summary>Draws a frame (defined in the window's class description) around the window.</summary>
			/// <remarks>SWP_FRAMECHANGED</remarks>
			SWP_FRAMECHANGED = 0x0020,

			/// <summary>Displays the window.</summary>
			/// <remarks>SWP_SHOWWINDOW</remarks>
			SWP_SHOWWINDOW = 0x0040,

			/// <summary>Hides the window.</summary>
			/// <remarks>SWP_HIDEWINDOW</remarks>
			SWP_HIDEWINDOW = 0x0080,

			/// <summary>Discards the entire contents of the client area. If this flag is not specified, the valid contents 
			/// of the client area are saved and copied back into the client area after the window is sized or 
			/// positioned.</summary>
			/// <remarks>SWP_NOCOPYBITS</remarks>
			SWP_NOCOPYBITS = 0x0100,

			/// <summary>Does not change the owner window's position in the Z order.</summary>
			/// <remarks>SWP_NOOWNERZORDER</remarks>
			SWP_NOOWNERZORDER = 0x0200,

			/// <summary>Prevents the window from receiving the WM_WINDOWPOSCHANGING message.</summary>
			/// <remarks>SWP_NOSENDCHANGING</remarks>
			SWP_NOSENDCHANGING = 0x0400,
		}


		// WNDCLASS for our window

		// We only need this to define wndprocs for our window
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		internal struct WNDCLASS
		{
			public uint style;
			public IntPtr lpfnWndProc;
			public int cbClsExtra;
			public int cbWndExtra;
			public IntPtr hInstance;
			public IntPtr hIcon;
			public IntPtr hCursor;
			public IntPtr hbrBackground;
			/// <summary>
			/// Both strings are marshalled as UTF-16 pointers whatever CharSet says.
			/// </summary>
			[MarshalAs(UnmanagedType.LPWStr)] public string lpszMenuName;
			[MarshalAs(UnmanagedType.LPWStr)] public string lpszClassName;
		}
	}
}
