/*
 * COM-creatable wrapper whose two calls act on a button identified by Tag and PluginNr. Each
 * extern call goes directly to the native object.
 */
namespace Lanravik
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Guid("4E712A4D-2138-4E51-8F4E-EA1A7C611289"), ClassInterface((short) 0), TypeLibType((short) 2), ComImport]
    public class FloaterCtrlClass : IFloaterCtrl, FloaterCtrl
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AddRemoveGlow([In] int Tag, [In] int PluginNr, [In] uint CodeAddRemove);
        /// <summary>
        /// PreserveSig makes the int the raw native return value, so a failure code comes back to
        /// the caller instead of being thrown.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern int ChangeButtonIcon([In] int Tag, [In] int PluginNr, [In, MarshalAs(UnmanagedType.Struct)] object Picture);
    }
}
