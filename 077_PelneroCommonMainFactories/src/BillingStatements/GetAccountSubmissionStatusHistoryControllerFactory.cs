/*
 * Builds a GetAccountSubmissionStatusHistoryController through Ninject by pairing the history use
 * case with its DAO. These two mappings are all this method adds.
 */
using Pelnero.BillingStatements.DataAccess.Daos;
using Pelnero.BillingStatements.History;
using Brivino.Core;

namespace Pelnero.Common.Main.Factories.BillingStatements
{
	public class GetAccountSubmissionStatusHistoryControllerFactory : NinjectFactory<GetAccountSubmissionStatusHistoryController>, IFactory<GetAccountSubmissionStatusHistoryController>
	{
		protected override void Configure()
		{
			Kernel.Bind<IGetAccountSubmissionStatusHistoryUseCase>().To<GetAccountSubmissionStatusHistoryUseCase>();
			Kernel.Bind<IGetAccountSubmissionStatusHistoryDao>().To<GetAccountSubmissionStatusHistoryDao>();
		}
	}
}
