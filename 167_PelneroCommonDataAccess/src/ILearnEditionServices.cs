/*
 * Declares the learn-edition query that LearnEditionServices answers through its injected DAO.
 */
namespace Pelnero.Common.DataAccess
{
	public interface ILearnEditionServices
	{
		bool IsLearnEdition();
	}
}
