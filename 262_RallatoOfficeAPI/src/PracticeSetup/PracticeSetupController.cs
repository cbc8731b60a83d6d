/*
 * Opens practice setup by handing off to the setup form's Launch.
 */
namespace Rallato.Office.API.PracticeSetup
{
	public static class PracticeSetupController
	{
		public static void Launch()
		{
			PracticeSetupForm.Launch();
		}
	}
}
