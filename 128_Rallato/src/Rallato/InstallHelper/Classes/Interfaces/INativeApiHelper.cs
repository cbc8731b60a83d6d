/*
 * Contract for loading a native library, looking up an exported function in it, and unloading it,
 * with each call reporting success as a bool. The overloads with an out int errorCode also return
 * an error code.
 */
namespace Rallato.InstallHelper.Classes.Interfaces
{
    public interface INativeApiHelper
    {
        bool LoadLibrary(string dllName, out System.IntPtr libraryPointer, out int errorCode);

        bool LoadLibrary(string dllName, out System.IntPtr libraryPointer);

        bool GetProcAddress(System.IntPtr libraryPointer, string procedureName, out System.IntPtr functionPointer, out int errorCode);

        bool GetProcAddress(System.IntPtr libraryPointer, string procedureName, out System.IntPtr functionPointer);

        bool UnloadLibrary(System.IntPtr libraryPointer, out int errorCode);

        bool UnloadLibrary(System.IntPtr libraryPointer);
    }
}
