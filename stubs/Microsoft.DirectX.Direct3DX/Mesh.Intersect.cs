// Stand-in for Managed DirectX (Microsoft.DirectX.Direct3DX.dll): a ray against a mesh's triangles, real
// math over the mesh's own vertex and index data (both faces of a triangle count; hits behind the ray's
// origin don't).
using System;
using Microsoft.DirectX;

namespace Microsoft.DirectX.Direct3D
{
    public struct IntersectInformation
    {
        /// <summary>Distance along the ray (in units of the ray direction's length).</summary>
        public float Dist { get; set; }
    }

    public partial class Mesh
    {
        /// <summary>Whether the ray hits the mesh; closestHit is the nearest hit.</summary>
        public bool Intersect(Vector3 rayPos, Vector3 rayDir, out IntersectInformation closestHit)
        {
            closestHit = new IntersectInformation();
            if ((VertexFormat & VertexFormats.Position) == 0)
                return false;
            int stride = VertexSize(VertexFormat);
            GraphicsStream vs = vertexBuffer.Lock(0, 0, LockFlags.ReadOnly);
            byte[] vertices = new byte[vs.Length];
            vs.Read(vertices, 0, vertices.Length);
            vertexBuffer.Unlock();
            GraphicsStream ist = indexBuffer.Lock(0, LockFlags.ReadOnly);
            byte[] indices = new byte[ist.Length];
            ist.Read(indices, 0, indices.Length);
            indexBuffer.Unlock();
            int indexSize = indices.Length / (NumberFaces * 3);

            bool hit = false;
            for (int face = 0; face < NumberFaces; face++)
            {
                Vector3 p0 = Position(vertices, stride, Index(indices, indexSize, face * 3));
                Vector3 p1 = Position(vertices, stride, Index(indices, indexSize, face * 3 + 1));
                Vector3 p2 = Position(vertices, stride, Index(indices, indexSize, face * 3 + 2));
                Vector3 e1 = p1 - p0, e2 = p2 - p0;
                Vector3 p = Vector3.Cross(rayDir, e2);
                float det = Vector3.Dot(e1, p);
                if (Math.Abs(det) < 1e-12f)
                    continue;
                float inv = 1 / det;
                Vector3 s = rayPos - p0;
                float u = Vector3.Dot(s, p) * inv;
                if (u < 0 || u > 1)
                    continue;
                Vector3 q = Vector3.Cross(s, e1);
                float v = Vector3.Dot(rayDir, q) * inv;
                if (v < 0 || u + v > 1)
                    continue;
                float t = Vector3.Dot(e2, q) * inv;
                if (t < 0 || (hit && t >= closestHit.Dist))
                    continue;
                closestHit = new IntersectInformation { Dist = t };
                hit = true;
            }
            return hit;
        }

        private static int Index(byte[] indices, int indexSize, int i)
        {
            return indexSize == 4 ? BitConverter.ToInt32(indices, i * 4) : BitConverter.ToUInt16(indices, i * 2);
        }

        private static Vector3 Position(byte[] vertices, int stride, int vertex)
        {
            int o = vertex * stride;
            return new Vector3(BitConverter.ToSingle(vertices, o), BitConverter.ToSingle(vertices, o + 4), BitConverter.ToSingle(vertices, o + 8));
        }
    }
}
