using Rallato.PORep.FamilyFile;

namespace Rallato.POAssist
{
    public partial class Patient
    {
        /// <summary>Selects the patient of the family-file record.</summary>
        public void Select(PatientRecord record)
        {
            Select(record.PatientId);
        }
    }
}
