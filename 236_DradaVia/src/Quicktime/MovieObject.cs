/*
 * Declares the struct layouts that GetMovieTime fills, with a 64-bit time split into two 32-bit
 * halves.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Imaging;

namespace DradaVia.Quicktime {
	//	QTML struct
	internal struct TimeRecord {
		public wide value;
		public int scale;
		public IntPtr time_base;
	};

	internal struct wide {
		public UInt32 lo;
		public Int32 hi;
	};
}
