/*
 * Exposes an archive context for inspection and a parameterless Archive operation.
 */
namespace Pelnero.Family.Business
{
	public interface IPatientArchivator
	{
		IPatientArchiveContext GetArchivationContext();
		void Archive();
	}
}
