using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using MMF = System.IO.MemoryMappedFiles;

namespace Rallato._3DMemMap.MemMap
{
	/// <summary>
	/// The Win32 file, file-mapping and mutex calls that MemoryMappedFile, MapViewStream and Mutex make,
	/// carried out with the framework's own classes (System.IO.MemoryMappedFiles, FileStream,
	/// System.Threading.Mutex) so that they run where kernel32 is not there (Mono). Handles are numbers
	/// of a table in this process. A mapping name is known in this process only: another process
	/// reaches the same memory through the backing file (MemoryMappedFile.OpenEx), and a named mutex
	/// is held in this process only under Mono.
	/// </summary>
	internal static class ApiMethods
	{
		public const int WAIT_OBJECT_0 = 0;
		public const int WAIT_ABANDONED = 0x80;
		public const int WAIT_TIMEOUT = 0x102;
		private const int OPEN_EXISTING = 3;
		private const int OF_READWRITE = 2;
		private const int GENERIC_WRITE = 0x40000000;
		private static readonly IntPtr INVALID_HANDLE_VALUE = new IntPtr(-1);

		[StructLayout(LayoutKind.Sequential)]
		public struct SECURITY_DESCRIPTOR
		{
			public byte revision;
			public byte size;
			public short control;
			public IntPtr owner;
			public IntPtr group;
			public IntPtr sacl;
			public IntPtr dacl;
		}

		[StructLayout(LayoutKind.Sequential)]
		public struct SECURITY_ATTRIBUTES
		{
			public int nLength;
			public IntPtr lpSecurityDescriptor;
			public int bInheritHandle;
		}

		private sealed class Mapping
		{
			public string Name;
			public MMF.MemoryMappedFile File;
			public int Refs;
		}

		private static readonly object sync = new object();
		private static readonly Dictionary<int, object> handles = new Dictionary<int, object>();
		private static readonly Dictionary<string, Mapping> namedMappings = new Dictionary<string, Mapping>();
		private static readonly Dictionary<long, MMF.MemoryMappedViewAccessor> views = new Dictionary<long, MMF.MemoryMappedViewAccessor>();
		private static int nextHandle = 0x100;

		private static IntPtr Add(object o)
		{
			lock (sync)
			{
				int h = nextHandle;
				nextHandle += 4;
				handles[h] = o;
				return new IntPtr(h);
			}
		}

		private static object Get(IntPtr h)
		{
			object o;
			lock (sync)
				return handles.TryGetValue(h.ToInt32(), out o) ? o : null;
		}

		public static IntPtr CreateFile(string fileName, int desiredAccess, int shareMode, IntPtr securityAttributes,
			int creationDisposition, int flagsAndAttributes, IntPtr templateFile)
		{
			try
			{
				FileMode mode = creationDisposition == OPEN_EXISTING ? FileMode.Open : FileMode.OpenOrCreate;
				FileAccess access = (desiredAccess & GENERIC_WRITE) != 0 ? FileAccess.ReadWrite : FileAccess.Read;
				return Add(new FileStream(fileName, mode, access, FileShare.ReadWrite | FileShare.Delete));
			}
			catch (Exception)
			{
				return INVALID_HANDLE_VALUE;
			}
		}

		public static IntPtr OpenFile(string fileName, OFSTRUCT reOpenBuff, int style)
		{
			return CreateFile(fileName, (style & OF_READWRITE) != 0 ? GENERIC_WRITE : 0, 0, IntPtr.Zero, OPEN_EXISTING, 0, IntPtr.Zero);
		}

		/// <summary>
		/// Maps the file (growing it to the size asked for, as Windows does), or, for
		/// INVALID_HANDLE_VALUE, memory of that size. A name already mapped in this process opens that mapping.
		/// </summary>
		public static IntPtr CreateFileMapping(IntPtr hFile, IntPtr attributes, int protect, int maximumSizeHigh, int maximumSizeLow, string name)
		{
			lock (sync)
			{
				Mapping m;
				if (name != null && namedMappings.TryGetValue(name, out m))
				{
					m.Refs++;
					return Add(m);
				}
				try
				{
					long size = ((long)maximumSizeHigh << 32) | (uint)maximumSizeLow;
					bool write = (protect & (int)(MapProtection.PageReadWrite | MapProtection.PageWriteCopy)) != 0;
					MMF.MemoryMappedFileAccess access = write ? MMF.MemoryMappedFileAccess.ReadWrite : MMF.MemoryMappedFileAccess.Read;
					MMF.MemoryMappedFile file;
					if (hFile == INVALID_HANDLE_VALUE)
						file = MMF.MemoryMappedFile.CreateNew(null, size, access);
					else
					{
						FileStream fs = Get(hFile) as FileStream;
						if (fs == null)
							return IntPtr.Zero;
						if (size == 0)
							size = fs.Length;
						if (size == 0)
							return IntPtr.Zero;
						if (fs.Length < size && write)
							fs.SetLength(size);
						file = MMF.MemoryMappedFile.CreateFromFile(fs, null, size, access, HandleInheritability.None, true);
					}
					m = new Mapping { Name = name, File = file, Refs = 1 };
					if (name != null)
						namedMappings[name] = m;
					return Add(m);
				}
				catch (Exception)
				{
					return IntPtr.Zero;
				}
			}
		}

