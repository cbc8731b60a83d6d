/*
 * Loads DirectX .x model files, pulls each mesh's vertices and 16-bit indices into plain arrays,
 * passes those arrays through a Cache under string keys, and rebuilds Direct3D meshes from them
 * for client code. On the disk path, the files are sorted numerically by name. Each
 * Store...MeshData call appends a vertex array and then an index array to a per-category master
 * list, so every list alternates vertex, index, vertex, index. The Write...ToMemoryMap methods
 * hand a master list to a new Cache. The Load...FromMemoryMap methods read it back, rebuild meshes
 * into fixed-size static arrays through the ...FromCache methods, append those arrays to the
 * caller's list and set a loaded flag. Mesh arrays, staging lists and flags are static and reached
 * through the one instance returned by Instance, and every ...FromCache rebuild disposes the
 * meshes already in its array first.
 */
using System;
using System.Collections;
using System.IO;
using System.Security.Permissions;
using System.Reflection;
using System.Drawing;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace Rallato._3DMemMap.MemMap
{
	#region abstract classes
	/// <summary>
	/// MMFactory3d - MemorymapFactory3d - Implemented as Singleton
	/// </summary>
    [PermissionSetAttribute(SecurityAction.LinkDemand, Name = "FullTrust")]
	public sealed class MMFactory3d : IDisposable
	{

		#region declarations
		/// <summary>
		/// Declared volatile so the unlocked null test in Instance reads the reference another
		/// thread has published, not a stale null.
		/// </summary>
		private static volatile MMFactory3d m_instance;
		/// <summary>
		/// Lock object that only the creation block in Instance takes, so at most one thread runs
		/// the constructor.
		/// </summary>
		static object m_syncroot = new object();
		/// <summary>
		/// Set to false when the mutex is created and to true when creating it throws; callers read
		/// it through HasMutexAlready.
		/// </summary>
		private static bool m_hasMutex = false;
		private static Mutex m_mutex = null;
		private static Cache m_Cache;
		/// <summary>
		/// Tag values whose trailing comments show them as two-bit patterns; the user-defined class
		/// value 3 has both bits set.
		/// </summary>
		private const int IS_ARRAYLIST = 1;//01
		private const int IS_HASHTABLE = 2;//10
		private const int IS_UD_CLASS = 3;//11
		/// <summary>
		/// Built once from a fixed prefix plus the simple name of the executing assembly, so every
		/// process that loads the same assembly computes the same mutex name.
		/// </summary>
		private static string mutexName = "Global1\\" + Assembly.GetExecutingAssembly().GetName().Name;

		/// <summary>
		/// Various sets of 3D models - Teeth, Crowns, Soft Tissues etc that will be read from memory map file
		/// and loaded into mesh objects for use in the cient applications
		/// </summary>
		private static Mesh[] m_TeethMeshes = new Mesh[52];
		/// <summary>
		/// Teeth, crowns, new crowns and new roots each have 52 slots, one per vertex/index pair
		/// that the matching ...FromCache loop reads, so slot k holds the mesh built from pair k.
		/// </summary>
		private static Mesh[] m_CrownMeshes = new Mesh[52];
		/// <summary>
		/// Each soft-tissue set has 3 slots, implants have 4 and bridges have 48, matching the 6, 8
		/// and 96 list entries their rebuild loops read.
		/// </summary>
		private static Mesh[] m_GumsTongueMeshes = new Mesh[3]; 
		private static Mesh[] m_PriGumsTongueMeshes = new Mesh[3]; 
		private static Mesh[] m_MixedGumsTongueMeshes = new Mesh[3]; 
		private static Mesh[] m_ImplantMeshes = new Mesh[4];
		private static Mesh[] m_NewCrownMeshes = new Mesh[52];
		private static Mesh[] m_NewRootMeshes = new Mesh[52];
		private static Mesh[] m_BridgeMeshes = new Mesh[48];

        
		/// <summary>
		/// Temporary storage for all vertexdata for a particular type of meshes.Initialised by client application /
		/// </summary>
		public static ArrayList m_teethMeshesData = new ArrayList();
		/// <summary>
		/// Staging lists for vertex data read from the cache or handed in by
		/// Load3DTeethCrownSoftTissueMeshes. All but m_teethMeshesData are replaced by reference,
		/// and GetChartObject can leave them null, which is why most uses go through ?. before
		/// Clear or Count.
		/// </summary>
		public static ArrayList m_gumsTongueData = new ArrayList();
		public static ArrayList m_priGumsTongueData = new ArrayList();
		public static ArrayList m_mixedGumsTongueData = new ArrayList();
		public static ArrayList m_implantsData = new ArrayList();
		public static ArrayList m_newRootMeshesData = new ArrayList();
		public static ArrayList m_newCrownMeshesData = new ArrayList();
		public static ArrayList m_newBridgeMeshesData = new ArrayList();

		/// <summary>
		/// Flags to indicate the status of the whether the 3D files are read from or written into mem map files /
		/// </summary>
		private static bool m_tmeshesLoaded = false;
		/// <summary>
		/// The flags are set to true by the memory-map loaders and LoadMeshesFromVertexData, and
		/// reset to false by Dispose3DObjects and DisposeAll3DObjects.
		/// </summary>
		private static bool m_cmeshesLoaded = false;
		private static bool m_stmeshesLoaded = false;
		private static bool m_pristmeshesLoaded = false;
		private static bool m_mixedstmeshesLoaded = false;
		private static bool m_implantsmeshesLoaded = false;
		private static bool m_tstvertexDataLoaded = false;
		private static bool m_newcmeshesLoaded = false;
		private static bool m_newrmeshesLoaded = false;
		private static bool m_newbmeshesLoaded = false;


		/// <summary>
		/// The per-instance master lists are filled two entries per model file by the
		/// Store...MeshData methods, written out by the Write...ToMemoryMap methods, and cleared
		/// before each disk or cache reload.
		/// </summary>
		private ArrayList m_NewRootsVertexMaster = new ArrayList();
		private ArrayList m_NewCrownsVertexMaster = new ArrayList();
		private ArrayList m_TeethVertexMaster = new ArrayList();
		private ArrayList m_CrownVertexMaster = new ArrayList();
		private ArrayList m_GumsTongueVertexMaster = new ArrayList();
		private ArrayList m_ImplantsVertexMaster = new ArrayList();
		private ArrayList m_BridgesVertexMaster = new ArrayList();
		private ArrayList m_Attributes = new ArrayList();
		private ArrayList m_Materials = new ArrayList();

		/// <summary>
		/// Struct to be used for storing vertexdata /
		/// </summary>
		[Serializable]
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
		public struct VERTEX
		{
			/// <summary>
			/// Sequential layout with Pack = 1 gives 12 + 12 + 8 = 32 bytes per vertex in the order
			/// position, normal, texture coordinate, which is the layout the Position | Normal |
			/// Texture1 meshes below expect. The Store methods read the vertex buffer straight into
			/// arrays of this struct.
			/// </summary>
			public Vector3 position;
			public Vector3 normal;
			public Vector2 texcoord;
		}

		/// <summary>
		///  Struct to be used for storing material properties /
		/// </summary>
		public struct Material
		{
			/// <summary>
			/// Name of the material
			/// </summary>
			public string strName;
			/// <summary>
			/// Colors, shininess, alpha, a specular switch and a texture name make up one material
			/// record.
			/// </summary>
			public Color vAmbient;
			public Color vDiffuse;
			public Color vSpecular;
			public int nShininess;
			public float fAlpha;
			public bool bSpecular;
			public string strTexture;
		}

		private enum MeshType
		{
		   /// <summary>
		   /// Numbering starts at 1, so Teeth = 1, Crowns = 2, SoftTissue = 3, Implants = 4 and
		   /// Bridges = 5.
		   /// </summary>
		   Teeth = 1, Crowns, SoftTissue, Implants, Bridges
		}

		#endregion

		#region singleton
			/// <summary>
			/// Static property to get the singleton.
			/// No locking if the object is already instantiated
			/// </summary>
			public static MMFactory3d Instance
			{
				get
				{
					// The first test skips the lock once the instance exists. The second test,
					// inside the lock, stops a thread that waited on the lock from building a
					// second instance.
					if (m_instance == null)
					{
						lock (m_syncroot)
						{
							if (m_instance == null)
							{
								m_instance = new MMFactory3d();
								// The shared cache is created together with the instance and later
								// released by Dispose. The AddObject, GetObject, RemoveObject and
								// Write/Load methods make their own short-lived Cache objects
								// instead of using this one.
								m_Cache = new Cache();
								// Initiate the mutex
								try
								{
									// If creating the mutex throws, the exception message is
									// written to the console and m_hasMutex is set to true. The
									// instance is still returned.
									m_mutex = new Mutex(mutexName);
									m_hasMutex = false;
								}
								catch (Exception ex)
								{
									Console.WriteLine("Uable to create instance of MMFactory3d : " + ex.Message);
									m_hasMutex = true;
								}
							}
						}
					}
					return m_instance;
				}
			}

			/// <summary>
			/// m_Cache is no longer true-singleton
			/// </summary>
			public void Dispose() { m_Cache.Dispose(); }

		#endregion

		#region constructors

		/// <summary>
		/// A private constructor, so the only way to get an object is the Instance property.
		/// </summary>
		private MMFactory3d()
		{
			Initialize();
		}

		private void Initialize()
		{
		}
		#endregion


		#region methods

		/// <summary>
		/// Clones any .NET object by creating a new instance of the same and recursively copying object fields and their values
		/// Only Serializable objects can be cloned /
		/// </summary>
		/// <param name="data"></param>
		/// <returns>Cloned object</returns>
        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
		public object CloneObject(object data)
		{
			// Only concrete class types are handled. Value types and abstract types return null,
			// and a non-serializable class throws FileMapIOException. The new object comes from
			// the parameterless constructor. LoadObject then replaces it for ArrayList and
			// Hashtable, and any other type is returned as its constructor left it.
			object cloneObject = null;
			//type of the object... we use it for creating later
			Type type = data.GetType();

			if (type.IsClass && !(type.IsAbstract))
			{
				if (type.IsSerializable)
				{
					cloneObject = Activator.CreateInstance(type, BindingFlags.CreateInstance, null, null, null, null);
					if (cloneObject != null)
					{
						LoadObject(type, ref cloneObject, data);
					}
				}
				else
					throw new FileMapIOException("Type is Non Serializable");
			}
			return cloneObject;
		}

		/// <summary>
		///  internal method to recursively copy all the object fields and deeply clone if the object is instance of ArrayList or Hashtable.
		///  if not traverse through all fields and copy into new object instance
		/// </summary>
		/// <param name="type"></param>
		/// <param name="clonedObject"></param>
		/// <param name="data"></param>
		private void LoadObject(Type type, ref object clonedObject, object data)
		{
			ArrayList outAList, inAList;
			Hashtable outHtable, inHtable;
			// The match is on the exact full type name, so a subclass of ArrayList or Hashtable
			// falls into default and keeps the freshly constructed object.
			switch (type.FullName)
			{
				case "System.Collections.ArrayList":
					inAList = (ArrayList)data;
					outAList = new ArrayList();
					if (inAList.Count > 0)
					{
						// ArrayList.Clone is shallow: the new list holds the same element
						// references, so nested arrays are shared with the source. An empty source
						// gives a fresh empty list.
						outAList = (ArrayList)inAList.Clone();
					}
					else
						outAList = new ArrayList();
					clonedObject = outAList;
					break; ;
				case "System.Collections.Hashtable":
					inHtable = (Hashtable)data;
					outHtable = (Hashtable)data;
					if (inHtable.Count > 0)
					{
						// Hashtable.Clone is also shallow, copying key and value references into a
						// new table. An empty source gives a new empty Hashtable.
						outHtable = (Hashtable)inHtable.Clone();
					}
					else
						outHtable = new Hashtable();
					clonedObject = outHtable;
					break;
				default:
					break;
			}

		}

		/// <summary>
		/// Teeth meshes retrieved based on Tooth Ids
		/// </summary>
		/// <param name="filepath"></param>
		/// <param name="index"></param>
		/// <param name="device"></param>
		private void LoadTeethGeometryFromDirectX(string filepath, int index, Device device)
		{
			// index is not passed on. Where a mesh ends up depends only on call order, because
			// StoreTeethMeshData appends to the teeth master list.
			StoreTeethMeshData(filepath, device);
		}

		/// <summary>
		/// Teeth meshes retrieved based on Tooth Ids
		/// </summary>
		/// <param name="filepath"></param>
		/// <param name="index"></param>
		/// <param name="device"></param>
		private void LoadNewRootsGeometryFromDirectX(string filepath, int index, Device device)
		{
			// Appends one vertex/index pair to the new-roots master list.
			StoreNewRootsMeshData(filepath, device);
		}

		/// <summary>
		/// Teeth meshes retrieved based on Tooth Ids
		/// </summary>
		/// <param name="filepath"></param>
		/// <param name="index"></param>
		/// <param name="device"></param>
		private void LoadNewCrownsGeometryFromDirectX(string filepath, int index, Device device)
		{
			// Appends one vertex/index pair to the new-crowns master list.
			StoreNewCrownsMeshData(filepath, device);
		}

		
		/// <summary>
		/// Crown Meshes retrieved based on tooth ids /
		/// </summary>
		/// <param name="filepath">passed in by the application program</param>
		/// <param name="index">specific index of the mesh that has to be loaded</param>
		/// <param name="device">various device objects - primarily Device</param>
		private void LoadCrownGeometryFromDirectX(string filepath, int index, Device device)
		{
			// Appends one vertex/index pair to the crown master list. As elsewhere, index is not
			// used.
			StoreCrownMeshData(filepath, device);
		}

		/// <summary>
		/// Gum Meshes retrieved based on Soft tissue names
		/// </summary>
		/// <param name="filepath"></param>
		/// <param name="index"></param>
		/// <param name="device"></param>
		private void LoadTongueGumsGeometryFromDirectX(string filepath, int index, Device device)
		{
			// Appends one pair to the shared gums/tongue master list, which all three gums write
			// methods read.
			StoreTongueGumsMeshData(filepath, device);
		}

		/// <summary>
		/// Bridge Meshes retrieved based on Soft tissue names
		/// </summary>
		/// <param name="filepath"></param>
		/// <param name="index"></param>
		/// <param name="device"></param>
		private void LoadBridgeGeometryFromDirectX(string filepath, int index, Device device)
		{
			// Appends one pair to the bridge master list.
			StoreBridgeMeshData(filepath, device);
		}
		private void LoadImplantsGeometryFromDirectX(string filepath, int index, Device device)
		{
			// Appends one pair to the implant master list.
			StoreImplantsMeshData(filepath, device);
		}

		private void DeleteCache()
		{
		}

		/// <summary>
		/// Dispose existing meshes
		/// </summary>
		private void DisposeOldObjects()
		{
			// Try to erase/free up memory after use
			m_TeethVertexMaster.Clear();
			m_CrownVertexMaster.Clear();

			// Disposes each live teeth and crown mesh across all 52 slots, skipping those already
			// disposed, and nulls each slot so later code sees it as empty.
			for (int i = 0; i < 52; i++)
			{
				if (m_TeethMeshes[i] != null)
				{
					if (!m_TeethMeshes[i].Disposed)
						m_TeethMeshes[i].Dispose();
				}
				m_TeethMeshes[i] = null;
			}
			for (int i = 0; i < 52; i++)
			{
				if (m_CrownMeshes[i] != null)
				{
					if (!m_CrownMeshes[i].Disposed)
						m_CrownMeshes[i].Dispose();
				}
				m_CrownMeshes[i] = null;
			}
		}

		/// <summary>
		/// Dispose existing meshes for the New Crowns and Roots
		/// </summary>
		private void DisposeOldObjectsForNewMeshes()
		{
			// Try to erase/free up memory after use
			m_NewCrownsVertexMaster.Clear();
			m_NewRootsVertexMaster.Clear();

			// Walks slots 0 to 31 of the new-crown and new-root arrays.
			// LoadNewCrownModelsFromCache, LoadNewRootModelsFromCache and DisposeAll3DObjects walk
			// all 52.
			for (int i = 0; i < 32; i++)
			{
				if (m_NewCrownMeshes[i] != null)
				{
					if (!m_NewCrownMeshes[i].Disposed)
						m_NewCrownMeshes[i].Dispose();
				}
				m_NewCrownMeshes[i] = null;
			}
			for (int i = 0; i < 32; i++)
			{
				if (m_NewRootMeshes[i] != null)
				{
					if (!m_NewRootMeshes[i].Disposed)
						m_NewRootMeshes[i].Dispose();
				}
				m_NewRootMeshes[i] = null;
			}
		}

		/// <summary>
		/// sorts file names before display
		/// </summary>
		/// <param name="pfilenames"></param>
		/// <returns></returns>
		private string[] SortFileNames(string[] pfilenames)
		{
			// The method reorders the caller's array in place and returns that same array, because
			// fileNamesArray is set to pfilenames. Keys are compared as integers by keycomparer,
			// so names ending "\2_a.x" and "\10_b.x" come out as 2 then 10, where string order
			// would give 10 first. A duplicate key makes SortedList.Add throw. A non-numeric key
			// makes int.Parse in keycomparer throw. Empty input returns a new empty array.
			string index = string.Empty;
			int findlastslash = 0;
			int lastdot = 0;
			string[] fileNamesArray = new string[0];
			if (pfilenames.Length == 0)
			{
				return fileNamesArray;
			}
			fileNamesArray = pfilenames;
			SortedList sortedList = new SortedList(new keycomparer(), 32);

			for (int i = 0; i < pfilenames.Length; i++)
			{
				// The key runs from just after the last folder separator up to the first underscore. For
				// example, a path ending in "\12_x.x" gives the key "12". A name with no
				// underscore makes Substring throw.
				findlastslash = pfilenames[i].LastIndexOfAny(new char[] { '\\', '/' }) + 1;
				lastdot = pfilenames[i].IndexOf('_');
				sortedList.Add(pfilenames[i].Substring(findlastslash, lastdot - findlastslash), pfilenames[i]);
			}
			for (int i = 0; i < sortedList.Count; i++)
			{
				index = (string)sortedList.GetKey(i);
				// Reading the list back in key order overwrites pfilenames slot by slot. The list
				// holds one entry per input name, so every slot is rewritten.
				fileNamesArray[i] = (string)sortedList[index];
			}

			return fileNamesArray;

		}

		/// <summary>
		/// Works like SortFileNames, but the key runs from after the last backslash to the first
		/// dot anywhere in the path. For example, "C:\m\7.x" gives the key "7". Only backslashes
		/// count as separators here. A dot in a folder name puts lastdot before findlastslash,
		/// which makes Substring throw.
		/// </summary>
		private string[] SortFileNames2(string[] pfilenames)
		{
			string index = string.Empty;
			int findlastslash = 0;
			int lastdot = 0;
			string[] fileNamesArray = new string[0];
			if (pfilenames.Length == 0)
			{
				return fileNamesArray;
			}
			fileNamesArray = pfilenames;
			SortedList sortedList = new SortedList(new keycomparer(), fileNamesArray.Length);

			for (int i = 0; i < pfilenames.Length; i++)
			{
				findlastslash = pfilenames[i].LastIndexOf(@"\") + 1;
				lastdot = pfilenames[i].IndexOf(".");
				sortedList.Add(pfilenames[i].Substring(findlastslash, lastdot - findlastslash), pfilenames[i]);
			}
			for (int i = 0; i < sortedList.Count; i++)
			{
				index = (string)sortedList.GetKey(i);
				fileNamesArray[i] = (string)sortedList[index];
			}

			return fileNamesArray;

		}

		private void StoreTeethMeshData(string file, Device device)
		{
			ExtendedMaterial[] materials;
			// The mesh is loaded into the managed pool. NumberVertices VERTEX structs are read
			// from its vertex buffer and NumberFaces * 3 values are read from its index buffer as
			// 16-bit indices. For example, 100 vertices and 60 faces give VERTEX[100] and
			// ushort[180]. Both arrays are cloned and appended vertex first, so the list grows by
			// two entries per file.
			Mesh m = Mesh.FromFile(file, MeshFlags.Managed, device, out materials);
			int[] a = new int[1];
			a[0] = m.NumberVertices;
			VERTEX[] vertices = (VERTEX[])m.LockVertexBuffer(typeof(VERTEX), 0, a);
			m.UnlockVertexBuffer();
			ushort[] indices = (ushort[])m.LockIndexBuffer(typeof(ushort), LockFlags.None,
				new int[] { m.NumberFaces * 3 });
			m.UnlockIndexBuffer();
			// Vertex before index is the order every ...FromCache loop expects: entry i is
			// vertices and entry i + 1 is indices.
			m_TeethVertexMaster.Add(vertices.Clone());
			m_TeethVertexMaster.Add(indices.Clone());
		}

		private void StoreCrownMeshData(string file, Device device)
		{
			ExtendedMaterial[] materials;
			// Same steps as StoreTeethMeshData, but the pair goes to the crown master list.
			Mesh m = Mesh.FromFile(file, MeshFlags.Managed, device, out materials);
			int[] a = new int[1];
			a[0] = m.NumberVertices;
			VERTEX[] vertices = (VERTEX[])m.LockVertexBuffer(typeof(VERTEX), 0, a);
			m.UnlockVertexBuffer();
			ushort[] indices = (ushort[])m.LockIndexBuffer(typeof(ushort), LockFlags.None,
				new int[] { m.NumberFaces * 3 });
			m.UnlockIndexBuffer();
			m_CrownVertexMaster.Add(vertices.Clone());
			m_CrownVertexMaster.Add(indices.Clone());
		}

		private void StoreNewCrownsMeshData(string file, Device device)
		{
			ExtendedMaterial[] materials;
			// Same steps as StoreTeethMeshData, appending to the new-crowns master list.
			Mesh m = Mesh.FromFile(file, MeshFlags.Managed, device, out materials);
			int[] a = new int[1];
			a[0] = m.NumberVertices;
			VERTEX[] vertices = (VERTEX[])m.LockVertexBuffer(typeof(VERTEX), 0, a);
			m.UnlockVertexBuffer();
			ushort[] indices = (ushort[])m.LockIndexBuffer(typeof(ushort), LockFlags.None,
				new int[] { m.NumberFaces * 3 });
			m.UnlockIndexBuffer();
			m_NewCrownsVertexMaster.Add(vertices.Clone());
			m_NewCrownsVertexMaster.Add(indices.Clone());
		}

		private void StoreNewRootsMeshData(string file, Device device)
		{
			ExtendedMaterial[] materials;
			// Same steps as StoreTeethMeshData, appending to the new-roots master list.
			Mesh m = Mesh.FromFile(file, MeshFlags.Managed, device, out materials);
			int[] a = new int[1];
			a[0] = m.NumberVertices;
			VERTEX[] vertices = (VERTEX[])m.LockVertexBuffer(typeof(VERTEX), 0, a);
			m.UnlockVertexBuffer();
			ushort[] indices = (ushort[])m.LockIndexBuffer(typeof(ushort), LockFlags.None,
				new int[] { m.NumberFaces * 3 });
			m.UnlockIndexBuffer();
			m_NewRootsVertexMaster.Add(vertices.Clone());
			m_NewRootsVertexMaster.Add(indices.Clone());
		}


		private void StoreTongueGumsMeshData(string file, Device device)
		{
			ExtendedMaterial[] materials;
			// Same steps as StoreTeethMeshData, appending to the gums/tongue master list that the
			// three gums write methods share.
			Mesh m = Mesh.FromFile(file, MeshFlags.Managed, device, out materials);
			int[] a = new int[1];
			a[0] = m.NumberVertices;
			VERTEX[] vertices = (VERTEX[])m.LockVertexBuffer(typeof(VERTEX), 0, a);
			m.UnlockVertexBuffer();
			ushort[] indices = (ushort[])m.LockIndexBuffer(typeof(ushort), LockFlags.None,
				new int[] { m.NumberFaces * 3 });
			m.UnlockIndexBuffer();

			m_GumsTongueVertexMaster.Add(vertices.Clone());
			m_GumsTongueVertexMaster.Add(indices.Clone());
		}

		private void StoreBridgeMeshData(string file, Device device)
		{
			ExtendedMaterial[] materials;
			// Same steps as StoreTeethMeshData, appending to the bridge master list.
			Mesh m = Mesh.FromFile(file, MeshFlags.Managed, device, out materials);
			int[] a = new int[1];
			a[0] = m.NumberVertices;
			VERTEX[] vertices = (VERTEX[])m.LockVertexBuffer(typeof(VERTEX), 0, a);
			m.UnlockVertexBuffer();
			ushort[] indices = (ushort[])m.LockIndexBuffer(typeof(ushort), LockFlags.None,
				new int[] { m.NumberFaces * 3 });
			m.UnlockIndexBuffer();

			m_BridgesVertexMaster.Add(vertices.Clone());
			m_BridgesVertexMaster.Add(indices.Clone());
		}
		private void StoreImplantsMeshData(string file, Device device)
		{
			ExtendedMaterial[] materials;
			// Same steps as StoreTeethMeshData, appending to the implant master list.
			Mesh m = Mesh.FromFile(file, MeshFlags.Managed, device, out materials);
			int[] a = new int[1];
			a[0] = m.NumberVertices;
			VERTEX[] vertices = (VERTEX[])m.LockVertexBuffer(typeof(VERTEX), 0, a);
			m.UnlockVertexBuffer();
			ushort[] indices = (ushort[])m.LockIndexBuffer(typeof(ushort), LockFlags.None,
				new int[] { m.NumberFaces * 3 });
			m.UnlockIndexBuffer();

			m_ImplantsVertexMaster.Add(vertices.Clone());
			m_ImplantsVertexMaster.Add(indices.Clone());
		}

		private void LoadTeethCrownModelsFromCache(ArrayList teethMeshList, ArrayList crownMeshList, Device device)
		{
			// DisposeOldObjects runs first, so the previous teeth and crown meshes are freed and
			// both master lists are empty before new meshes fill the arrays.
			DisposeOldObjects();

			// The loops read from shallow copies of the lists. The inner arrays are still shared
			// with the caller's lists, but they are only read.
			ArrayList tCrownList = (ArrayList)crownMeshList.Clone();
			ArrayList tTeethList = (ArrayList)teethMeshList.Clone();

			uint maxIndex = 0;
			// 52 x 2 coz we store both vertices and indices in the same list
			for (int i = 0; i < 104; i += 2)
			{
				if (maxIndex >= 52)
				{
					break;
				}
				System.Array vertices = (System.Array)tTeethList[i];
				ushort[] indices = (ushort[])tTeethList[i + 1];
				// The face count is the index count divided by 3. For example, 180 indices give 60
				// triangles. The vertex format flags match the VERTEX layout.
				Mesh tMesh = new Mesh(indices.Length / 3, vertices.Length, MeshFlags.Managed,
						VertexFormats.Position | VertexFormats.Texture1 | VertexFormats.Normal, device);
				VERTEX[] teethVertdata = new VERTEX[vertices.Length];
				// vertices is handled as System.Array, so CopyTo needs elements that can be stored
				// as VERTEX. It fills a typed array that GraphicsStream.Write can copy byte for
				// byte.
				vertices.CopyTo(teethVertdata, 0);

				using (VertexBuffer vb = tMesh.VertexBuffer)
				{
					// Locking with offset 0 and size 0 takes the whole buffer, which was sized for
					// vertices.Length vertices when the mesh was created.
					GraphicsStream gs = vb.Lock(0, 0, 0);
					gs.Write(teethVertdata);
					vb.Unlock();
				}

				using (IndexBuffer ib = tMesh.IndexBuffer)
				{
					// SetData writes the 16-bit indices at offset 0 of the index buffer, sized for
					// indices.Length / 3 faces.
					ib.SetData(indices, 0, LockFlags.None);
				}
				m_TeethMeshes[maxIndex] = tMesh;
				maxIndex += 1;
			}

			maxIndex = 0;

			for (int i = 0; i < 104; i += 2)
			{
				if (maxIndex >= 52)
				{
					break;
				}
				// The crown pass repeats the teeth pass. maxIndex is reset to 0 above, so crown
				// pair k again lands in slot k.
				System.Array vertices = (System.Array)tCrownList[i];
				ushort[] indices = (ushort[])tCrownList[i + 1];
				Mesh tMesh = new Mesh(indices.Length / 3, vertices.Length, MeshFlags.Managed,
						VertexFormats.Position | VertexFormats.Texture1 | VertexFormats.Normal, device);
				VERTEX[] crownVertdata = new VERTEX[vertices.Length];
				vertices.CopyTo(crownVertdata, 0);

				using (VertexBuffer vb = tMesh.VertexBuffer)
				{
					GraphicsStream gs = vb.Lock(0, 0, 0);
					gs.Write(crownVertdata);
					vb.Unlock();
				}

				using (IndexBuffer ib = tMesh.IndexBuffer)
				{
					ib.SetData(indices, 0, LockFlags.None);
				}
				m_CrownMeshes[maxIndex] = tMesh;
				maxIndex += 1;
			}
		}

		private void LoadTeethModelsFromCache(ArrayList teethMeshList, Device device)
		{
			// DisposeOldObjects also disposes every crown mesh and clears the crown master list,
			// so loading teeth alone leaves the crown array empty.
			DisposeOldObjects();

			ArrayList tTeethList = (ArrayList)teethMeshList.Clone();

			uint maxIndex = 0;
			// 52 x 2 coz we store both vertices and indices in the same list
			for (int i = 0; i < 104; i += 2)
			{
				if (maxIndex >= 52)
				{
					break;
				}
				System.Array vertices = (System.Array)tTeethList[i];
				ushort[] indices = (ushort[])tTeethList[i + 1];
				Mesh tMesh = new Mesh(indices.Length / 3, vertices.Length, MeshFlags.Managed,
						VertexFormats.Position | VertexFormats.Texture1 | VertexFormats.Normal, device);
				VERTEX[] teethVertdata = new VERTEX[vertices.Length];
				vertices.CopyTo(teethVertdata, 0);

				using (VertexBuffer vb = tMesh.VertexBuffer)
				{
					GraphicsStream gs = vb.Lock(0, 0, 0);
					gs.Write(teethVertdata);
					vb.Unlock();
				}

				using (IndexBuffer ib = tMesh.IndexBuffer)
				{
					ib.SetData(indices, 0, LockFlags.None);
				}
				m_TeethMeshes[maxIndex] = tMesh;
				maxIndex += 1;
			}
		}

		private void LoadNewCrownModelsFromCache(ArrayList crownMeshList, Device device)
		{
			// Only the new-crowns master list and mesh array are reset here, across all 52 slots.
			// New roots are left alone.
			m_NewCrownsVertexMaster.Clear();
			//Get rid of the old meshes if they exist.
			// Clean up the old meshes
			int iMask = 0;
			for (iMask = 0; iMask < 52; iMask++)
			{
				if (m_NewCrownMeshes[iMask] != null)
				{
					if (!m_NewCrownMeshes[iMask].Disposed)
						m_NewCrownMeshes[iMask].Dispose();
				}
				m_NewCrownMeshes[iMask] = null;
			}

			ArrayList tCrownList = (ArrayList)crownMeshList.Clone();

			uint maxNewcrownindex = 0;
			// 52 x 2 coz we store both vertices and indices in the same list
			for (int i = 0; i < 104; i += 2)
			{
				if (maxNewcrownindex >= 104)
				{
					break;
				}
				System.Array vertices = (System.Array)tCrownList[i];
				ushort[] newCrownIndices = (ushort[])tCrownList[i + 1];
				Mesh tMesh = new Mesh(newCrownIndices.Length / 3, vertices.Length, MeshFlags.Managed,
						VertexFormats.Position | VertexFormats.Texture1 | VertexFormats.Normal, device);
				VERTEX[] newcrownVertdata = new VERTEX[vertices.Length];
				vertices.CopyTo(newcrownVertdata, 0);

				using (VertexBuffer vb = tMesh.VertexBuffer)
				{
					GraphicsStream gs = vb.Lock(0, 0, 0);
					gs.Write(newcrownVertdata);
					vb.Unlock();
				}

				using (IndexBuffer ib = tMesh.IndexBuffer)
				{
					ib.SetData(newCrownIndices, 0, LockFlags.None);
				}
				m_NewCrownMeshes[maxNewcrownindex] = tMesh;
				maxNewcrownindex += 1;
			}
		}

		private void LoadNewRootModelsFromCache(ArrayList rootMeshList, Device device)
		{
			// Mirrors LoadNewCrownModelsFromCache for the new-root master list and array.
			m_NewRootsVertexMaster.Clear();
			//Get rid of the old meshes if they exist.
			// Clean up the old meshes
			int iMask = 0;
			for (iMask = 0; iMask < 52; iMask++)
			{
				if (m_NewRootMeshes[iMask] != null)
				{
					if (!m_NewRootMeshes[iMask].Disposed)
						m_NewRootMeshes[iMask].Dispose();
				}
				m_NewRootMeshes[iMask] = null;
			}

			ArrayList tRootList = (ArrayList)rootMeshList.Clone();

			uint maxNewrootindex = 0;
			// 52 x 2 coz we store both vertices and indices in the same list
			for (int i = 0; i < 104; i += 2)
			{
				if (maxNewrootindex >= 104)
				{
					break;
				}
				System.Array vertices = (System.Array)tRootList[i];
				ushort[] newRootIndices = (ushort[])tRootList[i + 1];

				Mesh tMesh = new Mesh(newRootIndices.Length / 3, vertices.Length, MeshFlags.Managed,
						VertexFormats.Position | VertexFormats.Texture1 | VertexFormats.Normal, device);
				VERTEX[] newrootVertdata = new VERTEX[vertices.Length];
				vertices.CopyTo(newrootVertdata, 0);

				using (VertexBuffer vb = tMesh.VertexBuffer)
				{
					GraphicsStream gs = vb.Lock(0, 0, 0);
					gs.Write(newrootVertdata);
					vb.Unlock();
				}

				using (IndexBuffer ib = tMesh.IndexBuffer)
				{
					ib.SetData(newRootIndices, 0, LockFlags.None);
				}
				m_NewRootMeshes[maxNewrootindex] = tMesh;
				maxNewrootindex += 1;
			}
		}


		internal void LoadGumsTongueModelsFromCache(ArrayList gumsTongueMeshList, Device device)
		{
			// The gums/tongue master list is shared with the disk loader, so rebuilding from cache
			// empties it. A later Write3DGumsAndTongueModelsToMemoryMap then hands over an empty
			// list unless LoadGumsAndTongueFromDisk runs again first.
			m_GumsTongueVertexMaster.Clear();

			// Clean up the old meshes
			int iMask = 0;
			for (iMask = 0; iMask < 3; iMask++)
			{
				if (m_GumsTongueMeshes[iMask] != null)
				{
					if (!m_GumsTongueMeshes[iMask].Disposed)
						m_GumsTongueMeshes[iMask].Dispose();
				}
				m_GumsTongueMeshes[iMask] = null;
			}

			ArrayList tSoftList = (ArrayList)gumsTongueMeshList.Clone();

			uint maxIndex = 0;
			// 3 x 2 coz we store both vertices and indices in the same list
			for (int i = 0; i < 6; i += 2)
			{
				if (maxIndex >= 6)
				{
					break;
				}
				System.Array vertices = (System.Array)tSoftList[i];
				ushort[] indices = (ushort[])tSoftList[i + 1];
				Mesh tMesh = new Mesh(indices.Length / 3, vertices.Length, MeshFlags.Managed,
						VertexFormats.Position | VertexFormats.Texture1 | VertexFormats.Normal, device);
				VERTEX[] tstVertdata = new VERTEX[vertices.Length];
				vertices.CopyTo(tstVertdata, 0);

				using (VertexBuffer vb = tMesh.VertexBuffer)
				{
					GraphicsStream gs = vb.Lock(0, 0, 0);
					gs.Write(tstVertdata);
					vb.Unlock();
				}

				using (IndexBuffer ib = tMesh.IndexBuffer)
				{
					ib.SetData(indices, 0, LockFlags.None);
				}
				m_GumsTongueMeshes[maxIndex] = tMesh;
				maxIndex += 1;
			}
		}

		private void LoadBridgeModelsFromCache(ArrayList bridgeMeshList, Device device)
		{
			// Resets the bridge master list and disposes all 48 bridge slots before rebuilding.
			m_BridgesVertexMaster.Clear();

			// Clean up the old meshes
			int iMask = 0;
			for (iMask = 0; iMask < 48; iMask++)
			{
				if (m_BridgeMeshes[iMask] != null)
				{
					if (!m_BridgeMeshes[iMask].Disposed)
						m_BridgeMeshes[iMask].Dispose();
				}
				m_BridgeMeshes[iMask] = null;
			}

			ArrayList tBridgeList = (ArrayList)bridgeMeshList.Clone();

			uint maxIndex = 0;
			// 48 x 2 coz we store both vertices and indices in the same list
			for (int i = 0; i < 96; i += 2)
			{
				if (maxIndex >= 96)
				{
					break;
				}
				System.Array vertices = (System.Array)tBridgeList[i];
				ushort[] indices = (ushort[])tBridgeList[i + 1];
				Mesh tMesh = new Mesh(indices.Length / 3, vertices.Length, MeshFlags.Managed,
						VertexFormats.Position | VertexFormats.Texture1 | VertexFormats.Normal, device);
				VERTEX[] bridgeVertdata = new VERTEX[vertices.Length];
				vertices.CopyTo(bridgeVertdata, 0);

				using (VertexBuffer vb = tMesh.VertexBuffer)
				{
					GraphicsStream gs = vb.Lock(0, 0, 0);
					gs.Write(bridgeVertdata);
					vb.Unlock();
				}

				using (IndexBuffer ib = tMesh.IndexBuffer)
				{
					ib.SetData(indices, 0, LockFlags.None);
				}
				m_BridgeMeshes[maxIndex] = tMesh;
				maxIndex += 1;
			}
		}
		internal void LoadPriGumsTongueModelsFromCache(ArrayList gumsTongueMeshList, Device device)
		{
			// This clears the same gums/tongue master list as the full-dentition loader. All three
			// soft-tissue sets share one master list, while the mesh arrays are separate.
			m_GumsTongueVertexMaster.Clear();

			// Clean up the old meshes
			int iMask = 0;
			for (iMask = 0; iMask < 3; iMask++)
			{
				if (m_PriGumsTongueMeshes[iMask] != null)
				{
					if (!m_PriGumsTongueMeshes[iMask].Disposed)
						m_PriGumsTongueMeshes[iMask].Dispose();
				}
				m_PriGumsTongueMeshes[iMask] = null;
			}

			ArrayList tSoftList = (ArrayList)gumsTongueMeshList.Clone();

			uint maxIndex = 0;
			// 3 x 2 coz we store both vertices and indices in the same list
			for (int i = 0; i < 6; i += 2)
			{
				if (maxIndex >= 6)
				{
					break;
				}
				System.Array vertices = (System.Array)tSoftList[i];
				ushort[] indices = (ushort[])tSoftList[i + 1];
				Mesh tMesh = new Mesh(indices.Length / 3, vertices.Length, MeshFlags.Managed,
						VertexFormats.Position | VertexFormats.Texture1 | VertexFormats.Normal, device);
				VERTEX[] tstVertdata = new VERTEX[vertices.Length];
				vertices.CopyTo(tstVertdata, 0);

				using (VertexBuffer vb = tMesh.VertexBuffer)
				{
					GraphicsStream gs = vb.Lock(0, 0, 0);
					gs.Write(tstVertdata);
					vb.Unlock();
				}

				using (IndexBuffer ib = tMesh.IndexBuffer)
				{
					ib.SetData(indices, 0, LockFlags.None);
				}
				m_PriGumsTongueMeshes[maxIndex] = tMesh;
				maxIndex += 1;
			}
		}
		internal void LoadMixedGumsTongueModelsFromCache(ArrayList gumsTongueMeshList, Device device)
		{
			// Also clears the shared gums/tongue master list, then rebuilds only the mixed
			// soft-tissue array.
			m_GumsTongueVertexMaster.Clear();

			// Clean up the old meshes
			int iMask = 0;
			for (iMask = 0; iMask < 3; iMask++)
			{
				if (m_MixedGumsTongueMeshes[iMask] != null)
				{
					if (!m_MixedGumsTongueMeshes[iMask].Disposed)
						m_MixedGumsTongueMeshes[iMask].Dispose();
				}
				m_MixedGumsTongueMeshes[iMask] = null;
			}

			ArrayList tSoftList = (ArrayList)gumsTongueMeshList.Clone();

			uint maxIndex = 0;
			// 3 x 2 coz we store both vertices and indices in the same list
			for (int i = 0; i < 6; i += 2)
			{
				if (maxIndex >= 6)
				{
					break;
				}
				System.Array vertices = (System.Array)tSoftList[i];
				ushort[] indices = (ushort[])tSoftList[i + 1];
				Mesh tMesh = new Mesh(indices.Length / 3, vertices.Length, MeshFlags.Managed,
						VertexFormats.Position | VertexFormats.Texture1 | VertexFormats.Normal, device);
				VERTEX[] tstVertdata = new VERTEX[vertices.Length];
				vertices.CopyTo(tstVertdata, 0);

				using (VertexBuffer vb = tMesh.VertexBuffer)
				{
					GraphicsStream gs = vb.Lock(0, 0, 0);
					gs.Write(tstVertdata);
					vb.Unlock();
				}

				using (IndexBuffer ib = tMesh.IndexBuffer)
				{
					ib.SetData(indices, 0, LockFlags.None);
				}
				m_MixedGumsTongueMeshes[maxIndex] = tMesh;
				maxIndex += 1;
			}
		}

		internal void LoadImplantModelsFromCache(ArrayList implantsMeshList, Device device)
		{
			// Resets the implant master list and disposes the 4 implant slots.
			m_ImplantsVertexMaster.Clear();

			// Clean up the old meshes
			int iMask = 0;
			for (iMask = 0; iMask < 4; iMask++)
			{
				if (m_ImplantMeshes[iMask] != null)
				{
					if (!m_ImplantMeshes[iMask].Disposed)
						m_ImplantMeshes[iMask].Dispose();
				}
				m_ImplantMeshes[iMask] = null;
			}

			ArrayList tImplantList = (ArrayList)implantsMeshList.Clone();

			uint maxIndex = 0;
			// 4 x 2 coz we store both vertices and indices in the same list
			for (int i = 0; i < 8; i += 2)
			{
				if (maxIndex >= 8)
				{
					break;
				}
				System.Array vertices = (System.Array)tImplantList[i];
				ushort[] indices = (ushort[])tImplantList[i + 1];
				Mesh tMesh = new Mesh(indices.Length / 3, vertices.Length, MeshFlags.Managed,
						VertexFormats.Position | VertexFormats.Texture1 | VertexFormats.Normal, device);
				VERTEX[] implantVertdata = new VERTEX[vertices.Length];
				vertices.CopyTo(implantVertdata, 0);

				using (VertexBuffer vb = tMesh.VertexBuffer)
				{
					GraphicsStream gs = vb.Lock(0, 0, 0);
					gs.Write(implantVertdata);
					vb.Unlock();
				}

				using (IndexBuffer ib = tMesh.IndexBuffer)
				{
					ib.SetData(indices, 0, LockFlags.None);
				}
				m_ImplantMeshes[maxIndex] = tMesh;
				maxIndex += 1;
			}
		}

		/// <summary>
		/// Called by the client app to load all the tooth- and gums-related  meshes from the mem map files
		/// </summary>
		/// <param name="teethmodelsdir"></param>
		/// <param name="crownmodelsdir"></param>
		/// <param name="device"></param>
		[SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
        [Obsolete("The function has been removed.", true)]
        public void LoadTeethCrownModelsFromDisk(string teethmodelsdir, string crownmodelsdir, Device device)
		{
			// The Obsolete attribute is marked as an error, so any call to this method fails to
			// compile. A missing teeth folder returns before the crown folder is read. Teeth files
			// are ordered by SortFileNames2 (key up to the first dot), and crown files by
			// SortFileNames (key up to the first underscore).
			DisposeOldObjects();
			if (!Directory.Exists(teethmodelsdir))
			{
				return;
			}
			string[] afilenames = SortFileNames2(Directory.GetFiles(teethmodelsdir, "*.x"));
			for (int i = 0; i < afilenames.Length; i++)
			{
				LoadTeethGeometryFromDirectX(afilenames[i], i, device);
			}
			if (!Directory.Exists(crownmodelsdir))
			{
				return;
			}
			afilenames = SortFileNames(Directory.GetFiles(crownmodelsdir, "*.x"));
			for (int i = 0; i < afilenames.Length; i++)
			{
				LoadCrownGeometryFromDirectX(afilenames[i], i, device);
			}
		 }


		[SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
		public void LoadNewRootsCrownModelsFromDisk(String rootsmodelsdir, string crownsmodelsdir, Device device)
		{
			// Clears both new-model master lists first, so the lists hold only this call's files.
			// A missing roots folder returns before crowns are read, leaving both lists empty.
			// After the call, pair k in each list comes from the k-th file in numeric key order.
			DisposeOldObjectsForNewMeshes();
			if (!Directory.Exists(rootsmodelsdir))
			{
				return;
			}
			string[] afilenames = SortFileNames(Directory.GetFiles(rootsmodelsdir, "*.x"));
			for (int i = 0; i < afilenames.Length; i++)
			{
				LoadNewRootsGeometryFromDirectX(afilenames[i], i, device);
			}
			if (!Directory.Exists(crownsmodelsdir))
			{
				return;
			}
			afilenames = SortFileNames(Directory.GetFiles(crownsmodelsdir, "*.x"));
			for (int i = 0; i < afilenames.Length; i++)
			{
				LoadNewCrownsGeometryFromDirectX(afilenames[i], i, device);
			}

		}

		[SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
		public void LoadGumsAndTongueFromDisk(string gumstonguemodelsdir, Device device)
		{
			//Gum soft tissues
			m_GumsTongueVertexMaster.Clear();
			for (int iMask = 0; iMask < 3; iMask++)
			{
				if (m_GumsTongueMeshes[iMask] != null)
				{
					if (!m_GumsTongueMeshes[iMask].Disposed)
						m_GumsTongueMeshes[iMask].Dispose();
				}
				m_GumsTongueMeshes[iMask] = null;
			}
			// A missing folder is not an error. The master list and the gums mesh slots simply
			// stay empty.
			if (Directory.Exists(gumstonguemodelsdir))
			{
				string[] afilenames = SortFileNames(Directory.GetFiles(gumstonguemodelsdir, "*.x"));
				for (int i = 0; i < afilenames.Length; i++)
				{
					LoadTongueGumsGeometryFromDirectX(afilenames[i], i, device);
				}
			}

		}

		[SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
		public void LoadBridgesFromDisk(string bridgemodelsdir, Device device)
		{
			//Bridge  components
			m_BridgesVertexMaster.Clear();
			for (int iMask = 0; iMask < 48; iMask++)
			{
				if (m_BridgeMeshes[iMask] != null)
				{
					if (!m_BridgeMeshes[iMask].Disposed)
						m_BridgeMeshes[iMask].Dispose();
				}
				m_BridgeMeshes[iMask] = null;
			}
			if (Directory.Exists(bridgemodelsdir))
			{
				string[] afilenames = SortFileNames(Directory.GetFiles(bridgemodelsdir, "*.x"));
				for (int i = 0; i < afilenames.Length; i++)
				{
					LoadBridgeGeometryFromDirectX(afilenames[i], i, device);
				}
			}

		}

		public void LoadImplantsFromDisk(string implantsmodeldir, Device device)
		{
			//Load the implant meshes
			m_ImplantsVertexMaster.Clear();
			for (int iMask = 0; iMask < 4; iMask++)
			{
				if (m_ImplantMeshes[iMask] != null)
				{
					if (!m_ImplantMeshes[iMask].Disposed)
						m_ImplantMeshes[iMask].Dispose();
				}
				m_ImplantMeshes[iMask] = null;
			}
			if (Directory.Exists(implantsmodeldir))
			{
				string[] afilenames = SortFileNames(Directory.GetFiles(implantsmodeldir, "*.x"));
				for (int i = 0; i < afilenames.Length; i++)
				{
					LoadImplantsGeometryFromDirectX(afilenames[i], i, device);
				}
			}

		}

		[SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
		public void Dispose3DObjects()
		{
			// Try to erase/free up memory after use
			m_TeethVertexMaster.Clear();
			m_CrownVertexMaster.Clear();
			m_Attributes.Clear();
			m_Materials.Clear();

			// Clean up the old meshes
			for (int iMask = 0; iMask < 32; iMask++)
			{
				if (m_TeethMeshes[iMask] != null)
				{
					if (!m_TeethMeshes[iMask].Disposed)
						m_TeethMeshes[iMask].Dispose();
				}
				m_TeethMeshes[iMask] = null;
			}
			for (int iMask = 0; iMask < 32; iMask++)
			{
				if (m_CrownMeshes[iMask] != null)
				{
					if (!m_CrownMeshes[iMask].Disposed)
						m_CrownMeshes[iMask].Dispose();
				}
				m_CrownMeshes[iMask] = null;
			}
			m_tmeshesLoaded = false;
			m_cmeshesLoaded = false;
			m_stmeshesLoaded = false;
			m_pristmeshesLoaded = false;
			m_mixedstmeshesLoaded = false;
			m_implantsmeshesLoaded = false;
			m_tstvertexDataLoaded = false;
			m_newcmeshesLoaded = false;
			m_newrmeshesLoaded = false;
			m_newbmeshesLoaded = false;
		}

		[SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
		public void DisposeAllTempDataObjects()
		{
			// m_teethMeshesData is never reassigned in this class, so it is cleared without a null
			// check. The other lists may have been replaced by a null result from GetChartObject.
			m_teethMeshesData.Clear();
			m_gumsTongueData?.Clear();
			m_priGumsTongueData?.Clear();
			m_mixedGumsTongueData?.Clear();
			m_implantsData?.Clear();
			m_newCrownMeshesData?.Clear();
			m_newRootMeshesData?.Clear();
			m_newBridgeMeshesData?.Clear();
		}

		[SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
		public void DisposeAll3DObjects()
		{
			// Clean up the old meshes

			for (int iMask = 0; iMask < 52; iMask++)
			{
				if (m_NewCrownMeshes[iMask] != null)
				{
					if (!m_NewCrownMeshes[iMask].Disposed)
						m_NewCrownMeshes[iMask].Dispose();
				}
				m_NewCrownMeshes[iMask] = null;
			}
			for (int iMask = 0; iMask < 52; iMask++)
			{
				if (m_NewRootMeshes[iMask] != null)
				{
					if (!m_NewRootMeshes[iMask].Disposed)
						m_NewRootMeshes[iMask].Dispose();
				}
				m_NewRootMeshes[iMask] = null;
			}

			for (int iMask = 0; iMask < 3; iMask++)
			{
				if (m_GumsTongueMeshes[iMask] != null)
				{
					if (!m_GumsTongueMeshes[iMask].Disposed)
						m_GumsTongueMeshes[iMask].Dispose();
				}
				m_GumsTongueMeshes[iMask] = null;
			}
			for (int iMask = 0; iMask < 48; iMask++)
			{
				if (m_BridgeMeshes[iMask] != null)
				{
					if (!m_BridgeMeshes[iMask].Disposed)
						m_BridgeMeshes[iMask].Dispose();
				}
				m_BridgeMeshes[iMask] = null;
			}
			for (int iMask = 0; iMask < 3; iMask++)
			{
				if (m_PriGumsTongueMeshes[iMask] != null)
				{
					if (!m_PriGumsTongueMeshes[iMask].Disposed)
						m_PriGumsTongueMeshes[iMask].Dispose();
				}
				m_PriGumsTongueMeshes[iMask] = null;
			}
			for (int iMask = 0; iMask < 3; iMask++)
			{
				if (m_MixedGumsTongueMeshes[iMask] != null)
				{
					if (!m_MixedGumsTongueMeshes[iMask].Disposed)
						m_MixedGumsTongueMeshes[iMask].Dispose();
				}
				m_MixedGumsTongueMeshes[iMask] = null;
			}
			for (int iMask = 0; iMask < 4; iMask++)
			{
				if (m_ImplantMeshes[iMask] != null)
				{
					if (!m_ImplantMeshes[iMask].Disposed)
						m_ImplantMeshes[iMask].Dispose();
				}
				m_ImplantMeshes[iMask] = null;
			}
			m_tmeshesLoaded = false;
			m_cmeshesLoaded = false;
			m_stmeshesLoaded = false;
			m_pristmeshesLoaded = false;
			m_mixedstmeshesLoaded = false;
			m_implantsmeshesLoaded = false;
			m_tstvertexDataLoaded = false;
			m_newcmeshesLoaded = false;
			m_newrmeshesLoaded = false;
			m_newbmeshesLoaded = false;
		}
		[SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
		public void Write3DGumsAndTongueModelsToMemoryMap()
		{
			// Each write makes its own Cache, stores the master list under this key and disposes
			// the Cache. It hands over whatever the list holds at that moment, which is empty
			// unless a disk load has filled it since the last clear.
			Cache disk_Cache = new Cache();
			disk_Cache.AddChartObject("Pelnero.3D.GumsAndTongue", m_GumsTongueVertexMaster);
			disk_Cache.Dispose();
		}
		[SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
		public void WritePri3DGumsAndTongueModelsToMemoryMap()
		{
			// Stores the same shared gums/tongue master list under the primary key, so the folder
			// loaded last decides the content.
			Cache disk_Cache = new Cache();
			disk_Cache.AddChartObject("Pelnero.3D.PriGumsAndTongue", m_GumsTongueVertexMaster);
			disk_Cache.Dispose();
		}
		[SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
		public void WriteMixed3DGumsAndTongueModelsToMemoryMap()
		{
			// Stores the shared gums/tongue master list under the mixed key.
			Cache disk_Cache = new Cache();
			disk_Cache.AddChartObject("Pelnero.3D.MixedGumsAndTongue", m_GumsTongueVertexMaster);
			disk_Cache.Dispose();
		}
		[SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
		public void Write3DTeethCrownModelsToMemoryMap()
		{
			// Teeth and crowns go under two separate keys in one Cache, each list alternating
			// vertex and index arrays.
			Cache disk_Cache = new Cache();
			disk_Cache.AddChartObject("Pelnero.3D.Teeth", m_TeethVertexMaster);
			disk_Cache.AddChartObject("Pelnero.3D.Crowns", m_CrownVertexMaster);
			disk_Cache.Dispose();
		}
		[SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
		public void WriteImplantModelsToMemoryMap()
		{
			Cache disk_Cache = new Cache();
			// Stores the implant master list.
			disk_Cache.AddChartObject("Pelnero.3D.Implants", m_ImplantsVertexMaster);
			disk_Cache.Dispose();
		}
		[SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
		public void WriteNewCrownModelsToMemoryMap()
		{
			Cache disk_Cache = new Cache();
			// Stores the new-crowns master list.
			disk_Cache.AddChartObject("Pelnero.3D.NewCrowns", m_NewCrownsVertexMaster);
			disk_Cache.Dispose();
		}
		[SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
		public void WriteNewRootModelsToMemoryMap()
		{
			Cache disk_Cache = new Cache();
			// Stores the new-roots master list.
			disk_Cache.AddChartObject("Pelnero.3D.NewRoots", m_NewRootsVertexMaster);
			disk_Cache.Dispose();
		}
		[SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
		public void WriteBridgeModelsToMemoryMap()
		{
			Cache disk_Cache = new Cache();
			// Stores the bridge master list.
			disk_Cache.AddChartObject("Pelnero.3D.Bridges", m_BridgesVertexMaster);
			disk_Cache.Dispose();
		}

        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
		public void Load3DGumsTongueModelsFromMemoryMap(ref ArrayList GumsTongueMeshes, Device device)
		{
			// Clear empties whatever list object the field points at, which may be one shared with
			// an earlier caller, before the field is replaced by the cache result.
			m_gumsTongueData?.Clear();
			Cache disk_Cache = new Cache();
			m_gumsTongueData = (ArrayList)disk_Cache.GetChartObject("Pelnero.3D.GumsAndTongue");
			// When the key yields null, the method returns at once. The caller's list and
			// SoftTissueLoaded are then left unchanged.
			if (m_gumsTongueData == null)
			{
				return;
			}
			// An empty list skips the rebuild. The method still appends the mesh array as it
			// stands, including any meshes from an earlier load, and sets the flag.
			if (m_gumsTongueData.Count > 0)
			{
				LoadGumsTongueModelsFromCache(m_gumsTongueData, device);
			}
			disk_Cache.Dispose();
			// AddRange appends all 3 slots, nulls included, and does not replace what the caller's
			// list already holds, so repeated calls make it grow.
			GumsTongueMeshes.AddRange(m_GumsTongueMeshes);
			SoftTissueLoaded = true;
		}
        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
		public void LoadPri3DGumsTongueModelsFromMemoryMap(ref ArrayList PriGumsTongueMeshes, Device device)
		{
			m_priGumsTongueData?.Clear();
			Cache disk_Cache = new Cache();
			// Same flow as the full gums loader, for the primary key, array and flag.
			m_priGumsTongueData = (ArrayList)disk_Cache.GetChartObject("Pelnero.3D.PriGumsAndTongue");
			if (m_priGumsTongueData == null)
			{
				return;
			}
			if (m_priGumsTongueData.Count > 0)
			{
				LoadPriGumsTongueModelsFromCache(m_priGumsTongueData, device);
			}
			disk_Cache.Dispose();
			PriGumsTongueMeshes.AddRange(m_PriGumsTongueMeshes);
			PriSoftTissueLoaded = true;
		}
        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
		public void LoadMixed3DGumsTongueModelsFromMemoryMap(ref ArrayList MixedGumsTongueMeshes, Device device)
		{
			m_mixedGumsTongueData?.Clear();
			Cache disk_Cache = new Cache();
			// Same flow for the mixed key, array and flag.
			m_mixedGumsTongueData = (ArrayList)disk_Cache.GetChartObject("Pelnero.3D.MixedGumsAndTongue");
			if (m_mixedGumsTongueData == null)
			{
				return;
			}
			if (m_mixedGumsTongueData.Count > 0)
			{
				LoadMixedGumsTongueModelsFromCache(m_mixedGumsTongueData, device);
			}
			disk_Cache.Dispose();
			MixedGumsTongueMeshes.AddRange(m_MixedGumsTongueMeshes);
			MixedSoftTissueLoaded = true;
		}

		[SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
		public void Load3DTeethCrownModelsFromMemoryMap(ref ArrayList TeethMeshes, ref ArrayList CrownMeshes, Device device)
		{
			Cache disk_Cache = new Cache();
			ArrayList tooth_ChartList = (ArrayList)disk_Cache.GetChartObject("Pelnero.3D.Teeth");
			ArrayList crown_ChartList = (ArrayList)disk_Cache.GetChartObject("Pelnero.3D.Crowns");
			// Both keys must be present, or the method returns with nothing appended. If both are
			// present but either list is empty, the meshes are not rebuilt, yet both arrays are
			// still appended.
			if (tooth_ChartList == null || crown_ChartList == null)
			{
				return;
			}
			if (crown_ChartList.Count > 0 && tooth_ChartList.Count > 0)
			{
				LoadTeethCrownModelsFromCache(tooth_ChartList, crown_ChartList, device);
			}
			disk_Cache.Dispose();
			TeethMeshes.AddRange(m_TeethMeshes);
			CrownMeshes.AddRange(m_CrownMeshes);
			// This sets TeethLoaded and SoftTissueLoaded. CrownLoaded is not changed here.
			TeethLoaded = true;
			SoftTissueLoaded = true;
		}

		[SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
		public void Load3DTeethModelsFromMemoryMap(ref ArrayList TeethMeshes, Device device)
		{
			// The staging teeth list is cleared, but the data read here goes to a local list, so
			// the staging list stays empty.
			m_teethMeshesData.Clear();
			Cache disk_Cache = new Cache();
			ArrayList tooth_ChartList = (ArrayList)disk_Cache.GetChartObject("Pelnero.3D.Teeth");
			if (tooth_ChartList == null)
			{
				return;
			}
			if (tooth_ChartList.Count > 0)
			{
				LoadTeethModelsFromCache(tooth_ChartList, device);
			}
			disk_Cache.Dispose();
			// Appends all 52 teeth slots to the caller's list. Crowns are disposed by
			// LoadTeethModelsFromCache and not appended.
			TeethMeshes.AddRange(m_TeethMeshes);
			TeethLoaded = true;
		}

		[SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
		public void LoadImplantModelsFromMemoryMap(ref ArrayList ImplantMeshes, Device device)
		{
			m_implantsData?.Clear();
			Cache disk_Cache = new Cache();
			// Same flow as the gums loader, for implants: 4 slots are appended and ImplantsLoaded
			// is set.
			m_implantsData = (ArrayList)disk_Cache.GetChartObject("Pelnero.3D.Implants");
			if (m_implantsData == null)
			{
				return;
			}
			if (m_implantsData.Count > 0)
			{
				LoadImplantModelsFromCache(m_implantsData, device);
			}
			disk_Cache.Dispose();
			ImplantMeshes.AddRange(m_ImplantMeshes);
			ImplantsLoaded = true;
		}
		[SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
		public void LoadNewRootModelsFromMemoryMap(ref ArrayList NewRootMeshes, Device device)
		{
			m_newRootMeshesData?.Clear();
			Cache disk_Cache = new Cache();
			// Same flow for new roots: 52 slots are appended.
			m_newRootMeshesData = (ArrayList)disk_Cache.GetChartObject("Pelnero.3D.NewRoots");
			if (m_newRootMeshesData == null)
			{
				return;
			}
			if (m_newRootMeshesData.Count > 0)
			{
				LoadNewRootModelsFromCache(m_newRootMeshesData, device);
			}
			disk_Cache.Dispose();
			NewRootMeshes.AddRange(m_NewRootMeshes);
			NewRootsLoaded = true;

		}
		[SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
		public void LoadNewCrownModelsFromMemoryMap(ref ArrayList NewCrownMeshes, Device device)
		{
			m_newCrownMeshesData?.Clear();
			Cache disk_Cache = new Cache();
			// Same flow for new crowns: 52 slots are appended.
			m_newCrownMeshesData = (ArrayList)disk_Cache.GetChartObject("Pelnero.3D.NewCrowns");
			if (m_newCrownMeshesData == null)
			{
				return;
			}
			if (m_newCrownMeshesData.Count > 0)
			{
				LoadNewCrownModelsFromCache(m_newCrownMeshesData, device);
			}
			disk_Cache.Dispose();
			NewCrownMeshes.AddRange(m_NewCrownMeshes);
			NewCrownsLoaded = true;
		}
		[SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
		public void LoadBridgeModelsFromMemoryMap(ref ArrayList BridgeMeshes, Device device)
		{
			m_newBridgeMeshesData?.Clear();
			Cache disk_Cache = new Cache();
			// Same flow for bridges: 48 slots are appended and NewBridgesLoaded is set.
			m_newBridgeMeshesData = (ArrayList)disk_Cache.GetChartObject("Pelnero.3D.Bridges");
			if (m_newBridgeMeshesData == null)
			{
				return;
			}
			if (m_newBridgeMeshesData.Count > 0)
			{
				LoadBridgeModelsFromCache(m_newBridgeMeshesData, device);
			}
			disk_Cache.Dispose();
			BridgeMeshes.AddRange(m_BridgeMeshes);
			NewBridgesLoaded = true;
		}

		public void AddObject(string objName, object inObject)
		{
			// Each of these three calls makes its own Cache for one operation and disposes it,
			// without using the shared m_Cache.
			Cache memMapCache = new Cache();
			memMapCache.AddObject(objName, inObject);
			memMapCache.Dispose();
		}

		public object GetObject(string objName)
		{
			object outObj = null;
			Cache memMapCache = new Cache();
			// Returns whatever the Cache returns for the name, so callers must cast the result and
			// handle a possible null themselves.
			outObj = memMapCache.GetObject(objName);
			memMapCache.Dispose();
			return outObj;
		}

		public void RemoveObject(string objName)
		{
			Cache memMapCache = new Cache();
			// Removes the named object through a throwaway Cache.
			memMapCache.RemoveObject(objName);
			memMapCache.Dispose();
		}

		#endregion

		#region properties
		public Mesh[] TeethMeshes
		{
			// Setters replace the shared static arrays. The dispose and rebuild loops index fixed
			// counts (52, 48, 4 or 3), so a replacement array shorter than those counts makes them
			// throw IndexOutOfRangeException.
			set { m_TeethMeshes = value; }
			get { return m_TeethMeshes; }
		}
		public Mesh[] CrownMeshes
		{
			set { m_CrownMeshes = value; }
			get { return m_CrownMeshes; }
		}
		public Mesh[] GumsTongueMeshes
		{
			set { m_GumsTongueMeshes = value; }
			get { return m_GumsTongueMeshes; }
		}
		public Mesh[] PriGumsTongueMeshes
		{
			set { m_PriGumsTongueMeshes = value; }
			get { return m_PriGumsTongueMeshes; }
		}
		public Mesh[] MixedGumsTongueMeshes
		{
			set { m_MixedGumsTongueMeshes = value; }
			get { return m_MixedGumsTongueMeshes; }
		}
		public Mesh[] ImplantMeshes
		{
			set { m_ImplantMeshes = value; }
			get { return m_ImplantMeshes; }
		}
		public Mesh[] NewCrownMeshes
		{
			set { m_NewCrownMeshes = value; }
			get { return m_NewCrownMeshes; }
		}
		public Mesh[] NewRootMeshes
		{
			set { m_NewRootMeshes = value; }
			get { return m_NewRootMeshes; }
		}
		public Mesh[] BridgeMeshes
		{
			set { m_BridgeMeshes = value; }
			get { return m_BridgeMeshes; }
		}

		public Cache MyCache
		{
			// This is the Cache that Dispose releases. Replacing it means Dispose releases the new
			// object instead.
			set { m_Cache = value; }
			get { return m_Cache; }
		}
		public bool TeethLoaded
		{
			set { m_tmeshesLoaded = value; }
			get { return m_tmeshesLoaded; }
		}
		public bool CrownLoaded
		{
			set { m_cmeshesLoaded = value; }
			get { return m_cmeshesLoaded; }
		}
		public bool SoftTissueLoaded
		{
			set { m_stmeshesLoaded = value; }
			get { return m_stmeshesLoaded; }
		}

		public bool PriSoftTissueLoaded
		{
			set { m_pristmeshesLoaded = value; }
			get { return m_pristmeshesLoaded; }
		}
		public bool MixedSoftTissueLoaded
		{
			set { m_mixedstmeshesLoaded = value; }
			get { return m_mixedstmeshesLoaded; }
		}

		public bool ImplantsLoaded
		{
			set { m_implantsmeshesLoaded = value; }
			get { return m_implantsmeshesLoaded; }
		}
		public bool NewRootsLoaded
		{
			set { m_newrmeshesLoaded = value; }
			get { return m_newrmeshesLoaded; }
		}
		public bool NewCrownsLoaded
		{
			set { m_newcmeshesLoaded = value; }
			get { return m_newcmeshesLoaded; }
		}
		public bool NewBridgesLoaded
		{
			set { m_newbmeshesLoaded = value; }
			get { return m_newbmeshesLoaded; }
		}
		public bool VertexDataLoaded
		{
			set { m_tstvertexDataLoaded = value; }
			get { return m_tstvertexDataLoaded; }
		}
		public bool HasMutexAlready
		{
			// Holds the result of the mutex attempt in Instance: true when creating the mutex
			// threw.
			set { m_hasMutex = value; }
			get { return m_hasMutex; }
		}
		#endregion

	#region custom sort
	internal class keycomparer : IComparer
	{
		/// <summary>
		/// Both keys are parsed as integers before the try block, so a non-numeric key throws
		/// FormatException out to the SortedList caller. The result is the sign of i compared with
		/// j. For example, "007" and "7" compare equal, so adding both to a SortedList throws a
		/// duplicate-key error.
		/// </summary>
		public int Compare(object x, object y)
		{
			int i = 0;
			int j = 0;
			i = int.Parse((string)x);
			j = int.Parse((string)y);
			try
			{
				if (i < j)
				{
					return -1;
				}
				if (i > j)
				{
					return 1;
				}
				if (i == j)
				{
					return 0;
				}
			}
			catch (Exception e)
			{
				Console.WriteLine("[W]Unable to find by key in keycomparer :" + e.Message);
			}
			return 0;
		}
	}
	#endregion

		#region async delegates and extensions

		/// <summary>
		/// A parameterless delegate for running a load in the background. CallbackMethod expects
		/// the AsyncState to be the delegate instance itself, so that EndInvoke completes the
		/// matching BeginInvoke.
		/// </summary>
		public delegate void AsyncDelegate();

		public void Load3DTeethCrownSoftTissueMeshes()
		{
			// Reads the seven non-teeth keys into the staging lists and sets VertexDataLoaded, but
			// builds no meshes. LoadMeshesFromVertexData(device) must follow to create them. Any
			// key the cache lacks leaves its field null, and the later null checks skip it.
			m_teethMeshesData.Clear();
			m_gumsTongueData?.Clear();
			m_priGumsTongueData?.Clear();
			m_mixedGumsTongueData?.Clear();
			m_implantsData?.Clear();
			m_newCrownMeshesData?.Clear();
			m_newRootMeshesData?.Clear();
			m_newBridgeMeshesData?.Clear();
			Cache disk_Cache = new Cache();
			m_gumsTongueData = (ArrayList)disk_Cache.GetChartObject("Pelnero.3D.GumsAndTongue");
			m_priGumsTongueData = (ArrayList)disk_Cache.GetChartObject("Pelnero.3D.PriGumsAndTongue");
			m_mixedGumsTongueData = (ArrayList)disk_Cache.GetChartObject("Pelnero.3D.MixedGumsAndTongue");
			m_implantsData = (ArrayList)disk_Cache.GetChartObject("Pelnero.3D.Implants");
			m_newCrownMeshesData = (ArrayList)disk_Cache.GetChartObject("Pelnero.3D.NewCrowns");
			m_newRootMeshesData = (ArrayList)disk_Cache.GetChartObject("Pelnero.3D.NewRoots");
			m_newBridgeMeshesData = (ArrayList)disk_Cache.GetChartObject("Pelnero.3D.Bridges");
			disk_Cache.Dispose();
			VertexDataLoaded = true;
		}

		public void Load3DTeethCrownSoftTissueMeshes(ArrayList threeDData, Device device)
		{
			// Expects at least seven inner lists in a fixed order: 0 new roots, 1 new crowns, 2
			// gums, 3 primary, 4 mixed, 5 bridges and 6 implants. The fields take references to
			// those inner lists, so LoadMeshesFromVertexData's final Clear calls leave the
			// caller's inner lists empty.
			m_teethMeshesData.Clear();
			m_gumsTongueData?.Clear();
			m_priGumsTongueData?.Clear();
			m_mixedGumsTongueData?.Clear();
			m_implantsData?.Clear();
			m_newCrownMeshesData?.Clear();
			m_newRootMeshesData?.Clear();
			m_newBridgeMeshesData?.Clear();
			m_gumsTongueData = (ArrayList)threeDData[2];
			m_priGumsTongueData = (ArrayList)threeDData[3];
			m_mixedGumsTongueData = (ArrayList)threeDData[4];
			m_implantsData = (ArrayList)threeDData[6];
			m_newCrownMeshesData = (ArrayList)threeDData[1];
			m_newRootMeshesData = (ArrayList)threeDData[0];
			m_newBridgeMeshesData = (ArrayList)threeDData[5];
			VertexDataLoaded = true;
			LoadMeshesFromVertexData(device);
		}

		/// <summary>
		/// Implement a callback function for end of load mesh data asynchronously
		/// </summary>
		/// <param name="ar"></param>
		public void CallbackMethod(IAsyncResult ar)
		{
			((AsyncDelegate)ar.AsyncState).EndInvoke(ar);
		}

		/// <summary>
		/// Rebuilds each non-empty staging list into its mesh array. It then sets all seven flags
		/// to true, including those for lists that were null or empty, and clears the staging
		/// lists.
		/// </summary>
		public void LoadMeshesFromVertexData(Device device)
		{
			// Lists that GetChartObject found missing are null and are skipped.
			if (m_gumsTongueData?.Count > 0)
			{
				LoadGumsTongueModelsFromCache(m_gumsTongueData, device);
			}
			if (m_priGumsTongueData?.Count > 0)
			{
				LoadPriGumsTongueModelsFromCache(m_priGumsTongueData, device);
			}
			if (m_mixedGumsTongueData?.Count > 0)
			{
				LoadMixedGumsTongueModelsFromCache(m_mixedGumsTongueData, device);
			}
			if (m_implantsData?.Count > 0)
			{
				LoadImplantModelsFromCache(m_implantsData, device);
			}
			if (m_newCrownMeshesData?.Count > 0)
			{
				LoadNewCrownModelsFromCache(m_newCrownMeshesData, device);
			}
			if (m_newRootMeshesData?.Count > 0)
			{
				LoadNewRootModelsFromCache(m_newRootMeshesData, device);
			}
			if (m_newBridgeMeshesData?.Count > 0)
			{
				LoadBridgeModelsFromCache(m_newBridgeMeshesData, device);
			}
			SoftTissueLoaded = true;
			PriSoftTissueLoaded = true;
			MixedSoftTissueLoaded = true;
			ImplantsLoaded = true;
			NewCrownsLoaded = true;
			NewRootsLoaded = true;
			NewBridgesLoaded = true;
			// Clearing after the rebuild does not touch the meshes, because each ...FromCache
			// method has already copied the vertex and index data into the mesh buffers.
			m_gumsTongueData?.Clear();
			m_priGumsTongueData?.Clear();
			m_teethMeshesData.Clear();
			m_mixedGumsTongueData?.Clear();
			m_implantsData?.Clear();
			m_newCrownMeshesData?.Clear();
			m_newRootMeshesData?.Clear();
			m_newBridgeMeshesData?.Clear();
		}

		#endregion
	}
	#endregion
}
