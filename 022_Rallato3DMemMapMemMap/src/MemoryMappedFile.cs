using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;


namespace Rallato._3DMemMap.MemMap
{
	#region Memory Mapped File
	/// <summary>
	/// Creates a memory mapped file for high-performance access
	/// based on the features in Windows.
	/// </summary>
	/// <remarks>This class uses Win32 API to access high-performance features
	/// in Windows.</remarks>
	public sealed class MemoryMappedFile: IDisposable
	{
		private long m_maxSize;
		private const int GENERIC_READ = unchecked((int) 0x80000000);
		private const int GENERIC_WRITE = 0x40000000;
		private const int OPEN_ALWAYS = 4;
		private IntPtr m_hMap = IntPtr.Zero;
		private readonly IntPtr INVALID_HANDLE_VALUE = new IntPtr(-1);
		private readonly IntPtr NULL_HANDLE = IntPtr.Zero;
		public MemoryMappedFile()
		{
		}

		/// <summary>
		/// Initializes an instance of the <see cref="MemoryMappedFile"/>
		/// class with the specified file-backing store, memory protection
		/// attribute, access rights, maximum size and name.
		/// </summary>
		public MemoryMappedFile(string fileName, MapProtection protection, MapAccess access, long maxSize, string name)
		{
			IntPtr hFile = IntPtr.Zero;
			try {
				m_hMap = ApiMethods.OpenFileMapping((int) access, false, name);
				if (m_hMap == NULL_HANDLE) {
					int dwDesiredAccess = GENERIC_READ;
					if ((protection & MapProtection.PageReadWrite) == MapProtection.PageReadWrite
						|| (protection & MapProtection.PageWriteCopy) == MapProtection.PageWriteCopy)
						dwDesiredAccess |= GENERIC_WRITE;
					hFile = ApiMethods.CreateFile(GetMMFDir() + fileName, dwDesiredAccess, 0, IntPtr.Zero, OPEN_ALWAYS, 0, IntPtr.Zero);
					if (hFile != NULL_HANDLE && hFile != INVALID_HANDLE_VALUE)
						m_hMap = ApiMethods.CreateFileMapping(hFile, IntPtr.Zero, (int) protection, 0, (int) (maxSize & 0xffffffffL), name);
					else
						throw new FileMapIOException(Marshal.GetHRForLastWin32Error());
					if (m_hMap != NULL_HANDLE)
						m_maxSize = maxSize;
					else
						throw new FileMapIOException(Marshal.GetHRForLastWin32Error());
				}
			}
			catch (Exception ex) {
				throw ex;
			}
			finally {
				if (hFile != NULL_HANDLE)
					ApiMethods.CloseHandle(hFile);
			}
		}

		/// <summary>
		/// Used to ensure kernel resources are freed if the user forgets
		/// to call Close().
		/// </summary>
		~MemoryMappedFile()
		{
			Close();
		}

		/// <summary>
		/// Creates a new memory-mapped file using the specified parameters.
		/// </summary>
		/// <param name="fileName">File name to back the memory map</param>
		/// <param name="protection">Protection level to use for the memory
		/// mapped file</param>
		/// <param name="maxSize">Maximum size of the file</param>
		/// <param name="name">System wide name to bind to the memory map</param>
		public void Create(string fileName, MapProtection protection, long maxSize, string name)
		{
			IntPtr hFile = INVALID_HANDLE_VALUE;
			try {
				if (fileName != null) {
					int dwDesiredAccess = GENERIC_READ;
					if ((protection & MapProtection.PageReadWrite) == MapProtection.PageReadWrite
						|| (protection & MapProtection.PageWriteCopy) == MapProtection.PageWriteCopy)
						dwDesiredAccess |= GENERIC_WRITE;
					hFile = ApiMethods.CreateFile(GetMMFDir() + fileName, dwDesiredAccess, 0, IntPtr.Zero, OPEN_ALWAYS, 0, IntPtr.Zero);
					if (hFile != NULL_HANDLE && hFile != INVALID_HANDLE_VALUE) {
						m_hMap = ApiMethods.CreateFileMapping(
							hFile,
							IntPtr.Zero,
							(int) protection,
							(int) ((maxSize >> 32) & 0xffffffffL),
							(int) (maxSize & 0xffffffffL),
							name);
					} else {
						throw new FileMapIOException(Marshal.GetHRForLastWin32Error());
					}

					if (m_hMap == NULL_HANDLE) {
						throw new FileMapIOException(Marshal.GetHRForLastWin32Error());
					}
					m_maxSize = maxSize;
				}
			} catch (Exception ex) {
				throw ex;
			} finally {
				if (hFile != NULL_HANDLE)
					ApiMethods.CloseHandle(hFile);
			}
		}

