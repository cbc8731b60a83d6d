/*
 * Registers the Ninject bindings a QuickBillUserListController needs: its presenter, the QuickBill
 * account settings DAO, and DBOptionsProviderService as the options provider.
 */
namespace Pelnero.Common.Main.Factories.BillingStatements
{
	using Pelnero.BillingStatements.Entities.Daos;
	using Pelnero.BillingStatements.QuickBillUser;
	using Rallato.Common;
	using Rallato.OptionProvider.Services;
	using Brivino.Core;

	/// <summary>
	/// Creation factory for QuickBillUserListController.
	/// </summary>
	public class QuickBillUserListControllerFactory : NinjectFactory<QuickBillUserListController>, IFactory<QuickBillUserListController>
	{
		/// <inheritdoc />
		protected override void Configure()
		{
			this.Kernel.Bind<IQuickBillUserListPresenter>().To<QuickBillUserListPresenter>();
			this.Kernel.Bind<IQuickBillAccountSettingsDao>().To<Pelnero.BillingStatements.DataAccess.Daos.QuickBillAccountSettingsDao>();
			// All three are plain Bind calls, so another binding of any of these interfaces in
			// this kernel would make resolving it ambiguous.
			this.Kernel.Bind<IOptionsProviderService>().To<DBOptionsProviderService>();
		}
	}
}
