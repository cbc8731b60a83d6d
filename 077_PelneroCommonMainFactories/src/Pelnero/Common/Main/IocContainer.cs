using Pelnero.BillingStatements.Education;
using Pelnero.BillingStatements.VerifyStatements.ViewModels;
using Pelnero.Common.Entities;
using Pelnero.Common.Main.Factories;
using Pelnero.Common.Main.Factories.Bindings;
using Pelnero.Common.Main.Factories.WinForms;
using Pelnero.Common.Main.Factories.Worldpay;
using Pelnero.Common.Main.HtmlToPdf;
using Pelnero.Common.Main.PrintPdf;
using Pelnero.DorroRix.Core.DeletePayment;
using Pelnero.DorroRix.Core.EnableDorroRix;
using Pelnero.DorroRix.Core.IndependentRefund;
using Pelnero.DorroRix.Core.Main;
using Pelnero.DorroRix.Core.PaymentAgreements;
using Pelnero.DorroRix.Core.Utility;
using Pelnero.DorroRix.DataAccess;
using Pelnero.DorroRix.Education;
using Rallato.AccountAPI.Payments.Standard_and_Split.Business.PostPayment;
using Brivino.Pos.Core;
using Pelnero.DorroRix.Core.Settings;
using Brivino.Pos.Core.CreditCardManager;
using Brivino.Pos.Core.DeleteSavedCard;
using Brivino.Pos.Core.DeviceStatus;
using Brivino.Pos.Core.FeatureFlipper;
using Brivino.Pos.Core.MerchantSite;
using Brivino.Pos.Core.PrintReceipt;
using Brivino.Pos.Core.ProcessSavedCardPurchase;
using Brivino.Pos.Core.Refund;
using Brivino.Pos.Core.Reprint;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Core.Settings.MerchantSettings;
using Brivino.Pos.Core.Settings.PaymentTypes;
using Brivino.Pos.Core.Signature;
using Brivino.Pos.Core.TokenizeCreditCard;
using Brivino.Pos.Core.ValidateEPad;
using Brivino.Pos.Core.Void;
using Brivino.Pos.Entities;
using Brivino.Pos.Moneris.Core.DetectDevice;
using Brivino.Pos.Worldpay.Gui.WinForms.IndependentRefund;
using Brivino.Pos.Moneris.Core.ManageConnectedDevice;
using Brivino.Pos.Moneris.Core.RemoveMonerisAccount;
using Brivino.Pos.Moneris.Core.Settings.RemoveEcrIdSerialNumberPair;
using Brivino.Pos.Worldpay.Core.ConnectedDevices;
using Brivino.Pos.Worldpay.Core.ConnectedDevices.UsbConnectedDevices.SaveSettings;
using Brivino.Pos.Worldpay.Core.IndependentRefund;
using Brivino.Pos.Worldpay.Core.SignatureDevices;
using Brivino.Pos.Worldpay.Core.Settings;
using Brivino.Pos.Worldpay.Core.Tokenize;
using PaymentImport;
using Brivino.Pos.Moneris.Core.ConnectToTerminal;
using Brivino.Pos.Moneris.Core.ManageConnectedDevice.SaveDeviceSettings;
using DeleteDeviceController = Brivino.Pos.Worldpay.Core.Settings.DeleteDeviceController;
using Rallato.Controls.Notifications.IfBoundaryProblems;
using Rallato.Controls.Notifications.DorroRix;
using Rallato.Controls.Notifications.AutoPay;
using Rallato.Controls.HeadOfHouseChange;
using Rallato.AttachmentAPI.Controllers;
using Brivino.Pos.Core.AddCreditCard;
using Brivino.Pos.Core.ReceiptDetail;
using Pelnero.DorroRix.Core.AutoPayment;
using Rallato.Common;
using PaymentTypeService = Brivino.Pos.Core.Settings.PaymentTypeService;
using Pelnero.DorroRix.Core.CreditCardAutoPayment;
using Brivino.Pos.Core.TransactionDetails;
using Pelnero.Common.Main.Factories.TransactionPresenters;
using Rallato.Common.Forms;
using Pelnero.DorroRix.Core.Notifications;
using Pelnero.Finance.Core.Configuration;
using Rallato.Shared.Nondb.Configuration;
using Pelnero.DorroRix.Core.WorldpayCoreSyncInterface;
using Pelnero.Common.Main.Factories.Moneris;
using Brivino.Logging;
using Brivino.Logging.Entities;
using Pelnero.Main.Logging;
using Pelnero.Common.Main.Factories.TransactionDetails;
using Brivino.Core.Entities;
using Brivino.Pos.Moneris.Core.ManageConnectedDevice.SaveDeviceSettings.KeyExchange;
using Pelnero.Common.Main.Factories.BillingStatements;
using Pelnero.DorroRix.Core.DownloadDorroRixPaymentsToPaymentsQueue;
using Brivino.Pos.Moneris.Core.IndependentRefund;
using Rallato.Common.InsurancePayor;
using Rallato.ApptBook.API.Dao;

