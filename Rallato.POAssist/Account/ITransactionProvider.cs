namespace Rallato.POAssist.Account
{
    /// <summary>
    /// A provider that ledger transactions are posted to.
    /// </summary>
    public interface ITransactionProvider
    {
        string ProviderId { get; }
        string Name_LFM { get; }
        bool IsInactive { get; }
    }
}
