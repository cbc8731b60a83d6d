using System;
using System.Runtime.InteropServices;
using System.Security;

/// <summary>
/// The native functions that the library calls: the practice core's audit reader (Rallato32.dll, a
/// native stand-in under Mono), the C runtime's string functions and kernel32's error and DLL-folder calls.
/// </summary>
internal partial class Module1
{
	[SuppressUnmanagedCodeSecurity]
	[DllImport("Rallato32.dll", CallingConvention = CallingConvention.StdCall)]
	internal unsafe static extern int RALLATO_GetFirstAuditVRec(AUDIT_REC** pAuditRec, int datestart);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("Rallato32.dll", CallingConvention = CallingConvention.StdCall)]
	internal unsafe static extern int RALLATO_GetNextAuditVRec(AUDIT_REC** pAuditRec);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("api-ms-win-crt-string-l1-1-0.dll", EntryPoint = "_strcmpi", CallingConvention = CallingConvention.Cdecl)]
	internal unsafe static extern int _strcmpi(sbyte* p0, sbyte* p1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("api-ms-win-crt-string-l1-1-0.dll", EntryPoint = "strncpy_s", CallingConvention = CallingConvention.Cdecl)]
	internal unsafe static extern int strncpy_s(sbyte* p0, uint p1, sbyte* p2, uint p3);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("kernel32.dll", EntryPoint = "SetLastError")]
	internal static extern void SetLastError(uint dwErrCode);

	[DllImport("kernel32.dll", EntryPoint = "SetDllDirectoryW", CharSet = CharSet.Unicode, SetLastError = true)]
	internal static extern int SetDllDirectory(string lpPathName);

	[DllImport("kernel32.dll", EntryPoint = "GetDllDirectoryW", CharSet = CharSet.Unicode, SetLastError = true)]
	internal static extern uint GetDllDirectory(uint nBufferLength, [Out] char[] lpBuffer);
}

/// <summary>
/// The core's audit record, read through pointers at its byte offsets (id 13, date 17, time 21, type 25,
/// user 29, procedure 33, data 41).
/// </summary>
internal struct AUDIT_REC
{
}
