/*
 * Drives an adjustment-entry dialog by keeping an adjustment manager and its view in step.
 * OnInteractionStart subscribes to the view's events, fills the view from the manager and
 * redistributes amounts, and OnInteractionFinished removes the same five handlers. On a data
 * change, view values are copied into the manager with UpdateManager. Amounts are redistributed
 * only when an allocation-relevant field differed, and then the enabled state and save permission
 * are refreshed. Save and the credit-balance check also push view values into the manager first,
 * so the manager reflects the screen before it acts. Subclasses extend view setup, nested
 * presenters and the state refresh.
 */
using System;
using System.Linq;
using Rallato.Common;
using Rallato.Common.Finance;
using Rallato.Common.MVPCore;
using Rallato.AccountAPI.Calculators;
using Rallato.AccountAPI.Payments.DataSources;
using Rallato.AccountAPI.Payments.Views;
using Brivino.Pos.Entities;

namespace Rallato.AccountAPI.Payments.Presenters
{
    internal abstract class BaseAdjustmentPresenter : Presenter<IEnterAdjustmentView>
    {
        protected readonly IAdjustmentManager _adjustmentManager;
        protected readonly ISplitAllocationSelectionView _splitAllocationSelectionView;
        /// <summary>
        /// Taken from the manager once at construction; the overpay check uses it to load the
        /// provider's and guarantor's transactions.
        /// </summary>
        protected readonly IAdjustmentManagerDao _data;
        protected readonly IOptionsProviderService _optionsProvider;

        internal BaseAdjustmentPresenter(IEnterAdjustmentView view, IAdjustmentManager manager, IOptionsProviderService optionsProvider)
            : base(view)
        {
            _adjustmentManager = manager;
            _data = manager.AdjustmentManagerDao;
            _optionsProvider = optionsProvider;
            // Captured once from the main view. UpdateManager and IsRecalculateRequired read
            // provider, family member, allocation type and split method from it.
            _splitAllocationSelectionView = View.SplitAllocationSelectionView;
        }

        public override void OnInteractionStart()
        {
            base.OnInteractionStart();
            View.ShowCreditBalanceWarningRequest += OnViewShowCreditBalanceWarningRequest;
            View.ShowCancelWarningRequest += OnViewShowCancelWarningRequest;
            View.AdjustmentDataChanged += OnViewAdjustmentDataChanged;
            View.Save += OnViewSave;
            View.Delete += OnViewDelete;
            // Handlers are attached before the view is filled. If setting view properties raises
            // AdjustmentDataChanged, it already reaches OnViewAdjustmentDataChanged.
            InitializeView();
            _adjustmentManager.RedistributeAmounts();
        }

        public override void OnInteractionFinished(System.Windows.Forms.DialogResult dialogResult)
        {
            base.OnInteractionFinished(dialogResult);
            View.ShowCreditBalanceWarningRequest -= OnViewShowCreditBalanceWarningRequest;
            View.ShowCancelWarningRequest -= OnViewShowCancelWarningRequest;
            View.AdjustmentDataChanged -= OnViewAdjustmentDataChanged;
            View.Save -= OnViewSave;
            View.Delete -= OnViewDelete;
        }

        /// <summary>
        /// Copies the editable fields from the view into the manager. The split fields are copied
        /// only when an allocation type is chosen, so an Undefined type leaves the manager's
        /// provider, patient, allocation type and split method as they were.
        /// </summary>
        public void UpdateManager()
        {
            _adjustmentManager.Amount = View.Amount;
            _adjustmentManager.Date = View.Date;
            _adjustmentManager.AdjustmentType = View.SelectedAdjustmentType;
            _adjustmentManager.Note = View.Note;

            if (_splitAllocationSelectionView.PaymentAllocationType != EPaymentAllocationType.Undefined)
            {
                // A missing provider gives a null ProviderId. SelectedFamilyMember is read without
                // a null check, so it must be set whenever the allocation type is defined.
                _adjustmentManager.ProviderId = _splitAllocationSelectionView.SelectedProvider?.ID;
                _adjustmentManager.PatientId = _splitAllocationSelectionView.SelectedFamilyMember.ID;
                _adjustmentManager.PaymentAllocationType = _splitAllocationSelectionView.PaymentAllocationType;
                _adjustmentManager.PaymentSplitMethod = _splitAllocationSelectionView.PaymentSplitMethod;
            }

            _adjustmentManager.IsManuallyPostRefundOptionSet = View.IsManualPostRefund;
        }

