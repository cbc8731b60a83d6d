/*
 * Wraps an injected learn-edition DAO; IsLearnEdition and Execute both return that DAO's answer.
 * The static Factory is what FeatureFlipperDao calls, so it must be assigned before that check
 * runs.
 */
using Brivino.Core;

namespace Pelnero.Common.DataAccess
{
	public class LearnEditionServices : ILearnEditionServices
	{

		#region Properties

		private readonly ILearnEditionDao learnEditionDao;

		public static IFactory<LearnEditionServices> Factory { get; set; }

		#endregion Properties

		#region Constructor

		public LearnEditionServices(ILearnEditionDao learnEditionDao)
		{
			this.learnEditionDao = learnEditionDao;
		}

		#endregion Constructor

		#region Public Methods

		public bool IsLearnEdition()
		{
			return learnEditionDao.Execute();
		}

		public bool Execute()
		{
			return IsLearnEdition();
		}
		#endregion Public Methods

	}

}
