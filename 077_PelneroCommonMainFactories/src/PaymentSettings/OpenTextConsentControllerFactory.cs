/*
 * Supplies Ninject bindings for an OpenTextConsentController: a consent display service and the
 * text message consent window.
 */
using Pelnero.BillingStatements.Settings;
using Rallato.PaymentSettings;
using Rallato.PaymentSettings.Entities;
using Rallato.PaymentSettings.UI;
using Brivino.Core;

namespace Pelnero.Common.Main.Factories.PaymentSettings
{
    public class OpenTextConsentControllerFactory : NinjectFactory<OpenTextConsentController>, IFactory<OpenTextConsentController>
    {
        protected override void Configure()
        {
            Kernel.Bind<IShowConsentService>().To<ShowConsentService>();
            Kernel.Bind<IElectronicStatementTextMessageConsentWindow>().To<ElectronicStatementTextMessageConsentWindow>();
        }
    }
}
