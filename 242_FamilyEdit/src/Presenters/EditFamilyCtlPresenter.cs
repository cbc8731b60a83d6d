/*
 * Keeps the family edit control's two panels of patient tiles in step with the unit of work as the
 * user loads, selects, moves, merges, resets and picks a head of house. Each control event raised
 * by IEditFamilyCtl reaches one handler here. The handler changes the tile lists and the unit of
 * work's Family1Mod/Family2Mod lists. It then calls EditFamilyStatesManager.EventChange, which
 * updates _state by reference and returns the form status to apply. Panels are re-sorted by
 * SortPanelTiles before being pushed back to the control. The Org lists keep the loaded tiles as
 * the baseline, and the Mod lists hold the tiles actually shown and edited. SetUnitOfWork must run
 * before the form load event, because InitialLoad reads UnitOfWork at once.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Rallato.Common.Patient;
using Rallato.Shared.Forms;
using FamilyEdit.Business;
using FamilyEdit.Controls;
using FamilyEdit.Data;
using FamilyEdit.DTO;
using FamilyEdit.Interfaces;

namespace FamilyEdit.Presenters
{
    public class EditFamilyCtlPresenter: IEditFamilyCtlPresenter
    {
        /// <summary>
        /// Stays null until SetUnitOfWork is called, and every handler that reads the family lists
        /// dereferences it.
        /// </summary>
        private IFamilyEditUnitOfWork UnitOfWork;

        public EditFamilyStatesManager FamilyEditStates { get; set; }

        /// <summary>
        /// A separate backing field is needed because EventChange takes the state by ref, and a
        /// property cannot be passed that way.
        /// </summary>
        private EditFamilyCtlState _state;

        public EditFamilyCtlState State
        {
            get => _state;
            set => _state = value;
        }

        /// <summary>
        /// Panel1Org and Panel2Org hold tiles built straight from the loaded info lists, and
        /// ResetForm rebuilds the shown panels from them. The Mod lists below hold fresh copies
        /// that the user moves around.
        /// </summary>
        public List<PatientTileCtl> Panel1Org { get; set; }

        public List<PatientTileCtl> Panel2Org { get; set; }
        public List<PatientTileCtl> Panel1Mod { get; set; }
        public List<PatientTileCtl> Panel2Mod { get; set; }

        /// <summary>
        /// Per-panel selection counts, raised and lowered one at a time by
        /// TileSelectionChangedEventHandler and zeroed by clears, moves and resets.
        /// </summary>
        public int Family1SelectedCount { get; set; }
        public int Family2SelectedCount { get; set; }
        /// <summary>
        /// Counts selected tiles with open claims across both panels; EventChange and
        /// SetOpenClaimErrorProvider only test whether it is above zero.
        /// </summary>
        public int PatientWithOpenClaimsSelectedCount { get; set; }

        /// <summary>
        /// Upper bound used by SetMoveErrorProvider; the constructor sets it to 18, which the
        /// messages below also quote.
        /// </summary>
        public int MAX_FAMILY_MEMBERS { get; set; }
        
        public IEditFamilyCtl EditFamilyCtl { get; set; }

        public string CantMergeMessage { get; set; }
        public string CantMoveMessage { get; set; }
        public string CantMoveOpenClaimMessage { get; set; }

        /// <summary>
        /// Subscribing here routes each control event to its handler for as long as this presenter
        /// holds the control, so OnFormLoadEvent will call InitialLoad.
        /// </summary>
        public EditFamilyCtlPresenter(IEditFamilyCtl family)
        {
            Panel1Org = new List<PatientTileCtl>();
            Panel2Org = new List<PatientTileCtl>();
            Panel1Mod = new List<PatientTileCtl>();
            Panel2Mod = new List<PatientTileCtl>();

            Family1SelectedCount = 0;
            Family2SelectedCount = 0;
            PatientWithOpenClaimsSelectedCount = 0;

            MAX_FAMILY_MEMBERS = 18;

            CantMergeMessage = "Families are limited to 18 family members. These Families cannot be merged.";
            CantMoveMessage = "Families are limited to 18 family members. An additional patient cannot be moved.";
            CantMoveOpenClaimMessage = "One or more patients have an Open Claim. These patients cannot be moved.";

            FamilyEditStates = new EditFamilyStatesManager();

            EditFamilyCtl = family;
            EditFamilyCtl.MoveFamilyEvent += MoveFamily;
            EditFamilyCtl.LoadFamily2Event += LoadFamily2;
            EditFamilyCtl.ClearFamily1SelectedTilesEvent += ClearFamily1SelectedTiles;
            EditFamilyCtl.ClearFamily2SelectedTilesEvent += ClearFamily2SelectedTiles;
            EditFamilyCtl.MergeFamiliesEvent += MergeFamilies;
            EditFamilyCtl.UndoAllEvent += ResetForm;
            EditFamilyCtl.SetHofHEvent += SetHofH;
            EditFamilyCtl.OnFormLoadEvent += InitialLoad;
        }

        public void SetUnitOfWork(IFamilyEditUnitOfWork unitOfWork)
        {
            UnitOfWork = unitOfWork;
        }
        
        public void InitialLoad(object sender, System.EventArgs e)
        {
            // Panels are still empty at this point, so fixed counts of 1 and 0 are passed. The
            // returned status is held back and applied only after panel 1 has been filled.
            IFormStatusDto formStatus = FamilyEditStates.EventChange(ref _state, EditFamilyCtlEvent.InitialLoad,
                1, Family1SelectedCount, 0, Family2SelectedCount, PatientWithOpenClaimsSelectedCount > 0);

            // Fills Panel1Org with tiles built from Family1InfoList; these originals are not
            // handed to the control.
            SetPanelTiles(Panel1Org, UnitOfWork.Family1InfoList, WhichPanelImIn.FAMILY1, _state);

            foreach (var patientTileCtl in Panel1Org)
            {
                patientTileCtl.Patient.CanSelect = true;
                // Each displayed tile is a new control made from the original's PatientTileDto, so
                // the cast requires Patient to be a PatientTileDto. Only these copies get the
                // selection handler from here, and Family1Mod receives the original tile's
                // Patient.
                PatientTileCtl patTile = new PatientTileCtl((PatientTileDto)patientTileCtl.Patient);
                patTile.SetPatient(patTile.Patient);
                patTile.TileSelectedChanged += TileSelectionChangedEventHandler;

                Panel1Mod.Add(patTile);
                UnitOfWork.Family1Mod.Add(patientTileCtl.Patient);
            }

            // SortPanelTiles returns a new list once there are two or more tiles, so the field
            // must be reassigned before the control gets it.
            Panel1Mod = SortPanelTiles(Panel1Mod);
            EditFamilyCtl.SetFamily1PanelData(Panel1Mod);

            EditFamilyCtl.SetFormState(formStatus);
        }

        public void LoadFamily2(object sender, System.EventArgs e)
        {
            // Launch returns the chosen patient id, and 0 is treated as the user cancelling.
            int pat = SelectPatientForm.Launch(0);
            
            if (pat == 0) return; //Cancel

            // A patient already in family 1 cannot start family 2. Choosing OK reopens the picker
            // through a recursive call, and Cancel simply returns, leaving family 2 untouched.
            foreach (var patientDao in UnitOfWork.Family1InfoList)
            {
                if (patientDao.PatId == pat)
                {
                    if (System.Windows.Forms.MessageBox.Show("This family is already selected for Edit Family Relations. \nPlease select a different family.", "Pelnero Family File", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.OK)
                    {
                        LoadFamily2(sender, e);
                    }

                    return;
                }
            }

            EditFamilyCtl.Family2Label = "Family 2:";

            // Replaces any earlier second family: Family2InfoList is refilled, and the clears
            // below stop the old tiles from being appended to. Panel2Org is cleared as well, so
            // ResetForm restores this newly loaded family.
            UnitOfWork.FillFamily2PatientInfoList(pat);

            Panel2Org.Clear();
            Panel2Mod.Clear();
            UnitOfWork.Family2Mod.Clear();
            SetPanelTiles(Panel2Org, UnitOfWork.Family2InfoList, WhichPanelImIn.FAMILY2, _state);

            foreach (var patientTileCtl in Panel2Org)
            {
                patientTileCtl.Patient.CanSelect = true;
                PatientTileCtl patTile = new PatientTileCtl((PatientTileDto)patientTileCtl.Patient);
                patTile.SetPatient(patTile.Patient);
                patTile.TileSelectedChanged += TileSelectionChangedEventHandler;
                Panel2Mod.Add(patTile);
                UnitOfWork.Family2Mod.Add(patientTileCtl.Patient);
            }

            // The state is computed only after panel 2 is built, so the counts include the new
            // family.
            IFormStatusDto formStatus = FamilyEditStates.EventChange(ref _state, EditFamilyCtlEvent.F2SelectNew,
                Panel1Mod.Count, Family1SelectedCount, Panel2Mod.Count, Family2SelectedCount, PatientWithOpenClaimsSelectedCount > 0);

            EditFamilyCtl.SetFormState(formStatus);

            Panel2Mod = SortPanelTiles(Panel2Mod);
            EditFamilyCtl.SetFamily2PanelData(Panel2Mod);
            // When the resulting state is F1_TS_F2 the family 2 tiles stay unselectable, matching
            // the lock TileSelectionChangedEventHandler sets while family 1 has a selection.
            if(State == EditFamilyCtlState.F1_TS_F2)
                EditFamilyCtl.SetFamily2PanelTilesCanSelect(false);
            else
                EditFamilyCtl.SetFamily2PanelTilesCanSelect(true);

            // Re-checks the merge limit now that panel 2 has its new size.
            SetMergeErrorProvider();
        }

        public void SetMergeErrorProvider()
        {
            // Merging is refused when the two panels together exceed 18: for example, 10 and 9
            // tiles give 19 and show CantMergeMessage, while 10 and 8 pass with an empty message.
            if (Panel1Mod.Count + Panel2Mod.Count > 18)
                EditFamilyCtl.SetMergeErrorProvider(CantMergeMessage, false);
            else
                EditFamilyCtl.SetMergeErrorProvider("", true);
        }

        public void SetMoveErrorProvider()
        {
            // Each panel's current size plus the tiles selected in the other panel must stay
            // within MAX_FAMILY_MEMBERS. For example, 16 in panel 1 plus 3 selected in panel 2
            // gives 19, which blocks the move.
            if(Panel1Mod.Count + Family2SelectedCount > MAX_FAMILY_MEMBERS ||
               Panel2Mod.Count + Family1SelectedCount > MAX_FAMILY_MEMBERS)
                EditFamilyCtl.SetMoveErrorProvider(CantMoveMessage, false);
            else
                EditFamilyCtl.SetMoveErrorProvider("", true);
        }

        public void SetOpenClaimErrorProvider()
        {
            // Any selected patient with an open claim turns on the error; a count of zero clears
            // it.
            if (PatientWithOpenClaimsSelectedCount == 0)
                EditFamilyCtl.SetOpenClaimErrorProvider("", true);
            else
                EditFamilyCtl.SetOpenClaimErrorProvider(CantMoveOpenClaimMessage, false);
        }

        public void ClearFamily1SelectedTiles(object sender, System.EventArgs e)
        {
            // Panel 2 is unlocked first because TileSelectionChangedEventHandler locks it while
            // family 1 has selected tiles.
            EditFamilyCtl.SetFamily2PanelTilesCanSelect(true);
            EditFamilyCtl.ClearFamily1SelectedTiles();
            Family1SelectedCount = 0;
            // The open-claims count is reset along with the family 1 count before the state
            // change, so EventChange sees no open claims.
            PatientWithOpenClaimsSelectedCount = 0;
            IFormStatusDto formStatus = FamilyEditStates.EventChange(ref _state, EditFamilyCtlEvent.F1ClearSelected,
                Panel1Mod.Count, Family1SelectedCount, Panel2Mod.Count, Family2SelectedCount, PatientWithOpenClaimsSelectedCount > 0);

            EditFamilyCtl.SetFormState(formStatus);
            SetMoveErrorProvider();
            SetOpenClaimErrorProvider();
        }

        public void ClearFamily2SelectedTiles(object sender, System.EventArgs e)
        {
            EditFamilyCtl.SetFamily1PanelTilesCanSelect(true);
            EditFamilyCtl.ClearFamily2SelectedTiles();
            Family2SelectedCount = 0;
            PatientWithOpenClaimsSelectedCount = 0;
            IFormStatusDto formStatus = FamilyEditStates.EventChange(ref _state, EditFamilyCtlEvent.F2ClearSelected,
                Panel1Mod.Count, Family1SelectedCount, Panel2Mod.Count, Family2SelectedCount, PatientWithOpenClaimsSelectedCount > 0);

            EditFamilyCtl.SetFormState(formStatus);
            SetMoveErrorProvider();
            SetOpenClaimErrorProvider();
        }

        public void MoveFamily(object sender, System.EventArgs e)
        {
            // The state decides the direction. The first group of states moves family 1 tiles into
            // family 2 and the second moves family 2 tiles into family 1. Any other state moves
            // nothing, and only the counters below are reset.
            if (_state == EditFamilyCtlState.F1_TS || 
                _state== EditFamilyCtlState.F1_TS_F2 || 
                _state== EditFamilyCtlState.F1_TS_F2_NF || 
                _state== EditFamilyCtlState.F1_TS_F2_NM || 
                _state== EditFamilyCtlState.F1_TS_F2_D || 
                _state== EditFamilyCtlState.F1_TS_F2_D_NM)
            {
                MoveFamily1ToFamily2();
            }
            else if(_state == EditFamilyCtlState.F1_F2_TS || 
                    _state== EditFamilyCtlState.F1_F2_TS_NM || 
                    _state== EditFamilyCtlState.F1_F2_NF_S_TS || 
                    _state== EditFamilyCtlState.F1_F2_NF_M_TS || 
                    _state== EditFamilyCtlState.F1_F2_D_TS || 
                    _state== EditFamilyCtlState.F1_F2_D_TS_NM)
            {
                MoveFamily2ToFamily1();
            }

            // The move methods already ran EventChange with the selection counts as they stood
            // before this reset; the move error provider is then re-evaluated with zero
            // selections.
            Family1SelectedCount = 0;
            Family2SelectedCount = 0;
            SetMoveErrorProvider();
        }

        public void MoveFamily1ToFamily2()
        {
            // The selected tile objects themselves move between lists, with their selected flag
            // cleared so they arrive unselected.
            foreach (var tile in EditFamilyCtl.GetFamily1SelectedTiles())
            {
                tile.Patient.WhichPanelImIn = WhichPanelImIn.FAMILY2;
                tile.ClearIsSelectedFlag();
                Panel2Mod.Add(tile);
                Panel1Mod.Remove(tile);
                UnitOfWork.Family2Mod.Add(tile.Patient);
            }

            // Family1Mod is rebuilt from the tiles left in panel 1 rather than having each moved
            // patient removed.
            UnitOfWork.Family1Mod.Clear();
            foreach (var patientTileCtl in Panel1Mod)
            {
                UnitOfWork.Family1Mod.Add(patientTileCtl.Patient);
            }

            // A head of house is settled for family 2 before sorting, so SortPanelTiles can place
            // that tile first.
            Panel2Mod = SetPanel2HofH(Panel2Mod);

            Panel1Mod = SortPanelTiles(Panel1Mod);
            Panel2Mod = SortPanelTiles(Panel2Mod);

            EditFamilyCtl.SetFamily1PanelData(Panel1Mod);
            EditFamilyCtl.SetFamily2PanelData(Panel2Mod);

            IFormStatusDto formStatus = FamilyEditStates.EventChange(ref _state, EditFamilyCtlEvent.MoveToFamily2,
                Panel1Mod.Count, Family1SelectedCount, Panel2Mod.Count, Family2SelectedCount, PatientWithOpenClaimsSelectedCount > 0);

            EditFamilyCtl.SetFormState(formStatus);

            EditFamilyCtl.SetFamily1PanelTilesCanSelect(true);
            EditFamilyCtl.SetFamily2PanelTilesCanSelect(true);
        }

        public void MoveFamily2ToFamily1()
        {
            foreach (var tile in EditFamilyCtl.GetFamily2SelectedTiles())
            {
                tile.Patient.WhichPanelImIn = WhichPanelImIn.FAMILY1;
                tile.ClearIsSelectedFlag();
                Panel1Mod.Add(tile);
                Panel2Mod.Remove(tile);
                // Reapplies the patient to the tile after its panel has changed.
                tile.SetPatient(tile.Patient);
                UnitOfWork.Family1Mod.Add(tile.Patient);
            }

            UnitOfWork.Family2Mod.Clear();
            foreach (var patientTileCtl in Panel2Mod)
            {
                UnitOfWork.Family2Mod.Add(patientTileCtl.Patient);
            }

            // The state change is computed before sorting, since ordering does not change the
            // counts it is given.
            IFormStatusDto formStatus = FamilyEditStates.EventChange(ref _state, EditFamilyCtlEvent.MoveToFamily1,
                Panel1Mod.Count, Family1SelectedCount, Panel2Mod.Count, Family2SelectedCount, PatientWithOpenClaimsSelectedCount > 0);

            EditFamilyCtl.SetFormState(formStatus);

            Panel2Mod = SortPanelTiles(Panel2Mod);
            EditFamilyCtl.SetFamily2PanelData(Panel2Mod);
            EditFamilyCtl.SetFamily2PanelTilesCanSelect(true);

            Panel1Mod = SortPanelTiles(Panel1Mod);
            EditFamilyCtl.SetFamily1PanelData(Panel1Mod);
            EditFamilyCtl.SetFamily1PanelTilesCanSelect(true);
        }

        /// <summary>
        /// Builds the display order: a non-archived head of house, then children in input order,
        /// then Spouse, Senior and Other tiles each sorted by age descending, then archived tiles
        /// by age descending. Lists with fewer than two tiles are returned as the same instance,
        /// and larger ones come back as a new list. A non-archived tile that is not head of house
        /// and has a position other than Child, Other, Spouse or Senior lands in no bucket and is
        /// left out. If two non-archived tiles are head of house, the later one in the input takes
        /// the top slot and the earlier one is dropped.
        /// </summary>
        public List<PatientTileCtl> SortPanelTiles(List<PatientTileCtl> panel)
        {
            //Don't need to sort one
            if (panel.Count < 2) return panel;

            List<PatientTileCtl> patTileList = new List<PatientTileCtl>();
            List<PatientTileCtl> childrenPatTileList = new List<PatientTileCtl>();
            List<PatientTileCtl> maleNoRelationshipsPatTileList = new List<PatientTileCtl>();
            List<PatientTileCtl> maleSpousePatTileList = new List<PatientTileCtl>();
            List<PatientTileCtl> femaleSpousePatTileList = new List<PatientTileCtl>();
            List<PatientTileCtl> dependentsPatTileList = new List<PatientTileCtl>();
            List<PatientTileCtl> historicalPatTileList = new List<PatientTileCtl>();
            // Placeholder that stands for "no head of house found"; the check further down treats
            // its Patid of 0 as empty.
            PatientTileCtl hohPatTile = new PatientTileCtl();

            foreach (var patTile in panel)
            {
                // An archived head of house fails this test and falls to the historical group at
                // the end.
                if (patTile.Patient.IsHOH && patTile.Patient.Status != EPatientStatus.Archived)
                {
                    //The head of house goes in the first position
                    hohPatTile = patTile;
                }
                else if (patTile.Patient.Status == EPatientStatus.Archived)
                {
                    //Add the historical to the end of the list
                    historicalPatTileList.Add(patTile);
                }
                else if (patTile.Patient.FamilyPosition == EFamilyPosition.Child)
                {
                    // Children are not age-sorted, so they keep the order they had in the input
                    // list.
                    childrenPatTileList.Add(patTile);
                }
                else if (patTile.Patient.FamilyPosition == EFamilyPosition.Other)
                {
                    dependentsPatTileList.Add(patTile);
                }
                else if (patTile.Patient.FamilyPosition == EFamilyPosition.Spouse)
                {
                    // Spouse tiles are collected here and sorted by age below.
                    maleSpousePatTileList.Add(patTile);
                }
                else if (patTile.Patient.FamilyPosition == EFamilyPosition.Spouse)
                {
                    femaleSpousePatTileList.Add(patTile);
                }
                else if (patTile.Patient.FamilyPosition == EFamilyPosition.Senior)
                {
                    maleNoRelationshipsPatTileList.Add(patTile);
                }
            }

            // OrderByDescending is stable, so equal ages keep input order: ages 40, 12, 40 come
            // out as the first 40, then the second 40, then 12.
            var dependentsSorted = dependentsPatTileList.OrderByDescending(a => a.Patient.Age);
            var maleSpousesSorted = maleSpousePatTileList.OrderByDescending(a => a.Patient.Age);
            var femaleSpousesSorted = femaleSpousePatTileList.OrderByDescending(a => a.Patient.Age);
            var maleNoRelationshipsSorted = maleNoRelationshipsPatTileList.OrderByDescending(a => a.Patient.Age);
            var historicalSorted = historicalPatTileList.OrderByDescending(a => a.Patient.Age);

            // Adds the head of house only when the placeholder was replaced by a real patient.
            if (hohPatTile.Patient.Patid != 0 )//The head of house always stays at the top
                patTileList.Add(hohPatTile);

            foreach (var patTile in childrenPatTileList)
            {
                    patTileList.Add(patTile);
            }

            foreach (var patTile in maleSpousesSorted)
            {
                    patTileList.Add(patTile);
            }

            foreach (var patTile in maleNoRelationshipsSorted)
            {
                    patTileList.Add(patTile);
            }

            foreach (var patTile in dependentsSorted)
            {
                    patTileList.Add(patTile);
            }

            foreach (var patTile in femaleSpousesSorted)
            {
                    patTileList.Add(patTile);
            }

            foreach (var patTile in historicalSorted)
            {
                    patTileList.Add(patTile);
            }


            return patTileList;

        }
        
        public void MergeFamilies(object sender, System.EventArgs e)
        {
            // The tiles are copied into a separate list because the loop removes them from
            // Panel2Mod, and removing from the list being enumerated would throw.
            var panel2Mod = Panel2Mod;

            List<PatientTileCtl> patTileList = new List<PatientTileCtl>();
            
            foreach (var patTile in panel2Mod)
            {
                patTileList.Add(patTile);
            }

            foreach (var patTile in patTileList)
            {
                patTile.Patient.WhichPanelImIn = WhichPanelImIn.FAMILY1;
                
                patTile.ClearIsSelectedFlag();

                //A patient from panel 2 who was head of house loses that role
                if (patTile.Patient.IsHOH)
                {
                    // Resets the tile's text colour to the normal control text as its
                    // head-of-house role is cleared.
                    patTile.ForeColor = SystemColors.ControlText;
                    patTile.Patient.IsHOH = false;
                }

                Panel1Mod.Add(patTile);
                Panel2Mod.Remove(patTile);
                // Family 2 patients are appended to Family1Mod here, and Family2Mod is emptied
                // after the loop.
                UnitOfWork.Family1Mod.Add(patTile.Patient);
                patTile.SetPatient(patTile.Patient);
            }

            // The returned status is not applied; SetFormStateFinal below sets the control's final
            // state instead.
            FamilyEditStates.EventChange(ref _state, EditFamilyCtlEvent.Merge,
                Panel1Mod.Count, Family1SelectedCount, Panel2Mod.Count, Family2SelectedCount, PatientWithOpenClaimsSelectedCount > 0);

            UnitOfWork.Family2Mod.Clear();

            Panel1Mod = SortPanelTiles(Panel1Mod);

            EditFamilyCtl.SetFamily1PanelData(Panel1Mod);
            // After a merge the family 1 tiles are locked against further selection.
            EditFamilyCtl.SetFamily1PanelTilesCanSelect(false);

            EditFamilyCtl.SetFormStateFinal();
        }

        public void ResetForm(object sender, System.EventArgs e)
        {
            // The Reset event is evaluated with the current counts before they are zeroed below.
            IFormStatusDto formStatus = FamilyEditStates.EventChange(ref _state, EditFamilyCtlEvent.Reset,
                Panel1Mod.Count, Family1SelectedCount, Panel2Mod.Count, Family2SelectedCount, PatientWithOpenClaimsSelectedCount > 0);

            Family1SelectedCount = 0;
            Family2SelectedCount = 0;
            PatientWithOpenClaimsSelectedCount = 0;

            Panel1Mod.Clear();
            UnitOfWork.Family1Mod.Clear();
            UnitOfWork.Family2Mod.Clear();

            // Panel 1 is rebuilt from the original tiles with fresh copies, so tiles moved or
            // merged in earlier are discarded rather than moved back.
            foreach (var patientTileCtl in Panel1Org)
            {
                patientTileCtl.Patient.CanSelect = true;
                PatientTileCtl patTile = new PatientTileCtl((PatientTileDto)patientTileCtl.Patient);
                patTile.SetPatient(patTile.Patient);
                patTile.TileSelectedChanged += TileSelectionChangedEventHandler;

                Panel1Mod.Add(patTile);
                UnitOfWork.Family1Mod.Add(patientTileCtl.Patient);
            }

            Panel1Mod = SortPanelTiles(Panel1Mod);
            EditFamilyCtl.SetFamily1PanelData(Panel1Mod);
            EditFamilyCtl.SetFamily1PanelTilesCanSelect(true);

            // Panel2Org is empty until LoadFamily2 has run; in that case an empty list is pushed
            // so the family 2 panel shows nothing.
            if (Panel2Org.Count > 0)
            {
                Panel2Mod.Clear();
                foreach (var patientTileCtl in Panel2Org)
                {
                    patientTileCtl.Patient.CanSelect = true;
                    PatientTileCtl patTile = new PatientTileCtl((PatientTileDto)patientTileCtl.Patient);
                    patTile.SetPatient(patTile.Patient);
                    patTile.TileSelectedChanged += TileSelectionChangedEventHandler;
                    Panel2Mod.Add(patTile);
                    UnitOfWork.Family2Mod.Add(patientTileCtl.Patient);
                }
                Panel2Mod = SortPanelTiles(Panel2Mod);
                EditFamilyCtl.SetFamily2PanelData(Panel2Mod);
                EditFamilyCtl.SetFamily2PanelTilesCanSelect(true);
            }
            else
            {
                Panel2Mod.Clear();
                EditFamilyCtl.SetFamily2PanelData(Panel2Mod);
            }
            EditFamilyCtl.SetFormState(formStatus);
            SetMoveErrorProvider();
            SetOpenClaimErrorProvider();
        }

        public void SetHofH(object sender, System.EventArgs e)
        {
            // Requires at least one selected family 2 tile. Only the first selected tile is used,
            // and with none selected the [0] index throws.
            IList<PatientTileCtl> selectedPatTile = EditFamilyCtl.GetFamily2SelectedTiles();
            var patient = selectedPatTile[0];

            // Exactly the tiles whose Patid matches the chosen patient become head of house and
            // every other family 2 tile loses the role. All tiles are deselected and redrawn.
            foreach (var patTile in Panel2Mod)
            {
                if (patTile.Patient.Patid == patient.Patient.Patid)
                {
                    patTile.Patient.IsHOH = true;
                }
                else
                {
                    patTile.Patient.IsHOH = false;
                }

                patTile.ClearIsSelectedFlag();
                patTile.SetPatient(patTile.Patient);
                Family2SelectedCount = 0;
            }
            // Selections are cleared, so the state change below is given zero selected tiles and
            // no open claims.
            PatientWithOpenClaimsSelectedCount = 0;

            IFormStatusDto formStatus = FamilyEditStates.EventChange(ref _state, EditFamilyCtlEvent.F2TileSelect,
                Panel1Mod.Count, Family1SelectedCount, Panel2Mod.Count, Family2SelectedCount, PatientWithOpenClaimsSelectedCount > 0);
            Panel2Mod = SortPanelTiles(Panel2Mod);

            EditFamilyCtl.SetFormState(formStatus);
            EditFamilyCtl.SetFamily2PanelData(Panel2Mod);
            EditFamilyCtl.SetFamily1PanelTilesCanSelect(true);
            SetMoveErrorProvider();
            SetOpenClaimErrorProvider();
        }

        /// <summary>
        /// Makes sure family 2 has a head of house after tiles arrive. If a head of house exists
        /// and at least one patient is not archived, archived patients lose the role first. If
        /// every patient is archived and one is already head of house, the list is returned
        /// unchanged. A remaining non-archived head of house also leaves the list unchanged.
        /// Otherwise one patient is picked in this priority: Child, Spouse, Senior, Other, then
        /// archived.
        /// </summary>
        public List<PatientTileCtl> SetPanel2HofH(List<PatientTileCtl> patientList)
        {
            if (patientList.Count == 0) return patientList;

            List<PatientTileCtl> childList = new List<PatientTileCtl>();
            List<PatientTileCtl> spouseMaleList = new List<PatientTileCtl>();
            List<PatientTileCtl> maleList = new List<PatientTileCtl>();
            List<PatientTileCtl> unrelatedList = new List<PatientTileCtl>();
            List<PatientTileCtl> spouseFemaleList = new List<PatientTileCtl>();
            List<PatientTileCtl> historicalPatList = new List<PatientTileCtl>();
            PatientTileCtl hoh = new PatientTileCtl();
            
            int historicalCount = 0;
            int notHistoricalCount = 0;
            bool hasHofH = false;

            //Loop through full list and count how many are Historical and if they have HofH
            foreach (var patient in patientList)
            {
                if (patient.Patient.Status == EPatientStatus.Archived)
                {
                    historicalCount++;
                    if (patient.Patient.IsHOH) hasHofH = true;
                }
                else
                {
                    notHistoricalCount++;
                    if (patient.Patient.IsHOH) hasHofH = true;
                }
            }

            //If there are Historical and NonHistorical mix turn off the HofH for Historical only
            if (hasHofH && notHistoricalCount > 0)
            {
                foreach (var pat in patientList)
                {
                    if (pat.Patient.Status == EPatientStatus.Archived)
                    {
                        pat.Patient.IsHOH = false;
                        pat.SetPatient(pat.Patient);
                    }
                }
            }
            //No changes with HofH so just leave list as-is
            else if (hasHofH)
            {
                return patientList;
            }

            foreach (var patient in patientList)
            {
                //Historical patients are only chosen when no other patient qualifies
                if (patient.Patient.Status == EPatientStatus.Archived)
                {
                    historicalPatList.Add(patient);
                    continue;
                }

                if (patient.Patient.IsHOH)
                {
                    // A non-archived head of house already exists, so no new one is chosen.
                    return patientList;
                }

                if (patient.Patient.FamilyPosition == EFamilyPosition.Child)
                {
                    childList.Add(patient);
                }
                else if (patient.Patient.FamilyPosition == EFamilyPosition.Other)
                {
                    unrelatedList.Add(patient);
                }
                else if (patient.Patient.FamilyPosition == EFamilyPosition.Spouse)
                {
                    spouseMaleList.Add(patient);
                }
                else if (patient.Patient.FamilyPosition == EFamilyPosition.Spouse)
                {
                    spouseFemaleList.Add(patient);
                }
                else if (patient.Patient.FamilyPosition == EFamilyPosition.Senior)
                {
                    maleList.Add(patient);
                }
            }

            // The winner is the first tile of its group after SortPanelTiles: the first child in
            // input order, or the oldest within the other groups.
            if (childList.Count > 0)
                hoh = SortPanelTiles(childList)[0];
            else if (spouseMaleList.Count > 0)
                hoh = SortPanelTiles(spouseMaleList)[0];
            else if (maleList.Count > 0)
                hoh = SortPanelTiles(maleList)[0];
            else if (unrelatedList.Count > 0)
                hoh = SortPanelTiles(unrelatedList)[0];
            else if (spouseFemaleList.Count > 0)
                hoh = SortPanelTiles(spouseFemaleList)[0];
            else if (historicalPatList.Count > 0)
            {
                hoh = SortPanelTiles(historicalPatList)[0];
            }

            foreach (var patient in patientList)
            {
                // Matching is by Patid, so the flag is set on the chosen tile and refreshed on
                // screen.
                if (patient.Patient.Patid == hoh.Patient.Patid)
                {
                    patient.Patient.IsHOH = true;
                    patient.SetPatient(patient.Patient);
                }
            }

            return patientList;
        }

        /// <summary>
        /// Appends one new tile per info record to patientList without clearing it first, so
        /// callers that replace a panel clear the list beforehand.
        /// </summary>
        public void SetPanelTiles(List<PatientTileCtl> patientList, IEnumerable<IPatientInfoDao> FamilyInfoList,
            WhichPanelImIn panelName, EditFamilyCtlState state)
        {
            foreach (var Pat in FamilyInfoList)
            {
                // Records without a picture fall back to the control's no-photo image.
                Image patPicture = Pat.PatientImage ?? EditFamilyCtl.NoPatPhoto;

                PatientTileDto patient = new PatientTileDto
                {
                     Patid = Pat.PatId
                     , Guarid = Pat.GuarId
                     , LastName = Pat.LastName
                     , FirstName = Pat.FirstName
                     , MI = Pat.MI
                     , PreferredName = Pat.PreferredName
                     , IsHOH = Pat.IsHofH
                     , IsInsuredParty = Pat.IsInsSubcriber
                     , Status = Pat.PatientStatus
                     , FamilyPosition = Pat.FamilyPosition
                     , HasInsurance = Pat.HasInsurance
                     , HasOpenClaims = Pat.HasOpenClaims
                     , Age = Pat.Age
                     , PatientPicture = patPicture
                     , WhichPanelImIn = panelName
                     , InsuranceIdDto = new InsuranceIdDto
                     {
                          Patid = Pat.PatId
                          , PrimDental = Pat.PrimInsuredId
                          , SecDental = Pat.SecInsuredId
                          , PrimMedical = Pat.PrimMedInsuredId
                          , SecMedical = Pat.SecMedInsuredId
                     }
                     
                };

                PatientTileCtl tile = new PatientTileCtl();
                // Original tiles are also wired to the selection handler, the same as the copies
                // made for display.
                tile.TileSelectedChanged += TileSelectionChangedEventHandler;
                tile.SetPatient(patient);
                patientList.Add(tile);
            }
        }
        

        public void TileSelectionChangedEventHandler(object sender, System.EventArgs e)
        {
            // The cast requires the control to raise this event with PatientTileEventArgs; any
            // other argument type throws here.
            PatientTileEventArgs eventArgs = (PatientTileEventArgs)e;

            //If the Tile is the HOH then ignore it, error it out
            if (eventArgs.Patient.IsHOH)
            {
                // Clicking the head of house only shows an error, so no count or state changes.
                EditFamilyCtl.SetHofHErrorProvider("You cannot select the Head of House", true);
                return;
            }

            //Panel1 selected tile
            if (eventArgs.Patient.WhichPanelImIn == WhichPanelImIn.FAMILY1)
            {
                // IsSelected already holds the tile's new state, so selecting adds one and
                // deselecting subtracts one. Open-claim patients adjust the shared open-claims
                // count the same way.
                if (eventArgs.Patient.IsSelected)
                {
                    Family1SelectedCount += 1;
                    if (eventArgs.Patient.HasOpenClaims)
                        PatientWithOpenClaimsSelectedCount++;
                }
                else
                {
                    Family1SelectedCount -= 1;
                    if (eventArgs.Patient.HasOpenClaims)
                        PatientWithOpenClaimsSelectedCount--;
                }
            
                IFormStatusDto formStatus = FamilyEditStates.EventChange(ref _state, EditFamilyCtlEvent.F1TileSelect,
                    Panel1Mod.Count, Family1SelectedCount, Panel2Mod.Count, Family2SelectedCount,
                    PatientWithOpenClaimsSelectedCount > 0);

                EditFamilyCtl.SetFormState(formStatus);

                // Selections stay on one panel at a time: while family 1 has selected tiles,
                // family 2 is locked, and both unlock when the count returns to zero. For example,
                // select two family 1 tiles, one with an open claim, and the counts are 2 and 1.
                // Deselect the open-claim tile and they become 1 and 0, with panel 2 still locked.
                if (Family1SelectedCount == 0)
                {
                    EditFamilyCtl.SetFamily1PanelTilesCanSelect(true);
                    EditFamilyCtl.SetFamily2PanelTilesCanSelect(true);
                }
                else
                {
                    EditFamilyCtl.SetFamily2PanelTilesCanSelect(false);
                }
            }
            
            //Panel2 selected tile
            if (eventArgs.Patient.WhichPanelImIn == WhichPanelImIn.FAMILY2)
            {
                if (eventArgs.Patient.IsSelected)
                {
                    Family2SelectedCount += 1;

                    if (eventArgs.Patient.HasOpenClaims)
                        PatientWithOpenClaimsSelectedCount++;
                }
                else
                {
                    Family2SelectedCount -= 1;

                    if (eventArgs.Patient.HasOpenClaims)
                        PatientWithOpenClaimsSelectedCount--;
                }

                IFormStatusDto formStatus = FamilyEditStates.EventChange(ref _state, EditFamilyCtlEvent.F2TileSelect,
                    Panel1Mod.Count, Family1SelectedCount, Panel2Mod.Count, Family2SelectedCount,
                    PatientWithOpenClaimsSelectedCount > 0);
                
                EditFamilyCtl.SetFormState(formStatus);

                // The mirror of the family 1 rule: family 2 selections lock panel 1 until none
                // remain.
                if (Family2SelectedCount == 0)
                {
                    EditFamilyCtl.SetFamily1PanelTilesCanSelect(true);
                    EditFamilyCtl.SetFamily2PanelTilesCanSelect(true);
                }
                else
                {
                    EditFamilyCtl.SetFamily1PanelTilesCanSelect(false);
                }
            }
            // Both error providers are refreshed after every selection change that passes the
            // head-of-house check.
            SetMoveErrorProvider();
            SetOpenClaimErrorProvider();
        }
    }
}
