/*
 * Wraps a patient loaded by id and builds display strings from it. Each string falls back to its
 * base text when the patient is null or not valid.
 */
using Rallato.POAssist;

namespace HealthHistoryAlerts
{
    public class HhAlertViewModel
    {
        public HhAlertViewModel(int patId)
        {
            this.CurrentPatient = new Patient(patId);
        }

        public Patient CurrentPatient { get; set; }

        public string PatientNameString
        {
            get
            {
                // An invalid or missing patient yields an empty name rather than null.
                var name = string.Empty;
                
                if (this.CurrentPatient != null && this.CurrentPatient.IsValid)
                {
                    name = this.CurrentPatient.Name_FML;
                }
                
                return name;
            }
        }

        public string DialogTitle
        {
            get
            {
                // Without a valid patient, the title stays as the bare prefix, ending in a dash
                // and a space.
                var title = "Health History Alerts - ";
                
                if (this.CurrentPatient != null && this.CurrentPatient.IsValid)
                {
                    title += this.CurrentPatient.Name_FML;
                }
                
                return title;
            }
        }
    }
}
