/*
 * Extension codes, with 0 marking an invalid extension.
 */
namespace Rallato.Common
{
	public enum EPelneroExtension : int
	{
		InvalidExtension = 0,
		pelneRolink = 1,
		ContinuingCare = 2,
		SendMessages = 3,
		Prescriptions = 4,
		PatientAlerts = 5
	}
}
