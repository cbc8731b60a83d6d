// Stand-in for Managed DirectX (Microsoft.DirectX.dll): the 4x4 matrix, real math in Direct3D's
// convention (row vectors, v * M; left-handed view and projection; translation in M41..M43).
using System;

namespace Microsoft.DirectX
{
    [Serializable]
    public struct Matrix
    {
        public float M11, M12, M13, M14;
        public float M21, M22, M23, M24;
        public float M31, M32, M33, M34;
        public float M41, M42, M43, M44;

        public static Matrix Identity
        {
            get { Matrix m = new Matrix(); m.M11 = m.M22 = m.M33 = m.M44 = 1; return m; }
        }

        private float this[int row, int col]
        {
            get
            {
                switch (row * 4 + col)
                {
                    case 0: return M11; case 1: return M12; case 2: return M13; case 3: return M14;
                    case 4: return M21; case 5: return M22; case 6: return M23; case 7: return M24;
                    case 8: return M31; case 9: return M32; case 10: return M33; case 11: return M34;
                    case 12: return M41; case 13: return M42; case 14: return M43; default: return M44;
                }
            }
            set
            {
                switch (row * 4 + col)
                {
                    case 0: M11 = value; break; case 1: M12 = value; break; case 2: M13 = value; break; case 3: M14 = value; break;
                    case 4: M21 = value; break; case 5: M22 = value; break; case 6: M23 = value; break; case 7: M24 = value; break;
                    case 8: M31 = value; break; case 9: M32 = value; break; case 10: M33 = value; break; case 11: M34 = value; break;
                    case 12: M41 = value; break; case 13: M42 = value; break; case 14: M43 = value; break; default: M44 = value; break;
                }
            }
        }

        /// <summary>left * right: a point is transformed by left first, then by right.</summary>
        public static Matrix Multiply(Matrix left, Matrix right)
        {
            Matrix r = new Matrix();
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                    r[i, j] = left[i, 0] * right[0, j] + left[i, 1] * right[1, j] + left[i, 2] * right[2, j] + left[i, 3] * right[3, j];
            return r;
        }

        public static Matrix operator *(Matrix left, Matrix right) { return Multiply(left, right); }

        /// <summary>Inverts this matrix in place (Gauss-Jordan with partial pivoting).</summary>
        public void Invert()
        {
            this = Invert(this);
        }

        public static Matrix Invert(Matrix source)
        {
            float[,] a = new float[4, 8];
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 4; j++) a[i, j] = source[i, j];
                a[i, 4 + i] = 1;
            }
            for (int c = 0; c < 4; c++)
            {
                int p = c;
                for (int r = c + 1; r < 4; r++)
                    if (Math.Abs(a[r, c]) > Math.Abs(a[p, c])) p = r;
                if (a[p, c] == 0)
                    throw new InvalidOperationException("The matrix is singular and can't be inverted.");
                for (int j = 0; j < 8; j++) { float t = a[c, j]; a[c, j] = a[p, j]; a[p, j] = t; }
                float d = a[c, c];
                for (int j = 0; j < 8; j++) a[c, j] /= d;
                for (int r = 0; r < 4; r++)
                {
                    if (r == c || a[r, c] == 0) continue;
                    float f = a[r, c];
                    for (int j = 0; j < 8; j++) a[r, j] -= f * a[c, j];
                }
            }
            Matrix m = new Matrix();
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++) m[i, j] = a[i, 4 + j];
            return m;
        }

        public static Matrix Translation(float offsetX, float offsetY, float offsetZ)
        {
            Matrix m = Identity;
            m.M41 = offsetX; m.M42 = offsetY; m.M43 = offsetZ;
            return m;
        }

        public static Matrix Translation(Vector3 offset) { return Translation(offset.X, offset.Y, offset.Z); }

        public static Matrix Scaling(float sx, float sy, float sz)
        {
            Matrix m = Identity;
            m.M11 = sx; m.M22 = sy; m.M33 = sz;
            return m;
        }

        public static Matrix RotationY(float angle)
        {
            float c = (float)Math.Cos(angle), s = (float)Math.Sin(angle);
            Matrix m = Identity;
            m.M11 = c; m.M13 = -s; m.M31 = s; m.M33 = c;
            return m;
        }

        /// <summary>A rotation of angle radians about axis (normalized here), clockwise looking along the axis toward the origin.</summary>
        public static Matrix RotationAxis(Vector3 axisRotation, float angle)
        {
            Vector3 n = Vector3.Normalize(axisRotation);
            float c = (float)Math.Cos(angle), s = (float)Math.Sin(angle), t = 1 - c;
            Matrix m = Identity;
            m.M11 = t * n.X * n.X + c; m.M12 = t * n.X * n.Y + s * n.Z; m.M13 = t * n.X * n.Z - s * n.Y;
            m.M21 = t * n.X * n.Y - s * n.Z; m.M22 = t * n.Y * n.Y + c; m.M23 = t * n.Y * n.Z + s * n.X;
            m.M31 = t * n.X * n.Z + s * n.Y; m.M32 = t * n.Y * n.Z - s * n.X; m.M33 = t * n.Z * n.Z + c;
            return m;
        }

        /// <summary>The rotation of a unit quaternion.</summary>
        public static Matrix RotationQuaternion(Quaternion quat)
        {
            float x = quat.X, y = quat.Y, z = quat.Z, w = quat.W;
            Matrix m = Identity;
            m.M11 = 1 - 2 * (y * y + z * z); m.M12 = 2 * (x * y + z * w); m.M13 = 2 * (x * z - y * w);
            m.M21 = 2 * (x * y - z * w); m.M22 = 1 - 2 * (x * x + z * z); m.M23 = 2 * (y * z + x * w);
            m.M31 = 2 * (x * z + y * w); m.M32 = 2 * (y * z - x * w); m.M33 = 1 - 2 * (x * x + y * y);
            return m;
        }

        /// <summary>Left-handed view matrix: the camera at cameraPosition looking at cameraTarget.</summary>
        public static Matrix LookAtLH(Vector3 cameraPosition, Vector3 cameraTarget, Vector3 cameraUpVector)
        {
            Vector3 zAxis = Vector3.Normalize(cameraTarget - cameraPosition);
            Vector3 xAxis = Vector3.Normalize(Vector3.Cross(cameraUpVector, zAxis));
            Vector3 yAxis = Vector3.Cross(zAxis, xAxis);
            Matrix m = Identity;
            m.M11 = xAxis.X; m.M12 = yAxis.X; m.M13 = zAxis.X;
            m.M21 = xAxis.Y; m.M22 = yAxis.Y; m.M23 = zAxis.Y;
            m.M31 = xAxis.Z; m.M32 = yAxis.Z; m.M33 = zAxis.Z;
            m.M41 = -Vector3.Dot(xAxis, cameraPosition);
            m.M42 = -Vector3.Dot(yAxis, cameraPosition);
            m.M43 = -Vector3.Dot(zAxis, cameraPosition);
            return m;
        }

        /// <summary>Left-handed perspective projection from a vertical field of view (radians).</summary>
        public static Matrix PerspectiveFovLH(float fieldOfViewY, float aspectRatio, float znearPlane, float zfarPlane)
        {
            float yScale = (float)(1 / Math.Tan(fieldOfViewY / 2));
            Matrix m = new Matrix();
            m.M11 = yScale / aspectRatio;
            m.M22 = yScale;
            m.M33 = zfarPlane / (zfarPlane - znearPlane);
            m.M34 = 1;
            m.M43 = -znearPlane * zfarPlane / (zfarPlane - znearPlane);
            return m;
        }
    }
}
