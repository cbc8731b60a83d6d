/*
 * Options for printing, batching or sending a ledger item electronically.
 */
namespace Rallato.PORep.Ledger
{
    public enum EDirectPrintOption
    {
        Print = 0,
        Batch = 1,
        SendRealTimeElectronically = 2,
        SendElectronically = 3
    }
}
