using System;
using Rallato.Common.Appointment;
using Rallato.PORep;

namespace BlastASAP.Core.Controls
{
    /// <summary>
    /// One row of the fill-appointment list: an appointment (broken, will call, ASAP, pinboard) or a pending
    /// continuing-care recall, as the list's columns show it (the column aspects are these Get... names).
    /// </summary>
    public class FillAppointmentListRecord
    {
        public int GetPatientId { get; set; }
        public int GetAppointmentId { get; set; }
        public int GetRecallPendingId { get; set; }
        public DateTime GetApptDate { get; set; }
        public string GetApptDescription { get; set; }
        public short GetApptLength { get; set; }
        public short GetApptType { get; set; }
        public string GetFullProvider { get; set; }
        public string GetCcDueDateStr { get; set; }
        public DateTime GetCcDueDate { get; set; }
        public string GetPatientGuidId { get; set; }
        public string GetMobilePhone { get; set; }
        public string GetPatName { get; set; }
        public string GetPatPreferredName { get; set; }
        public string GetAppointmentNote { get; set; }
        public string GetHomePhone { get; set; }
        public EFillAppointmentType GetFillListType { get; set; }

        /// <summary>
        /// The name of the practice's recall type (the row of admin.recalltype with patid 0); empty when the
        /// practice has no such type.
        /// </summary>
        public string LoadRecallType(int recallId)
        {
            return new RecallTypeRecord((short)recallId, 0).Name ?? string.Empty;
        }
    }
}
