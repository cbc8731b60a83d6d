namespace Rallato.Common.Finance
{
    //defines which totals to calculate.
    public enum TotalsType : short
    {
        /// <summary>
        /// Goal is 10, leaving a gap after Closed.
        /// </summary>
        Current = 0,
        Closed = 1,
        Goal = 10
    }
}
