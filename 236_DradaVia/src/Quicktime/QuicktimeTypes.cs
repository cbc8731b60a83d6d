using System;
using System.Runtime.InteropServices;
using System.Text;

namespace DradaVia.Quicktime {
	/// <summary>QuickTime's rectangle: 16-bit edges, top and left first.</summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct QRect {
		public short top;
		public short left;
		public short bottom;
		public short right;
	};

	/// <summary>A file specification: volume, parent folder and a Pascal-string name of up to 63 bytes.</summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct FSSpec {
		public short vRefNum;
		public int parID;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
		public byte[] name;
	};

	/// <summary>A Windows message, as NativeEventToMacEvent takes it.</summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct MSG {
		public IntPtr hwnd;
		public int message;
		public IntPtr wParam;
		public IntPtr lParam;
		public int time;
		public int pt_x;
		public int pt_y;
	};

	/// <summary>QuickTime's event record.</summary>
	[StructLayout(LayoutKind.Sequential, Pack = 2)]
	internal struct EventRecord {
		public ushort what;
		public uint message;
		public uint when;
		public short where_v;
		public short where_h;
		public ushort modifiers;
	};

	/// <summary>
	/// Marshals a string as a Pascal string (a length byte, then up to 255 ASCII bytes), as the QuickTime
	/// calls of QuicktimeWrapper take their names and key types.
	/// </summary>
	internal class PStringMarshaler : ICustomMarshaler {
		private static readonly PStringMarshaler instance = new PStringMarshaler();

		public static ICustomMarshaler GetInstance(string cookie) {
			return instance;
		}

		public IntPtr MarshalManagedToNative(object managedObj) {
			byte[] text = Encoding.ASCII.GetBytes((string)managedObj ?? "");
			int length = Math.Min(text.Length, 255);
			IntPtr p = Marshal.AllocHGlobal(256);
			Marshal.WriteByte(p, (byte)length);
			Marshal.Copy(text, 0, p + 1, length);
			return p;
		}

		public object MarshalNativeToManaged(IntPtr pNativeData) {
			int length = Marshal.ReadByte(pNativeData);
			byte[] text = new byte[length];
			Marshal.Copy(pNativeData + 1, text, 0, length);
			return Encoding.ASCII.GetString(text);
		}

		public void CleanUpNativeData(IntPtr pNativeData) {
			Marshal.FreeHGlobal(pNativeData);
		}

		public void CleanUpManagedData(object managedObj) {
		}

		public int GetNativeDataSize() {
			return 256;
		}
	}
}
