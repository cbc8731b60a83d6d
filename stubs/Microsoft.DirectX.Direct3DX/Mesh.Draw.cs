// Stand-in for Managed DirectX (Microsoft.DirectX.Direct3DX.dll): filling a mesh's buffers from arrays,
// and drawing a subset, which draws nothing (no renderer).
namespace Microsoft.DirectX.Direct3D
{
    public partial class Mesh
    {
        /// <summary>Copies an array of vertices into the vertex buffer from its start.</summary>
        public void SetVertexBufferData(object data, LockFlags flags)
        {
            vertexBuffer.SetData(data, 0, flags);
        }

        /// <summary>Copies an array of indices (16 or 32 bit, as the mesh was made) into the index buffer.</summary>
        public void SetIndexBufferData(object data, LockFlags flags)
        {
            indexBuffer.SetData(data, 0, flags);
        }

        public void DrawSubset(int attributeID)
        {
        }
    }
}
