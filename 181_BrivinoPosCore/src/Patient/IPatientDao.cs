/*
 * Declares two PatientData lookups by IDataId: one keyed by a credit card receipt id and one
 * direct.
 */
using Brivino.Pos.Entities;
using Brivino.Core.Entities;

namespace Brivino.Pos.Core.Patient
{
    public interface IPatientDao
    {
        PatientData GetPatientDataFromCreditCardReceiptId(IDataId dataId);
        PatientData GetPatientData(IDataId dataId);
    }
}
