using System;
using Rallato.Common.Patient;
using Rallato.Persist;

namespace Rallato.PORep.FamilyFile
{
    /// <summary>
    /// The patient's contact, visit and consent columns (the Daily Huddle's patient lists, 058).
    /// </summary>
    [DefineFilter(SELBY_STATUS_FIRSTVISIT, "Status = ? and FirstVisit >= ?", "@Status", "@FirstVisit")]
    public partial class PatientRecord
    {
        private const string SELBY_STATUS_FIRSTVISIT = "SelectByStatusAndFirstVisit";

        [ColumnMapping("PrefName")]
        public string PreferredName { get; set; }

        [ColumnMapping("ChartNum")]
        public string ChartNum { get; set; }

        [ColumnMapping("WorkPhone")]
        public string WorkPhone { get; set; }

        [ColumnMapping("WorkExt")]
        public string WorkExt { get; set; }

        [ColumnMapping("Fax")]
        public string Fax { get; set; }

        [ColumnMapping("Pager")]
        public string Pager { get; set; }

        [ColumnMapping("OtherPhone")]
        public string OtherPhone { get; set; }

        [ColumnMapping("EmailAddr")]
        public string Email { get; set; }

        [ColumnMapping("PrivacyFlags")]
        public EPrivacyFlag PrivacyFlags { get; set; }

        [ColumnMapping("LastVisitDate")]
        public DateTime LastVisit { get; set; }

        [ColumnMapping("ConsentDate")]
        public DateTime ConsentDate { get; set; }

        /// <summary>How many appointments the patient has missed, and the last one's date.</summary>
        [ColumnMapping("MissedAppt")]
        public short MissedAppt { get; set; }

        [ColumnMapping("LastMissedAppt")]
        public DateTime LastMissedAppt { get; set; }

        /// <summary>The patients of that status whose first visit is on or after the date.</summary>
        public static EntityCollection<PatientRecord> GetPatByStatusAndFirstVisit(EPatientStatus status, DateTime firstVisit) =>
            EntityCollection<PatientRecord>.LoadByFilter(SELBY_STATUS_FIRSTVISIT, (byte)status, firstVisit);
    }
}
