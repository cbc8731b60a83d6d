using Brivino.Gui.Mvvm;

namespace Brivino.Pos.Core.ReceiptDetail
{
    /// <summary>
    /// View that shows a card receipt's details and the void or refund choice.
    /// </summary>
    public interface IReceiptDetailView : IView<ReceiptDetailViewModel>
    {
    }
}
