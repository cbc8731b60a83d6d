using System.Collections.Generic;
using Rallato.POAssist.Progress.Items;

namespace Rallato.POAssist.Progress.TxCases
{
    public partial class TreatmentCases
    {
        /// <summary>The patient's progress that read these cases.</summary>
        public PatientProgress Progress { get; private set; }

        public static TreatmentCases LoadByPatientId(int patientId, IEnumerable<ProcedureContainer> procedures, PatientProgress progress)
        {
            TreatmentCases cases = LoadByPatientId(patientId, procedures);
            cases.Progress = progress;
            return cases;
        }
    }
}
