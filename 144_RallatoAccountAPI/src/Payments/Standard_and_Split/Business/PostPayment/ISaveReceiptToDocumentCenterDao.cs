/*
 * Saves a receipt string as an attachment for a carrier id and entity type.
 */
using Rallato.Common.Documents;

namespace Rallato.AccountAPI.Payments.Standard_and_Split.Business.PostPayment
{
	public interface ISaveReceiptToDocumentCenterDao
	{
		void Save( string receipt, int insuranceCarrierId, EAttachmentEntityType entityType );
	}
}
