/*
 * Builds the dependency-injection setup for the electronic billing statements controller:
 * Configure registers on the factory's Ninject kernel the concrete class to create for each
 * interface that the controller and its collaborators ask for. The mappings cover data-access
 * objects, settings services, statement saving and formatting, presenters and views, payment
 * settings and payment-terminal services, with one reusable module loaded at the start and one at
 * the end. None of the bindings here set a scope, so Ninject's default transient scope applies and
 * each request builds a fresh instance. When the controller is resolved, Ninject follows these
 * mappings through constructor parameters to build the whole object graph.
 */
using Pelnero.BillingStatements;
using Pelnero.BillingStatements.DataAccess;
using Pelnero.BillingStatements.DataAccess.Daos;
using Pelnero.BillingStatements.Entities;
using Pelnero.BillingStatements.Entities.Daos;
using Pelnero.BillingStatements.ErrorMessage;
using Pelnero.BillingStatements.FormatStatement;
using Pelnero.BillingStatements.QuickBillUser;
using Pelnero.BillingStatements.Settings;
using Pelnero.BillingStatements.Status;
using Pelnero.BillingStatements.SuccessfullySentStatements;
using Pelnero.BillingStatements.Submission;
using Pelnero.BillingStatements.UI;
using Pelnero.BillingStatements.VerifyStatements;
using Pelnero.BillingStatements.VerifyStatements.ViewModels;
using Pelnero.Common.DataAccess;
using Pelnero.Common.Entities;
using Pelnero.Common.Main.Factories;
using Pelnero.Common.Main.Factories.Bindings;
using Pelnero.DataAccess.Faircom;
using Brivino.Core;
using Brivino.Gui.Mvvm;
using Brivino.Pos.Core.FeatureFlipper;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Worldpay.Core.Settings;
using Brivino.TriPos.Api;
using Ninject;
using Rallato.Persist.Common;
using Rallato.PaymentSettings.Entities;
using Rallato.PaymentSettings.UI;
using Rallato.Common.Mvvm;
using Rallato.Common.QuickBill;
using Rallato.Common.Security;
using Rallato.OptionProvider.Services;
using Rallato.PaymentSettings;
using Rallato.Shared.Legacy;