		/// <summary>
		/// Opens an existing memory-mapped file with the specified name
		/// and access privileges
		/// </summary>
		/// <param name="access">Desired access priveleges for file mapping
		/// object</param>
		/// <param name="name">Name of the shared memory object to keep
		/// within the name space</param>
		/// <returns>True if the memory-mapped file could be opened</returns>
		public bool Open(MapAccess access, string name)
		{
			bool doesExist = true;
			try {
				m_hMap = ApiMethods.OpenFileMapping((int) access, false, name);
				if (m_hMap == NULL_HANDLE)
					doesExist = false;
				return doesExist;
			} catch {
				return doesExist;
			}
		}

		//Opens the named mapping, or maps the backing file if it exists and the mapping is not open yet.
		public bool OpenEx(string FileName, MapProtection protection, string name, MapAccess access)
		{
			bool retVal = false;
			m_hMap = ApiMethods.OpenFileMapping((int) access, false, name);
			if (m_hMap == NULL_HANDLE) {
				if (File.Exists(GetMMFDir() + FileName)) {
					FileStream fs = File.Open(GetMMFDir() + FileName, FileMode.Open);
					long fileSize = fs.Length;
					fs.Close();

					IntPtr hFile = INVALID_HANDLE_VALUE;
					OFSTRUCT ofs = new OFSTRUCT();
					hFile = ApiMethods.OpenFile(GetMMFDir() + FileName, ofs, 2);
					int dwDesiredAccess = GENERIC_READ;
					if (protection == MapProtection.PageReadWrite
						|| protection == MapProtection.PageWriteCopy)
						dwDesiredAccess |= GENERIC_WRITE;
					if (hFile != INVALID_HANDLE_VALUE)
						m_hMap = ApiMethods.CreateFileMapping(
							hFile,
							IntPtr.Zero,
							(int) protection,
							(int) ((fileSize >> 32) & 0xffffffffL),
							(int) (fileSize & 0xffffffffL),
							name);
					if (hFile != NULL_HANDLE)
						ApiMethods.CloseHandle(hFile);
					retVal = m_hMap != NULL_HANDLE;
				}
			} else {
				retVal = true;
			}
			return retVal;
		}
		/// <summary>
		/// Closes an opened memory-mapped file.
		/// </summary>
		public void Close()
		{
			if (m_hMap != NULL_HANDLE)
				ApiMethods.CloseHandle(m_hMap);
			m_hMap = NULL_HANDLE;
		}

		/// <summary>
		/// Gets access to the memory-mapped file with the specified 
		/// system-wide name.
		/// </summary>
		/// <param name="access">Desired access privileges for file mapping
		/// object</param>
		/// <param name="offset">Number of bytes to offset</param>
		/// <param name="size">Number of bytes in size of file to access</param>
		/// <returns>Pointer to a file mapping stream</returns>
		public MapViewStream MapView(MapAccess access, long offset, int size, string path)
		{
			IntPtr address = IntPtr.Zero;

			try {
				address = ApiMethods.MapViewOfFile(
					m_hMap,
					(int) access,
					(int) ((offset >> 32) & 0xffffffffL),
					(int) (offset & 0xffffffffL),
					size);
				if (address != IntPtr.Zero) {
					MapProtection prot;
					if (access == MapAccess.FileMapRead)
						prot = MapProtection.PageReadOnly;
					else
						prot = MapProtection.PageReadWrite;

					if (path != "") {
						FileInfo fi = new FileInfo(GetMMFDir() + path);
						m_maxSize = size != 0 ? size : (int) fi.Length - offset;
					}

					return new MapViewStream(address, m_maxSize, prot);
				} else {
					return null;
				}
			} catch {
				throw new FileMapIOException(Marshal.GetHRForLastWin32Error());
			}
		}

		/// <summary>
		/// Closes the underlying file mapping HANDLE.
		/// </summary>
		public void Dispose()
		{
			Close();
			GC.SuppressFinalize(this);
		}

		public string GetMMFDir()
		{
			string strDir = RegFuncs.GetPelneroExePath();
			if (strDir.Length == 0)
				strDir = @"c:\MmfFiles\";
			if (!Directory.Exists(strDir))
				Directory.CreateDirectory(strDir);
			return strDir;
		}
		#endregion

	} //MemoryMappedFile
} //Namespace
