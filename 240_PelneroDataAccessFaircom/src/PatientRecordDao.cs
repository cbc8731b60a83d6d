namespace Pelnero.DataAccess.Faircom
{
    using System.Collections.Generic;
    using System.Linq;

    using Pelnero.Common.DataAccess;
    using Pelnero.Common.Entities;

    using Rallato.Persist.Common;
    using Rallato.PORep.FamilyFile;

    /// <summary>
    /// Family lookups keyed by guarantor id, with optional shared connection.
    /// </summary>
    public class PatientRecordDao : IPatientRecordDao
    {
        /// <summary>
        /// Use this method for single case calls, when you don't want to typically include the connection parameter.
        /// </summary>
        public List<PatientRecord> LoadFamily(int guarantorId)
        {
            // Null connection is passed through so the record layer chooses the connection.
            return LoadFamily(null, guarantorId).ToList();
        }

        /// <summary>
        /// This overload is used when you want to limit multiple connections being open at the same time.
        /// It is parameterized to allow connection to be used for database operation that follow.
        /// </summary>
        public List<PatientRecord> LoadFamily(IConnection con, int guarantorId)
        {
            return PatientRecord.LoadFamily(con, guarantorId).ToList();
        }

        public PatientRecord LoadGuarantorRecord(int guarantorId)
        {
            return LoadGuarantorRecord(null, guarantorId);
        }

        /// <summary>
        /// Null when no family member is flagged as guarantor.
        /// </summary>
        public PatientRecord LoadGuarantorRecord(IConnection con, int guarantorId)
        {
            return LoadFamily(con, guarantorId).Find(m => { return m.IsGuarantor; });
        }

        /// <summary>
        /// Throws NullReferenceException when no guarantor record is found.
        /// </summary>
        public string GetPatientPrimaryProvider(int guarantorId)
        {
            PatientRecord pr = LoadGuarantorRecord(guarantorId);
            return pr.PrimProviderId;
        }
    }
}
