namespace Report.Common.Services
{
    /// <summary>
    /// We need a way to include initial balance amounts into the aging calculation
    /// </summary>
    public interface IAgingSourceInitialBalance
    {
        /// <summary>
        /// When true the bank fields carry preset bucket balances; the last bank gathers everything
        /// from 91 days on.
        /// </summary>
        bool IsInitialBalance { get; }

        decimal Bank0to30 { get; }

        decimal Bank31to60 { get; }

        decimal Bank61to90 { get; }

        decimal Bank91AndHigher { get; }
    }
}
