using Rallato.Common.Helpers;
using Rallato.Common.Misc;
using FeatureFlipper.Interfaces;

namespace FeatureFlipper.Controllers
{
    public class FeatureFlipperController : IFeatureFlipperController
    {
        // Enables tests to easily override produce their own flipper or null if they want the default
        public static IFeatureFlipperControllerFactory Factory { get; set; }

        /// <summary>
        /// Returns the injected factory's controller when one is set, otherwise a new default
        /// controller.
        /// </summary>
        public static IFeatureFlipperController Make()
        {
            if (Factory != null) return Factory.Make();
            return new FeatureFlipperController();
        }



        // Allows the test to override and return a (mocked) use case to verify controller is calling
        // use case properly.
        public static IFeatureFlipperHelper FeatureFlipperUseCase { get; set; }

        // Allows the test to override and return a (mocked) DAO to verify the use case
        // is calling the database layer correctly.
        public static IFeatureFlipperDao FeatureFlipperDao { get; set; }


        #region Interface Implementations

        public bool IsDatabaseFeatureEnabled(string featureSetting)
        {
            return MakeHelper().IsFeatureFlipperEnabled(featureSetting, EFeatureFlipperType.Database);
        }

        public bool IsWorkstationFeatureEnabled(string featureSetting)
        {
            return MakeHelper().IsFeatureFlipperEnabled(featureSetting, EFeatureFlipperType.Workstation);
        }

        /// <summary>
        /// True enables and false disables; there is no reset path through the controller.
        /// </summary>
        public void SetDatabaseFeature(string featureSetting, bool enabledFlag)
        {
            var useCase = MakeHelper();
            if (enabledFlag)
            {
                useCase.EnableFeatureFlipper(featureSetting, EFeatureFlipperType.Database);
            }
            else
            {
                useCase.DisableFeatureFlipper(featureSetting, EFeatureFlipperType.Database);
            }
        }

        public void SetWorkstationFeature(string featureSetting, bool enabledFlag)
        {
            var uc = MakeHelper();
            if (enabledFlag)
            {
                uc.EnableFeatureFlipper(featureSetting, EFeatureFlipperType.Workstation);
                
            }
            else
            {
                uc.DisableFeatureFlipper(featureSetting, EFeatureFlipperType.Workstation);
            }
        }

        #endregion


        /// <summary>
        /// Lazily creates and caches the DAO and use case in static properties, so every controller
        /// instance shares them. A use case set beforehand is returned as is and ignores
        /// FeatureFlipperDao. Set either property to null to have it rebuilt on the next call.
        /// </summary>
        protected virtual IFeatureFlipperHelper MakeHelper()
        {
            // The DAO must be created first because a new use case captures whichever DAO is
            // current.
            if (FeatureFlipperDao == null)
            {
                FeatureFlipperDao = new FeatureFlipperDao();
            }

            if (FeatureFlipperUseCase == null)
            {
                FeatureFlipperUseCase = new FeatureFlipperHelperUseCase(FeatureFlipperDao);
            }
            return FeatureFlipperUseCase;
        }




    }
}
