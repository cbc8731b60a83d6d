// Stand-in for Managed DirectX (Microsoft.DirectX.dll): Vector3's arithmetic, real math as Direct3D's
// left-handed, row-vector convention has it (a point is transformed as v * M).
using System;

namespace Microsoft.DirectX
{
    public partial struct Vector3
    {
        public static Vector3 operator +(Vector3 left, Vector3 right) { return new Vector3(left.X + right.X, left.Y + right.Y, left.Z + right.Z); }
        public static Vector3 operator -(Vector3 left, Vector3 right) { return new Vector3(left.X - right.X, left.Y - right.Y, left.Z - right.Z); }
        public static Vector3 operator -(Vector3 vec) { return new Vector3(-vec.X, -vec.Y, -vec.Z); }
        public static Vector3 operator *(Vector3 vec, float scale) { return new Vector3(vec.X * scale, vec.Y * scale, vec.Z * scale); }

        public static Vector3 Subtract(Vector3 left, Vector3 right) { return left - right; }
        public static float Dot(Vector3 left, Vector3 right) { return left.X * right.X + left.Y * right.Y + left.Z * right.Z; }

        public static Vector3 Cross(Vector3 left, Vector3 right)
        {
            return new Vector3(left.Y * right.Z - left.Z * right.Y, left.Z * right.X - left.X * right.Z, left.X * right.Y - left.Y * right.X);
        }

        public static float LengthSq(Vector3 source) { return Dot(source, source); }
        public static float Length(Vector3 source) { return (float)Math.Sqrt(LengthSq(source)); }

        /// <summary>The unit vector of the same direction; the zero vector stays zero.</summary>
        public static Vector3 Normalize(Vector3 source)
        {
            float len = Length(source);
            return len == 0 ? source : source * (1 / len);
        }

        /// <summary>(x, y, z, 1) * M, divided by the resulting w.</summary>
        public static Vector3 TransformCoordinate(Vector3 source, Matrix sourceMatrix)
        {
            Matrix m = sourceMatrix;
            float x = source.X * m.M11 + source.Y * m.M21 + source.Z * m.M31 + m.M41;
            float y = source.X * m.M12 + source.Y * m.M22 + source.Z * m.M32 + m.M42;
            float z = source.X * m.M13 + source.Y * m.M23 + source.Z * m.M33 + m.M43;
            float w = source.X * m.M14 + source.Y * m.M24 + source.Z * m.M34 + m.M44;
            return w == 0 ? new Vector3(x, y, z) : new Vector3(x / w, y / w, z / w);
        }
    }
}
