using Brivino.Pos.Core.FeatureFlipper;
using Pelnero.Common.Main.Factories;
using Pelnero.Common.Main.Factories.BillingStatements;

namespace Pelnero.Common.Main
{
    /// <summary>
    /// The billing statement (QuickBill) container: the interop layer (278) runs it before each
    /// billing entry point, and the QuickBill statuses plug-in (207) before each status message.
    /// It assigns the statement factories of this part once per process, after logging is set up.
    /// </summary>
    public static class IocContainerQuickBill
    {
        private static bool initialized;

        public static void Initialize()
        {
            if (!initialized)
            {
                InitializeLogging();
                InitializeQuickBillFactories();
                InitializePaymentSettingsFactories();
                initialized = true;
            }
        }

        // As IocContainer.InitializeLogging does; that container is kept out of the build for now.
        private static void InitializeLogging()
        {
            global::Brivino.Logging.Logging.Factory = new global::Pelnero.Main.Logging.LogFactory();
            global::Brivino.Logging.Logging.ConfigureLogging();
        }

        private static void InitializeQuickBillFactories()
        {
            global::Pelnero.DorroRix.DataAccess.OptionsDao.Factory = new OptionsDaoFactory();
            FeatureFlipperService.Factory = new FeatureFlipperServiceFactory();
            // The view models' commands (the generate window's choices, ...), as IocContainer sets them.
            global::Brivino.Gui.Mvvm.BaseViewModel.CommandFactory = new global::Rallato.Common.Mvvm.CommandFactory();
            global::Pelnero.BillingStatements.Settings.EnableEStatementsController.Factory = new global::Pelnero.Common.Main.Factories.BillingStatements.EnableEStatementsControllerFactory();
            global::Pelnero.BillingStatements.VerifyStatements.EtransAccountExistsService.Factory = new global::Pelnero.Common.Main.Factories.BillingStatements.EtransAccountExistsServiceFactory();
            global::Pelnero.BillingStatements.FormatStatement.FormatStatementController.Factory = new global::Pelnero.Common.Main.Factories.BillingStatements.FormatStatementControllerFactory();
            global::Pelnero.BillingStatements.Settings.GetStatementColorController.Factory = new global::Pelnero.Common.Main.Factories.BillingStatements.GetStatementColorControllerFactory();
            global::Pelnero.BillingStatements.History.GetSubmissionsByDateController.Factory = new global::Pelnero.Common.Main.Factories.BillingStatements.GetSubmissionsByDateControllerFactory();
            global::Pelnero.BillingStatements.PracticeOptimizer.LaunchPracticeOptimizerController.Factory = new global::Pelnero.Common.Main.Factories.BillingStatements.LaunchPracticeOptimizerControllerFactory();
            global::Pelnero.BillingStatements.Generate.LaunchPromoController.Factory = new global::Pelnero.Common.Main.Factories.BillingStatements.LaunchPromoControllerFactory();
            global::Pelnero.BillingStatements.Settings.QuickBillAccountRegistrationCodeController.Factory = new global::Pelnero.Common.Main.Factories.BillingStatements.QuickBillAccountRegistrationCodeControllerFactory();
            global::Pelnero.BillingStatements.QuickBillUser.QuickBillUserListController.Factory = new global::Pelnero.Common.Main.Factories.BillingStatements.QuickBillUserListControllerFactory();
            global::Pelnero.BillingStatements.Settings.RemoveQuickBillAccountController.Factory = new global::Pelnero.Common.Main.Factories.BillingStatements.RemoveQuickBillAccountControllerFactory();
            global::Pelnero.BillingStatements.History.SaveAccountSubmissionRecordController.Factory = new global::Pelnero.Common.Main.Factories.BillingStatements.SaveAccountSubmissionRecordControllerFactory();
            global::Pelnero.BillingStatements.VerifyStatements.SaveGuarantorRecordController.Factory = new global::Pelnero.Common.Main.Factories.BillingStatements.SaveGuarantorRecordControllerFactory();
            global::Pelnero.BillingStatements.Settings.SaveQuickBillSettingsController.Factory = new global::Pelnero.Common.Main.Factories.BillingStatements.SaveQuickBillSettingsControllerFactory();
            global::Pelnero.BillingStatements.History.SubmissionHistoryController.Factory = new global::Pelnero.Common.Main.Factories.BillingStatements.SubmissionHistoryControllerFactory();
            global::Pelnero.BillingStatements.Settings.ValidateRegistrationCodeController.Factory = new global::Pelnero.Common.Main.Factories.BillingStatements.ValidateRegistrationCodeControllerFactory();
            global::Pelnero.BillingStatements.ProcessQuickBillStatusesController.Factory = new global::Pelnero.Common.Main.Factories.ProcessQuickBillStatusesControllerFactory();
            global::Pelnero.BillingStatements.VerifyStatements.ViewModels.TextConsentViewModel.ViewFactory = new TextConsentViewFactory();
            global::Pelnero.BillingStatements.Education.NotificationController.Factory = new BillingStatementNotificationControllerFactory();
            global::Rallato.RequestToPay.SendPaymentRequestByTextController.Factory = new SendPaymentRequestByTextControllerFactory();
            global::Rallato.RequestToPay.DataAccess.SendPaymentRequestService.Factory = new SendPaymentRequestServiceFactory();
            global::Rallato.RequestToPay.DataAccess.ShowSendPaymentRequestResultService.Factory = new ShowSendPaymentRequestResultServiceFactory();
            // The statement runs (278's SendElectronicStatementsToWebService, the generate window's choices), their
            // status windows, the submission history's services and the verify window's notes.
            global::Brivino.Pos.Entities.BrivinoProductFactory.Instance = new global::Pelnero.BillingStatements.Entities.QuickBillProductFactory();
            global::Pelnero.BillingStatements.ElectronicBillingStatementsController.Factory = new ElectronicBillingStatementsControllerFactory();
            global::Pelnero.BillingStatements.ElectronicBillingStatementsForGivenGuarantorsController.Factory = new ElectronicOnlyBillingStatementsControllerFactory();
            global::Pelnero.BillingStatements.Generate.GenerateBillingStatementController.Factory = new GenerateBillingStatementControllerFactory();
            global::Pelnero.BillingStatements.Generate.SendToBatchController.Factory = new SendToBatchControllerFactory();
            global::Pelnero.BillingStatements.Generate.SendToPrintController.Factory = new SendToPrintControllerFactory();
            global::Pelnero.BillingStatements.Status.StatusPresenter.Factory = new StatusPresenterFactory();
            global::Pelnero.BillingStatements.MultiStatusPresenter.Factory = new MultiStatusPresenterFactory();
            global::Pelnero.BillingStatements.History.SubmissionHistoryService.Factory = new SubmissionHistoryServiceFactory();
            global::Pelnero.BillingStatements.History.GetAccountSubmissionStatusHistoryController.Factory = new GetAccountSubmissionStatusHistoryControllerFactory();
            global::Pelnero.BillingStatements.GuarantorNoteService.Factory = new GuarantorNoteServiceFactory();
        }

