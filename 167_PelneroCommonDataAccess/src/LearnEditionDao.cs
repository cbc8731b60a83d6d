/*
 * Answers the learn-edition check by delegating to the static LearningEditionService.
 */
using Rallato.Shared.Legacy;

namespace Pelnero.Common.DataAccess
{
	public class LearnEditionDao : ILearnEditionDao
	{
		public bool Execute()
		{
			return LearningEditionService.IsLearnEdition();
		}
	}
}
