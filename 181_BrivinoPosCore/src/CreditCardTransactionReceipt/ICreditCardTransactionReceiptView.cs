using Brivino.Gui.Mvvm;

namespace Brivino.Pos.Core.CreditCardTransactionReceipt
{
    /// <summary>
    /// View that shows the receipt of a card transaction.
    /// </summary>
    public interface ICreditCardTransactionReceiptView : IView<CreditCardTransactionReceiptViewModel>
    {
    }
}
