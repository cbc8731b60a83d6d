/*
 * Builds an EnableEStatementsController through Ninject, supplying the QuickBill service, the
 * account-settings DAO and the RSA class for IEncrypt. Any interface the controller's chain needs
 * that is mapped nowhere in the kernel makes resolution fail.
 */
using Pelnero.BillingStatements;
using Pelnero.BillingStatements.DataAccess;
using Pelnero.BillingStatements.DataAccess.Daos;
using Pelnero.BillingStatements.Entities.Daos;
using Pelnero.BillingStatements.Settings;
using Pelnero.BillingStatements.Submission;
using Brivino.Core;

namespace Pelnero.Common.Main.Factories.BillingStatements
{
	public class EnableEStatementsControllerFactory : NinjectFactory<EnableEStatementsController>, IFactory<EnableEStatementsController>
	{
		protected override void Configure()
		{
			Kernel.Bind<IQuickBillService>().To<QuickBillService>();
			Kernel.Bind<IQuickBillAccountSettingsDao>().To<QuickBillAccountSettingsDao>();
			Kernel.Bind<IEncrypt>().To<EncryptRsa>();
		}
	}
}
