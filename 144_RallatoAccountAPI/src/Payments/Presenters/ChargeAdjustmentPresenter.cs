/*
 * Specializes the adjustment dialog for charge-type adjustments with DorroRix card processing and
 * receipt reprints. Feature flags are read at interaction start, before the base setup runs, so
 * the InitializeView and UpdateViewState overrides see them. Card processing, reprint and the
 * zero-amount check each copy view values to the manager or read from it. The view closes only
 * after an approved card result.
 */
using System.Linq;
using Rallato.Common;
using Rallato.Common.Finance;
using Rallato.Common.MVPCore;
using Rallato.AccountAPI.Payments.Views;
using Brivino.Pos.Core.FeatureFlipper;
using Brivino.Pos.Core.Settings;

namespace Rallato.AccountAPI.Payments.Presenters
{
    internal class ChargeAdjustmentPresenter : BaseAdjustmentPresenter
    {
        /// <summary>
        /// Set in OnInteractionStart and false until then.
        /// </summary>
        private bool _isDorroRixEnabled;
        private bool _isDorroRixReprintEnabled;
        private readonly IPosFeatureFlipperService _rallatoPayFeatureFlipperService;
        private readonly IOptionsDao _rallatoPayOptionsDao;


        internal ChargeAdjustmentPresenter(IChargeAdjustmentView view, IAdjustmentManager manager, IPosFeatureFlipperService rallatoPayFeatureFlipperService, IOptionsDao rallatoPayOptionsDao) : this(view, manager, rallatoPayFeatureFlipperService, rallatoPayOptionsDao, OptionsProvider.Default)
        {
        }

        internal ChargeAdjustmentPresenter(IChargeAdjustmentView view, IAdjustmentManager manager, IPosFeatureFlipperService rallatoPayFeatureFlipperService, IOptionsDao rallatoPayOptionsDao, IOptionsProviderService optionsProvider)
            : base (view, manager, optionsProvider)
        {
            // This shadowing property exposes the charge-specific view members. It is set before
            // the nested presenters are created.
            View = view;
            _rallatoPayOptionsDao = rallatoPayOptionsDao;
            _rallatoPayFeatureFlipperService = rallatoPayFeatureFlipperService;
            InitializeNestedPresenters();
        }

        internal IChargeAdjustmentView View { get; private set; }

        public override void OnInteractionStart()
        {
            // Computed before base.OnInteractionStart, because that call runs InitializeView,
            // which reads both flags.
            _isDorroRixEnabled = _rallatoPayOptionsDao.IsDorroRixActivated && _rallatoPayFeatureFlipperService.IsDorroRixFeatureAvailable();
            _isDorroRixReprintEnabled = _rallatoPayFeatureFlipperService.IsDorroRixReprintFeatureAvailable();

            View.ProcessCard += OnViewProcessCard;
            View.PrintReceipt += OnViewPrintReceipt;
            View.ShowProcessCardZeroAmountRequest += OnViewShowProcessCardZeroAmountRequest;
            base.OnInteractionStart();
        }

        public override void OnInteractionFinished(System.Windows.Forms.DialogResult dialogResult)
        {
            base.OnInteractionFinished(dialogResult);
            View.ProcessCard -= OnViewProcessCard;
        }

        public override void UpdateViewState()
        {
            base.UpdateViewState();
            View.IsDorroRixOrderInfoVisible = _adjustmentManager.HasExistingDorroRixAdjustmentWithReceipt;
            View.DorroRixOrderID = _adjustmentManager.ExistingDorroRixOrderId;
            View.IsCCInfoVisible = _adjustmentManager.HasExistingDorroRixAdjustmentWithReceipt;
            View.DorroRixCreditCardNumber = _adjustmentManager.CreditCardLastFour;
            // Unlike the initial setup in InitializeView, a refresh also blocks card processing
            // for a CareCredit adjustment type.
            View.CanProcessDorroRix = _isDorroRixEnabled && !_adjustmentManager.IsExistingPayment && !_adjustmentManager.IsCareCreditAdjustmentType();
            View.CanReprintDorroRixReceipt = _adjustmentManager.HasExistingDorroRixAdjustmentWithReceipt && _isDorroRixReprintEnabled;
        }

        protected override void InitializeView()
        {
            View.CanProcessDorroRix = _isDorroRixEnabled && !_adjustmentManager.IsExistingPayment;
            View.IsCreditCardColumnVisible = _isDorroRixEnabled;
            View.CareCreditAdjustmentId = _adjustmentManager.CareCreditAdjustmentTypeId;
            // Only charge-type adjustment types are offered.
            View.AdjustmentTypes = _adjustmentManager.AdjustmentTypes.Where(t => t.IsChargeType);
            View.IsDorroRixOrderInfoVisible = _adjustmentManager.HasExistingDorroRixAdjustmentWithReceipt;
            View.DorroRixOrderID = _adjustmentManager.ExistingDorroRixOrderId;
            View.IsCCInfoVisible = _adjustmentManager.HasExistingDorroRixAdjustmentWithReceipt;
            View.DorroRixCreditCardNumber = _adjustmentManager.CreditCardLastFour;
            View.CanReprintDorroRixReceipt = _adjustmentManager.HasExistingDorroRixAdjustmentWithReceipt && _isDorroRixReprintEnabled;
            base.InitializeView();

            // Runs after base.InitializeView so it overrides the base's edit permissions: an
            // existing card adjustment with a receipt keeps its amount and date fixed.
            if (_adjustmentManager.HasExistingDorroRixAdjustmentWithReceipt && _adjustmentManager.IsExistingPayment)
            {
                View.CanEditAmount = false;
                View.CanEditDate = false;
            }
        }

        private void OnViewProcessCard(object sender, ViewEventArgs args)
        {
            UpdateManager();
            // The manager is updated first so the refund uses the amount and type on screen. The
            // view closes only on Approved; any other result leaves it open.
            var processRefundResult = _adjustmentManager.ProcessRefund(View.IsManualCreditCardEntry);
            if (processRefundResult == Rallato.AccountAPI.Payments.Business.PostAdjustment.DorroRixPostAdjustment.DorroRixTransactionResult.Approved)
            {
                View.CloseView();
            }
        }

        private void OnViewPrintReceipt(object sender, ViewEventArgs args)
        {
            // The manager is updated with the on-screen values before the reprint is launched.
            UpdateManager();
            _adjustmentManager.LaunchReprintReceipt();
        }

        private void OnViewShowProcessCardZeroAmountRequest(object sender, ViewActionRequestEventArgs args)
        {
            // Zero and negative amounts set CanProceed to false.
            args.CanProceed = _adjustmentManager.Amount > 0;
        }
    }
}
