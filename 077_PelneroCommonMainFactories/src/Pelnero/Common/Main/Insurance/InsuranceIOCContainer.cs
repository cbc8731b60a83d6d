/*
 * Installs the insurance factories into the static Factory properties of their controllers and
 * presenter, guarded by a static flag so that this happens only on the first Initialize that
 * completes. Callers run Initialize before making controllers through those properties.
 */
using Pelnero.Common.Main.Insurance.Factories;
using Rallato.Common.Mvvm;
using Brivino.Gui.Mvvm;
using InsuranceCoverage.Controllers;
using InsuranceCoverage.Presenters;

namespace Pelnero.Common.Main.Insurance
{
    public class InsuranceIOCContainer
    {
        private static bool _initialized;

        public static void Initialize()
        {
            if (!_initialized)
            {
                InitializeInsuranceFactories();
                // The flag is set only after every factory is assigned, so if an assignment
                // throws, the next Initialize call tries again.
                _initialized = true;
            }
        }

        private static void InitializeInsuranceFactories()
        {
            LaunchContinuingCareController.Factory = new LaunchContinuingCareControllerFactory();
            DisplayMessageBoxPresenter.Factory = new DisplayMessageBoxPresenterFactory();
            ParticipatingProviderController.Factory = new ParticipatingProviderControllerFactory();
            SaveParticipatingProvidersController.Factory = new SaveParticipatingProvidersControllerFactory();
            // An existing CommandFactory is kept; a new one is created only when none has been
            // set.
            if (BaseViewModel.CommandFactory == null)
            {
                BaseViewModel.CommandFactory = new CommandFactory();
            }
        }
    }
}
