/*
 * One split-payment row that ties a patient and provider to a balance, an estimate and an editable
 * amount. The provider id, patient name and amount are the only settable members.
 */
namespace Rallato.AccountAPI.Payments
{
    public interface IPaymentDisplayData
    {
    	int PatientId { get; }
    	string ProviderId { get; set; }
    	bool IsProviderInactive { get; }
    	string PatientName { get; set; }
    	bool IsPatientArchived { get; }
    	bool IsPatientGuarantor { get; }
		bool CanAddProvider { get; }
		decimal Balance { get; }
		decimal Estimate { get; }
		decimal Amount { get; set;}
		int GuarantorId { get; }
		int PaymentDBId { get; }
		string PatientDisplayString { get; }
		string ProviderDisplayString { get; }
    }
}
