/*
 * Drives a multi-step family edit wizard. It listens to events from the main view and its child
 * controls, asks FamilyEditMainViewStateManager for the next state, and shows the control that
 * matches that state. The current state lives in a field passed by ref, so the state manager
 * updates it in place. Most handlers read UnitOfWork, so SetUnitOfWork must be called before the
 * view raises them. On the balance step, Next saves the edit inside a session, commits or rolls it
 * back, and closes the view on success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Rallato.Common;
using FamilyEdit.Business;
using FamilyEdit.Controls;
using FamilyEdit.Interfaces;
using FamilyEdit.Data;
using FamilyEdit.Views;

namespace FamilyEdit.Presenters
{

    public class FamilyEditMainViewPresenter : IFamilyEditMainViewPresenter
    {
        readonly IFamilyEditMainView FamilyEditMainView;
        IFamilyEditUnitOfWork UnitOfWork;
        /// <summary>
        /// Current wizard step; the state manager can reassign it through the ref parameter on
        /// every transition.
        /// </summary>
        private FamilyEditMainViewStates FamilyEditMainFormCurrentState;

        /// <summary>
        /// Named flags that keep the calls readable: BACK/NEXT give the direction to
        /// SelectNextState, and DIRTY/CLEAN tell SetFormStateToInitial whether the family view has
        /// pending changes.
        /// </summary>
        readonly bool BACK = false;
        readonly bool NEXT = true;
        readonly bool DIRTY = true;
        readonly bool CLEAN = false;

        public bool ShowNewFamilyOnExit { get; set; }

        #region Controls
        public IEditFamilyCtl EditFamilyCtl { get; set; }
        public IWarningsCtl WarningsCtl { get; set; }
        public ICurrentTransactionsCtl CurrentTransactionsCtl { get; set; }
        public IBalancesMoveCtl BalancesMoveCtl { get; set; }
        public IBalancesMergeCtl BalancesMergeCtl { get; set; }
        #endregion Controls
        private bool FamilyEditIsMerge { get; set; } = false;

        /// <summary>
        /// Starts as a split. It becomes a two-family mix when a second family is loaded and a
        /// merge when a merge is requested, and it is passed to SelectNextState to pick the
        /// following step.
        /// </summary>
        private EPatientEditFlavor MergeType = EPatientEditFlavor.keFamilySplitPatientEdit;


        /// <summary>
        /// Each child control is created once here and reused each time its step is shown again, so
        /// it is reconfigured through SetUnitOfWork on each visit rather than rebuilt.
        /// </summary>
        public FamilyEditMainViewPresenter(IFamilyEditMainView _View)
        {
            FamilyEditMainView = _View;

            EditFamilyCtl = new EditFamilyCtl();
            WarningsCtl = new WarningsCtl();
            CurrentTransactionsCtl = new CurrentTransactionsCtl();
            BalancesMoveCtl = new BalancesMoveCtl();
            BalancesMergeCtl = new BalancesMergeCtl();

            EditFamilyCtl.LoadFamily2Event += LoadFamily2Event;
            EditFamilyCtl.MoveFamilyEvent += MoveFamilyEvent;
            EditFamilyCtl.MergeFamiliesEvent += MergeFamilyEvent;
            EditFamilyCtl.UndoAllEvent += InitialFamilyEvent;

            

            BalancesMoveCtl.LoadNewFamilyOnExitEvent += SetNewFamilyOnExitEvent;
            BalancesMoveCtl.MoveFamily1BalanceToNewFamily += SetMoveFamily1BalanceToNewFamily;
            BalancesMoveCtl.MoveFamily2BalanceToNewFamily += SetMoveFamily2BalanceToNewFamily;

            // Both events re-enter the move-balances step, which reloads BalancesMoveCtl with
            // fresh data and checks again whether default adjustments exist.
            BalancesMoveCtl.DefaultOffsettingsSetEvent += OffSettingAdjustmentsSetDefaultTypes;
            BalancesMoveCtl.Family1MoveEvent += OffSettingAdjustmentsSetDefaultTypes;

            FamilyEditMainView.BackBtnClick += BackBtnClickEvent;
            FamilyEditMainView.NextBtnClick += NextBtnClickEvent;

            // Form load and Undo All share one handler, so both reset the wizard to a clean
            // initial step.
            FamilyEditMainView.OnFormLoad += InitialFamilyEvent;

            FamilyEditMainFormCurrentState = FamilyEditMainViewStates.Initial;
            FamilyEditIsMerge = false;
            ShowNewFamilyOnExit = false;
        }    

        public void Launch()
        {
            FamilyEditMainView.ShowFamilyEditMainView();
        }

        public void SetUnitOfWork(IFamilyEditUnitOfWork UnitOfWork)
        {
            this.UnitOfWork = UnitOfWork;
        }

        public void OffSettingAdjustmentsSetDefaultTypes(object sender, EventArgs e)
        {
            SetFormState(FamilyEditMainViewStateManager.SetFormStateToMoveBalances(ref FamilyEditMainFormCurrentState, UnitOfWork));
        }

        public void BackBtnClickEvent(object sender, EventArgs e)
        {
            SetFormState(FamilyEditMainViewStateManager.SelectNextState(ref FamilyEditMainFormCurrentState, UnitOfWork, BACK, MergeType));
        }

        /// <summary>
        /// On the merge or move balances step, Next saves instead of advancing. If the save fails,
        /// the error dialog decides: Cancel closes the view without saving, and any other result
        /// keeps the wizard open on the same step. ValidateOnExit is cleared first so the close is
        /// not blocked by exit validation.
        /// </summary>
        public void NextBtnClickEvent(object sender, EventArgs e)
        {
            if (FamilyEditMainFormCurrentState == FamilyEditMainViewStates.MergeBalances || FamilyEditMainFormCurrentState == FamilyEditMainViewStates.MoveBalances)
            {
                if (SaveWork())
                {
                    FamilyEditMainView.ValidateOnExit = false;
                    FamilyEditMainView.CloseFamilyEditMainView(false, false);
                }
                else
                {
                    UnableToEditErrorMessageView msgView = new UnableToEditErrorMessageView();

                    if (msgView.ShowDialog() == DialogResult.Cancel)
                    {
                        FamilyEditMainView.ValidateOnExit = false;
                        FamilyEditMainView.CloseFamilyEditMainView(false, false);
                    }
                }
            }
            else
            {
                SetFormState(FamilyEditMainViewStateManager.SelectNextState(ref FamilyEditMainFormCurrentState, UnitOfWork, NEXT, MergeType));
            }
        }

        public void LoadFamily2Event(object sender, EventArgs e)
        {
            MergeType = EPatientEditFlavor.keTwoFamilyMixPatientEdit;
        }

        /// <summary>
        /// Marks the initial step dirty but leaves MergeType unchanged, unlike MergeFamilyEvent.
        /// </summary>
        public void MoveFamilyEvent(object sender, EventArgs e)
        {
            SetFormState(FamilyEditMainViewStateManager.SetFormStateToInitial(ref FamilyEditMainFormCurrentState, DIRTY));
        }

        public void MergeFamilyEvent(object sender, EventArgs e)
        {
            MergeType = EPatientEditFlavor.keFamilyMergePatientEdit;
            SetFormState(FamilyEditMainViewStateManager.SetFormStateToInitial(ref FamilyEditMainFormCurrentState, DIRTY));
        }

        public void InitialFamilyEvent(object sender, EventArgs e)
        {
            SetFormState(FamilyEditMainViewStateManager.SetFormStateToInitial(ref FamilyEditMainFormCurrentState, CLEAN));
        }

        public void SetNewFamilyOnExitEvent(object sender, FamilyEditEventArgs e)
        {
            ShowNewFamilyOnExit = e.Value;
        }

        /// <summary>
        /// Each time the move-balances step is shown, SetFormState resets both flags to true, so
        /// the user's choice only holds if it is made after that.
        /// </summary>
        public void SetMoveFamily1BalanceToNewFamily(object sender, FamilyEditEventArgs e)
        {
            UnitOfWork.MoveFamily1BalanceToNewFamily = e.Value;
        }

        public void SetMoveFamily2BalanceToNewFamily(object sender, FamilyEditEventArgs e)
        {
            UnitOfWork.MoveFamily2BalanceToNewFamily = e.Value;
        }


        /// <summary>
        /// Collects the patient ids of each modified family and its head of household, where an id
        /// of 0 means none was found, then saves under the edit flavor. If no tile in Family2Mod is
        /// head of household, the first head-of-household guarantor in Family2InfoList is used
        /// instead. For example, if Family2Mod holds patients 5 and 7 and neither is head of
        /// household, an info entry flagged IsHofH with GuarId 12 gives Family2HOHPatId = 12.
        /// </summary>
        public bool SaveWork()
        {
            bool rv = false;

            List<int> Family1ModList = new List<int>();
            List<int> Family2ModList = new List<int>();
            int Family1HOHPatId = 0;
            int Family2HOHPatId = 0;

            foreach (IPatientTileEllenia f1 in UnitOfWork.Family1Mod)
            {
                Family1ModList.Add(f1.Patid);
                // If several tiles are flagged head of household, the last one in the sequence
                // wins.
                if (f1.IsHOH)
                {
                    Family1HOHPatId = f1.Patid;
                }
            }

            foreach (IPatientTileEllenia f2 in UnitOfWork.Family2Mod)
            {
                Family2ModList.Add(f2.Patid);
                if (f2.IsHOH)
                {
                    Family2HOHPatId = f2.Patid;
                }
            }

            if (Family2HOHPatId == 0)
            {
                foreach (IPatientInfoDao f2Info in UnitOfWork.Family2InfoList)
                {
                    if (f2Info.IsHofH)
                    {
                        Family2HOHPatId = f2Info.GuarId;
                        break;
                    }
                }
            }

            // The flavor is worked out again from the unit of work's lists rather than taken from
            // MergeType.
            EPatientEditFlavor editFlavor = GetEditFlavor();

            FamilyEditor fe = new FamilyEditor(UnitOfWork, editFlavor);
            bool DoResortNotesFg = true;
           
            bool rvBool = true;

            try
            {
                using (UnitOfWork.StartSession(true))
                {
                    rv = true;

                    if (editFlavor == EPatientEditFlavor.keFamilyMergePatientEdit)
                    {
                        MergeFamilyBiz mfb = new MergeFamilyBiz(UnitOfWork, fe);

                        rv = mfb.MergeFamily(Family1HOHPatId, Family2HOHPatId, Family1ModList);
                    }
                    else if (editFlavor == EPatientEditFlavor.keFamilySplitPatientEdit)
                    {
                        // For a split, family 2's head of household and list are passed first,
                        // which is the reverse of the two-family mix call below.
                        rv = fe.SplitFamily(Family2HOHPatId, Family1HOHPatId, Family2ModList, Family1ModList, rvBool, DoResortNotesFg);
                    }
                    else
                    {
                        rv = fe.SplitFamily(Family1HOHPatId, Family2HOHPatId, Family1ModList, Family2ModList, rvBool, DoResortNotesFg);
                    }

                    // The work is committed only when the business call returns true. Any
                    // exception rolls back and returns false, and the finally block closes the
                    // connection in every case.
                    if (rv)
                    {
                        UnitOfWork.EndSession();
                    }
                    else
                    {
                        UnitOfWork.Rollback();
                    }
                }
            } catch (Exception ex)
            {
                UnitOfWork.Rollback();
                Console.WriteLine("[E] Something Bad happened when saving. Exception: " + ex.Message);
                rv = false;
            } finally
            {
                UnitOfWork.CloseConnection();
            }
            return rv;
        }

        /// <summary>
        /// Picks the flavor from the sizes of the lists. With no family 2 info, the result is a
        /// split. With family 2 info and a non-empty Family2Mod, it is a two-family mix. With
        /// family 2 info and an empty Family2Mod, it is a merge. For example, 3 info entries and 0
        /// modified tiles give a merge. The second test only confirms a split, which is already the
        /// default whenever Family2InfoList is empty.
        /// </summary>
        public EPatientEditFlavor GetEditFlavor()
        {
            EPatientEditFlavor editFlavor = EPatientEditFlavor.keFamilySplitPatientEdit;

            if (UnitOfWork.Family2InfoList.Count() > 0)
            {
                editFlavor = EPatientEditFlavor.keTwoFamilyMixPatientEdit;

                if (UnitOfWork.Family2Mod.Count() == 0)
                {
                    editFlavor = EPatientEditFlavor.keFamilyMergePatientEdit;
                }
            }

            if (UnitOfWork.Family2InfoList.Count() == 0 && UnitOfWork.Family2Mod.Count() > 0)
            {
                editFlavor = EPatientEditFlavor.keFamilySplitPatientEdit;
            }

            return editFlavor;
        }

        /// <summary>
        /// Maps the step chosen by the state manager to its control, configures that control with
        /// current data, and hands the dto to the view to display.
        /// </summary>
        public void SetFormState(IFamilyEditMainFormStateDto dto)
        {
            switch (dto.FormState)
            {
                case FamilyEditMainViewStates.Initial:
                case FamilyEditMainViewStates.FamilyEditView_Dirty:
                    EditFamilyCtl.SetUnitOfWork(UnitOfWork);
                    dto.Control = EditFamilyCtl as UserControl;
                    break;

                case FamilyEditMainViewStates.Warnings:
                    WarningsCtl.SetUnitOfWork(UnitOfWork);
                    dto.Control = WarningsCtl as UserControl;
                    break;

                case FamilyEditMainViewStates.CurrentTransactions:
                    List<IFullDefDto> PayAndAdjList = UnitOfWork.GetPayAndAdjDef();

                    // The sequences are copied into new lists, so the control gets its own list
                    // instances while the patient objects themselves are shared.
                    CurrentTransactionsCtl.SetUnitOfWork(new List<IPatientInfoDao>(UnitOfWork.Family1InfoList), new List<IPatientInfoDao>(UnitOfWork.Family2InfoList),
                        new List<IPatientTileEllenia>(UnitOfWork.Family1Mod), new List<IPatientTileEllenia>(UnitOfWork.Family2Mod), PayAndAdjList);

                    dto.Control = CurrentTransactionsCtl as UserControl;
                    break;

                case FamilyEditMainViewStates.MoveBalances:
                    List<IFullDefDto> OffsettingList = UnitOfWork.GetPayAndAdjDef();

                    // The aging date comes from the aging record of family 1's head-of-household
                    // guarantor and is formatted as yyyy-MM-dd. First throws if no family 1 entry
                    // is flagged IsHofH.
                    string UniversalAgingDate = UnitOfWork.AgingRecord.LoadAgingRec(UnitOfWork.Family1InfoList.First(pat => pat.IsHofH).GuarId, UnitOfWork.Connection).AgingDate.ToString("yyyy-MM-dd");
                    UnitOfWork.MoveFamily1BalanceToNewFamily = true;
                    UnitOfWork.MoveFamily2BalanceToNewFamily = true;

                    BalancesMoveCtl.SetUnitOfWork(new List<IPatientInfoDao>(UnitOfWork.Family1InfoList), new List<IPatientInfoDao>(UnitOfWork.Family2InfoList),
                        new List<IPatientTileEllenia>(UnitOfWork.Family1Mod), new List<IPatientTileEllenia>(UnitOfWork.Family2Mod),
                        OffsettingList, UniversalAgingDate, AreDefaultAdjustmentsSet());
                    dto.Control = BalancesMoveCtl as UserControl;
                    break;

                case FamilyEditMainViewStates.MergeBalances:
                    dto.Control = BalancesMergeCtl as UserControl;
                    BalancesMergeCtl.SetUnitOfWork(UnitOfWork);
                    break;
            }

            FamilyEditMainView.SetCurrentFormState(dto);

            // This check runs after the view shows the step, so the adjustment prompt appears over
            // the balance control that is already displayed.
            if (dto.Control.Equals(BalancesMoveCtl))
            {
                SetAdjustments(BalancesMoveCtl);
            }
        }

        /// <summary>
        /// When either default adjustment type is missing, opens the offsetting adjustment dialog
        /// owned by the control's handle. A result of 1 shows the move-balances step again so it
        /// picks up the new defaults. That call comes back here, and the dialog opens again if the
        /// defaults are still blank. Exceptions are only written to the console.
        /// </summary>
        private void SetAdjustments(IBalancesMoveCtl ctl)
        {
            try
            {
                if (!AreDefaultAdjustmentsSet())
                {
                    if (FamilyEditOffsettingAdjustmentPresenter.Launch(ctl.Handle, false) == 1)
                    {
                        SetFormState(FamilyEditMainViewStateManager.SetFormStateToMoveBalances(ref FamilyEditMainFormCurrentState, UnitOfWork));
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("[E] Something Bad happened when Setting Adjustments. Exception: " + e.Message);
            }
        }

        /// <summary>
        /// Both the charge and credit default options must be non-blank after trimming. An empty
        /// default or whitespace such as "  " counts as not set.
        /// </summary>
        private bool AreDefaultAdjustmentsSet()
        {
            return (UnitOfWork.OptionsProviderService.GetOptionValue(OptionSection.Family, OptionKey.DefaultFamilyEditChargeAdjustmentTypeId, "").Trim().Length > 0 &&
                UnitOfWork.OptionsProviderService.GetOptionValue(OptionSection.Family, OptionKey.DefaultFamilyEditCreditAdjustmentTypeId, "").Trim().Length > 0);
        }
    }
}
