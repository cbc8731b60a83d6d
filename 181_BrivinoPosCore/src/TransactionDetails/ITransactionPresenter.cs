/*
 * Declares a single parameterless Refresh with no return value.
 */
namespace Brivino.Pos.Core.TransactionDetails
{
    public interface ITransactionPresenter
    {
        void Refresh();
    }
}
