using System.Runtime.InteropServices;

namespace Rallato.PORep.Misc
{
    /// <summary>
    /// Report settings kept as raw bytes in Reports.RptData (the native core's layout); only the
    /// fields that the code reads or writes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct StandardReport_DODA
    {
        public int Gender;
        public int Output_Option;
        public int Test_Pattern;
    }

    /// <summary>
    /// Totals report settings, written into the same RptData buffer as StandardReport_DODA.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Totals_Doda_rec
    {
    }

    /// <summary>
    /// Appointment book report settings (Reports.RptData of the ApptBook report).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ApptDodaRec
    {
    }
}
