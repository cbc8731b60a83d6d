/*
 * Supplies Ninject bindings for a PaymentSettingsController: the WPF view and command factory,
 * user info, and feature flags.
 */
using Pelnero.BillingStatements.DataAccess.Daos;
using Pelnero.BillingStatements.Entities.Daos;
using Pelnero.BillingStatements.Settings;
using Pelnero.Common.DataAccess;
using Pelnero.DorroRix.DataAccess;
using Rallato.Common.Mvvm;
using Rallato.PaymentSettings;
using Rallato.PaymentSettings.UI;
using Rallato.Shared.Legacy;
using Brivino.Core;
using Brivino.Gui.Mvvm;
using Brivino.Pos.Core.FeatureFlipper;

namespace Pelnero.Common.Main.Factories.PaymentSettings
{
    public class PaymentSettingsControllerFactory : NinjectFactory<PaymentSettingsController>, IFactory<PaymentSettingsController>
    {
        protected override void Configure()
        {
            Kernel.Bind<IPaymentSettingsView>().To<PaymentSettingsView>();
            Kernel.Bind<ICommandFactory>().To<CommandFactoryWpf>();
            Kernel.Bind<IUserInfoDao>().To<UserInfoDao>();
            // FeatureFlipperDao backs both flipper interfaces, the PracticePay one and the POS
            // one.
            Kernel.Bind<IPracticePayFlipperDao>().To<FeatureFlipperDao>();
            Kernel.Bind<IPosFeatureFlipperDao>().To<FeatureFlipperDao>();
        }
    }
}
