/*
 * Declares the practice pay check, which FeatureFlipperDao answers from a stored integer flag.
 */
namespace Pelnero.Common.DataAccess
{
	public interface IPracticePayFlipperDao
	{
		#region Public methods

		bool IsPracticePayEnabled();

		#endregion Public methods
	}
}
