// Missing from the tree: the use-case contract that FeatureFlipperController calls.
using Rallato.Common.Misc;

namespace Rallato.Common.Helpers
{
    public interface IFeatureFlipperHelper
    {
        bool IsFeatureFlipperEnabled(string featureFlipperName, EFeatureFlipperType featureFlipperType);

        void EnableFeatureFlipper(string featureFlipperName, EFeatureFlipperType featureFlipperType);

        void DisableFeatureFlipper(string featureFlipperName, EFeatureFlipperType featureFlipperType);

        void ResetFeatureFlipperToDefault(string featureFlipperName, EFeatureFlipperType featureFlipperType);
    }
}
