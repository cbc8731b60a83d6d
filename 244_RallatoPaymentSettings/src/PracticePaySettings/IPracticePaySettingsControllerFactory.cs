/*
 * Builds a Practice Pay settings controller from its tab control and the shared
 * WorldpaySettingsControl.
 */
using Rallato.WorldpaySettings;

namespace Rallato.PaymentSettings.PracticePaySettings
{
	public interface IPracticePaySettingsControllerFactory
	{
		PracticePaySettingsController Make(IPracticePaySettingsUserControl practicePaySettingsUserControl, IWorldpaySettingsUserControl worldpaySettingsUserControl);
	}
}
