/*
 * Builds an ElectronicBillingStatementsForGivenGuarantorsController through a Ninject kernel by
 * mapping each interface its object graph asks for to a concrete class. Configure fills the kernel
 * with direct bindings and two modules, one loaded first and one loaded last. The controller is a
 * concrete class and is not bound here. A missing mapping is not caught at compile time; it shows
 * up only when Ninject fails to resolve the dependency, so a new constructor parameter anywhere in
 * the graph needs a matching line here.
 */
using Pelnero.BillingStatements;
using Pelnero.BillingStatements.DataAccess.Daos;
using Pelnero.BillingStatements.DataAccess;
using Pelnero.BillingStatements.Entities;
using Pelnero.BillingStatements.Entities.Daos;
using Pelnero.BillingStatements.ErrorMessage;
using Pelnero.BillingStatements.FormatStatement;
using Pelnero.BillingStatements.History;
using Pelnero.BillingStatements.Generate;
using Pelnero.BillingStatements.QuickBillUser;
using Pelnero.BillingStatements.Settings;
using Pelnero.BillingStatements.Status;
using Pelnero.BillingStatements.SuccessfullySentStatements;
using Pelnero.BillingStatements.UI;
using Pelnero.BillingStatements.Submission;
using Pelnero.BillingStatements.VerifyStatements;
using Pelnero.BillingStatements.VerifyStatements.ViewModels;
using Pelnero.Common.DataAccess;
using Pelnero.Common.Entities;
using Pelnero.Common.Main.Factories.Bindings;
using Pelnero.Common.Services.Url;
using Pelnero.DataAccess.Faircom;
using Pelnero.DorroRix.DataAccess.Worldpay;
using Rallato.Common.Mvvm;
using Rallato.Common.QuickBill;
using Rallato.Common.Security;
using Rallato.OptionProvider.Services;
using Rallato.PaymentImport.DataAccess;
using Rallato.Persist.Common;
using Rallato.Shared.Legacy;
using Pelnero.BillingStatements.PracticeOptimizer;
using Rallato.PaymentImport.Entities.Daos;
using Rallato.PaymentSettings;
using Rallato.PaymentSettings.Entities;
using Rallato.PaymentSettings.UI;
using Rallato.Common;
using Brivino.Core;
using Brivino.Core.Ui.Wpf;
using Brivino.Core.Ui.WinForms;
using Brivino.Gui.Mvvm;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Worldpay.Core.Settings;
using Brivino.TriPos.Api;
using Ninject;
using Ninject.Modules;

