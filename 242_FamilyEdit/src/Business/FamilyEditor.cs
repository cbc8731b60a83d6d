/*
 * Moves patients from one guarantor's family to another and rewrites the records tied to the
 * guarantor: ledger entries, claims, offsetting adjustments, provider aging totals, aging rows,
 * patient alerts, contacts, payment plans and insured links. SplitFamily drives the work. It loads
 * both guarantors and the original family's transactions, builds a FamilyCluster for each side,
 * and runs each later stage only while the earlier ones report success. For each patient,
 * ChangeLedgerForPatient empties the shared ProvAmounts and _providerAgingTotals, lets the ledger
 * passes fill them, and hands them to OffsettingAdjustments and to the provider totals update. The
 * edit flavor set at construction picks the stages and branches, and all reads and writes go
 * through one IFamilyEditUnitOfWork and its connection.
 */
using Rallato.Common;
using Rallato.Common.Enums;
using Rallato.Common.OPObjects;
using Rallato.Common.Patient;
using Rallato.Common.Progress;
using Rallato.Common.Tran;
using Rallato.Common.Utils;
using Rallato.Persist.Common;
using FamilyEdit.Data;
using PatientEdit.Business;
using PersistEx;
using PORep;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FamilyEdit.Business
{
    /// <summary>
    /// Keeps state between calls in the fields below; SplitFamily overwrites the guarantor fields
    /// at its start, and the per-patient accumulators are replaced while the ledgers change.
    /// </summary>
    public class FamilyEditor
    {
        /// <summary>
        /// Holds per-provider sums of history amounts gathered by GatherSpecialAdjustmentInfo. It
        /// is cleared for each patient in ChangeLedgerForPatient and before the second family in
        /// SplitFamily, and is then handed to OffsettingAdjustments.
        /// </summary>
        public AdjustmentEditor ProvAmounts { get; set; } = new AdjustmentEditor();
        /// <summary>
        /// Holds the aged amounts of the entries the ledger passes touch for one patient.
        /// UpdateProviderAgingTotals applies them, and ChangeLedgerForPatient replaces the instance
        /// for each patient.
        /// </summary>
        private ProviderAgingTotals _providerAgingTotals = new ProviderAgingTotals();
        /// <summary>
        /// Passed to OffsettingAdjustments.CreateChangeAdjAll. SplitFamily sets it to true for the
        /// first family's ledger pass and to false for the second.
        /// </summary>
        private bool _editingFamily1 = true;

        /// <summary>
        /// Chosen at construction. It gates the aging copy, the address split, special and
        /// offsetting adjustment handling, and provider totals.
        /// </summary>
        private readonly EPatientEditFlavor _eEditFlavor;

        /// <summary>
        /// Supplies every DAO, record set and the shared connection this class uses.
        /// </summary>
        private readonly IFamilyEditUnitOfWork _unitOfWork;

        public FamilyEditor(IFamilyEditUnitOfWork unitOfWork, EPatientEditFlavor flavor)
        {
            _unitOfWork = unitOfWork;
            _eEditFlavor = flavor;
        }
        
        /// <summary>
        /// The original family's guarantor, loaded by SplitFamily. Its ProvId1 and the record
        /// itself are read by the ledger passes, OffsettingAdjustments and the aging recalc, so a
        /// direct call to ChangeLedger depends on an earlier SplitFamily having set it.
        /// </summary>
        private IPatientInfoDao _sourceGuarRecDao;

        /// <summary>
        /// The new guarantor, loaded by SplitFamily. It supplies the destination provider id and is
        /// handed to OffsettingAdjustments.
        /// </summary>
        private IPatientInfoDao _destGuarRecDao;


        /// <summary>
        /// Alert type gathered while alerts move. PATALERT_UpdatePatientAlertFlagEx writes it onto
        /// a patient record and then resets it to NoAlert.
        /// </summary>
        private EPatientAlert _alertType;

        /// <summary>
        /// ProcLogOrder values for initial-balance and balance-forward rows. ChangeLedgerGuarator
        /// re-points the payment patient id of these rows.
        /// </summary>
        private const byte ORDER_INITIAL_BAL = 1;
        private const byte ORDER_BAL_FORWARD = 0;

        /// <summary>
        /// Family1 is the set moving under newGuarantorId. In the two-family mix flavor, family2 is
        /// moved the other way, to originalFamilyId. The method returns false at the first stage
        /// that fails and skips the stages after it.
        /// </summary>
        public bool SplitFamily(int newGuarantorId, int originalFamilyId, List<int> szFamily1MemberPatientIds, List<int> szFamily2MemberPatientIds,
            bool nonZeroOffsettingAdjustments, bool editingFamily1)
        {
            bool bRetVal = true;

            _editingFamily1 = editingFamily1;

            // Both guarantor records are kept in fields because ChangeLedgerForPatient,
            // OffsettingAdjustments and the aging recalc read them later.
            _sourceGuarRecDao = _unitOfWork.LoadPatientInfo(originalFamilyId);
            _destGuarRecDao = _unitOfWork.LoadPatientInfo(newGuarantorId);

            // FamilyProcLogRecords now holds the original family's transactions. The first ledger
            // pass reads them through PatientTransactions and AllFamilyTransactions.
            LoadTransactionData(originalFamilyId, _unitOfWork.Connection);

            // Each cluster holds the listed members plus its guarantor. The guarantor is loaded
            // separately when it is not in the list.
            FamilyCluster family1ToEdit = GetFamilyCluster(newGuarantorId, szFamily1MemberPatientIds);
            FamilyCluster family2ToEdit = GetFamilyCluster(originalFamilyId, szFamily2MemberPatientIds);

            // Flags the members who change family before any ledger work, on the patient objects
            // the clusters carry into the next stages.
            AdjustPatientMovement(newGuarantorId, family1ToEdit, originalFamilyId, family2ToEdit);

            // The outcome of this optional step is not checked. The original family's adjustment
            // records go to OffsettingAdjustments to be put in history before the ledgers change.
            if (nonZeroOffsettingAdjustments)
            {
                OffsettingAdjustments.PutOffsettingAdjustmentsInHistory(_unitOfWork.AdjustmentRec.GetByGuarId(originalFamilyId, _unitOfWork.Connection), _unitOfWork);
            }
            
            // First pass: family1 members move to newGuarantorId. The new guarantor's provider is
            // the destination and the original guarantor's provider is the source.
            _editingFamily1 = true;
            bRetVal = ChangeLedger(family1ToEdit,
                        _destGuarRecDao.ProvId1,
                        newGuarantorId,
                        _sourceGuarRecDao.ProvId1,
                        originalFamilyId);
            // Mix flavor only: the reverse move. ProvAmounts is emptied and the new guarantor's
            // transactions are reloaded, so that family2's entries under newGuarantorId are found.
            // Family2 then moves to originalFamilyId with the provider roles swapped.
            if (bRetVal &&
                _eEditFlavor == EPatientEditFlavor.keTwoFamilyMixPatientEdit)
            {
                ProvAmounts.Clear();
                _editingFamily1 = false;
                LoadTransactionData(newGuarantorId, _unitOfWork.Connection);
                bRetVal = ChangeLedger(family2ToEdit,
                                        _sourceGuarRecDao.ProvId1,
                                        originalFamilyId,
                                        _destGuarRecDao.ProvId1,
                                        newGuarantorId);
            }
            // Split only: the original guarantor's aging row is copied under the new guarantor.
            if (bRetVal && _eEditFlavor == EPatientEditFlavor.keFamilySplitPatientEdit)
            {
                bRetVal = ChangeFamilyAging(newGuarantorId, originalFamilyId);
            }
            if (bRetVal)
            {
                // Re-points patient records, alerts and contacts. Family2 goes through the same
                // step only in the mix flavor.
                bRetVal = ChangeFamilyForSpecificPatients(originalFamilyId, family1ToEdit);
                if (bRetVal && _eEditFlavor == EPatientEditFlavor.keTwoFamilyMixPatientEdit)
                {
                    bRetVal = ChangeFamilyForSpecificPatients(newGuarantorId, family2ToEdit);
                }
            }

            if (bRetVal)
            {
                // Only family1's payment plans are moved here.
                bRetVal = TransferPaymentPlansForFamilyEdit(family1ToEdit, newGuarantorId);
            }
            if (bRetVal)
            {
                // Each recalc is preceded by loading one family's transactions: the original
                // family's before the first call and the new guarantor's before the second. The
                // two guarantor records are passed in opposite order in the two calls.
                LoadTransactionData(originalFamilyId, _unitOfWork.Connection);
                bRetVal = UpdateAgingAndTotalsByRecalc(family1ToEdit.Guarantor, _sourceGuarRecDao);
                if (bRetVal)
                {
                    LoadTransactionData(newGuarantorId, _unitOfWork.Connection);
                    bRetVal = UpdateAgingAndTotalsByRecalc(
                                    _sourceGuarRecDao,
                                    family1ToEdit.Guarantor);
                }
            }

            if (bRetVal)
            {
                // The clusters are rebuilt from fresh loads, so the orphaned-link cleanup sees the
                // patients as stored after the move rather than the objects edited above.
                family1ToEdit = GetFamilyCluster(newGuarantorId, szFamily1MemberPatientIds);
                family2ToEdit = GetFamilyCluster(originalFamilyId, szFamily2MemberPatientIds);

                //TFS 98806 cleaning orphaned insured links
                bRetVal = ClearOrphanedInsuredLinksForFamilyEdit(family1ToEdit, family2ToEdit);
            }

            return bRetVal;
        }

        /// <summary>
        /// Pass-through to the unit of work, with the new guarantor first and the old one second;
        /// SplitFamily does not call it.
        /// </summary>
        internal bool UpdateOnlinePaymentQueue(int newGuarId, int oldGuarId)
        {
            return _unitOfWork.UpdateOnlinePaymentQueue(newGuarId, oldGuarId);
        }

        internal bool UpdateAccountSubmissions(int newGuarantorId, int oldGuarantorId)
        {
            return _unitOfWork.UpdateAccountSubmissions(newGuarantorId, oldGuarantorId);
        }

        /// <summary>
        /// Passes the destination guarantor first and guarId second to UpdateCreditCardTokenGuarId.
        /// </summary>
        internal bool UpdateCreditCardTokens(int destinationGuaratorId, int guarId)
        {
            return _unitOfWork.UpdateCreditCardTokenGuarId(destinationGuaratorId, guarId);
        }

        #region Orpaned Insured Links
        /// <summary>
        /// Runs the cleanup for both clusters even when the first one fails, then releases the
        /// helper with Clean. Any exception is written to the console and reported as false.
        /// </summary>
        private bool ClearOrphanedInsuredLinksForFamilyEdit(FamilyCluster family1, FamilyCluster family2)
        {
            bool bError = false;
            try
            {
                //Orphaned InsLinks cleanup for source and destination guarid
                OrpanedInsuredLinks orpanedInsuredLinks = new OrpanedInsuredLinks(_unitOfWork);

                if (!orpanedInsuredLinks.CleanUpOrpanedInsuredLinksForFamily(family1))
                {
                    bError = true;
                }

                if (!orpanedInsuredLinks.CleanUpOrpanedInsuredLinksForFamily(family2))
                {
                    bError = true;
                }
                orpanedInsuredLinks.Clean();           
            }
            catch (Exception ex)
            {
                bError = true;
                Console.WriteLine("Error Cleaning Orpaned Insured Links" + ex.Message);
            }
            return !bError;
        }
        #endregion

        /// <summary>
        /// Builds an AgingRecalc for this one call and cleans it up afterwards. In SplitFamily, the
        /// matching family's transactions are reloaded before each call.
        /// </summary>
        public bool UpdateAgingAndTotalsByRecalc(IPatientInfoDao destGuarantor,
            IPatientInfoDao sourceGuarantor)
        {
            AgingRecalc recalc = new AgingRecalc(_unitOfWork);
            var success = recalc.UpdateAgingAndTotalsByRecalc(
                                destGuarantor,
                                sourceGuarantor);
            recalc.Clean();
            return success;
        }

        /// <summary>
        /// Loads each listed patient and takes the one whose id equals guarId as the guarantor. If
        /// none matches, the guarantor is loaded on its own and stays out of the member list. An
        /// empty list gives a cluster with only that separately loaded guarantor, and a duplicated
        /// id loads and adds the patient twice.
        /// </summary>
        public FamilyCluster GetFamilyCluster(int guarId, List<int> szNewFamilyMemberPatientIds)
        {
            IPatientInfoDao newGuarantor = null;
            IPatientInfoDao patient = null;

            var newFamilyInfo = new List<IPatientInfoDao>();

            foreach (var patId in szNewFamilyMemberPatientIds)
            {
                patient = _unitOfWork.LoadPatientInfo(patId);
                if (patId == guarId)
                {
                    newGuarantor = patient;
                }

                newFamilyInfo.Add(patient);
            }

            if (newGuarantor == null)
            {
                newGuarantor = _unitOfWork.LoadPatientInfo(guarId);
            }

            return new FamilyCluster(newFamilyInfo, newGuarantor, _unitOfWork);
        }

        /// <summary>
        /// Returns the result of ChangeLedgerForFamilyMembers unchanged.
        /// </summary>
        public bool ChangeLedger(FamilyCluster familyInfo, string destGuarantorProvId, int DestGuarantorId, string sourceGuarantorProvId, int SourceGuarantorId)
        {
            bool bRetVal = true;

            if (!ChangeLedgerForFamilyMembers(familyInfo,
                                        destGuarantorProvId,
                                        DestGuarantorId,
                                        sourceGuarantorProvId,
                                        SourceGuarantorId))
            {
                bRetVal = false;
            }

            return bRetVal;
        }

        /// <summary>
        /// Handles the members in list order and stops at the first patient whose ledger change
        /// fails. Members after that patient are not processed.
        /// </summary>
        private bool ChangeLedgerForFamilyMembers(FamilyCluster familyInfo,
                                                string destGuarantorProvId,
                                                int destGuarantorId,
                                                string sourceGuarantorProvId,
                                                int sourceGuarantorId)
        {
            bool bRetVal = true;

            foreach (var patient in familyInfo.FamilyInfoList)
            {
                //When Guarantor goes to Other Patient make sure The Claims fetched are the destination family claims.
                if (patient.GuarId != destGuarantorId)
                {
                    // Fills AllPatientClaimRecords with this patient's claims for ChangeClaims to
                    // re-point.
                    _unitOfWork.LoadPatientClaims(patient.PatId);
                }
                else
                {
                    // A member already under the destination guarantor gets an empty claim set, so
                    // ChangeClaims changes nothing for it.
                    _unitOfWork.ClearAllPatientClaimRecords();
                }

                bRetVal = ChangeLedgerForPatient(patient,
                                            destGuarantorProvId,
                                            destGuarantorId,
                                            sourceGuarantorProvId,
                                            sourceGuarantorId);

                if (!bRetVal)
                {
                    break;
                }
            }
            return bRetVal;
        }

        /// <summary>
        /// bRetVal records failure here and is returned inverted, and all four steps run even after
        /// one fails. The order matters: the ledger passes fill ProvAmounts and
        /// _providerAgingTotals, which the offsetting adjustments and the provider totals then use.
        /// </summary>
        private bool ChangeLedgerForPatient(IPatientInfoDao patient,
                                            string destGuarantorProvId,
                                            int destGuarantorId,
                                            string sourceGuarantorProvId,
                                            int sourceGuarantorId)
        {
            bool bRetVal = false;
            // Both accumulators start empty, so the amounts applied below belong to this patient
            // only.
            ProvAmounts.Clear();
            _providerAgingTotals = new ProviderAgingTotals();

            if (!ChangeLedgerEntries(patient, destGuarantorId, sourceGuarantorId))
            {
                bRetVal = true;
            }

            if (!ChangeClaims(destGuarantorId))
            {
                bRetVal = true;
            }

            // Receives the per-provider amounts and both guarantor records. _editingFamily1 tells
            // it which family pass is running.
            OffsettingAdjustments offsetAdjust = new OffsettingAdjustments(_eEditFlavor,
                                                                            ProvAmounts,
                                                                            _sourceGuarRecDao,
                                                                            _destGuarRecDao,
                                                                            _unitOfWork);
            if (!offsetAdjust.CreateChangeAdjAll(patient, _editingFamily1))
            {
                bRetVal = true;
            }
            offsetAdjust.Clean();

            if (!UpdateProviderAgingTotals(destGuarantorProvId, sourceGuarantorProvId))
            {
                bRetVal = true;
            }

            return !bRetVal;
        }

        /// <summary>
        /// Fills FamilyProcLogRecords with the given family's balance data. A failure is only
        /// written to the console, so the next steps work with whatever the record set then holds.
        /// </summary>
        private void LoadTransactionData(int SourceGuarantorId, IConnection con)
        {
            try
            { 
                _unitOfWork.FamilyProcLogRecords.LoadFamilyBalance(SourceGuarantorId, con);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error Loading Family Edit data" + ex.Message);
            }
        }
        
        /// <summary>
        /// Only the new-head-of-house and split flavors copy aging; other flavors return true
        /// without writing. A loaded row with GuarantorId 0 is treated as absent, and nothing is
        /// inserted for it.
        /// </summary>
        public bool ChangeFamilyAging(int destGuarantorId, int sourceGuarantorId)
        {
            bool bRetVal = true;

            if (_eEditFlavor == EPatientEditFlavor.keNewHeadOfHousePatientEdit ||
                _eEditFlavor == EPatientEditFlavor.keFamilySplitPatientEdit)
            {
                var orig = _unitOfWork.AgingRecord.LoadAgingRec(sourceGuarantorId, _unitOfWork.Connection);
                if (orig.GuarantorId != 0)
                {
                    // The inserted copy carries the original aging amounts to the destination,
                    // with the last patient and insurance payment amounts set to zero and their
                    // dates set to DateTime.MinValue.
                    var copy = orig.Clone();
                    copy.LastPayAmount = decimal.Zero;
                    copy.LastInsPayAmount = decimal.Zero;
                    copy.LastInsPayDate = DateTime.MinValue;
                    copy.LastPayDate = DateTime.MinValue;
                    copy.GuarantorId = destGuarantorId;
                    bRetVal = copy.InsertRecord(_unitOfWork.Connection);
                }
            }

            return bRetVal;
        }

        //This function will take into account the altered guarantor.
        public bool ChangeFamilyForSpecificPatients(int sourceGuarantorId,
                                                    FamilyCluster familyInfo)
        {
            // oldGuarantor is the cluster's guarantor, and newGuarantor is a record created for
            // sourceGuarantorId. Every member passes through ChangePatientBiz.ChangePatientsFamily
            // with these two records. bRetVal records failure and is returned inverted.
            var lstPatId = new List<int>();
            bool bRetVal = false;

            IPatientInfoDao oldGuarantor = familyInfo.Guarantor;

            // Built from sourceGuarantorId, not from the cluster, so from here on newGuarantor
            // stands for that id.
            IPatientInfoDao newGuarantor = oldGuarantor.CreatePatientInfoDao(sourceGuarantorId);

            // When this family is split, we need to get a unique addrid for 
            // the new guarantor, since this is no longer the same family!
            if (_eEditFlavor == EPatientEditFlavor.keFamilySplitPatientEdit)
            {
                // Argument order: the cluster guarantor is the destination that may receive a
                // fresh address, and newGuarantor is the source it is compared with.
                AssignDestGuarantorDupeAddress(oldGuarantor, newGuarantor);
            }
            
            // Need to do the BridaTo Family Guarantor update first!
            if (!ChangeGuarantorForBridaToFamily(familyInfo, familyInfo.GuarID, sourceGuarantorId))
            {
                bRetVal = true;
            }
            // Each member gets its own ChangePatientBiz. Ids are listed for the alert move and
            // contact copy when the member's GuarId, as loaded, differs from the cluster's GuarID.
            foreach (var patient in familyInfo.FamilyInfoList)
            {
                if (patient.GuarId != familyInfo.GuarID)
                {
                    lstPatId.Add(patient.PatId);
                }

                ChangePatientBiz changePatientBiz = new ChangePatientBiz(_unitOfWork);
                changePatientBiz.ChangePatientsFamily(patient,
                        oldGuarantor,
                        newGuarantor);
            }

            // In a split, the cluster guarantor is passed through the change as well and is always
            // listed, so its alerts and contacts are handled even if it was not among the members.
            if (_eEditFlavor == EPatientEditFlavor.keFamilySplitPatientEdit)
            {
                ChangePatientBiz changePatientBiz = new ChangePatientBiz(_unitOfWork);
                changePatientBiz.ChangePatientsFamily(oldGuarantor,
                        oldGuarantor,
                        newGuarantor);
                lstPatId.Add(oldGuarantor.PatId);

            }

            if (lstPatId.Count > 0)
            {
                // newGuarantor's id fills PATALERT_MovePatients' first parameter, so alerts are
                // read under sourceGuarantorId and moved to the cluster guarantor. Contacts are
                // copied for each listed id only when that call reports success.
                bRetVal = !PATALERT_MovePatients(newGuarantor.PatId, oldGuarantor.PatId, lstPatId);
                if (!bRetVal)
                {
                    foreach (var iPatId in lstPatId)
                    {
                        _unitOfWork.EntityLinkRecordDao.CopyContactToNewFamily(
                            iPatId,
                            newGuarantor.PatId,
                            oldGuarantor.PatId,
                            _unitOfWork.Connection);
                    }
                }
            }

            return !bRetVal;
        }

        #region Patient Alert
        /// <summary>
        ///  Move all patients in lPatIds with the patient alert to the new guarantor.
        ///  Patient alerts that contain only patients in lPatIds will be moved, while 
        /// patient alerts with some patients in lPatIds and others not will be copied.
        /// </summary>
        /// <param name="lOldGuarId"></param>
        /// <param name="lNewGuarId"></param>
        /// <param name="lPatIds"></param>
        /// <returns></returns>
        private bool PATALERT_MovePatients(int lOldGuarId, int lNewGuarId, List<int> lPatIds)
        {
            // Alerts are read under the first argument. Partial-family alerts go to
            // MovePartialFamilyPatAlert. A single-patient alert moves when its patient is listed,
            // and other alert types stay. Every listed patient's alert flag is rewritten
            // afterwards, and the method returns true whenever it completes.
            bool bRetVal = true;
            List<IPatientAlertsRecordDao> lPatAlertsRec = _unitOfWork.PatientAlertsRecordDao.LoadPatientAlertRecords(lOldGuarId);

            foreach (var patAlertsRec in lPatAlertsRec)
            {
                if (patAlertsRec.AlertType == EPatientAlertType.PartialFamily)
                {
                    MovePartialFamilyPatAlert(patAlertsRec, lPatIds, lNewGuarId);
                    continue;
                }

                if (patAlertsRec.AlertType != EPatientAlertType.Patient)
                {
                    continue;
                }

                foreach (var patId in lPatIds)
                {
                    if (patAlertsRec.PatId != patId)
                    {
                        continue;
                    }

                    // Folds this alert's appointment symbol into the running _alertType, which
                    // PATALERT_UpdatePatientAlertFlagEx later writes.
                    _alertType = GetAlertType(patAlertsRec.Apptsymbol, _alertType);

                    patAlertsRec.GuarId = lNewGuarId;
                    patAlertsRec.UpdateRecord(_unitOfWork.Connection);
                    // A Patient alert carries one PatId, so the search stops at the first match.
                    break;
                }
            }

            // Runs after all alerts have moved, so each flag reflects the patient's final alerts.
            foreach (var patId in lPatIds)
            {
                PATALERT_UpdatePatientAlertFlagEx(patId);
            }

            return bRetVal;
        }

        private bool MovePartialFamilyPatAlert(IPatientAlertsRecordDao pPatAlertsRec, List<int> lPatIds, int lNewGuarId)
        {
            // Counts the alert's links: lNewCount in total, lFoundCount for moving patients and
            // lNotFound for staying ones. If all are moving, which includes an alert with no links
            // since 0 equals 0, the alert and its links move. If none are moving, nothing changes.
            // A mix copies the alert to the new guarantor, moving links join the copy, and staying
            // links keep the original.
            int lNotFound = 0;

            int lFoundCount = 0;

            int lNewCount = 0;

            bool bRetVal = true;
            int lNewAlertPatId = 0;
            int lAlertPatId = 0;

            List<IPatAlertLinkDao> lPatAlertLinkRec = _unitOfWork.PatAlertLinkDao.LoadPatientAlertLinkRecords(pPatAlertsRec.AlertId);

            foreach (var patAlertLinkRec in lPatAlertLinkRec)
            {
                lNewCount += 1;
                if (lPatIds.Contains(patAlertLinkRec.PatId))
                {
                    lFoundCount += 1;
                }
                else
                {
                    lNotFound += 1;
                }
            }

            if (lFoundCount == lNewCount)
            {
                _alertType = GetAlertType(pPatAlertsRec.Apptsymbol, _alertType);

                pPatAlertsRec.GuarId = lNewGuarId;
                pPatAlertsRec.UpdateRecord(_unitOfWork.Connection);

                foreach (var patAlertLinkRec in lPatAlertLinkRec)
                {
                    patAlertLinkRec.GuarId = lNewGuarId;
                    patAlertLinkRec.UpdateRecord(_unitOfWork.Connection);
                }
            }
            else
            {
                if (lNotFound != lNewCount)  // We can't copy if all members are changing.
                {
                    var oNewPatAlertsRec = CopyPatAlert(pPatAlertsRec, lNewGuarId);
                    // CopyPatAlert sets the copy's PatId to the new guarantor id, so this check
                    // fails only for a null copy or a zero guarantor id.
                    if ((oNewPatAlertsRec != null) && (oNewPatAlertsRec.PatId != 0))
                    {
                        foreach (var patAlertLinkRec in lPatAlertLinkRec)
                        {
                            if (lPatIds.Contains(patAlertLinkRec.PatId))
                            {
                                // A side left with one patient loses its link, and its alert
                                // becomes a Patient alert for that patient. Example with links A,
                                // B and C: moving A gives found 1 and not found 2, so A's link is
                                // deleted and the copy becomes A's Patient alert. Moving A and B
                                // instead relinks both to the copy, deletes C's link and turns the
                                // original into C's Patient alert.
                                if (lFoundCount == 1)
                                {
                                    _alertType = GetAlertType(oNewPatAlertsRec.Apptsymbol, _alertType);
                                    lNewAlertPatId = patAlertLinkRec.PatId;
                                    patAlertLinkRec.Delete(_unitOfWork.Connection);
                                }
                                else
                                {
                                    patAlertLinkRec.AlertuId = oNewPatAlertsRec.AlertId;
                                    patAlertLinkRec.GuarId = lNewGuarId;
                                    patAlertLinkRec.UpdateRecord(_unitOfWork.Connection);
                                }
                            }
                            else
                            {
                                if (lNotFound == 1)
                                {
                                    lAlertPatId = patAlertLinkRec.PatId;
                                    patAlertLinkRec.Delete(_unitOfWork.Connection);
                                }
                            }
                        }

                        if (lFoundCount == 1)
                        {
                            oNewPatAlertsRec.AlertType = EPatientAlertType.Patient;
                            oNewPatAlertsRec.PatId = lNewAlertPatId;
                            oNewPatAlertsRec.UpdateRecord(_unitOfWork.Connection);
                        }

                        if (lNotFound == 1)
                        {
                            pPatAlertsRec.AlertType = EPatientAlertType.Patient;
                            pPatAlertsRec.PatId = lAlertPatId;
                            pPatAlertsRec.UpdateRecord(_unitOfWork.Connection);
                        }
                    }
                }
            }
            SetAlertType(_alertType);
            return bRetVal;
        }

        /// <summary>
        /// Inserts a copy of the alert under the new guarantor, with AlertId cleared to 0 and PatId
        /// set to the guarantor id until the caller retypes it. A non-empty note of the old alert
        /// is duplicated, with NoteId set to the copy's AlertId as it stands after the insert.
        /// </summary>
        private IPatientAlertsRecordDao CopyPatAlert(IPatientAlertsRecordDao pPatAlertsRec, int lNewGuarId)
        {
            int lOldAlertId;

            var oNewPatAlertRec = pPatAlertsRec.GetCopyOfPatientAlertsRecord();

            // The old id is kept before it is cleared, because the original note is looked up by
            // it.
            lOldAlertId = oNewPatAlertRec.AlertId;

            oNewPatAlertRec.AlertId = 0;
            oNewPatAlertRec.GuarId = lNewGuarId;
            oNewPatAlertRec.PatId = lNewGuarId;
            oNewPatAlertRec.InsertRecord(_unitOfWork.Connection);

            IPatientAlertNoteRecordDao oPatAlertNoteRec = _unitOfWork.PatientAlertNoteRecordDao;
            oPatAlertNoteRec.LoadPatientAlertNoteRecord(lOldAlertId, _unitOfWork.Connection);

            if ((oPatAlertNoteRec.Text != null) && (oPatAlertNoteRec.Text.Length > 0))
            {
                var oNewPatAlertNoteRec = oPatAlertNoteRec.NewPatientAlertNoteRecord();
                oNewPatAlertNoteRec.NoteId = oNewPatAlertRec.AlertId;
                oNewPatAlertNoteRec.Insert(_unitOfWork.Connection);
            }

            return oNewPatAlertRec;
        }
        #endregion

        /// <summary>
        /// Delegates to a WebPatientBiz built with the same unit of work and flavor.
        /// ChangeFamilyForSpecificPatients calls it before any member is re-pointed.
        /// </summary>
        private bool ChangeGuarantorForBridaToFamily(FamilyCluster family,
                                                            int DestGuarantorId,
                                                            int SourceGuarantorId)
        {
            WebPatientBiz webPatient = new WebPatientBiz(_unitOfWork, _eEditFlavor);
            return webPatient.ChangeGuarantorForBridaToFamily(family, DestGuarantorId, SourceGuarantorId);
        }

        // When this family is split, we need to get a unique addrid for 
        // the new guarantor, since this is no longer the same family!
        public bool AssignDestGuarantorDupeAddress(IPatientInfoDao pDestGuarantor, IPatientInfoDao pSourceGuarantor)
        {
            // Acts only when both guarantors share an AddressId. The shared row's PtrCount is
            // reset to the number of patients actually using that id and reduced by one. The row
            // is deleted at zero or below and updated otherwise. Example: stored count 5, 3
            // patients use the id, so the count becomes 3, then 2, and the row is updated.
            bool bRetVal = false;

            if (pSourceGuarantor.AddressId == pDestGuarantor.AddressId)
            { 
                //if addrids are the same they must be pointing to the same address record.
                //  let's fix this issue.
                IAddressRecDao destGuarAddress = _unitOfWork.AddressRecord;
                destGuarAddress.LoadAddressRec(pSourceGuarantor.AddressId, _unitOfWork.Connection);

                byte tmpCount = (byte)destGuarAddress.NumberOfPatientsWithAddressId(pSourceGuarantor.AddressId, _unitOfWork.Connection);
                if (tmpCount != destGuarAddress.PtrCount)
                {
                    destGuarAddress.PtrCount = tmpCount;
                }

                destGuarAddress.PtrCount -= 1;

                if (destGuarAddress.PtrCount <= 0)
                {
                    destGuarAddress.Delete(_unitOfWork.Connection);
                }
                else
                {
                    destGuarAddress.UpdateRecord(_unitOfWork.Connection);
                }

                // Create a new unused address record for the destination guarantor
                destGuarAddress.PtrCount = 1;
                // The loaded address fields are kept, and only the id and the count are reset
                // before the insert.
                destGuarAddress.AddressRecId = 0;
                destGuarAddress.Insert(_unitOfWork.Connection);

                // Change the dest guarantor to the new address!
                IPatientRecDao destGuarRec = _unitOfWork.GetNewPatientRecord(pDestGuarantor.PatId, _unitOfWork.Connection);
                destGuarRec.AddressId = destGuarAddress.AddressRecId;
                destGuarRec.UpdateRecord(_unitOfWork.Connection);
            }

            return bRetVal;
        }

        /// <summary>
        /// retVal records failure and is returned inverted. A patient already under the destination
        /// returns true at once. Otherwise each of the patient's transactions under its current
        /// guarantor feeds the accumulators and is re-pointed, stopping at the first failed entry.
        /// Payments are handled afterwards even after such a stop, and any exception gives false.
        /// </summary>
        private bool ChangeLedgerEntries(IPatientInfoDao patient, int destGuarantorId,
                                        int sourceGuarantorId)
        {
            bool retVal = false;

            try
            {
                if (patient.GuarId == destGuarantorId)
                {
                    return true;  // Patient is already Guarantor
                }

                // The amounts are gathered before ChangeLedgerGuarator, which can set History on
                // the entry and so change what GatherSpecialAdjustmentInfo counts.
                foreach (var ledgerImage in _unitOfWork.FamilyProcLogRecords.PatientTransactions(patient.GuarId, patient.PatId, _unitOfWork.Connection))
                {
                    GatherSpecialAdjustmentInfo(ledgerImage);

                    _providerAgingTotals.AddProcedure(ledgerImage);
                    retVal = !ChangeLedgerGuarator(ledgerImage, patient.PatId, destGuarantorId, sourceGuarantorId);
                    if (retVal)
                    {
                        break;
                    }
                }
                if (!ChangeLedgerPayments(patient, destGuarantorId, sourceGuarantorId))
                {
                    retVal = true;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Unable to update ledger Entries. " + ex.Message);
                retVal = true;
            }
            return !retVal;
        }

        /// <summary>
        /// Scans the whole loaded family transaction set, not just the patient's own entries. It
        /// picks financial rows whose payment/adjustment patient is this patient, plus every
        /// special adjustment in the new-head-of-house flavor. True comes back when nothing
        /// matches, and any exception gives false.
        /// </summary>
        public bool ChangeLedgerPayments(IPatientInfoDao Patient,
                                    int DestGuarantorId,
                                    int SourceGuarantorId)
        {
            var success = true;

            //If the patient is the guarantor we don't have anything to do.
            if (Patient.GuarId == DestGuarantorId)
            {
                return true;
            }

            try
            {
                foreach (var ledgerImage in _unitOfWork.FamilyProcLogRecords.AllFamilyTransactions)
                {
                    if ((ledgerImage.Pay_Adj_PatientID == Patient.PatId &&
                            ledgerImage.ChartStatus == EChartStatus.Financial) ||
                        (_eEditFlavor == EPatientEditFlavor.keNewHeadOfHousePatientEdit &&
                            ledgerImage.ProcLogClass == EProcLogClass.SpecialAdjustment))
                    {
                        // As in ChangeLedgerEntries, each matched row feeds the accumulators
                        // before its guarantor changes.
                        GatherSpecialAdjustmentInfo(ledgerImage);

                        _providerAgingTotals.AddProcedure(ledgerImage);
                        success = ChangeLedgerGuarator(
                            ledgerImage, Patient.PatId, DestGuarantorId, SourceGuarantorId);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Unable to update ledger payments. " + ex.Message);
                success = false;
            }

            return success;
        }
        /// <summary>
        /// Works on the claim set prepared by ChangeLedgerForFamilyMembers. The result is that of
        /// the last write made, and true when no write was needed.
        /// </summary>
        private bool ChangeClaims(int destGuarantorId)
        {
            bool bRetVal = true;
            try
            {   
                foreach (var ledgerImage in _unitOfWork.AllPatientClaimRecords)
                {
                    if (destGuarantorId == 0)
                    {
                        // BSP: 74411 - if the family is deleted, we should delete the claims as well.
                        bRetVal = ledgerImage.Delete(_unitOfWork.Connection);
                    }
                    else if (ledgerImage.GuarId != destGuarantorId)
                    {
                        // Claims already under the destination are left untouched, so running this
                        // again writes nothing.
                        ledgerImage.GuarId = destGuarantorId;
                        bRetVal = ledgerImage.Update(_unitOfWork.Connection);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Unable to update claims for patient. " + ex.Message);
                bRetVal = false;
            }
            return bRetVal;
        }

        /// <summary>
        /// Sums the patient's history amounts (completed procedures and ledger entries) per
        /// provider, and the offsetting adjustment builder reverses them. Only history entries
        /// count; head-of-house and merge edits skip this. For deletes every entry counts.
        /// ForgiveAll adjustments are skipped.
        /// </summary>
        public void GatherSpecialAdjustmentInfo(IProcLogRecFamEdit ledgerImage)
        {
            if (!ledgerImage.History ||
                _eEditFlavor == EPatientEditFlavor.keNewHeadOfHousePatientEdit ||
                _eEditFlavor == EPatientEditFlavor.keFamilyMergePatientEdit)
            {
                return;
            }

            // Example: in a delete flavor, a history Completed entry of 120 for provider P adds
            // 120 to P in ProvAmounts. In a split, a history Financial special adjustment adds
            // nothing.
            if ((ledgerImage.ChartStatus == EChartStatus.Completed || ledgerImage.ChartStatus == EChartStatus.Financial))
            {
                // TFS 71814
                if (_eEditFlavor == EPatientEditFlavor.keDeletePatient ||
                    _eEditFlavor == EPatientEditFlavor.keDeleteFamily)
                {
                    ProvAmounts.AddAdjustment(ledgerImage.ProviderId, ledgerImage.Amount);
                    return;
                }

                if (ledgerImage.ChartStatus == EChartStatus.Financial &&
                    IsASpecialAdjustment(ledgerImage))
                {
                    return;
                }

                if (ledgerImage.ProcLogClass == EProcLogClass.Adjustment &&
                    ledgerImage.AdjustmentFlag == 1 &&
                    !ledgerImage.History)
                {
                    return;
                }
                    
                ProvAmounts.AddAdjustment(ledgerImage.ProviderId, ledgerImage.Amount);
            }
        }

        /// <summary>
        /// True only for the SpecialAdjustment class; GatherSpecialAdjustmentInfo uses it to keep
        /// those rows out of ProvAmounts.
        /// </summary>
        public bool IsASpecialAdjustment(IProcLogRecFamEdit ledgerImage)
        {
            if (ledgerImage.ProcLogClass == EProcLogClass.SpecialAdjustment)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Rows already under the destination are left alone and count as success. Financial rows
        /// get class-specific patient-id changes first, and other rows only change GuarId. Any
        /// exception is written to the console and gives false.
        /// </summary>
        public bool ChangeLedgerGuarator(IProcLogRecFamEdit ledgerImage, int patientId,
                                        int destGuarantorId, int sourceGuarantorId)
        {
            bool bRetVal = true;
            bool bProceed = true;
            try
            {
                if (ledgerImage.GuarId != destGuarantorId)
                {
                    if (ledgerImage.ChartStatus == EChartStatus.Financial)
                    {
                        switch (ledgerImage.ProcLogClass)
                        {
                            // Procedure rows keep their patient and only change guarantor.
                            case EProcLogClass.Procedure:
                                break;
                            case EProcLogClass.PayBook://Payment
                            case EProcLogClass.Payment:
                                // The destination guarantor becomes the paying patient, and the
                                // row's patient moves only if it was the source guarantor.
                                ledgerImage.Pay_Adj_PatientID = destGuarantorId;
                                if (ledgerImage.PatId == sourceGuarantorId)
                                {
                                    ledgerImage.PatId = destGuarantorId;
                                }
                                break;
                            case EProcLogClass.BalanceForward:
                                // Balance rows always change patient. Their payment patient id is
                                // re-pointed only for the two ordered kinds, and only when it is
                                // set.
                                if (ledgerImage.ProcLogOrder == ORDER_INITIAL_BAL || ledgerImage.ProcLogOrder == ORDER_BAL_FORWARD)
                                {
                                    //Handle Payment Related Balane entries
                                    if (ledgerImage.Pay_Adj_PatientID != 0)
                                    {
                                        ledgerImage.Pay_Adj_PatientID = destGuarantorId;
                                    }
                                }
                                ledgerImage.PatId = destGuarantorId;
                                break;
                            case EProcLogClass.Adjustment://Regular Adjustment
                            case EProcLogClass.Insurance://Regular Adjustmen
                                if (ledgerImage.PatId == sourceGuarantorId)
                                {
                                    ledgerImage.PatId = destGuarantorId;
                                }

                                if (ledgerImage.AdjustmentFlag == 1 && 
                                    !ledgerImage.History && OffsettingAdjustments.OffsettingAdjustmentShouldBePutInHistory(
                                        ledgerImage.ProcedureId, ledgerImage.Date, _unitOfWork))
                                {
                                    // Patient Summary would get very very confused if an offsetting adjustement 
                                    // stays in current status after all entitylinks got deleted. Fix it here - TFS 63460.
                                    ledgerImage.History = true;
                                }

                                //Do not handle Offsetting Adjustments for Merge as the data gets merge by eProcLogClass.
                                if (_eEditFlavor == EPatientEditFlavor.keFamilyMergePatientEdit)
                                {
                                    break;
                                }
                                
                                // Decides whether this adjustment may change guarantor; see
                                // ChangeOffsettingAdjustmentGuarId.
                                bProceed = ChangeOffsettingAdjustmentGuarId(ledgerImage, patientId, destGuarantorId, sourceGuarantorId);
                                break;
                            // Special adjustments return early without saving, except rows under
                            // the source guarantor in head-of-house and merge edits, which fall
                            // through to the GuarId change.
                            case EProcLogClass.SpecialAdjustment:
                                //Handle Spacial adjustment- new headofhouse
                                if (_eEditFlavor != EPatientEditFlavor.keNewHeadOfHousePatientEdit &&
                                    _eEditFlavor != EPatientEditFlavor.keFamilyMergePatientEdit)
                                {
                                    //No need to break -> As nothing to do.
                                    return true;
                                }
                                else
                                {
                                    if (ledgerImage.GuarId != sourceGuarantorId)
                                    {
                                        return true;
                                    }
                                }
                                break;
                            default:
                                // Any other financial class moves its patient to the destination
                                // outright.
                                ledgerImage.PatId = destGuarantorId;
                                break;
                        }
                    }

                    if (bProceed)
                    {
                        ledgerImage.GuarId = destGuarantorId;
                    }
                    // Saved even when bProceed kept the old GuarId, so patient-id and History
                    // changes are still written.
                    bRetVal = ledgerImage.Update(_unitOfWork.Connection);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("error in ChangeLedgerGuarator " + ex.Message);
                bRetVal = false;
            }
            return bRetVal;
        }

        /// <summary>
        /// Returns false, which keeps the row's GuarId, only for this patient's offsetting
        /// adjustment with flag 1 whose currently linked adjustments include records under both the
        /// destination and the source. In that case the row's patient is set to its own GuarId.
        /// Every other row returns true.
        /// </summary>
        public bool ChangeOffsettingAdjustmentGuarId(IProcLogRecFamEdit ledgerImage,
                                                int patientId,
                                                int destGuarantorId,
                                                int sourceGuarantorId)
        {
            var result = false;
            if (ledgerImage.PatId == patientId &&
                ledgerImage.AdjustmentFlag == 1 &&
                ledgerImage.IsOffsettingAdjustment)
            {
                // Loads the adjustments now linked to the row's procedure, to see which guarantors
                // they sit under.
                var linkIds = _unitOfWork.EntityLinkRecordDao.GetCurrentEntityLinks(ledgerImage.ProcedureId);
                var adjustments = _unitOfWork.AdjustmentRec.GetByAdjustmentIdList(linkIds);

                if (adjustments.Any(x => x.GuarId == destGuarantorId) &&
                    adjustments.Any(x => x.GuarId == sourceGuarantorId))
                {
                    ledgerImage.PatId = ledgerImage.GuarId;
                    result = true;
                }
            }
            return !result;
        }

        /// <summary>
        /// Moves aged amounts between provider totals only for split and swap edits, and only when
        /// the two guarantors' providers differ. With the same provider the subtraction and
        /// addition would cancel. The accumulated totals are reset per patient in
        /// ChangeLedgerForPatient, so each call applies only that patient's amounts.
        /// </summary>
        private bool UpdateProviderAgingTotals(string destGuarantorProvId,
                string sourceGuarantorProvId)
        {
            // Example: with source provider A and destination B, a patient whose Current is 40
            // lowers A's Rec_0 by 40 and raises B's by 40. The source totals are written before
            // the destination totals are loaded from the TotalsRecord property again.
            bool bRetVal = true;

            if (!_providerAgingTotals.IsClear())
            {
                // Provider Split should not move from one family to the
                // same provider, since the totals are by family.
                if (_eEditFlavor == EPatientEditFlavor.keFamilySplitPatientEdit ||
                    _eEditFlavor == EPatientEditFlavor.keTwoFamilyMixPatientEdit)
                {
                    if (!string.Equals(destGuarantorProvId, sourceGuarantorProvId))
                    {
                        var totals = _unitOfWork.TotalsRecord;
                        totals.LoadTotalsRec(sourceGuarantorProvId, _unitOfWork.Connection);

                        ApplyAgingToTotals(totals, _providerAgingTotals, false);

                        totals.UpdateRecord(_unitOfWork.Connection);

                        totals = _unitOfWork.TotalsRecord;
                        totals.LoadTotalsRec(destGuarantorProvId, _unitOfWork.Connection);
                        ApplyAgingToTotals(totals, _providerAgingTotals, true);
                        totals.UpdateRecord(_unitOfWork.Connection);
                    }
                }
            }

            return bRetVal;
        }

        /// <summary>
        /// Each bucket is added or subtracted: Current to Rec_0, Aging0To30 to Rec_30, Aging31To60
        /// to Rec_60, Aging61To90 to Rec_90 and AgingOver90 to Rec120. A negative Current also
        /// moves its absolute value in CurrentCreditBalance. For example, Current -25 adds 25
        /// credit on the destination and removes 25 on the source, while Rec_0 changes by -25 and
        /// +25.
        /// </summary>
        private void ApplyAgingToTotals(ITotalsRecordDao totalsRec, ProviderAgingTotals agingData, bool bIncrement)
        {
            if (bIncrement)
            {
                totalsRec.Rec_0 += agingData.Current;
                if (agingData.Current < 0)
                {
                    totalsRec.CurrentCreditBalance += Math.Abs(agingData.Current);
                }
                totalsRec.Rec_30 += agingData.Aging0To30;
                totalsRec.Rec_60 += agingData.Aging31To60;
                totalsRec.Rec_90 += agingData.Aging61To90;
                totalsRec.Rec120 += agingData.AgingOver90;
            }
            else
            {
                totalsRec.Rec_0 -= agingData.Current;
                if (agingData.Current < 0)
                {
                    totalsRec.CurrentCreditBalance -= Math.Abs(agingData.Current);
                }
                totalsRec.Rec_30 -= agingData.Aging0To30;
                totalsRec.Rec_60 -= agingData.Aging31To60;
                totalsRec.Rec_90 -= agingData.Aging61To90;
                totalsRec.Rec120 -= agingData.AgingOver90;
            }
        }
        /// <summary>
        /// A nonzero appointment symbol gives ApptBookAlert. Otherwise an ApptBookAlert already
        /// gathered is kept, and anything else becomes GeneralAlert. Example: NoAlert with symbol 0
        /// gives GeneralAlert, and a later symbol 3 raises it to ApptBookAlert, which no later
        /// alert lowers.
        /// </summary>
        private EPatientAlert GetAlertType(int apptSymbol, EPatientAlert alertType)
        {
            // Determine proper alert type

            if (apptSymbol != 0)
            {
                return EPatientAlert.ApptBookAlert;
            }

            return alertType != EPatientAlert.ApptBookAlert ? EPatientAlert.GeneralAlert : alertType;
        }
        private void SetAlertType(EPatientAlert alertType)
        {
            _alertType = alertType;
        }
        /// <summary>
        /// If an alert type was gathered, it is written to this patient and reset, so only the
        /// first patient processed after a move receives it. Otherwise the flag is recomputed from
        /// the patient's own alerts under its current GuarId.
        /// </summary>
        private void PATALERT_UpdatePatientAlertFlagEx(int patId)
        {
            var patRec = _unitOfWork.GetNewPatientRecord(patId, _unitOfWork.Connection);

            if (_alertType != EPatientAlert.NoAlert)
            {
                patRec.PatientAlert = _alertType;
                _alertType = EPatientAlert.NoAlert;
            }
            else
            {
                patRec.PatientAlert = GetAlertFlag(patRec.GuarId, patRec.PatId);
            }

            patRec.UpdateRecord(_unitOfWork.Connection);
        }

        /// <summary>
        /// Looks only at Patient-type alerts for lPatId under lGuarId. None gives NoAlert and any
        /// gives GeneralAlert. The first alert with a positive appointment symbol gives
        /// ApptBookAlert and ends the search.
        /// </summary>
        private EPatientAlert GetAlertFlag(int lGuarId, int lPatId)
        {
            EPatientAlert lRetVal = EPatientAlert.NoAlert;
            List<IPatientAlertsRecordDao> lPatAlertsRec = _unitOfWork.PatientAlertsRecordDao.LoadPatientAlertRecords(lGuarId);
            foreach (var patAlertsRec in lPatAlertsRec)
            {
                if ((patAlertsRec.PatId == lPatId) && (patAlertsRec.AlertType == EPatientAlertType.Patient))
                {
                    lRetVal = EPatientAlert.GeneralAlert;
                    if (patAlertsRec.Apptsymbol > 0)
                    {
                        lRetVal = EPatientAlert.ApptBookAlert;
                        break;
                    }
                }
            }
            return lRetVal;
        }
        /// <summary>
        /// Just moves all payment plans for the members of the family.
        /// </summary>
        /// <param name="theFamily"></param>
        /// <param name="destGuarId"></param>
        public bool TransferPaymentPlansForFamilyEdit(FamilyCluster theFamily, int destGuarId)
        {
            // Every member's plans are pointed at the cluster's GuarID, and then the guarantor's
            // own plans at destGuarId. All patients are tried even after a failure, and false is
            // returned if any failed.
            bool hasProblem = false;
            foreach (var patientInfo in theFamily.FamilyInfoList)
            {
                if (!ChangePatientsPayPlans(patientInfo.PatId, theFamily.GuarID))
                {
                    hasProblem = true;
                }
            }

            // The guarantor's plans are handled last, so if it is also a member its plans end up
            // under destGuarId.
            if (!ChangePatientsPayPlans(theFamily.Guarantor.PatId, destGuarId))
            {
                hasProblem = true;
            }
            return !hasProblem;
        }

        /// <summary>
        /// This function updates the guarantor for a patient's payment plan
        /// </summary>
        /// <param name="patientId"></param>
        /// <param name="newGuarId"></param>
        /// <returns></returns>
        private bool ChangePatientsPayPlans(int patientId, int newGuarID)
        {
            // Plans already under newGuarID are skipped, and the loop stops at the first plan
            // whose update fails.
            bool hasProblem = false;
            foreach (var paymentPlan in _unitOfWork.PayPlanRecordDao.GetPayPlanRecords(patientId, _unitOfWork.Connection))
            {
                // Don't non-ops store the patientId in this table. So we don't need to change that.
                if (paymentPlan.GuarId != newGuarID)
                {
                    paymentPlan.GuarId = newGuarID;
                    hasProblem = !paymentPlan.Update(_unitOfWork.Connection);
                }

                if (hasProblem)
                {
                    break;
                }
            }
            return !hasProblem;
        }


        /// <summary>
        /// Sets the IsMovingFromFam1ToFam2 flag for all patients that are being moved from the original family into a new family
        /// </summary>
        /// <param name="Guar1Id">Family1 Guarantor Id</param>
        /// <param name="familyInfo1">Family1 Info Dao List</param>
        /// <param name="Guar2Id">Family2 Guarantor Id</param>
        /// <param name="familyInfo2">Family2 Info Dao List</param>
        public void AdjustPatientMovement(int Guar1Id, FamilyCluster familyInfo1,
                                                  int Guar2Id, FamilyCluster familyInfo2)
        {
            // A family1 member whose current GuarId is not Guar1Id is flagged as moving from
            // family 1 to 2 in a split, and from family 2 to 1 in other flavors. A family2 member
            // not under Guar2Id is always flagged as moving from family 1 to 2. Members already
            // under their side's guarantor get no flag.
            int FamilyAGuarId = Guar1Id;
            int FamilyBGuarId = Guar2Id;

            foreach (var patient in familyInfo1.FamilyInfoList)
            {
                if (patient.GuarId != FamilyAGuarId)
                {
                    if (_eEditFlavor == EPatientEditFlavor.keFamilySplitPatientEdit)
                    {
                        patient.IsMovingFromFam1ToFam2 = true;
                    }
                    else
                    {
                        patient.IsMovingFromFam2ToFam1 = true;
                    }
                }
            }

            foreach (var patient in familyInfo2.FamilyInfoList)
            {
                if (patient.GuarId != FamilyBGuarId)
                {
                    patient.IsMovingFromFam1ToFam2 = true;
                }
            }
        }
    }
}
