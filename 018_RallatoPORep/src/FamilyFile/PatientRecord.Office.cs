using Rallato.Persist;

namespace Rallato.PORep.FamilyFile
{
    /// <summary>
    /// The patient's secondary provider and social security number (262's provider inactivation reads and
    /// replaces them). A change marks the record dirty, so that Update writes it.
    /// </summary>
    public partial class PatientRecord
    {
        private string _secProviderId;

        [ColumnMapping("ProvId2")]
        public string SecProviderId
        {
            get { return _secProviderId; }
            set { if (_secProviderId != value) { Dirty = true; _secProviderId = value; } }
        }

        [ColumnMapping("SSN")]
        public string SSN { get; set; }
    }
}
