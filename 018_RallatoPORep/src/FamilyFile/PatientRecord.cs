using System;
using System.Linq;
using Rallato.Persist;
using Rallato.Persist.Common;

namespace Rallato.PORep.FamilyFile
{
    /// <summary>
    /// A patient row; a family is the patients that share a guarantor.
    /// </summary>
    [TableMapping("Patient")]
    [DefineFilter(SELBY_GUARID, "GuarId = ?", "@GuarId")]
    [DefineFilter(SELBY_GUID, "PatGUID = ?", "@PatGUID")]
    public partial class PatientRecord : Persistent
    {
        private const string SELBY_GUARID = "SelectByGuarId";
        private const string SELBY_GUID = "SelectByPatGUID";
        private int _patientId;
        private int _guarantorId;
        private string _lastName;
        private string _firstName;

        public PatientRecord() { }

        public PatientRecord(int patientId) => Load<PatientRecord>(patientId);

        public PatientRecord(int patientId, IConnection con) => Load<PatientRecord>(patientId, con);

        [ColumnMapping("PatId"), AutoNumber]
        public int PatientId
        {
            get => _patientId;
            set
            {
                if (_patientId != value)
                {
                    KeyValueChanged = true;
                    Dirty = true;
                    _patientId = value;
                }
            }
        }

        [ColumnMapping("GuarId")]
        public int GuarantorId
        {
            get => _guarantorId;
            set
            {
                if (_guarantorId != value)
                {
                    Dirty = true;
                    _guarantorId = value;
                }
            }
        }

        [ColumnMapping("LastName")]
        public string LastName
        {
            get => _lastName;
            set
            {
                if (_lastName != value)
                {
                    Dirty = true;
                    _lastName = value;
                }
            }
        }

        [ColumnMapping("FirstName")]
        public string FirstName
        {
            get => _firstName;
            set
            {
                if (_firstName != value)
                {
                    Dirty = true;
                    _firstName = value;
                }
            }
        }

        [ColumnMapping("IsGuar")]
        public bool IsGuarantor { get; set; }

        private string _primProviderId;

        /// <summary>A change marks the record dirty, so that Update writes it (262's provider inactivation).</summary>
        [ColumnMapping("ProvId1")]
        public string PrimProviderId
        {
            get { return _primProviderId; }
            set { if (_primProviderId != value) { Dirty = true; _primProviderId = value; } }
        }

        [ColumnMapping("AddrId")]
        public int AddressId { get; set; }

        [ColumnMapping("BirthDate")]
        public DateTime BirthDate { get; set; }

        [ColumnMapping("FirstVisit")]
        public DateTime FirstVisit { get; set; }

        [ColumnMapping("PatGUID")]
        public string GuidId { get; set; }

        public static EntityCollection<PatientRecord> LoadFamily(int guarantorId) => EntityCollection<PatientRecord>.LoadByFilter(SELBY_GUARID, guarantorId);

        public static EntityCollection<PatientRecord> LoadFamily(IConnection con, int guarantorId) => EntityCollection<PatientRecord>.LoadByFilter(con, SELBY_GUARID, guarantorId);

        /// <summary>The patient with this GUID; an unknown GUID gives an empty record (patient id 0).</summary>
        public static PatientRecord GetByPatientGUID(string patientGuid) => EntityCollection<PatientRecord>.LoadByFilter(SELBY_GUID, patientGuid).FirstOrDefault() ?? new PatientRecord();
    }
}
