/*
 * Declares the contract for entering, editing and deleting one payment and its split across
 * providers and patients. It merges the allocation element with the split-payment manager. It adds
 * payment fields, payment agreement and PowerPay data, and change checks per channel. Its write
 * calls are plain, with a card receipt and patient, or online with submission and reference ids.
 * Allocation type, split method and target patient are changed through methods rather than
 * setters.
 */
using System;
using System.Collections.Generic;
using Rallato.Common.Finance;
using Rallato.Controls.Core.DataProviders;
using Rallato.POAssist.Account;
using Rallato.POAssist.Finance;
using Brivino.Pos.Entities;

namespace Rallato.AccountAPI.Payments
{
    using PaymentAgreement = Rallato.POAssist.Finance.PaymentAgreement;
	public interface IPaymentManager : IAllocationExtendedElement, ISplitPaymentManager
	{
		int PaymentId { get; }
		PaymentAgreement PaymentAgreement { get; }
		void SetPaymentAllocationType( EPaymentAllocationType newPaymentAllocationType, bool forceRedistribute = false );
		bool AutoAllocateToInactiveProvider { get; set; }
		int PowerPayTransactionId { get; }
		DateTime PaymentDate { get; set; }
		bool HasPaymentAgreement { get; }
		DateTime PaymentAgreementDate { get; }
		/// <summary>
		/// Redeclared because both IAllocationExtendedElement and ISplitPaymentManager bring a
		/// PaymentAllocationType; without it, reading that member through IPaymentManager would be
		/// ambiguous.
		/// </summary>
		EPaymentAllocationType PaymentAllocationType { get; }
		short PaymentType { get; set; }
		void ChangePaymentAmount( decimal newAmount );
		string CheckNumber { get; set; }
		string BankNumber { get; set; }
		bool IsNewPayment { get; }
		bool ApplyToPaymentAgreement { get; set; }
		PaymentTypeDataProvider PaymentTypeProvider { get; }
		string NoteText { get; set; }
		int LastError { get; }
		bool ChangesOccurred();
		bool ChangesOccurredPowerPay();
		bool ChangesOccurredInDorroRix();
		void SetPaymentSplitMethod( EPaymentSplitMethod newPaymentSplitMethod );
		void CleanMemory();
		bool SetApplyToSpecificPatient( int patientForeignKey );
		bool WritePayments();
		bool WritePayments( CreditCardReceipt creditCardReceipt, PatientData patient );
		bool WriteOnlinePayments( CreditCardReceipt creditCardReceipt, PatientData patient, string submissionId, string referenceId );
		bool DeletePayment();
		EPaymentDBOperation GetLastModifiedPayments( out List<IBatchPaymentData> items );
		int GetGuarIdByPatientId( int patientId );

		string CareCreditPracticeMemoText { get; set; }
		string CareCreditFinanceOptionText { get; set; }
		bool ArePaymentsValid { get; }
	}

}
