/*
 * Resolves the delete-payment controller through its interface. Unlike the factories that request
 * a concrete class, the IDeletePaymentController binding below is exactly what Make returns.
 * Configure also binds the delete-payment service, the payment and receipt DAOs and a transaction
 * presenter, and loads the message and permissions modules.
 */
using Pelnero.DorroRix.Core.DeletePayment;
using Rallato.AccountAPI.Payment.Standard_and_Split.Business;
using Brivino.Core;
using Brivino.Pos.Core.CreditCardTransactionReceipt;
using Brivino.Pos.Core.Purchase;
using Brivino.Pos.Core.TransactionDetails;
using Pelnero.DorroRix.DataAccess;
using Pelnero.Finance.Core;
using Pelnero.Finance.DataAccess;
using Pelnero.Common.Main.Factories.Bindings;
using Ninject;
using Ninject.Modules;

namespace Pelnero.Common.Main.Factories
{
	public class DeletePaymentControllerFactory : NinjectFactory<IDeletePaymentController>, IFactory<IDeletePaymentController>
	{
		protected override void Configure()
		{
			Kernel.Load(new INinjectModule[] { new MessagePresenterBindings() });
			Kernel.Load(new INinjectModule[] { new PermissionsServiceBindings() });
			Kernel.Bind<IDeletePaymentController>().To<DeletePaymentController>();
			Kernel.Bind<IPaymentDao>().To<PaymentDao>();
			Kernel.Bind<ITransactionPresenter>().To<TransactionPresenter>();
			Kernel.Bind<ICreditCardReceiptDao>().To<CreditCardReceiptDao>();
			Kernel.Bind<IDeletePaymentService>().To<DeletePaymentService>();
		}
	}
}
