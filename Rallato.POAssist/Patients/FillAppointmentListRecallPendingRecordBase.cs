using System;
using Rallato.Persist;
using Rallato.POAssist.Appointments;

namespace Rallato.POAssist.Patients
{
    /// <summary>
    /// One pending continuing-care recall of the fill-appointment (text blast) lists, as 265's query selects it:
    /// admin.recallpending with its patient and, where there is one, its appointment (the appointment columns
    /// are those of <see cref="FillAppointmentListApptRecordBase"/>).
    /// </summary>
    [IgnoreAutoTimestamp]
    public class FillAppointmentListRecallPendingRecordBase : FillAppointmentListApptRecordBase
    {
        /// <summary>The recall type's id (recallpending.recallid).</summary>
        [ColumnMapping("RecallId")]
        public short RecallPendingId { get; set; }

        [ColumnMapping("duedate")]
        public DateTime CcDueDate { get; set; }

        [ColumnMapping("provtype")]
        public short ProvType { get; set; }
    }
}
