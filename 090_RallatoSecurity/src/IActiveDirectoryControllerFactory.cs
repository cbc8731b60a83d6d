/*
 * Declares Make, which supplies an IActiveDirectoryController to its callers.
 */
namespace Rallato.Security
{
	public interface IActiveDirectoryControllerFactory
	{
		IActiveDirectoryController Make();
	}
}
