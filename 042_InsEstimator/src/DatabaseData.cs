/*
 * Gathers one insured family's procedures and coverage data for an insurance estimate, for the
 * primary or secondary position chosen by PrimaryInsuranceFlag. The constructor loads subscriber
 * data, the plan's Gues_da2 rows and coverage table, and the patients. It then loads the procedure
 * lists, pruning overlaps between unpaid claim procedures, today's procedures and treatment-plan
 * procedures, and collects orphan-claim procedures separately. Callers may then drop uninsured
 * patients' procedures, call CombineAllProcedures to merge the lists into one de-duplicated
 * ProcedureEstData list, and call FillDeductibleTypes to attach coverage percent, copay and
 * deductible category from the matching coverage row. CleanMemory releases the merged and orphan
 * lists afterwards.
 */
using System;
using System.Collections.Generic;
using Rallato.PORep.Misc.Guestimate;
using Rallato.Persist;
using Rallato.Common.Insurance;
using Rallato.Common.Claims;

namespace InsEstimator {
    public class DatabaseData {
        public SubscriberData _subscriberData;
        /// <summary>
        /// Treatment-plan procedures; an empty collection unless the constructor's
        /// calculateTxPlanProcedures flag was set, and each record carries today's date.
        /// </summary>
        public EntityCollection<GuesProcedureRecord> _TxProcedureCollection;
        /// <summary>
        /// Unpaid claim procedures for the family, with missing insurance ids filled in and any
        /// procedure also on the treatment plan removed.
        /// </summary>
        public EntityCollection<GuesClaimProcedures> _unpaidClaimProcedureCollection;
        /// <summary>
        /// ProcedureEstData built from orphan claims across all patients; stays null when no
        /// patient has an orphan claim.
        /// </summary>
        public List<ProcedureEstData> _unpaidOrphanClaimProcedureCollection;
        /// <summary>
        /// Filled through the out argument of SelectClaimProceduresByGuarId and used in this class
        /// only to prune _todaysFamilyProcedureCollection.
        /// </summary>
        public EntityCollection<GuesClaimProcedures> _todaysProcedureCollection;
        /// <summary>
        /// Family procedures dated today, minus any whose ProcedureId is in an unpaid claim or in
        /// _todaysProcedureCollection.
        /// </summary>
        public EntityCollection<GuesProcedureRecord> _todaysFamilyProcedureCollection;
        /// <summary>
        /// Reassigned for each patient in FillProcedureCollections, so it ends up holding only the
        /// orphan claims of the last patient processed.
        /// </summary>
        public EntityCollection<GuesClaimRecord> _orphanClaimCollection;
        /// <summary>
        /// Merged list rebuilt by CombineAllProcedures; null until then and again after
        /// CleanMemory.
        /// </summary>
        public List<ProcedureEstData> _familysInsProcedureCollection;
        public List<ProcedureEstData> FamilysInsProcedureCollection {
            get {
                return _familysInsProcedureCollection;
            }

        }
        public List<GuesClaimRecord> OrpahnClaimCollection {
            get {
                return _orphanClaimCollection;
            }

        }
        /// <summary>
        /// Patients under the insured and family; AddUnfoundPatient appends patients it has to
        /// fetch, and GetPatRecord then finds them too.
        /// </summary>
        public EntityCollection<PatRecord> _patientCollection;
        public GuesPatientRecord GuesPatientRec {
            get {
                return _guesPatientRec;
            }

        }
        public EntityCollection<PatRecord> PatientCollection {
            get {
                return _patientCollection;
            }

        }
        protected IDataAccess _dataAccess;

        private readonly bool _calculateTxPlanProcedures;

