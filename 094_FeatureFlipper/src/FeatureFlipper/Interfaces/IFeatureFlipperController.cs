/*
 * The static helper calls this contract to read and set feature flags, with separate methods for
 * workstation and database flags.
 */
namespace FeatureFlipper.Interfaces
{
    public interface IFeatureFlipperController
    {
        bool IsWorkstationFeatureEnabled(string featureSetting);

        void SetWorkstationFeature(string featureSetting, bool enabledFlag);

        bool IsDatabaseFeatureEnabled(string featureSetting);

        void SetDatabaseFeature(string featureSetting, bool enabledFlag);
    }
}
