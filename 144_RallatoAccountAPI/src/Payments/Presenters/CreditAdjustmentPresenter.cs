/*
 * Specializes the adjustment dialog for non-charge (credit) types, which can be split across
 * providers and patients. A nested SplitPaymentPresenter edits the split rows. State is refreshed
 * whenever the split data in the manager changes or the details panel is toggled. This keeps the
 * payment count, the details panel and the remaining-amount and zero-split warnings current before
 * the base refresh sets CanSave.
 */
using System;
using System.Linq;
using Rallato.Common;
using Rallato.Common.Finance;
using Rallato.Common.MVPCore;
using Rallato.AccountAPI.Payments.Views;

namespace Rallato.AccountAPI.Payments.Presenters
{
    internal class CreditAdjustmentPresenter : BaseAdjustmentPresenter
    {
        internal CreditAdjustmentPresenter(ICreditAdjustmentView view, IAdjustmentManager manager)
            : this(view, manager, OptionsProvider.Default)
        {
        }

        internal CreditAdjustmentPresenter(ICreditAdjustmentView view, IAdjustmentManager manager, IOptionsProviderService optionsProvider)
            : base(view, manager, optionsProvider)
        {
            View = view;
            InitializeNestedPresenters();
        }

        internal ICreditAdjustmentView View { get; private set; }

        public override void OnInteractionStart()
        {
            // Base subscriptions come first; the manager's split-change event keeps the warnings
            // current while rows are edited.
            base.OnInteractionStart();
            View.DetailsStateChanged += OnViewSplitDetailsStateChanged;
            View.PaymentAllocationSettingsChanged += OnPaymentAllocationSettingsChanged;
            _adjustmentManager.SplitPaymentChangedEvent += OnSplitPaymentDataChanged;
        }

        public override void OnInteractionFinished(System.Windows.Forms.DialogResult dialogResult)
        {
            base.OnInteractionFinished(dialogResult);
            View.DetailsStateChanged -= OnViewSplitDetailsStateChanged;
            View.PaymentAllocationSettingsChanged -= OnPaymentAllocationSettingsChanged;
            _adjustmentManager.SplitPaymentChangedEvent -= OnSplitPaymentDataChanged;
        }

        public override void UpdateViewState()
        {
            // Only rows with a non-zero amount are counted.
            View.PaymentsCount = _adjustmentManager.Payments.Where(a => a.Amount != 0).Count();
            View.IsDetailsVisible = _adjustmentManager.PaymentAllocationType.IsSplitType();
            // Warns when a non-zero split amount is hidden because the details panel is collapsed.
            View.IsDetailsCollapsedWarningVisible = _adjustmentManager.Amount != 0 && _adjustmentManager.PaymentAllocationType.IsSplitType() && !View.IsDetailsExpanded;

            // The remaining-amount warning takes priority. An amount of 100 with 80 allocated
            // leaves 20 and shows it; a split with amount 0 shows the zero-split warning instead.
            if (_adjustmentManager.RemainingAmount != 0)
            {
                View.IsZeroSplitWarningVisible = false;
                View.IsRamainingAmountWarningVisible = true;
            }
            else if (_adjustmentManager.Amount == 0 && _adjustmentManager.PaymentAllocationType.IsSplitType())
            {
                View.IsRamainingAmountWarningVisible = false;
                View.IsZeroSplitWarningVisible = true;
            }
            else
            {
                View.IsRamainingAmountWarningVisible = false;
                View.IsZeroSplitWarningVisible = false;
            }
            base.UpdateViewState();
        }

        protected override void InitializeNestedPresenters()
        {
            // The base handler swallows its own failure, so this presenter is still attempted if
            // the split-allocation presenter fails.
            base.InitializeNestedPresenters();
            try
            {
                NestedPresenters.Add(new SplitPaymentPresenter(View.SplitPaymentView, _adjustmentManager));
            }
            catch (Exception e)
            {
                Console.WriteLine(@"Error has been occurred on Adjustment Dialog initialization: " + e.Message);
            }
        }

        protected override void InitializeView()
        {
            View.AdjustmentTypes = _adjustmentManager.AdjustmentTypes.Where(t => !t.IsChargeType);
            View.CanEditSettings = !_adjustmentManager.IsHistoryPayment && !_adjustmentManager.IsOffsettingAdjustment;
            View.IsDetailsVisible = _adjustmentManager.PaymentAllocationType.IsSplitType();
            // The details panel always starts collapsed.
            View.IsDetailsExpanded = false;
            base.InitializeView();
        }

        private void OnViewSplitDetailsStateChanged(object sender, ViewEventArgs args)
        {
            UpdateViewState();
        }

        private void OnSplitPaymentDataChanged(System.Collections.Generic.IEnumerable<IPaymentDisplayData> dataItems)
        {
            UpdateViewState();
        }
    }
}
