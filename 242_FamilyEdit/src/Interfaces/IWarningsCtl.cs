/*
 * Sets the contract for the warnings view: a load event, a unit of work, and a call that sets
 * labels by index.
 */
using FamilyEdit.Data;
using System;

namespace FamilyEdit.Interfaces
{
  public interface IWarningsCtl
  {
    event EventHandler OnFormLoadEvent;

    void SetUnitOfWork(IFamilyEditUnitOfWork unitOfWork);
    /// <summary>
    /// By default the text is not bold and goes in column 0.
    /// </summary>
    void SetLabel(int labelIndex, string text, bool isBold = false, int column = 0);
  }

  internal interface IWarningsCtlPresenter
  {
    void SetUnitOfWork(IFamilyEditUnitOfWork _UnitOfWork);
  }
}
