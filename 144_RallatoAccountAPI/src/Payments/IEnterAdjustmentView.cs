/*
 * Declares the adjustment dialog contract: enums for caption, action and button layout, a shared
 * IEnterAdjustmentView, and two internal views for charge and credit adjustments in the Views
 * namespace. The shared view raises events for data changes, save, delete and two warning
 * requests. It exposes values plus Can and Is flags, most of them settable. The charge view adds
 * DorroRix card processing and receipt members; the credit view adds split-payment details,
 * counts, warnings and allocation settings.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Rallato.AccountAPI.Payments.Views;
using Rallato.Common.Finance;
using Rallato.Common.MVPCore;
using Rallato.POAssist.Account;

namespace Rallato.AccountAPI.Payments
{
    /// <summary>
    /// Picks the dialog caption; the two DorroRix entries are used when an existing card refund
    /// or void is edited.
    /// </summary>
    public enum TransactionViewTitle
    {
        New,
        Edit,
        History,
        EditDorroRixRefund,
        EditDorroRixVoid
    }

    public enum TransactionViewAction
    {
        Save,
        Delete
    }

    /// <summary>
    /// Value type of the view's ButtonsSet property.
    /// </summary>
    public enum TransactionViewButtons
    {
        OkCancel,
        Close,
        SaveCloseDelete
    }

    /// <summary>
    /// Because it derives from IDisposable, the owner of a view must dispose it, for example in a
    /// using block.
    /// </summary>
    public interface IEnterAdjustmentView : IView, IDisposable
    {
        event ViewActionRequestEventHandler ShowCreditBalanceWarningRequest;
        event ViewActionRequestEventHandler ShowCancelWarningRequest;
        event ViewEventHandler AdjustmentDataChanged;
        event ViewEventHandler Save;
        event ViewEventHandler Delete;
        DateTime Date { get; set; }
        decimal Amount { get; set; }
        IAdjustmentType SelectedAdjustmentType { get; set; }
        IEnumerable<IAdjustmentType> AdjustmentTypes { get; set; }
        ISplitAllocationSelectionView SplitAllocationSelectionView { get; }
        string Note { get; set; }
        bool CanDelete { get; set; }
        bool CanSave { get; set; }
        bool ShowOffsettingAdjustmentMessage { get; set; }
        void HideOffsettingAdjustmentForm();
        bool CanEditDate { get; set; }
        bool CanEditAmount { get; set; }
        bool CanEditNote { get; set; }
        bool CanSelectType { get; set; }
        bool IsNotesExpanded { get; set; }
        /// <summary>
        /// Read-only through this interface, while callers can set CanSelectManualPostRefund.
        /// </summary>
        bool IsManualPostRefund { get; }
        bool CanSelectManualPostRefund { get; set; }
        bool IsUnselectedTypeWarningVisible { get; set; }
        int CareCreditAdjustmentId { get; set; }
        TransactionViewTitle Title { get; set; }
        TransactionViewButtons ButtonsSet { get; set; }
        bool IsDorroRixAdjustment { get; set; }

        /// <summary>
        /// Returns the WinForms DialogResult, unlike the nullable bool of IInsurancePayWarningView.
        /// </summary>
        DialogResult ShowDialog();
        void CloseView();
    }
}

namespace Rallato.AccountAPI.Payments.Views
{
    /// <summary>
    /// Charge adjustments can be processed through DorroRix; a zero amount raises a request to
    /// confirm before the card is processed.
    /// </summary>
    internal interface IChargeAdjustmentView : IEnterAdjustmentView
    {
        event ViewActionRequestEventHandler ShowProcessCardZeroAmountRequest;
        event ViewEventHandler ProcessCard;
        event ViewEventHandler PrintReceipt;
        bool CanProcessDorroRix { get; set; }
        bool IsDorroRixOrderInfoVisible { get; set; }
        bool IsCCInfoVisible { get; set; }
        /// <summary>
        /// Read-only, unlike every other member of this interface, which all have setters.
        /// </summary>
        bool IsManualCreditCardEntry { get; }
        bool CanReprintDorroRixReceipt { get; set; }
        bool IsCreditCardColumnVisible { get; set; }
        string DorroRixOrderID { get; set; }
        string DorroRixCreditCardNumber { get; set; }
    }

    internal interface ICreditAdjustmentView : IEnterAdjustmentView
    {
        event ViewEventHandler DetailsStateChanged;
        /// <summary>
        /// The event passes the new IDefaultPaymentOptions to handlers.
        /// </summary>
        event ViewEventHandler<IDefaultPaymentOptions> PaymentAllocationSettingsChanged;
        /// <summary>
        /// Nested split grid view, exposed read-only.
        /// </summary>
        ISplitPaymentView SplitPaymentView { get; }
        int PaymentsCount { get; set; }
        bool CanEditSettings { get; set; }
        bool IsDetailsVisible { get; set; }
        bool IsDetailsExpanded { get; set; }
        bool IsDetailsCollapsedWarningVisible { get; set; }
        bool IsZeroSplitWarningVisible { get; set; }
        bool IsRamainingAmountWarningVisible { get; set; }
    }
}
