/*
 * Declares the split-payment engine contract. It is set up with an allocation type, patient,
 * guarantor and payment. It builds payment rows for provider and patient pairs, divides an amount
 * across rows by a split method, and derives provider balances from a set of rows. Initialize and
 * InitializeProvPaymentData report success as bool, as do SetSplitPayAmounts and Split.
 */
using System.Collections.Generic;
using Rallato.Common.Finance;

namespace Rallato.AccountAPI.Payments.Business
{
	public interface ISplitPaymentLogic
	{
        bool IsAutoAllocateToInactiveProviderEnabled { get; set; }
	    int GuarantorId { get; }
	    int LastUsedPatientId { get; }
	    int LastUsedPaymentId { get; }
	    EPaymentAllocationType PaymentAllocationType { get; }
		bool AutoAllocateToInactiveProvider { get; set; }
		void CleanMemory();
		IPaymentDisplayData CreateNewPaymentDisplayData( IProviderDisplayData provider, IPatientDisplayData patient, decimal balance, decimal estimate );
		/// <summary>
		/// Dispose is a plain member: the interface does not derive from IDisposable, so a using
		/// block cannot call it.
		/// </summary>
		void Dispose();
		IEnumerable<IPaymentDisplayData> GeneratePayments();
		IEnumerable<IProviderBalanceData> GenerateProviderBalances( IEnumerable<IPaymentDisplayData> payments );
		List<IPaymentDisplayData> GetPayments();
		List<IProviderBalanceData> GetProviderBalances( IEnumerable<IPaymentDisplayData> splitPayList );
		bool Initialize( EPaymentAllocationType allocationType, int patientId, int guarantorId, int paymentId );
		bool InitializeProvPaymentData( EPaymentAllocationType allocationType, int originalPatId, int guarId, bool bInitialCall, int OriginalPayRecId );
		bool SetSplitPayAmounts( EPaymentSplitMethod eMethod, decimal aAmount, IEnumerable<IPaymentDisplayData> splitPaymentList, IEnumerable<IPaymentDisplayData> selectedPayments );
		bool Split(EPaymentSplitMethod method, decimal amount, IEnumerable<IPaymentDisplayData> payments, IEnumerable<IPaymentDisplayData> selectedPayments );
	}
}
