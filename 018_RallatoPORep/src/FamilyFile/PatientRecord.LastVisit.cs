using System;
using Rallato.Common.Patient;
using Rallato.Persist;

namespace Rallato.PORep.FamilyFile
{
    /// <summary>
    /// The patients by status and last visit (the Practice Advisor's active patient base, 169).
    /// </summary>
    [DefineFilter(SELBY_STATUS_LASTVISIT_RANGE, "Status = ? and LastVisitDate >= ? and LastVisitDate <= ?", "@Status", "@FromDate", "@ToDate")]
    public partial class PatientRecord
    {
        private const string SELBY_STATUS_LASTVISIT_RANGE = "SelectByStatusAndLastVisitInRange";

        /// <summary>The patients of that status whose last visit falls from the first date to the second, both included.</summary>
        public static EntityCollection<PatientRecord> GetPatByStatusAndLastVisitInRange(EPatientStatus status, DateTime fromDate, DateTime toDate) =>
            EntityCollection<PatientRecord>.LoadByFilter(SELBY_STATUS_LASTVISIT_RANGE, (byte)status, fromDate, toDate);
    }
}
