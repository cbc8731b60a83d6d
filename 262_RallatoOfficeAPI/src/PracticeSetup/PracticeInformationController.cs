/*
 * Builds a practice information control and wires in a view model that holds the control, a setup
 * data object and the native wrapper.
 */
namespace Rallato.Office.API.PracticeSetup
{
	public static class PracticeInformationController
	{
		public static PracticeInformationControl MakeControl()
		{
			PracticeInformationControl pracInfoCtrl = new PracticeInformationControl();
			PracticeInformationViewModel viewModel = new PracticeInformationViewModel(pracInfoCtrl, new PracticeSetupDao(), new PracticeSetupPinvoker());
			pracInfoCtrl.ViewModel = viewModel;
			return pracInfoCtrl;
		}      
	}
}
