using System;
using System.Collections;
using System.IO;
using System.Linq;
using Microsoft.DirectX.Direct3D;
using Rallato._3DMemMap.MemMap;
using Xunit;

namespace Rallato._3DMemMap.Tests
{
    public class MemMapTests
    {
        public class NotSerializable { }

        private static readonly Device device = new Device(0, DeviceType.Hardware, null, CreateFlags.SoftwareVertexProcessing, new PresentParameters { Windowed = true });

        /// <summary>A text .x model: a tetrahedron of size k, named by its number as the factory sorts them.</summary>
        private static void WriteModel(string dir, int k)
        {
            string x = "xof 0303txt 0032\nMesh m {\n4;\n0;0;0;,\n" + k + ";0;0;,\n0;" + k + ";0;,\n0;0;" + k + ";;\n"
                + "4;\n3;0,1,2;,\n3;0,1,3;,\n3;0,2,3;,\n3;1,2,3;;\n"
                + "MeshNormals {\n1;\n0;0;1;;\n4;\n3;0,0,0;,\n3;0,0,0;,\n3;0,0,0;,\n3;0,0,0;;\n}\n"
                + "MeshTextureCoords {\n4;\n0;0;,\n1;0;,\n0;1;,\n1;" + k + ";;\n}\n}\n";
            File.WriteAllText(Path.Combine(dir, k + "_model.x"), x);
        }

        private static string MakeModels(string folder, int count)
        {
            string dir = Path.Combine(Path.GetTempPath(), "memmap-" + Guid.NewGuid().ToString("N"), folder);
            Directory.CreateDirectory(dir);
            for (int k = count; k >= 1; k--)
                WriteModel(dir, k);
            return dir;
        }

        [Fact]
        public void ModelsWrittenToMemoryMapsLoadBackAsMeshes()
        {
            string roots = MakeModels("NewRoots", 52), crowns = MakeModels("NewCrowns", 52), gums = MakeModels("Gums", 3);
            MMFactory3d f = MMFactory3d.Instance;
            try
            {
                f.LoadNewRootsCrownModelsFromDisk(roots, crowns, device);
                f.LoadGumsAndTongueFromDisk(gums, device);
                f.WriteNewRootModelsToMemoryMap();
                f.WriteNewCrownModelsToMemoryMap();
                f.Write3DGumsAndTongueModelsToMemoryMap();
                f.DisposeAll3DObjects();

                ArrayList rootMeshes = new ArrayList(), gumMeshes = new ArrayList();
                f.LoadNewRootModelsFromMemoryMap(ref rootMeshes, device);
                f.Load3DGumsTongueModelsFromMemoryMap(ref gumMeshes, device);

                Assert.True(f.NewRootsLoaded && f.SoftTissueLoaded);
                Assert.Equal(52, rootMeshes.Count);
                Assert.Equal(3, gumMeshes.Count);
                // Models come back in the order of their numbers (10 after 9), with their own vertices, normals and indices.
                Mesh tenth = (Mesh)rootMeshes[9];
                var v = (MMFactory3d.VERTEX[])tenth.LockVertexBuffer(typeof(MMFactory3d.VERTEX), LockFlags.None, tenth.NumberVertices);
                var ix = (ushort[])tenth.LockIndexBuffer(typeof(ushort), LockFlags.None, tenth.NumberFaces * 3);
                Assert.Equal(10f, v[1].position.X);
                Assert.Equal(1f, v[2].normal.Z);
                Assert.Equal(10f, v[3].texcoord.Y);
                Assert.Equal(new ushort[] { 0, 1, 2, 0, 1, 3, 0, 2, 3, 1, 2, 3 }, ix);
            }
            finally
            {
                foreach (string name in new[] { "Pelnero.3D.NewRoots", "Pelnero.3D.NewCrowns", "Pelnero.3D.GumsAndTongue" })
                    f.RemoveObject(name);
                foreach (string dir in new[] { roots, crowns, gums })
                    Directory.Delete(Path.GetDirectoryName(dir), true);
            }
        }

        [Fact]
        public void MissingMapLeavesMeshesUnloaded()
        {
            MMFactory3d f = MMFactory3d.Instance;
            f.RemoveObject("Pelnero.3D.Implants");
            f.ImplantsLoaded = false;
            ArrayList implants = new ArrayList();
            f.LoadImplantModelsFromMemoryMap(ref implants, device);
            Assert.False(f.ImplantsLoaded);
            Assert.Empty(implants);
            Assert.Null(f.GetObject("Pelnero.3D.Implants"));
        }

        [Fact]
        public void LoadingAgainAfterAMissingMapBuildsWhatIsThere()
        {
            MMFactory3d f = MMFactory3d.Instance;
            f.RemoveObject("Pelnero.3D.Implants");
            ArrayList implants = new ArrayList();
            f.LoadImplantModelsFromMemoryMap(ref implants, device);
            f.LoadImplantModelsFromMemoryMap(ref implants, device);
            f.Load3DTeethCrownSoftTissueMeshes();
            f.LoadMeshesFromVertexData(device);
            Assert.Empty(implants);
            Assert.True(f.ImplantsLoaded);
        }

        [Fact]
        public void ObjectsAreSharedThroughTheMapAndCloned()
        {
            MMFactory3d f = MMFactory3d.Instance;
            try
            {
                f.AddObject("Pelnero.3D.Test", new ArrayList { "tooth", 8 });
                ArrayList back = (ArrayList)f.GetObject("Pelnero.3D.Test");
                Assert.Equal(new object[] { "tooth", 8 }, back.ToArray());
                Assert.Equal(back.ToArray(), ((ArrayList)f.CloneObject(back)).ToArray());
                Assert.Throws<FileMapIOException>(() => f.CloneObject(new NotSerializable()));
            }
            finally
            {
                f.RemoveObject("Pelnero.3D.Test");
            }
        }
    }
}
