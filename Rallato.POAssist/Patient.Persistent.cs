using Rallato.POAssist.Repository;
using Rallato.PORep.FamilyFile;

namespace Rallato.POAssist
{
    /// <summary>
    /// The patient's record in the practice database.
    /// </summary>
    public partial class Patient : IPersistentWrapper<PatientRecord>
    {
        public PatientRecord GetPersistent()
        {
            return new PatientRecord(PatientId);
        }
    }
}
