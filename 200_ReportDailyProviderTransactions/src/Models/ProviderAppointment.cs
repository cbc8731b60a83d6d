/*
 * Groups one provider's appointment rows; Patients is not created here and stays null until it is
 * assigned.
 */
using System.Collections.Generic;

namespace Report.DailyProviderTransactions.Models
{
    public class ProviderAppointment
    {
        public bool IsInactive { get; set; }
        public string ProviderId { get; set; }
        public List<PatientAppointment> Patients { get; set; }
    }
}
