/*
 * One row of a payment split; balance, estimate and pay amount are strings, not decimals.
 */
namespace Rallato.Common.Controls
{
    public interface ISplitPmtData
    {
        string ProvId { get; set; }
        string PatName { get; set; }
        int PatId { get; set; }
        string Balance { get; set; }
        string Estimate { get; set; }
        string PayAmt { get; set; }
    }
}
