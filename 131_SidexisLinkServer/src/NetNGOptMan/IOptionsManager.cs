/*
 * Declares a late-bound COM dispatch interface through which a caller reads a named option as a
 * string, giving a default value for it.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace NetNGOptMan
{
    [ComImport]
    [Guid("FC3E676D-0835-4821-AEE9-B29DDA0C127D")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeIdentifier]
    public interface IOptionsManager
    {
        /// <summary>
        /// Both strings cross the COM boundary as BSTRs.
        /// </summary>
        [DispId(0x00000001)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetOption([MarshalAs(UnmanagedType.BStr)] string strOption, [MarshalAs(UnmanagedType.BStr)] string strDefault);
    }
}
