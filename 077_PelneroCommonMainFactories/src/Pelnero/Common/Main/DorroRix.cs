using System.Windows.Forms;
using Pelnero.DorroRix.Core.IndependentRefund;
using Pelnero.DorroRix.Core.Main;
using Pelnero.DorroRix.DataAccess;
using Rallato.Common;
using Pelnero.DataAccess.Faircom;
using Pelnero.DorroRix.Core.EnableDorroRix;
using Pelnero.Finance.Core;
using Brivino.Pos.Core.CreditCardManager;
using Brivino.Pos.Core.FeatureFlipper;
using Brivino.Pos.Core.IndependentRefund;
using Brivino.Pos.Core.Ledger;
using Brivino.Pos.Core.Message;
using Brivino.Pos.Core.Reprint;
using Brivino.Pos.Core.TransactionDetails;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Core.ValidateEPad;
using Brivino.Pos.Entities;
using Brivino.Pos.Gui.WinForms;

namespace Pelnero.Common.Main
{
    /// <summary>
    /// Entry points and configuration for DorroRix
    /// </summary>
    public class DorroRix
    {
        /// <summary>
        /// Shared across calls; LaunchSettings replaces it on every launch.
        /// </summary>
        private static DorroRixDataId dataId = null;

        /// <summary>
        /// Caller-facing result, kept separate from the payment library's TransactionResultType so
        /// callers need no reference to it.
        /// </summary>
        public enum DorroRixTransactionResult
        {
            Approved,
            NotApproved,
            Error
        }

        /// <summary>
        /// Processes a Ledger Adjustment refund through DorroRix, posts it back to the ledger as a CC transaction
        /// </summary>
        /// <param name="doManualCardEntry">Prompt for manual card entry</param>
        /// <param name="patientId">id of the patient the credit card refund relates to</param>
        /// <param name="patientName">name of the patient the credit card refund relates to</param>
        /// <param name="adjustment">refund amount and other infomation</param>
        /// <returns>true if refund processed correctly</returns>
        public static DorroRixTransactionResult ProcessRefund(
            bool doManualCardEntry,
            int patientId,
            string patientName,
            Adjustment adjustment
            )
        {
            // The receipt names the patient while the data id carries the guarantor, so the refund
            // is tied to the guarantor's account rather than the individual patient.
            TransactionRequest transactionRequest = new TransactionRequest()
            {
                Amount = adjustment.Amount,
                TransactionType = TransactionType.Refund,
                DoManualCardEntry = doManualCardEntry,
                NamedReceiptEntityData = new PatientData
                {
                    PatientName = patientName,
                    PatientId = patientId,
                    GuarantorId = adjustment.GuarantorId
                },
                DataId = new DorroRixDataId
                {
                    PatientId = adjustment.GuarantorId,
                }
            };

            // The DAOs and services are built fresh for each refund; nothing is shared with other
            // entry points.
            var creditCardReceiptDao = new CreditCardReceiptDao();
            var adjustmentDao = new AdjustmentDao();
            var paymentAgreementPaymentDao = new PaymentAgreementPaymentDao();
            var saveRefundCreditCardReceiptService = new SaveRefundCreditCardReceiptService(
                creditCardReceiptDao,
                adjustmentDao,
                paymentAgreementPaymentDao
            );
            // The use case receives the adjustment itself, so posting back to the ledger uses the
            // same amount and guarantor as the request.
            var postIndependantRefundUseCase = new PostIndependentRefundUseCase(adjustment,
                saveRefundCreditCardReceiptService,
                new MessagePresenter(new MessageView()),
                new TransactionPresenter());
            // Delegates to the overload that takes any IPostCreditCardTransactionUseCase.
            return ProcessRefund(postIndependantRefundUseCase, transactionRequest);
        }

        /// <summary>
        /// Runs the independent refund controller and maps its outcome; the controller factory must
        /// already be assigned by IocContainer.Initialize.
        /// </summary>
        private static DorroRixTransactionResult ProcessRefund(
           IPostCreditCardTransactionUseCase postTransactionUseCase,
           TransactionRequest transactionRequest)
        {
            IProcessIndependentRefundController controller =
                Pelnero.DorroRix.Core.IndependentRefund.ProcessIndependentRefundController.Factory.Make(postTransactionUseCase);
            TransactionResultType transactionResult = controller.Execute(transactionRequest);

            // Any result other than Approved or NotApproved is reported as Error.
            return ConvertToDorroRixResult(transactionResult);
        }

