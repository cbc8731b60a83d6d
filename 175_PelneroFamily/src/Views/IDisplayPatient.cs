/*
 * Minimal display data for a patient: a name and a guarantor flag.
 */
namespace Pelnero.Family.Views
{
	public interface IDisplayPatient
	{
		string DisplayName { get; }
		bool IsGuarantor { get; }
	}
}