namespace Pelnero.Common.Main
{
    /// <summary>
    /// Assigns static factories for the payment and related features at start-up; entry points such
    /// as DorroRix depend on these being set before use.
    /// </summary>
    public static class IocContainer
    {
        /// <summary>
        /// Guards Initialize so factories are assigned only once per process; the flag is not
        /// thread-safe.
        /// </summary>
        private static bool initialized;
        private static bool initializedLogging;
        public static void Initialize()
        {
            // The flag is set only after all steps finish, so an exception leaves it false and a
            // later call retries the whole sequence.
            if (!initialized)
            {
                SecurityHelper.Setup();
                // Logging is set up before the factories so factory construction can log.
                InitializeLogging();
                InitializePelneroFactories();
                initialized = true;
            }
        }

        private static void InitializePelneroFactories()
        {
            // These assignments only replace static factories; the order matters only where a
            // factory is used here, as the feature flipper is below.
            BrivinoProductFactory.Instance = new DorroRixProductFactory();
            OptionsDao.Factory = new OptionsDaoFactory();
            Brivino.Gui.Mvvm.BaseViewModel.CommandFactory = new Rallato.Common.Mvvm.CommandFactory();
            DetectDeviceController.Factory = new DetectDeviceControllerFactory();
            DeviceStatusPresenter.Factory = new DeviceStatusViewFactory();
            // Must be assigned before the provider check at the end of this method, which makes a
            // service from this factory.
            FeatureFlipperService.Factory = new FeatureFlipperServiceFactory();
            ProcessCreditCardPaymentController.Factory = new ProcessCreditCardPaymentControllerFactory();
            LoadMerchantSiteController.Factory = new LoadMerchantSiteControllerFactory();
            SettingsController.Factory = new SettingsControllerFactory();
            EnableDorroRixController.Factory = new EnableDorroRixControllerFactory();
            ValidateAndSaveSettingsController.Factory = new ValidateAndSaveSettingsControllerFactory();
            ValidateAndSaveMerchantSettingsController.Factory = new ValidateAndSaveMerchantSettingsControllerFactory();
            ValidateEPadController.Factory = new ValidateEPadControllerFactory();
            SaveDeviceSettingsController.Factory = new SaveDeviceSettingsControllerFactory();
            InitializeDorroRixMonerisController.Factory = new InitializeDorroRixControllerFactory();
            // Provider-specific factories are assigned here for both providers and assigned again
            // by the provider method below; the Moneris ManageConnectedDeviceController factory is
            // set only in InitializeMonerisFactories.
            Brivino.Pos.Worldpay.Core.ConnectedDevices.ManageConnectedDeviceController.Factory = new ManageConnectedDeviceControllerWorldpayFactory();
            ValidateAndCreateConnectedDeviceController.Factory = new ValidateAndCreateConnectedDeviceControllerFactory();
            ValidateAndUpdateConnectedDeviceController.Factory = new ValidateAndUpdateConnectedDeviceControllerFactory();
            ValidateSettingsPropertiesController.Factory = new ValidateSettingsPropertiesControllerFactory();
            RemoveMonerisAccountController.Factory = new RemoveMonerisAccountControllerFactory();
            RemoveEcrIdSerialNumberPairController.Factory = new RemoveEcrIdSerialNumberPairControllerFactory();
            PrintReceiptController.Factory = new PrintReceiptControllerFactory();
            HtmlToPdfConverter.Factory = new HtmlToPdfConverterFactory();
            PdfPrinter.Factory = new PrintPdfFactory();
            KeyExchangeController.Factory = new KeyExchangeControllerFactory();
            ProcessIndependentRefundController.Factory = new ProcessIndependentRefundControllerFactory();
            PaymentTypeService.Factory = new PaymentTypeServiceFactory();
            ReceiptDetailController.Factory = new ReceiptDetailControllerFactory();
            VoidController.Factory = new VoidControllerFactory();
            TokenizeCreditCardController.Factory = new TokenizeCreditCardControllerFactory();
            AddCreditCardController.Factory = new AddCreditCardControllerFactory();
            ViewSavedConsentController.Factory = new ViewSavedConsentControllerFactory();
            RefundOriginalCardController.Factory = new RefundOriginalCardControllerFactory();
            CreditCardManagerController.Factory = new CreditCardManagerControllerFactory();
            DeleteSavedCardController.Factory = new DeleteSavedCardControllerFactory();
            DeletePaymentController.Factory = new DeletePaymentControllerFactory();
            ProcessSavedCardPurchaseController.Factory = new ProcessSavedCardPurchaseControllerFactory();
            ReprintReceiptController.Factory = new ReprintReceiptControllerFactory();
            ShowCreditCardPaymentAgreementsToProcessController.Factory = new ShowCreditCardPaymentAgreementsToProcessControllerFactory();
            ProcessListOfPaymentAgreementsController.Factory = new ProcessListOfPaymentAgreementsControllerFactory();
            NotificationOfDuePaymentAgreementsController.Factory = new NotificationOfDuePaymentAgreementsControllerFactory();
            ShowHeadOfHouseChangeController.Factory = new ShowHeadOfHouseChangeControllerFactory();
            RequiredAttachmentController.Factory = new RequiredAttachmentControllerFactory();
            Rallato.AttachmentAPI.Controllers.InsurancePayorController.Factory = new InsurancePayorControllerFactory();
            Pelnero.DorroRix.Education.NotificationController.Factory = new NotificationControllerFactory();
            Pelnero.BillingStatements.Education.NotificationController.Factory = new BillingStatementNotificationControllerFactory();
            DeleteDeviceController.Factory = new DeleteDeviceControllerFactory();
            UpdateDorroRixPaymentTypes.Factory = new UpdateDorroRixPaymentTypesFactory();
            ConvertMonerisToWorldpayTokenService.Factory = new ConvertMonerisToWorldpayTokenServiceFactory();
            GetSignatureFromDeviceController.Factory = new GetSignatureFromDeviceControllerFactory();
            AddSignatureDeviceToRegistryService.Factory = new AddSignatureDeviceToRegistryServiceFactory();
            NetPromoterScore.LaunchStartupServicesController.Factory = new LaunchStartupServicesControllerFactory();
            SignatureManager.SignatureManagerController.Factory = new SignatureManagerControllerFactory();
            SignatureManager.SignatureManagerService.Factory = new SignatureManagerServiceFactory();
            MissingAndUnsignedClinicalNoteCountService.Factory = new MissingAndUnsignedClinicalNoteCountServiceFactory();
            TextConsentViewModel.ViewFactory = new TextConsentViewFactory();
            // Worldpay and Moneris are exclusive: the early return keeps the Moneris set from also
            // running.
            if (FeatureFlipperService.Factory.Make().PosProviderIs(PosProvider.Worldpay))
            {
                InitializeWorldpayFactories();
                return;
            }
            InitializeMonerisFactories();
        }

