/*
 * Groups one provider's transaction lines with their totals. Both constructors start with an empty
 * Patients list, while Totals stays null until it is assigned.
 */
using System.Collections.Generic;

namespace Report.DailyProviderTransactions.Models
{
    public class ProviderTransaction
    {
        public ProviderTransaction()
        {
            Patients = new List<PatientTransaction>();
        }

        /// <summary>
        /// Runs the parameterless constructor first so that the Patients list exists.
        /// </summary>
        public ProviderTransaction(string id, bool isInactive)
            : this()
        {
            ProviderId = id;
            IsInactive = isInactive;
        }

        public string ProviderId { get; set; }
        public bool IsInactive { get; set; }
        public List<PatientTransaction> Patients { get; set; }
        public Totals Totals { get; set; }
        public bool IsAllTransactionsAreLateOrFinanceCharges { get; set; }
    }
}
