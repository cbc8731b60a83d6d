/*
 * Opens the application's three modal dialogs and turns each outcome into a plain return value: a
 * bool for credit allocation, a settings object or null for the filter window, and a patient model
 * or null for guarantor selection. The filter window is built in code around a settings view
 * model, which gets its unit of work, options provider and dialog launcher from the running
 * application object.
 */
using System.Windows;
using Rallato.AccountAPI.AllocateCreditBalances.View;
using Rallato.Common;
using Rallato.Common.Shared;
using Rallato.POAssist;
using Rallato.Shared.Forms;
using ProviderCreditBalancesManager.Business;
using ProviderCreditBalancesManager.Models;
using ProviderCreditBalancesManager.Views;

namespace ProviderCreditBalancesManager.ViewModels
{
	internal class DialogLauncher : IDialogLauncher
	{
		public bool LaunchAllocateCreditBalanceDialog(int guarantorId) {
			return AllocateCreditBalanceForm.Launch(null, guarantorId) == System.Windows.Forms.DialogResult.OK;
		}

		public IProviderCreditBalancesSettings LaunchFilterDialog(IProviderCreditBalancesSettings settings) {			
			var app = Application.Current as ProviderCreditBalancesManager.App;
			var settingsViewModel = new ProviderCreditBalancesSettingsViewModel(settings, app.UnitOfWork, app.OptionsProvider, app.DialogLauncher);
			bool? dialogResult = new Window {
				Title = "Provider Credit Balances Manager View",
				Owner = Application.Current.MainWindow,
				SizeToContent = SizeToContent.WidthAndHeight,
				ShowInTaskbar = false,
				WindowStartupLocation = WindowStartupLocation.CenterOwner,
				ResizeMode = ResizeMode.NoResize,
				Content = new SettingsView() {
					DataContext = settingsViewModel,
				}
			}.ShowDialog();
			// A window closed by any means other than a true dialog result returns null, so the
			// caller can keep its current settings.
			return dialogResult == true ? settingsViewModel.Settings : null;
		}

		public Models.Patient LaunchSelectGuarantorDialog() {
			var pelneroPatient = new Rallato.POAssist.Patient();
			bool isCanceled = false;
			SelectPatientForm.Launch(ref pelneroPatient, ref isCanceled, string.Empty, SelectPatientForm.SelectPatientFormFlavor.FlavorGuarantor, EPelneroModule.ProviderCreditBalanceUtility);

			// The choice is judged only by a nonzero PatientId; a zero id returns null.
			return pelneroPatient.PatientId != 0 ? new Models.Patient(pelneroPatient.GetPersistent()) : null;
		}
	}

}
