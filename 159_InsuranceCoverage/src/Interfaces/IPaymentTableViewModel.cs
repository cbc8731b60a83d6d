/*
 * Contract for the payment table view model. It holds a list of entries, a multi-row Selected
 * list, a button-enable flag for each action, and header and label texts. Rows can be added,
 * deleted, cleared in full or by fee or allowed column, and updated from an untyped row object.
 * Rows can also be filled by copying from another carrier, a fee schedule or the in-network table,
 * and each copy has a flag for also copying allowed amounts. Two fee schedule list view models
 * back the paid and allowed pickers.
 */
using System.Collections.Generic;
using System.ComponentModel;
using InsuranceCoverage.Models;
using Rallato.PORep.ViewModels;
using Pelnero.Common.Entities;

namespace InsuranceCoverage.Interfaces
{
    public interface IPaymentTableViewModel : IDirtySupportViewModel, INotifyPropertyChanged
    {
        bool IsEditMode { get; set; }
        bool IsOutOfNetwork { get; }
        bool CopyFromCarrierEnabled { get; }
        bool AddButtonEnabled { get; }
        bool EditButtonEnabled { get; }
        bool DeleteButtonEnabled { get; }
        bool ClearButtonEnabled { get; }
        bool ClearFeesButtonEnabled { get; }
        bool ClearAllowedButtonEnabled { get; }
        int FeeScheduleToCopyFeesFrom { get; set; }
        int FeeScheduleToCopyAllowedAmountsFrom { get; set; }
        string Title { get; }
        string FeeColumnHeader { get; }
        string AllowedColumnHeader { get; }
        string PaymentTableActionsHeader { get; }
        string AllowedAmountActionsHeader { get; }
        string CopyFromText { get; }   
        List<PaymentTableEntry> Entries { get; }
        /// <summary>
        /// Selected holds plain objects, not PaymentTableEntry items, so callers must cast its
        /// items.
        /// </summary>
        List<object> Selected { get; set; } 
        PaymentTableEntry Add();
        /// <summary>
        /// Returns entries of the same type as the deleted list that the payment table save calls
        /// take.
        /// </summary>
        List<PaymentTableEntry> Delete();
        bool Clear();
        bool ClearFees();
        bool ClearAllowedAmounts();
        void CopyFromCarrier(bool copyAllowedAmounts);
        void CopyFromFeeSchedule(bool applyCoverageToFeeCopy, bool copyAllowedAmounts);
        void CopyFromInNetworkTable(bool copyAllowedAmounts);
        IFeeScheduleListViewModel PaidFeeSheduleViewModel { get; }
        IFeeScheduleListViewModel AllowedFeeScheduleViewModel { get; }
        List<ProcedureCode> ProcedureCodes { get; }
        List<object> Update(object rowObject);
        string GetErrorText(PaymentTableEntry entry);
    }
}
