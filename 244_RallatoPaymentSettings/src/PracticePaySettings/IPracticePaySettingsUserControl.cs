/*
 * View contract for the Practice Pay tab, which exposes its view model through GetViewModel.
 */
using Rallato.WorldpaySettings;
using Brivino.Gui.Mvvm;

namespace Rallato.PaymentSettings.PracticePaySettings
{
	public interface IPracticePaySettingsUserControl : IView<PracticePaySettingsViewModel>
    {
		PracticePaySettingsViewModel GetViewModel();
    }
}
