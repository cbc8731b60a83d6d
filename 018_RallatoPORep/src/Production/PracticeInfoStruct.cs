/*
 * Describes a fixed, byte-packed block used for interop marshaling. It holds a color int, two time
 * breakout structures, a short time unit, a 116-character ANSI name and exactly one hundred
 * RscUseDayBreakOut holiday slots, laid out back to back. Sequential layout with Pack = 1 means
 * the declared field order and sizes alone fix every offset, so the struct must match the native
 * layout field for field. Each holiday is a separate field embedded at its own position. The
 * Holidays property gathers them into an indexable list for managed callers.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

using Rallato.Common.TxPresenter;
using Rallato.Persist;
using Rallato.Persist.Core;


namespace Rallato.PORep.Production
{
    /// <summary>
    /// Pack = 1 removes alignment padding between fields. The 2-byte TTimeUnit therefore sits
    /// immediately after EndingTimes, and Name begins immediately after TTimeUnit. CharSet.Ansi
    /// makes Name marshal as one byte per character. Changing either setting moves every later
    /// field and breaks agreement with the native block.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    internal struct PracticeInfoStruct
    {
        /// <summary>
        /// As the first field it lies at offset 0 of the marshaled block, and as a plain int it
        /// occupies 4 bytes, so BeginingTimes starts at offset 4.
        /// </summary>
        public int rgbColor;
        /// <summary>
        /// UnmanagedType.Struct marshals the nested type as a structure at this position in the
        /// sequence. The same attribute is used for EndingTimes and every holiday slot, so each of
        /// them contributes its full structure size to the offsets of the fields after it.
        /// </summary>
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseTimeBreakoutStruct BeginingTimes;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseTimeBreakoutStruct EndingTimes;
        /// <summary>
        /// Two bytes with no padding after it under Pack = 1, which makes it the only reason Name
        /// can begin at an offset that is not a multiple of four.
        /// </summary>
        public Int16 TTimeUnit;
        /// <summary>
        /// ByValTStr stores the string inline as a fixed buffer of 116 elements, which is 116 bytes
        /// under CharSet.Ansi. When marshaling out, a longer managed string is cut to 115
        /// characters so the final element can hold the terminating null. Changing SizeConst shifts
        /// every holiday slot that follows.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 116)]
        public string Name;
        /// <summary>
        /// Holidays0 through Holidays99 are one hundred consecutive slots of identical type. Their
        /// numeric order is both their marshaled order and their index in the Holidays list, so
        /// HolidaysN is Holidays[N]; for example Holidays0 is Holidays[0]. Inserting, removing or
        /// reordering a slot shifts the native position of every later slot, and the list
        /// initializer must be kept in the same order.
        /// </summary>
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays0;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays1;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays2;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays3;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays4;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays5;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays6;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays7;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays8;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays9;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays10;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays11;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays12;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays13;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays14;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays15;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays16;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays17;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays18;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays19;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays20;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays21;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays22;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays23;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays24;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays25;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays26;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays27;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays28;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays29;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays30;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays31;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays32;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays33;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays34;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays35;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays36;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays37;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays38;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays39;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays40;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays41;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays42;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays43;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays44;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays45;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays46;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays47;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays48;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays49;
        /// <summary>
        /// Holidays50 marks the midpoint: slots 0 to 49 precede it and slots 51 to 99 follow. Its
        /// offset is everything before Holidays0 plus fifty times the size of one
        /// RscUseDayBreakOut.
        /// </summary>
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays50;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays51;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays52;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays53;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays54;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays55;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays56;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays57;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays58;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays59;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays60;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays61;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays62;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays63;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays64;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays65;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays66;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays67;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays68;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays69;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays70;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays71;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays72;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays73;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays74;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays75;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays76;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays77;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays78;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays79;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays80;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays81;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays82;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays83;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays84;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays85;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays86;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays87;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays88;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays89;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays90;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays91;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays92;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays93;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays94;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays95;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays96;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays97;
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays98;
        /// <summary>
        /// This is the last slot and index 99 of the Holidays list, and the marshaled block ends
        /// here. Under Pack = 1 no trailing padding is added, so the total size is exactly the sum
        /// of every field above. Adding a slot needs a new field here, a new initializer entry and
        /// a matching change on the native side.
        /// </summary>
        [MarshalAs(UnmanagedType.Struct)]
        public RscUseDayBreakOut Holidays99;

        /// <summary>
        /// The property has no setter, so slots can only be changed by assigning the HolidaysN
        /// fields directly. Because it is a property and not a field, it takes no part in the
        /// marshaled layout.
        /// </summary>
        public List<RscUseDayBreakOut> Holidays
        {
            get
            {
                // Every get builds a new list of exactly 100 entries in field order. Adding,
                // removing or replacing entries in the returned list does not write back to the
                // fields. Read the property once and keep the result rather than reading it inside
                // a loop, since each read rebuilds the whole list.
                return new List<RscUseDayBreakOut>
                {
                    Holidays0,Holidays1,Holidays2,Holidays3,Holidays4,
                    Holidays5,Holidays6,Holidays7,Holidays8,Holidays9,
                    Holidays10,Holidays11,Holidays12,Holidays13,Holidays14,
                    Holidays15,Holidays16,Holidays17,Holidays18,Holidays19,
                    Holidays20,Holidays21,Holidays22,Holidays23,Holidays24,
                    Holidays25,Holidays26,Holidays27,Holidays28,Holidays29,
                    Holidays30,Holidays31,Holidays32,Holidays33,Holidays34,
                    Holidays35,Holidays36,Holidays37,Holidays38,Holidays39,
                    Holidays40,Holidays41,Holidays42,Holidays43,Holidays44,
                    Holidays45,Holidays46,Holidays47,Holidays48,Holidays49,
                    Holidays50,Holidays51,Holidays52,Holidays53,Holidays54,
                    Holidays55,Holidays56,Holidays57,Holidays58,Holidays59,
                    Holidays60,Holidays61,Holidays62,Holidays63,Holidays64,
                    Holidays65,Holidays66,Holidays67,Holidays68,Holidays69,
                    Holidays70,Holidays71,Holidays72,Holidays73,Holidays74,
                    Holidays75,Holidays76,Holidays77,Holidays78,Holidays79,
                    Holidays80,Holidays81,Holidays82,Holidays83,Holidays84,
                    Holidays85,Holidays86,Holidays87,Holidays88,Holidays89,
                    Holidays90,Holidays91,Holidays92,Holidays93,Holidays94,
                    Holidays95,Holidays96,Holidays97,Holidays98,Holidays99
                };
            }
        }
    }
}
