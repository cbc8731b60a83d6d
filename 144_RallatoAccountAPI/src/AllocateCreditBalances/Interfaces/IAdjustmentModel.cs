/*
 * Defines the settable fields of one adjustment: patient, adjustment and guarantor ids, its date,
 * name, code, description, amount and provider.
 */
namespace Rallato.AccountAPI.AllocateCreditBalances.Interfaces
{
    using System;
    using Rallato.POAssist;

    public interface IAdjustmentModel
    {
        int PatId { get; set; }
        int AdjustmentId { get; set; }
        int GuarId { get; set; }
        DateTime Date { get; set; }
        string Name { get; set; }
        string Code { get; set; }
        string Description { get; set; }
        decimal Amount { get; set; }
        string Prov { get; set; }
    }
}
