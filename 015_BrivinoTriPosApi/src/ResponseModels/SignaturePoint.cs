using System;
using System.Runtime.InteropServices;

namespace Brivino.TriPos.Api.ResponseModels
{
    /// <summary>
    /// One point of a signature that a lane sends in its Point or SignatureWords format: two 16-bit
    /// words, X then Y (little-endian in Point, big-endian in SignatureWords); X and Y both -1
    /// marks a pen-up between strokes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class SignaturePoint
    {
        public short X;
        public short Y;

        public SignaturePoint(short x, short y)
        {
            X = x;
            Y = y;
        }

        public SignaturePoint(byte[] data, int index, bool bigEndian)
        {
            X = ReadWord(data, index, bigEndian);
            Y = ReadWord(data, index + 2, bigEndian);
        }

        /// <summary>A new point at the origin, free to be moved.</summary>
        public static SignaturePoint Empty => new SignaturePoint(0, 0);

        public static SignaturePoint PenUp => new SignaturePoint(-1, -1);

        public bool IsPenUp => X == -1 && Y == -1;

        private static short ReadWord(byte[] data, int index, bool bigEndian) =>
            bigEndian ? (short)(data[index] << 8 | data[index + 1]) : BitConverter.ToInt16(data, index);
    }
}
