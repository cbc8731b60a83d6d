// Stand-in for Managed DirectX (Microsoft.DirectX.dll): the rotation quaternion, real math in Direct3D's
// convention (Multiply(q1, q2) is the rotation q1 followed by q2).
using System;

namespace Microsoft.DirectX
{
    [Serializable]
    public struct Quaternion
    {
        public float X;
        public float Y;
        public float Z;
        public float W;

        public Quaternion(float valueX, float valueY, float valueZ, float valueW) { X = valueX; Y = valueY; Z = valueZ; W = valueW; }

        public static Quaternion Identity { get { return new Quaternion(0, 0, 0, 1); } }

        /// <summary>The rotation q1 followed by q2 (the Hamilton product q2 q1).</summary>
        public static Quaternion Multiply(Quaternion q1, Quaternion q2)
        {
            Quaternion a = q2, b = q1;
            return new Quaternion(
                a.W * b.X + a.X * b.W + a.Y * b.Z - a.Z * b.Y,
                a.W * b.Y - a.X * b.Z + a.Y * b.W + a.Z * b.X,
                a.W * b.Z + a.X * b.Y - a.Y * b.X + a.Z * b.W,
                a.W * b.W - a.X * b.X - a.Y * b.Y - a.Z * b.Z);
        }

        public static Quaternion operator *(Quaternion left, Quaternion right) { return Multiply(left, right); }

        /// <summary>A rotation of angle radians about axis (normalized here).</summary>
        public static Quaternion RotationAxis(Vector3 axis, float angle)
        {
            Vector3 n = Vector3.Normalize(axis);
            float s = (float)Math.Sin(angle / 2);
            return new Quaternion(n.X * s, n.Y * s, n.Z * s, (float)Math.Cos(angle / 2));
        }

        /// <summary>The quaternion of the rotation part of a matrix.</summary>
        public static Quaternion RotationMatrix(Matrix m)
        {
            float trace = m.M11 + m.M22 + m.M33;
            float s;
            if (trace > 0)
            {
                s = (float)Math.Sqrt(trace + 1) * 2;
                return new Quaternion((m.M23 - m.M32) / s, (m.M31 - m.M13) / s, (m.M12 - m.M21) / s, s / 4);
            }
            if (m.M11 >= m.M22 && m.M11 >= m.M33)
            {
                s = (float)Math.Sqrt(1 + m.M11 - m.M22 - m.M33) * 2;
                return new Quaternion(s / 4, (m.M12 + m.M21) / s, (m.M31 + m.M13) / s, (m.M23 - m.M32) / s);
            }
            if (m.M22 >= m.M33)
            {
                s = (float)Math.Sqrt(1 + m.M22 - m.M11 - m.M33) * 2;
                return new Quaternion((m.M12 + m.M21) / s, s / 4, (m.M23 + m.M32) / s, (m.M31 - m.M13) / s);
            }
            s = (float)Math.Sqrt(1 + m.M33 - m.M11 - m.M22) * 2;
            return new Quaternion((m.M31 + m.M13) / s, (m.M23 + m.M32) / s, s / 4, (m.M12 - m.M21) / s);
        }
    }
}
