using System;
using Rallato.Common.Finance;
using Rallato.Common.Progress;

namespace Rallato.PORep.Finance
{
    /// <summary>
    /// Enumeration describing the type of financial transaction that was performed.
    /// </summary>
    public enum EFinanceType
    {
        /// <summary>
        /// Used to determine if a given value of this type is valid for real world use
        /// </summary>
        NotAFinanceType=-1,

        /// <summary>
        /// Used to determine if a given value of this is set meaning that the system failed somewhere along the way and must be fixed
        /// </summary>
        undefined = 0,
        /// <summary>
        /// Explicit values are likely persisted or compared as integers, so existing numbers should
        /// not be renumbered; new kinds take new values.
        /// </summary>
        Payment = 1,
        LateCharge = 2,
        FinanceCharge = 3,
        InsurancePayment = 4,
        /// <summary>
        /// Procedure is the charge side; the other members are payments, charges or adjustments
        /// posted against a guarantor.
        /// </summary>
        Procedure = 5,
        ChargeAdjustment = 6,
        /// <summary>
        /// Values run contiguously from 1 to 7; anything outside that range, or 0 and -1, is not a
        /// real transaction type.
        /// </summary>
        CreditAdjustment = 7

    }

    /// <summary>
    /// Defines the behavior required to hook into treatment case financial data
    /// </summary>
    public interface IFinanceData
    {
        /// <summary>
        /// Id of the provider
        /// </summary>
        string ProviderId { get; }

        /// <summary>
        /// Value of this record (charge credit, ect)
        /// </summary>
        EFinanceType FinanceType { get; }

        /// <summary>
        /// Date of the transaction. This can be a date in the past
        /// </summary>
        DateTime Date { get; }

        /// <summary>
        /// Wether this transaction is on-scheduled
        /// </summary>
        bool ApplyToPaymentAgreement { get; }

        /// <summary>
        /// Amount of this transaction
        /// </summary>
        decimal Amount { get; }

        /// <summary>
        /// The guarantor this transaction belongs to
        /// </summary>
        int GuarantorId { get; }

        /// <summary>
        /// Chart Status of this record
        /// </summary>
        EChartStatus Chart_Status { get; }

        /// <summary>
        /// Class of this information
        /// </summary>
        EProcLogClass ChargeClass { get; }

        /// <summary>
        /// used to assist in sorting
        /// </summary>
        int Order { get; }
    }

    /// <summary>
    /// Defines a hook for financial information that has been changed by the client and needs to be
    /// uploaded to the server
    /// </summary>
    /// <remarks>this interface is an extension of the base financial data interface and adds several properties needed to zero out the initial sum</remarks>
    /// <remarks>and add the current sum resulting in the current patient wide financial standing</remarks>
    public interface IFinanceDataMutable : IFinanceData
    {
        /// <summary>
        /// The amount of the transaction before editing
        /// </summary>
        decimal InitialAmount { get; }

        /// <summary>
        /// original date
        /// </summary>
        DateTime InitialDate { get; }

        /// <summary>
        /// Original Provider
        /// </summary>
        string InitialProviderId { get; }

        /// <summary>
        /// What is to be done with this data
        /// </summary>
        FinanceAction Action { get; }
    }

}
