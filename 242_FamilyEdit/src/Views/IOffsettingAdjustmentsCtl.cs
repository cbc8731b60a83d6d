/*
 * Sets the contract for a view that picks credit and charge adjustment types. For each kind it
 * exposes both the selected item and the list of choices, and it raises AdjustmentTypeChanged when
 * a choice changes. It is also an IView that knows its presenter.
 */
using Rallato.Common.Finance;
using Rallato.Common.MVPCore;
using System.Collections.Generic;

namespace FamilyEdit.Views
{
  public interface IOffsettingAdjustmentsCtl : IView, IPresenterAware<IPresenter<IOffsettingAdjustmentsCtl>>
  {
    event ViewEventHandler AdjustmentTypeChanged;

    IAdjustmentType CreditAdjustment { get; set; }

    IAdjustmentType ChargeAdjustment { get; set; }

    IEnumerable<IAdjustmentType> CreditAdjustments { get; set; }

    IEnumerable<IAdjustmentType> ChargeAdjustments { get; set; }
  }
}