namespace Pelnero.Common.Main.Factories.BillingStatements
{
    public class ElectronicBillingStatementsControllerFactory : NinjectFactory<ElectronicBillingStatementsController>, IFactory<ElectronicBillingStatementsController>
    {
        protected override void Configure()
        {
            // Loads the message presenter and view mappings from a module so other kernels can
            // reuse the same pair; its Bind calls add to this kernel just like the calls below.
            Kernel.Load(new MessagePresenterBindings());

            Kernel.Bind<IDunningMessageDao>().To<DunningMessageDao>();
            Kernel.Bind<IClaimsDao>().To<ClaimsDao>();
            Kernel.Bind<IGuarantorNoteDao>().To<GuarantorNoteDao>();
            Kernel.Bind<ILineItemsDao>().To<LineItemsDao>();
            Kernel.Bind<IJournalDao>().To<JournalDao>();
            Kernel.Bind<IFuturePaymentPlanDao>().To<FuturePaymentPlanDao>();
            Kernel.Bind<IBillingStatementsDao>().To<BillingStatementsDao>();
            Kernel.Bind<IBillingStatementsRequestDao>().To<BillingStatementsRequestDao>();
            Kernel.Bind<IAccountNoteDao>().To<AccountNoteDao>();
            Kernel.Bind<IStatementMessageDao>().To<StatementMessageDao>();
            Kernel.Bind<IAgingDao>().To<AgingDao>();

            Kernel.Bind<IPracticeSettingsDao>().To<PracticeSettingsDao>();
            Kernel.Bind<IProviderInfoDao>().To<ProviderInfoDao>();

            Kernel.Bind<IQuickBillAccountSettingsDao>().To<QuickBillAccountSettingsDao>();
            // Two interfaces share the name IQuickBillSettingsService: the statements' use cases take the
            // system-wide one, the settings' views the billing-statements one.
            Kernel.Bind<Rallato.Common.QuickBill.IQuickBillSettingsService>().To<Rallato.OptionProvider.Services.QuickBillSettingsService>();
            Kernel.Bind<Pelnero.BillingStatements.Settings.IQuickBillSettingsService>().To<Pelnero.BillingStatements.DataAccess.QuickBillSettingsService>();

            // Four implementations are registered for ISaveStatementService with plain Bind, so
            // they sit side by side. A constructor that takes a collection such as
            // IEnumerable<ISaveStatementService> receives all four, while a request for a single
            // ISaveStatementService finds several bindings and fails as ambiguous. Adding or
            // removing a save step means adding or removing a line here.
            Kernel.Bind<ISaveStatementService>().To<SaveStatementToDocumentCenterService>();
            Kernel.Bind<ISaveStatementService>().To<SaveToOfficeJournalService>();
            Kernel.Bind<ISaveStatementService>().To<UpdateAgingRecordService>();
            Kernel.Bind<ISaveStatementService>().To<SaveToAccountSubmissionHistory>();
            Kernel.Bind<IStatementFormatService>().To<HtmlStatementFormatService>();
            Kernel.Bind<IHtmlTemplateDao>().To<HtmlTemplateDao>();
            Kernel.Bind<IConnectionDao>().To<ConnectionDao>();
            Kernel.Bind<IReportStatusDao>().To<ReportStatusDao>();
            Kernel.Bind<IFormatEBillSubmissionReport>().To<FormatEBillSubmissionReport>();

            Kernel.Bind<IErrorMessagePresenter>().To<ErrorMessagePresenter>();
            Kernel.Bind<IInsuranceEstimator>().To<InsuranceEstimator>();
            Kernel.Bind<IElectronicStatementUseCase>().To<ElectronicStatementUseCase>();
            Kernel.Bind<IFormatStatementUseCase>().To<FormatStatementUseCase>();
            Kernel.Bind<IPaymentAgreementDao>().To<PaymentAgreementForPatient>();
            Kernel.Bind<IQuickBillService>().To<QuickBillService>();
            Kernel.Bind<IBillingStatementErrorDialogView>().To<BillingStatementErrorDialogView>();
            Kernel.Bind<IQuickBillUsersView>().To<QuickBillUsersView>();
            // FeatureFlipperDao backs two interfaces, and under transient scope each interface
            // request gets its own FeatureFlipperDao object rather than one shared instance.
            Kernel.Bind<IPosFeatureFlipperDao>().To<FeatureFlipperDao>();
            Kernel.Bind<IPracticePayFlipperDao>().To<FeatureFlipperDao>();
            Kernel.Bind<IStatusPresenter>().To<StatusPresenter>();
            Kernel.Bind<IVerifyStatementsView>().To<VerifyStatementsView>();
            Kernel.Bind<IDunningMessageService>().To<DunningMessageService>();
            Kernel.Bind<ISaveToDocumentCenterDao>().To<SaveToDocumentCenterDao>();
            Kernel.Bind<ISenderService>().To<SenderService>();
            Kernel.Bind<IEncrypt>().To<EncryptRsa>();
            Kernel.Bind<IStatementTypeService>().To<StatementTypeService>();
            Kernel.Bind<IMultiStatusPresenter>().To<MultiStatusPresenter>();
            Kernel.Bind<IMultiStatusView>().To<MultiStatusView>();
            Kernel.Bind<IPermissionsUseCase>().To<PermissionsUseCase>();

            Kernel.Bind<IValidateAccountCredentialsUseCase>().To<ValidateAccountCredentialsUseCase>();

            // The Worldpay settings service and DAO are bound here without the provider check that
            // GlobalSettingsServiceBindings makes.
            Kernel.Bind<IGlobalWorldpaySettingsService>().To<GlobalWorldpaySettingsService>();
            Kernel.Bind<IGlobalWorldpaySettingsDao>().To<Pelnero.DorroRix.DataAccess.Worldpay.GlobalWorldpaySettingsDao>();

            Kernel.Bind<ISuccessfullySentStatementsView>().To<SuccessfullySentStatementsView>();

            // ITriPosService maps to TriPosService here, as in UpdateTerminalIdUseCaseBinding,
            // while TriPosServiceBinding maps the same interface to TriPosDirectService.
            Kernel.Bind<ITriPosService>().To<TriPosService>();

            // This is a plain Bind, so ISettingsLocator is the Worldpay locator whatever the POS
            // provider. If SettingsLocatorBindings or GlobalSettingsServiceBindings were later
            // loaded into this kernel, their Rebind calls would replace it.
            Kernel.Bind<ISettingsLocator>().To<Pelnero.DorroRix.DataAccess.Worldpay.WorldpaySettingsLocator>();

            Kernel.Bind<ITutorDao>().To<TutorDao>();

            Kernel.Bind<ISerializeStatementDao>().To<SerializeStatementDao>();
            Kernel.Bind<ICommandFactory>().To<CommandFactory>();
            Kernel.Bind<IPaymentSettingsController>().To<PaymentSettingsController>();
            Kernel.Bind<IPaymentSettingsView>().To<PaymentSettingsView>();

            Kernel.Bind<IUserInfoDao>().To<UserInfoDao>();
            Kernel.Bind<ITextConsentViewModel>().To<TextConsentViewModel>();

            Kernel.Bind<IPaymentSettingsUseCase>().To<PaymentSettingsUseCase>();

            // Adds the options DAO and options-provider mappings. Ninject resolves only when the
            // controller is requested, so registering these after the bindings that depend on them
            // works.
            Kernel.Load(new OptionsDaoBindings());
        }

    }
}
