/*
 * Declares loading a guarantor's family records, the guarantor's own record and primary provider
 * by guarantor id; the load methods also have overloads that reuse a caller's connection.
 */
using System.Collections.Generic;
using Rallato.PORep.FamilyFile;
using Rallato.Persist.Common;

namespace Pelnero.Common.Entities
{
    public interface IPatientRecordDao
    {
        List<PatientRecord> LoadFamily(int guarantorId);

        List<PatientRecord> LoadFamily(IConnection con, int guarantorId);

        PatientRecord LoadGuarantorRecord(int guarantorId);

        PatientRecord LoadGuarantorRecord(IConnection con, int guarantorId);

        string GetPatientPrimaryProvider(int guarantorId);
    }
}
