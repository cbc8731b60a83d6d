/*
 * Loads a receipt for reprinting. It looks up the patient for the receipt id, builds the name
 * substitutions and reads the receipt, then builds the print model through the base class. The
 * model goes to the reprint presenter together with the print options and the default option for
 * that receipt. Any failure in Execute shows one generic printing error.
 */
using System.Collections.Generic;
using Brivino.Core;
using Brivino.Core.Entities;
using Brivino.Pos.Core.CreditCardTransactionReceipt;
using Brivino.Pos.Core.Patient;
using Brivino.Pos.Core.PrintReceipt;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Core.Signature;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.Reprint {
    public class ReprintReceiptUseCase : PrintReceiptBaseUseCase {
        private readonly ICreditCardReceiptDao creditCardReceiptDao;
        private readonly IPatientDao patientDao;
        private readonly IMessagePresenter messagePresenter;
        private readonly IReprintReceiptPresenter reprintReceiptPresenter;
        private readonly IPrintOptionsService printOptionsService;

        public ReprintReceiptUseCase(ICreditCardReceiptDao creditCardReceiptDao, IPatientDao patientDao, IMessagePresenter messagePresenter, IReprintReceiptPresenter reprintReceiptPresenter, IPrintOptionsService printOptionsService,
                                        IGlobalSettingsService globalSettingsService, IPracticeSettingsDao practiceSettingsDao, ISignatureDao signatureDao)
            : base(globalSettingsService, practiceSettingsDao, signatureDao) {
            this.creditCardReceiptDao = creditCardReceiptDao;
            this.messagePresenter = messagePresenter;
            this.reprintReceiptPresenter = reprintReceiptPresenter;
            this.patientDao = patientDao;
            this.printOptionsService = printOptionsService;
        }

        public void Execute(IDataId dataId) {
            try {
                // Patient data is read before the receipt; a failure in either lookup, or in
                // building the model, goes to the catch below.
                var patient = patientDao.GetPatientDataFromCreditCardReceiptId(dataId);
                var receiptEntityDictionary = BuildReceiptEntityDictionary(patient);
                var creditCardReceipt = creditCardReceiptDao.ReadCreditCardReceipt(dataId);
                var printCreditCardReceiptModel = BuildPrintRequestModel(creditCardReceipt, receiptEntityDictionary);
                DisplayReceiptForReprint(printCreditCardReceiptModel);
            }
            catch {
                messagePresenter.DisplayErrorMessage(new MessageDetails {
                    Title = BrivinoProductFactory.ApplicationName,
                    Message = "An error occurred printing credit card receipt"
                });
            }
        }

        /// <summary>
        /// The keys come from the base class. The patient's name fills the entity name, and
        /// "Patient Name" is the label shown beside it.
        /// </summary>
        private Dictionary<string, string> BuildReceiptEntityDictionary(PatientData patient) {
            return new Dictionary<string, string> {
                {EntityName, patient.PatientName},
                {EntityNameIdentifier, "Patient Name"}
            };
        }

        /// <summary>
        /// Public, so a prebuilt model can be shown directly; called that way it is not covered by
        /// Execute's catch. The default option is looked up by the receipt's DataId.
        /// </summary>
        public void DisplayReceiptForReprint(PrintCreditCardReceiptModel printCreditCardReceiptModel) {
            reprintReceiptPresenter.DisplayReprintDialog(printCreditCardReceiptModel, printOptionsService.Load(), printOptionsService.GetDefaultOption(printCreditCardReceiptModel.Receipt.DataId));
        }
    }
}
