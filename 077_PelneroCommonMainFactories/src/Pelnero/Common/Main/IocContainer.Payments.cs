// The part of IocContainer (IocContainer.cs) that sets the card payment factories: the provider-independent
// ones, then the Worldpay or the Moneris set as the feature switch names the provider.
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
using Rallato.Controls.HeadOfHouseChange;

namespace Pelnero.Common.Main
{
    public static partial class IocContainer
    {
        static partial void InitializePaymentFactories()
        {
            DetectDeviceController.Factory = new DetectDeviceControllerFactory();
            ProcessCreditCardPaymentController.Factory = new ProcessCreditCardPaymentControllerFactory();
            LoadMerchantSiteController.Factory = new LoadMerchantSiteControllerFactory();
            SettingsController.Factory = new SettingsControllerFactory();
            EnableDorroRixController.Factory = new EnableDorroRixControllerFactory();
            ValidateAndSaveSettingsController.Factory = new ValidateAndSaveSettingsControllerFactory();
            SaveDeviceSettingsController.Factory = new SaveDeviceSettingsControllerFactory();
            InitializeDorroRixMonerisController.Factory = new InitializeDorroRixControllerFactory();
            Brivino.Pos.Worldpay.Core.ConnectedDevices.ManageConnectedDeviceController.Factory = new ManageConnectedDeviceControllerWorldpayFactory();
            ValidateAndCreateConnectedDeviceController.Factory = new ValidateAndCreateConnectedDeviceControllerFactory();
            KeyExchangeController.Factory = new KeyExchangeControllerFactory();
            ProcessIndependentRefundController.Factory = new ProcessIndependentRefundControllerFactory();
            ReceiptDetailController.Factory = new ReceiptDetailControllerFactory();
            VoidController.Factory = new VoidControllerFactory();
            TokenizeCreditCardController.Factory = new TokenizeCreditCardControllerFactory();
            AddCreditCardController.Factory = new AddCreditCardControllerFactory();
            ViewSavedConsentController.Factory = new ViewSavedConsentControllerFactory();
            RefundOriginalCardController.Factory = new RefundOriginalCardControllerFactory();
            CreditCardManagerController.Factory = new CreditCardManagerControllerFactory();
            ProcessSavedCardPurchaseController.Factory = new ProcessSavedCardPurchaseControllerFactory();
            ReprintReceiptController.Factory = new ReprintReceiptControllerFactory();
            ProcessListOfPaymentAgreementsController.Factory = new ProcessListOfPaymentAgreementsControllerFactory();
            NotificationOfDuePaymentAgreementsController.Factory = new NotificationOfDuePaymentAgreementsControllerFactory();
            ShowHeadOfHouseChangeController.Factory = new ShowHeadOfHouseChangeControllerFactory();
            UpdateDorroRixPaymentTypes.Factory = new UpdateDorroRixPaymentTypesFactory();
            PostOnlinePaymentController.Factory = new Pelnero.Common.Main.Factories.WebSync.PostWebSyncPaymentControllerFactory();
        }

        /// <summary>
        /// Reassigns the Worldpay factories already set above; the result is the same instances'
        /// types.
        /// </summary>
        static partial void InitializeWorldpayFactories()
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
        static partial void InitializeMonerisFactories()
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
    }
}