        public GuesPatientRecord _guesPatientRec;
        /// <summary>
        /// Rows searched by GetPayTableAmount; stays null when the subscriber has no plan id.
        /// </summary>
        public EntityCollection<Gues_da2Record> _gues_da2Collection;
        /// <summary>
        /// Coverage rows from the primary or secondary coverage table, depending on
        /// PrimaryInsuranceFlag; left unset when the plan id is zero.
        /// </summary>
        public EntityCollection<InsTab2Record> _CoverageTableCollection;
        public EntityCollection<InsTab2Record> CoverageTableCollection {
            get {
                return _CoverageTableCollection;
            }

        }
        /// <summary>
        /// Insured id after the constructor's zero fallback; IsProcLinkedToPrim compares each
        /// patient's primary and secondary insured ids against it.
        /// </summary>
        public int _insuredId;
        private readonly int _caseId;

        /// <summary>
        /// Chooses the position being estimated: which coverage table loads, which claim date field
        /// is set, which orphan claims are read, and the default in IsProcLinkedToPrim.
        /// </summary>
        public bool PrimaryInsuranceFlag { get; }

        /// <summary>
        /// A zero insuredId falls back to orphanedInsuredId for _insuredId, and LoadGuestimateData
        /// receives _insuredId, so the patient lookup uses the fallback id in that case.
        /// </summary>
        public DatabaseData(IDataAccess dataAccess, GuesPatientRecord guesPatientRec, bool primaryInsuranceFlag, PatRecord patRec, int insuredId, int orphanedInsuredId, int caseId, bool calculateTxPlanProcedures, EntityCollection<GuesProcedureRecord> unpaidProcedures) {
            // Every field read by LoadGuestimateData and its callees, including _caseId and
            // _calculateTxPlanProcedures, is set before the call at the end; moving that call
            // earlier would let them see default values.
            this._guesPatientRec = guesPatientRec;
            _calculateTxPlanProcedures = calculateTxPlanProcedures;
            if (insuredId != 0) {
                _insuredId = insuredId;
            } else {
                _insuredId = orphanedInsuredId;
            }
            this._dataAccess = dataAccess;
            this.PrimaryInsuranceFlag = primaryInsuranceFlag;
            this._gues_da2Collection = null;

            this._unpaidOrphanClaimProcedureCollection = null;

            _caseId = caseId;

            LoadGuestimateData(patRec, _insuredId, unpaidProcedures);
        }

        /// <summary>
        /// Each ProcedureEstData is cleaned before the list is cleared, while the unpaid claim,
        /// today's and treatment-plan collections and the coverage data are left as they are.
        /// Afterwards FamilysInsProcedureCollection returns null, so FillDeductibleTypes needs
        /// another CombineAllProcedures first.
        /// </summary>
        public void CleanMemory() {
            _guesPatientRec = null;
            _subscriberData = null;
            // do not clean up this._dataAccess as it's used outside of this class.
            if (_familysInsProcedureCollection != null) {
                foreach (ProcedureEstData procEstData in _familysInsProcedureCollection) {
                    procEstData.CleanMemory();
                }
                _familysInsProcedureCollection.Clear();
                _familysInsProcedureCollection = null;
            }
            if (_unpaidOrphanClaimProcedureCollection != null) {
                _unpaidOrphanClaimProcedureCollection.Clear();
                _unpaidOrphanClaimProcedureCollection = null;
            }
            if (_orphanClaimCollection != null) {
                _orphanClaimCollection.Clear();
                _orphanClaimCollection = null;
            }
        }
        /// <summary>
        /// Order matters: LoadInsurance needs the plan id from the subscriber data, and
        /// FillProcedureCollections iterates _patientCollection and reads _subscriberData, so both
        /// must be loaded first.
        /// </summary>
        private void LoadGuestimateData(PatRecord patRec, int insuredId, EntityCollection<GuesProcedureRecord> unpaidProcedures) {
            _subscriberData = new InsEstimator.SubscriberData(this._dataAccess, this._guesPatientRec, this.PrimaryInsuranceFlag);
            LoadInsurance(_subscriberData.InsPlanId);
            _patientCollection = _dataAccess.PatRecordSelectByInsuredId(insuredId, patRec.FamilyId);
            FillProcedureCollections(patRec.FamilyId, unpaidProcedures);
        }

