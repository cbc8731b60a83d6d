namespace Rallato.POAssist.DTOObjects
{
    public partial class PatientDTO
    {
        /// <summary>The patient's GUID (admin.patient's patguid), for partners that know the patient by it.</summary>
        public string PatientGUID { get; set; }
    }
}
