/*
 * Wraps a family-file PatientRecord so family edit code can load a patient by id or a whole family
 * by guarantor, change guarantor, family, head-of-household and insurance fields, and write the
 * changes back with UpdateRecord or Insert. Instances start with no record, so LoadPatientRecord,
 * or creation through LoadByGuarId, must come before any property is touched. Setting AddressId
 * also raises AddressHasChanged so callers can tell that an address move happened.
 */
using System.Collections.Generic;
using Rallato.Common.Patient;
using Rallato.Persist.Common;
using Rallato.PORep.FamilyFile;

namespace FamilyEdit.Data
{
    // this is a direct to DB component
    public class PatientRecDao : IPatientRecDao
    {
         private PatientRecord _patientRecord;

        public PatientRecDao()
        {
        }

        public void LoadPatientRecord(int patId, IConnection con)
        {
            // Replaces the held record with one read by patient id on the given connection;
            // AddressHasChanged is not reset here.
            _patientRecord = new PatientRecord(patId, con);
        }

        public IPatientRecDao GetNewPatientRecDao()
        {
            // Returns an empty instance with no record; the caller must load one before using it.
            return new PatientRecDao();
        }

        public int AddressId
        {
            get
            {
                return  _patientRecord.AddressId; 
            }
            set
            {
                // The flag is raised on every set, even when the new id equals the old one, and it
                // is never cleared within this class.
                AddressHasChanged = true;
                _patientRecord.AddressId = value; 
            }
        }

        public bool AddressHasChanged { get; private set; }

        public int GuarId
        {
            get { return _patientRecord.GuarantorId; }
            set { _patientRecord.GuarantorId = value; }
        }

        public int FamilyId
        {
            get { return _patientRecord.FamilyId; }
            set { _patientRecord.FamilyId = value; }
        }

        /// <summary>
        /// IsHoH maps to the record's IsGuarantor, while IsHeadOfHouse below maps to a separate
        /// IsHeadOfHouse field; changing one does not change the other.
        /// </summary>
        public bool IsHoH
        {
            get { return _patientRecord.IsGuarantor; }
            set { _patientRecord.IsGuarantor = value; }
        }

        public bool IsHeadOfHouse
        {
            get
            {
                return _patientRecord.IsHeadOfHouse;
            }
            set
            {
                _patientRecord.IsHeadOfHouse = value;
            }
        }

        public int PrInsID
        {
            get { return _patientRecord.PrimInsuredId; }
            set { _patientRecord.PrimInsuredId = value; }
        }

        public int ScInsID
        {
            get { return _patientRecord.SecInsuredId; }
            set { _patientRecord.SecInsuredId = value; }
        }

        public ERelationToPatient PrInsRel
        {
            get { return _patientRecord.PrimInsRelation; }
            set { _patientRecord.PrimInsRelation = value; }
        }

        public ERelationToPatient ScInsRel
        {
            get { return _patientRecord.SecInsRelation; }
            set { _patientRecord.SecInsRelation = value; }
        }

        public int PrMedInsID
        {
            get { return _patientRecord.PrimMedInsuredId; }
            set { _patientRecord.PrimMedInsuredId = value; }
        }

        public int ScMedInsID
        {
            get { return _patientRecord.SecMedInsuredId; }
            set { _patientRecord.SecMedInsuredId = value; }
        }

        public ERelationToPatient PrMedInsRel
        {
            get { return _patientRecord.PrimMedInsRelation; }
            set { _patientRecord.PrimMedInsRelation = value; }
        }

        public ERelationToPatient ScMedInsRel
        {
            get { return _patientRecord.SecMedInsRelation; }
            set { _patientRecord.SecMedInsRelation = value; }
        }

        public string PrimProviderId
        {
            get { return _patientRecord.PrimProviderId; }
        }

        public int PatId
        {
            get { return _patientRecord.PatientId; }
            set { _patientRecord.PatientId = value; }
        }

        public EPatientAlert PatientAlert
        {
            get { return _patientRecord.PatientAlert; }
            set { _patientRecord.PatientAlert = value; }
        }

        public bool UpdateRecord(IConnection con)
        {
            // Returns the record's own success flag; changes made through the setters reach the
            // database only here or through Insert.
            return _patientRecord.Update(con);
        }

        public void Insert(IConnection con)
        {
            _patientRecord.Insert(con);
        }

        public List<IPatientRecDao> LoadByGuarId(int guarId, IConnection con)
        {
            var updatedPats = new List<IPatientRecDao>();
            // The family lookup takes the connection first and the guarantor id second, the
            // reverse of this method's parameters.
            var patInfoList = PatientRecord.LoadFamily(con, guarId);
            foreach (var patientInfoRecord in patInfoList)
            {
                // Each row gets its own instance, so every returned DAO starts with
                // AddressHasChanged false.
                IPatientRecDao pat = new PatientRecDao()
                                                       {
                                                           _patientRecord = patientInfoRecord
                                                       };
                updatedPats.Add(pat);
            }
            return updatedPats;
        }
    }
}