        protected bool LoadInsurance(int InsPlanId) {
            // A zero plan id returns false without loading either table, so GetPayTableAmount then
            // returns -1 and FindCoverageTableRec returns null.
            if (InsPlanId == 0) return false;
            _gues_da2Collection = _dataAccess.Gues_da2RecordSelectByInsId(InsPlanId);
            // The secondary coverage table id replaces the primary one when the estimate is for
            // the secondary position.
            int coverageTableId = _guesPatientRec.PrimICInsTableId;
            if (!PrimaryInsuranceFlag) {
                coverageTableId = _guesPatientRec.SecICInsTableId;
            }
            _CoverageTableCollection = _dataAccess.LoadInsTab2ByInsTabId(coverageTableId);
            return true;
        }
        private EntityCollection<GuesProcedureRecord> GetTxProcedureCollection(int familyId, DateTime today) {
            var txProcedureCollection = EntityCollection<GuesProcedureRecord>.EmptyCollection();
            // With the flag off the result is an empty collection rather than null, so later Count
            // checks see zero.
            if (_calculateTxPlanProcedures) {
                // A _caseId of 0 keeps every returned procedure; otherwise only those whose
                // TxCaseId equals it survive the filter.
                txProcedureCollection = _dataAccess.GetTxProceduresByGuar(familyId, _caseId).Filter(
                    rec => _caseId == 0 || rec.TxCaseId == _caseId);
                // Each kept record is stamped with today's date, which later lets
                // FillFamilysInsProcedureCollection mark unclaimed ones as today or treatment
                // plan; with no case id the visit number is zeroed.
                txProcedureCollection.ForEach((GuesProcedureRecord rec) => { rec.Date = today; rec.TxCaseVistNumber = _caseId == 0 ? (short)0 : rec.TxCaseVistNumber; });
            }
            return txProcedureCollection;
        }

        private void FillProcedureCollections(int familyId, EntityCollection<GuesProcedureRecord> unpaidProcedures) {
            DateTime today = _dataAccess.GetCurrentDate();
            _TxProcedureCollection = GetTxProcedureCollection(familyId, today);
            int insuranceId = _subscriberData.InsPlanId;

            // Besides returning the unpaid claim procedures, this fills _todaysProcedureCollection
            // through the out argument.
            _unpaidClaimProcedureCollection = _dataAccess.SelectClaimProceduresByGuarId(_dataAccess.GetCurrentDate(), PrimaryInsuranceFlag, familyId, insuranceId, unpaidProcedures, out _todaysProcedureCollection);
            if (_unpaidClaimProcedureCollection != null) {
                // The sent date is copied into the primary or secondary claim date field,
                // according to the position being estimated.
                foreach (GuesClaimProcedures rec in _unpaidClaimProcedureCollection) {

                    if (this.PrimaryInsuranceFlag) {
                        rec.DateofclaimPrim = rec.DateClaimSent;
                    } else {
                        rec.DateofclaimSec = rec.DateClaimSent;
                    }
                }
            }
            if (_unpaidClaimProcedureCollection != null)
            foreach (GuesClaimProcedures rec in _unpaidClaimProcedureCollection) {
                if (PrimaryInsuranceFlag && rec._primaryInsId == 0) {
                    rec._primaryInsId = insuranceId;
                } else if (rec._secondaryInsId == 0) {
                    rec._secondaryInsId = _subscriberData.OtherInsPlanId;
                    if (rec._secondaryInsId == 0) {
                        rec._secondaryInsId = insuranceId;
                    }
                }
            }

            // Orphan-claim procedures accumulate in _unpaidOrphanClaimProcedureCollection across
            // patients, while _orphanClaimCollection is overwritten on each call.
            foreach (PatRecord patRec in _patientCollection) {
                FillOrphanClaimProcedures(patRec, _guesPatientRec.Guarid);
            }

            // An unpaid claim procedure whose ProcedureId is also on the treatment plan is
            // dropped, leaving the treatment-plan copy. Walking backwards keeps RemoveAt from
            // shifting entries not yet visited.
            if (_TxProcedureCollection != null && _TxProcedureCollection.Count > 0 && _unpaidClaimProcedureCollection != null) {
                for (int i = _unpaidClaimProcedureCollection.Count - 1; i >= 0; i--) {
                    bool remove = false;
                    GuesClaimProcedures procedure = _unpaidClaimProcedureCollection[i];
                    for (int j = 0; j < _TxProcedureCollection.Count; j++) {
                        GuesProcedureRecord rec = _TxProcedureCollection[j];
                        if (procedure.ProcedureId == rec.ProcedureId) {
                            remove = true;
                        }

                    }
                    if (remove) _unpaidClaimProcedureCollection.RemoveAt(i);
                }
            }

            // Today's family procedures are pruned twice: first against the unpaid claim
            // procedures, then against the claim procedures returned for today.
            _todaysFamilyProcedureCollection = _dataAccess.GetProceduresByGuarAndDate(familyId, _dataAccess.GetCurrentDate());
            if (_todaysFamilyProcedureCollection != null && _unpaidClaimProcedureCollection != null) {
                for (int todaysCntr = _todaysFamilyProcedureCollection.Count - 1; todaysCntr >= 0; todaysCntr--) {
                    bool remove = false;
                    GuesProcedureRecord rec = _todaysFamilyProcedureCollection[todaysCntr];
                    for (int claimCntr = 0; claimCntr < _unpaidClaimProcedureCollection.Count; claimCntr++) {
                        if (_unpaidClaimProcedureCollection[claimCntr].ProcedureId == rec.ProcedureId) {
                            remove = true;
                        }
                    }
                    if (remove) _todaysFamilyProcedureCollection.RemoveAt(todaysCntr);
                }
            }

            if (_todaysFamilyProcedureCollection != null && _todaysProcedureCollection != null) {
                for (int todaysCntr = _todaysFamilyProcedureCollection.Count - 1; todaysCntr >= 0; todaysCntr--) {
                    bool remove = false;
                    GuesProcedureRecord rec = _todaysFamilyProcedureCollection[todaysCntr];
                    for (int claimCntr = 0; claimCntr < _todaysProcedureCollection.Count; claimCntr++) {
                        if (_todaysProcedureCollection[claimCntr].ProcedureId == rec.ProcedureId) {
                            remove = true;
                        }
                    }
                    if (remove) _todaysFamilyProcedureCollection.RemoveAt(todaysCntr);
                }
            }
        }

