using System.Runtime.InteropServices;

namespace Guru;

internal class NativeMedvisorMethods
{
    internal const string DllName = "MedVisorInterface.dll";
    
    public static bool IsMedvisorInstalled()
    {
        return MVIsInstalled();
    }
    
    /// <summary>
    /// No CharSet is set, so the default applies; the calling convention is cdecl, and bool is marshalled as a
    /// four-byte Win32 BOOL.
    /// </summary>
    [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
    public static extern bool MVIsInstalled();
}
