/*
 * Defines one row of the credit balance list: patient and provider identity, balance and guarantor
 * estimate, the adjustment with resulting new values, and inactive and archived flags.
 */
using Rallato.POAssist;

namespace Rallato.AccountAPI.AllocateCreditBalances.Interfaces
{
    public interface IFillListView
    {
        int PatientId { get; }

        string PatientName { get; }

        string PatientDisplayString { get; set; }

        string ProviderId { get; set; }

        decimal Balance { get; set; }

        decimal GuarEst { get; }

        decimal Adjustment { get; set; }

        decimal NewBalance { get; set; }

        decimal NewGuarEst { get; set; }

        bool Inactive { get; set; }

        string ProvIdString { get; set; }

        
        bool IsPatientArchived { get; set; }
        
    }
}
