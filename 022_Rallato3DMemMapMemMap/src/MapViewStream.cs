using System;
using System.IO;

namespace Rallato._3DMemMap.MemMap
{
	/// <summary>
	/// A stream over a mapped view (MemoryMappedFile.MapView): reads and writes go straight to the shared
	/// memory; closing the stream unmaps the view.
	/// </summary>
	public sealed class MapViewStream : UnmanagedMemoryStream
	{
		private IntPtr m_address;

		public unsafe MapViewStream(IntPtr address, long maxSize, MapProtection protection)
			: base((byte*)address, maxSize, maxSize,
				protection == MapProtection.PageReadOnly ? FileAccess.Read : FileAccess.ReadWrite)
		{
			m_address = address;
		}

		protected override void Dispose(bool disposing)
		{
			if (m_address != IntPtr.Zero)
			{
				ApiMethods.UnmapViewOfFile(m_address);
				m_address = IntPtr.Zero;
			}
			base.Dispose(disposing);
		}
	}
}
