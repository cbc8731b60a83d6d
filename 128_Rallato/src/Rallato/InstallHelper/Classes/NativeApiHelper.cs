// Missing from the tree: the kernel32/advapi32 calls behind INativeApiHelper and the process-owner check.
using System;
using System.Runtime.InteropServices;
using Rallato.InstallHelper.Classes.Interfaces;

namespace Rallato.InstallHelper.Classes
{
    public class NativeApiHelper : INativeApiHelper
    {
        [DllImport("kernel32.dll", EntryPoint = "LoadLibrary", CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern IntPtr NativeLoadLibrary(string dllName);

        [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern IntPtr NativeGetProcAddress(IntPtr module, string procedureName);

        [DllImport("kernel32.dll", EntryPoint = "FreeLibrary", SetLastError = true)]
        private static extern bool NativeFreeLibrary(IntPtr module);

        [DllImport("advapi32.dll", SetLastError = true)]
        internal static extern bool OpenProcessToken(IntPtr processHandle, uint desiredAccess, out IntPtr tokenHandle);

        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern bool CloseHandle(IntPtr handle);

        public bool LoadLibrary(string dllName, out IntPtr libraryPointer, out int errorCode)
        {
            libraryPointer = NativeLoadLibrary(dllName);
            errorCode = libraryPointer == IntPtr.Zero ? Marshal.GetLastWin32Error() : 0;
            return libraryPointer != IntPtr.Zero;
        }

        public bool LoadLibrary(string dllName, out IntPtr libraryPointer)
        {
            return LoadLibrary(dllName, out libraryPointer, out _);
        }

        public bool GetProcAddress(IntPtr libraryPointer, string procedureName, out IntPtr functionPointer, out int errorCode)
        {
            functionPointer = NativeGetProcAddress(libraryPointer, procedureName);
            errorCode = functionPointer == IntPtr.Zero ? Marshal.GetLastWin32Error() : 0;
            return functionPointer != IntPtr.Zero;
        }

        public bool GetProcAddress(IntPtr libraryPointer, string procedureName, out IntPtr functionPointer)
        {
            return GetProcAddress(libraryPointer, procedureName, out functionPointer, out _);
        }

        public bool UnloadLibrary(IntPtr libraryPointer, out int errorCode)
        {
            bool unloaded = NativeFreeLibrary(libraryPointer);
            errorCode = unloaded ? 0 : Marshal.GetLastWin32Error();
            return unloaded;
        }

        public bool UnloadLibrary(IntPtr libraryPointer)
        {
            return UnloadLibrary(libraryPointer, out _);
        }
    }
}
