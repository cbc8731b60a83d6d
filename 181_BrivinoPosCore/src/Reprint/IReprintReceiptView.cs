using Brivino.Gui.Mvvm;

namespace Brivino.Pos.Core.Reprint
{
    /// <summary>
    /// View that previews a receipt and offers to reprint it.
    /// </summary>
    public interface IReprintReceiptView : IView<ReprintReceiptViewModel>
    {
    }
}
