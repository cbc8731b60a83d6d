/*
 * Status contract holding left-aligned text and a total, advanced by Increment.
 */
namespace Pelnero.BillingStatements
{
    public interface IMultiStatus
    {
        string LeftAlignedText { get; set; }
        int Total { get; set; }
        void Increment(int count);
    }
}
