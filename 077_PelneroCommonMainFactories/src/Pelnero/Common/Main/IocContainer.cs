/*
 * Wires the application's static factories once at start-up. Initialize checks a flag, runs
 * security setup and logging, and then calls InitializePelneroFactories. That method assigns a
 * concrete factory to each controller's or service's static Factory or Instance property, so later
 * Factory.Make() calls elsewhere resolve to these implementations. DorroRix's OptionsDao and
 * FeatureFlipperService lookups are examples of such calls. The general factories and the card
 * payment factories are set on every run. After them exactly one provider family is added,
 * Worldpay or Moneris, chosen by asking the feature flipper just assigned which POS provider is
 * active.
 */
using Pelnero.BillingStatements.Education;
using Pelnero.BillingStatements.VerifyStatements.ViewModels;
using Pelnero.Common.Entities;
using Pelnero.Common.Main.Factories;
using Pelnero.Common.Main.Factories.Bindings;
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
using Brivino.Pos.Core.Signature;
using Brivino.Pos.Core.TokenizeCreditCard;
using Brivino.Pos.Core.ValidateEPad;
using Brivino.Pos.Core.Void;
using Brivino.Pos.Entities;
using Brivino.Pos.Moneris.Core.DetectDevice;
using Brivino.Pos.Moneris.Core.ManageConnectedDevice;
using Brivino.Pos.Moneris.Core.RemoveMonerisAccount;
using Brivino.Pos.Moneris.Core.Settings.RemoveEcrIdSerialNumberPair;
using Brivino.Pos.Worldpay.Core.ConnectedDevices;
using Brivino.Pos.Worldpay.Core.ConnectedDevices.UsbConnectedDevices.SaveSettings;
using Brivino.Pos.Worldpay.Core.SignatureDevices;
using Brivino.Pos.Worldpay.Core.Settings;
using Brivino.Pos.Worldpay.Core.Tokenize;
using Brivino.Pos.Moneris.Core.ConnectToTerminal;
using Brivino.Pos.Moneris.Core.ManageConnectedDevice.SaveDeviceSettings;
using DeleteDeviceController = Brivino.Pos.Worldpay.Core.Settings.DeleteDeviceController;
using Rallato.AttachmentAPI.Controllers;
using Brivino.Pos.Core.AddCreditCard;
using Brivino.Pos.Core.ReceiptDetail;
using Rallato.Common;
using PaymentTypeService = Brivino.Pos.Core.Settings.PaymentTypeService;
using Brivino.Pos.Core.TransactionDetails;
using Rallato.Common.Forms;
using Pelnero.Common.Main.Factories.Moneris;
using Brivino.Logging;
using Pelnero.Main.Logging;
using Brivino.Core.Entities;
using Brivino.Pos.Moneris.Core.ManageConnectedDevice.SaveDeviceSettings.KeyExchange;
using Pelnero.Common.Main.Factories.BillingStatements;
using Rallato.ApptBook.API.Dao;

namespace Pelnero.Common.Main
{
    /// <summary>
    /// Assigns static factories for the payment and related features at start-up; entry points such
    /// as DorroRix depend on these being set before use.
    /// </summary>
    public static partial class IocContainer
    {
        /// <summary>
        /// The flag is set only after every step has finished. If a step throws, it stays false and
        /// the next Initialize call repeats all the steps from the start.
        /// </summary>
        private static bool initialized;
        /// <summary>
        /// Once a run has succeeded, later calls do nothing.
        /// </summary>
        public static void Initialize()
        {
            if (!initialized)
            {
                // Security setup runs before logging and before any factory is assigned.
                // DorroRix's entry points call SecurityHelper.Setup themselves as well, so it can
                // run again later in the same session.
                SecurityHelper.Setup();
                InitializeLogging();
                InitializePelneroFactories();
                initialized = true;
            }
        }

