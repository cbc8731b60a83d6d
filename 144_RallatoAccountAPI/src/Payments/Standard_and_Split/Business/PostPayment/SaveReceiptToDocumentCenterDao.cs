/*
 * Saves a payment receipt as an RTF document in the document center under the Patient Insurance
 * category, attached to the given entity id and type. If that attachment fails, which is reported
 * as a returned id of 0, an error is logged and the save is retried with the unfiled-documents
 * key. A second failure is only logged.
 */
namespace Rallato.AccountAPI.Payments.Standard_and_Split.Business.PostPayment
{
	using Common.Documents;
	using Brivino.Logging;
	using POAssist;
	using POAssist.Documents;
	using Persist;
	using Persist.Core;
	public class SaveReceiptToDocumentCenterDao: ISaveReceiptToDocumentCenterDao
	{
		private readonly ILog _log = Logging.MakeLogger(typeof(SaveReceiptToDocumentCenterDao));
		private const string CategoryName = "Patient Insurance";
		private const string Postfix = "Insurance Payment";
		
		public void Save(string receipt, int insuranceCarrierId, EAttachmentEntityType entityType)
		{
			DocumentAttachmentKey key = new DocumentAttachmentKey() { ForiegnKey = insuranceCarrierId, Type = entityType };
			// One connection serves both attempts and is disposed when the using block ends.
			using (var connection = Manager.GetNewConnection())
			{
				var documentCreator = new DocumentCreator();

				if (DocumentCenterFailedToCreateAttachment(documentCreator.SaveStringToDocCenter(receipt, "Payment Receipt", CategoryName, Postfix, EDocumentFormat.RTF, key, connection)))
				{
					_log.Error(string.Format("Could not save receipt to document center for insurance carrier {0} - saving to unfiled documents.", insuranceCarrierId));
					SaveReceiptInUnfiledDocuments(receipt, documentCreator, connection);
				}
			}
		}

		/// <summary>
		/// Uses the fixed unfiled key instead of the carrier key, with the same title, category,
		/// postfix and format.
		/// </summary>
		private void SaveReceiptInUnfiledDocuments(string receipt, DocumentCreator documentCreator, Connection connection)
		{
			DocumentAttachmentKey key = UnfiledDocumentEntity.UnfiledAttachmentKey;
			if (DocumentCenterFailedToCreateAttachment(documentCreator.SaveStringToDocCenter(receipt, "Payment Receipt", CategoryName, Postfix, EDocumentFormat.RTF, key, connection)))
			{
				_log.Error("Could not save receipt to unfiled documents.");
			}
		}

		/// <summary>
		/// 0 is attachment center's indication of failure.
		/// </summary>
		private static bool DocumentCenterFailedToCreateAttachment(int docCenterId)
		{
			return docCenterId == 0;
		}
	}
}
