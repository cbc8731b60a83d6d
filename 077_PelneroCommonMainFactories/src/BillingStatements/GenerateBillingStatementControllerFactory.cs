/*
 * Builds a GenerateBillingStatementController through Ninject, mapping the generate-settings DAO,
 * the generate use case, its presenter and the submission view. Each of the four interfaces has
 * exactly one binding here, so none of them is ambiguous to resolve.
 */
using Pelnero.BillingStatements.DataAccess.Daos;
using Pelnero.BillingStatements.Entities.Daos;
using Pelnero.BillingStatements.Generate;
using Pelnero.BillingStatements.UI;
using Brivino.Core;

namespace Pelnero.Common.Main.Factories.BillingStatements
{
	public class GenerateBillingStatementControllerFactory : NinjectFactory<GenerateBillingStatementController>, IFactory<GenerateBillingStatementController>
	{
		protected override void Configure()
		{
			Kernel.Bind<IGenerateBillingSettingsDao>().To<GenerateBillingSettingsDao>();
			Kernel.Bind<IGenerateBillingStatementUseCase>().To<GenerateBillingStatementUseCase>();
			Kernel.Bind<IGenerateBillingStatementPresenter>().To<GenerateBillingStatementPresenter>();
			Kernel.Bind<IBillingStatementSubmissionView>().To<BillingStatementSubmissionView>();
		}
	}
}
