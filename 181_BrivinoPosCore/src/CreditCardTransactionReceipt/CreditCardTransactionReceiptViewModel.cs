/*
 * Backs the receipt screen shown after a card transaction. The receipt entity may be a patient or
 * another named entity. When it is not a patient, a placeholder with PatientId 0 is used, and
 * every patient-only option, such as signature errors, saving the card and the print button, stays
 * hidden. The tokenize command saves the card from the approved receipt. Printing sends that
 * receipt with an entity dictionary and closes the view. For a non-patient entity, closing prints
 * first.
 */
using System.Collections.Generic;
using System.Windows.Input;
using Brivino.Core.Entities;
using Brivino.Gui.Mvvm;
using Brivino.Pos.Core.FeatureFlipper;
using Brivino.Pos.Core.PrintReceipt;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Core.TokenizeCreditCard;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.CreditCardTransactionReceipt
{
    public class CreditCardTransactionReceiptViewModel : BaseViewModel
    {
        public IDataId DataId { get; set; }

        public string ResponseMessage { get; set; }

        public string Amount { get; set; }

        public string CardInfo { get; set; }

        public TransactionReceiptResponse Response { get; set; }

        /// <summary>
        /// The print option list must be set before this is read; the combo box is enabled only
        /// when there is more than one choice.
        /// </summary>
        public bool EnablePrintOptionComboBox => PrintOptions.Count > 1;

        private bool signatureDeviceErrorVisible;

        public bool SignatureDeviceErrorVisible
        {
            // The stored flag is ignored when no patient is selected.
            get => signatureDeviceErrorVisible && IsPatientSelected;
            set
            {
                signatureDeviceErrorVisible = value;
                NotifyPropertyChanged("signatureDeviceErrorVisible");
            }
        }


        private bool enableSaveCard;

        public bool EnableSaveCard
        {
            get => enableSaveCard;
            set
            {
                enableSaveCard = value;
                NotifyPropertyChanged("enableSaveCard");
            }
        }

        private bool cardTokenizedSuccesfully;
        public bool CardTokenizedSuccessfully
        {
            get => cardTokenizedSuccesfully;
            set
            {
                cardTokenizedSuccesfully = value;
                NotifyPropertyChanged("cardTokenizedSuccesfully");
            }
        }

        private PatientData patient;
        private readonly NamedReceiptBase namedReceipt;
        private readonly IPosFeatureFlipperService featureFlipperService;

        private bool saveCardButtonVisible = false;
        public bool SaveCardButtonVisible
        {
            // The button shows only when the feature flag is on, a patient is selected and the
            // flag has been set.
            get => featureFlipperService.IsDorroRixSaveCardFeatureAvailable() && IsPatientSelected && saveCardButtonVisible;
            set
            {
                saveCardButtonVisible = value;
                NotifyPropertyChanged("saveCardButtonVisible");
            }
        }

        private bool printReceiptButtonVisible = false;
        public bool PrintReceiptButtonVisible
        {
            // Starts true only when the entity is a patient, because SetupPatientData sets it.
            get => IsPatientSelected && printReceiptButtonVisible;
            set
            {
                printReceiptButtonVisible = value;
                NotifyPropertyChanged("printReceiptButtonVisible");
            }
        }

        private const string InsuranceCarrierName = "Insurance Carrier Name";
        private const string PatientName = "Patient Name";
        private const string EntityNameIdentifier = "EntityNameIdentifier";
        private const string EntityName = "EntityName";

        /// <summary>
        /// PatientId 0 marks the placeholder that stands in when the entity is not a patient.
        /// </summary>
        private bool IsPatientSelected => patient.PatientId != 0;

        public CreditCardTransactionReceiptViewModel(
            IInvoker view,
            IPosFeatureFlipperService featureFlipperService,
            NamedReceiptBase namedReceiptEntity) : base(view)
        {
            this.featureFlipperService = featureFlipperService;
            
            // Saving stays enabled until a tokenization succeeds.
            enableSaveCard = true;
            namedReceipt = namedReceiptEntity;

            SetupPatientData(namedReceiptEntity);
        }

        private void SetupPatientData(NamedReceiptBase namedReceiptEntity)
        {
            // Only a PatientData entity is kept as the patient and turns on printing; any other
            // entity leaves both unset.
            if(namedReceiptEntity is PatientData patient)
            {
                this.patient = patient;
                printReceiptButtonVisible = true;
            }

            // Replaces a missing patient with an all-empty record, so later reads of patient never
            // meet null.
            this.patient = this.patient ?? new PatientData
            {
                PatientId = 0,
                GuarantorId = 0,
                PatientName = string.Empty,
                GuarantorName = string.Empty,
                ZipCode = string.Empty
            };
        }

        public List<PrintOptionsViewModel> PrintOptions { get; set; }

        public PrintReceiptOption SelectedPrintOption { get; set; }

        private ICommand tokenizeCardCommand;

        public ICommand TokenizeCardCommand => tokenizeCardCommand ?? (tokenizeCardCommand = CommandFactory.Make(TokenizeCard));

        /// <summary>
        /// Needs Response and its ApprovedReceipt, because the order id, transaction number, card
        /// type and last four are all taken from them.
        /// </summary>
        private void TokenizeCard()
        {
            var controller = TokenizeCreditCardController.Factory.Make();
             var tokenizedCardData = new TokenizeTransactionRequest
                 {
                     OrderId = Response.ApprovedReceipt.OrderId,
                     TransactionId = Response.ApprovedReceipt.TransactionNumber,
                     PatientData = patient,
                     CardType = Response.ApprovedReceipt.CardType,
                     LastFour = Response.ApprovedReceipt.LastFour
                 };

            var savedToken = controller.Execute(DataId, tokenizedCardData);
            // After success the card is marked saved and saving is disabled, so the same card
            // cannot be submitted again from this screen. After a failure both stay as they were.
            if(savedToken.IsSuccessful)
            {
                CardTokenizedSuccessfully = true;
                EnableSaveCard = false;
            }
        }

        #region PrintCommand

        private ICommand printReceiptCommand;
        public ICommand PrintReceiptCommand => printReceiptCommand ?? (printReceiptCommand = CommandFactory.Make<IClosable>(ExecutePrintReceipt));

        /// <summary>
        /// Prints the approved receipt with the chosen option and entity dictionary, then closes
        /// the parent view.
        /// </summary>
        protected virtual void ExecutePrintReceipt(IClosable parent)
        {
            var receiptEntityDictionary = BuildReceiptEntityDictionary();
            var printController = PrintReceiptController.Factory.Make();
            printController.Execute(Response.ApprovedReceipt, SelectedPrintOption, receiptEntityDictionary);

            parent.CloseView();
        }

        /// <summary>
        /// For a patient named "Ann", this yields EntityName "Ann" and EntityNameIdentifier
        /// "Patient Name". For any other entity, the identifier is "Insurance Carrier Name".
        /// </summary>
        private Dictionary<string, string> BuildReceiptEntityDictionary()
        {
            var receiptEntityDictionary = new Dictionary<string, string>();
            receiptEntityDictionary.Add(EntityName, namedReceipt.GetName());

            if (patient.PatientId != 0)
            {
                receiptEntityDictionary.Add(EntityNameIdentifier, PatientName);
                return receiptEntityDictionary;
            }

            receiptEntityDictionary.Add(EntityNameIdentifier, InsuranceCarrierName);
            return receiptEntityDictionary;
        }

        #endregion

        #region CloseCommand

        private ICommand closeCommand;
        public ICommand CloseCommand => closeCommand ?? (closeCommand = CommandFactory.Make<IClosable>(ExecuteCloseCommand));

        private void ExecuteCloseCommand(IClosable parent)
        {
            // Without a patient, closing goes through printing, which closes the view itself, so a
            // non-patient receipt is always printed.
            if(patient.PatientId == 0)
            {
                ExecutePrintReceipt(parent);
                return;
            }

            parent.CloseView();
        }

        #endregion
    }
}
