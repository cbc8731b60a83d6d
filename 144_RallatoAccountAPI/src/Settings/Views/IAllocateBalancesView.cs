/*
 * Settings view for picking the credit and charge adjustment types, each from its own list, and
 * for toggling itemized allocation adjustments; it knows its presenter through IPresenterAware.
 */
using System.Collections.Generic;
using Rallato.Common.Finance;
using Rallato.Common.MVPCore;

namespace Rallato.AccountAPI.Settings.Views
{
    public interface IAllocateBalancesView : IView, IPresenterAware<IPresenter<IAllocateBalancesView>>
    {
        /// <summary>
        /// One event covers a change to either type.
        /// </summary>
        event ViewEventHandler AdjustmentTypeChanged;

        bool IsItemizeAllocationAdjustmentsEnabled { get; set; }
        bool IsItemizeAllocationAdjustmentsVisible { get; set; }
        IAdjustmentType CreditAdjustment { get; set; }
        IAdjustmentType ChargeAdjustment { get; set; }
        IEnumerable<IAdjustmentType> CreditAdjustments { get; set; }
        IEnumerable<IAdjustmentType> ChargeAdjustments { get; set; }
    }
}
