// Stand-in for the DirectX SDK sample framework's GraphicsUtility: the rotation that turns one direction
// into another, as a quaternion (real math).
using System;
using Microsoft.DirectX;

public static class GraphicsUtility
{
    /// <summary>The shortest rotation taking the direction of from onto the direction of to.</summary>
    public static Quaternion D3DXQuaternionAxisToAxis(Vector3 from, Vector3 to)
    {
        Vector3 a = Vector3.Normalize(from);
        Vector3 b = Vector3.Normalize(to);
        Vector3 half = a + b;
        if (Vector3.LengthSq(half) < 1e-12f)
        {
            // Opposite directions: half a turn about any axis at right angles to them.
            Vector3 axis = Vector3.Cross(a, Math.Abs(a.X) < 0.9f ? new Vector3(1, 0, 0) : new Vector3(0, 1, 0));
            return Quaternion.RotationAxis(axis, (float)Math.PI);
        }
        half = Vector3.Normalize(half);
        Vector3 c = Vector3.Cross(a, half);
        return new Quaternion(c.X, c.Y, c.Z, Vector3.Dot(a, half));
    }
}
