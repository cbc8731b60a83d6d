/*
 * Dispatch-only source interface with two callbacks that carry macro data as VARIANTs.
 * InterfaceType 2 means calls arrive through IDispatch by DispId, not by vtable slot.
 */
namespace Lanravik
{
    using System;
    using System.Runtime;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.Versioning;

    [Guid("40E34F06-758A-4C14-8060-F0AFD0F65B55"), InterfaceType((short) 2), TypeLibType((short) 0x1000), ComImport]
    public interface IApplicationEvents
    {
        /// <summary>
        /// The two DispIds, 0xc9 and 0xca, are 201 and 202.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0xc9)]
        void OleMacroRecordedEvent([In] int MacroNr, [In, MarshalAs(UnmanagedType.Struct)] object MacroName, [In, MarshalAs(UnmanagedType.Struct)] object MacroBody);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0xca)]
        void OleMacroDeletedEvent([In, MarshalAs(UnmanagedType.Struct)] object MacroName);
    }
}
