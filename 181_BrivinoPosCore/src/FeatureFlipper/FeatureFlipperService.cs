/*
 * Answers feature availability questions for the point of sale by reading flags from the injected
 * DAO. Each DorroRix sub-feature check also requires the main DorroRix flag, so turning that flag
 * off disables all of them. The payment agreement check also requires the save-card flag.
 * PosProviderIs compares the DAO's provider with the one given.
 */
using Brivino.Core;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.FeatureFlipper
{
    public class FeatureFlipperService : IPosFeatureFlipperService
    {
        public static IFactory<IPosFeatureFlipperService> Factory { get; set; }

        private readonly IPosFeatureFlipperDao featureFlipperDao;

        public FeatureFlipperService(IPosFeatureFlipperDao featureFlipperDao)
        {
            this.featureFlipperDao = featureFlipperDao;
        }

        public bool PosProviderIs(PosProvider posProvider)
        {
            return featureFlipperDao.GetPosProvider() == posProvider;
        }

        public bool IsDorroRixFeatureAvailable()
        {
            return featureFlipperDao.IsDorroRixFeatureAvailable();
        }

        /// <summary>
        /// The main flag is checked first, and &amp;&amp; skips the void flag's DAO call when the
        /// main flag is off.
        /// </summary>
        public bool IsDorroRixVoidFeatureAvailable()
        {
            return featureFlipperDao.IsDorroRixFeatureAvailable() &&
                featureFlipperDao.IsDorroRixVoidFeatureAvailable();
        }

        public bool IsDorroRixRefundFeatureAvailable()
        {
            return featureFlipperDao.IsDorroRixFeatureAvailable() &&
                featureFlipperDao.IsDorroRixRefundFeatureAvailable();
        }

        public bool IsDorroRixSaveCardFeatureAvailable()
        {
            return featureFlipperDao.IsDorroRixFeatureAvailable() &&
                featureFlipperDao.IsDorroRixSaveCardFeatureAvailable();
        }

        public bool IsDorroRixReprintFeatureAvailable()
        {
            return featureFlipperDao.IsDorroRixFeatureAvailable() &&
                featureFlipperDao.IsDorroRixReprintFeatureAvailable();
        }

        /// <summary>
        /// All three flags must be on. &amp;&amp; stops at the first false, so a DAO call after it
        /// is never made.
        /// </summary>
        public bool IsDorroRixPaymentAgreementFeatureAvailable()
        {
            return featureFlipperDao.IsDorroRixFeatureAvailable() &&
                   featureFlipperDao.IsDorroRixSaveCardFeatureAvailable() &&
                   featureFlipperDao.IsDorroRixPaymentAgreementFeatureAvailable();
        }
    }
}
