/*
 * Builds a GetStatementColorController through Ninject. The QuickBill account-settings DAO is the
 * only interface mapping this method adds.
 */
using Pelnero.BillingStatements.DataAccess.Daos;
using Pelnero.BillingStatements.Entities.Daos;
using Pelnero.BillingStatements.Settings;
using Brivino.Core;

namespace Pelnero.Common.Main.Factories.BillingStatements
{
	public class GetStatementColorControllerFactory : NinjectFactory<GetStatementColorController>, IFactory<GetStatementColorController>
	{
		protected override void Configure()
		{
			Kernel.Bind<IQuickBillAccountSettingsDao>().To<QuickBillAccountSettingsDao>();
		}
	}
}
