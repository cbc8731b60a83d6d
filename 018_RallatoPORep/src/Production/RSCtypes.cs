/*
 * Declares byte-packed sequential structs for marshaling to and from unmanaged memory; Pack=1
 * removes padding, so each field's offset is the running sum of the sizes before it.
 */
namespace Rallato.PORep.Production
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Four single bytes, so this struct occupies exactly 4 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    internal struct RscUseDayBreakOut
    {
        internal byte Month;
        internal byte Day;
        internal byte Year;
        internal byte Type;
    }

    /// <summary>
    /// With 4-byte ints, the layout totals 7 + 504 + 28 + 42 + 42 + 28 = 651 bytes; a default
    /// instance holds null arrays, so callers allocate them at the SizeConst lengths.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    internal struct RscUseStandardBreakoutStruct
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=7)]
        internal byte[] DayUseType;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=504)]
        internal byte[] DayUse;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=7)]
        internal int[] Amount;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=42)]
        internal byte[] ScheduleBegin;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=42)]
        internal byte[] ScheduleEnd;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=7)]
        internal int[] extra;
    }

    /// <summary>
    /// Three shorts per weekday in Monday-to-Sunday order, for 7 × 3 × 2 = 42 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    internal struct RscUseTimeBreakoutStruct
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=3)]
        internal short[] Monday;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=3)]
        internal short[] Tuesday;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=3)]
        internal short[] Wendsday;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=3)]
        internal short[] Thursday;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=3)]
        internal short[] Friday;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=3)]
        internal short[] Saturday;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=3)]
        internal short[] Sunday;
    }
}
