/*
 * Extends IPatientDao with guarantor lookups by data id and conversion both ways between a
 * patient's integer id and its GUID string.
 */
using Brivino.Core.Entities;
using Brivino.Pos.Core.Patient;
using Brivino.Pos.Entities;

namespace Pelnero.Common.Entities
{
    public interface IPatientDataDao : IPatientDao
    {
        string GetGuarantorProvider(IDataId dataId);

        PatientData GetGuarantorData(IDataId dataId);

        int GetPatientId(string patientGuid);

        string GetPatientGuid(int patientId);
    }
}
