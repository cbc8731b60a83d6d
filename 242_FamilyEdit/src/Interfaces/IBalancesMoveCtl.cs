/*
 * Sets the contract for the view that decides what happens to each family's balance when patients
 * move. The view raises events for setup, load, each family's move choice, moving each family's
 * balance to the new family, loading the new family on exit, and default offsets being set. It
 * exposes each family's radio-button choice as read-only and lets callers show or hide the choice
 * controls and fill the balance labels. Its presenter takes exactly the same unit of work
 * parameters as the view.
 */
using FamilyEdit.Business;
using FamilyEdit.Data;
using FamilyEdit.DTO;
using System;
using System.Collections.Generic;

namespace FamilyEdit.Interfaces
{
  public interface IBalancesMoveCtl
  {
    event EventHandler FamilyEditSetupEvent;
    event EventHandler BalancesMoveCtlLoadEvent;
    event EventHandler Family1MoveEvent;
    event EventHandler Family2MoveEvent;
    /// <summary>
    /// These three events carry FamilyEditEventArgs; the other five use plain EventArgs.
    /// </summary>
    event EventHandler<FamilyEditEventArgs> LoadNewFamilyOnExitEvent;
    event EventHandler<FamilyEditEventArgs> MoveFamily1BalanceToNewFamily;
    event EventHandler<FamilyEditEventArgs> MoveFamily2BalanceToNewFamily;
    event EventHandler DefaultOffsettingsSetEvent;

    /// <summary>
    /// Getter-only, so the checked state is set by the view and can only be read by callers.
    /// </summary>
    bool IsF1MoveBalanceToNewFamilyChecked { get; }
    bool IsF2MoveBalanceToNewFamilyChecked { get; }
    bool WhatToDoWithF1LblVisible { get; set; }
    bool F1MoveBalanceToNewFamilyRBtnVisible { get; set; }
    bool F1KeepBalanceOnNewFamilyRBtnVisible { get; set; }
    bool Family1InfoPbxVisible { get; set; }
    bool WhatToDoWithF2LblVisible { get; set; }
    bool F2MoveBalanceToNewFamilyRBtnVisible { get; set; }
    bool F2KeepBalanceOnNewFamilyRBtnVisible { get; set; }
    bool Family2InfoPbxVisible { set; get; }

    string ProviderBalancesLblText { get; set; }
    string F1BalAfterMovingCurrentTransTotalLblText { get; set; }
    string F1BalAfterFamEditTotalLblText { get; set; }
    string F2BalAfterMovingCurrentTransTotalLblText { get; set; }
    string F2BalAfterFamEditTotalLblText { get; set; }

    /// <summary>
    /// The window handle of the underlying Windows Forms control.
    /// </summary>
    IntPtr Handle { get; }
    List<ProviderBalancesByPatientDto> MovedPatientsTransactionsList { get; set; }

    /// <summary>
    /// Receives both families' info lists and modified tile lists, the definition list, an aging
    /// date passed as a string rather than a DateTime, and whether default adjustments are already
    /// set.
    /// </summary>
    void SetUnitOfWork(IEnumerable<IPatientInfoDao> Family1InfoList, IEnumerable<IPatientInfoDao> Family2InfoList, List<IPatientTileEllenia> Family1Mod, List<IPatientTileEllenia> Family2Mod, List<IFullDefDto> DefinitionTypesDto, string agingDate, bool areDefaultAdjustmentsSet);

    void SetDefaultOffsetComplete();
  }

  internal interface IBalancesMoveCtlPresenter
  {
    void SetUnitOfWork(IEnumerable<IPatientInfoDao> Family1InfoList, IEnumerable<IPatientInfoDao> Family2InfoList, List<IPatientTileEllenia> Family1Mod, List<IPatientTileEllenia> Family2Mod, List<IFullDefDto> DefinitionsDto, string agingDate, bool areDefaultAdjustmentsSet);
  }
}
