/*
 * Configures the kernel that resolves the controller for viewing a saved consent. The interface
 * maps to ViewSavedConsentController, alongside the practice settings DAO and the consent form
 * service, and no binding modules are loaded.
 */
namespace Pelnero.Common.Main.Factories
{
    using Pelnero.DataAccess.Faircom;
    using Pelnero.DorroRix.DataAccess;
    using Brivino.Core;
    using Brivino.Pos.Core.CreditCardManager;
    using Brivino.Pos.Core.TokenizeCreditCard;

    public class ViewSavedConsentControllerFactory : NinjectFactory<IViewSaveConsentController>, IFactory<IViewSaveConsentController>
    {
        protected override void Configure()
        {
            this.Kernel.Bind<IPracticeSettingsDao>().To<PracticeSettingsDao>();
            this.Kernel.Bind<IViewSaveConsentController>().To<ViewSavedConsentController>();
            this.Kernel.Bind<IConsentFormService>().To<ConsentFormService>();
        }   
    }
}
