using System.Runtime.InteropServices;

namespace Rallato.PORep.Misc
{
    /// <summary>
    /// Report settings kept as raw bytes in Reports.RptData (the native core's layout); only the
    /// fields that the code reads or writes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public partial struct StandardReport_DODA
    {
        public int Gender;
        public int Output_Option;
        public int Test_Pattern;

        // The Patient Visit form's request (182): its ranges, its options and the appointment or patient it is for.
        public byte AttachRpt;
        public int Bill_Code_Start;
        public int Date_Start;
        public int Date_End;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 60)]
        public byte[] Patient_Start;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public byte[] Provider_Start;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public byte[] Provider_End;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public byte[] Operatory_Start;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public byte[] Operatory_End;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public byte[] Proc_Start;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public byte[] Proc_End;
        public int Min_Past_Due_Bal;
        public int Min_Past_Due_Date;
        public short CovTabStart;
        public short CovTabEnd;
        public int Min_Fin_Charge;
        public byte Fin_Charge_Percent;
        public byte flag1;
        public int Last_Pay_Start;
        public int Last_Pay_End;
        public int Last_Visit_Start;
        public int Last_Visit_End;
        public int First_Visit_Start;
        public int First_Visit_End;
        public int Audit_Trans_Start;
        public int Audit_Trans_End;
        public byte ASAP_Appointment;
        public byte Recall_Appointment;
        public int Recall_Start;
        public int Recall_End;
        public byte Referral_Start;
        public byte Referral_End;
        public byte Med_Alerts_Start;
        public byte Med_Alerts_End;
        public int Transactions_Start;
        public int Transactions_End;
        public int Balance_Due_Start;
        public int Balance_Due_End;
        public byte Missed_Appointment;

        // The route slips' request (the Daily Huddle, 058): the report date and the employer, patient and index ranges.
        public int Report_Date;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 60)]
        public byte[] Employer_Start;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 60)]
        public byte[] Employer_End;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 60)]
        public byte[] Patient_End;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public byte[] Pat_Idx2_Start;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public byte[] Pat_Idx2_End;

        public void SetPatient_Start(string value) { Patient_Start = Text(value, 60); }

        public string GetPatient_Start() { return Text(Patient_Start); }

        public void SetProvider_Start(string value) { Provider_Start = Text(value, 5); }

        public void SetProvider_End(string value) { Provider_End = Text(value, 5); }

        public void SetOperatory_Start(string value) { Operatory_Start = Text(value, 5); }

        public void SetOperatory_End(string value) { Operatory_End = Text(value, 5); }

        public void SetProc_Start(string value) { Proc_Start = Text(value, 5); }

        public void SetProc_End(string value) { Proc_End = Text(value, 5); }

        /// <summary>A fixed-size, NUL-terminated ANSI field: the text cut to size - 1 characters.</summary>
        private static byte[] Text(string value, int size)
        {
            byte[] field = new byte[size];
            byte[] text = System.Text.Encoding.Default.GetBytes(value ?? string.Empty);
            System.Array.Copy(text, field, System.Math.Min(text.Length, size - 1));
            return field;
        }

        private static string Text(byte[] field)
        {
            if (field == null)
                return string.Empty;
            int length = System.Array.IndexOf(field, (byte)0);
            return System.Text.Encoding.Default.GetString(field, 0, length < 0 ? field.Length : length);
        }
    }

    /// <summary>
    /// Totals report settings, written into the same RptData buffer as StandardReport_DODA.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public partial struct Totals_Doda_rec
    {
    }

    /// <summary>
    /// Appointment book report settings (Reports.RptData of the ApptBook report).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ApptDodaRec
    {
        /// <summary>The low byte of the requesting workstation's station id.</summary>
        public byte Test_Pattern;
        public byte ViewNumber;
        /// <summary>Dates as RALLATODateConverter.ToRallatoDate gives them.</summary>
        public int dReportDate;
        public int dStartDate;
        public int dEndDate;
        public short wTimeBlock;
        /// <summary>Minutes since midnight.</summary>
        public short wStartTime;
        public short wEndTime;
        public int bDisplayAmount;
        public int bPrintColor;
        public int bPrintDayNote;
        public int bPrintPerfectDay;
        public int bPrintTimeToRight;
        public int bExcludeClosedHrs;
        public int bDayView;
        public int bWeekView;
        public int bMonthView;
        public short wProvCnt;
        /// <summary>Four bytes a provider (R, G, B, 0), for up to 20 providers.</summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 80)]
        public byte[] rgbProvColor;
        /// <summary>The provider ids, joined.</summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 101)]
        public byte[] ProvList;
        public short wOpCnt;
        /// <summary>The operatory names, four characters each.</summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 81)]
        public byte[] OpList;
        /// <summary>What each of the nine lines of an appointment shows.</summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
        public byte[] byLineDisplay;

        public void SetProvList(string provList) => SetText(ProvList, provList);

        public void SetOpList(string opList) => SetText(OpList, opList);

        /// <summary>Writes the text as ANSI bytes, cut to leave room for the ending zero.</summary>
        private static void SetText(byte[] field, string text)
        {
            System.Array.Clear(field, 0, field.Length);
            byte[] bytes = System.Text.Encoding.Default.GetBytes(text ?? string.Empty);
            System.Array.Copy(bytes, field, System.Math.Min(bytes.Length, field.Length - 1));
        }
    }
}
