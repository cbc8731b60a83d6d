/*
 * Runs the Practice Pay tab. Execute loads the stored credentials and creates a
 * WorldpaySettingsController that loads them into the shared WorldpaySettingsUserControl. It then
 * presents the tab with those credentials as its data id. HasUnsavedChanges relies on the
 * controller built in Execute, so Execute must run before it. Save goes through the tab's view
 * model.
 */
using Rallato.PaymentImport.Entities.Daos;
using Rallato.WorldpaySettings;
using Rallato.Common.Mvvm;
using Brivino.Gui.Mvvm;

namespace Rallato.PaymentSettings.PracticePaySettings
{
	public class PracticePaySettingsUseCase
    {
		private readonly IPracticePaySettingsUserControl practicePaySettingsUserControl;
		private readonly IWorldpaySettingsUserControl worldPaySettingsView;
		private readonly IDataServicesCredentialsDao dataServicesCredentialsDao;
		private WorldpaySettingsController worldpaySettingsController;
		private ICommandFactory commandFactory;

		public PracticePaySettingsUseCase(IPracticePaySettingsUserControl practicePaySettingsUserControl, IWorldpaySettingsUserControl worldPaySettingsView, IDataServicesCredentialsDao dataServicesCredentialsDao, ICommandFactory commandFactory)
		{
			this.practicePaySettingsUserControl = practicePaySettingsUserControl;
			this.worldPaySettingsView = worldPaySettingsView;
            this.dataServicesCredentialsDao = dataServicesCredentialsDao;
			this.commandFactory = commandFactory;
		}

		public void Execute()
		{
			// A null factory is swapped for a WPF one before the presenter needs it.
			if (commandFactory == null)
			{
				commandFactory = new CommandFactoryWpf();
			}
            var barclaycardSettings = dataServicesCredentialsDao.Load();
            // A new controller is created on every Execute, so the unsaved-change check always
            // follows the latest load.
            worldpaySettingsController = WorldpaySettingsController.Factory.Make(worldPaySettingsView, practicePaySettingsUserControl);
            worldpaySettingsController.LoadSettings(barclaycardSettings);
			var p = new PracticePaySettingsPresenter(practicePaySettingsUserControl, commandFactory);
			p.Present(worldPaySettingsView.GetViewModel(), barclaycardSettings);
		}

        public bool HasUnsavedChanges()
        {
            return worldpaySettingsController.HasUnsavedChanges();
        }

        public bool Save()
        {
            var viewModel = practicePaySettingsUserControl.GetViewModel();
            viewModel.SaveCommand.Execute(new SaveWorldpayParameters
            {
                WorldpaySettingsUserControl = worldPaySettingsView,
                ParentUserControl = practicePaySettingsUserControl
            });

            // Success is judged only by the registration status the save command left on the view
            // model; any other status counts as a failed save.
            return viewModel.WorldpayRegistrationStatus == RegistrationStatus.Success;
        }
    }
}