        /// <summary>
        /// Each line replaces the static factory on its type, so running this twice would install
        /// new factory objects. Initialize's flag prevents that.
        /// </summary>
        private static void InitializePelneroFactories()
        {
            BrivinoProductFactory.Instance = new DorroRixProductFactory();
            // DorroRix.IsDorroRixActivated and SetDorroRixActivated read and write through this
            // factory, so those calls depend on this assignment having been made.
            OptionsDao.Factory = new OptionsDaoFactory();
            // The command factory is a static on the BaseViewModel base type, so it is shared by
            // every view model that derives from it.
            Brivino.Gui.Mvvm.BaseViewModel.CommandFactory = new Rallato.Common.Mvvm.CommandFactory();
            DeviceStatusPresenter.Factory = new DeviceStatusViewFactory();
            // This must be assigned before the provider check at the end of this method, which
            // calls Make on it. The DorroRix feature-availability checks also go through this
            // factory.
            FeatureFlipperService.Factory = new FeatureFlipperServiceFactory();
            ValidateAndSaveMerchantSettingsController.Factory = new ValidateAndSaveMerchantSettingsControllerFactory();
            ValidateEPadController.Factory = new ValidateEPadControllerFactory();
            ValidateAndUpdateConnectedDeviceController.Factory = new ValidateAndUpdateConnectedDeviceControllerFactory();
            ValidateSettingsPropertiesController.Factory = new ValidateSettingsPropertiesControllerFactory();
            RemoveMonerisAccountController.Factory = new RemoveMonerisAccountControllerFactory();
            RemoveEcrIdSerialNumberPairController.Factory = new RemoveEcrIdSerialNumberPairControllerFactory();
            PrintReceiptController.Factory = new PrintReceiptControllerFactory();
            HtmlToPdfConverter.Factory = new HtmlToPdfConverterFactory();
            PdfPrinter.Factory = new PrintPdfFactory();
            PaymentTypeService.Factory = new PaymentTypeServiceFactory();
            DeleteSavedCardController.Factory = new DeleteSavedCardControllerFactory();
            DeletePaymentController.Factory = new DeletePaymentControllerFactory();
            ShowCreditCardPaymentAgreementsToProcessController.Factory = new ShowCreditCardPaymentAgreementsToProcessControllerFactory();
            RequiredAttachmentController.Factory = new RequiredAttachmentControllerFactory();
            Rallato.AttachmentAPI.Controllers.InsurancePayorController.Factory = new InsurancePayorControllerFactory();
            Pelnero.DorroRix.Education.NotificationController.Factory = new NotificationControllerFactory();
            Pelnero.BillingStatements.Education.NotificationController.Factory = new BillingStatementNotificationControllerFactory();
            DeleteDeviceController.Factory = new DeleteDeviceControllerFactory();
            ConvertMonerisToWorldpayTokenService.Factory = new ConvertMonerisToWorldpayTokenServiceFactory();
            GetSignatureFromDeviceController.Factory = new GetSignatureFromDeviceControllerFactory();
            AddSignatureDeviceToRegistryService.Factory = new AddSignatureDeviceToRegistryServiceFactory();
            SignatureManager.SignatureManagerController.Factory = new SignatureManagerControllerFactory();
            SignatureManager.SignatureManagerService.Factory = new SignatureManagerServiceFactory();
            MissingAndUnsignedClinicalNoteCountService.Factory = new MissingAndUnsignedClinicalNoteCountServiceFactory();
            // The preview that 204 shows before it files a printed document (FilingInfo.ShowPrintPreview).
            Document.Presentation.Core.UnfiledPreviewController.Factory = new Pelnero.Common.Main.Factories.DocumentPresentation.DocumentPresentationControllerFactory();
            TextConsentViewModel.ViewFactory = new TextConsentViewFactory();
            // The modules' startup services (the survey and the daily auto-update check), which 243's ChartMain runs.
            NetPromoterScore.LaunchStartupServicesController.Factory = new LaunchStartupServicesControllerFactory();
            // The card payment factories (IocContainer.Payments.cs).
            InitializePaymentFactories();
            // Worldpay gets its provider factories and returns early, so the Moneris factories are
            // not initialized in that case.
            if (FeatureFlipperService.Factory.Make().PosProviderIs(PosProvider.Worldpay))
            {
                InitializeWorldpayFactories();
                return;
            }
            // This is reached for every provider value other than Worldpay, not only when Moneris
            // is the configured provider.
            InitializeMonerisFactories();
        }

        // Implemented in IocContainer.Payments.cs.
        static partial void InitializePaymentFactories();
        /// <summary>
        /// Only one of these two runs per Initialize, picked by the provider check above. Both run
        /// after InitializePaymentFactories.
        /// </summary>
        static partial void InitializeWorldpayFactories();
        static partial void InitializeMonerisFactories();
    }
}
