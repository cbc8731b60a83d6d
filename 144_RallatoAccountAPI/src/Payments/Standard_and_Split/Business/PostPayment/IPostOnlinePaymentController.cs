/*
 * Posts an online card payment from a receipt, patient, provider, source, ids and note, and
 * returns the response.
 */
using Brivino.Pos.Entities;

namespace Rallato.AccountAPI.Payments.Standard_and_Split.Business.PostPayment
{
	public interface IPostOnlinePaymentController
	{
		PaymentResponse Execute( CreditCardReceipt creditCardReceipt, PatientData patientData, string provider, SourceFieldType paymentSource, string submissionId, string referenceId, string note );
	}
}
