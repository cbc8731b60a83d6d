// Stand-in for Managed DirectX (Microsoft.DirectX.Direct3D.dll): vertex and index buffers whose contents
// live in managed memory (no graphics card); Lock hands out a GraphicsStream over them.
using System;
using System.Runtime.InteropServices;
using Microsoft.DirectX;

namespace Microsoft.DirectX.Direct3D
{
    [Flags]
    public enum LockFlags { None = 0, ReadOnly = 16, NoSystemLock = 2048, NoOverwrite = 4096, Discard = 8192 }

    [Flags]
    public enum VertexFormats { None = 0, Position = 2, Normal = 16, Diffuse = 64, Specular = 128, Texture0 = 0, Texture1 = 256, Texture2 = 512 }

    [Flags]
    public enum Usage { None = 0, RenderTarget = 1, DepthStencil = 2, WriteOnly = 8, SoftwareProcessing = 16, Dynamic = 512, QueryPostPixelShaderBlending = 0x80000 }

    public enum Pool { Default = 0, Managed = 1, SystemMemory = 2, Scratch = 3 }

    public partial class VertexBuffer : IDisposable
    {
        internal byte[] data;
        private bool disposed;

        public VertexBuffer(Device device, int sizeOfBufferInBytes, Usage usage, VertexFormats vertexFormat, Pool pool)
        {
            data = new byte[sizeOfBufferInBytes];
            VertexFormat = vertexFormat;
        }

        public VertexFormats VertexFormat { get; private set; }
        public int SizeInBytes { get { return data.Length; } }

        /// <summary>sizeToLock 0 locks the whole buffer.</summary>
        public GraphicsStream Lock(int offsetToLock, int sizeToLock, LockFlags flags)
        {
            return new GraphicsStream(data, offsetToLock, sizeToLock == 0 ? data.Length - offsetToLock : sizeToLock);
        }

        public void Unlock() { }
        public bool Disposed { get { return disposed; } }
        /// <summary>The wrapper is released; the mesh that owns the memory keeps it.</summary>
        public void Dispose() { disposed = true; }
    }

    public class IndexBuffer : IDisposable
    {
        internal byte[] data;
        private readonly int indexSize;
        private bool disposed;

        public IndexBuffer(Type typeIndexType, int numberIndices, Device device, Usage usage, Pool pool)
        {
            indexSize = Marshal.SizeOf(typeIndexType);
            data = new byte[indexSize * numberIndices];
        }

        public int SizeInBytes { get { return data.Length; } }

        public GraphicsStream Lock(int offsetToLock, LockFlags flags)
        {
            return new GraphicsStream(data, offsetToLock, data.Length - offsetToLock);
        }

        public void Unlock() { }

        /// <summary>Copies an array of indices (or one index) into the buffer at the given byte offset.</summary>
        public void SetData(object data, int lockAtOffset, LockFlags flags)
        {
            GraphicsStream gs = Lock(lockAtOffset, flags);
            gs.Write(data);
            Unlock();
        }

        public bool Disposed { get { return disposed; } }
        public void Dispose() { disposed = true; }
    }
}
