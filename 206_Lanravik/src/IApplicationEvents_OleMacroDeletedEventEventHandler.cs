/*
 * Delegate with the same signature as the macro-deleted callback, hidden from COM by
 * ComVisible(false).
 */
namespace Lanravik
{
    using System.Runtime;
    using System.Runtime.InteropServices;
    using System.Runtime.Versioning;

    [ComVisible(false)]
    public delegate void IApplicationEvents_OleMacroDeletedEventEventHandler([In, MarshalAs(UnmanagedType.Struct)] object MacroName);
}
