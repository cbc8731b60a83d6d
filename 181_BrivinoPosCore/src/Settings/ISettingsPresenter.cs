/*
 * Declares presenting a SettingsModel through the given IInvoker and returns nothing.
 */
using Brivino.Gui.Mvvm;

namespace Brivino.Pos.Core.Settings
{
    public interface ISettingsPresenter
    {
        void PresentSettings(IInvoker invoker, SettingsModel settings);
    }
}
