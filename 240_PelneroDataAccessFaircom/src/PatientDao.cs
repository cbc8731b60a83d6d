/*
 * Looks up patients and their guarantors from the ids held in a DorroRixDataId and flattens them
 * into PatientData. GetPatientDataFromCreditCardReceiptId runs a scalar query to find the
 * receipt's patient, writes that id into the id object and passes it to GetPatientData.
 * GetGuarantorData follows a non-guarantor's GuarantorId one step. Both paths end in
 * CreatePatientData, which rejects a record whose PatientId is 0. GetGuarantorProvider reads the
 * patient's ProvId1 column and returns an empty string instead of throwing when it fails.
 */
using Rallato.Common;
using Rallato.Common.Data;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.POAssist;
using Brivino.Core.Entities;
using Brivino.Pos.Core.Patient;
using Rallato.PORep.FamilyFile;
using Brivino.Pos.Entities;

namespace Pelnero.DataAccess.Faircom
{
    /// <summary>
    /// Maps the payment service's DorroRixDataId onto patient records; every lookup rejects any
    /// other IDataId type with a DatabaseException.
    /// </summary>
    public class PatientDao : Pelnero.Common.Entities.IPatientDataDao, IPatientDao
    {
        /// <summary>
        /// Both queries bind one parameter named "id" to their single ? placeholder.
        /// </summary>
        private const string SELECT_PATIENT_ID_FROM_RECEIPT_ID_SQL = "select patientid from admin.creditcardreceipt where creditcardreceiptid = ?";

        private const string SELECT_PROVIDER_FROM_PATIENT_ID_SQL = "SELECT ProvId1 FROM admin.patient WHERE PatId = ?";

        /// <summary>
        /// Resolves the receipt's patient, stores that id back into the passed DorroRixDataId,
        /// then loads the patient.
        /// </summary>
        public PatientData GetPatientDataFromCreditCardReceiptId(IDataId dataId)
        {
            DorroRixDataId dpayDataId = dataId as DorroRixDataId;
            if (dpayDataId == null)
            {
                throw new DatabaseException("Invalid record Id");
            }

            object retv;
            using (var connection = Manager.GetNewConnection())
            {
                // The using block closes this connection before the patient is loaded, so the
                // later load does not run on it.
                retv = connection.ExecuteSQLScalarQuery(SELECT_PATIENT_ID_FROM_RECEIPT_ID_SQL, new SPParamTuple("id", dpayDataId.ReceiptId));
            }
            // A null scalar, as when no receipt row has this ReceiptId, stops here before any
            // patient load.
            if (retv == null)
            {
                throw new DatabaseException("Invalid Credit Card Receipt Id");
            }

            try
            {
                // The (int) cast is an unbox, so a scalar that is not a boxed int throws
                // InvalidCastException, and the catch below does not wrap it. PatientId is set on
                // the caller's object before the load, so it stays changed even if the load then
                // fails.
                dpayDataId.PatientId = (int)retv;
                return GetPatientData(dpayDataId);
            } catch (DatabaseException)
            {
                throw new DatabaseException("Invalid credit card patient link"); 
            }
        }

        public PatientData GetPatientData(IDataId dataId)
        {
            DorroRixDataId payDataId = dataId as DorroRixDataId;
            if (payDataId != null)
            {
                return CreatePatientData(new Patient(payDataId.PatientId));
            }

            throw new DatabaseException("Invalid record Id");
        }

        public PatientData GetGuarantorData(IDataId dataId)
        {
            if (!(dataId is DorroRixDataId payDataId))
            {
                throw new DatabaseException("Invalid record Id");
            }
            Patient patientRecord = new Patient(payDataId.PatientId);
            // A non-guarantor is replaced by its guarantor's record, and GuarantorId 0 means there
            // is no link to follow. Only one step is taken, so the record that replaces it is not
            // checked again for IsGuarantor.
            if (!patientRecord.IsGuarantor)
            {
                if (patientRecord.GuarantorId == 0)
                {
                    throw new DatabaseException("Invalid guarantor Id");
                }

                patientRecord = new Patient(patientRecord.GuarantorId);
            }

            return CreatePatientData(patientRecord);
        }

        /// <summary>
        /// Both GUID helpers pass straight through to PatientRecord, with no id checks here.
        /// </summary>
        public int GetPatientId(string patientGuid)
        {
            return PatientRecord.GetByPatientGUID(patientGuid).PatientId;
        }
        public string GetPatientGuid(int patientId)
        {
            return new PatientRecord(patientId).GuidId;
        }

        private static PatientData CreatePatientData(Patient patientRecord)
        {
            // This is the shared guard for every PatientData built here. A Patient built for an id
            // with no record is expected to report PatientId 0.
            if (patientRecord.PatientId == 0)
            {
                throw new DatabaseException("Invalid patient Id");
            }

            return new PatientData()
            {
                PatientId = patientRecord.PatientId,
                GuarantorId = patientRecord.GuarantorId,
                PatientName = patientRecord.Name_LFM,
                GuarantorName = patientRecord.Guarantor.Name_LFM,
                ZipCode = patientRecord.Address.Zip
            };
        }

        public string GetGuarantorProvider(IDataId dataId)
        {
            if (!(dataId is DorroRixDataId payDataId))
            {
                return string.Empty;
            }

            // Nothing here throws to the caller: a query exception, or a scalar that is not a
            // string, falls through to the empty string. A null scalar is returned as null by the
            // cast.
            using (Connection connection = new Manager().CreateConnection())
            {
                try
                {
                    return (string)connection.ExecuteSQLScalarQuery(SELECT_PROVIDER_FROM_PATIENT_ID_SQL, new SPParamTuple("id", payDataId.PatientId));
                }
                catch
                {
                    // ignored
                }
            }

            return string.Empty;
        }

    }
}
