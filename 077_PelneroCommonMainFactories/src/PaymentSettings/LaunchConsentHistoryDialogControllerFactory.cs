/*
 * Supplies the Ninject bindings needed to build a LaunchConsentHistoryDialogController: the WPF
 * consent history view and command factory, plus journal and connection DAOs.
 */
using Pelnero.BillingStatements.DataAccess.Daos;
using Pelnero.BillingStatements.DeliveryMethodDialog;
using Pelnero.BillingStatements.Entities.Daos;
using Pelnero.DataAccess.Faircom;
using Rallato.Common.Mvvm;
using Rallato.PaymentSettings.UI;
using Rallato.Persist.Common;
using Brivino.Core;
using Brivino.Gui.Mvvm;

namespace Pelnero.Common.Main.Factories.PaymentSettings
{
    public class LaunchConsentHistoryDialogControllerFactory : NinjectFactory<LaunchConsentHistoryDialogController>, IFactory<LaunchConsentHistoryDialogController>
    {
        protected override void Configure()
        {
            // Each binding maps an interface to one concrete class. With no scope set, Ninject
            // creates a new instance per resolution.
            Kernel.Bind<IConsentHistoryView>().To<ConsentHistoryView>();
            Kernel.Bind<ICommandFactory>().To<CommandFactoryWpf>();
            Kernel.Bind<IJournalDao>().To<JournalDao>();
            Kernel.Bind<IConnectionDao>().To<ConnectionDao>();
        }
    }
}
