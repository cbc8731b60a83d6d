using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;

namespace Rallato._3DMemMap.MemMap
{
	/// <summary>
	/// Keeps serializable objects (the 3D models' vertex and index arrays among them) in named memory
	/// maps, each backed by a file "&lt;name&gt;.mmf" in the map folder (MemoryMappedFile.GetMMFDir), so
	/// that another process reads back what one wrote. A map holds the length of the serialized object,
	/// then the object. Writers and readers take the named mutex around each access.
	/// </summary>
	public sealed class Cache : IDisposable
	{
		private const string FileSuffix = ".mmf";
		private static readonly string mutexName = "Global1\\" + Assembly.GetExecutingAssembly().GetName().Name;
		private static readonly TraceLog traceLog = new TraceLog();
		private readonly Mutex m_mutex = new Mutex(mutexName);

		public void AddChartObject(string name, object obj)
		{
			Write(name, obj);
		}

		/// <summary>The object kept under the name, or null when no map or map file holds it.</summary>
		public object GetChartObject(string name)
		{
			return Read(name);
		}

		public void AddObject(string name, object obj)
		{
			Write(name, obj);
		}

		public object GetObject(string name)
		{
			return Read(name);
		}

		/// <summary>Deletes the map file of the name; a map that is still open in this process stays until it is closed.</summary>
		public void RemoveObject(string name)
		{
			m_mutex.Wait();
			try
			{
				string path = new MemoryMappedFile().GetMMFDir() + name + FileSuffix;
				if (File.Exists(path))
					File.Delete(path);
				Trace.WriteLine("RemoveObject " + name, "Rallato.3DMemMap");
			}
			finally
			{
				m_mutex.Release();
			}
		}

		private void Write(string name, object obj)
		{
			if (obj == null)
				throw new ArgumentNullException("obj");
			MemoryStream ms = new MemoryStream();
			new BinaryFormatter().Serialize(ms, obj);
			long size = ms.Length + sizeof(long);

			m_mutex.Wait();
			try
			{
				using (MemoryMappedFile map = new MemoryMappedFile())
				{
					map.Create(name + FileSuffix, MapProtection.PageReadWrite, size, name);
					using (MapViewStream view = map.MapView(MapAccess.FileMapWrite, 0, (int)size, name + FileSuffix))
					{
						if (view == null)
							throw new FileMapIOException("Unable to map a view of " + name);
						BinaryWriter bw = new BinaryWriter(view);
						bw.Write(ms.Length);
						ms.WriteTo(view);
						bw.Flush();
					}
				}
				Trace.WriteLine("AddObject " + name + " " + size + " bytes", "Rallato.3DMemMap");
			}
			finally
			{
				m_mutex.Release();
			}
		}

		private object Read(string name)
		{
			m_mutex.Wait();
			try
			{
				using (MemoryMappedFile map = new MemoryMappedFile())
				{
					if (!map.OpenEx(name + FileSuffix, MapProtection.PageReadWrite, name, MapAccess.FileMapAllAccess))
					{
						Trace.WriteLine("GetObject " + name + ": no map", "Rallato.3DMemMap");
						return null;
					}
					using (MapViewStream view = map.MapView(MapAccess.FileMapRead, 0, 0, name + FileSuffix))
					{
						if (view == null)
							throw new FileMapIOException("Unable to map a view of " + name);
						long length = new BinaryReader(view).ReadInt64();
						if (length <= 0 || length > view.Length - sizeof(long))
							throw new FileMapIOException("The map " + name + " holds no object");
						object obj = new BinaryFormatter().Deserialize(view);
						Trace.WriteLine("GetObject " + name + " " + length + " bytes", "Rallato.3DMemMap");
						return obj;
					}
				}
			}
			finally
			{
				m_mutex.Release();
			}
		}

		public void Dispose()
		{
			m_mutex.Dispose();
		}
	}
}
