/*
 * Files a credit card receipt into the Document Center under an insurance carrier rather than
 * sending it to a printer. PrintReceipt reads the carrier id from the receipt's data id and copies
 * the card's last four digits into a static on BatchInsurancePaymentViewModel. It then saves the
 * receipt HTML as a DentalCarrier attachment and shows a confirmation message.
 */
using Rallato.AccountAPI.Payments.Batch;
using Rallato.AccountAPI.Payments.Standard_and_Split.Business.PostPayment;
using Rallato.Common.Documents;
using Pelnero.Common.Entities;
using Rallato.Common.Forms;
using Brivino.Pos.Core.PrintReceipt;

namespace Pelnero.Common.Main
{
    public class InsuranceDocumentCenterReceiptPrinter : IReceiptPrinter
    {
        /// <summary>
        /// These fields are shared by every instance, and the properties below create a default on
        /// first read.
        /// </summary>
        private static ISaveReceiptToDocumentCenterDao saveReceiptDao;
        private static IMessageProvider messageProvider;

        public static ISaveReceiptToDocumentCenterDao SaveReceiptDao
        {
            // Setting a value replaces the DAO for all printers. Setting null makes the next read
            // create a fresh default.
            get { return saveReceiptDao ?? (saveReceiptDao = new SaveReceiptToDocumentCenterDao()); }
            set { saveReceiptDao = value; }
        }

        public static IMessageProvider MessageProvider
        {
            get => messageProvider ?? (messageProvider = new MessageProvider());
            set => messageProvider = value;
        }

        public void PrintReceipt(string printer, string documentTitle, string html, PrintCreditCardReceiptModel printCreditCardReceiptModel)
        {
            // The receipt's DataId must be an InsurancePayDataId. Any other type makes this cast
            // throw before anything is saved or shown.
            int carrierId = ((InsurancePayDataId)printCreditCardReceiptModel.Receipt.DataId).CarrierId;

            PopulateLast4DigitsOfCreditCard(printCreditCardReceiptModel);

            SaveReceiptDao.Save(html, carrierId, EAttachmentEntityType.DentalCarrier);
            
            MessageProvider.Show(new MessageDetails
            {
                Text = "Receipt sent to Document Center",
                Title = "Pelnero",
                Buttons = System.Windows.Forms.MessageBoxButtons.OK,
                Icon = System.Windows.Forms.MessageBoxIcon.Information
            });
        }

        private void PopulateLast4DigitsOfCreditCard(PrintCreditCardReceiptModel printCreditCardReceiptModel)
        {
            BatchInsurancePaymentViewModel.Last4OfCreditCard = printCreditCardReceiptModel.Receipt.LastFour;
        }
    }
}
