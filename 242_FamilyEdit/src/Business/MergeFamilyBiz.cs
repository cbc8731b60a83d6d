/*
 * Merges one guarantor's family account into another's through a fixed chain of steps, each run
 * only if every earlier step returned true. MergeFamily loads both guarantors' patient info and
 * builds the destination FamilyCluster. It then merges the balance procedure rows, moves
 * offsetting adjustments into history, changes the ledger, merges aging and payment agreements,
 * and retires the source guarantor's records and notes. Last, FamilyEditor moves patients, payment
 * plans, card tokens, submissions and the online payment queue. All writes go through the shared
 * unit of work's Connection. Most helpers return true for success even where the variable is named
 * ErrorsEncountered, but MergeAgreementNotes and AppendAgreementNote return true on error.
 */
using Rallato.Common.Progress;
using FamilyEdit.Data;
using FamilyEdit.Data.Repositiories;
using POAssist.Financial;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FamilyEdit.Business
{
    public class MergeFamilyBiz
    {
        /// <summary>
        /// These are the values of ProcLogOrder passed to MergeBalanceProc. FindBalanceProc loads
        /// the balance forward row for ORDER_BAL_FORWARD and the initial balance row for any other
        /// value.
        /// </summary>
        private const Byte ORDER_BAL_FORWARD = 0;
        private const Byte ORDER_INITIAL_BAL = 1;
        /// <summary>
        /// Every step uses this field. Clean sets it to null, after which this instance can no
        /// longer run a merge.
        /// </summary>
        private FamilyEdit.Data.IFamilyEditUnitOfWork _unitOfWork;

        private readonly FamilyEditor _familyEditor;

        /// <summary>
        /// MergeFamily fills both properties from LoadPatientInfo before any merging. Their ProvId1
        /// values feed ChangeLedger and the payment agreement step, and SourceGuarRecDao is passed
        /// to the final aging recalculation.
        /// </summary>
        public IPatientInfoDao SourceGuarRecDao { get; set; }
        public IPatientInfoDao DestGuarRecDao { get; set; }

        public MergeFamilyBiz(FamilyEdit.Data.IFamilyEditUnitOfWork unitOfWork, FamilyEditor familyEditor)
        {
            _unitOfWork = unitOfWork;
            _familyEditor = familyEditor;
        }

        public void Clean()
        {
            _unitOfWork = null;
        }

        /// <summary>
        /// Returns true only when every step succeeded. The first step that returns false skips all
        /// later ones, but rows already written through the connection are not undone here.
        /// szNewFamilyMemberPatientIds is used only to build the destination cluster.
        /// </summary>
        public bool MergeFamily(int destinationGuaratorId, int sourceGuarantorId, List<int> szNewFamilyMemberPatientIds)
        {
            bool result;

            SourceGuarRecDao = _unitOfWork.LoadPatientInfo(sourceGuarantorId);
            DestGuarRecDao = _unitOfWork.LoadPatientInfo(destinationGuaratorId);

            // The destination cluster is built before any balance or ledger change. The same
            // object is reused by the patient move, payment plan transfer and recalculation steps.
            FamilyCluster destFamily = _familyEditor.GetFamilyCluster(destinationGuaratorId, szNewFamilyMemberPatientIds);

            // The balance forward row is merged before the initial balance row, and a failure in
            // either ends the merge.
            result = MergeBalanceProc(ORDER_BAL_FORWARD, destinationGuaratorId, sourceGuarantorId);

            if (result)
                result = MergeBalanceProc(ORDER_INITIAL_BAL, destinationGuaratorId, sourceGuarantorId);

            // PutOffsettingAdjustmentsInHistory returns nothing, so this step cannot change
            // result.
            if (result)            
                OffsettingAdjustments.PutOffsettingAdjustmentsInHistory(_unitOfWork.AdjustmentRec.GetByGuarId(sourceGuarantorId, _unitOfWork.Connection), _unitOfWork);

            if (result) {
                // Reloads the source guarantor's family balance after the balance rows and
                // adjustments changed, so ChangeLedger sees current data. Load errors are only
                // printed and do not stop the merge.
                ReLoadTransactionData(sourceGuarantorId);
                result = _familyEditor.ChangeLedger(destFamily, DestGuarRecDao.ProvId1, destinationGuaratorId, SourceGuarRecDao.ProvId1, sourceGuarantorId);
            }

            // Receives a copy of the source guarantor's aging row, taken before MergeAging deletes
            // it. HandlePaymentAgreementsForMerge uses the copy to apply the old aging to provider
            // totals.
            IAgingRecordDao SourceGuarPopulateMe;
            if (result) {
                result = MergeAging(destinationGuaratorId, sourceGuarantorId, out SourceGuarPopulateMe);
                if (result)
                    result = HandlePaymentAgreementsForMerge(DestGuarRecDao, SourceGuarRecDao, SourceGuarPopulateMe);
            }
            // This runs only after aging and payment agreements have been moved, because it
            // deletes the source guarantor's notes and clears its IsHoH flag.
            if (result)
                result = CleanUpObsoleteRecordsForMerge(destinationGuaratorId, sourceGuarantorId);

            // The selected source patients are moved into the destination family only after the
            // source guarantor's records have been retired.
            if (result)
                result = _familyEditor.ChangeFamilyForSpecificPatients(sourceGuarantorId, destFamily);
            

            if (result)
                result = _familyEditor.TransferPaymentPlansForFamilyEdit(destFamily, destinationGuaratorId);

            // Recalculates aging and totals for the merged family's guarantor, with the source
            // patient info loaded at the start.
            if (result)
                result = _familyEditor.UpdateAgingAndTotalsByRecalc(destFamily.Guarantor, SourceGuarRecDao);

            if (result)
                result = _familyEditor.UpdateCreditCardTokens(destinationGuaratorId, sourceGuarantorId);

            if (result)
                result = _familyEditor.UpdateAccountSubmissions(destinationGuaratorId, sourceGuarantorId);

            if (result)
                result = _familyEditor.UpdateOnlinePaymentQueue(destinationGuaratorId, sourceGuarantorId);

            return result;
        }

        /// <summary>
        /// Exceptions from the load are caught and printed, so a failed reload never makes
        /// MergeFamily return false.
        /// </summary>
        private void ReLoadTransactionData(int SourceGuarantorId)
        {
            try
            {
                _unitOfWork.FamilyProcLogRecords.LoadFamilyBalance(SourceGuarantorId, _unitOfWork.Connection);
            }
            catch (Exception e)
            {
                Console.WriteLine("Error Loading Family Edit data" + e.Message);
            }
        }

        /// <summary>
        /// Merges the source guarantor's balance procedure row of the given order into the
        /// destination's. When both rows exist, the source amounts are added to the destination
        /// row, a negative Amount is offset against the other buckets, the destination is updated
        /// and the source row deleted. When only the source has one, it is re-pointed to the
        /// destination. When the source has none, nothing is written and true is returned. True
        /// means success.
        /// </summary>
        public Boolean MergeBalanceProc(int ProcedureOrder, int destinationGuaratorId, int sourceGuarantorId)
        {
            bool sourceGuarHasBalanceProc;
            IProcLogRecFamEdit sourceBalanceOrderedRec = null;
            IProcLogRecFamEdit destBalanceOrderedRec = null;

            Boolean ErrorsEncountered = true;

            sourceBalanceOrderedRec = FindBalanceProc(ProcedureOrder, sourceGuarantorId);

            // A row whose ProcedureId is 0 counts as absent, the same as null.
            sourceGuarHasBalanceProc = sourceBalanceOrderedRec != null && sourceBalanceOrderedRec.ProcedureId != 0;

            destBalanceOrderedRec = FindBalanceProc(ProcedureOrder, destinationGuaratorId);

            if (destBalanceOrderedRec != null && destBalanceOrderedRec.ProcedureId != 0 && sourceGuarHasBalanceProc)
            {
                // The date is replaced only when the destination row already has one. The source
                // date is used if it is set, otherwise today.
                if (destBalanceOrderedRec.Date > DateTime.MinValue)
                    destBalanceOrderedRec.Date = sourceBalanceOrderedRec.Date > DateTime.MinValue ? sourceBalanceOrderedRec.Date : _unitOfWork.Today;

                destBalanceOrderedRec.ProcLogClass = EProcLogClass.BalanceForward;
                destBalanceOrderedRec.ProcLogOrder = (Byte)ProcedureOrder;
                destBalanceOrderedRec.GuarId = destinationGuaratorId;
                destBalanceOrderedRec.ChartStatus = EChartStatus.Financial;

                //now update the front end values.  Code copied over from delphi rather literally, 
                //since my units of measure are apparantly different the fields were updated differently.
                destBalanceOrderedRec.Amount += sourceBalanceOrderedRec.Amount;
                destBalanceOrderedRec.AmtPInsPaid += sourceBalanceOrderedRec.AmtPInsPaid;
                destBalanceOrderedRec.AmtSInsPaid += sourceBalanceOrderedRec.AmtSInsPaid;
                destBalanceOrderedRec.Material += sourceBalanceOrderedRec.Material;
                destBalanceOrderedRec.LabExpense += sourceBalanceOrderedRec.LabExpense;

                // A negative combined Amount is absorbed in turn by LabExpense, Material,
                // AmtSInsPaid and AmtPInsPaid until Amount reaches 0. Example: dest Amount 50 plus
                // source -120 gives -70. LabExpense 30 is used up, leaving Amount -40 and
                // LabExpense 0. Material 100 then absorbs the rest, leaving Amount 0 and Material
                // 60. The chain only starts when LabExpense is above 0; otherwise Amount stays
                // negative.
                if (destBalanceOrderedRec.Amount < 0)
                {
                    Decimal amountLeft = -destBalanceOrderedRec.Amount;
                    if (destBalanceOrderedRec.LabExpense > 0)
                    {
                        if (amountLeft < destBalanceOrderedRec.LabExpense)
                        {
                            destBalanceOrderedRec.Amount = 0;
                            destBalanceOrderedRec.LabExpense -= amountLeft;
                        }
                        else
                        {
                            destBalanceOrderedRec.Amount += destBalanceOrderedRec.LabExpense;
                            destBalanceOrderedRec.LabExpense = 0;
                            // amountLeft is recomputed from the smaller negative Amount before the
                            // next bucket is tried.
                            amountLeft = -destBalanceOrderedRec.Amount;

                            if (amountLeft < destBalanceOrderedRec.Material)
                            {
                                destBalanceOrderedRec.Amount = 0;
                                destBalanceOrderedRec.Material -= amountLeft;
                            }
                            else
                            {
                                destBalanceOrderedRec.Amount += destBalanceOrderedRec.Material;
                                destBalanceOrderedRec.Material = 0;
                                amountLeft = -destBalanceOrderedRec.Amount;
                                if (amountLeft < destBalanceOrderedRec.AmtSInsPaid)
                                {
                                    destBalanceOrderedRec.Amount = 0;
                                    destBalanceOrderedRec.AmtSInsPaid -= amountLeft;
                                }
                                else
                                {
                                    destBalanceOrderedRec.Amount += destBalanceOrderedRec.AmtSInsPaid;
                                    destBalanceOrderedRec.AmtSInsPaid = 0;
                                    amountLeft = -destBalanceOrderedRec.Amount;
                                    if (amountLeft < destBalanceOrderedRec.AmtPInsPaid)
                                    {
                                        destBalanceOrderedRec.Amount = 0;
                                        destBalanceOrderedRec.AmtPInsPaid -= amountLeft;
                                    }
                                    else
                                    {
                                        // If AmtPInsPaid also falls short, Amount keeps whatever
                                        // negative value remains.
                                        destBalanceOrderedRec.Amount += destBalanceOrderedRec.AmtPInsPaid;
                                        destBalanceOrderedRec.AmtPInsPaid = 0;
                                    }
                                }
                            }
                        }
                    }
                }

                ErrorsEncountered = destBalanceOrderedRec.Update(_unitOfWork.Connection);
                // The source row is deleted only when the destination update succeeded, and
                // success of the merge of this order then depends on the delete.
                if (ErrorsEncountered)
                    ErrorsEncountered = sourceBalanceOrderedRec.Delete(_unitOfWork.Connection);
                // This runs whether or not the update and delete succeeded.
                _unitOfWork.FamilyProcLogRecords.ResetFamily();
            }
            else if (sourceGuarHasBalanceProc)
            {
                // Only the source has this row, so it is moved by setting both GuarId and PatId to
                // the destination guarantor id.
                sourceBalanceOrderedRec.GuarId = destinationGuaratorId;
                sourceBalanceOrderedRec.PatId = destinationGuaratorId;
                ErrorsEncountered = sourceBalanceOrderedRec.Update(_unitOfWork.Connection);
            }
            return ErrorsEncountered;
        }

        /// <summary>
        /// Any exception from loading is printed and null is returned, which callers treat the same
        /// as a missing row.
        /// </summary>
        private IProcLogRecFamEdit FindBalanceProc(int procedureOrder, int guarantorId) {
            IProcLogRecFamEdit balanceOrderedRec = null;

            try
            {
                if (procedureOrder == ORDER_BAL_FORWARD)
                {
                    balanceOrderedRec = _unitOfWork.LoadBalanceForwardRec(guarantorId);
                }
                else
                {
                    balanceOrderedRec = _unitOfWork.LoadInitialBalanceRec(guarantorId);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("error loading balance record " + e.Message);
            }

            return balanceOrderedRec;
        }

        /// <summary>
        /// Merges aging for the family of the destination guarantor and the self of the source guarantor
        /// </summary>
        /// <param name="SourceGuarPopulateMe"> This is a cloned record of the aging record from source guarantor as it is deleted from the database</param>
        private Boolean MergeAging(int destinationGuaratorId, int sourceGuarantorId, out IAgingRecordDao SourceGuarPopulateMe)
        {
            // Returns false when either guarantor has no aging row (null or GuarantorId 0), which
            // stops MergeFamily. The clone and all writes happen only when both rows exist.
            IAgingRecordDao sourceRecord = _unitOfWork.AgingRecord.LoadAgingRec(sourceGuarantorId, _unitOfWork.Connection);
            IAgingRecordDao destRecord = _unitOfWork.AgingRecord.LoadAgingRec(destinationGuaratorId, _unitOfWork.Connection);

            Boolean ErrorsEncountered = true;

            bool SourceGuarantorHasAging = sourceRecord != null && sourceRecord.GuarantorId != 0;

            if (!(destRecord != null && destRecord.GuarantorId != 0) || !SourceGuarantorHasAging)
            {
                ErrorsEncountered = false;
            }

            // Set to null first so the out parameter is assigned on every path.
            SourceGuarPopulateMe = null;

            if (ErrorsEncountered)
                SourceGuarPopulateMe = sourceRecord.Clone();

            if (ErrorsEncountered)
            {
                // For patient payments and insurance payments separately, the destination keeps
                // whichever date is later, together with that date's amount. On equal dates the
                // destination keeps its own values.
                if (destRecord.LastPayDate < sourceRecord.LastPayDate)
                {
                    destRecord.LastPayDate = sourceRecord.LastPayDate;
                    destRecord.LastPayAmount = sourceRecord.LastPayAmount;
                }

                if (destRecord.LastInsPayDate < sourceRecord.LastInsPayDate)
                {
                    destRecord.LastInsPayDate = sourceRecord.LastInsPayDate;
                    destRecord.LastInsPayAmount = sourceRecord.LastInsPayAmount;
                }
                destRecord.UpdateRecord(_unitOfWork.Connection);
                sourceRecord.DeleteRecord(_unitOfWork.Connection);
            }

            return ErrorsEncountered;
        }

        /// <summary>
        /// Returns true on success, and also when neither guarantor has a payment agreement. When
        /// both have one, the source agreement is deleted and its notes are merged into the
        /// destination's. When only the source has one, it is handed to the destination by setting
        /// GuarId to DestGuarantor.PatId. When only the destination has one, no record changes.
        /// Provider totals are adjusted only when the two ProvId1 values differ.
        /// </summary>
        private Boolean HandlePaymentAgreementsForMerge(IPatientInfoDao DestGuarantor, IPatientInfoDao SourceGuarantor, IAgingRecordDao OldGuarAging)
        {

            // First deal with the payment agreements of the two guarantors
            bool ErrorsEncountered = false;

            IPaymentAgreementRecord sourceGuarantorPaymentAgreement = _unitOfWork.PaymentAgreementRecord(SourceGuarantor.GuarId, _unitOfWork.Connection);

            IPaymentAgreementRecord destGuarantorPaymentAgreement = _unitOfWork.PaymentAgreementRecord(DestGuarantor.GuarId, _unitOfWork.Connection);

            bool SourceGuarantorHasPaymentAgreement = sourceGuarantorPaymentAgreement != null
                && sourceGuarantorPaymentAgreement.HasAgreement;

            bool DestGuarantorHasPaymentAgreement = destGuarantorPaymentAgreement != null
                     && destGuarantorPaymentAgreement.HasAgreement;

            if (SourceGuarantorHasPaymentAgreement || DestGuarantorHasPaymentAgreement)
            {

                // provSame is true when the two guarantors' ProvId1 values differ. Only then are
                // both providers' totals records loaded and adjusted below.
                bool provSame = !(SourceGuarantor.ProvId1.Equals(DestGuarantor.ProvId1));
                //delphi message - need to determine if we're dealing with two providers.  in an interim step 
                //we need to recalculate the totals of both guarantors might want to figure out a way to do this
                //with one pass.  It seems the initial several calculations were captured in a single record thereafter
                //it was being treated as an optimization to handle two records in a single pass.
                ITotalsRecordDao DestTotalsRec = null;
                ITotalsRecordDao sourceGuarTotalsRec = null;

                // The same agingRecalc loads totals and applies aging, and it is cleaned once at
                // the end of this branch.
                AgingRecalc agingRecalc = new AgingRecalc(_unitOfWork);
                if (provSame)
                {
                    DestTotalsRec = LoadProviderTotals(DestGuarantor, ref ErrorsEncountered, agingRecalc);
                    sourceGuarTotalsRec = LoadProviderTotals(SourceGuarantor, ref ErrorsEncountered, agingRecalc);
                }



                //if both have a payment agreement then we're merging their two agreemnts into a single agreement.
                //first update ther totals records as needed.
                //then delete the payment agreement from the source guarantor and 
                if (SourceGuarantorHasPaymentAgreement && DestGuarantorHasPaymentAgreement)
                {
                    // The source provider's credit balance loses the agreement's PABalance. The
                    // old aging copy from MergeAging is then applied to its totals with false as
                    // the last argument.
                    if (provSame && sourceGuarTotalsRec != null)
                    {
                        sourceGuarTotalsRec.CurrentCreditBalance -= sourceGuarantorPaymentAgreement.PABalance;
                        ProviderAgingTotals provAging = new ProviderAgingTotals();
                        provAging.SetWithAgingRec(OldGuarAging);
                        agingRecalc.ApplyAgingToTotals(sourceGuarTotalsRec, provAging, false);
                        sourceGuarTotalsRec.UpdateRecord(_unitOfWork.Connection);
                    }

                    //Deleting the payment agreement here
                    if (sourceGuarantorPaymentAgreement.Delete(_unitOfWork.Connection))
                    {
                        // MergeAgreementNotes returns true on error, which matches the meaning of
                        // ErrorsEncountered here.
                        ErrorsEncountered = MergeAgreementNotes(DestGuarantor, SourceGuarantor);
                    }
                    else
                    {
                        Console.WriteLine("Error deleting obsolete payment agreement");
                        ErrorsEncountered = true;
                    }

                }
                // if only the source has a payment agreement then we're just transferring this payment agreement into 
                //a different guarantors account 
                else if (SourceGuarantorHasPaymentAgreement)
                {
                    // The agreement row itself is kept and handed to the destination guarantor.
                    sourceGuarantorPaymentAgreement.GuarId = DestGuarantor.PatId;
                    if (!sourceGuarantorPaymentAgreement.Update(_unitOfWork.Connection))
                    {
                        ErrorsEncountered = true;
                        Console.WriteLine("Error transfering payment agreement from the family being merge into the resultant family");
                    }

                    if (!ErrorsEncountered)
                        ErrorsEncountered = MergeAgreementNotes(DestGuarantor, SourceGuarantor);

                    // Moves PABalance from the source provider's credit balance to the
                    // destination's, then applies the old aging to the destination totals with
                    // true as the last argument. Example: a PABalance of 300 lowers the source
                    // CurrentCreditBalance by 300 and raises the destination's by 300.
                    if (provSame)
                    {
                        sourceGuarTotalsRec.CurrentCreditBalance -= sourceGuarantorPaymentAgreement.PABalance;
                        if (!sourceGuarTotalsRec.UpdateRecord(_unitOfWork.Connection))
                        {
                            Console.WriteLine("Error updating totals record for prov1 of the guarantor for the family being merged.");
                            ErrorsEncountered = true;
                        }

                        DestTotalsRec.CurrentCreditBalance += sourceGuarantorPaymentAgreement.PABalance;

                        ProviderAgingTotals provAging = new ProviderAgingTotals();
                        provAging.SetWithAgingRec(OldGuarAging);
                        agingRecalc.ApplyAgingToTotals(DestTotalsRec, provAging, true);
                        if (!DestTotalsRec.UpdateRecord(_unitOfWork.Connection))
                        {
                            Console.WriteLine("Unable to update totals record for merge family with balance of payment agreement");
                            ErrorsEncountered = true;
                        }
                    }

                }

                agingRecalc.Clean();
            }
            // Negated so the caller gets true for success.
            return !ErrorsEncountered;
        }

        /// <summary>
        /// When no totals row is found (empty ProvId), this sets the ref flag to signal an error
        /// but still returns the record.
        /// </summary>
        private static ITotalsRecordDao LoadProviderTotals(IPatientInfoDao guarantor, ref bool ErrorsEncountered, AgingRecalc agingRecalc) {
            ITotalsRecordDao totalsRec = agingRecalc.LoadTotalCurrentTotalsRecord(guarantor.ProvId1);
            

            if (totalsRec.ProvId.Length < 1)
            {
                Console.WriteLine("Unable to find totals record for Provider");
                ErrorsEncountered = true;
            }

            return totalsRec;
        }

        /// <summary>
        /// Moves the source guarantor's payment agreement note text onto the destination guarantor.
        /// Returns true on error and false on success, including when the unit of work has no notes
        /// DAO. The same DAO instance is reused, so the source text must be read and the source
        /// record deleted before AppendAgreementNote loads the destination's record into it.
        /// </summary>
        public bool MergeAgreementNotes(IPatientInfoDao DestGuarantor, IPatientInfoDao SourceGuarantor)
        {
            bool ErrorsEncountered = false;
            IPaymentAgreementNotesRecDao PANoteRec = _unitOfWork.PaymentAgreementNotesRecDao;
            if (PANoteRec != null)
            {
                PANoteRec.LoadNoteRecord(SourceGuarantor.GuarId, _unitOfWork.Connection);
                String SourceGuarantorsNoteText = PANoteRec.GetNoteText();

                if (!PANoteRec.Delete(_unitOfWork.Connection))
                {
                    Console.WriteLine("Error deleteing the Notes tied to payment agreements.");
                    ErrorsEncountered = true;
                }

                if (!ErrorsEncountered)
                    ErrorsEncountered = AppendAgreementNote(DestGuarantor, PANoteRec, SourceGuarantorsNoteText);
            }
            return ErrorsEncountered;
        }

        /// <summary>
        /// If the destination note has text, a newline and the source text are appended and the
        /// record is updated. Otherwise a new record dated today is created holding only the source
        /// text and inserted. Example: destination A and source B become A, a newline, then B.
        /// Returns true on error.
        /// </summary>
        private bool AppendAgreementNote(IPatientInfoDao DestGuarantor, IPaymentAgreementNotesRecDao notesRec, string sourceNoteText)
        {
            bool ErrorsEncountered = false;
            notesRec.LoadNoteRecord(DestGuarantor.GuarId, _unitOfWork.Connection);
            if (notesRec.GetNoteText().Length > 0)
            {
                notesRec.AppendNoteText("\n");
                notesRec.AppendNoteText(sourceNoteText);
                if (!notesRec.Update(_unitOfWork.Connection))
                {
                    Console.WriteLine("Error merging the Notes tied to payment agreements.");
                    ErrorsEncountered = true;
                }
            }
            else {
                notesRec.NewNoteRecord(DestGuarantor.GuarId, _unitOfWork.Today);
                notesRec.AppendNoteText(sourceNoteText);
                if (!notesRec.Insert(_unitOfWork.Connection))
                {
                    Console.WriteLine("Error creating the Notes tied to payment agreements.");
                    ErrorsEncountered = true;
                }
            }

            return ErrorsEncountered;
        }

        /// <summary>
        /// Retires the source guarantor: its three guarantor note types are moved, IsHoH is
        /// cleared, its provider's family count drops by one, and a dated line naming it is added
        /// to the destination's NOTE_GUAR_ACCOUNT note. True means success. Returns false at once
        /// when the source patient record has GuarId 0.
        /// </summary>
        private bool CleanUpObsoleteRecordsForMerge(int DestinationGuarId, int SourceGuaratorId) {

            // The patient info is used only for the first and last name in the merge note.
            IPatientRecDao PatRecObsolete = _unitOfWork.GetNewPatientRecord(SourceGuaratorId, _unitOfWork.Connection);
            IPatientInfoDao PatInfoObsolete = _unitOfWork.LoadPatientInfo(SourceGuaratorId);
            if (PatRecObsolete.GuarId == 0)
            {
                return false;
            }

            bool ErrorsEncountered = CleanUpTransferAllGuaratorNotes(DestinationGuarId, SourceGuaratorId);

            if (ErrorsEncountered) {
                PatRecObsolete.IsHoH = false;
                ErrorsEncountered = PatRecObsolete.UpdateRecord(_unitOfWork.Connection);
            }

            if (ErrorsEncountered)
                ErrorsEncountered = UpdateTotalsForPatient(PCNT_DEC_FAMILIES, PatRecObsolete);

            if (ErrorsEncountered)
            {
                // The text begins with a space and a dash so that it reads as a separate entry
                // when appended to existing note text.
                String note = String.Format(" - The family for {0} {1} was combined with this family on {2}", PatInfoObsolete.FirstName, PatInfoObsolete.LastName, _unitOfWork.Today.ToShortDateString());
                IGenericNoteRecordDao noteRecDao = _unitOfWork.GenericNoteRecordDao.LoadNoteRecord(DestinationGuarId, NOTE_GUAR_ACCOUNT, _unitOfWork.Connection);
                // The line is appended to the destination's account note if one exists (Noteid not
                // 0). Otherwise a new note of that type is created with Noteid set to the
                // destination guarantor id.
                if(noteRecDao != null && noteRecDao.Noteid != 0) {
                    noteRecDao.NoteText += note;
                    ErrorsEncountered = noteRecDao.Update(_unitOfWork.Connection);
                }
                else {
                    
                    noteRecDao = _unitOfWork.GenericNoteRecordDao.NewNoteRecord(NOTE_GUAR_ACCOUNT);
                    noteRecDao.Noteid = DestinationGuarId;
                    noteRecDao.NoteText = note;
                    ErrorsEncountered = noteRecDao.Insert(_unitOfWork.Connection);
                }

            }

            if (!ErrorsEncountered)
            {
                Console.WriteLine("Error cleaning up records made obsolete by merge.");
            }


            return ErrorsEncountered;
        }

        /// <summary>
        /// These are note type codes for the generic note DAO. Each of the three is transferred
        /// from the source guarantor to the destination by CleanUpTransferAllGuaratorNotes.
        /// </summary>
        private const int NOTE_GUAR_ACCOUNT = 16;
        private const int NOTE_GUARSTMT = 17;
        private const int NOTE_GUARSTMTDATE = 18;

        /// <summary>
        /// Returns false when the provider has no totals row (empty ProvId). Otherwise
        /// Total_UpdatePat loads the row again through the unit of work and applies byType.
        /// </summary>
        private bool UpdateTotalsForPatient(int byType, IPatientRecDao Patient) {

            bool success = false;

            AgingRecalc agingRecalc = new AgingRecalc(_unitOfWork);
            ITotalsRecordDao totalsRec = agingRecalc.LoadTotalCurrentTotalsRecord(Patient.PrimProviderId);
            if (totalsRec != null && totalsRec.ProvId.Length > 0)
            {
                success = Total_UpdatePat(Patient.PrimProviderId, byType);
            }

            return success;
        }

        /// <summary>
        /// All three note types are attempted even if an earlier one fails, and success is false if
        /// any of them failed.
        /// </summary>
        private bool CleanUpTransferAllGuaratorNotes(int NewFamilyId, int OldFamilyId)
        {
            bool success = true;
            bool ErrorsEncountered = false;

            if (!CleanUpTransferGuarantorNote(NOTE_GUAR_ACCOUNT, NewFamilyId, OldFamilyId))
                ErrorsEncountered = true;
            if (!CleanUpTransferGuarantorNote(NOTE_GUARSTMT, NewFamilyId, OldFamilyId))
                ErrorsEncountered = true;
            if (!CleanUpTransferGuarantorNote(NOTE_GUARSTMTDATE, NewFamilyId, OldFamilyId))
                ErrorsEncountered = true;

            if (ErrorsEncountered)
            {
                Console.WriteLine("Error updating one or more gaurantor notes");
                success = false;
            }
            return success;
        }

        /// <summary>
        /// With no source note of this type, nothing changes and true is returned. If the
        /// destination lacks one, the source text is copied into a new destination note first. If
        /// the destination already has one, its text is kept as is. The source note is deleted only
        /// when no copy was needed or the copy's insert succeeded.
        /// </summary>
        private bool CleanUpTransferGuarantorNote(byte noteType, int DestinationGuarId, int SourceGuaratorId)
        {
            bool destinationGuarHasNote = false;
            bool sourceGuarantorHasNote = false;
            bool success = true;

            IGenericNoteRecordDao destinationNoteRec =
                _unitOfWork.GenericNoteRecordDao.LoadNoteRecord(DestinationGuarId, noteType, _unitOfWork.Connection);

            if (destinationNoteRec != null && destinationNoteRec.Noteid != 0)
                destinationGuarHasNote = true;

            IGenericNoteRecordDao sourceNoteRec = _unitOfWork.GenericNoteRecordDao.LoadNoteRecord(SourceGuaratorId, noteType, _unitOfWork.Connection);
            if (sourceNoteRec != null && sourceNoteRec.Noteid != 0)
                sourceGuarantorHasNote = true;


            if (sourceGuarantorHasNote)
            {
                if (!destinationGuarHasNote)
                {
                    destinationNoteRec = _unitOfWork.GenericNoteRecordDao.NewNoteRecord(noteType);
                    destinationNoteRec.NoteText = sourceNoteRec.NoteText;
                    destinationNoteRec.Noteid = DestinationGuarId;
                    success = destinationNoteRec.Insert(_unitOfWork.Connection);
                }

                if (success)
                {
                    success = sourceNoteRec.Delete(_unitOfWork.Connection);
                }
            }

            if (!success)
            {
                Console.WriteLine("Error transfering guarantor note.");
            }
            return success;
        }

        /// <summary>
        /// Returns false for an empty provId or when no totals row is found. Throws
        /// ArgumentOutOfRangeException for any byCntType other than the two PCNT constants.
        /// </summary>
        private bool Total_UpdatePat(String provId, int byCntType)
        {
            if (provId.Length < 1)
                return false;

            bool success = false;
            ITotalsRecordDao totalsRec = _unitOfWork.TotalsRecord;
            totalsRec.LoadTotalsRec(provId, _unitOfWork.Connection);
            if (totalsRec.ProvId.Length > 0)
            {
                switch (byCntType)
                {
                    case PCNT_INC_FAMILIES:
                        totalsRec.FamilyCount += 1;
                        break;
                    case PCNT_DEC_FAMILIES:
                        totalsRec.FamilyCount -= 1;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException("byCntType");
                }
                success = totalsRec.UpdateRecord(_unitOfWork.Connection);
            }
            return success;
        }

        /// <summary>
        /// These are count-change codes for Total_UpdatePat. PCNT_INC_FAMILIES adds one to
        /// FamilyCount and PCNT_DEC_FAMILIES subtracts one.
        /// </summary>
        private const int PCNT_INC_FAMILIES = -3;
        private const int PCNT_DEC_FAMILIES = -2;

    }
}
