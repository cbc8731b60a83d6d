/*
 * Stores flag values as integers, keyed by name. The use case treats only a read of 1 as enabled.
 */
namespace FeatureFlipper.Interfaces
{
	public interface IFeatureFlipperDao
	{
		void SetRallatoDataInt(string key, int value);

		int GetRallatoDataInt(string key);

		void SetRegistryInt(string key, int value);

		int GetRegistryInt(string key);

		int GetDBFeatureEnabled(string key);

		void SetDbFeature(string key, short setEnabled);
	}
}
