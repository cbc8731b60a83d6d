// Stand-in for Managed DirectX (Microsoft.DirectX.dll): a stream over a locked buffer's bytes. Here the
// buffer is plain memory (no graphics card): writes and reads copy structs and arrays of them.
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Microsoft.DirectX
{
    public class GraphicsStream : Stream
    {
        private readonly byte[] buffer;
        private readonly int start;
        private readonly int length;
        private long position;

        public GraphicsStream(byte[] buffer, int offset, int count)
        {
            this.buffer = buffer;
            start = offset;
            length = count;
        }

        public override bool CanRead { get { return true; } }
        public override bool CanSeek { get { return true; } }
        public override bool CanWrite { get { return true; } }
        public override long Length { get { return length; } }
        public override long Position { get { return position; } set { position = value; } }
        public override void Flush() { }
        public override void SetLength(long value) { throw new NotSupportedException(); }

        public override long Seek(long offset, SeekOrigin origin)
        {
            position = origin == SeekOrigin.Begin ? offset : origin == SeekOrigin.Current ? position + offset : length + offset;
            return position;
        }

        public override int Read(byte[] dest, int offset, int count)
        {
            int n = (int)Math.Max(0, Math.Min(count, length - position));
            Buffer.BlockCopy(buffer, start + (int)position, dest, offset, n);
            position += n;
            return n;
        }

        public override void Write(byte[] src, int offset, int count)
        {
            if (position + count > length)
                throw new InvalidOperationException("Write past the end of the locked buffer.");
            Buffer.BlockCopy(src, offset, buffer, start + (int)position, count);
            position += count;
        }

        /// <summary>Writes a struct, or an array of structs, as its bytes.</summary>
        public void Write(object value)
        {
            if (value == null) throw new ArgumentNullException("value");
            GCHandle h = GCHandle.Alloc(value, GCHandleType.Pinned);
            try
            {
                Array a = value as Array;
                int size = a != null ? Marshal.SizeOf(a.GetType().GetElementType()) * a.Length : Marshal.SizeOf(value);
                byte[] bytes = new byte[size];
                Marshal.Copy(a != null && a.Length > 0 ? Marshal.UnsafeAddrOfPinnedArrayElement(a, 0) : h.AddrOfPinnedObject(), bytes, 0, size);
                Write(bytes, 0, size);
            }
            finally { h.Free(); }
        }

        /// <summary>Reads an array of structs of the given element type (ranks[0] elements), or one struct.</summary>
        public object Read(Type returnType, params int[] ranks)
        {
            int elem = Marshal.SizeOf(returnType);
            int count = ranks != null && ranks.Length > 0 ? ranks[0] : 1;
            Array result = Array.CreateInstance(returnType, count);
            byte[] bytes = new byte[elem * count];
            if (Read(bytes, 0, bytes.Length) != bytes.Length)
                throw new InvalidOperationException("Read past the end of the locked buffer.");
            GCHandle h = GCHandle.Alloc(result, GCHandleType.Pinned);
            try { if (count > 0) Marshal.Copy(bytes, 0, Marshal.UnsafeAddrOfPinnedArrayElement(result, 0), bytes.Length); }
            finally { h.Free(); }
            return ranks != null && ranks.Length > 0 ? result : result.GetValue(0);
        }
    }
}
