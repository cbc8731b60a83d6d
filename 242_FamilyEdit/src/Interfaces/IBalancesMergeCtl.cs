/*
 * Sets the contract for a balances-merge view: a load event, a unit of work, and text for three
 * balance labels. Its presenter has only a unit of work setter.
 */
using FamilyEdit.Data;
using System;

namespace FamilyEdit.Interfaces
{
  public interface IBalancesMergeCtl
  {
    void SetUnitOfWork(IFamilyEditUnitOfWork unitOfWork);

    event EventHandler OnFormLoad;

    string Family1BalanceLblText { get; set; }
    string Family2BalanceLblText { get; set; }
    string MergedFamilyLblText { get; set; }
  }

  internal interface IBalancesMergeCtlPresenter
  {
    void SetUnitOfWork(IFamilyEditUnitOfWork _UnitOfWork);
  }
}
