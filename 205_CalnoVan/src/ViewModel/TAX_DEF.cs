/*
 * Byte-packed native layout of a tax or discount definition, matching DEF_REC's fields from
 * percent through FeeScheduleType; TAX_DEFS holds a fixed array of 72 of them.
 */
using System;
using System.Runtime.InteropServices;

namespace CalnoVan.ViewModel
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TAX_DEF
    {
        public Int32 percent;
        public byte bFlagRound;
        public byte bFlagProc_Adj;
        public Int32 Proc_Adj_ID;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 27)]
        public char[] TaxDiscDescription;

        public byte FeeScheduleType;
    }

    public struct TAX_DEFS
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 72)]
        public TAX_DEF[] taxDefs;
    }
}
