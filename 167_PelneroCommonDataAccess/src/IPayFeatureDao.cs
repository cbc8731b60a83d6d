/*
 * Declares reading and setting a named pay feature's on/off state, as InsurancePayFeatureDao does.
 */
namespace Pelnero.Common.DataAccess
{
	public interface IPayFeatureDao
	{
		string PayFeatureName { get; }
		bool IsPayFeatureAvailable();
		void SetPayFeatureAvailableTo(bool setEnabled);
	}
}
