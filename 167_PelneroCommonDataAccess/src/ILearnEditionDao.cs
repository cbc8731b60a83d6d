/*
 * Declares a single boolean check, which LearnEditionDao implements for the learn-edition test.
 */
namespace Pelnero.Common.DataAccess
{
	public interface ILearnEditionDao
	{
		bool Execute();
	}
}
