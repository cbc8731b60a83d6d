// Stand-in for Managed DirectX (Microsoft.DirectX.Direct3D.dll): a vertex buffer made for a number of
// vertices of a vertex struct, and filled from an array of them.
using System;
using System.Runtime.InteropServices;

namespace Microsoft.DirectX.Direct3D
{
    public partial class VertexBuffer
    {
        public VertexBuffer(Type typeVertexType, int numVerts, Device device, Usage usage, VertexFormats vertexFormat, Pool pool)
            : this(device, Marshal.SizeOf(typeVertexType) * numVerts, usage, vertexFormat, pool)
        {
        }

        /// <summary>Copies an array of vertices (or one vertex) into the buffer at the given byte offset.</summary>
        public void SetData(object data, int lockAtOffset, LockFlags flags)
        {
            GraphicsStream gs = Lock(lockAtOffset, 0, flags);
            gs.Write(data);
            Unlock();
        }
    }
}