        // The payment settings screen (062/244) that LaunchQuickBillSettings opens, its Worldpay
        // credentials panel (184), and the online payment import screens (079/097) it links to.
        private static void InitializePaymentSettingsFactories()
        {
            global::Pelnero.BillingStatements.Settings.OptionsProviderController.Factory = new global::Pelnero.Common.Main.Factories.BillingStatements.OptionsProviderControllerFactory();
            global::Rallato.PaymentSettings.PaymentSettingsController.Factory = new global::Pelnero.Common.Main.Factories.PaymentSettings.PaymentSettingsControllerFactory();
            global::Pelnero.DorroRix.DataAccess.PermissionsService.Factory = new PermissionsServiceFactory();
            global::Pelnero.BillingStatements.Settings.QuickBillSettingsController.Factory = new global::Pelnero.Common.Main.Factories.PaymentSettings.QuickBillSettingsPaymentSettingsControllerFactory();
            global::Pelnero.BillingStatements.Settings.RegisterETransAccountService.Factory = new global::Pelnero.Common.Main.Factories.PaymentSettings.RegisterETransAccountServiceFactory();
            global::Pelnero.BillingStatements.Settings.LaunchPaymentSettingsController.Factory = new LaunchPaymentSettingsControllerFactory();
            global::Pelnero.BillingStatements.DeliveryMethodDialog.LaunchConsentHistoryDialogController.Factory = new global::Pelnero.Common.Main.Factories.PaymentSettings.LaunchConsentHistoryDialogControllerFactory();
            global::Pelnero.BillingStatements.DeliveryMethodDialog.LaunchDeliveryMethodDialogController.Factory = new global::Pelnero.Common.Main.Factories.PaymentSettings.LaunchDeliveryMethodDialogControllerFactory();
            global::Pelnero.BillingStatements.DeliveryMethodDialog.SaveDeliveryMethodController.Factory = new global::Pelnero.Common.Main.Factories.PaymentSettings.SaveDeliveryMethodControllerFactory();
            global::Pelnero.BillingStatements.Settings.OpenTextConsentController.Factory = new global::Pelnero.Common.Main.Factories.PaymentSettings.OpenTextConsentControllerFactory();
            global::Pelnero.BillingStatements.Settings.SetTextStatementsEnabledController.Factory = new global::Pelnero.Common.Main.Factories.PaymentSettings.SetTextStatementsEnabledControllerFactory();
            global::Rallato.PaymentSettings.PracticePaySettings.PracticePaySettingsController.Factory = new global::Pelnero.Common.Main.Factories.PaymentSettings.PracticePaySettingsControllerFactory();
            global::Rallato.RequestToPay.Settings.RequestToPaySettingsController.Factory = new global::Pelnero.Common.Main.Factories.PaymentSettings.RequestToPaySettingsControllerFactory();
            global::Rallato.WorldpaySettings.WorldpaySettingsController.Factory = new global::Pelnero.Common.Main.Factories.PaymentSettings.WorldpaySettingsControllerFactory();
            global::Rallato.WorldpaySettings.SaveWorldpayMerchantCredentialsController.Factory = new global::Pelnero.Common.Main.Factories.PaymentSettings.SaveWorldpayMerchantCredentialsControllerFactory();
            global::Rallato.WorldpaySettings.ReloadWorldpaySettingsController.Factory = new global::Pelnero.Common.Main.Factories.PaymentSettings.ReloadWorldpaySettingsControllerFactory();
            global::Rallato.WorldpaySettings.WorldpayRegistrationCodeController.Factory = new global::Pelnero.Common.Main.Factories.PaymentSettings.WorldpayRegistrationCodeControllerFactory();
            global::Rallato.PaymentImport.ImportSettings.OnlinePaymentSettingsController.Factory = new global::Pelnero.Common.Main.Factories.PaymentSettings.OnlinePaymentSettingsControllerFactory();
            global::Rallato.PaymentImport.ImportSettings.SaveOnlinePaymentSettingsController.Factory = new global::Pelnero.Common.Main.Factories.PaymentSettings.SaveOnlinePaymentSettingsControllerFactory();
            global::Rallato.PaymentImport.ImportOnlinePayments.ImportOnlinePaymentsController.Factory = new global::Pelnero.Common.Main.Factories.ImportOnlinePayments.ImportOnlinePaymentsControllerFactory();
            global::Rallato.PaymentImport.Notification.PendingImportPaymentsController.Factory = new global::Pelnero.Common.Main.Factories.ImportOnlinePayments.PendingImportPaymentsControllerFactory();
        }
    }
}
