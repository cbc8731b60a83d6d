/*
 * Declares one editing call that receives an IDataId, an IInvoker, and both the settings presenter
 * and the merchant settings presenter.
 */
using Brivino.Core.Entities;
using Brivino.Gui.Mvvm;

namespace Brivino.Pos.Core.Settings
{
    public interface ISettingsUseCase
    {
        void EditDorroRixSettings(IDataId dataId, IInvoker invoker, ISettingsPresenter settingsPresenter,
            IMerchantSettingsPresenter merchantSettingsPresenter);
    }
}
