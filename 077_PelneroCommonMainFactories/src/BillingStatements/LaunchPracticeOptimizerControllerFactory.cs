/*
 * Builds a LaunchPracticeOptimizerController through Ninject, mapping the options provider, a
 * message presenter, the permissions use case, the launch service and the data-services
 * credentials DAO.
 */
using Pelnero.BillingStatements.Entities.Daos;
using Pelnero.BillingStatements.PracticeOptimizer;
using Rallato.Common;
using Rallato.Common.Security;
using Rallato.OptionProvider.Services;
using Rallato.PaymentImport.DataAccess;
using Rallato.PaymentImport.Entities.Daos;
using Rallato.Shared.Legacy;
using Brivino.Core;
using Brivino.Core.Ui.WinForms;

namespace Pelnero.Common.Main.Factories.BillingStatements
{
	public class LaunchPracticeOptimizerControllerFactory : NinjectFactory<LaunchPracticeOptimizerController>, IFactory<LaunchPracticeOptimizerController>
	{
		protected override void Configure()
		{
			// Maps to DBOptionsProviderService, the same class the options-provider controller
			// factory binds to this interface.
			Kernel.Bind<IOptionsProviderService>().To<DBOptionsProviderService>();
			Kernel.Bind<IMessagePresenter>().To<MessagePresenter>();
			Kernel.Bind<IPermissionsUseCase>().To<PermissionsUseCase>();
			Kernel.Bind<ILaunchPracticeOptimizerService>().To<LaunchPracticeOptimizerService>();
			Kernel.Bind<IDataServicesCredentialsDao>().To<DataServicesCredentialsDao>();
		}
	}
}
