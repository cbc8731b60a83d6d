using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace CalnoVan.ViewModel
{
    /// <summary>
    /// Packed fixed layout. Field order and sizes must match the native record, and adding,
    /// removing or reordering fields shifts every later offset.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct DEF_REC
    {
        /// <summary>
        /// Each char array must have exactly its declared length when marshalled out, or
        /// marshalling throws.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public char[] DELFLD;

        // Last Changed timestamp
        public Double AutoModifiedTimeStamp; // 8 bytes

        // Def type (discount or tax)  
        public byte Type; // 1 byte

        // DefID - 1 byte
        public byte DefID;

        // Percentage
        public Int32 percent;

        /// <summary>
        /// Flag that controls rounding of the computed amount.
        /// </summary>
        public byte bFlagRound;

        // Flag the type for the type procedure or adjustment
        public byte bFlagProc_Adj;

        // Id to link the adjustment or procedure
        public Int32 Proc_Adj_ID;

        // Description to this specific tax
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 27)]
        public char[] TaxDiscDescription;

        // Fee schedule ID, 1 byte
        public byte FeeScheduleType;

        // Empty space to complete the DEF_REC struct
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 14)]
        public char[] EmptySpace;
    }

    // List of all tax/discounts
    public struct DEF_RECS
    {
        // all the discount and taxes records
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 72)]
        public DEF_REC[] taxdiscrecs;
    }
}
