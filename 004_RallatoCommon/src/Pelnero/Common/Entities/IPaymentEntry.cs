using Rallato.Persist.Common;
using System;

namespace Pelnero.Common.Entities
{
    /// <summary>Provides an interface to the payment entry type.</summary>
    public interface IPaymentEntry : ICloneable
    {
        /// <summary>
        /// Every member is read-write except IsAdjustment, and implementers must also support
        /// ICloneable.
        /// </summary>
        int Id { get; set; }
        int GuarantorId { get; set; }
        /// <summary>Gets or sets the patient Id of the payment.</summary>
        int PatientId { get; set; }
        /// <summary>Gets or sets the Id of the linked payment to a prime record.</summary>
        int LinkedToId { get; set; }
        /// <summary>Gets or sets the claim Id of the payment.</summary>
        int ClaimId { get; set; }
        /// <summary>
        /// ProviderId is text, unlike the integer ids around it.
        /// </summary>
        string ProviderId { get; set; }
        /// <summary>Gets or sets the payment type Id of the payment.</summary>
        short TypeId { get; set; }
        /// <summary>
        /// EasyPayTransactionId and EasyPayTransId are separate members, and each needs its own
        /// getter and setter.
        /// </summary>
        int EasyPayTransactionId { get; set; }
        bool IsDorroRix { get; set; }
        bool IsInHistory { get; set; }
        /// <summary>
        /// Read-only. IAdjustmentEntry extends this interface and adds IsOffsetting.
        /// </summary>
        bool IsAdjustment { get; }
        /// <summary>Gets or sets the payment date of the payment.</summary>
        DateTime Date { get; set; }
        /// <summary>Gets or sets the amount of the payment.</summary>
        decimal Amount { get; set; }
        /// <summary>Gets or sets the note text of the payment.</summary>
        string NoteText { get; set; }
        /// <summary>Gets or sets the check number of the payment.</summary>
        string CheckNumber { get; set; }
        /// <summary>Gets or sets the bank number of the payment.</summary>
        string BankNumber { get; set; }
        /// <summary>Gets or sets a bool value whether it is for the payment agreement record.</summary>
        bool ApplyToPaymentAgreement { get; set; }
        int PatientPaymentLink { get; set; }
        int EasyPayTransId { get; set; }
        /// <summary>Gets or sets the payment Id of the payment.</summary>
        int PaymentId { get; set; }
        /// <summary>
        /// PaymentTypeId is a short like TypeId but is declared separately from it.
        /// </summary>
        short PaymentTypeId { get; set; }
        string PracticeMemoText { get; set; }
        string FinanceOptionText { get; set; }

        /// <summary>Deletes the payment entry from database.</summary>
        bool Delete(IConnection connection, bool useStoredProcedure, string executingUser);

        /// <summary>Deletes the payment entry from database using default user.</summary>
        bool Delete(IConnection connection, bool useStoredProcedure);

        /// <summary>Inserts the payment entry in the database using stored procedure.</summary>
        bool Insert(IConnection con);

        /// <summary>Update the payment entry in the database.</summary>
        bool Update(IConnection connection, bool useStoredProcedure, string executingUser);
        bool IsCareCredit();
    }
}