        /// <summary>
        /// Every value here is read from the manager, so UpdateManager has to run first for the
        /// user's edits to count.
        /// </summary>
        public virtual void UpdateViewState()
        {
            View.IsUnselectedTypeWarningVisible = _adjustmentManager.AdjustmentType == null;
            UpdateCareCreditViewState();
            View.CanSave = CanSave();
        }

        /// <summary>
        /// A failure building the nested presenter is written to the console and swallowed, so the
        /// dialog still opens without split-allocation handling.
        /// </summary>
        protected virtual void InitializeNestedPresenters()
        {
            try
            {
                NestedPresenters.Add(new SplitAllocationSelectionPresenter(_splitAllocationSelectionView,
                    new SplitAllocationSelectionData(_adjustmentManager)));
            }
            catch (Exception e)
            {
                Console.WriteLine(@"Error has been occurred on Adjustment Dialog initialization: " + e.Message);
            }
        }

        protected virtual void InitializeView()
        {
            // The view shows the magnitude only; a stored amount of -25 is displayed as 25.
            View.Amount = Math.Abs(_adjustmentManager.Amount);
            View.Date = _adjustmentManager.Date;
            View.Note = _adjustmentManager.Note;
            View.IsNotesExpanded = _adjustmentManager.HasNote;

            if (_adjustmentManager.IsOffsettingAdjustment)
            {
                View.SplitAllocationSelectionView.CanSelectProvider = false;
                View.SplitAllocationSelectionView.CanSelectFamilyMember = false;
                View.ShowOffsettingAdjustmentMessage = !_adjustmentManager.IsHistoryPayment;
            }

            // History payments and offsetting adjustments lock amount, type, date and note. Delete
            // is offered only for existing payments that are not history.
            View.CanEditAmount = !_adjustmentManager.IsHistoryPayment && !_adjustmentManager.IsOffsettingAdjustment;
            View.CanSelectType = !_adjustmentManager.IsHistoryPayment && !_adjustmentManager.IsOffsettingAdjustment;
            View.CanEditDate = !_adjustmentManager.IsHistoryPayment && !_adjustmentManager.IsOffsettingAdjustment;
            View.CanDelete = _adjustmentManager.IsExistingPayment && !_adjustmentManager.IsHistoryPayment;
            View.CanEditNote = !_adjustmentManager.IsHistoryPayment && !_adjustmentManager.IsOffsettingAdjustment;
            View.CanSave = CanSave();
            View.IsDorroRixAdjustment = _adjustmentManager.HasExistingDorroRixAdjustment;
            View.ButtonsSet = ShouldOnlyHaveCloseButton() ? TransactionViewButtons.Close : TransactionViewButtons.SaveCloseDelete;
            InitializeViewTitle();

            // With no stored type, the view keeps whatever selection it already holds.
            if (_adjustmentManager.AdjustmentType != null)
            {
                View.SelectedAdjustmentType = _adjustmentManager.AdjustmentType;
            }
        }

