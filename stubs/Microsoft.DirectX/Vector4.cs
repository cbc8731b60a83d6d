// Stand-in for Managed DirectX (Microsoft.DirectX.dll): the four-component vector, a plain struct.
using System;

namespace Microsoft.DirectX
{
    [Serializable]
    public struct Vector4
    {
        public float X;
        public float Y;
        public float Z;
        public float W;
        public Vector4(float valueX, float valueY, float valueZ, float valueW) { X = valueX; Y = valueY; Z = valueZ; W = valueW; }
    }
}
