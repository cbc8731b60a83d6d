/*
 * Exposes a readable step name, which every archive command supplies.
 */
namespace Pelnero.Family.Business.PatientArchive
{
	public interface IStepNameAware
	{
		string StepName { get; }
	}
}
