using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Rallato.PORep.Misc
{
    /// <summary>
    /// The office reports' request fields (262: day sheet, aging, insurance aging, charge reports):
    /// the ranges and selections that their report records carry.
    /// </summary>
    public partial struct StandardReport_DODA
    {
        public int Bill_Code_End;
        public int Birthday_Start;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public byte[] Path;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public byte[] Ins_Co_Start;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public byte[] Ins_Co_End;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
        public byte[] Group_Plan_Start;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
        public byte[] Group_Plan_End;
        /// <summary>The selected pay types (day sheet), one type number a byte.</summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public byte[] Condensed;
        /// <summary>The selected pay types that do not fit in Condensed.</summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public byte[] Reset;

        public void SetPatient_End(string value) { Patient_End = Text(value, 60); }

        public void SetEmployer_Start(string value) { Employer_Start = Text(value, 60); }

        public void SetPat_Idx2_Start(string value) { Pat_Idx2_Start = Text(value, 64); }

        public void SetPat_Idx2_End(string value) { Pat_Idx2_End = Text(value, 64); }

        public void SetIns_Co_Start(string value) { Ins_Co_Start = Text(value, 64); }

        public void SetIns_Co_End(string value) { Ins_Co_End = Text(value, 64); }

        public void SetGroup_Plan_Start(string value) { Group_Plan_Start = Text(value, 20); }

        public void SetGroup_Plan_End(string value) { Group_Plan_End = Text(value, 20); }

        public void SetCondensedBytes(List<byte> values) { Condensed = Bytes(values, 64); }

        public void SetResetBytes(List<byte> values) { Reset = Bytes(values, 64); }

        /// <summary>A fixed-size byte field: the values cut to size, the rest zero.</summary>
        internal static byte[] Bytes(IList<byte> values, int size)
        {
            byte[] field = new byte[size];
            for (int i = 0; values != null && i < values.Count && i < size; i++)
                field[i] = values[i];
            return field;
        }
    }

    /// <summary>
    /// The practice analysis report's request (262): the dates, the sections and the selected providers,
    /// billing types and procedure code range.
    /// </summary>
    public partial struct Totals_Doda_rec
    {
        public int SDate;
        public int EDate;
        public byte Production;
        public byte PaymentSum;
        public byte AdjustmentSum;
        public byte PatInfoSum;
        public int ProvCnt;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 50)]
        public byte[] SelectedProviders;
        public int BTCnt;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 100)]
        public byte[] BillingTypes;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public byte[] ProcCodeFrom;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public byte[] ProcCodeTo;

        public void SetSelectedProviders(string value) { SelectedProviders = Text(value, 50); }

        public void SetbillingTypes(List<byte> values) { BillingTypes = StandardReport_DODA.Bytes(values, 100); }

        public void SetProcCodeFrom(string value) { ProcCodeFrom = Text(value, 5); }

        public void SetProcCodeTo(string value) { ProcCodeTo = Text(value, 5); }

        private static byte[] Text(string value, int size)
        {
            byte[] field = new byte[size];
            byte[] text = System.Text.Encoding.Default.GetBytes(value ?? string.Empty);
            System.Array.Copy(text, field, System.Math.Min(text.Length, size - 1));
            return field;
        }
    }
}
