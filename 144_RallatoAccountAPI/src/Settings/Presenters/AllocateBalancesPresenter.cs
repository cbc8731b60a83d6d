/*
 * Presents the balance allocation settings. On start it loads the stored settings and adjustment
 * types into the view, split into charge and credit lists with the stored choice of each
 * preselected. On an OK result it writes the view's choices back and saves them. Load has to run
 * before the stored ids are read, and nothing is saved on any other dialog result.
 */
using System;
using System.Linq;

namespace Rallato.AccountAPI.Settings.Presenters
{
    #region Using Directives

    using Views;
    using Models;
    using Common.Finance;
    using Common.MVPCore;

    #endregion

    /// <summary>
    /// Balance allocation setting's view presenter.
    /// </summary>
    public class AllocateBalancesPresenter : Presenter<IAllocateBalancesView>
    {
        /// <summary>
        /// Source of stored settings and adjustment types; set once in the constructor and never
        /// null after it.
        /// </summary>
        private readonly IAllocateBalanceSettingDataSource _settingsSource;

        /// <summary>
        /// Construct new AllocateBalancesPresenter instance
        /// </summary>
        /// <param name="view">An instance of IAllocateBalancesView</param>
        /// <param name="settingsSource">Settings source to presenter</param>
        public AllocateBalancesPresenter(IAllocateBalancesView view, IAllocateBalanceSettingDataSource settingsSource)
            : base(view)
        {
            // A null source is rejected with ArgumentException rather than ArgumentNullException.
            if (settingsSource == null)
            {
                throw new ArgumentException("Settings source object can't be null.");
            }
            _settingsSource = settingsSource;
        }

        /// <summary>
        /// Interaction start event handler.
        /// </summary>
        public override void OnInteractionStart()
        {
            base.OnInteractionStart();

            _settingsSource.Load();
            int chargeAdjustmentTypeId = _settingsSource.ChargeAdjustmentTypeId;
            int creditAdjustmentTypeId = _settingsSource.CreditAdjustmentTypeId;
            bool isItemizeAllocationOffsetting = _settingsSource.IsItemizeAllocationOffsettingEnabled;

            // Each adjustment type goes into exactly one list according to IsChargeType; both
            // lists are deferred LINQ queries over the loaded types.
            var adjustments = _settingsSource.LoadAdjustmentTypes();
            var charges = adjustments.Where(t => t.IsChargeType);
            var credits = adjustments.Where(t => t.IsChargeType == false);

            View.ChargeAdjustments = charges;
            // If the stored id matches no type in its list, the view gets null and no item is
            // selected.
            View.ChargeAdjustment = charges.FirstOrDefault(t => t.Id == chargeAdjustmentTypeId);
            View.CreditAdjustments = credits;
            View.CreditAdjustment = credits.FirstOrDefault(t => t.Id == creditAdjustmentTypeId);

            View.IsItemizeAllocationAdjustmentsEnabled = isItemizeAllocationOffsetting;
        }

        /// <summary>
        /// Interaction finished event handler.
        /// </summary>
        /// <param name="dialogResult">Dialog result form form</param>
        public override void OnInteractionFinished(System.Windows.Forms.DialogResult dialogResult)
        {
            base.OnInteractionFinished(dialogResult);

            if (View == null || _settingsSource == null)
            {
                return;
            }

            if (dialogResult == System.Windows.Forms.DialogResult.OK)
            {
                // A missing selection leaves the stored id as it was instead of clearing it.
                if (View.ChargeAdjustment != null)
                {
                    _settingsSource.ChargeAdjustmentTypeId = View.ChargeAdjustment.Id;
                }
                if (View.CreditAdjustment != null)
                {
                    _settingsSource.CreditAdjustmentTypeId = View.CreditAdjustment.Id;
                }
                // Unlike the ids, the itemize flag is always copied; Save then stores all three
                // values together.
                _settingsSource.IsItemizeAllocationOffsettingEnabled = View.IsItemizeAllocationAdjustmentsEnabled;

                _settingsSource.Save();
            }
        }
    }
}