namespace Pelnero.Common.Main.Factories.BillingStatements
{
	/// <summary>
	/// Also exposed as IFactory of the same controller, whose Make returns the controller, so
	/// callers can depend on that interface rather than on Ninject.
	/// </summary>
	public class ElectronicOnlyBillingStatementsControllerFactory : NinjectFactory<ElectronicBillingStatementsForGivenGuarantorsController>, IFactory<ElectronicBillingStatementsForGivenGuarantorsController>
	{
		/// <summary>
		/// Only registers mappings and creates no objects, so a failing constructor in a bound
		/// class surfaces later, when the controller is resolved.
		/// </summary>
		protected override void Configure()
		{
			// Loads the module's bindings before the direct ones. If a Bind below maps a service
			// the module already maps, Ninject keeps both, and a request for a single instance of
			// that service becomes ambiguous.
			Kernel.Load(new MessagePresenterBindings());
			Kernel.Bind<IBillingStatementsDao>().To<BillingStatementsDao>();
			Kernel.Bind<IBillingStatementsRequestDao>().To<BillingStatementsRequestDao>();
			Kernel.Bind<IQuickBillAccountSettingsDao>().To<QuickBillAccountSettingsDao>();
			Kernel.Bind<IStatementMessageDao>().To<StatementMessageDao>();
			Kernel.Bind<IElectronicStatementUseCase>().To<ElectronicStatementUseCase>();
			Kernel.Bind<ILineItemsDao>().To<LineItemsDao>();
            Kernel.Bind<IErrorMessagePresenter>().To<ErrorMessagePresenter>();
			Kernel.Bind<IPaymentAgreementDao>().To<Pelnero.DataAccess.Faircom.PaymentAgreementForPatient>();
			Kernel.Bind<IBillingStatementErrorDialogView>().To<BillingStatementErrorDialogView>();
			Kernel.Bind<IPracticeSettingsDao>().To<PracticeSettingsDao>();
			Kernel.Bind<IProviderInfoDao>().To<ProviderInfoDao>();
			Kernel.Bind<IClaimsDao>().To<ClaimsDao>();
			Kernel.Bind<IInsuranceEstimator>().To<InsuranceEstimator>();
			Kernel.Bind<IFuturePaymentPlanDao>().To<FuturePaymentPlanDao>();
			// Two interfaces share the name IQuickBillSettingsService, so both are fully qualified.
			Kernel.Bind<Rallato.Common.QuickBill.IQuickBillSettingsService>().To<Rallato.OptionProvider.Services.QuickBillSettingsService>();
			Kernel.Bind<Pelnero.BillingStatements.Settings.IQuickBillSettingsService>().To<Pelnero.BillingStatements.DataAccess.QuickBillSettingsService>();
			// ISaveStatementService gets four bindings in a row. Ninject injects all four into a
			// constructor parameter typed as a collection of the service, but fails as ambiguous
			// if anything asks for one ISaveStatementService. Adding or removing a line here
			// changes which save steps that collection holds.
			Kernel.Bind<ISaveStatementService>().To<SaveStatementToDocumentCenterService>();
			Kernel.Bind<ISaveStatementService>().To<SaveToOfficeJournalService>();
			Kernel.Bind<ISaveStatementService>().To<UpdateAgingRecordService>();
			Kernel.Bind<ISaveStatementService>().To<SaveToAccountSubmissionHistory>();
			Kernel.Bind<IStatementFormatService>().To<HtmlStatementFormatService>();
			Kernel.Bind<IHtmlTemplateDao>().To<Pelnero.BillingStatements.DataAccess.Daos.HtmlTemplateDao>();
			Kernel.Bind<IConnectionDao>().To<ConnectionDao>();
			Kernel.Bind<IReportStatusDao>().To<ReportStatusDao>();
			Kernel.Bind<IFormatEBillSubmissionReport>().To<FormatEBillSubmissionReport>();
			Kernel.Bind<IJournalDao>().To<JournalDao>();
			Kernel.Bind<IAgingDao>().To<AgingDao>();
			Kernel.Bind<IQuickBillUsersView>().To<QuickBillUsersView>();
			// FeatureFlipperDao backs two interfaces. Each binding is transient by default, so the
			// two consumers get separate instances rather than a shared one.
			Kernel.Bind<Brivino.Pos.Core.FeatureFlipper.IPosFeatureFlipperDao>().To<FeatureFlipperDao>();
			Kernel.Bind<IPracticePayFlipperDao>().To<FeatureFlipperDao>();
			Kernel.Bind<IStatusPresenter>().To<StatusPresenter>();
			Kernel.Bind<IQuickBillService>().To<QuickBillService>();
			Kernel.Bind<IFormatStatementUseCase>().To<FormatStatementUseCase>();
			Kernel.Bind<IVerifyStatementsView>().To<VerifyStatementsView>();
			Kernel.Bind<ISaveToDocumentCenterDao>().To<SaveToDocumentCenterDao>();
			Kernel.Bind<ISenderService>().To<SenderService>();
			Kernel.Bind<IDunningMessageService>().To<DunningMessageService>();
			Kernel.Bind<IGuarantorNoteDao>().To<GuarantorNoteDao>();
			Kernel.Bind<IDunningMessageDao>().To<DunningMessageDao>();
			Kernel.Bind<IAccountNoteDao>().To<AccountNoteDao>();
			Kernel.Bind<IEncrypt>().To<EncryptRsa>();
			Kernel.Bind<IStatementTypeService>().To<StatementTypeService>();
			Kernel.Bind<IMultiStatusPresenter>().To<MultiStatusPresenter>();
			Kernel.Bind<IMultiStatusView>().To<MultiStatusView>();
			Kernel.Bind<IPermissionsUseCase>().To<PermissionsUseCase>();
			Kernel.Bind<IValidateAccountCredentialsUseCase>().To<ValidateAccountCredentialsUseCase>();
			Kernel.Bind<IGlobalWorldpaySettingsService>().To<GlobalWorldpaySettingsService>();
			Kernel.Bind<IGlobalWorldpaySettingsDao>().To<GlobalWorldpaySettingsDao>();
			Kernel.Bind<ISuccessfullySentStatementsView>().To<SuccessfullySentStatementsView>();
			Kernel.Bind<ITriPosService>().To<TriPosService>();
			Kernel.Bind<ISettingsLocator>().To<WorldpaySettingsLocator>();
			Kernel.Bind<ITutorDao>().To<TutorDao>();
			Kernel.Bind<ISerializeStatementDao>().To<SerializeStatementDao>();
			// Binds the plain CommandFactory, whereas the payment-settings launch factory binds
			// CommandFactoryWpf to the same ICommandFactory. The payment settings view built
			// through this kernel therefore gets a different command factory.
			Kernel.Bind<ICommandFactory>().To<CommandFactory>();
			Kernel.Bind<IPaymentSettingsController>().To<PaymentSettingsController>();
			Kernel.Bind<IPaymentSettingsView>().To<PaymentSettingsView>();
			Kernel.Bind<IUserInfoDao>().To<UserInfoDao>();
			Kernel.Bind<ITextConsentViewModel>().To<TextConsentViewModel>();
			Kernel.Bind<IPaymentSettingsUseCase>().To<PaymentSettingsUseCase>();
			// Loaded after all direct bindings. The same ambiguity rule applies if this module
			// maps a service that is already bound above.
			Kernel.Load(new OptionsDaoBindings());
		}
	}
}