        /// <summary>
        /// Picks the first matching case: history, DorroRix void, DorroRix refund with receipt and
        /// a known transaction type, then existing payment. When none matches, Title is left unset.
        /// </summary>
        protected void InitializeViewTitle()
        {
            if (_adjustmentManager.IsHistoryPayment)
            {
                View.Title = TransactionViewTitle.History;
                return;
            }

            if (_adjustmentManager.ExistingDorroRixTransactionType == CreditCardTransactionType.Void)
            {
                View.Title = TransactionViewTitle.EditDorroRixVoid;
                return;
            }

            if (_adjustmentManager.HasExistingDorroRixAdjustmentWithReceipt &&
                _adjustmentManager.ExistingDorroRixTransactionType != CreditCardTransactionType.Unknown)
            {
                View.Title = TransactionViewTitle.EditDorroRixRefund;
                return;
            }

            if (_adjustmentManager.IsExistingPayment)
            {
                View.Title = TransactionViewTitle.Edit;
                return;
            }
        }

        protected virtual void OnViewShowCancelWarningRequest(object sender, ViewActionRequestEventArgs args)
        {
            // True only for an existing payment whose manager reports changes; a new adjustment
            // never sets it.
            args.CanProceed = _adjustmentManager.IsExistingPayment && _adjustmentManager.HasChanges();
        }

        protected virtual void OnPaymentAllocationSettingsChanged(object sender, ViewEventArgs<IDefaultPaymentOptions> args)
        {
            // The options carry a "disabled" flag while the manager holds an "enabled" one, hence
            // the negation. Redistribution then applies the new setting.
            _adjustmentManager.IsAutoAllocateToInactiveProviderEnabled = !args.Parameter.IsAutoAllocateToInactiveProviderDisabled;
            _adjustmentManager.RedistributeAmounts();
        }

        protected virtual void OnViewAdjustmentDataChanged(object sender, ViewEventArgs args)
        {
            // Must be evaluated before UpdateManager. Once the view values are copied in, manager
            // and view match and no redistribution would ever happen.
            var isRecalculateRequired = IsRecalculateRequired();
            UpdateManager();

            if (isRecalculateRequired)
            {
                _adjustmentManager.RedistributeAmounts();
            }

            UpdateViewState();
        }

        protected virtual void OnViewShowCreditBalanceWarningRequest(object sender, ViewActionRequestEventArgs args)
        {
            UpdateManager();
            // A missing parameter is treated as the enum's zero value.
            var transactionViewAction = args.Parameter != null ? (TransactionViewAction)args.Parameter : 0;
            args.CanProceed = ShowCreditBalanceWarning(transactionViewAction);
        }

        protected virtual void OnViewDelete(object sender, ViewEventArgs args)
        {
            View.FinishRequest();
            if (_adjustmentManager.IsOffsettingAdjustment)
            {
                View.HideOffsettingAdjustmentForm();
            }

            // The request is finished and any offsetting form hidden before the manager deletes
            // the adjustment.
            _adjustmentManager.Delete();
        }

        protected virtual void OnViewSave(object sender, ViewEventArgs args)
        {
            UpdateManager();
            _adjustmentManager.Save();
        }

