using System;
using System.Runtime.InteropServices;
using Rallato.PORep.Production;

namespace Rallato.PORep.Practice
{
    /// <summary>
    /// The practice's own schedule row (admin.rscuse, resource "-PR-", the undated default), read
    /// through its fixed layout (PracticeInfoStruct).
    /// </summary>
    public class PracticeRscUseRec
    {
        private readonly RscUseRecord _record = RscUseRecord.GetPracticeDefaultSchedule();

        /// <summary>The practice's information as the schedule row holds it.</summary>
        public PracticeInfo GetPracticeInfo()
        {
            // The time unit is read at its place in the layout; the name beside it is not decoded
            // (the undated default row holds no text there).
            int offset = Marshal.OffsetOf(typeof(PracticeInfoStruct), "TTimeUnit").ToInt32();
            byte[] data = _record.RscData;
            short timeUnit = data != null && data.Length >= offset + 2 ? BitConverter.ToInt16(data, offset) : (short)0;
            return new PracticeInfo { TTimeUnit = timeUnit };
        }
    }

    /// <summary>The practice's information from its schedule row.</summary>
    public class PracticeInfo
    {
        /// <summary>The appointment book's time unit.</summary>
        public short TTimeUnit { get; set; }
    }
}
