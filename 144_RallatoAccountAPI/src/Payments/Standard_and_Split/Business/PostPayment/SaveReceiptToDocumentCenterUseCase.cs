/*
 * Saves an insurance payment receipt for a dental carrier by passing the receipt text and company
 * id to the DAO with the DentalCarrier entity type. Execute is internal, so only code in this
 * assembly can call it.
 */
using Rallato.Common.Documents;

namespace Rallato.AccountAPI.Payments.Standard_and_Split.Business.PostPayment
{
    public class SaveReceiptToDocumentCenterUseCase
    {
        private readonly ISaveReceiptToDocumentCenterDao saveReceiptToDocumentCenterDao;

        public SaveReceiptToDocumentCenterUseCase(ISaveReceiptToDocumentCenterDao saveReceiptToDocumentCenterDao)
        {
            this.saveReceiptToDocumentCenterDao = saveReceiptToDocumentCenterDao;
        }

        internal void Execute(string receipt, int insuranceCompanyId)
        {
            saveReceiptToDocumentCenterDao.Save(receipt, insuranceCompanyId, EAttachmentEntityType.DentalCarrier);
        }
    }
}
