/*
 * Declares presenting a merchant settings model through an IInvoker, plus a getter for its
 * IMerchantSettingsViewModel.
 */
using Brivino.Gui.Mvvm;

namespace Brivino.Pos.Core.Settings
{
    public interface IMerchantSettingsPresenter
    {
        void Present(IInvoker invoker, IMerchantSettingsModel merchantSettingsModel);
        IMerchantSettingsViewModel GetViewModel();
    }
}
