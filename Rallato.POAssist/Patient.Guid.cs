using Rallato.PORep.ViewBasedClasses;

namespace Rallato.POAssist
{
    public partial class Patient
    {
        /// <summary>The patient whose GUID (admin.v_patient's patient_guid) this is; an unknown GUID gives an invalid patient.</summary>
        public Patient(string patientGuid)
            : this(new v_Patient(patientGuid).Patient_id)
        {
        }
    }
}
