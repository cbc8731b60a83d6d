/*
 * Declares the contract for entering, editing and deleting one adjustment, and the storage
 * interface beneath it. IAdjustmentManager combines the split-payment surface with the adjustment
 * allocation element. It adds editable fields, read-only facts about the loaded adjustment and any
 * existing DorroRix card transaction, CareCredit checks, and Save, Delete, refund and receipt
 * calls. IAdjustmentManagerDao, reached through AdjustmentManagerDao, holds the persistence calls;
 * every write takes the entry with a TransactionAuditLogData<IAdjustmentType> and returns bool.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Pelnero.Common.Entities;
using Rallato.AccountAPI.Data;
using static Rallato.AccountAPI.Payments.Business.PostAdjustment.DorroRixPostAdjustment;
using Rallato.Common.Finance;
using Rallato.POAssist.Account;
using Brivino.Pos.Entities;
using IAdjustmentType = Rallato.Common.Finance.IAdjustmentType;

namespace Rallato.AccountAPI.Payments
{
    public interface IAdjustmentManager : ISplitPaymentManager, IAdjustmentAllocationExtendedElement
    {
        decimal Amount { get; set; }
        decimal RemainingAmount { get; }
        DateTime Date { get; set; }
        string Note { get; set; }
        bool IsExistingPayment { get; }
        int PatientId { get; set; }
        int GuarantorId { get; }
        int InitialAdjustmentId { get; }
        decimal InitialAmount { get; }
        IAdjustmentType AdjustmentType { get; set; }
        IEnumerable<IAdjustmentType> AdjustmentTypes { get; }
        EPaymentSplitMethod PaymentSplitMethod { get; set; }
        /// <summary>
        /// Redeclared with a setter, this hides the get-only PaymentAllocationType from
        /// ISplitPaymentManager; code holding the base type can only read it.
        /// </summary>
        EPaymentAllocationType PaymentAllocationType { get; set; }
        string BankNumber { get; set; }
        string CheckNumber { get; set; }
        bool IsAutoAllocateToInactiveProviderEnabled { get; set; }
        bool HasNote { get; }
        string ExistingDorroRixOrderId { get; }
        string CreditCardLastFour { get; }
        bool HasExistingDorroRixAdjustment { get; }
        bool HasExistingDorroRixAdjustmentWithReceipt { get; }
        CreditCardTransactionType ExistingDorroRixTransactionType { get; }
        bool IsManuallyPostRefundOptionSet { get; set; }
        bool IsCareCreditFeatureAvailable { get; }
        int CareCreditAdjustmentTypeId { get; }
        
        IAdjustmentManagerDao AdjustmentManagerDao { get; }

        void Save();
        void Delete();
        bool HasChanges();
        bool HasProviderChanged();
        bool HasPatientChanged();
        decimal EnsureAmountType(decimal amount);
        DorroRixTransactionResult ProcessRefund(bool doManualCardEntry);
        void LaunchReprintReceipt();
        bool IsCareCreditAdjustmentType();
        bool IsCareCreditAdjustmentType(int adjustmentTypeId);
    }

    public interface IAdjustmentManagerDao
    {
        /// <summary>
        /// One audit log argument accompanies the whole set of split entries.
        /// </summary>
        bool WriteSplitAdjustments(
            IEnumerable<IPaymentEntry> adjustments,
            TransactionAuditLogData<IAdjustmentType> logData);

        bool AddAdjustment(IPaymentEntry payment, TransactionAuditLogData<IAdjustmentType> logData);

        bool DeleteAdjustment(
            IPaymentEntry payment,
            TransactionAuditLogData<IAdjustmentType> logData,
            bool isPatientArchived);

        bool UpdateAdjustment(IPaymentEntry payment, TransactionAuditLogData<IAdjustmentType> logData);

        IAdjustmentEntry LoadAdjustment(int id);
        CreditCardReceipt LoadCreditCardReceipt(int adjustmentId);
        IEnumerable<ITransactionEntry> LoadTransactionsFor(string providerId, int guarantorId);
        IEnumerable<IAdjustmentType> LoadAdjustmentTypes();
        IEnumerable<ITransactionProvider> LoadProviders(bool cachedValues);
        int GetCareCreditAdjustmentType(bool cachedValues);
    }
}
