/*
 * Read-only view of a prescription: drug, provider id, date, description and two flags.
 */
using System;

namespace Rallato.PORep.Rx
{
    public interface IPrescriptionData
    {
        string DrugName { get; }
        string ProviderId { get; }
        DateTime RxDate { get; }
        bool EPrescribeScript { get; }
        bool NotStandardRx { get; }
        string Description { get; }
    }
}
