using Rallato.Common.Misc;
using Rallato.Persist;

namespace Rallato.PORep.Misc
{
    /// <summary>
    /// Status of a VALDETIA lab case linked to an appointment (lc_ddxlabcase).
    /// </summary>
    [TableMapping("lc_ddxlabcase")]
    [DefineFilter(SELBY_APPT, "AppointmentId = ?", "@AppointmentId")]
    public class VALDETIALabCaseStatusRecord : Persistent
    {
        private const string SELBY_APPT = "ByAppointmentId";

        [ColumnMapping("DdxLabCaseId"), KeyColumn]
        public int LabCaseId { get; set; }

        [ColumnMapping("DdxLabId"), KeyColumn]
        public int LabId { get; set; }

        [ColumnMapping("AppointmentId")]
        public int AppointmentId { get; set; }

        [ColumnMapping("PatientId")]
        public int PatientId { get; set; }

        [ColumnMapping("StatusId")]
        public MiscEnums.VALDETIALabCaseStatus StatusID { get; set; }

        public static EntityCollection<VALDETIALabCaseStatusRecord> LoadByAppointmentID(int appointmentId) =>
            EntityCollection<VALDETIALabCaseStatusRecord>.LoadByFilter(SELBY_APPT, appointmentId);
    }
}
