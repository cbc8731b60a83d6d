/*
 * Declares the learn-edition check that FeatureFlipperDao answers through the LearnEditionServices
 * factory.
 */
namespace Pelnero.Common.DataAccess
{
	public interface ILearnFeatureFlipperDao
	{
		#region Public Methods

		bool IsLearnEdition();

		#endregion Public Methods
	}
}