        /// <summary>
        /// Reassigns the Worldpay factories already set above; the result is the same instances'
        /// types.
        /// </summary>
        private static void InitializeWorldpayFactories()
        {
            Brivino.Pos.Worldpay.Core.ConnectedDevices.ManageConnectedDeviceController.Factory = new ManageConnectedDeviceControllerWorldpayFactory();
            ValidateAndCreateConnectedDeviceController.Factory = new ValidateAndCreateConnectedDeviceControllerFactory();
            ValidateAndUpdateConnectedDeviceController.Factory = new ValidateAndUpdateConnectedDeviceControllerFactory();
            ConvertMonerisToWorldpayTokenService.Factory = new ConvertMonerisToWorldpayTokenServiceFactory();
        }


        /// <summary>
        /// Any provider other than Worldpay takes this path, including when the flipper reports
        /// none.
        /// </summary>
        private static void InitializeMonerisFactories()
        {
            DetectDeviceController.Factory = new DetectDeviceControllerFactory();
            SaveDeviceSettingsController.Factory = new SaveDeviceSettingsControllerFactory();
            InitializeDorroRixMonerisController.Factory = new InitializeDorroRixControllerFactory();
            // This is the only place the Moneris connected-device controller factory is assigned.
            Brivino.Pos.Moneris.Core.ManageConnectedDevice.ManageConnectedDeviceController.Factory = new ManageConnectedDeviceControllerMonerisFactory();
            RemoveMonerisAccountController.Factory = new RemoveMonerisAccountControllerFactory();
            RemoveEcrIdSerialNumberPairController.Factory = new RemoveEcrIdSerialNumberPairControllerFactory();
            KeyExchangeController.Factory = new KeyExchangeControllerFactory();
        }

        /// <summary>
        /// Public so logging can be started without the rest of Initialize; its own flag keeps it
        /// from configuring twice.
        /// </summary>
        public static void InitializeLogging()
        {
            if (!initializedLogging)
            {
                // The factory must be assigned before ConfigureLogging, which uses it.
                global::Brivino.Logging.Logging.Factory = new LogFactory();
                global::Brivino.Logging.Logging.ConfigureLogging();
                initializedLogging = true;
            }
        }
    }
}
