/*
 * Supplies Ninject bindings for a SaveDeliveryMethodController. It uses the same view, command
 * factory, database-backed options and QuickBill bindings as
 * LaunchDeliveryMethodDialogControllerFactory.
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
    public class SaveDeliveryMethodControllerFactory : NinjectFactory<SaveDeliveryMethodController>, IFactory<SaveDeliveryMethodController>
    {
        protected override void Configure()
        {
            Kernel.Bind<IDeliveryMethodView>().To<DeliveryMethodView>();
            Kernel.Bind<ICommandFactory>().To<CommandFactoryWpf>();
            // QuickBill settings resolved here read options through the database-backed provider.
            Kernel.Bind<IOptionsProviderService>().To<DBOptionsProviderService>();
            Kernel.Bind<IQuickBillSettingsService>().To<QuickBillSettingsService>();
            Kernel.Bind<IQuickBillAccountSettingsDao>().To<QuickBillAccountSettingsDao>();
        }
    }
}
