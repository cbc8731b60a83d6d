/*
 * Builds a PracticePaySettingsController from a PracticePay user control and a Worldpay user
 * control. Configure binds the Worldpay settings controller, the module controller and the data
 * services credentials DAO. Make takes only the credentials DAO from the kernel and builds the use
 * case and controller directly.
 */
using Rallato.Common.Mvvm;
using Rallato.PaymentImport.DataAccess;
using Rallato.PaymentImport.Entities.Daos;
using Rallato.PaymentSettings.Entities;
using Rallato.PaymentSettings.PracticePaySettings;
using Rallato.WorldpaySettings;
using Brivino.Core;
using Brivino.Gui.Mvvm;
using Ninject;

namespace Pelnero.Common.Main.Factories.PaymentSettings
{
    public class PracticePaySettingsControllerFactory : NinjectFactory<PracticePaySettingsController>, IFactory<PracticePaySettingsController>, IPracticePaySettingsControllerFactory
    {
        protected override void Configure()
        {
            Kernel.Bind<IWorldpaySettingsController>().To<WorldpaySettingsController>();
            Kernel.Bind<IPaymentSettingsModuleController>().To<PracticePaySettingsController>();
            Kernel.Bind<IDataServicesCredentialsDao>().To<DataServicesCredentialsDao>();
        }

        /// <summary>
        /// Both user controls go straight to the use case. PrepareFactory runs before the
        /// credentials DAO is resolved.
        /// </summary>
        public PracticePaySettingsController Make(IPracticePaySettingsUserControl practicePaySettingsUserControl, IWorldpaySettingsUserControl worldpaySettingsUserControl)
        {
            PrepareFactory();
            IDataServicesCredentialsDao dataServicesCredentialsDao = Kernel.Get<IDataServicesCredentialsDao>();

            // The command factory is created here rather than resolved.
            return new PracticePaySettingsController(new PracticePaySettingsUseCase(practicePaySettingsUserControl, 
                worldpaySettingsUserControl,
                dataServicesCredentialsDao, 
                new CommandFactoryWpf()));
        }
    }
}
