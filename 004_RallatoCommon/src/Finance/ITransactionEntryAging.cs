/*
 * Ledger entry extended with a history flag, primary and secondary insurance paid amounts, and
 * material and lab costs.
 */
namespace Rallato.Common.Finance
{
    public interface ITransactionEntryAging : ITransactionEntry
    {
        bool History { get; }
        decimal AmtPrimInsPaid { get; }
        decimal AmtSecInsPaid { get; }
        decimal MaterialCost { get; }
        decimal LabExpense { get; }
    }
}
