/*
 * Sets the contract for a family edit view with two panels. Each panel has its own tile-select,
 * move and clear events, and there are also load, merge and reset events. Unlike IEditFamilyCtl,
 * it keeps the original and modified tile lists on the view itself. It also has separate visible
 * and enabled flags for a move button in each direction instead of one button with a caption.
 */
using FamilyEdit.Controls;
using System;
using System.Collections.Generic;

namespace FamilyEdit.Interfaces
{
    public interface IFamilyEditView
    {
        event EventHandler F1TileSelectEvent;
        event EventHandler F2TileSelectEvent;
        event EventHandler MoveFamily1ToFamily2Event;
        event EventHandler MoveFamily2ToFamily1Event;
        event EventHandler LoadFamily2Event;
        event EventHandler ClearFamily1SelectedTilesEvent;
        event EventHandler ClearFamily2SelectedTilesEvent;
        event EventHandler MergeFamiliesEvent;
        event EventHandler ResetFormEvent;
        /// <summary>
        /// Org and Mod lists for each panel let a reset return to the loaded layout.
        /// </summary>
        List<PatientTileCtl> Panel1Org { get; set; }
        List<PatientTileCtl> Panel2Org { get; set; }
        List<PatientTileCtl> Panel1Mod { get; set; }
        List<PatientTileCtl> Panel2Mod { get; set; }
        string Family2Label { get; set; }
        bool Family1ClearAllEnabled { get; set; }
        bool Family2ClearAllEnabled { get; set; }
        bool Family2LoadBtnEnabled { get; set; }
        bool MoveToFamily1BtnVisible { get; set; }
        bool MoveToFamily1BtnEnabled { get; set; }
        bool MoveToFamily2BtnVisible { get; set; }
        bool MoveToFamily2BtnEnabled { get; set; }
        bool MergeBtnEnabled { get; set; }
        bool ResetBtnEnabled { get; set; }
        void SetFamily1PanelData(List<PatientTileCtl> patientList);
        void SetFamily2PanelData(List<PatientTileCtl> patientList);
        /// <summary>
        /// Whether the wizard's next step is allowed.
        /// </summary>
        bool IsNextEnabled { get; set; }
    }
}
