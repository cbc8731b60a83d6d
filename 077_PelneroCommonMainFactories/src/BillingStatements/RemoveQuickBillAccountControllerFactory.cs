/*
 * Registers the Ninject bindings used to build a RemoveQuickBillAccountController. These cover the
 * QuickBill account settings DAO, a message presenter, and QuickBillService as the Worldpay
 * credential registration service, with RSA encryption. They also cover global Worldpay settings,
 * the settings locator, the data ID, data services, URL, practice-pay and Worldpay option DAOs,
 * and the shared option DAO module. Nothing is resolved here.
 */
namespace Pelnero.Common.Main.Factories.BillingStatements
{
	using Pelnero.BillingStatements.DataAccess;
	using Pelnero.BillingStatements.DataAccess.Daos;
	using Pelnero.BillingStatements.Entities.Daos;
	using Pelnero.BillingStatements.Settings;
	using Pelnero.Common.Entities;
	using Pelnero.Common.Entities.Worldpay;
	using Pelnero.Common.Main.Factories.Bindings;
	using Pelnero.Common.Services;
	using Pelnero.Common.Services.Url;
	using Pelnero.DorroRix.DataAccess.Worldpay;
	using Rallato.PaymentImport.DataAccess;
	using Rallato.PaymentImport.Entities.Daos;
	using Rallato.WorldpaySettings.DataAccess;
	using Brivino.Core;
	using Brivino.Core.Ui.WinForms;
	using Brivino.Pos.Core.Settings;
	using Brivino.Pos.Worldpay.Core.Settings;
	using Ninject;

	/// <summary>
	/// Creation factory for RemoveQuickBillAccountController.
	/// </summary>
	public class RemoveQuickBillAccountControllerFactory : NinjectFactory<RemoveQuickBillAccountController>, IFactory<RemoveQuickBillAccountController>
	{
		/// <inheritdoc />
		protected override void Configure()
		{
			this.Kernel.Bind<IQuickBillAccountSettingsDao>().To<QuickBillAccountSettingsDao>();
			this.Kernel.Bind<IMessagePresenter>().To<MessagePresenter>();
			this.Kernel.Bind<IRegisterWorldpayCredentialsService>().To<QuickBillService>();
			this.Kernel.Bind<IEncrypt>().To<EncryptRsa>();
			this.Kernel.Bind<IGlobalWorldpaySettingsService>().To<GlobalWorldpaySettingsService>();
			this.Kernel.Bind<IGlobalWorldpaySettingsDao>().To<GlobalWorldpaySettingsDao>();
			this.Kernel.Bind<ISettingsLocator>().To<WorldpaySettingsLocator>();
			this.Kernel.Bind<IDataIdDao>().To<QuickBillDataIdDao>();
			this.Kernel.Bind<IDataServicesDao>().To<DataServicesDao>();
			this.Kernel.Bind<IUrlService>().To<UrlService>();
			this.Kernel.Bind<IDataServicesCredentialsDao>().To<DataServicesCredentialsDao>();
			this.Kernel.Bind<IPracticePaySettingsDao>().To<PracticePaySettingsDao>();
			this.Kernel.Bind<IWorldpayOptionsDao>().To<WorldpayOptionsDao>();
			// The options module is loaded last. Because the calls above are plain Bind calls, a
			// binding in it for an interface already bound above would leave two bindings and make
			// resolving that interface ambiguous.
			this.Kernel.Load(new OptionsDaoBindings());
		}
	}
}