        /// <summary>
        /// Warns when this adjustment would take a non-negative balance below zero. Split
        /// allocations, offsetting adjustments, a disabled option and the hotlist provider never
        /// warn. For example, with a balance of 50 without this adjustment and an initial amount of
        /// -20: 50 - 20 = 30 &gt;= 0, and a new amount of -60 gives -10 &lt; 0, so the warning
        /// shows.
        /// </summary>
        protected virtual bool ShowCreditBalanceWarning(TransactionViewAction action)
        {
            if (_adjustmentManager.PaymentAllocationType.IsSplitType() || _adjustmentManager.IsOffsettingAdjustment)
            {
                return false;
            }

            if (_optionsProvider.GetOptionValue(OptionKey.OverpayHotlistEnabled, false))
            {
                decimal currentBalance = default(decimal);
                decimal initialBalance = default(decimal);

                var existingAdjustment = _adjustmentManager.IsExistingPayment;
                var providerId = _adjustmentManager.ProviderId;
                var patientId = _adjustmentManager.PatientId;
                var guarantorId = _adjustmentManager.GuarantorId;
                var initialAdjustmentId = _adjustmentManager.InitialAdjustmentId;
                var overpaidHotlistProviderId = _optionsProvider.GetOptionValue(OptionKey.OverpayHotlistProviderId, string.Empty);

                if (_adjustmentManager.ProviderId == overpaidHotlistProviderId)
                {
                    return false;
                }
                // When editing, the adjustment's own transaction is excluded so its old amount is
                // not counted; for a new adjustment every transaction is kept.
                var transactions = _data.LoadTransactionsFor(providerId, guarantorId)
                    .Where(t => !existingAdjustment || (existingAdjustment && t.ProcedureId != initialAdjustmentId));

                decimal currentAmount = _adjustmentManager.EnsureAmountType(_adjustmentManager.Amount);
                if (action == TransactionViewAction.Delete)
                {
                    // Deleting is checked as if the amount became zero.
                    currentAmount = 0;
                }

                // The initial amount is added back only when provider and patient are unchanged;
                // otherwise the old balance is taken as the current one alone.
                if (!(_adjustmentManager.HasProviderChanged() || _adjustmentManager.HasPatientChanged()))
                {
                    initialBalance = _adjustmentManager.EnsureAmountType(_adjustmentManager.InitialAmount);
                }

                // A patient id of 0 means the balance is taken over the whole family.
                if (patientId == 0)
                {
                    currentBalance = TransactionBalanceCalculator.CalculateForFamily(transactions);
                }
                else
                {
                    currentBalance = TransactionBalanceCalculator.CalculateForPatient(transactions, patientId);
                }

                if (currentBalance + initialBalance >= 0 && currentBalance + currentAmount < 0)
                {
                    return true;
                }
            }

            return false;
        }

        protected virtual void UpdateCareCreditViewState()
        {
            // Manual-post refund is selectable only for a new adjustment of a CareCredit type when
            // the feature is available and no DorroRix adjustment exists.
            View.CanSelectManualPostRefund = !_adjustmentManager.IsExistingPayment &&
                !_adjustmentManager.IsExistingTransaction &&
                _adjustmentManager.IsCareCreditFeatureAvailable &&
                _adjustmentManager.IsCareCreditAdjustmentType() &&
                !_adjustmentManager.HasExistingDorroRixAdjustment;
        }

        protected virtual bool ShouldOnlyHaveCloseButton()
        {
            return (_adjustmentManager.IsHistoryPayment && _adjustmentManager.IsClaimContext) || _adjustmentManager.IsOffsettingAdjustment;
        }

        /// <summary>
        /// Offsetting adjustments can never be saved. A split allocation also needs a positive
        /// amount that is fully allocated, for example 100 split as 60 + 40 with a type chosen.
        /// Otherwise only a selected type is required.
        /// </summary>
        protected virtual bool CanSave()
        {
            if (_adjustmentManager.IsOffsettingAdjustment)
            {
                return false;
            }
            if (_adjustmentManager.PaymentAllocationType.IsSplitType())
            {
                return _adjustmentManager.Amount > 0 &&
                       _adjustmentManager.RemainingAmount == 0 &&
                       _adjustmentManager.AdjustmentType != null;
            }
            return _adjustmentManager.AdjustmentType != null;
        }

        /// <summary>
        /// Date and note are not compared, so editing them alone never triggers redistribution. The
        /// ?. makes a missing provider equal a null ProviderId.
        /// </summary>
        protected virtual bool IsRecalculateRequired()
        {
            return _adjustmentManager.Amount != View.Amount ||
                _adjustmentManager.AdjustmentType != View.SelectedAdjustmentType ||
                _adjustmentManager.ProviderId != _splitAllocationSelectionView.SelectedProvider?.ID ||
                _adjustmentManager.PatientId != _splitAllocationSelectionView.SelectedFamilyMember.ID ||
                _adjustmentManager.PaymentAllocationType != _splitAllocationSelectionView.PaymentAllocationType ||
                _adjustmentManager.PaymentSplitMethod != _splitAllocationSelectionView.PaymentSplitMethod;
        }
    }
}
