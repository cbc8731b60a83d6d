/*
 * Merchant settings view: Bind takes the view model, GetView returns the control.
 */
using System.Windows.Forms;
using Brivino.Pos.Core.Settings;

namespace Brivino.Pos.Gui.WinForms
{
    public interface IMerchantSettingsView
    {
        void Bind(IMerchantSettingsViewModel merchantSettingsViewModel);
        Control GetView();
    }
}
