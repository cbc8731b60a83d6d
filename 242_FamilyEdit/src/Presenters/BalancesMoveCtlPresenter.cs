/*
 * Computes and shows how the guarantor-level balances of two families change when patients move
 * between them, driven by events raised by the control it is given. The caller must pass both
 * families' patient lists, the edited tile lists and the aging date through SetUnitOfWork before
 * the control raises its load event, because every recalculation reads those fields. Each load or
 * radio-button change follows the same path. Each family's ledger is loaded by its
 * head-of-household guarantor, family and moved-patient amounts are summed, a move state is picked
 * from the radios and counts, and formatted totals and a per-provider list go back to the control.
 */
using Rallato.Common.Progress;
using FamilyEdit.Business;
using FamilyEdit.Data;
using FamilyEdit.DTO;
using FamilyEdit.Interfaces;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace FamilyEdit.Presenters
{
    /// <summary>
    /// Keeping code out of the user control so it doesn't get bloated and doesn't get out of control.
    /// </summary>
    public class BalancesMoveCtlPresenter : IBalancesMoveCtlPresenter
    {
        /// <summary>
        /// Number format used for every amount shown. Setting the negative pattern on the writable
        /// clone leaves the culture that the rest of the thread uses unchanged.
        /// </summary>
        private readonly NumberFormatInfo numberFormat;
        /// <summary>
        /// Constant true used as the family selector; passing it or its negation picks family 1 or
        /// family 2 in the lookup methods.
        /// </summary>
        private readonly bool isFamily1 = true;
        private readonly IBalancesMoveCtl _BalancesMoveCtl;
        /// <summary>
        /// Patient info lists of the two families as passed to SetUnitOfWork. Each needs at least
        /// one head-of-household entry, whose guarantor id keys the ledger load. Their patient ids
        /// are compared against the tile lists to find moved patients.
        /// </summary>
        private IEnumerable<IPatientInfoDao> _Family1InfoList;
        private IEnumerable<IPatientInfoDao> _Family2InfoList;
        /// <summary>
        /// Tile lists of the two families after editing. A tile whose Patid is absent from the same
        /// family's info list counts as a patient arriving in that family.
        /// </summary>
        private List<IPatientTileEllenia> _Family1Mod;
        private List<IPatientTileEllenia> _Family2Mod;
        private string _AgingDate;
        public bool AreDefaultAdjustmentsSet { get; set; }

        /// <summary>
        /// Wires the presenter to the control. Both families' radio-button events share one
        /// handler, so a change to either choice recalculates both families.
        /// </summary>
        public BalancesMoveCtlPresenter(IBalancesMoveCtl control)
        {
            numberFormat =
                (NumberFormatInfo)CultureInfo.CurrentCulture.NumberFormat.Clone();
            numberFormat.CurrencyNegativePattern = 1;
            _BalancesMoveCtl = control;
            _BalancesMoveCtl.Family1MoveEvent += FamilyMoveRBtn_CheckChanged;
            _BalancesMoveCtl.Family2MoveEvent += FamilyMoveRBtn_CheckChanged;
            // SetUnitOfWork has to run before the load event fires. Otherwise the label gets no
            // aging date and the recalculation fails on the unset lists.
            _BalancesMoveCtl.BalancesMoveCtlLoadEvent += BalancesViewLoad;
            _BalancesMoveCtl.FamilyEditSetupEvent += FamilyEditSetup;
        }

        /// <summary>
        /// Always occurs after the constructor.
        /// Sets the form up since it's now loaded onto the page.
        /// Speciality code like this for user control form.
        /// </summary>
        private void BalancesViewLoad(object sender, EventArgs e)
        {
            //Sets the Provider balances label at the bottom
            //When check box is clicked in list choose created new family then Done
            _BalancesMoveCtl.ProviderBalancesLblText =
                                $"Provider Balance as of Balance Forward {_AgingDate}" +
                                $" for patients that are being moved";
            // Initial calculation when the control loads; the same method reruns on every radio
            // change.
            SetFormSplitFamilyState();
        }


        /// <summary>
        /// Protects the encapsulation of the variables being passed into the form.
        /// </summary>
        public void SetUnitOfWork(IEnumerable<IPatientInfoDao> Family1InfoList,
            IEnumerable<IPatientInfoDao> Family2InfoList, List<IPatientTileEllenia> Family1Mod,
            List<IPatientTileEllenia> Family2Mod, List<IFullDefDto> DefinitionsDto, string agingDate,
            bool areDefaultAdjustmentsSet)
        {
            // Plain reference assignments, so later changes the caller makes to these lists appear
            // in the next recalculation.
            _Family1InfoList = Family1InfoList;
            _Family2InfoList = Family2InfoList;
            _Family1Mod = Family1Mod;
            _Family2Mod = Family2Mod;
            _AgingDate = agingDate;
            AreDefaultAdjustmentsSet = areDefaultAdjustmentsSet;
        }

        /// <summary>
        /// Opens the offsetting-adjustment dialog under the control's window handle and reports
        /// completion back to the control only when the dialog returns 1.
        /// </summary>
        private void FamilyEditSetup(object sender, EventArgs e)
        {
            if (FamilyEditOffsettingAdjustmentPresenter.Launch(_BalancesMoveCtl.Handle, false) == 1) //Canceling doesn't do it
            {
                _BalancesMoveCtl.SetDefaultOffsetComplete();
            }
        }

        //state changed when radio button is selected, need to recalculate changes made
        //requery ledger and change label accordingly
        public void FamilyMoveRBtn_CheckChanged(object sender, EventArgs e)
        {
            // Nothing is updated incrementally; both families are recomputed from their ledgers.
            SetFormSplitFamilyState();
        }


        /// <summary>
        /// Recalculates the family balances and updates the labels and the moved patients list.
        /// </summary>
        private void SetFormSplitFamilyState()
        {
            //Get everything family-based
            var f1Dto = GetFamilyBalanceInfo(isFamily1);
            // Family 2 starts as an empty balance set. When the second family has no patients, its
            // guarantor cannot be looked up, so its own figures stay at the DTO's defaults and
            // only family 1's moved amounts reach it through the formulas.
            var f2Dto = new EditBalancesDto();
            if (_Family2InfoList.Count() > 0)
            {
                f2Dto = GetFamilyBalanceInfo(!isFamily1);
            }

            //Get what is needed based on a radio button selection, else, just return the Dto's that are filled from above
            var moveBalancesDto = SetBalancesAccordingToRadioBtns(f1Dto, f2Dto);

            //Set up text
            _BalancesMoveCtl.F1BalAfterMovingCurrentTransTotalLblText = moveBalancesDto.F1BalanceAfterMovingCurrentTransactions;
            // This label and its family 2 counterpart differ from the after-moving-current labels
            // only when a move radio is chosen, because that is when moved history amounts shift
            // too.
            _BalancesMoveCtl.F1BalAfterFamEditTotalLblText = moveBalancesDto.F1BalanceAfterFamilyEdit;
            _BalancesMoveCtl.F2BalAfterMovingCurrentTransTotalLblText = moveBalancesDto.F2BalanceAfterMovingCurrentTransactions;
            _BalancesMoveCtl.F2BalAfterFamEditTotalLblText = moveBalancesDto.F2BalanceAfterFamilyEdit;

            //set the moved patients totals on form
            _BalancesMoveCtl.MovedPatientsTransactionsList = moveBalancesDto.MovedPatientsTransactions;
        }

        /// <summary>
        /// Query for the balances of the entire family and the moved patients.
        /// </summary>
        private EditBalancesDto GetFamilyBalanceInfo(bool isThisFamily1)
        {
            // A new FamilyBalance is created and loaded on each call, so nothing is cached between
            // recalculations.
            IFamilyBalance FamilyInfo = new FamilyBalance();
            EditBalancesDto APBalancesDto = new EditBalancesDto();

            int iGuar = GetGuarantor(isThisFamily1); //function that gets the guarantor

            //Gets all the family ledger items, this is used throughout to gets the balances
            FamilyInfo.LoadFamilyBalance(iGuar, null);

            //Moved patient info is all parsed out and summed, no need to get an init value

            GetMovedPatientsBalances(APBalancesDto, isThisFamily1, FamilyInfo);

            // The family history and current sums filter the loaded ledger by guarantor id, while
            // the moved-patient sums above filter it by patient id.
            GetFamilyHistoryBalance(APBalancesDto, FamilyInfo.AllFamilyLedgerItems, iGuar);
            GetFamilyCurrentBalance(APBalancesDto, FamilyInfo.AllFamilyLedgerItems, iGuar);

            return APBalancesDto;
        }

        /// <summary>
        /// Adds each moved patient's current sum, history sum and provider rows onto the one DTO,
        /// so two moved patients with current amounts of 30 and 20 leave 50 in
        /// MovedPatientsCurrent. For family 1 it walks the patients treated as leaving family 1 and
        /// searches family 1's loaded ledger for them.
        /// </summary>
        private void GetMovedPatientsBalances(EditBalancesDto balancesDto, bool isThisFamily1, IFamilyBalance FamilyInfo)
        {
            // Direction tag for each provider row; family 1 is called with true, so its rows read
            // FAM1-->FAM2.
            string familyLabel = isThisFamily1 ? "FAM1-->FAM2" : "FAM2-->FAM1";

            //Query for the balances that are being moved
            foreach (var ellenia in GetMovedPatients(isThisFamily1))
            {
                GetMovedPatientCurrentBalance(balancesDto, 
                    FamilyInfo.AllFamilyLedgerItems, ellenia.Patid);
                GetMovedPatientHistoryBalance(balancesDto, 
                    FamilyInfo.AllFamilyLedgerItems, ellenia.Patid);
                GetMovedPatientTransactionsByProvider(balancesDto, familyLabel, 
                    FamilyInfo.AllFamilyLedgerItems, ellenia);
            }
        }

        /// <summary>
        /// Uses First, so a family list without any IsHofH entry throws InvalidOperationException;
        /// with several, the first one's GuarId is used.
        /// </summary>
        public int GetGuarantor(bool isThisFamily1)
        {
            //Guarantor is the person who is the head holder of the family
            return isThisFamily1
                ? _Family1InfoList.First(pat => pat.IsHofH).GuarId
                : _Family2InfoList.First(pat => pat.IsHofH).GuarId;
        }

        //It was commented for the balance from last application aging, majorly historical.
        public void GetFamilyHistoryBalance(EditBalancesDto balancesDto,
            List<FamilyEdit.Data.IProcLogRecFamEdit> AllFamilyLedgerItems, int guarantorId)
        {
            // && binds tighter than ||, so all three alternatives require the guarantor and
            // History true. The last alternative admits any Financial record, so the net filter is
            // every guarantor history record whose chart status is Completed or Financial. The sum
            // is added to the existing value.
            balancesDto.FamilyHistory += AllFamilyLedgerItems.Where(
                rec => (rec.GuarId.Equals(guarantorId) &&
                rec.ChartStatus.Equals(EChartStatus.Completed) &&
                rec.History.Equals(true)
                || (rec.ChartStatus.Equals(EChartStatus.Financial) && rec.GuarId.Equals(guarantorId) &&
                (!rec.ProcLogClass.Equals(EProcLogClass.BalanceForward) || 
                !rec.ProcLogOrder.Equals((byte)0)) && rec.ProcCodeId.Equals(0) &&
                rec.History.Equals(true)))
                || (rec.ChartStatus.Equals(EChartStatus.Financial) && rec.GuarId.Equals(guarantorId) &&
                rec.History.Equals(true)))
                .Sum(s => s.Amount);
        }

        /// <summary>
        /// Sums the guarantor's non-history records into FamilyCurrent with +=, so each call adds
        /// to whatever the DTO already holds. Records with any other chart status are ignored.
        /// </summary>
        public void GetFamilyCurrentBalance(EditBalancesDto balancesDto,
            List<FamilyEdit.Data.IProcLogRecFamEdit> AllFamilyLedgerItems, int guarantorId)
        {
            foreach (var record in AllFamilyLedgerItems)
            {
                //If current, is a CREDIT with production, it will always be a negative amount (no need for !=DEBIT)
                //If current and CHARGE, it will have a positive balance because they owe money (no need for !=CREDIT)
                if (record.GuarId == guarantorId && !record.History)
                {
                    //CHARGE and a PROCMAIN is needed, but might have an issue if the patient record is paid in full.
                    if (record.ChartStatus.Equals(EChartStatus.Financial))
                    {
                        // Both conditions must hold, so a Financial record is left out if it is a
                        // BalanceForward or has ProcLogOrder 0. For example, a non-BalanceForward
                        // row with order 0 is skipped here, although the history sum includes it.
                        if (record.ProcLogClass != EProcLogClass.BalanceForward && record.ProcLogOrder != 0)
                        {
                            balancesDto.FamilyCurrent += record.Amount;
                        }
                    }
                    //CHARGE and a PROCMAIN doesn't guarantee that the patients in the database
                    else if (record.ChartStatus == EChartStatus.Completed)
                    {
                        // Every completed current record of the guarantor counts, whatever its
                        // class or order.
                        balancesDto.FamilyCurrent += record.Amount;
                    }
                }
            }
        }

        /// <summary>
        /// A current record counts for the moved patient in three cases: it is Completed with the
        /// patient's PatId; it is Financial with that PatId and ProcCodeId 0; or it is Financial
        /// and its ProcCodeId equals the patient id, whatever its PatId. No guarantor check is
        /// applied.
        /// </summary>
        public void GetMovedPatientCurrentBalance(EditBalancesDto balancesDto,
            List<FamilyEdit.Data.IProcLogRecFamEdit> AllFamilyLedgerItems, int elleniaPatid)
        {
            balancesDto.MovedPatientsCurrent +=
                    AllFamilyLedgerItems.Where(rec =>
                    (rec.PatId.Equals(elleniaPatid) && rec.ChartStatus.Equals(EChartStatus.Completed) && rec.History.Equals(false)) ||
                    (rec.ChartStatus.Equals(EChartStatus.Financial) && elleniaPatid.Equals(rec.PatId) && rec.ProcCodeId.Equals(0) &&
                    rec.History.Equals(false))
                    || (rec.ChartStatus.Equals(EChartStatus.Financial) && elleniaPatid.Equals(rec.ProcCodeId) && rec.History.Equals(false)))
                    .Sum(s => s.Amount);
        }

        /// <summary>
        /// Same three alternatives as the current sum, restricted to History true. This is the
        /// amount that shifts between families when a move radio is selected.
        /// </summary>
        public void GetMovedPatientHistoryBalance(EditBalancesDto balancesDto,
            List<FamilyEdit.Data.IProcLogRecFamEdit> AllFamilyLedgerItems, int elleniaPatid)
        {
            balancesDto.MovedPatientsHistory += AllFamilyLedgerItems.Where(
                    rec => (rec.PatId.Equals(elleniaPatid) && rec.ChartStatus.Equals(EChartStatus.Completed)
                    && rec.History.Equals(true)) ||
                    (rec.ChartStatus.Equals(EChartStatus.Financial) && elleniaPatid.Equals(rec.PatId) && rec.ProcCodeId.Equals(0) &&
                    rec.History.Equals(true))
                    || (rec.ChartStatus.Equals(EChartStatus.Financial) && elleniaPatid.Equals(rec.ProcCodeId)
                    && rec.History.Equals(true))
                    ).Sum(s => s.Amount);
        }

        /// <summary>
        /// Builds one display row per provider from the moved patient's history records. A record
        /// matches by PatId, or as a Financial row whose ProcCodeId equals the patient id, and in
        /// both cases only under the tile's Guarid. For example, history rows of 10, 15 and -5
        /// under one provider become a single row whose balance is 20, formatted with numberFormat.
        /// Rows are appended to the list.
        /// </summary>
        public void GetMovedPatientTransactionsByProvider(EditBalancesDto balancesDto, string familyLabel,
            List<FamilyEdit.Data.IProcLogRecFamEdit> AllFamilyLedgerItems,
            IPatientTileEllenia ellenia)
        {
            balancesDto.MovedPatientsTransactions.AddRange(AllFamilyLedgerItems.Where(
                       proc => (proc.PatId.Equals(ellenia.Patid) && proc.GuarId.Equals(ellenia.Guarid)
                       || (proc.ChartStatus.Equals(EChartStatus.Financial) && proc.ProcCodeId.Equals(ellenia.Patid)
                       && proc.GuarId.Equals(ellenia.Guarid))) && proc.History.Equals(true))
                      .GroupBy(t => t.ProviderId).Select(t => new ProviderBalancesByPatientDto
                      {
                          Name = ellenia.FirstName,
                          Prov = t.Key,
                          Balance = t.Sum(u => u.Amount).ToString("N", numberFormat),
                          Family = familyLabel
                      }).ToList());
        }

        /// <summary>
        /// Builds the displayed balances for the selected move state.
        /// </summary>
        private EditBalancesDisplayDto SetBalancesAccordingToRadioBtns(EditBalancesDto F1Dto,
            EditBalancesDto F2Dto)
        {
            // The state depends only on the tile counts and the radio checks, not on the computed
            // balances.
            var state = GetMovedFamilyState();

            // Called on every recalculation. It only ever hides controls; it never shows them
            // again.
            SetFamilyRadioButtonsVisible();

            switch (state)
            {
                case MoveFamilyBalancesState.F1kp:
                    return SetF1kp(F1Dto);
                case MoveFamilyBalancesState.F1mv:
                    return SetF1mv(F1Dto);
                case MoveFamilyBalancesState.F1mv_F2na:
                    return SetF1mv_F2na(F1Dto, F2Dto);
                case MoveFamilyBalancesState.F1kp_F2na:
                    return SetF1kp_F2na(F1Dto, F2Dto);
                case MoveFamilyBalancesState.F1na_F2mv:
                    return SetF1na_F2mv(F1Dto, F2Dto);
                case MoveFamilyBalancesState.F1na_F2kp:
                    return SetF1na_F2kp(F1Dto, F2Dto);
                case MoveFamilyBalancesState.F1kp_F2kp:
                    return SetF1kp_F2kp(F1Dto, F2Dto);
                case MoveFamilyBalancesState.F1kp_F2mv:
                    return SetF1kp_F2mv(F1Dto, F2Dto);
                case MoveFamilyBalancesState.F1mv_F2kp:
                    return SetF1mv_F2kp(F1Dto, F2Dto);
                case MoveFamilyBalancesState.F1mv_F2mv:
                    return SetF1mv_F2mv(F1Dto, F2Dto);
                default:
                    // Fallback for any enum value not handled above.
                    return new EditBalancesDisplayDto();
            }
        }

        /// <summary>
        /// Used when family 2 has no patients. An empty family 2 DTO is built here, so family 2's
        /// totals equal only the current amounts moving out of family 1, and history stays with
        /// family 1.
        /// </summary>
        public EditBalancesDisplayDto SetF1kp(EditBalancesDto F1Dto)
        {
            EditBalancesDto F2Dto = new EditBalancesDto();
            GetFamilyAfterMovingCurrentTransactionBalance(F1Dto, F2Dto,
                out decimal F1AfterMovingCurrentTransactions, out decimal F2AfterMovingCurrentTransactions);
            EditBalancesDisplayDto val = new EditBalancesDisplayDto
            {
                F1BalanceAfterMovingCurrentTransactions = F1AfterMovingCurrentTransactions.ToString("N", numberFormat),
                F1BalanceAfterFamilyEdit = F1AfterMovingCurrentTransactions.ToString("N", numberFormat),
                F2BalanceAfterMovingCurrentTransactions = F2AfterMovingCurrentTransactions.ToString("N", numberFormat),
                F2BalanceAfterFamilyEdit = F2AfterMovingCurrentTransactions.ToString("N", numberFormat)
            };
            // Both lists are appended so the control shows provider rows of both directions in one
            // list; the freshly created family 2 DTO has had no rows added.
            val.MovedPatientsTransactions.AddRange(F1Dto.MovedPatientsTransactions);
            val.MovedPatientsTransactions.AddRange(F2Dto.MovedPatientsTransactions);
            return val;
        }
        /// <summary>
        /// Like SetF1kp, but the moved patients' history also leaves family 1. For example, family
        /// 1 at 130 after the current move, with moved history 40, gives 90 for family 1, and
        /// family 2's moved current of 30 plus 40 gives 70.
        /// </summary>
        public EditBalancesDisplayDto SetF1mv(EditBalancesDto F1Dto)
        {
            EditBalancesDto F2Dto = new EditBalancesDto();
            GetFamilyAfterMovingCurrentTransactionBalance(F1Dto, F2Dto,
                out decimal F1AfterMovingCurrentTransactions, out decimal F2AfterMovingCurrentTransactions);
            EditBalancesDisplayDto val = new EditBalancesDisplayDto
            {
                F1BalanceAfterMovingCurrentTransactions = F1AfterMovingCurrentTransactions.ToString("N", numberFormat),
                F1BalanceAfterFamilyEdit = (F1AfterMovingCurrentTransactions - F1Dto.MovedPatientsHistory).ToString("N", numberFormat),
                F2BalanceAfterMovingCurrentTransactions = F2AfterMovingCurrentTransactions.ToString("N", numberFormat),
                F2BalanceAfterFamilyEdit = (F2AfterMovingCurrentTransactions + F1Dto.MovedPatientsHistory).ToString("N", numberFormat),
            };
            val.MovedPatientsTransactions.AddRange(F1Dto.MovedPatientsTransactions);
            val.MovedPatientsTransactions.AddRange(F2Dto.MovedPatientsTransactions);
            return val;
        }
        /// <summary>
        /// Only family 2 has patients leaving, and its radio is on keep, so history stays put and
        /// each family changes only by the current amounts.
        /// </summary>
        public EditBalancesDisplayDto SetF1na_F2kp(EditBalancesDto F1Dto, EditBalancesDto F2Dto)
        {
            GetFamilyAfterMovingCurrentTransactionBalance(F1Dto, F2Dto,
                out decimal F1AfterMovingCurrentTransactions, out decimal F2AfterMovingCurrentTransactions);

            EditBalancesDisplayDto val = new EditBalancesDisplayDto
            {
                F1BalanceAfterMovingCurrentTransactions = F1AfterMovingCurrentTransactions.ToString("N", numberFormat),
                F1BalanceAfterFamilyEdit = F1AfterMovingCurrentTransactions.ToString("N", numberFormat),
                F2BalanceAfterMovingCurrentTransactions = F2AfterMovingCurrentTransactions.ToString("N", numberFormat),
                F2BalanceAfterFamilyEdit = F2AfterMovingCurrentTransactions.ToString("N", numberFormat),
            };
            val.MovedPatientsTransactions.AddRange(F1Dto.MovedPatientsTransactions);
            val.MovedPatientsTransactions.AddRange(F2Dto.MovedPatientsTransactions);
            return val;
        }
        /// <summary>
        /// Family 2's departing patients take their history along: it is subtracted from family 2
        /// and added to family 1. F2Dto here was filled from patients leaving family 2.
        /// </summary>
        public EditBalancesDisplayDto SetF1na_F2mv(EditBalancesDto F1Dto, EditBalancesDto F2Dto)
        {
            GetFamilyAfterMovingCurrentTransactionBalance(F1Dto, F2Dto,
                out decimal F1AfterMovingCurrentTransactions, out decimal F2AfterMovingCurrentTransactions);
            EditBalancesDisplayDto val = new EditBalancesDisplayDto
            {
                F1BalanceAfterMovingCurrentTransactions = F1AfterMovingCurrentTransactions.ToString("N", numberFormat),
                F1BalanceAfterFamilyEdit = (F1AfterMovingCurrentTransactions + F2Dto.MovedPatientsHistory).ToString("N", numberFormat),
                F2BalanceAfterMovingCurrentTransactions = F2AfterMovingCurrentTransactions.ToString("N", numberFormat),
                F2BalanceAfterFamilyEdit = (F2AfterMovingCurrentTransactions - F2Dto.MovedPatientsHistory).ToString("N", numberFormat),
            };
            val.MovedPatientsTransactions.AddRange(F1Dto.MovedPatientsTransactions);
            val.MovedPatientsTransactions.AddRange(F2Dto.MovedPatientsTransactions);
            return val;
        }
        /// <summary>
        /// Same formulas as SetF1na_F2kp and SetF1kp_F2kp: history stays in place and only current
        /// transactions move.
        /// </summary>
        public EditBalancesDisplayDto SetF1kp_F2na(EditBalancesDto F1Dto, EditBalancesDto F2Dto)
        {
            GetFamilyAfterMovingCurrentTransactionBalance(F1Dto, F2Dto,
                out decimal F1AfterMovingCurrentTransactions, out decimal F2AfterMovingCurrentTransactions);
            EditBalancesDisplayDto val = new EditBalancesDisplayDto
            {
                F1BalanceAfterMovingCurrentTransactions = F1AfterMovingCurrentTransactions.ToString("N", numberFormat),
                F1BalanceAfterFamilyEdit = F1AfterMovingCurrentTransactions.ToString("N", numberFormat),
                F2BalanceAfterMovingCurrentTransactions = F2AfterMovingCurrentTransactions.ToString("N", numberFormat),
                F2BalanceAfterFamilyEdit = F2AfterMovingCurrentTransactions.ToString("N", numberFormat)
            };
            val.MovedPatientsTransactions.AddRange(F1Dto.MovedPatientsTransactions);
            val.MovedPatientsTransactions.AddRange(F2Dto.MovedPatientsTransactions);
            return val;
        }
        /// <summary>
        /// Same arithmetic as SetF1mv, but with the filled family 2 DTO, so family 2's own current
        /// and history totals are part of its figures.
        /// </summary>
        public EditBalancesDisplayDto SetF1mv_F2na(EditBalancesDto F1Dto, EditBalancesDto F2Dto)
        {
            GetFamilyAfterMovingCurrentTransactionBalance(F1Dto, F2Dto,
                out decimal F1AfterMovingCurrentTransactions, out decimal F2AfterMovingCurrentTransactions);
            EditBalancesDisplayDto val = new EditBalancesDisplayDto
            {
                F1BalanceAfterMovingCurrentTransactions = F1AfterMovingCurrentTransactions.ToString("N", numberFormat),
                F1BalanceAfterFamilyEdit = (F1AfterMovingCurrentTransactions - F1Dto.MovedPatientsHistory).ToString("N", numberFormat),
                F2BalanceAfterMovingCurrentTransactions = F2AfterMovingCurrentTransactions.ToString("N", numberFormat),
                F2BalanceAfterFamilyEdit = (F2AfterMovingCurrentTransactions + F1Dto.MovedPatientsHistory).ToString("N", numberFormat),
            };
            val.MovedPatientsTransactions.AddRange(F1Dto.MovedPatientsTransactions);
            val.MovedPatientsTransactions.AddRange(F2Dto.MovedPatientsTransactions);
            return val;
        }
        /// <summary>
        /// Both families keep their history; each total changes only by the current amounts moving
        /// in and out.
        /// </summary>
        public EditBalancesDisplayDto SetF1kp_F2kp(EditBalancesDto F1Dto, EditBalancesDto F2Dto)
        {
            GetFamilyAfterMovingCurrentTransactionBalance(F1Dto, F2Dto,
                out decimal F1AfterMovingCurrentTransactions, out decimal F2AfterMovingCurrentTransactions);
            EditBalancesDisplayDto val = new EditBalancesDisplayDto
            {
                F1BalanceAfterMovingCurrentTransactions = F1AfterMovingCurrentTransactions.ToString("N", numberFormat),
                F1BalanceAfterFamilyEdit = F1AfterMovingCurrentTransactions.ToString("N", numberFormat),
                F2BalanceAfterMovingCurrentTransactions = F2AfterMovingCurrentTransactions.ToString("N", numberFormat),
                F2BalanceAfterFamilyEdit = F2AfterMovingCurrentTransactions.ToString("N", numberFormat)
            };
            val.MovedPatientsTransactions.AddRange(F1Dto.MovedPatientsTransactions);
            val.MovedPatientsTransactions.AddRange(F2Dto.MovedPatientsTransactions);
            return val;
        }
        /// <summary>
        /// Mirror of SetF1mv_F2kp: only family 2's moved history crosses over, toward family 1.
        /// </summary>
        public EditBalancesDisplayDto SetF1kp_F2mv(EditBalancesDto F1Dto, EditBalancesDto F2Dto)
        {
            GetFamilyAfterMovingCurrentTransactionBalance(F1Dto, F2Dto,
                out decimal F1AfterMovingCurrentTransactions, out decimal F2AfterMovingCurrentTransactions);
            EditBalancesDisplayDto val = new EditBalancesDisplayDto
            {
                F1BalanceAfterMovingCurrentTransactions = F1AfterMovingCurrentTransactions.ToString("N", numberFormat),
                F1BalanceAfterFamilyEdit = (F1AfterMovingCurrentTransactions + F2Dto.MovedPatientsHistory).ToString("N", numberFormat),
                F2BalanceAfterMovingCurrentTransactions = F2AfterMovingCurrentTransactions.ToString("N", numberFormat),
                F2BalanceAfterFamilyEdit = (F2AfterMovingCurrentTransactions - F2Dto.MovedPatientsHistory).ToString("N", numberFormat)
            };
            val.MovedPatientsTransactions.AddRange(F1Dto.MovedPatientsTransactions);
            val.MovedPatientsTransactions.AddRange(F2Dto.MovedPatientsTransactions);
            return val;
        }
        /// <summary>
        /// Only family 1's moved history crosses. For example, family 1 at 130 and family 2 at 45,
        /// with family 1 moved history 40, give 90 and 85.
        /// </summary>
        public EditBalancesDisplayDto SetF1mv_F2kp(EditBalancesDto F1Dto, EditBalancesDto F2Dto)
        {
            GetFamilyAfterMovingCurrentTransactionBalance(F1Dto, F2Dto,
                out decimal F1AfterMovingCurrentTransactions, out decimal F2AfterMovingCurrentTransactions);
            EditBalancesDisplayDto val = new EditBalancesDisplayDto
            {
                F1BalanceAfterMovingCurrentTransactions = F1AfterMovingCurrentTransactions.ToString("N", numberFormat),
                F1BalanceAfterFamilyEdit = (F1AfterMovingCurrentTransactions - F1Dto.MovedPatientsHistory).ToString("N", numberFormat),
                F2BalanceAfterMovingCurrentTransactions = F2AfterMovingCurrentTransactions.ToString("N", numberFormat),
                F2BalanceAfterFamilyEdit = (F2AfterMovingCurrentTransactions + F1Dto.MovedPatientsHistory).ToString("N", numberFormat)
            };
            val.MovedPatientsTransactions.AddRange(F1Dto.MovedPatientsTransactions);
            val.MovedPatientsTransactions.AddRange(F2Dto.MovedPatientsTransactions);
            return val;
        }
        /// <summary>
        /// Both histories cross: each family loses its own moved history and gains the other's.
        /// With moved histories of 40 and 5, family 1 goes from 130 to 95 and family 2 from 45 to
        /// 80, keeping the combined 175.
        /// </summary>
        public EditBalancesDisplayDto SetF1mv_F2mv(EditBalancesDto F1Dto, EditBalancesDto F2Dto)
        {
            GetFamilyAfterMovingCurrentTransactionBalance(F1Dto, F2Dto,
                out decimal F1AfterMovingCurrentTransactions, out decimal F2AfterMovingCurrentTransactions);
            EditBalancesDisplayDto val = new EditBalancesDisplayDto
            {
                F1BalanceAfterMovingCurrentTransactions = F1AfterMovingCurrentTransactions.ToString("N", numberFormat),
                F1BalanceAfterFamilyEdit = (F1AfterMovingCurrentTransactions - F1Dto.MovedPatientsHistory + F2Dto.MovedPatientsHistory).ToString("N", numberFormat),
                F2BalanceAfterMovingCurrentTransactions = F2AfterMovingCurrentTransactions.ToString("N", numberFormat),
                F2BalanceAfterFamilyEdit = (F2AfterMovingCurrentTransactions - F2Dto.MovedPatientsHistory
                + F1Dto.MovedPatientsHistory).ToString("N", numberFormat)
            };
            val.MovedPatientsTransactions.AddRange(F1Dto.MovedPatientsTransactions);
            val.MovedPatientsTransactions.AddRange(F2Dto.MovedPatientsTransactions);
            return val;
        }

        /// <summary>
        /// Current transactions always follow the moved patients, whatever the radios say. For
        /// example, family current 100, history 50, current moving out 30 and current moving in 10
        /// give 100 + 50 - 30 + 10 = 130.
        /// </summary>
        public static void GetFamilyAfterMovingCurrentTransactionBalance(EditBalancesDto F1Dto, EditBalancesDto F2Dto,
            out decimal F1AfterMovingCurrentTransactions, out decimal F2AfterMovingCurrentTransactions)
        {
            F1AfterMovingCurrentTransactions = F1Dto.FamilyCurrent + F1Dto.FamilyHistory -
                                               F1Dto.MovedPatientsCurrent + F2Dto.MovedPatientsCurrent;
            // Mirror of the family 1 formula. With current 20, history 5, its own moved current 10
            // and family 1's moved current 30, it gives 45, so the two totals together keep the
            // combined 175.
            F2AfterMovingCurrentTransactions = F2Dto.FamilyCurrent + F2Dto.FamilyHistory -
                                               F2Dto.MovedPatientsCurrent + F1Dto.MovedPatientsCurrent;
        }

        /// <summary>
        /// Hides the move choices of a family that has no moved patients.
        /// </summary>
        private void SetFamilyRadioButtonsVisible()
        {
            // Family 1's choice controls are hidden when no patient leaves family 1, that is, when
            // every family 2 tile also appears in family 2's info list.
            var isThisFamily1 = true;
            var movedPatients = GetMovedPatients(isThisFamily1);
            if (movedPatients != null && movedPatients.Count() == 0)
            {
                _BalancesMoveCtl.WhatToDoWithF1LblVisible = false;
                _BalancesMoveCtl.F1MoveBalanceToNewFamilyRBtnVisible = false;
                _BalancesMoveCtl.F1KeepBalanceOnNewFamilyRBtnVisible = false;
                _BalancesMoveCtl.Family1InfoPbxVisible = false;
            }
            // Same check for patients leaving family 2 toward family 1.
            isThisFamily1 = false;
            movedPatients = GetMovedPatients(isThisFamily1);
            if (movedPatients != null && movedPatients.Count() == 0)
            {
                _BalancesMoveCtl.WhatToDoWithF2LblVisible = false;
                _BalancesMoveCtl.F2MoveBalanceToNewFamilyRBtnVisible = false;
                _BalancesMoveCtl.F2KeepBalanceOnNewFamilyRBtnVisible = false;
                _BalancesMoveCtl.Family2InfoPbxVisible = false;
            }
        }

        /// <summary>
        /// For family 1 the lookup runs over family 2's lists. It returns family 2 tiles whose
        /// Patid is not in family 2's info list, that is, patients arriving in family 2, which are
        /// treated as leaving family 1. The result is a deferred LINQ query, re-evaluated on each
        /// enumeration.
        /// </summary>
        private IEnumerable<IPatientTileEllenia> GetMovedPatients(bool isThisFamily1)
        {
            return !isThisFamily1
                ? _Family1Mod.Where(p => _Family1InfoList.All(p2 => p2.PatId != p.Patid))
                : _Family2Mod.Where(p => _Family2InfoList.All(p2 => p2.PatId != p.Patid));
        }

        /*
         * KeepAll Exists don't need to evaluate
         * MoveAll 
         * * Family1Info.Count = 0
         * * Tile.Count > 0
         * * IsChecked 
         * Evaluate Both
         * * KeepAll F1 MoveAll F2 
         * * * Family1Info.Count > 0
         * * Tile.Count = 0
         * * !IsChecked
         * 
         * * KeepAllF1 KeepAllF2
         * * * F1Info.Count + Tile.Count > 0 : All KeepAll
         * * * IsChecked false && false
         * 
         * * MoveAllF1 KeepAllF2
         * * * F1Info.Count + Tile.Count > 0 :  All MoveAll
         * * * IsChecked true>F1 && false
         * 
         * * MoveAllF1 MoveAllF2
         * * * F1Info.Count + Tile.Count > 0 :  All MoveAll
         * * * IsChecked true>F1 && true>F2
         * 
         * Evaluate the !Exist && MoveAll && Evaluate Both
         * F1KeepAll F2KeepAll 
         * * IsChecked false && false
         * KeepAllF1 : == 0
         * 
         * F1MoveAll F2KeepAll
         * * * IsChecked true>F1 && false
         * MoveAllF1 : != 0
         * 
         * F1KeepAll F2MoveAll
         * * * IsChecked false && true>F2
         * KeepAllF1 : != 0
         * 
         * F1MoveAll F2MoveAll
         * * * IsChecked true>F1 && true>F2
         * MoveAllF1 : != 0
         */
        private MoveFamilyBalancesState GetMovedFamilyState()
        {
            // f2Count counts patients leaving family 1 (new in family 2's tiles), and f1Count
            // counts patients leaving family 2. The state names use F1 for the family the patients
            // leave, so F1mv_F2na means only family 1 has departures and they take their history
            // along.
            var f2Count = _Family2Mod.Where(p => _Family2InfoList.All(p2 =>
                p2.PatId != p.Patid)).Count();
            var f1Count = _Family1Mod.Where(p => _Family1InfoList.All(p2 =>
                p2.PatId != p.Patid)).Count();
            // With an empty family 2 info list, the family 1 radio alone decides, before either
            // count is used.
            if (_Family2InfoList.Count() == 0 && _BalancesMoveCtl.IsF1MoveBalanceToNewFamilyChecked)
            {
                return MoveFamilyBalancesState.F1mv;
            }
            if (_Family2InfoList.Count() == 0 && !_BalancesMoveCtl.IsF1MoveBalanceToNewFamilyChecked)
            {
                return MoveFamilyBalancesState.F1kp;
            }
            else if (f2Count > 0 && f1Count == 0 && _BalancesMoveCtl.IsF1MoveBalanceToNewFamilyChecked)
            {
                // Only family 1 has departures, so family 2's radio is not consulted.
                return MoveFamilyBalancesState.F1mv_F2na;
            }
            else if (f2Count > 0 && f1Count == 0 && !_BalancesMoveCtl.IsF1MoveBalanceToNewFamilyChecked)
            {
                return MoveFamilyBalancesState.F1kp_F2na;
            }
            else if (f2Count == 0 && f1Count > 0 && _BalancesMoveCtl.IsF2MoveBalanceToNewFamilyChecked)
            {
                // Only family 2 has departures, so the family 1 radio is not consulted.
                return MoveFamilyBalancesState.F1na_F2mv;
            }
            else if (f2Count == 0 && f1Count > 0 && !_BalancesMoveCtl.IsF2MoveBalanceToNewFamilyChecked)
            {
                return MoveFamilyBalancesState.F1na_F2kp;
            }
            else if (!_BalancesMoveCtl.IsF1MoveBalanceToNewFamilyChecked && !_BalancesMoveCtl.IsF2MoveBalanceToNewFamilyChecked)
            {
                // Reached when both families have departures or neither has, and the two radios
                // pick one of four combined states. With no departures no moved sums are added, so
                // the totals shown are each family's own.
                return MoveFamilyBalancesState.F1kp_F2kp;
            }
            else if (!_BalancesMoveCtl.IsF1MoveBalanceToNewFamilyChecked && _BalancesMoveCtl.IsF2MoveBalanceToNewFamilyChecked)
            {
                return MoveFamilyBalancesState.F1kp_F2mv;
            }
            else if (_BalancesMoveCtl.IsF1MoveBalanceToNewFamilyChecked && !_BalancesMoveCtl.IsF2MoveBalanceToNewFamilyChecked)
            {
                return MoveFamilyBalancesState.F1mv_F2kp;
            }
            else if (_BalancesMoveCtl.IsF1MoveBalanceToNewFamilyChecked && _BalancesMoveCtl.IsF2MoveBalanceToNewFamilyChecked)
            {
                return MoveFamilyBalancesState.F1mv_F2mv;
            }
            else //default state
            {
                // Fallback state for a combination that none of the tests above matched.
                return MoveFamilyBalancesState.F1mv;
            }
        }
    }
}
