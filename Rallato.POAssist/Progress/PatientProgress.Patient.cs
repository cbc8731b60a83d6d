namespace Rallato.POAssist.Progress
{
    public partial class PatientProgress
    {
        private Patient _patient;

        /// <summary>The patient whose progress this is, read on first use.</summary>
        public Patient Patient
        {
            get
            {
                if (_patient == null || _patient.PatientId != _patientId)
                    _patient = new Patient(_patientId);
                return _patient;
            }
        }
    }
}
