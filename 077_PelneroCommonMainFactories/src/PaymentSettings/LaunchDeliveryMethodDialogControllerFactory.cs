/*
 * Supplies Ninject bindings for a LaunchDeliveryMethodDialogController: the WPF delivery method
 * view, the command factory, database-backed options, and QuickBill settings and account settings.
 */
using Pelnero.BillingStatements.DataAccess.Daos;
using Pelnero.BillingStatements.DeliveryMethodDialog;
using Pelnero.BillingStatements.Entities.Daos;
using Rallato.Common;
using Rallato.Common.Mvvm;
using Rallato.Common.QuickBill;
using Rallato.OptionProvider.Services;
using Rallato.PaymentSettings.UI;
using Brivino.Core;
using Brivino.Gui.Mvvm;

namespace Pelnero.Common.Main.Factories.PaymentSettings
{
    public class LaunchDeliveryMethodDialogControllerFactory : NinjectFactory<LaunchDeliveryMethodDialogController>, IFactory<LaunchDeliveryMethodDialogController>
    {
        protected override void Configure()
        {
            Kernel.Bind<IDeliveryMethodView>().To<DeliveryMethodView>();
            Kernel.Bind<ICommandFactory>().To<CommandFactoryWpf>();
            // The options provider is the database-backed implementation, so QuickBill settings
            // resolved here read options from the database.
            Kernel.Bind<IOptionsProviderService>().To<DBOptionsProviderService>();
            Kernel.Bind<IQuickBillSettingsService>().To<QuickBillSettingsService>();
            Kernel.Bind<IQuickBillAccountSettingsDao>().To<QuickBillAccountSettingsDao>();
        }
    }
}
