/*
 * Builds an IPosFeatureFlipperService by hand, and every Make call gives a new
 * FeatureFlipperService its own new FeatureFlipperDao.
 */
using Pelnero.Common.DataAccess;
using Brivino.Pos.Core.FeatureFlipper;

namespace Pelnero.Common.Main.Factories
{
    public class FeatureFlipperServiceFactory : Brivino.Core.IFactory<IPosFeatureFlipperService>
    {
        public IPosFeatureFlipperService Make()
        {
            return new FeatureFlipperService(new FeatureFlipperDao());
        }
    }
}
