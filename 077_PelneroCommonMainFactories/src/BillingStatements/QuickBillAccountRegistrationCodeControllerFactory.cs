/*
 * Builds a QuickBillAccountRegistrationCodeController through Ninject, mapping only the QuickBill
 * account-settings DAO. Any other interface dependencies of the controller need mappings elsewhere
 * in the kernel.
 */
using Pelnero.BillingStatements.DataAccess.Daos;
using Pelnero.BillingStatements.Entities.Daos;
using Pelnero.BillingStatements.Settings;
using Brivino.Core;

namespace Pelnero.Common.Main.Factories.BillingStatements
{
	public class QuickBillAccountRegistrationCodeControllerFactory : NinjectFactory<QuickBillAccountRegistrationCodeController>, IFactory<QuickBillAccountRegistrationCodeController>
	{
		protected override void Configure()
		{
			Kernel.Bind<IQuickBillAccountSettingsDao>().To<QuickBillAccountSettingsDao>();
		}
	}
}
