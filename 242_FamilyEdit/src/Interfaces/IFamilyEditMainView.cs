/*
 * Sets the contract for the main family edit window: show, close, set state and unit of work, plus
 * back, next and load events.
 */
using FamilyEdit.Data;
using System;

namespace FamilyEdit.Interfaces
{
  public interface IFamilyEditMainView
  {
    void ShowFamilyEditMainView();

    /// <summary>
    /// Closing takes two separate choices: whether to validate, and whether to show the new family.
    /// </summary>
    void CloseFamilyEditMainView(bool validate, bool showNewFamily);

    bool ValidateOnExit { get; set; }

    void SetUnitOfWork(IFamilyEditUnitOfWork UnitOfWork);

    void SetCurrentFormState(IFamilyEditMainFormStateDto dto);

    event EventHandler BackBtnClick;

    event EventHandler NextBtnClick;

    event EventHandler OnFormLoad;
  }
}
