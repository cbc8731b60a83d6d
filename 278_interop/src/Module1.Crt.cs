// The C runtime calls of the bridge that Module1.cs names but does not declare: memcpy_s, and eu, the
// native delete[] that msclr's context nodes release their strings with.
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module1
{
	[SuppressUnmanagedCodeSecurity]
	[DllImport("api-ms-win-crt-string-l1-1-0.dll", EntryPoint = "memcpy_s", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int memcpy_s(void* p0, uint p1, void* p2, uint p3);

	internal unsafe static void eu(sbyte* p)
	{
		free(p);
	}
}
