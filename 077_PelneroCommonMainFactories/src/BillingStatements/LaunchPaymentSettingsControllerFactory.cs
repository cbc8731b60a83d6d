/*
 * Builds a LaunchPaymentSettingsController through Ninject, mapping the payment-settings
 * controller and view, a command factory, the user-info DAO and the feature-flipper DAO.
 */
using Pelnero.BillingStatements.DataAccess.Daos;
using Pelnero.BillingStatements.Settings;
using Pelnero.Common.DataAccess;
using Rallato.Common.Mvvm;
using Rallato.PaymentSettings;
using Rallato.PaymentSettings.Entities;
using Rallato.PaymentSettings.UI;
using Brivino.Core;
using Brivino.Gui.Mvvm;

namespace Pelnero.Common.Main.Factories.BillingStatements
{
		public class LaunchPaymentSettingsControllerFactory : NinjectFactory<LaunchPaymentSettingsController>, IFactory<LaunchPaymentSettingsController>
		{
			protected override void Configure()
			{
				Kernel.Bind<IPaymentSettingsController>().To<PaymentSettingsController>();
				Kernel.Bind<IPaymentSettingsView>().To<PaymentSettingsView>();
				// Uses CommandFactoryWpf, not the CommandFactory that the electronic-statements
				// factory binds to the same interface.
				Kernel.Bind<ICommandFactory>().To<CommandFactoryWpf>();
				Kernel.Bind<IUserInfoDao>().To<UserInfoDao>();
				Kernel.Bind<IPracticePayFlipperDao>().To<FeatureFlipperDao>();
			}
		}	
}
