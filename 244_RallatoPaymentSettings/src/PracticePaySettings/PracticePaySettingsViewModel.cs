/*
 * View model for the Practice Pay tab. Its save command forwards to the embedded
 * WorldpaySettingsViewModel and copies back that model's registration status, which
 * PracticePaySettingsUseCase.Save reads afterwards.
 */
using Rallato.Common.Mvvm;
using Rallato.WorldpaySettings;
using Brivino.Gui.Mvvm;
using System.Windows.Input;

namespace Rallato.PaymentSettings.PracticePaySettings
{
	public class PracticePaySettingsViewModel : BaseViewModel
    {
		private ICommand saveCommand;

		public PracticePaySettingsViewModel(IInvoker invoker, ICommandFactory commandFactory)
			: base(invoker)
		{
			CommandFactory = commandFactory;
		}
        public PracticePaySettingsViewModel() : base(null) { }

        public WorldpaySettingsViewModel WorldpaySettingsViewModel { get; set; }

		/// <summary>
		/// Created once on first read. WorldpaySettingsViewModel must be set before the command
		/// runs, as PracticePaySettingsPresenter does.
		/// </summary>
		public ICommand SaveCommand => saveCommand ??
					(saveCommand = CommandFactory.Make<SaveWorldpayParameters>(Save));

		private void Save(SaveWorldpayParameters parameters)
		{

			WorldpaySettingsViewModel.SaveCommand.Execute(parameters);
			WorldpayRegistrationStatus = WorldpaySettingsViewModel.RegistrationStatus;
		}

		public RegistrationStatus WorldpayRegistrationStatus { get; set; }
	}
}