        /// <summary>
        /// Acts only when unpaid claim procedures exist, and takes the guarantor id from the first
        /// of them. After AddUnfoundPatient extends the list passed in, each listed patient that
        /// matches one from SelectByGuarId gets that record's orphaned-claim insured ids and is
        /// flagged as added from an orphaned claim.
        /// </summary>
        public void AddOphanClaimPatients(IDataAccess dataAccess, ref EntityCollection<PatRecord> unfoundGuarPatRecordList, EntityCollection<GuesClaimRecord> allClaims) {
            if (_unpaidClaimProcedureCollection != null && _unpaidClaimProcedureCollection.Count > 0) {
                AddUnfoundPatient(ref unfoundGuarPatRecordList, dataAccess);
                int GuarId = _unpaidClaimProcedureCollection[0].GuarId;

                foreach (PatRecord rec in dataAccess.SelectByGuarId(GuarId, false)) {
                    foreach (PatRecord recInner in unfoundGuarPatRecordList) {
                        if (rec.PatId == recInner.PatId) {
                            recInner.SetOrphanedClaimPrInsuredId(rec._orphanedClaimPrInsuredId);
                            recInner.SetOrphanedClaimScInsuredId(rec._orphanedClaimScInsuredId);
                            recInner._patientWasAddedFromOrphanedClaim = true;
                        }
                    }

                }
            }
        }
        /// <summary>
        /// Each unpaid claim procedure's patient takes one of three paths. A patient in
        /// _patientCollection with a zero _orphanedClaimPrInsuredId is left alone. One with a
        /// nonzero id is added to the list unless already there. A patient missing from
        /// _patientCollection is fetched by id, appended to it, and added to the list unless
        /// already there. Because of that append, later procedures of the same patient take one of
        /// the first two paths.
        /// </summary>
        private void AddUnfoundPatient(ref EntityCollection<PatRecord> unfoundGuarPatRecordList, IDataAccess dataAccess) {
            bool foundPatient;
            if (_unpaidClaimProcedureCollection != null) {
                foreach (GuesClaimProcedures rec in _unpaidClaimProcedureCollection) {
                    foundPatient = false;
                    foreach (PatRecord patRec in _patientCollection) {
                        if (rec.PatId == patRec.PatId) {
                            if (patRec._orphanedClaimPrInsuredId == 0) {
                                foundPatient = true;

                                break;
                            }
                            foreach (PatRecord innerPatRec in unfoundGuarPatRecordList) {
                                if (innerPatRec.PatId == patRec.PatId) {
                                    foundPatient = true;

                                    break;
                                }
                            }
                            if (!foundPatient) {
                                unfoundGuarPatRecordList.Add(patRec);
                            }
                            foundPatient = true;

                            break;
                        }
                    }
                    if (!foundPatient) {
                        PatRecord patRec = dataAccess.GetPatRecordByID(rec.PatId);
                        _patientCollection.Add(patRec);
                        foundPatient = false;
                        foreach (PatRecord innerPatRec in unfoundGuarPatRecordList) {
                            if (rec.PatId == innerPatRec.PatId) {
                                foundPatient = true;
                                break;
                            }
                        }
                        if (!foundPatient) {
                            unfoundGuarPatRecordList.Add(patRec);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Static, so it needs no instance; it hands the lookup straight to GetAllOrphanClaims.
        /// </summary>
        public static EntityCollection<GuesClaimRecord> GetOrphanClaimCollection(IDataAccess dataAccess, PatRecord patRec, int guarId) {
            return dataAccess.GetAllOrphanClaims(patRec, guarId);
        }
        private void FillOrphanClaimProcedures(PatRecord patRec, int guarId) {
            _orphanClaimCollection = GetOrphanClaimCollection(_dataAccess, patRec, guarId);
            if (_orphanClaimCollection != null) {
                foreach (GuesClaimRecord claim in _orphanClaimCollection) {
                    // The list is created on the first orphan claim, even when that claim's type
                    // does not match the position.
                    if (_unpaidOrphanClaimProcedureCollection == null) {
                        _unpaidOrphanClaimProcedureCollection = new List<ProcedureEstData>();
                    }
                    // Only claims for the position being estimated are used: primary dental claims
                    // when PrimaryInsuranceFlag is set, secondary dental claims otherwise.
                    if (PrimaryInsuranceFlag && claim.InsType == EClaimInsType.PrimaryDentalClaim || (!PrimaryInsuranceFlag && claim.InsType == EClaimInsType.SecondaryDentalClaim)) {
                        int ClaimId = claim.ClaimId;
                        // For a secondary claim the procedures are read under its PrimClaimId
                        // rather than its own ClaimId.
                        if (!PrimaryInsuranceFlag && claim.InsType == EClaimInsType.SecondaryDentalClaim) {
                            ClaimId = claim.PrimClaimId;
                        }
                        EntityCollection<GuesClaimProcedures> claimProceduresList = _dataAccess.GetClaimProceduresByClaimId(ClaimId);
                        foreach (GuesClaimProcedures claimProc in claimProceduresList) {
                            ProcedureEstData procEstData = new ProcedureEstData(claimProc);


                            // The orphan amount, orphan flag and claim-created state are set on
                            // the side that matches the claim's type.
                            if (claim.InsType == EClaimInsType.PrimaryDentalClaim) {
                                procEstData._GuesProcedureRec.OrphanPrimInsAmt = claimProc.OrphanPrimInsAmt;
                                procEstData._GuesProcedureRec.OrphanedPrim = true;
                                procEstData.SetClaimCreated(EInsurancePosition.Primary, true);
                            } else if (claim.InsType == EClaimInsType.SecondaryDentalClaim) {
                                procEstData._GuesProcedureRec.OrphanSecInsAmt = claimProc.OrphanSecInsAmt;
                                procEstData._GuesProcedureRec.OrphanedSec = true;
                                procEstData.SetClaimCreated(EInsurancePosition.Secondary, true);
                            }
                            // When estimating secondary from a secondary claim, a missing
                            // secondary plan id is taken from the claim's SecInsId.
                            if (procEstData.GetPlanId(EInsurancePosition.Secondary) == 0 && ((!PrimaryInsuranceFlag) && claim.InsType == EClaimInsType.SecondaryDentalClaim)) {
                                procEstData.SetPlanId(EInsurancePosition.Secondary, claim.SecInsId);
                            }
                            _unpaidOrphanClaimProcedureCollection.Add(procEstData);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// A null insuredPatients leaves all three lists unchanged. CombineAllProcedures reads
        /// these lists, so removals reach the merged list only if this runs first.
        /// </summary>
        public void RemoveAllUninsuredProcedures(InsuredPatients insuredPatients) {
            if (insuredPatients != null) {
                RemoveUninsuredProcedures(ref _unpaidClaimProcedureCollection, insuredPatients);
                RemoveUninsuredProcedures(ref _todaysFamilyProcedureCollection, insuredPatients);
                RemoveUninsuredProcedures(ref _TxProcedureCollection, insuredPatients);
            }
        }
        /// <summary>
        /// Sources are added in the order unpaid claims, today's family procedures, treatment plan,
        /// and a ProcedureId already present is skipped, so the earlier source wins. Each call
        /// starts a new list.
        /// </summary>
        public void CombineAllProcedures() {
            _familysInsProcedureCollection = new List<ProcedureEstData>();
            if (_unpaidClaimProcedureCollection != null) {
                FillFamilysInsProcedureCollection(_unpaidClaimProcedureCollection, false);
            }
            if (_todaysFamilyProcedureCollection != null) {
                FillFamilysInsProcedureCollection(_todaysFamilyProcedureCollection, false);
            }
            if (_TxProcedureCollection != null) {
                FillFamilysInsProcedureCollection(_TxProcedureCollection, true);
            }
        }
        private void FillFamilysInsProcedureCollection(EntityCollection<GuesClaimProcedures> collection, bool isTxProc) {
            if (collection != null) {
                foreach (GuesClaimProcedures rec in collection) {
                    ProcedureEstData procEstData = new ProcedureEstData(rec);
                    // Plan ids come from the values filled in by FillProcedureCollections.
                    procEstData.SetPlanId(EInsurancePosition.Primary, rec._primaryInsId);
                    procEstData.SetPlanId(EInsurancePosition.Secondary, rec._secondaryInsId);

                    if (!IsProcIdInFamilyCollection(procEstData._GuesProcedureRec.ProcedureId)) {
                        _familysInsProcedureCollection.Add(procEstData);
                    }
                }
            }
        }
        private void FillFamilysInsProcedureCollection(EntityCollection<GuesProcedureRecord> collection, bool isTxProc) {
            // Read here for the today check below; treatment-plan records were stamped from the
            // same call in GetTxProcedureCollection.
            DateTime today = _dataAccess.GetCurrentDate();
            if (collection != null) {
                foreach (GuesProcedureRecord rec in collection) {
                    ProcedureEstData procEstData = new ProcedureEstData(rec);

                    if (!IsProcIdInFamilyCollection(procEstData._GuesProcedureRec.ProcedureId)) {
                        _familysInsProcedureCollection.Add(procEstData);
                    }
                    // Records dated today with no claim id are marked; treatment-plan records
                    // qualify through the date set in GetTxProcedureCollection.
                    if (rec.Date == today && rec.ClaimId == 0) {
                        procEstData.IsTodayOrTxPlan = true;
                    }
                }
            }
        }


        /// <summary>
        /// Linear scan that stops at the first match; returns false while the merged list is null.
        /// </summary>
        public bool IsProcIdInFamilyCollection(int ProcId) {
            bool retValue = false;
            if (_familysInsProcedureCollection != null) {
                for (int i = 0; i < _familysInsProcedureCollection.Count && retValue == false; i++) {
                    if (_familysInsProcedureCollection[i]._GuesProcedureRec.ProcedureId == ProcId) {
                        retValue = true;
                    }
                }
            }
            return retValue;
        }

        /// <summary>
        /// Walks backwards and removes each procedure whose patient InsuredPatients does not list.
        /// </summary>
        private void RemoveUninsuredProcedures(ref EntityCollection<GuesClaimProcedures> procedureCollection, InsuredPatients insuredPatients) {
            if (procedureCollection != null && insuredPatients != null) {
                for (int i = procedureCollection.Count - 1; i >= 0; i--) {
                    GuesClaimProcedures rec = procedureCollection[i];
                    if (!insuredPatients.IsPatientInList(rec.PatId)) {
                        procedureCollection.RemoveAt(i);
                    }
                }
            }
        }
        private void RemoveUninsuredProcedures(ref EntityCollection<GuesProcedureRecord> procedureCollection, InsuredPatients insuredPatients) {
            if (procedureCollection != null && insuredPatients != null) {
                for (int i = procedureCollection.Count - 1; i >= 0; i--) {
                    GuesProcedureRecord rec = procedureCollection[i];
                    if (!insuredPatients.IsPatientInList(rec.PatId)) {
                        procedureCollection.RemoveAt(i);
                    }
                }
            }
        }

        /// <summary>
        /// Needs CombineAllProcedures to have run, because the merged list is iterated without a
        /// null check. Each procedure's coverage percent, copay and deductible category are stored
        /// under the position chosen by IsProcLinkedToPrim and marked as loaded.
        /// </summary>
        public void FillDeductibleTypes() {
            foreach (ProcedureEstData rec in _familysInsProcedureCollection) {
                InsTab2Record tableRec = FindCoverageTableRec(rec._GuesProcedureRec);
                decimal coveragePercent = GetCoverageTablePercent(rec._GuesProcedureRec, tableRec, out decimal CoPayAmount);
                EInsurancePosition insPosition = IsProcLinkedToPrim(rec) ? EInsurancePosition.Primary : EInsurancePosition.Secondary;

                EDeductibleType deductibleType = GetDeductibleType(rec._GuesProcedureRec, tableRec);

                rec.SetDedCategory(insPosition, deductibleType);
                rec.SetCoveragePercent(insPosition, coveragePercent);
                rec.SetCoPayAmount(insPosition, CoPayAmount);
                rec.SetInsuranceLoaded(insPosition, true);
            }

        }
        /// <summary>
        /// Returns the first row whose BegProc to EndProc range contains the ADA code, compared
        /// case-insensitively under the invariant culture. When no row matches, TableRec still
        /// holds the last row examined, so null comes back only for a null or empty table. Example:
        /// D2740 against rows D0100–D0999 and D1000–D1999 returns the second row, which is why the
        /// callers check the range again.
        /// </summary>
        public InsTab2Record FindCoverageTableRec(IGuesProcedure procedure) {
            bool RowFound = false;
            InsTab2Record TableRec = null;
            int i = 0;
            if (_CoverageTableCollection != null) {
                for (; i < _CoverageTableCollection.Count && RowFound == false; i++) {
                    TableRec = _CoverageTableCollection[i];

                    if (String.Compare(procedure.AdaCode, TableRec.BegProc, true, System.Globalization.CultureInfo.InvariantCulture) >= 0
                        && String.Compare(procedure.AdaCode, TableRec.EndProc, true, System.Globalization.CultureInfo.InvariantCulture) <= 0) {
                        RowFound = true;
                    }

                }
            }
            return TableRec;
        }
        /// <summary>
        /// Starts from PrimaryInsuranceFlag and lets the patient's insured ids override it: a
        /// PrInsuredId equal to _insuredId means primary, otherwise a matching ScInsuredId means
        /// secondary. The procedure's patient must be in _patientCollection, because patRec is
        /// dereferenced without a null check.
        /// </summary>
        public bool IsProcLinkedToPrim(ProcedureEstData procEstData) {
            bool retValue = PrimaryInsuranceFlag;
            PatRecord patRec = GetPatRecord(procEstData._GuesProcedureRec.PatId);
            if (patRec.PrInsuredId == this._insuredId) {
                retValue = true;
            } else if (patRec.ScInsuredId == this._insuredId) {
                retValue = false;
            }
            return retValue;
        }
        /// <summary>
        /// Linear search that returns the first patient with the id, or null when none matches or
        /// the collection is null.
        /// </summary>
        public PatRecord GetPatRecord(int patId) {
            int foundIndex = 0;
            if (_patientCollection != null) {
                for (foundIndex = 0; foundIndex < _patientCollection.Count; foundIndex++) {
                    if (_patientCollection[foundIndex].PatId == patId) {
                        return _patientCollection[foundIndex];
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Table values 0, 1 and 2 map to ignore, deduct first and deduct last; anything else, a
        /// null row, or a row out of range gives None.
        /// </summary>
        public EDeductibleType GetDeductibleType(IGuesProcedure procedure, InsTab2Record coverageTableRec) {
            EDeductibleType retValue = EDeductibleType.None;
            if (coverageTableRec != null) {
                // The range is checked again because FindCoverageTableRec can return a row that
                // does not contain the code.
                if (String.Compare(procedure.AdaCode, coverageTableRec.BegProc, true, System.Globalization.CultureInfo.InvariantCulture) >= 0
                       && String.Compare(procedure.AdaCode, coverageTableRec.EndProc, true, System.Globalization.CultureInfo.InvariantCulture) <= 0) {
                    // Values 0, 1 and 2 give Standard, Preventive and Other, in that order.
                    switch (coverageTableRec.DeductibleType) {
                        case 0:
                            retValue = EDeductibleType.Standard;
                            break;
                        case 1:
                            retValue = EDeductibleType.Preventive;
                            break;
                        case 2:
                            retValue = EDeductibleType.Other;
                            break;
                        case 255:
                            retValue = EDeductibleType.None;
                            break;
                        default:
                            retValue = EDeductibleType.None;
                            break;
                    }
                }
            }

            return retValue;
        }
        public decimal GetCoverageTablePercent(IGuesProcedure procedure, InsTab2Record coverageTableRec, out decimal CoPayAmount) {
            decimal coveragePercent = 0;
            // Without a row containing the code, the result is 0 with the not-covered copay flag.
            CoPayAmount = Constants.CoPayAmtFlagNotCovered;
            if (coverageTableRec != null) {
                if (String.Compare(procedure.AdaCode, coverageTableRec.BegProc, true, System.Globalization.CultureInfo.InvariantCulture) >= 0
                       && String.Compare(procedure.AdaCode, coverageTableRec.EndProc, true, System.Globalization.CultureInfo.InvariantCulture) <= 0) {
                    // PercentPay is a whole percentage and the return divides it by 100, so 80
                    // becomes 0.8.
                    coveragePercent = coverageTableRec.PercentPay;

                    CoPayAmount = coverageTableRec.CoPayment;
                    // A CoPayment strictly between 0 and 1 is taken as a fraction of the procedure
                    // amount, so 0.2 on an amount of 150 gives 30. A value of 0, or 1 and above,
                    // is passed through unchanged.
                    if (CoPayAmount < 1 && CoPayAmount > 0) {
                        CoPayAmount = procedure.Amount * CoPayAmount;

                    }
                }
            }
            return coveragePercent / 100;
        }
        /// <summary>
        /// Returns the Amount of the first Gues_da2 row whose ADACode equals the code ignoring
        /// case, or -1 when none matches or no plan was loaded.
        /// </summary>
        public decimal GetPayTableAmount(string AdaCode) {
            decimal retValue = -1;
            bool foundAdaCode = false;
            if (_gues_da2Collection != null) {
                for (int i = 0; i < _gues_da2Collection.Count && !foundAdaCode; i++) {
                    Gues_da2Record rec = _gues_da2Collection[i];
                    if (string.Compare(rec.ADACode, AdaCode, true) == 0) {
                        foundAdaCode = true;
                        retValue = rec.Amount;
                    }
                }
            }
            return retValue;
        }
    }
}
