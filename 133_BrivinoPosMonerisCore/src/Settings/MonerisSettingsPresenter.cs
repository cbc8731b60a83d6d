/*
 * Builds a settings view model from the given model when Present is called and hands it out
 * through GetViewModel, which returns null until Present has run.
 */
using Brivino.Core;
using Brivino.Gui.Mvvm;
using Brivino.Pos.Core.Settings;

namespace Brivino.Pos.Moneris.Core.Settings
{
    public class MonerisSettingsPresenter : IMerchantSettingsPresenter
    {
        private MonerisMerchantSettingsViewModel viewModel;

        public void Present(IInvoker invoker, IMerchantSettingsModel merchantSettingsModel)
        {
            // The cast throws InvalidCastException when the settings model is of another type.
            viewModel = new MonerisMerchantSettingsViewModel(invoker, (MonerisSettingsModel)merchantSettingsModel);
        }

        public IMerchantSettingsViewModel GetViewModel()
        {
            return viewModel;
        }
    }
}
