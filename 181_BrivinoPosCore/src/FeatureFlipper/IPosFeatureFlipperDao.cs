/*
 * Declares a data-access contract that returns a PosProvider value and six parameterless boolean
 * checks, one for each DorroRix feature flag.
 */
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.FeatureFlipper
{
    public interface IPosFeatureFlipperDao
    {
        PosProvider GetPosProvider();
        bool IsDorroRixFeatureAvailable();
        bool IsDorroRixVoidFeatureAvailable();
        bool IsDorroRixRefundFeatureAvailable();
        bool IsDorroRixSaveCardFeatureAvailable();
        bool IsDorroRixReprintFeatureAvailable();
        bool IsDorroRixPaymentAgreementFeatureAvailable();
    }
}
