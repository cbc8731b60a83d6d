/*
 * Declares the settings view contract, which combines the listed view interfaces and adds a method
 * for getting its WorldpaySettingsViewModel.
 */
using Brivino.Gui.Mvvm;

namespace Rallato.WorldpaySettings
{
    public interface IWorldpaySettingsUserControl : IView<WorldpaySettingsViewModel>, IViewable<WorldpaySettingsViewModel>, IClosable, IInvoker
    {
        WorldpaySettingsViewModel GetViewModel();

    }
}
