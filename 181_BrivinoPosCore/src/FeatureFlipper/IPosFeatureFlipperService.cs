/*
 * Declares a service contract of boolean checks. Unlike the DAO, it takes a PosProvider and
 * answers with a bool instead of returning the provider.
 */
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.FeatureFlipper
{
    public interface IPosFeatureFlipperService
    {
        bool PosProviderIs(PosProvider posProvider);
        bool IsDorroRixFeatureAvailable();
        bool IsDorroRixVoidFeatureAvailable();
        bool IsDorroRixRefundFeatureAvailable();
        bool IsDorroRixSaveCardFeatureAvailable();
        bool IsDorroRixReprintFeatureAvailable();
        bool IsDorroRixPaymentAgreementFeatureAvailable();
    }
}
