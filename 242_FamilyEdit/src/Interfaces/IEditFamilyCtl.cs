/*
 * Sets the contracts for the two-panel family edit screen, the presenter behind it, and its state
 * machine. The view raises events for moving, merging, loading the second family, clearing
 * selections, undo and setting the head of household, and it shows tiles, selections, button
 * states and error messages. The presenter keeps original and modified tile lists for each panel,
 * selection counts and the current state, and it has an (object, EventArgs) handler for each view
 * event. The state machine's EventChange takes the state by ref, so it can replace the caller's
 * state, and it returns an IFormStatusDto, which is the type SetFormState accepts.
 */
using FamilyEdit.Business;
using FamilyEdit.Controls;
using FamilyEdit.Data;
using Persist.Common.MappingAttributes;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace FamilyEdit.Interfaces
{
   public interface IEditFamilyCtl
   {
      /// <summary>
      /// Images set from outside, used for a missing patient photo and the two select-family hover
      /// states.
      /// </summary>
      Bitmap NoPatPhoto { get; set; }
      Bitmap SelFamilyNoHover { get; set; }
      Bitmap SelFamilyHover { get; set; }
        event EventHandler MoveFamilyEvent;
        event EventHandler LoadFamily2Event;
        event EventHandler ClearFamily1SelectedTilesEvent;
        event EventHandler ClearFamily2SelectedTilesEvent;
        event EventHandler MergeFamiliesEvent;
        event EventHandler UndoAllEvent;
        event EventHandler SetHofHEvent;
        event EventHandler OnFormLoadEvent;
        string Family2Label { get; set; }
      bool Family1ClearAllEnabled { get; set; }
      bool Family2ClearAllEnabled { get; set; }
      bool Family2LoadBtnEnabled { get; set; }
      /// <summary>
      /// The move button's caption is settable, so one button serves moves in either direction.
      /// </summary>
      string MoveFamilyBtnText { get; set; }
      bool MoveFamilyBtnEnabled { get; set; }
      bool MergeBtnEnabled { get; set; }
      bool ResetBtnEnabled { get; set; }
      bool SetFamily2HoHEnabled { get; set; }
      void SetFamily1PanelData(List<PatientTileCtl> patientList);
      void SetFamily2PanelData(List<PatientTileCtl> patientList);
      void SetFamily1PanelTilesCanSelect(Boolean canSelect);
      void SetFamily2PanelTilesCanSelect(Boolean canSelect);
      void ClearFamily1SelectedTiles();
      void ClearFamily2SelectedTiles();
      List<PatientTileCtl> GetFamily1SelectedTiles();
      List<PatientTileCtl> GetFamily2SelectedTiles();
      /// <summary>
      /// Applies a full set of enable and selectability flags in one call.
      /// </summary>
      void SetFormState(Interfaces.IFormStatusDto dto);
      void SetFormStateFinal();
      /// <summary>
      /// Each error-provider call pairs a message with the enabled state of the button it concerns.
      /// </summary>
      void SetMergeErrorProvider(string message, bool mergeBtnEnabled);
      void SetMoveErrorProvider(string message, bool moveBtnEnabled);
      void SetOpenClaimErrorProvider(string message, bool moveBtnEnabled);
      void SetHofHErrorProvider(string message, bool enabled);
      /// <summary>
      /// Removes a given list of tiles from a panel rather than the current selection.
      /// </summary>
      void RemoveFamily1SelectedTiles(List<PatientTileCtl> patientTiles);
      void RemoveFamily2SelectedTiles(List<PatientTileCtl> patientTiles);
    void SetUnitOfWork(IFamilyEditUnitOfWork unitOfWork);
  }

   public interface IEditFamilyCtlPresenter
  {
        /// <summary>
        /// Org and Mod lists are kept separately for each panel, so the original layout stays
        /// available while edits are made.
        /// </summary>
        List<PatientTileCtl> Panel1Org { get; set; }
      List<PatientTileCtl> Panel2Org { get; set; }
      List<PatientTileCtl> Panel1Mod { get; set; }
        List<PatientTileCtl> Panel2Mod { get; set; }
      EditFamilyStatesManager FamilyEditStates { get; set; }
      EditFamilyCtlState State { get; set; }
      int Family1SelectedCount { get; set; }
      int Family2SelectedCount { get; set; }
      /// <summary>
      /// Counts the selected patients that have open claims, kept apart from the per-family
      /// selection counts.
      /// </summary>
      int PatientWithOpenClaimsSelectedCount { get; set; }
      int MAX_FAMILY_MEMBERS { get; set; }
      IEditFamilyCtl EditFamilyCtl { get; set; }
      /// <summary>
      /// Message text for the parameterless SetMergeErrorProvider, SetMoveErrorProvider and
      /// SetOpenClaimErrorProvider overloads.
      /// </summary>
      string CantMergeMessage { get; set; }
      string CantMoveMessage { get; set; }
      string CantMoveOpenClaimMessage { get; set; }
      /// <summary>
      /// These handlers match the EventHandler signature, so they can be subscribed directly to the
      /// view's events.
      /// </summary>
      void LoadFamily2(Object sender, EventArgs e);
      void ClearFamily1SelectedTiles(Object sender, EventArgs e);
      void ClearFamily2SelectedTiles(Object sender, EventArgs e);
      void MoveFamily(Object sender, EventArgs e);
      void MergeFamilies(Object sender, EventArgs e);
      void ResetForm(Object sender, EventArgs e);
      void SetHofH(object sender, EventArgs e);
      void TileSelectionChangedEventHandler(Object sender, EventArgs e);
      void MoveFamily1ToFamily2();
      void MoveFamily2ToFamily1();
      /// <summary>
      /// Both return a list, so callers must use the returned value.
      /// </summary>
      List<PatientTileCtl> SortPanelTiles(List<PatientTileCtl> panel);
      List<PatientTileCtl> SetPanel2HofH(List<PatientTileCtl> patientList);
      /// <summary>
      /// Builds a panel's tiles from family info for the named panel in the given state.
      /// </summary>
      void SetPanelTiles(List<PatientTileCtl> patientList, IEnumerable<IPatientInfoDao> FamilyInfoList, WhichPanelImIn panelName, EditFamilyCtlState state);
      void SetMergeErrorProvider();
      void SetMoveErrorProvider();
      void SetOpenClaimErrorProvider();
      void SetUnitOfWork(IFamilyEditUnitOfWork unitOfWork);
  }

  public interface IEditFamilyStates
  {
    /// <summary>
    /// Takes the event, the tile count and selected count for each family, and whether an
    /// open-claim patient is selected.
    /// </summary>
    Interfaces.IFormStatusDto EventChange(ref EditFamilyCtlState state, EditFamilyCtlEvent whatHappened, int f1TileCount, int f1TilesSelected, int f2TileCount, int f2TilesSelected, bool hasOpenClaimsSelected);
  }
}
