// Stand-in for Managed DirectX (Microsoft.DirectX.dll): the vector value types, as plain serializable structs.
using System;

namespace Microsoft.DirectX
{
    [Serializable]
    public struct Vector2
    {
        public float X;
        public float Y;
        public Vector2(float valueX, float valueY) { X = valueX; Y = valueY; }
        public override string ToString() { return "X: " + X + " Y: " + Y; }
    }

    [Serializable]
    public partial struct Vector3
    {
        public float X;
        public float Y;
        public float Z;
        public Vector3(float valueX, float valueY, float valueZ) { X = valueX; Y = valueY; Z = valueZ; }
        public override string ToString() { return "X: " + X + " Y: " + Y + " Z: " + Z; }
    }
}
