/*
 * Assigned to FeatureFlipperController.Factory, its Make replaces the default controller
 * construction.
 */
namespace FeatureFlipper.Interfaces
{
    public interface IFeatureFlipperControllerFactory
    {
        IFeatureFlipperController Make();
    }
}
