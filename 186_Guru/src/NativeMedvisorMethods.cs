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
    /// No CharSet or CallingConvention is set, so the defaults apply, and bool is marshalled as a
    /// four-byte Win32 BOOL.
    /// </summary>
    [DllImport(DllName)]
    public static extern bool MVIsInstalled();
}
