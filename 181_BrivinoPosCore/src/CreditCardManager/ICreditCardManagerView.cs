/*
 * Binds the card manager view to CreditCardManagerViewModel.
 */
using Brivino.Gui.Mvvm;

namespace Brivino.Pos.Core.CreditCardManager
{
    public interface ICreditCardManagerView : IView<CreditCardManagerViewModel>
    {}
}
