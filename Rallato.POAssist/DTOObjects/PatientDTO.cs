namespace Rallato.POAssist.DTOObjects
{
    /// <summary>A patient as the broker passes it: its id.</summary>
    public partial class PatientDTO : BasePOAssistDTO<Patient>
    {
        public PatientDTO()
        {
        }

        public PatientDTO(Patient patient)
        {
            PatientId = patient.PatientId;
        }

        public int PatientId { get; set; }
    }
}
