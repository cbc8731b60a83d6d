/*
 * Sets the contract for a view showing the current transactions of moved patients and each
 * family's balance before and after they move. Its presenter is public and takes the same five
 * arguments as the view's SetUnitOfWork.
 */
using FamilyEdit.Data;
using FamilyEdit.DTO;
using System;
using System.Collections.Generic;

namespace FamilyEdit.Interfaces
{
  public interface ICurrentTransactionsCtl
  {
    string F1TotCurTransLblText { get; set; }
    string F2TotCurTransLblText { get; set; }
    string F1BalBeforeCurTransMovedLblText { get; set; }
    string F1BalAfterCurTransMovedLblText { get; set; }
    string F2BalBeforeCurTransMovedLblText { get; set; }
    string F2BalAfterCurTransMovedLblText { get; set; }
    /// <summary>
    /// The rows to show, settable as a whole list.
    /// </summary>
    List<ITransactionDto> MovedPatientsCurrentTransactionsList { get; set; }

    event EventHandler CurrTransCtlFormLoadEvent;

    void SetUnitOfWork(IEnumerable<IPatientInfoDao> Family1InfoList, IEnumerable<IPatientInfoDao> Family2InfoList, List<IPatientTileEllenia> Family1Mod, List<IPatientTileEllenia> Family2Mod, List<IFullDefDto> DefinitionsDto);
  }

  public interface ICurrentTransactionsPresenter
  {
    void SetUnitOfWork(IEnumerable<IPatientInfoDao> Family1InfoList, IEnumerable<IPatientInfoDao> Family2InfoList, List<IPatientTileEllenia> Family1Mod, List<IPatientTileEllenia> Family2Mod, List<IFullDefDto> DefinitionsDto);
  }
}
