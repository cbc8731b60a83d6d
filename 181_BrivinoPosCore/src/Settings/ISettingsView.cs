using Brivino.Gui.Mvvm;

namespace Brivino.Pos.Core.Settings
{
    /// <summary>
    /// View for the POS settings.
    /// </summary>
    public interface ISettingsView : IView<SettingsViewModel>
    {
    }
}
