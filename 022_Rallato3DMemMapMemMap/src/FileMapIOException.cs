using System;
using System.IO;

namespace Rallato._3DMemMap.MemMap
{
	/// <summary>A failed file-mapping call, with the Windows error it gave.</summary>
	[Serializable]
	public class FileMapIOException : IOException
	{
		public FileMapIOException(string message) : base(message) { }

		public FileMapIOException(int hresult)
			: base("File mapping failed: " + ApiMethods.GetWin32ErrorMessage(hresult & 0xFFFF), hresult) { }
	}
}
