namespace Report.Common.Models
{
    public interface IClaim
    {
        /// <summary>
        /// Defines if a claim has any payment that was committed against
        /// this claim but the claim still remains unpaid.
        /// </summary>
        bool PartiallyPaid { get; set; }
    }
}
