/*
 * Settings view that can also hand back its current view model.
 */
using Brivino.Gui.Mvvm;

namespace Pelnero.BillingStatements.Settings
{
    public interface IQuickBillSettingsUserControl : IView<QuickBillSettingsViewModel>
    {
        QuickBillSettingsViewModel GetViewModel();
    }
}
