/*
 * Declares one call that takes an IDataId, an IInvoker and the merchant settings presenter to
 * drive.
 */
using Brivino.Core.Entities;
using Brivino.Gui.Mvvm;

namespace Brivino.Pos.Core.Settings
{
    public interface IMerchantSettingsUseCase
    {
        void Execute(IDataId dataId, IInvoker invoker, IMerchantSettingsPresenter merchantSettingsPresenter);
    }
}
