// Stand-in for Managed DirectX (Microsoft.DirectX.Direct3D.dll): the fixed-function vertex layouts, as
// plain sequential structs (their bytes are what a vertex buffer holds).
using System.Runtime.InteropServices;
using Microsoft.DirectX;

namespace Microsoft.DirectX.Direct3D
{
    public sealed class CustomVertex
    {
        private CustomVertex() { }

        [StructLayout(LayoutKind.Sequential)]
        public struct PositionNormalTextured
        {
            public const VertexFormats Format = VertexFormats.Position | VertexFormats.Normal | VertexFormats.Texture1;

            public float X;
            public float Y;
            public float Z;
            public float Nx;
            public float Ny;
            public float Nz;
            public float Tu;
            public float Tv;

            public PositionNormalTextured(Vector3 pos, Vector3 nor, float u, float v)
            {
                X = pos.X; Y = pos.Y; Z = pos.Z;
                Nx = nor.X; Ny = nor.Y; Nz = nor.Z;
                Tu = u; Tv = v;
            }

            public Vector3 Position
            {
                get { return new Vector3(X, Y, Z); }
                set { X = value.X; Y = value.Y; Z = value.Z; }
            }
        }
    }
}
