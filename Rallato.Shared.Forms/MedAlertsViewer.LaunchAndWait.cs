using Rallato.POAssist;

namespace Rallato.Shared.Forms
{
    public partial class MedAlertsViewer
    {
        /// <summary>Shows the patient's health history items and returns once the window is closed (nothing for no patient).</summary>
        public static void LaunchAndWait(Patient patient)
        {
            if (patient != null)
                Launch(patient.PatientId);
        }
    }
}
