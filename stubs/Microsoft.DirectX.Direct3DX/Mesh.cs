// Stand-in for Managed DirectX (Microsoft.DirectX.Direct3DX.dll). A mesh keeps its vertex and index data
// in memory (no renderer): it is made empty for a face and vertex count, or read from a text .x file
// (the first Mesh with its MeshNormals and MeshTextureCoords), so what is locked, written and read back
// is the real data.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using Microsoft.DirectX;

namespace Microsoft.DirectX.Direct3D
{
    [Flags]
    public enum MeshFlags { Use32Bit = 1, DoNotClip = 2, Points = 4, RtPatches = 8, NPatches = 16, VbSystemMem = 32, VbManaged = 64, IbSystemMem = 256, IbManaged = 512, SystemMemory = 288, Managed = 576 }

    public struct ExtendedMaterial
    {
        public string TextureFilename;
    }

    public partial class Mesh : IDisposable
    {
        private readonly VertexBuffer vertexBuffer;
        private readonly IndexBuffer indexBuffer;
        private bool disposed;

        public Mesh(int numFaces, int numVertices, MeshFlags options, VertexFormats vertexFormat, Device device)
        {
            if (numFaces <= 0 || numVertices <= 0)
                throw new ArgumentException("A mesh needs at least one face and one vertex.");
            NumberFaces = numFaces;
            NumberVertices = numVertices;
            VertexFormat = vertexFormat;
            Device = device;
            vertexBuffer = new VertexBuffer(device, numVertices * VertexSize(vertexFormat), Usage.None, vertexFormat, Pool.Managed);
            indexBuffer = new IndexBuffer((options & MeshFlags.Use32Bit) != 0 ? typeof(int) : typeof(ushort), numFaces * 3, device, Usage.None, Pool.Managed);
        }

        public int NumberFaces { get; private set; }
        public int NumberVertices { get; private set; }
        public VertexFormats VertexFormat { get; private set; }
        public Device Device { get; private set; }
        public VertexBuffer VertexBuffer { get { return vertexBuffer; } }
        public IndexBuffer IndexBuffer { get { return indexBuffer; } }
        public bool Disposed { get { return disposed; } }

        public Array LockVertexBuffer(Type typeVertex, LockFlags flags, params int[] ranks)
        {
            return (Array)vertexBuffer.Lock(0, 0, flags).Read(typeVertex, ranks);
        }

        public void UnlockVertexBuffer() { vertexBuffer.Unlock(); }

        public Array LockIndexBuffer(Type typeIndex, LockFlags flags, params int[] ranks)
        {
            return (Array)indexBuffer.Lock(0, flags).Read(typeIndex, ranks);
        }

        public void UnlockIndexBuffer() { indexBuffer.Unlock(); }

        public void Dispose() { disposed = true; }

        private static int VertexSize(VertexFormats f)
        {
            int size = 0;
            if ((f & VertexFormats.Position) != 0) size += 12;
            if ((f & VertexFormats.Normal) != 0) size += 12;
            if ((f & VertexFormats.Diffuse) != 0) size += 4;
            if ((f & VertexFormats.Specular) != 0) size += 4;
            if ((f & VertexFormats.Texture2) != 0) size += 16;
            else if ((f & VertexFormats.Texture1) != 0) size += 8;
            return size;
        }

        /// <summary>Reads the first mesh of a text .x file as position, normal and one texture coordinate.</summary>
        public static Mesh FromFile(string filename, MeshFlags options, Device device, out ExtendedMaterial[] materials)
        {
            string text = File.ReadAllText(filename);
            if (text.Length < 16 || !text.StartsWith("xof ") || text.Substring(8, 4) != "txt ")
                throw new InvalidDataException(filename + " is not a text .x file.");
            List<string> t = new List<string>();
            foreach (Match m in Regex.Matches(text.Substring(16), @"[{}]|[A-Za-z_][A-Za-z0-9_]*|[-+0-9.eE]+"))
                t.Add(m.Value);
            int p = 0;
            while (p < t.Count && !(t[p] == "Mesh" && (p == 0 || t[p - 1] != "template")))
                p++;
            if (p >= t.Count)
                throw new InvalidDataException(filename + " holds no Mesh.");
            p++;
            if (t[p] != "{") p++;
            p++;
            Func<int> nextInt = () => int.Parse(t[p++], CultureInfo.InvariantCulture);
            Func<float> nextFloat = () => float.Parse(t[p++], NumberStyles.Float, CultureInfo.InvariantCulture);

            int nv = nextInt();
            float[] pos = new float[nv * 3];
            for (int i = 0; i < pos.Length; i++) pos[i] = nextFloat();
            int nf = nextInt();
            List<int> tri = new List<int>();
            List<int[]> faces = new List<int[]>();
            for (int i = 0; i < nf; i++)
            {
                int[] f = new int[nextInt()];
                for (int k = 0; k < f.Length; k++) f[k] = nextInt();
                faces.Add(f);
                for (int k = 2; k < f.Length; k++) { tri.Add(f[0]); tri.Add(f[k - 1]); tri.Add(f[k]); }
            }
            float[] nrm = new float[nv * 3];
            float[] uv = new float[nv * 2];
            while (p < t.Count && t[p] != "}")
            {
                string block = t[p++];
                if (t[p] != "{") p++;
                p++;
                if (block == "MeshNormals")
                {
                    float[] normals = new float[nextInt() * 3];
                    for (int i = 0; i < normals.Length; i++) normals[i] = nextFloat();
                    int nfn = nextInt();
                    for (int i = 0; i < nfn; i++)
                    {
                        int n = nextInt();
                        for (int k = 0; k < n; k++)
                        {
                            int ni = nextInt();
                            if (i < faces.Count && k < faces[i].Length)
                                Array.Copy(normals, ni * 3, nrm, faces[i][k] * 3, 3);
                        }
                    }
                }
                else if (block == "MeshTextureCoords")
                {
                    int nt = nextInt();
                    for (int i = 0; i < nt * 2; i++)
                    {
                        float v = nextFloat();
                        if (i < uv.Length) uv[i] = v;
                    }
                }
                for (int depth = 1; depth > 0 && p < t.Count; p++)
                    depth += t[p] == "{" ? 1 : t[p] == "}" ? -1 : 0;
            }

            Mesh mesh = new Mesh(tri.Count / 3, nv, options, VertexFormats.Position | VertexFormats.Normal | VertexFormats.Texture1, device);
            GraphicsStream vs = mesh.VertexBuffer.Lock(0, 0, LockFlags.None);
            for (int i = 0; i < nv; i++)
                vs.Write(new float[] { pos[i * 3], pos[i * 3 + 1], pos[i * 3 + 2], nrm[i * 3], nrm[i * 3 + 1], nrm[i * 3 + 2], uv[i * 2], uv[i * 2 + 1] });
            mesh.VertexBuffer.Unlock();
            if ((options & MeshFlags.Use32Bit) != 0)
                mesh.IndexBuffer.SetData(tri.ToArray(), 0, LockFlags.None);
            else
                mesh.IndexBuffer.SetData(tri.ConvertAll(i => checked((ushort)i)).ToArray(), 0, LockFlags.None);
            materials = new ExtendedMaterial[0];
            return mesh;
        }
    }
}
