/*
 * Builds a PatientData for one patient by fetching that patient's record through IDataAccess and
 * copying its ids, benefits and deductibles into a new PatRecord. The constructor has to load
 * GuesPatientRec before FillPatRecord runs, since every assignment there reads it, and PatientData
 * is constructed only after the copy is done.
 */
using Rallato.PORep.Misc.Guestimate;

namespace InsEstimator
{
    public class GuesPatientData
    {
        private readonly PatRecord _patRecord;

        /// <summary> Only use in tests - do not use in production.
        /// </summary>
        [System.Obsolete("Do not use the default constructor unless in test")]
        public GuesPatientData() { }

        public PatientData PatientData { get; set; }

        public GuesPatientRecord GuesPatientRec { get; }

        /// <summary>
        /// If GetGuesPatRecordByID returns null, FillPatRecord throws on its first read of
        /// GuesPatientRec.
        /// </summary>
        public GuesPatientData(IDataAccess dataAccess, int patId)
        {
            _patRecord = new PatRecord();
            GuesPatientRec = dataAccess.GetGuesPatRecordByID(patId);
            FillPatRecord();

            PatientData = new PatientData(_patRecord);
        }

        private void FillPatRecord()
        {
            _patRecord.PatId = GuesPatientRec.Patid;
            _patRecord.FamilyId = GuesPatientRec.Famid;
            _patRecord.GuarId = GuesPatientRec.Guarid;
            // Relation fields are never read from the record: all four are set to Self.
            _patRecord.PrInsRel = Rallato.Common.Patient.ERelationToPatient.Self;
            _patRecord.ScInsRel = Rallato.Common.Patient.ERelationToPatient.Self;
            _patRecord.PrInsuredId = GuesPatientRec.PrimInsuredId;
            _patRecord.PrBenefits = GuesPatientRec.Primbenefits;
            _patRecord.ScInsuredId = GuesPatientRec.SecInsuredId;
            _patRecord.ScBenefits = GuesPatientRec.Secbenefits;
            _patRecord.PrMedInsRel = Rallato.Common.Patient.ERelationToPatient.Self;
            _patRecord.ScMedInsRel = Rallato.Common.Patient.ERelationToPatient.Self;
            // Medical insured ids are fixed at 0, while dental insured ids come from the record.
            _patRecord.PrMedInsuredId = 0;
            _patRecord.ScMedInsuredId = 0;
            // Eighteen deductible values follow, in three groups of six: unsuffixed, LT and
            // LastYr. Each group has standard, preventive and other for primary and secondary.
            _patRecord.PrStdDed = GuesPatientRec.Primstdded;
            _patRecord.PrPrvDed = GuesPatientRec.Primprvded;
            _patRecord.PrOthDed = GuesPatientRec.Primotherded;
            _patRecord.ScStdDed = GuesPatientRec.Secstdded;
            _patRecord.ScPrvDed = GuesPatientRec.Secprvded;
            _patRecord.ScOthDed = GuesPatientRec.Secotherded;
            _patRecord.PrStdDedLT = GuesPatientRec.Primstddedlt;
            _patRecord.PrPrvDedLT = GuesPatientRec.Primprvdedlt;
            _patRecord.PrOthDedLT = GuesPatientRec.Primotherdedlt;
            _patRecord.SecStdDedLT = GuesPatientRec.Secstddedlt;
            _patRecord.SecPrvDedLT = GuesPatientRec.Secprvdedlt;
            _patRecord.SecOthDedLT = GuesPatientRec.Secotherdedlt;
            _patRecord.PrStdDedLastYr = GuesPatientRec.Primstddedlastyr;
            _patRecord.PrPrvDedLastYr = GuesPatientRec.Primprvdedlastyr;
            _patRecord.PrOthDedLastYr = GuesPatientRec.Primotherdedlastyr;
            _patRecord.ScStdDedLastYr = GuesPatientRec.Secstddedlastyr;
            _patRecord.ScPrvDedLastYr = GuesPatientRec.Secprvdedlastyr;
            _patRecord.ScOthDedLastYr = GuesPatientRec.Secotherdedlastyr;
            _patRecord.PrBenefitsLastYr = GuesPatientRec.Primbenefitslastyr;
            _patRecord.ScBenefitsLastYr = GuesPatientRec.Secbenefitslastyr;
        }
    }
}