        /// <summary>
        /// Launches DorroRix Settings
        /// </summary>
        public static void LaunchSettings()
        {
            // Security setup runs before the controller is made, as in the other launch and enable
            // entry points.
            SecurityHelper.Setup();
            ISettingsController settingsController = SettingsController.Factory.Make();
            // Settings run with a fresh data id built with the false flag and no patient or
            // receipt.
            dataId = new DorroRixDataId(false);
            settingsController.Execute(dataId);
        }

        /// <summary>
        /// Enables DorroRix for the system.
        /// </summary>
        public static void EnableDorroRix()
        {
            // EnableDorroRix performs security setup before making the controller;
            // UpgradePPLeEmvToDorroRix below does not.
            SecurityHelper.Setup();
            EnableDorroRixController controller = EnableDorroRixController.Factory.Make();
            controller.Execute();
        }

        /// <summary>
        /// Checks in DorroRix is activated
        /// </summary>
        public static bool IsDorroRixActivated()
        {
            // Each call makes a new OptionsDao through its factory, which IocContainer assigns at
            // start-up.
            return OptionsDao.Factory.Make().IsDorroRixActivated;
        }

        /// <summary>
        /// Sets whether DorroRix is activated
        /// </summary>
        public static void SetDorroRixActivated(bool isActivated)
        {
            // Writes the activation flag through the options DAO; IsDorroRixActivated reads the
            // same property.
            OptionsDao.Factory.Make().IsDorroRixActivated = isActivated;
        }

        /// <summary>
        /// Upgrades EMV to DorroRix
        /// </summary>
        public static void UpgradePPLeEmvToDorroRix()
        {
            EnableDorroRixController controller = EnableDorroRixController.Factory.Make();
            controller.UpdatePPLeEmvToDorroRix();
        }

        /// <summary>
        /// Check if DorroRix Feature is Available
        /// </summary>
        /// <returns>True/False</returns>
        public static bool IsDorroRixFeatureAvailable()
        {
            // These availability checks each make a new feature flipper service, so repeated calls
            // pay for repeated construction.
            return FeatureFlipperService.Factory.Make().IsDorroRixFeatureAvailable();
        }

        public static bool IsDorroRixSaveCardFeatureAvailable()
        {
            return FeatureFlipperService.Factory.Make().IsDorroRixSaveCardFeatureAvailable();
        }

        public static bool IsDorroRixReprintFeatureAvailable()
        {
            return FeatureFlipperService.Factory.Make().IsDorroRixReprintFeatureAvailable();
        }

        private static DorroRixTransactionResult ConvertToDorroRixResult(
            TransactionResultType transactionResult)
        {
            // Unknown or future TransactionResultType values fall through to Error, so a new
            // approval-like value would not count as approved.
            switch (transactionResult)
            {
                case TransactionResultType.Approved:
                    return DorroRixTransactionResult.Approved;
                case TransactionResultType.NotApproved:
                    return DorroRixTransactionResult.NotApproved;
                default:
                    return DorroRixTransactionResult.Error;
            }
        }

        /// <summary>
        /// Initializes DorroRix, if enabled.
        /// </summary>
        public static void InitializeDorroRix()
        {
            SecurityHelper.Setup();

            // Visual styles are enabled only when DorroRix is activated; otherwise this method
            // only performs security setup.
            if (IsDorroRixActivated())
            {
                Application.EnableVisualStyles();
            }
        }

        /// <summary>
        /// Launches the Credit Card Manager
        /// </summary>
        /// <param name="guarId">Guarantor Id</param>
        public static void LaunchCreditCardManager(int guarId)
        {
            CreditCardManagerController controller = CreditCardManagerController.Factory.Make();
            // The card manager is keyed by guarantor id, stored in the PatientId field.
            DorroRixDataId dataId = new DorroRixDataId() { PatientId = guarId };
            controller.Execute(dataId);
        }

        /// <summary>
        /// Launch ReprintReceiptController
        /// </summary>
        public static void LaunchReprintReceipt(int creditCardReceiptId)
        {
            IReprintReceiptController controller = ReprintReceiptController.Factory.Make();

            // Reprint locates the receipt by ReceiptId only; no patient id is set.
            var dataId = new DorroRixDataId(false) { ReceiptId = creditCardReceiptId };
            controller.Execute(dataId);
        }

        /// <summary>
        /// Validates signature device
        /// </summary>
        /// <returns>True/False</returns>
        public static bool IsValidEPadDevice(string deviceId)
        {
            ValidateEPadController controller = ValidateEPadController.Factory.Make();
            // Returns whatever the controller decides for the given device id.
            return controller.Execute(deviceId);
        }
    }
}