		public static IntPtr OpenFileMapping(int desiredAccess, bool inheritHandle, string name)
		{
			lock (sync)
			{
				Mapping m;
				if (name == null || !namedMappings.TryGetValue(name, out m))
					return IntPtr.Zero;
				m.Refs++;
				return Add(m);
			}
		}

		/// <summary>Maps a view; numberOfBytesToMap 0 maps the whole mapping. Returns the view's address.</summary>
		public static unsafe IntPtr MapViewOfFile(IntPtr hFileMappingObject, int desiredAccess, int fileOffsetHigh, int fileOffsetLow, int numberOfBytesToMap)
		{
			Mapping m = Get(hFileMappingObject) as Mapping;
			if (m == null)
				return IntPtr.Zero;
			MMF.MemoryMappedFileAccess access = (desiredAccess & (int)(MapAccess.FileMapWrite | MapAccess.FileMapCopy)) != 0
				? MMF.MemoryMappedFileAccess.ReadWrite : MMF.MemoryMappedFileAccess.Read;
			long offset = ((long)fileOffsetHigh << 32) | (uint)fileOffsetLow;
			MMF.MemoryMappedViewAccessor view = m.File.CreateViewAccessor(offset, numberOfBytesToMap, access);
			byte* p = null;
			view.SafeMemoryMappedViewHandle.AcquirePointer(ref p);
			IntPtr address = new IntPtr(p + view.PointerOffset);
			lock (sync)
				views[address.ToInt64()] = view;
			return address;
		}

		public static bool UnmapViewOfFile(IntPtr baseAddress)
		{
			MMF.MemoryMappedViewAccessor view;
			lock (sync)
			{
				if (!views.TryGetValue(baseAddress.ToInt64(), out view))
					return false;
				views.Remove(baseAddress.ToInt64());
			}
			view.Flush();
			view.SafeMemoryMappedViewHandle.ReleasePointer();
			view.Dispose();
			return true;
		}

		public static bool CloseHandle(IntPtr handle)
		{
			object o;
			lock (sync)
			{
				if (!handles.TryGetValue(handle.ToInt32(), out o))
					return false;
				handles.Remove(handle.ToInt32());
				Mapping m = o as Mapping;
				if (m != null)
				{
					if (--m.Refs == 0)
					{
						if (m.Name != null)
							namedMappings.Remove(m.Name);
						m.File.Dispose();
					}
					return true;
				}
			}
			IDisposable d = o as IDisposable;
			if (d != null)
				d.Dispose();
			return true;
		}

		public static int InitializeSecurityDescriptor(ref SECURITY_DESCRIPTOR sd, int revision)
		{
			sd.revision = (byte)revision;
			return 1;
		}

		public static int SetSecurityDescriptorDacl(ref SECURITY_DESCRIPTOR sd, int daclPresent, IntPtr dacl, int daclDefaulted)
		{
			if (daclPresent != 0)
				sd.control |= 0x0004;
			sd.dacl = dacl;
			return 1;
		}

		/// <summary>A copy of the structure in unmanaged memory, as the attributes point to it.</summary>
		public static IntPtr VarPtr(object o)
		{
			IntPtr p = Marshal.AllocHGlobal(Marshal.SizeOf(o));
			Marshal.StructureToPtr(o, p, false);
			return p;
		}

		public static int CreateMutex(ref SECURITY_ATTRIBUTES securityAttributes, int initialOwner, ref string name)
		{
			try
			{
				return Add(new System.Threading.Mutex(initialOwner != 0, name)).ToInt32();
			}
			catch (Exception)
			{
				return 0;
			}
		}

		public static int WaitForSingleObject(int handle, int milliseconds)
		{
			WaitHandle w = Get(new IntPtr(handle)) as WaitHandle;
			if (w == null)
				return -1;
			try
			{
				return w.WaitOne(milliseconds) ? WAIT_OBJECT_0 : WAIT_TIMEOUT;
			}
			catch (AbandonedMutexException)
			{
				return WAIT_ABANDONED;
			}
		}

		public static int ReleaseMutex(int handle)
		{
			System.Threading.Mutex m = Get(new IntPtr(handle)) as System.Threading.Mutex;
			if (m == null)
				return 0;
			try
			{
				m.ReleaseMutex();
				return 1;
			}
			catch (ApplicationException)
			{
				return 0;
			}
		}

		public static string GetWin32ErrorMessage(int error)
		{
			return new Win32Exception(error).Message;
		}
	}

	/// <summary>The reopen buffer of ApiMethods.OpenFile.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public class OFSTRUCT
	{
		public byte cBytes;
		public byte fFixedDisc;
		public short nErrCode;
		public short Reserved1;
		public short Reserved2;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
		public string szPathName;
	}
}
