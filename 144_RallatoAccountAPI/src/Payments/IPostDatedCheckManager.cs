/*
 * Contract for scheduling post-dated cheques. It covers one cheque's date, amount, numbers and
 * type, how often the cheque repeats and how many times, the allocation settings, a validity check
 * and a write call.
 */
using System;
using Rallato.AccountAPI.Payments;
using Rallato.Common.Finance;
using Rallato.Controls.Core.DataProviders;

namespace Rallato.AccountAPI.Payments
{
    public interface IPostDatedCheckManager : IAllocationExtendedElement
    {
        EPaymentAgreementInterval Occurance { get; set; }
        bool WritePostDatedCheques();
        int NumberOccurances { get; set; }
        bool IsValid();
        bool IsNew { get; }
        DateTime ChequeDate { get; set; }
        decimal Amount { get; set; }
        string ChequeNumber { get; set; }
        string BankNumber { get; set; }
        /// <summary>
        /// These two setters hide the get-only PaymentAllocationType and PaymentSplitMethod
        /// inherited from IPaymentAllocationElement.
        /// </summary>
        EPaymentAllocationType PaymentAllocationType { get; set; }
        EPaymentSplitMethod PaymentSplitMethod { get; set; }
        short PaymentType { get; set; }
        bool ApplyToPaymentAgreement { get; set; }
        bool HasPaymentAgreement();
        int PatientId { get; set; }
        bool SetApplyToSpecificPatient( int patientID );
        PaymentTypeDataProvider PaymentTypeProvider { get; }
    }
}
