/*
 * Shows the Practice Pay tab. It tags the WorldpaySettingsViewModel with the data id it edits,
 * wraps it in a new PracticePaySettingsViewModel, and passes that to the tab control.
 */
using Rallato.Common.Mvvm;
using Rallato.WorldpaySettings;
using Brivino.Core.Entities;
using Brivino.Gui.Mvvm;

namespace Rallato.PaymentSettings.PracticePaySettings
{
	public class PracticePaySettingsPresenter
	{
		private readonly IPracticePaySettingsUserControl practicePaySettingsUserControl;
		private readonly ICommandFactory commandFactory;

		public PracticePaySettingsPresenter(IPracticePaySettingsUserControl practicePaySettingsUserControl, ICommandFactory commandFactory)
		{
			this.practicePaySettingsUserControl = practicePaySettingsUserControl;
			this.commandFactory = commandFactory;
		}

		public void Present(WorldpaySettingsViewModel worldpaySettingsViewModel, IDataId dataId)
		{
			// The data id is written onto the given view model itself, so any other holder of that
			// view model sees the change.
			worldpaySettingsViewModel.DataId = dataId;
			practicePaySettingsUserControl.View(new PracticePaySettingsViewModel(practicePaySettingsUserControl, commandFactory)
			{
				WorldpaySettingsViewModel = worldpaySettingsViewModel
			});
		}
	}
}
