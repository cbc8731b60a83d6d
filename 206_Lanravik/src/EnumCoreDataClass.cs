/*
 * COM wrapper for an enumerator that returns ID and VARIANT value pairs. The runtime creates it
 * from the Guid and passes each extern call straight to the native object.
 */
namespace Lanravik
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Guid("6B730D31-B7B1-4A86-9466-E678B3F48736"), ClassInterface((short) 0), ComImport, TypeLibType((short) 2)]
    public class EnumCoreDataClass : IEnumCoreData, EnumCoreData
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Next(out int ID, [MarshalAs(UnmanagedType.Struct)] out object Value);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Reset();
    }
}
