using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Windows.Forms;

using Rallato.Common;
using Rallato.Common.Claims;
using Rallato.Common.Insurance;
using Rallato.Common.Patient;
using Rallato.PORep.Misc.Guestimate;
using Rallato.PORep.Production;
using Rallato.Persist.Common;
using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.Common.Progress;
using System.Linq.Expressions;
using System.Data;


namespace InsEstimator
{
    /// <summary>
    /// The same IInsuranceEstimator interface types the helper held in _otherInsuranceEstimator, so
    /// GetProcedureEstData can hand a lookup to an estimator built for another family member and
    /// call it exactly like this one.
    /// </summary>
    public class InsuranceEstimator : IInsuranceEstimator 
    {
        /// <summary>
        /// Patient data for PatId, loaded in constructorLogic2; HasPrimaryInsurance,
        /// HasSecondaryInsurance, GuarId, FillProcList and FamilyMemberHasOtherIns read through it,
        /// so they need a completed load with a nonzero PatId.
        /// </summary>
        private GuesPatientData _mainGuesPatientData;
        /// <summary>
        /// Claim and procedures cached for the last claim id passed to GetClaimInsEst; a call with
        /// a different claim id empties and drops it, and ResetEstimator and ClearMemory set it to
        /// null.
        /// </summary>
        private GuesClaimAndProcedures _claimProcedures;
        /// <summary>
        /// Source of records and of the current date: the instance given to the test constructor,
        /// or a DataAccess built on _connection in ResetEstimator. ClearMemory sets it to null, so
        /// methods that call GetCurrentDate need RepopulateEstimator to run first.
        /// </summary>
        private IDataAccess _dataAccess;
        /// <summary>
        /// Merged list of procedures from every single estimator, one entry per ProcedureId,
        /// carrying the per-position estimates and patient portions that the Get methods add up.
        /// Its order changes with each sort helper, so an index into it holds only until the next
        /// sort.
        /// </summary>
        public List<ProcedureEstData> AllInsProcedures;
        /// <summary>
        /// Insured ids that already have an estimator; FillEstimators checks it so a plan shared by
        /// several family members is given one SingleInsuranceEstimator rather than one per member.
        /// </summary>
        private List<Int32> _allInsuredIds;
        /// <summary>
        /// One SingleInsuranceEstimator per insured id, filled by FillEstimators and by the
        /// orphaned-claim pass in constructorLogic2. GetInsEstimator searches it by insured id and,
        /// for orphaned patients, falls back to entries 0 and 1, so the creation order matters.
        /// </summary>
        public List<SingleInsuranceEstimator> _allInsEstimators;
        /// <summary>
        /// Every patient record under the guarantor, plus patients added from unfound orphaned
        /// claims; used to map a patient id to its primary and secondary insured ids.
        /// </summary>
        private Rallato.Persist.EntityCollection<PatRecord> _GuarPatRecordList;
        /// <summary>
        /// The guarantor's claims dated after two years before the current date; used to pick which
        /// claims' procedures to load, to copy claim status onto procedures, for FindClaim lookups
        /// and for the year-to-date paid total.
        /// </summary>
        private Rallato.Persist.EntityCollection<GuesClaimRecord> _guarClaimCollection;
        /// <summary>
        /// False when the DontCalculateTreatmentPlan option bit is set; it is passed to each
        /// SingleInsuranceEstimator at construction and to RecalculateProcedureEstimates.
        /// </summary>
        private bool _CalculateTxPlanProcedures;
        /// <summary>
        /// Calculation order built by FillProcList: a primary entry for each procedure, then
        /// secondary entries where they apply, sorted by ProcOrder's own comparison before
        /// Calculate walks it.
        /// </summary>
        private List<ProcOrder> _procList;

        /// <summary>
        /// Running totals for procedures dated on or after the plan's renewal date; Calculate hands
        /// them to RunProcedureCalculations and adds patient portions to them.
        /// </summary>
        private Totals _totalsThisYear;
        /// <summary>
        /// Running totals for procedures dated before the plan's renewal date, used the same way as
        /// _totalsThisYear.
        /// </summary>
        private Totals _totalsLastYear;

        /// <summary>
        /// Estimator for a family member whose coverage differs from the main patient's;
        /// GetProcedureEstData builds it on first need and replaces it when a procedure belongs to
        /// yet another such patient.
        /// </summary>
        IInsuranceEstimator _otherInsuranceEstimator;

        /// <summary>
        /// Connection given by the caller or created through Manager; constructorLogic opens it for
        /// the initial load only if it was closed on entry and closes it again afterwards.
        /// </summary>
        private IGenerationConnection _connection;

        #region Properties

        /// <summary>
        /// Reassigned for each procedure during Calculate and by GetInsuranceBenefits; once
        /// Calculate finishes it points at the main patient's primary estimator, or is null when
        /// none matches.
        /// </summary>
        public SingleInsuranceEstimator PrimaryInsEstimator { get; private set; }

        /// <summary>
        /// True when the main patient's record carries a nonzero primary insured id; it reads
        /// _mainGuesPatientData, which is loaded only when PatId was nonzero at construction.
        /// </summary>
        public bool HasPrimaryInsurance()
        {
            bool primaryExists = false;

            if (this._mainGuesPatientData.GuesPatientRec.PrimInsuredId != 0)
            {
                primaryExists = true;
            }

            return primaryExists;
        }

        /// <summary>
        /// Same moving reference as PrimaryInsEstimator, for the secondary position; left at the
        /// main patient's secondary estimator after Calculate.
        /// </summary>
        public SingleInsuranceEstimator SecondaryInsEstimator { get; private set; }

        /// <summary>
        /// True when the main patient's record carries a nonzero secondary insured id; like
        /// HasPrimaryInsurance it needs the patient data to have been loaded.
        /// </summary>
        public bool HasSecondaryInsurance()
        {
            bool secondaryExists = false;

            if (this._mainGuesPatientData.GuesPatientRec.SecInsuredId != 0)
            {
                secondaryExists = true;
            }

            return secondaryExists;
        }

        /// <summary>
        /// Reads the renewal date from whichever primary or secondary estimator is current; any
        /// position other than Primary reads the secondary one. A missing estimator gives
        /// DateTime.MinValue instead of null, so callers can compare dates without a null check.
        /// </summary>
        public DateTime GetRenewalDate(Rallato.Common.Insurance.EInsurancePosition pos)
        {
            DateTime? renDate = pos == EInsurancePosition.Primary ? 
                this.PrimaryInsEstimator?.InsurancePlanData.RenDate : 
                this.SecondaryInsEstimator?.InsurancePlanData.RenDate
            ;

            if (!renDate.HasValue)
            {
                return DateTime.MinValue;
            }

            return renDate.GetValueOrDefault();
        }

        /// <summary>
        /// Convenience overload that lets a second estimator be built when the procedure belongs to
        /// a family member with other coverage.
        /// </summary>
        public ProcedureEstData GetProcedureEstData(int procId)
        {
            return this.GetProcedureEstData(procId, true);
        }

        /// <summary>
        /// Looks up procId in AllInsProcedures first. When it isn't there, a procedure of a family
        /// member with other coverage is forwarded to an EstimateHelper for that member, built or
        /// replaced as needed, with createOtherEstimator false so the helper never builds one of
        /// its own. Any other missing procedure is read from the database and wrapped in a fresh
        /// ProcedureEstData with no calculated estimate; a procedure that doesn't exist gives a
        /// wrapper around null.
        /// </summary>
        public ProcedureEstData GetProcedureEstData(int procId, bool createOtherEstimator)
        {
            // -1 marks not found; the index of the first entry with a matching ProcedureId is
            // kept.
            int count = -1;

            if (AllInsProcedures != null)
            {
                for (int i = 0; i < AllInsProcedures.Count; i++)
                {
                    if (AllInsProcedures[i]._GuesProcedureRec.ProcedureId == procId)
                    {
                        count = i;
                        // Setting i to Count ends the loop at the first match.
                        i = AllInsProcedures.Count;
                    }
                }
            }
            if (count == -1)
            {
                int otherPatId = 0;

                // otherPatId receives the owning patient's id only when that patient's insurance
                // is not shared with the main patient; otherwise it stays 0.
                if (IsProcedureTiedToPatWithOtherIns(procId, out otherPatId))
                {
                    if (createOtherEstimator)
                    {
                        // The helper is built on first need and then reused for later lookups.
                        if (_otherInsuranceEstimator == null)
                        {
                            _otherInsuranceEstimator = new EstimateHelper(otherPatId, this.CaseId, this.GuesOptions);
                        }
                        // When the cached helper was built for a different patient, it is rebuilt
                        // for otherPatId only if the procedure also looks foreign from that
                        // helper's side; in that case its memory is cleared first. If not, the
                        // existing helper answers for the procedure.
                        if (_otherInsuranceEstimator.PatId != otherPatId)
                        {
                            int otherPat2Id = 0;
                            if (((EstimateHelper)_otherInsuranceEstimator).IsProcedureTiedToPatWithOtherIns(procId, out otherPat2Id))
                            {
                                _otherInsuranceEstimator.ClearMemory();
                                _otherInsuranceEstimator = new EstimateHelper(otherPatId, this.CaseId, this.GuesOptions);
                            }

                        }

                        // Passing false keeps the delegation one level deep: the helper answers
                        // from its own list or the database and never creates a further helper.
                        return _otherInsuranceEstimator.GetProcedureEstData(procId, false);
                    }
                    else
                    {
                        // The caller forbade building helpers, so an empty wrapper is returned
                        // instead of an estimate.
                        return new ProcedureEstData(null);
                    }
                }
                else
                {
                    // A procedure of the main patient, or of a member sharing the same coverage,
                    // that isn't in the merged list is read straight from the database with no
                    // estimate attached.
                    EntityCollection<GuesProcedureRecord> procedures =
                        GuesProcedureRecord.GetProcedureByProcId(this._connection, procId);

                    if (procedures.Count > 0)
                    {
                        return new ProcedureEstData(procedures[0]);
                    }
                    else
                    {
                        return new ProcedureEstData(null);
                    }
                }
            }
            else
            {
                return AllInsProcedures[count];
            }
        }

        //return true if the procId is tied to a patient with other insurance
        public bool IsProcedureTiedToPatWithOtherIns(int procId, out int otherPatId)
        {
            // Reads the procedure by id and tests its patient with FamilyMemberHasOtherIns; a
            // missing procedure, or a patient whose coverage is shared with the main patient,
            // returns false with otherPatId left at 0.
            bool otherIns = false;
            otherPatId = 0;
            EntityCollection<GuesProcedureRecord> procedures =
                GuesProcedureRecord.GetProcedureByProcId(this._connection, procId);

            if (procedures != null && procedures.Count > 0)
            {
                if (this.FamilyMemberHasOtherIns(procedures[0].PatId))
                {
                    otherIns = true;
                    otherPatId = procedures[0].PatId;
                }
            }
            return otherIns;
        }

        /// <summary>
        /// Adds up estimates for the procedures in AllInsProcedures that appear on claim claimId.
        /// For primary it is a plain sum of primary estimates; for secondary the sum of secondary
        /// estimates is capped at the claim's fees minus what the primary received. Example: fees
        /// 100 and 50, primary received 120, secondary estimates 30 and 10 give a cap of 150 - 120
        /// = 30, so 30 is returned. Any exception is written to the console and yields 0.
        /// </summary>
        public decimal GetClaimInsEst(bool primary, int claimId)
        {
            decimal claimAmount = 0;
            decimal totalSecEst = 0;
            decimal claimSecAmount = 0;
            Int32 primaryClaimId = 0;
            Decimal primClaimAmount = 0;

            try
            {
                EntityCollection<GuesProcedureRecord> claimProcs = null;

                // A cache for a different claim is dropped, and its procedure collection emptied,
                // before the requested claim is loaded.
                if (this._claimProcedures != null && this._claimProcedures.ClaimId != claimId)
                {
                    claimProcs = this._claimProcedures.GetClaimProcedures();
                    if (claimProcs != null)
                    {
                        claimProcs.Clear();
                    }
                    this._claimProcedures = null;
                    claimProcs = null;
                }


                // Loaded only when there is no cache and a data source exists; after ClearMemory
                // _dataAccess is null, nothing is loaded and the result stays 0.
                if (this._claimProcedures == null && this._dataAccess != null)
                {
                    this._claimProcedures = this._dataAccess.GetGuesClaimAndProceduresByClaimId(claimId);
                }

                if (this._claimProcedures != null)
                {

                    claimProcs = this._claimProcedures.GetClaimProcedures();
                }

                // All three are required; if any is missing the method returns 0 without error.
                if (this._claimProcedures != null && claimProcs != null && this.AllInsProcedures != null)
                {
                    bool found = false;
                    int j = 0;


                    // Sorting by claim id groups the procedures of each claim together, so the
                    // procedure that opens each group supplies that claim's TotalReceived below.
                    this.SortProceduresByClaimId(true);
                    foreach (ProcedureEstData procEstData in this.AllInsProcedures)
                    {
                        if (procEstData._GuesProcedureRec != null)
                        {
                            // Procedures whose chart status is Undefined are left out of the claim
                            // total.
                            if (procEstData._GuesProcedureRec.ChartStatus != EChartStatus.Undefined)
                            {
                                found = false;
                                j = 0;
                                // Linear search of the claim's procedures by ProcedureId, stopping
                                // at the first match.
                                while (j < claimProcs.Count && !found)
                                {
                                    GuesProcedureRecord procRec = claimProcs[j];

                                    if (procEstData._GuesProcedureRec.ProcedureId == procRec.ProcedureId)
                                    {
                                        found = true;
                                    }

                                    j++;
                                }
                                if (found)
                                {
                                    if (primary)
                                    {
                                        claimAmount += procEstData.GetInsuranceEstimate(EInsurancePosition.Primary);

                                    }
                                    else
                                    {
                                        // primaryClaimId tracks the claim of the last counted
                                        // procedure, so primClaimAmount is read only from the
                                        // procedure that opens a new claim group;
                                        // SetInsurancePayments zeroed TotalReceived on the others
                                        // in its pass.
                                        if (primaryClaimId != procEstData._GuesProcedureRec.ClaimId)
                                        {
                                            primaryClaimId = procEstData._GuesProcedureRec.ClaimId;
                                            primClaimAmount = procEstData._GuesProcedureRec.TotalReceived;
                                        }
                                        claimSecAmount += procEstData._GuesProcedureRec.Amount;
                                        totalSecEst += procEstData.GetInsuranceEstimate(EInsurancePosition.Secondary);
                                    }
                                }
                            }
                        }
                    }
                    if (!primary)
                    {

                        // The secondary can cover at most what remains of the claim's fees after
                        // the primary's receipts; a negative remainder counts as zero, which makes
                        // the secondary total 0.
                        decimal remSecBenefit = claimSecAmount - primClaimAmount;
                        if (remSecBenefit < 0)
                        {
                            remSecBenefit = 0;
                        }
                        if (totalSecEst > remSecBenefit)
                        {
                            totalSecEst = remSecBenefit;
                        }
                        claimAmount += totalSecEst;
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure is logged to the console and the claim estimate is reported as 0.
                System.Console.WriteLine("Error getting claim estimate : " + e.Message);
                claimAmount = 0;
            }

            return claimAmount;
        }

        /// <summary>
        /// Adds the primary or secondary estimate over every family procedure that passes the
        /// filters: treatment-plan only, case and visit, completed only, not DonotBillIns, and
        /// optionally not waiting on an unpaid claim. With UseDentalPlanMaximums false the estimate
        /// without maximums is used. Secondary amounts are gathered per claim group and capped at
        /// fees minus primary receipts. An exception is logged and the partial sum returned.
        /// </summary>
        public decimal GetTotalFamilySingleInsEst(bool primary,
                                                   int visitNumber,
                                                   bool useVisitNumber,
                                                   bool useCaseId,
                                                   bool ShowCompProcsOnly,
                                                   bool ShowTxProcsOnly = false,
                                                   bool ExcludeOutstandingToIns = false)
        {
            decimal totalInsEst = 0;
            decimal totalSecEst = 0;
            decimal claimSecAmount = 0;
            Int32 primaryClaimId = 0;
            Decimal primClaimAmount = 0;
            bool useProcedure = false;


            // A cleared estimator has no list, so the total is 0.
            if (this.AllInsProcedures == null)
            {
                return totalInsEst;
            }
            try
            {
                // Claim-id order keeps each claim's procedures together for the per-claim
                // secondary cap below.
                this.SortProceduresByClaimId(true);
                foreach (ProcedureEstData procEstData in this.AllInsProcedures)
                {
                    useProcedure = false;
                    // With ShowTxProcsOnly only treatment-plan procedures go on to the case
                    // checks; without it every procedure does.
                    if ((ShowTxProcsOnly && procEstData.IsA_Tx_procedure) || !ShowTxProcsOnly)
                    {
                        // Without useCaseId every procedure passes; with it only procedures of
                        // this CaseId pass, and their visit number must also match unless
                        // useVisitNumber is false.
                        if (!useCaseId)
                        {
                            useProcedure = true;
                        }
                        else if (procEstData._GuesProcedureRec.TxCaseId == this.CaseId)
                        {
                            if (procEstData._GuesProcedureRec.TxCaseVistNumber == visitNumber || !useVisitNumber)
                            {
                                useProcedure = true;
                            }
                        }

                        // ShowCompProcsOnly removes treatment-plan procedures even when
                        // ShowTxProcsOnly admitted them, so with both flags true nothing is
                        // counted.
                        if (ShowCompProcsOnly && procEstData.IsA_Tx_procedure)
                        {
                            useProcedure = false;
                        }
                    }
                    // DonotBillIns excludes a procedure whatever the other filters said.
                    if (procEstData._GuesProcedureRec.DonotBillIns)
                    {
                        useProcedure = false;
                    }

                    if (useProcedure)
                    {
                        // With ExcludeOutstandingToIns, a claim created but not yet paid at either
                        // position removes the procedure.
                        if (ExcludeOutstandingToIns)
                        {
                            if (procEstData._GuesProcedureRec.PrimaryInsCreated && !procEstData._GuesProcedureRec.PrimaryInsPaid)
                            {
                                useProcedure = false;
                            }
                            if (procEstData._GuesProcedureRec.SecondaryInsCreated && !procEstData._GuesProcedureRec.SecondaryInsPaid)
                            {
                                useProcedure = false;
                            }
                        }
                    }

                    if (useProcedure)
                    {
                        if (primary)
                        {
                            // Without plan maximums the uncapped estimate is summed; the same
                            // switch appears in each estimate total below.
                            if (!this.UseDentalPlanMaximums)
                            {
                                totalInsEst += procEstData.GetInsuranceEstimateWOutMax(EInsurancePosition.Primary);
                            }
                            else
                            {
                                totalInsEst += procEstData.GetInsuranceEstimate(EInsurancePosition.Primary);
                            }
                        }
                        else
                        {
                            decimal secEst = 0;
                            if (!this.UseDentalPlanMaximums)
                            {
                                secEst = procEstData.GetInsuranceEstimateWOutMax(EInsurancePosition.Secondary);
                            }
                            else
                            {
                                secEst = procEstData.GetInsuranceEstimate(EInsurancePosition.Secondary);
                            }
                            // At each change of claim id the pending secondary sum may be flushed
                            // into the total. If the previous group had a primary receipt, the
                            // pending sum is capped at that group's fees minus the receipt and
                            // added; if this procedure's primary claim is paid, whatever is still
                            // pending is added uncapped. Either way a new group starts with this
                            // procedure's claim and receipt. When neither holds, the pending sums
                            // carry on into this procedure's group. Example: fees 200, receipt
                            // 150, pending 80 are added as 50.
                            if (primaryClaimId != procEstData._GuesProcedureRec.ClaimId)
                            {
                                if (primClaimAmount > 0)
                                {

                                    decimal remSecBenefit = claimSecAmount - primClaimAmount;
                                    if (remSecBenefit < 0)
                                    {
                                        remSecBenefit = 0;
                                    }

                                    if (totalSecEst > remSecBenefit)
                                    {
                                        totalSecEst = remSecBenefit;
                                    }
                                    totalInsEst += totalSecEst;
                                    totalSecEst = 0;
                                    claimSecAmount = 0;
                                    primaryClaimId = procEstData._GuesProcedureRec.ClaimId;
                                    primClaimAmount = procEstData._GuesProcedureRec.TotalReceived;
                                }
                                if (procEstData.GetClaimPaid(EInsurancePosition.Primary))
                                {
                                    totalInsEst += totalSecEst;
                                    totalSecEst = 0;
                                    claimSecAmount = 0;
                                    primaryClaimId = procEstData._GuesProcedureRec.ClaimId;
                                    primClaimAmount = procEstData._GuesProcedureRec.TotalReceived;
                                }
                            }

                            // After any flush, this procedure's secondary estimate and fee join
                            // the running group.
                            totalSecEst += secEst;
                            claimSecAmount += procEstData._GuesProcedureRec.Amount;
                        }
                    }
                }
                // The last group is capped the same way. Example: fees 100, primary receipt 70,
                // pending secondary 40 adds 30.
                if (!primary)
                {

                    decimal remSecBenefit = claimSecAmount - primClaimAmount;
                    if (remSecBenefit < 0)
                    {
                        remSecBenefit = 0;
                    }
                    if (totalSecEst > remSecBenefit)
                    {
                        totalSecEst = remSecBenefit;
                    }
                    totalInsEst += totalSecEst;
                }
            }
            catch (Exception e)
            {
                // The error is only logged; whatever had been added before the failure is
                // returned.
                System.Console.WriteLine("An error occurred while calculating totalInsEst: " + e.Message);
            }

            return totalInsEst;
        }

        //GetTotalTxInsEst only of patient from a treatment plan case and visit number 
        public decimal GetTotalTxCaseInsEst(int visitNumber, int patId, bool useVisitNumber, bool useCaseId)
        {
            // Primary plus secondary treatment-plan estimates for one patient, both taken through
            // GetTotalPatSingleInsEst with the same case and visit filters.
            return this.GetTotalPatSingleInsEst(true, patId, visitNumber, useVisitNumber, useCaseId) + this.GetTotalPatSingleInsEst(false, patId, visitNumber, useVisitNumber, useCaseId);
        }

        //GetTotalTxInsEst only of patient from a treatment plan case and visit number 
        public decimal GetTotalPatSingleInsEst(bool primary, int patId, int visitNumber, bool useVisitNumber, bool useCaseId)
        {
            // Adds the chosen position's estimate over the treatment-plan procedures of patId,
            // filtered by case and visit like the family total. Secondary estimates are summed
            // directly, without the per-claim cap GetTotalFamilySingleInsEst applies, and the list
            // is not re-sorted. Errors are logged and the partial sum returned.
            decimal totalInsEst = 0;
            bool useProcedure = false;


            if (this.AllInsProcedures == null)
            {
                return totalInsEst;
            }
            try
            {

                foreach (ProcedureEstData procEstData in this.AllInsProcedures)
                {
                    useProcedure = false;

                    // Only treatment-plan procedures of the given patient can count; completed
                    // work is ignored here.
                    if (procEstData.IsA_Tx_procedure && patId == procEstData._GuesProcedureRec.PatId)
                    {
                        if (!useCaseId)
                        {
                            useProcedure = true;
                        }

                        else if (procEstData._GuesProcedureRec.TxCaseId == this.CaseId)
                        {
                            if (procEstData._GuesProcedureRec.TxCaseVistNumber == visitNumber || !useVisitNumber)
                            {
                                useProcedure = true;
                            }
                        }
                    }

                    if (useProcedure)
                    {
                        if (primary)
                        {
                            
                                if (!UseDentalPlanMaximums)
                                {
                                    totalInsEst += procEstData.GetInsuranceEstimateWOutMax(EInsurancePosition.Primary);
                                }
                                else
                                {
                                    totalInsEst += procEstData.GetInsuranceEstimate(EInsurancePosition.Primary);
                                }
                            
                        }
                        else
                        {

                            if (!UseDentalPlanMaximums)
                            {
                                totalInsEst += procEstData.GetInsuranceEstimateWOutMax(EInsurancePosition.Secondary);
                            }
                            else
                            {
                                totalInsEst += procEstData.GetInsuranceEstimate(EInsurancePosition.Secondary);
                            }
                           

                            
                        }
                    }
                }
            }

            catch (Exception e)
            {
                System.Console.WriteLine("An error occurred while calculating TotalPatSingleInsEst: " + e.Message);

            }

            return totalInsEst;
        }

        public decimal GetTodaysTotalInsEst(Int32 patID, bool family)
        {
            // Today's primary plus secondary insurance estimate; the claim fee and primary receipt
            // values handed back through out are discarded, and a negative total becomes 0.
            decimal todaysTotalInsEst = 0;
            decimal priInsEst = 0;
            decimal secInsEst = 0;
            decimal claimAmount = 0;
            decimal priTotalReceived = 0;

            priInsEst = this.GetTodaysSingleInsEst(patID, family, EInsurancePosition.Primary, out claimAmount, out priTotalReceived);
            secInsEst = this.GetTodaysSingleInsEst(patID, family, EInsurancePosition.Secondary, out claimAmount, out priTotalReceived);
            todaysTotalInsEst = priInsEst + secInsEst;
            if (todaysTotalInsEst < 0)
            {
                todaysTotalInsEst = 0;
            }

            return todaysTotalInsEst;
        }

        public decimal GetTodaysSingleInsEst(
                                                Int32 patID,
                                                bool family,
                                                EInsurancePosition position,
                                                out decimal claimAmount,
                                                out decimal primTotalReceived
                                            )
        {
            // Considers only completed procedures dated on the data source's current date, for
            // patID or, with family, for any family member. Primary returns a plain sum; secondary
            // groups by claim and caps each group at fees minus primary receipts, as
            // GetTotalFamilySingleInsEst does. The out values hold the last group's fee sum and
            // primary receipt after the final cap, and stay 0 for the primary position.
            decimal todaysSingleInsEst = 0;
            bool useProcedure = false;
            primTotalReceived = 0;
            claimAmount = 0;
            decimal secInsEst = 0;
            int primaryClaimId = 0;

            if (this.AllInsProcedures == null)
            {
                return todaysSingleInsEst;
            }

            try
            {
                // Claim-id order groups each claim's procedures for the secondary cap.
                this.SortProceduresByClaimId(true);

                foreach (ProcedureEstData procEstData in this.AllInsProcedures)
                {
                    useProcedure = false;
                    // The date test is equality of DateTime values, so time of day must match as
                    // well as the day.
                    if (!procEstData.IsA_Tx_procedure && procEstData._GuesProcedureRec.Date == this._dataAccess.GetCurrentDate())
                    {
                        if (procEstData._GuesProcedureRec.PatId == patID || family)
                        {
                            useProcedure = true;
                        }
                    }

                    if (useProcedure)
                    {
                        if (position == EInsurancePosition.Primary)
                        {
                            if (!this.UseDentalPlanMaximums)
                            {
                                todaysSingleInsEst += procEstData.GetInsuranceEstimateWOutMax(EInsurancePosition.Primary);
                            }
                            else
                            {
                                todaysSingleInsEst += procEstData.GetInsuranceEstimate(EInsurancePosition.Primary);
                            }
                        }
                        else if (position == EInsurancePosition.Secondary)
                        {
                            decimal secEst = 0;
                            if (!this.UseDentalPlanMaximums)
                            {
                                secEst += procEstData.GetInsuranceEstimateWOutMax(EInsurancePosition.Secondary);
                            }
                            else
                            {
                                secEst += procEstData.GetInsuranceEstimate(EInsurancePosition.Secondary);
                            }
                            // Same claim-group flushing as in GetTotalFamilySingleInsEst: a group
                            // with a primary receipt is capped and added, a paid primary claim
                            // flushes uncapped, and otherwise pending amounts carry over.
                            if (primaryClaimId != procEstData._GuesProcedureRec.ClaimId)
                            {
                                if (primTotalReceived > 0)
                                {
                                    decimal remSecBenefit = claimAmount - primTotalReceived;
                                    if (remSecBenefit < 0)
                                    {
                                        remSecBenefit = 0;
                                    }
                                    if (secInsEst > remSecBenefit)
                                    {
                                        secInsEst = remSecBenefit;
                                    }
                                    todaysSingleInsEst += secInsEst;
                                    secInsEst = 0;
                                    claimAmount = 0;
                                    primaryClaimId = procEstData._GuesProcedureRec.ClaimId;
                                    primTotalReceived = procEstData._GuesProcedureRec.TotalReceived;
                                }

                                if (procEstData.GetClaimPaid(EInsurancePosition.Primary))
                                {
                                    todaysSingleInsEst += secInsEst;
                                    secInsEst = 0;
                                    claimAmount = 0;
                                    primaryClaimId = procEstData._GuesProcedureRec.ClaimId;
                                    primTotalReceived = procEstData._GuesProcedureRec.TotalReceived;
                                }
                            }
                            // This procedure's secondary estimate and fee join the running group
                            // after any flush.
                            secInsEst += secEst;
                            claimAmount += procEstData._GuesProcedureRec.Amount;

                        }
                    }
                }
                // The final group is capped; claimAmount and primTotalReceived keep that group's
                // values for the caller.
                if (position == EInsurancePosition.Secondary)
                {
                    decimal remSecBenefit = claimAmount - primTotalReceived;
                    if (remSecBenefit < 0)
                    {
                        remSecBenefit = 0;
                    }
                    if (secInsEst > remSecBenefit)
                    {
                        secInsEst = remSecBenefit;
                    }
                    todaysSingleInsEst += secInsEst;
                }
            }
            catch (Exception ex)
            {
                // On error the estimate gathered so far is returned and the out values keep
                // whatever they held.
                System.Console.WriteLine("An error occurred while calculating TodaysSingleInsEst: " + ex.Message);
            }

            return todaysSingleInsEst;
        }

        public int HasOutstandingClaim()
        {
            // Returns 1 at the first completed procedure whose primary or secondary claim was
            // created but not paid, otherwise 0. It reads AllInsProcedures without a null check,
            // so it must be called while the list exists, not after ClearMemory.
            int isOutstanding = 0;

            bool useProcedure = false;
            foreach (ProcedureEstData procEstData in this.AllInsProcedures)
            {
                useProcedure = false;
                // Treatment-plan procedures have no claims to be outstanding, so only completed
                // work is checked.
                if (!procEstData.IsA_Tx_procedure)
                {
                    useProcedure = true;
                }

                if (useProcedure)
                {
                    if (procEstData._GuesProcedureRec.PrimaryInsCreated && !procEstData._GuesProcedureRec.PrimaryInsPaid)
                    {
                        isOutstanding = 1;
                        break;
                    }

                    if (procEstData._GuesProcedureRec.SecondaryInsCreated && !procEstData._GuesProcedureRec.SecondaryInsPaid)
                    {
                        isOutstanding = 1;
                        break;
                    }
                }
            }

            return isOutstanding;
        }

        public decimal GetPatTotalTxProcEstDeductible(int visitNumber, bool useVisitNumber, bool useCaseId)
        {
            // Primary plus secondary deductible applied to the main patient's treatment-plan
            // procedures, filtered by case and visit.
            return this.GetTotalSingleEstDeductible(true, true, visitNumber, useVisitNumber, useCaseId, true) + this.GetTotalSingleEstDeductible(false, true, visitNumber, useVisitNumber, useCaseId, true);

        }

        public decimal GetTotalTxProcEstDeductible(int visitNumber, bool useVisitNumber, bool useCaseId)
        {
            // Primary plus secondary deductible applied to every family member's treatment-plan
            // procedures, filtered by case and visit.
            return GetTotalSingleEstDeductible(true, false, visitNumber, useVisitNumber, useCaseId, true) + GetTotalSingleEstDeductible(false, false, visitNumber, useVisitNumber, useCaseId, true);
        }

        public decimal GetTotalSingleEstDeductible(bool primary, bool PatOnly, int visitNumber, bool useVisitNumber, bool useCaseId, bool ShowTxProcsOnly)
        {
            // Adds GetDedAmount for one position. Only treatment-plan procedures can count, and
            // only when ShowTxProcsOnly is true, so false always gives 0. PatOnly then limits the
            // sum to PatId's procedures. There is no exception handling here.
            decimal deductible = 0;

            if (this.AllInsProcedures == null)
            {
                return deductible;
            }

            foreach (ProcedureEstData procEstData in this.AllInsProcedures)
            {
                bool useProcedure = false;
                if (ShowTxProcsOnly && procEstData.IsA_Tx_procedure)
                {
                    if (!useCaseId)
                    {
                        useProcedure = true;
                    }
                    else if (procEstData._GuesProcedureRec.TxCaseId == this.CaseId)
                    {
                        if (procEstData._GuesProcedureRec.TxCaseVistNumber == visitNumber || !useVisitNumber)
                        {
                            useProcedure = true;
                        }
                    }
                }

                // The patient filter runs after the case filter and can only remove procedures.
                if (PatOnly)
                {
                    if (this.PatId != procEstData._GuesProcedureRec.PatId)
                    {
                        useProcedure = false;
                    }
                }

                if (useProcedure)
                {
                    if (primary)
                    {
                        deductible = deductible + procEstData.GetDedAmount(EInsurancePosition.Primary);
                    }
                    else
                    {
                        deductible = deductible + procEstData.GetDedAmount(EInsurancePosition.Secondary);
                    }
                }
            }

            return deductible;
        }

        public decimal GetTodaysTotalGuarEst(int visitNumber, bool useVisitNumber, bool useCaseId, bool useFamily)
        {
            // Today's patient portion for the main patient or, with useFamily, the family, plus
            // today's procedures that are not in the merged list. Both insurance estimates are
            // taken first because the out values of the secondary call feed the cap below. The
            // result is floored at 0.
            decimal todaysSingleInsEst;
            decimal todaysSecInsEst;
            decimal claimAmount, primTotalReceived;
            // The primary call's out values are overwritten by the secondary call on the next
            // line; only the secondary call's claim fee and primary receipt are used later.
            todaysSingleInsEst = GetTodaysSingleInsEst(this.PatId, useFamily, EInsurancePosition.Primary, out claimAmount, out primTotalReceived);
            todaysSecInsEst = GetTodaysSingleInsEst(this.PatId, useFamily, EInsurancePosition.Secondary, out claimAmount, out primTotalReceived);
            todaysSingleInsEst = todaysSingleInsEst + todaysSecInsEst;
            decimal todaysTotalGuarPortion = 0;
            decimal claimPatientPortion = 0;

            // The list check comes after the two estimate calls, which each return 0 for a null
            // list on their own.
            if (this.AllInsProcedures == null)
            {
                return todaysTotalGuarPortion;
            }
            try
            {
                foreach (ProcedureEstData procEstData in this.AllInsProcedures)
                {
                    bool useProcedure = false;
                    // Exact DateTime equality with the current date, as in GetTodaysSingleInsEst.
                    if (procEstData._GuesProcedureRec.Date == this._dataAccess.GetCurrentDate())
                    {
                        if (useFamily || procEstData._GuesProcedureRec.PatId == this.PatId)
                        {

                            if (!useCaseId)
                            {
                                useProcedure = true;
                            }
                            else if (procEstData._GuesProcedureRec.TxCaseId == this.CaseId)
                            {
                                if (procEstData._GuesProcedureRec.TxCaseVistNumber == visitNumber || !useVisitNumber)
                                {
                                    useProcedure = true;
                                }
                            }
                        }
                    }

                    // Treatment-plan procedures are dropped after the date and case checks.
                    if (procEstData.IsA_Tx_procedure)
                    {
                        useProcedure = false;
                    }

                    if (useProcedure)
                    {
                        if (!this.UseDentalPlanMaximums)
                        {
                            // Portion from procedures already on a claim is kept apart so the cap
                            // below can tell when all of today's portion came from claimed work.
                            if (procEstData._GuesProcedureRec.ClaimId != 0)
                            {
                                claimPatientPortion += procEstData.PatPortionWout;
                            }
                            todaysTotalGuarPortion = todaysTotalGuarPortion + procEstData.PatPortionWout;
                        }
                        else
                        {
                            if (procEstData._GuesProcedureRec.ClaimId != 0)
                            {
                                claimPatientPortion += procEstData.PatPortion;
                            }
                            todaysTotalGuarPortion = todaysTotalGuarPortion + procEstData.PatPortion;
                        }
                    }
                }
                // Procedures dated today that are missing from the merged list add their fees less
                // claim receipts.
                todaysTotalGuarPortion = todaysTotalGuarPortion + GetAdditionalTodaysGuarPortion(useFamily);
            }
            catch (Exception e)
            {
                System.Console.WriteLine("An error occurred while calculating  TodaysTotalGuarEst: " + e.Message);
            }

            // The cap runs only when today's whole portion came from claimed procedures, which
            // includes the case where both are 0. Example: last claim group fees 300, today's
            // estimates 200, primary receipt 0 leave 100, so a portion of 120 drops to 100.
            if (todaysTotalGuarPortion == claimPatientPortion)
            {
                decimal remainingBenefits = claimAmount - todaysSingleInsEst - primTotalReceived;
                if (todaysTotalGuarPortion > remainingBenefits)
                {
                    todaysTotalGuarPortion = remainingBenefits;
                }

            }
            // Any negative result, including one from the cap above, is reported as 0.
            if (todaysTotalGuarPortion < 0)
            {
                todaysTotalGuarPortion = 0;
            }

            return todaysTotalGuarPortion;


        }

        private decimal GetAdditionalTodaysGuarPortion(bool useFamily)
        {
            // Reads today's procedures for the guarantor or the main patient, drops those already
            // in AllInsProcedures, adds their fees and subtracts the receipts of each distinct
            // claim they sit on. Example: extra procedures of 80 and 40 on one claim that received
            // 50 give 70. No case, visit or treatment-plan filter applies here.
            decimal additionalTodaysGuarPortion = 0;
            DateTime currentDateTime = this._dataAccess.GetCurrentDate();
            List<int> claimIdList = new List<int>();
            EntityCollection<GuesProcedureRecord> procedures = null;
            if (useFamily)
            {
                // The connection is cast to IConnection for these record queries.
                procedures = GuesProcedureRecord.GetProceduresByGuarAndDate((IConnection)this._connection, GuarId, currentDateTime);
            }
            else
            {
                procedures = GuesProcedureRecord.GetProceduresByPatIdAndDate((IConnection)this._connection, PatId, currentDateTime);
            }
            //remove procs already in AllInsProcedures
            for (int i = procedures.Count - 1; i >= 0; i--)
            {
                // The walk runs from the end so RemoveAt doesn't shift entries not yet checked.
                GuesProcedureRecord guesProcRec = procedures[i];
                foreach (ProcedureEstData procEstData in this.AllInsProcedures)
                {
                    if (procEstData._GuesProcedureRec.ProcedureId == guesProcRec.ProcedureId)
                    {
                        procedures.RemoveAt(i);
                    }
                }
            }

            if (procedures.Count > 0)
            {
                foreach (GuesProcedureRecord procRec in procedures)
                {
                    bool foundClaimId = false;
                    // Each claim id is collected once, so a claim's receipts are subtracted once
                    // however many of its procedures are present.
                    foreach (int claimId in claimIdList)
                    {
                        if (claimId == procRec.ClaimId)
                        {
                            foundClaimId = true;
                        }
                    }
                    additionalTodaysGuarPortion += procRec.Amount;

                    if (!foundClaimId)
                    {
                        claimIdList.Add(procRec.ClaimId);
                    }
                }
                if (claimIdList.Count > 0)
                {
                    foreach (int claimId in claimIdList)
                    {
                        // Receipts are subtracted from the fee total once per distinct claim.
                        additionalTodaysGuarPortion = additionalTodaysGuarPortion - this.GetClaimsPaidAmount(claimId);
                    }
                }
            }
            return additionalTodaysGuarPortion;
        }

        private decimal GetClaimsPaidAmount(int primClaimId)
        {

            // TotalReceived of the claim plus that of the claim its PrimClaimId names; 0 when the
            // claim isn't found. Example: 50 received plus 20 on the linked claim gives 70.
            // Lookups go through ClaimRecord.SelectByClaimId rather than this estimator's
            // connection or data source.
            decimal primClaimTotalReceived = 0;

            EntityCollection<ClaimRecord> claimList = ClaimRecord.SelectByClaimId(primClaimId);
            if (claimList.Count > 0)
            {
                primClaimTotalReceived += claimList[0].TotalReceived;
                if (claimList[0].PrimClaimId != 0)
                {
                    EntityCollection<ClaimRecord> secclaimList = ClaimRecord.SelectByClaimId(claimList[0].PrimClaimId);
                    if (secclaimList.Count > 0)
                    {
                        primClaimTotalReceived += secclaimList[0].TotalReceived;
                    }
                }
            }

            return primClaimTotalReceived;
        }

        public decimal GetTotalGuarEst(int visitNumber, bool useVisitNumber, bool useCaseId, bool useFamily)
        {
            // Adds each procedure's patient portion for the main patient or, with useFamily, the
            // whole family, filtered by case and visit; completed and treatment-plan procedures
            // both count. PatPortionWout is used when plan maximums are off.
            decimal totalGuarPortion = 0;

            bool useProcedure = false;

            if (this.AllInsProcedures == null)
            {
                return totalGuarPortion;
            }
            try
            {
                foreach (ProcedureEstData procEstData in this.AllInsProcedures)
                {
                    useProcedure = false;
                    // The patient filter is tested first; the case and visit checks then work as
                    // in the other totals.
                    if (useFamily || (procEstData._GuesProcedureRec.PatId == this.PatId))
                    {
                        if (!useCaseId)
                        {
                            useProcedure = true;
                        }
                        else if (procEstData._GuesProcedureRec.TxCaseId == this.CaseId)
                        {
                            if (procEstData._GuesProcedureRec.TxCaseVistNumber == visitNumber || !useVisitNumber)
                            {
                                useProcedure = true;
                            }
                        }
                    }
                    if (useProcedure)
                    {
                        if (!this.UseDentalPlanMaximums)
                        {
                            totalGuarPortion = totalGuarPortion + procEstData.PatPortionWout;
                        }
                        else
                        {
                            totalGuarPortion = totalGuarPortion + procEstData.PatPortion;
                        }
                    }
                }
            }

            catch (Exception e)
            {
                System.Console.WriteLine("An error occurred while calculating the TotalGuarEst: " + e.Message);
            }
            return totalGuarPortion;
        }

        public decimal GetTotalPatPortion(int visitNumber, bool useVisitNumber, bool useCaseId)
        {
            // Patient portion over every procedure in the list, for all family members, filtered
            // only by case and visit; there is no patient filter.
            decimal totalGuarPortion = 0;

            bool useProcedure = false;

            if (this.AllInsProcedures == null)
            {
                return totalGuarPortion;
            }
            try
            {
                foreach (ProcedureEstData procEstData in this.AllInsProcedures)
                {
                    useProcedure = false;
                    if (!useCaseId)
                    {
                        useProcedure = true;
                    }
                    else if (procEstData._GuesProcedureRec.TxCaseId == this.CaseId)
                    {
                        if (procEstData._GuesProcedureRec.TxCaseVistNumber == visitNumber || !useVisitNumber)
                        {
                            useProcedure = true;
                        }
                    }

                    if (useProcedure)
                    {
                        if (!this.UseDentalPlanMaximums)
                        {
                            totalGuarPortion = totalGuarPortion + procEstData.PatPortionWout;
                        }
                        else
                        {
                            totalGuarPortion = totalGuarPortion + procEstData.PatPortion;
                        }
                    }
                }
            }

            catch (Exception e)
            {
                System.Console.WriteLine("An error occurred while calculating the TotalPatPortion: " + e.Message);
            }
            return totalGuarPortion;
        }

        public decimal GetTotalTxPlanPatPortion(int visitNumber, bool useVisitNumber, bool useCaseId)
        {
            // Patient portion over treatment-plan procedures only, for the whole family, filtered
            // by case and visit.
            decimal totalGuarPortion = 0;

            bool useProcedure = false;

            if (this.AllInsProcedures == null)
            {
                return totalGuarPortion;
            }
            try
            {
                foreach (ProcedureEstData procEstData in this.AllInsProcedures)
                {
                    useProcedure = false;
                    if (procEstData.IsA_Tx_procedure)
                    {
                        if (!useCaseId)
                        {
                            useProcedure = true;
                        }
                        else if (procEstData._GuesProcedureRec.TxCaseId == this.CaseId)
                        {
                            if (procEstData._GuesProcedureRec.TxCaseVistNumber == visitNumber || !useVisitNumber)
                            {
                                useProcedure = true;
                            }
                        }
                    }
                    if (useProcedure)
                    {
                        if (!this.UseDentalPlanMaximums)
                        {
                            totalGuarPortion = totalGuarPortion + procEstData.PatPortionWout;
                        }
                        else
                        {
                            totalGuarPortion = totalGuarPortion + procEstData.PatPortion;
                        }
                    }
                }
            }

            catch (Exception e)
            {
                System.Console.WriteLine("An error occurred while calculating the TotalTxPlanPatPortion: " + e.Message);
            }
            return totalGuarPortion;
        }

        public decimal GetTotalProcAmount(int visitNumber, bool useVisitNumber, bool useCaseId)
        {
            // Sum of procedure fees over the whole list, filtered only by case and visit; no
            // insurance figures are involved.
            decimal totalProcAmount = 0;

            bool useProcedure = false;

            if (this.AllInsProcedures == null)
            {
                return totalProcAmount;
            }
            try
            {
                foreach (ProcedureEstData procEstData in this.AllInsProcedures)
                {

                    useProcedure = false;
                    if (!useCaseId)
                    {
                        useProcedure = true;
                    }
                    else if (procEstData._GuesProcedureRec.TxCaseId == this.CaseId)
                    {
                        if (procEstData._GuesProcedureRec.TxCaseVistNumber == visitNumber || !useVisitNumber)
                        {
                            useProcedure = true;
                        }
                    }
                    if (useProcedure)
                    {
                        totalProcAmount = totalProcAmount + procEstData._GuesProcedureRec.Amount;
                    }
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine("An error occurred while calculating the TotalProcAmount : " + e.Message);
            }

            return totalProcAmount;
        }

        public decimal GetTotalTxPlanProcAmount(int visitNumber, bool useVisitNumber, bool useCaseId)
        {
            // Sum of fees over treatment-plan procedures, filtered by case and visit.
            decimal totalProcAmount = 0;

            bool useProcedure = false;

            if (this.AllInsProcedures == null)
            {
                return totalProcAmount;
            }
            try
            {
                foreach (ProcedureEstData procEstData in this.AllInsProcedures)
                {

                    useProcedure = false;
                    if (procEstData.IsA_Tx_procedure)
                    {
                        if (!useCaseId)
                        {
                            useProcedure = true;
                        }
                        else if (procEstData._GuesProcedureRec.TxCaseId == this.CaseId)
                        {
                            if (procEstData._GuesProcedureRec.TxCaseVistNumber == visitNumber || !useVisitNumber)
                            {
                                useProcedure = true;
                            }
                        }
                    }
                    if (useProcedure)
                    {
                        totalProcAmount = totalProcAmount + procEstData._GuesProcedureRec.Amount;
                    }
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine("An error occurred while calculating the TotalTxPlanProcAmount : " + e.Message);
            }

            return totalProcAmount;
        }

        public decimal LoadTotalTxPlanProcAmountbyGuar(Int32 patId, Int32 guarId)
        {
            // Reads the guarantor's treatment-plan procedures from the data source instead of
            // AllInsProcedures, so it sums stored records, not the merged list, and keeps only
            // patId's fees. _dataAccess must be set, so it fails after ClearMemory.
            decimal totalProcAmount = 0;
            EntityCollection<GuesProcedureRecord> procRecs = this._dataAccess.GetTxProceduresByGuar(guarId, 0);
            foreach (GuesProcedureRecord procRec in procRecs)
            {
                if (procRec.PatId == patId)
                {
                    totalProcAmount += procRec.Amount;
                }
            }
            
            return totalProcAmount;
        }

        public decimal GetTotalTxPlanProcAmount(Int32 patId)
        {
            // Sum of fees over treatment-plan procedures of one patient; a patId of 0 takes every
            // family member.
            decimal totalProcAmount = 0;

            bool useProcedure = false;

            if (this.AllInsProcedures == null)
            {
                return totalProcAmount;

            }
            try
            {
                foreach (ProcedureEstData procEstData in this.AllInsProcedures)
                {
                    useProcedure = false;
                    if (procEstData.IsA_Tx_procedure)
                    {
                        if (patId == 0 || procEstData._GuesProcedureRec.PatId == patId)
                        {
                            useProcedure = true;
                        }
                    }

                    if (useProcedure)
                    {
                        totalProcAmount = totalProcAmount + procEstData._GuesProcedureRec.Amount;
                    }
                }
            }

            catch (Exception e)
            {
                System.Console.WriteLine("An error occurred while calculating the TotalTxPlanProcAmount : " + e.Message);
            }

            return totalProcAmount;
        }

        public decimal GetSinglePendingInsEstYTD(EInsurancePosition position, bool familyFlag)
        {
            // Adds the estimate for one position over completed procedures whose claim at that
            // position isn't paid and that fall in the current plan year. Only the main patient
            // counts unless familyFlag is set. GetInsuranceEstimate is used whatever
            // UseDentalPlanMaximums says, and there is no exception handling.
            decimal insEst = 0;
            bool useProcedure = false;

            if (this.AllInsProcedures == null)
            {
                return insEst;
            }

            foreach (ProcedureEstData procEstData in this.AllInsProcedures)
            {
                useProcedure = true;
                if (procEstData.IsA_Tx_procedure)
                {
                    useProcedure = false;
                }
                if (!familyFlag)
                {
                    if (procEstData._GuesProcedureRec.PatId != this.PatId)
                    {
                        useProcedure = false;
                    }
                }
                if (procEstData.GetClaimPaid(position))
                {
                    useProcedure = false;
                }
                // Procedures dated before their plan's renewal date belong to the previous benefit
                // year and are left out.
                if (!this.IsForThisYear(procEstData, position))
                {
                    useProcedure = false;
                }

                if (useProcedure)
                {
                    insEst += procEstData.GetInsuranceEstimate(position);
                }
            }

            return insEst;
        }

        private int GetInsuranceId(ProcedureEstData procedure, EInsurancePosition position)
        {
            // The plan id recorded on the procedure for that position; IsForThisYear compares it
            // with each estimator's InsId.
            return procedure.GetPlanId(position);
        }

        private bool IsForThisYear(ProcedureEstData procedure, EInsurancePosition position)
        {
            // True unless an estimator for the procedure's plan is found and the procedure is
            // dated before that plan's renewal date. A plan id of 0, no estimators, or no matching
            // estimator all count as this year.
            bool isForThisYear = true;
            int insId = this.GetInsuranceId(procedure, position);

            if (insId != 0 && this._allInsEstimators != null)
            {
                int index = this.FindSingleInsuranceEstimatorIndex(insId);
                if (index >= 0)
                {
                    if (procedure._GuesProcedureRec.Date < this._allInsEstimators[index].InsurancePlanData.RenDate)
                    {
                        isForThisYear = false;
                    }
                }
            }

            return isForThisYear;
        }

        private int FindSingleInsuranceEstimatorIndex(int id)
        {
            // Returns the last estimator whose InsId matches, since the loop doesn't stop at a
            // match; -1 when none does.
            int index = -1;

            for (int i = 0; i < _allInsEstimators.Count; i++)
            {
                if (_allInsEstimators[i].InsurancePlanData.InsId() == id)
                {
                    index = i;
                }
            }
            return index;
        }

        public IInsuranceBenefits GetInsuranceBenefits(int patId, EInsurancePosition position, bool familyFlag)
        {
            // Side effect: GetInsEstimator for patId replaces PrimaryInsEstimator or
            // SecondaryInsEstimator, which later changes what PreEstRequired, GetInsId,
            // GetRenewalDate and TotalPatBenefitRemain read. With no estimator, or a position
            // other than Primary or Secondary, an empty InsuranceBenefits is returned.
            if (position == EInsurancePosition.Primary)
            {
                this.PrimaryInsEstimator = this.GetInsEstimator(patId, position);
                if (this.PrimaryInsEstimator != null)
                {
                    return this.PrimaryInsEstimator.GetInsuranceBenefits(patId, this, position, familyFlag);
                }
            }
            else if (position == EInsurancePosition.Secondary)
            {
                this.SecondaryInsEstimator = this.GetInsEstimator(patId, position);
                if (this.SecondaryInsEstimator != null)
                {
                    return this.SecondaryInsEstimator.GetInsuranceBenefits(patId, this, position, familyFlag);
                }
            }
            return new InsuranceBenefits();
        }

        /// <summary>
        /// True unless the DontUseDentalPlanMaximums bit is set; it chooses between the estimate
        /// and patient portion with maximums applied and the WOutMax and Wout values in every
        /// total.
        /// </summary>
        public bool UseDentalPlanMaximums { get; private set; }
        /// <summary>
        /// Compared with each procedure's TxCaseId whenever a total is asked for with useCaseId.
        /// </summary>
        public int CaseId { get; private set; }
        /// <summary>
        /// The main patient; its records seed the load, and PatOnly and non-family filters compare
        /// against it.
        /// </summary>
        public int PatId { get; private set; }
        /// <summary>
        /// Only stored; changing it does not recalculate anything. GetProcedureEstData passes it on
        /// when it builds an EstimateHelper.
        /// </summary>
        public GuesEnums.GuestimateOptions GuesOptions { get; set; }

        /// <summary>
        /// Read from the loaded patient record, so it needs a completed load with a nonzero PatId.
        /// </summary>
        public int GuarId
        {
            get { return _mainGuesPatientData.GuesPatientRec.Guarid; }
        }

        #endregion



        #region Constructors
        //default without given connection
        public InsuranceEstimator(int patId, int caseId, GuesEnums.GuestimateOptions guesOptions)
            : this(patId,
                   caseId,
                   guesOptions,
                   null
				  )
        {

        }

        public InsuranceEstimator(int patId, int caseId, GuesEnums.GuestimateOptions guesOptions, IGenerationConnection connection)
        {
            // A missing connection is created through Manager; constructorLogic opens it for the
            // load if it isn't already open.
            if (connection == null)
            {
                connection = new Manager().CreateConnection();
            }

            this.constructorLogic(patId, caseId, guesOptions, connection, null);
        }

        /// <summary>
        /// This constructor is only for unit tests
        /// </summary>
        /// <param name="patId"></param>
        /// <param name="caseId"></param>
        /// <param name="guesOptions"></param>
        /// <param name="connection"></param>
        /// <param name="dataAccess"></param>
        public InsuranceEstimator(int patId, int caseId, GuesEnums.GuestimateOptions guesOptions, IGenerationConnection connection, IDataAccess dataAccess)
        {
            if (connection == null)
            {
                // Same connection fallback as the other constructor; a supplied dataAccess
                // replaces the DataAccess ResetEstimator would otherwise build, and has its static
                // records cleared first.
                connection = new Manager().CreateConnection();
            }

            this.constructorLogic(patId, caseId, guesOptions, connection, dataAccess);
        }
        #endregion

        #region Constructor Logic
        /// <summary>
        /// Stores ids and options, turns the option bits into flags, and with a nonzero patient
        /// runs the full load and calculation inside an open connection. With patient 0 nothing is
        /// loaded: ClearMemory leaves the lists null, so the totals return 0 and the connection is
        /// kept for a later RepopulateEstimator.
        /// </summary>
        private void constructorLogic(int patId, int caseId, GuesEnums.GuestimateOptions guesOptions, IGenerationConnection connection, IDataAccess dataAccess)
        {
            this.PatId = patId;
            this.CaseId = caseId;
            this.GuesOptions = guesOptions;

            this._otherInsuranceEstimator = null;
            this._allInsEstimators = null;
            this._procList = null;
            // A bit test, so other option bits set alongside DontUseDentalPlanMaximums don't
            // affect it.
            bool noMax = (guesOptions & GuesEnums.GuestimateOptions.DontUseDentalPlanMaximums) == GuesEnums.GuestimateOptions.DontUseDentalPlanMaximums;

            if ((guesOptions & GuesEnums.GuestimateOptions.DontCalculateTreatmentPlan) == GuesEnums.GuestimateOptions.DontCalculateTreatmentPlan)
            {
                this._CalculateTxPlanProcedures = false;
            }
            else
            {
                this._CalculateTxPlanProcedures = true;
            }

            this.UseDentalPlanMaximums = !noMax;
            if (this._otherInsuranceEstimator != null)
            {
                this._otherInsuranceEstimator.ClearMemory();
                this._otherInsuranceEstimator = null;
            }
            this._connection = connection;
            if (this.PatId != 0)
            {
                // Whether the caller had the connection open is remembered, so it is closed
                // afterwards only when it was opened here.
                bool connectionOpen = this._connection.IsConnectionOpen();

                if (!connectionOpen)
                {
                    this._connection.Open();
                }
                // Everything else in the load, the merge and Calculate run while the connection is
                // open.
                this.constructorLogic2(dataAccess);//more complex calculations

                if (!connectionOpen)
                {
                    this._connection.Close();
                }
            }
            else
            {
                // With no patient, estimators and lists are released and left null.
                this.ClearMemory();
                this._connection = connection;
            }
        }

        private List<Int32> GetUnpaidClaimIdList()
        {
            // Chooses the claims whose procedures must be loaded. A claim linked to another claim
            // through PrOtherInsId in the medical and dental cases below contributes the linked
            // id; otherwise any unpaid claim counts, as does a paid claim with a secondary insured
            // whose PrimClaimId is 0 or names an unpaid claim. Paid claims with no secondary
            // insured are left out. An id can appear more than once.
            List<Int32> idList = new List<Int32>();

            if (this._guarClaimCollection != null)
            {
                foreach (GuesClaimRecord claimRec in this._guarClaimCollection)
                {
                    // && binds tighter than ||, so this is (nonzero PrOtherInsId and a
                    // PrimaryMedicalClaim whose InsCreatedFirst is Dental) or (a
                    // PrimaryDentalClaim whose InsCreatedFirst is Medical); only the first half
                    // checks that PrOtherInsId is nonzero.
                    if (claimRec.PrOtherInsId != 0 && claimRec.InsType == EClaimInsType.PrimaryMedicalClaim && claimRec.InsCreatedFirst == EClaimInsCreatedFirst.Dental ||
                        claimRec.InsType == EClaimInsType.PrimaryDentalClaim && claimRec.InsCreatedFirst == EClaimInsCreatedFirst.Medical)
                    {
                        idList.Add(claimRec.PrOtherInsId);
                    }
                    else if (claimRec.status != EClaimStatus.Paid)
                    {
                        idList.Add(claimRec.ClaimId);
                    }
                    else if (claimRec.SecInsuredId != 0)
                    {
                        // A paid claim with a secondary insured but no linked claim is still
                        // loaded; with a linked claim, it is loaded only while that claim is
                        // unpaid.
                        if (claimRec.PrimClaimId == 0)
                        {
                            idList.Add(claimRec.ClaimId);
                        }
                        else
                        {
                            foreach (GuesClaimRecord subClaimRec in this._guarClaimCollection)
                            {
                                if (claimRec.PrimClaimId == subClaimRec.ClaimId && subClaimRec.status != EClaimStatus.Paid)
                                {
                                    idList.Add(claimRec.ClaimId);
                                }
                            }
                        }
                    }
                }

            }
            return idList;
        }

        private void FillProceduresWithInsIdData(EntityCollection<GuesProcedureRecord> unpaidProcedures)
        {

            foreach (GuesClaimRecord claimRec in this._guarClaimCollection)
            {
                if (claimRec.InsType == EClaimInsType.PrimaryDentalClaim || claimRec.InsType == EClaimInsType.SecondaryDentalClaim)
                {
                    foreach (GuesProcedureRecord unpaidProcRec in unpaidProcedures)
                    {
                        if (unpaidProcRec.ClaimId == claimRec.ClaimId)
                        {
                            unpaidProcRec._primaryInsId = claimRec.InsId;
                            unpaidProcRec._primaryClaimStatus = (byte)claimRec.status;
                            unpaidProcRec._secondaryInsId = claimRec.SecInsId;
                            unpaidProcRec.PrimaryInsCreated = true;
                            if (claimRec.status == EClaimStatus.Paid || claimRec.status == EClaimStatus.ReceivedDoNotUse)
                            {
                                unpaidProcRec.PrimaryInsPaid = true;
                                unpaidProcRec.TotalReceived = claimRec.TotalReceived;
                            }
                        }
                        // The claim being read is linked to this procedure's claim through
                        // PrimClaimId, so its data fills the procedure's secondary side.
                        if (unpaidProcRec.ClaimId == claimRec.PrimClaimId)
                        {
                            unpaidProcRec._secondaryInsId = claimRec.InsId;
                            unpaidProcRec._secondaryClaimStatus = (byte)claimRec.status;
                            unpaidProcRec.SecondaryInsCreated = true;
                            if (claimRec.status == EClaimStatus.Paid || claimRec.status == EClaimStatus.ReceivedDoNotUse)
                            {
                                unpaidProcRec.SecondaryInsPaid = true;
                            }

                        }
                    }

                }
                else
                {
                    // Finds the claim this one points at through PrOtherInsId; procedures are
                    // matched against that claim's own PrOtherInsId.
                    GuesClaimRecord subClaimRec = _guarClaimCollection.FirstOrDefault(c => c.ClaimId == claimRec.PrOtherInsId);
                    if (subClaimRec != null)
                    {
                        if (claimRec.PrOtherInsId == subClaimRec.ClaimId)
                        {
                            foreach (GuesProcedureRecord unpaidProcRec in unpaidProcedures)
                            {
                                if (unpaidProcRec.ClaimId == subClaimRec.PrOtherInsId)
                                {
                                    unpaidProcRec._primaryInsId = subClaimRec.InsId;
                                    unpaidProcRec._primaryClaimStatus = (byte)subClaimRec.status;
                                    unpaidProcRec._secondaryInsId = subClaimRec.SecInsId;
                                    unpaidProcRec.PrimaryInsCreated = true;
                                    if (subClaimRec.status == EClaimStatus.Paid || subClaimRec.status == EClaimStatus.ReceivedDoNotUse)
                                    {
                                        unpaidProcRec.PrimaryInsPaid = true;
                                        unpaidProcRec.TotalReceived = subClaimRec.TotalReceived;
                                        // Once the linked claim is paid, its own secondary claim
                                        // is checked and any receipt added.
                                        UpdateForSecondaryInsurance(subClaimRec, unpaidProcRec);
                                    }
                                }
                            }
                        }
                    }

                }

            }

        }

        private void UpdateForSecondaryInsurance(GuesClaimRecord dentalClaim, GuesProcedureRecord procRec)
        {
            // Finds the claim named by dentalClaim.PrimClaimId; when it is Paid or
            // ReceivedDoNotUse the procedure's secondary is marked paid and its receipt added.
            // Example: primary receipt 120 plus secondary receipt 30 leaves TotalReceived at 150.
            // The loop stops at the first match whatever its status.
            foreach (GuesClaimRecord claimRec in _guarClaimCollection)
            {
                if (claimRec.ClaimId == dentalClaim.PrimClaimId)
                {
                    if (claimRec.status == EClaimStatus.Paid || claimRec.status == EClaimStatus.ReceivedDoNotUse)
                    {
                        procRec.SecondaryInsPaid = true;
                        procRec.TotalReceived += claimRec.TotalReceived;
                    }
                    break;
                }
            }
        }



        private void constructorLogic2(IDataAccess dataAccess)
        {
            // ResetEstimator must run first because it creates _dataAccess, which every following
            // step reads.
            this.ResetEstimator(dataAccess);

            // Starts empty and is passed by ref to each SingleInsuranceEstimator constructor;
            // whatever it holds after FillEstimators is merged into _GuarPatRecordList.
            EntityCollection<PatRecord> unfoundGuarPatRecordList = EntityCollection<PatRecord>.EmptyCollection();
            _mainGuesPatientData = new GuesPatientData(_dataAccess, this.PatId);

            int guarId = _mainGuesPatientData.PatientData._patientRecord.GuarId;
            this._GuarPatRecordList = this._dataAccess.SelectByGuarId(guarId, false);

            DateTime currentDate = this._dataAccess.GetCurrentDate();
            // Claims are read only from the two years before the current date.
            currentDate = currentDate.AddYears(-2);
            this._guarClaimCollection = _dataAccess.GetClaimsByGuarIdAndGreaterThanDate(currentDate, guarId);
            // Ids of claims whose procedures are loaded next; FillProceduresWithInsIdData then
            // stamps claim data onto those procedures.
            List<Int32> unpaidClaimList = GetUnpaidClaimIdList();

            EntityCollection<GuesProcedureRecord> unpaidProcedures = _dataAccess.GetProceduresByClaimIds(guarId, unpaidClaimList);

            this.FillProceduresWithInsIdData(unpaidProcedures);

            this._dataAccess.ClearClaimList();

            unfoundGuarPatRecordList = this.FillEstimators(unfoundGuarPatRecordList, unpaidProcedures);

            // The count before merging shows whether any unfound patients were added.
            int guarPatRecordListCount = this._GuarPatRecordList.Count;
            this.FillGuarPatRecordsWithUnfoundPatients(unfoundGuarPatRecordList);

            if (this._GuarPatRecordList.Count > guarPatRecordListCount)
            {
                foreach (PatRecord patRec in this._GuarPatRecordList)
                {
                    // Only patients added from orphaned claims get an estimator here, built with
                    // the same false flag FillEstimators passes for secondary estimators.
                    if (patRec._patientWasAddedFromOrphanedClaim)
                    {
                        SingleInsuranceEstimator singleInsEstimator = null;
                        GuesPatientData guesPatientData = new GuesPatientData(_dataAccess, patRec.PatId);
                        singleInsEstimator = new SingleInsuranceEstimator(_dataAccess, guesPatientData, patRec, false, this.UseDentalPlanMaximums, this._CalculateTxPlanProcedures, this.CaseId, unpaidProcedures, ref unfoundGuarPatRecordList);

                        this._allInsEstimators.Add(singleInsEstimator);
                    }
                }
            }

            // CombineProcedures reads every estimator's procedures, so it must follow their
            // creation, and Calculate needs the merged list it produces.
            this.CombineProcedures();
            try
            {
                this.Calculate();
            }
            catch (Exception ex)
            {
                // A calculation error is shown in a message box and construction still completes,
                // leaving whatever estimates were set.
                MessageBox.Show(ex.Message, "Insurance Estimator");
            }

        }

        private EntityCollection<PatRecord> FillEstimators(EntityCollection<PatRecord> unfoundGuarPatRecordList, EntityCollection<GuesProcedureRecord> unpaidProcedures)
        {
            // Walks every family patient and creates an estimator for each primary and secondary
            // insured id not already in _allInsuredIds. Patients missing one or both insured ids
            // are also checked for unpaid orphaned dental claims, which force an estimator and
            // stamp insurance ids onto their procedures. The main patient reuses
            // _mainGuesPatientData; others load their own patient data.
            foreach (PatRecord patRec in this._GuarPatRecordList)
            {
                bool primInCollection = false;
                bool secInCollection = false;
                bool orphPrim = false;
                bool orphSec = false;
                // The insured ids already taken are checked so a shared plan isn't given a second
                // estimator.
                foreach (int insId in this._allInsuredIds)
                {
                    if (patRec.GetPrimaryInsuredId() == insId)
                    {
                        primInCollection = true;
                    }

                    if (patRec.GetSecondaryInsuredId() == insId)
                    {
                        secInCollection = true;
                    }
                }

                EntityCollection<GuesClaimRecord> unpaidOrphClaimCollection = null;
                // Orphaned claims are only looked up when the patient has an empty primary or
                // secondary insured slot.
                if (patRec.GetPrimaryInsuredId() == 0 || patRec.GetSecondaryInsuredId() == 0)
                {
                    unpaidOrphClaimCollection = DatabaseData.GetOrphanClaimCollection(this._dataAccess, patRec, patRec.GuarId);

                    if (unpaidOrphClaimCollection != null)
                    {
                        foreach (GuesClaimRecord unpaidOrphClaim in unpaidOrphClaimCollection)
                        {
                            if (unpaidOrphClaim.InsType == EClaimInsType.PrimaryDentalClaim)
                            {
                                orphPrim = true;
                            }
                            else if (unpaidOrphClaim.InsType == EClaimInsType.SecondaryDentalClaim)
                            {
                                orphSec = true;
                            }

                            // The break ends the search at the first procedure carrying this claim
                            // id, so only that procedure is stamped here.
                            foreach (GuesProcedureRecord procRecord in unpaidProcedures)
                            {
                                if (procRecord.ClaimId == unpaidOrphClaim.ClaimId)
                                {
                                    if (unpaidOrphClaim.InsType == EClaimInsType.PrimaryDentalClaim)
                                    {
                                        procRecord._primaryInsId = unpaidOrphClaim.InsId;
                                    }
                                    if (unpaidOrphClaim.InsType == EClaimInsType.SecondaryDentalClaim)
                                    {
                                        procRecord._secondaryInsId = unpaidOrphClaim.InsId;
                                    }
                                    break;
                                }
                            }
                        }
                    }
                }
                // An orphaned primary claim forces an estimator even when the primary insured id
                // is 0 or already present. Example: a patient with primary insured id 0 but an
                // unpaid orphaned primary dental claim gets an estimator, and 0 is recorded in
                // _allInsuredIds.
                if (orphPrim || (!primInCollection && patRec.GetPrimaryInsuredId() != 0))
                {
                    SingleInsuranceEstimator singleInsEstimator = null;
                    this._allInsuredIds.Add(patRec.GetPrimaryInsuredId());
                    // Only the main patient can reuse the already loaded patient data.
                    if (patRec.PatId != this.PatId)
                    {
                        GuesPatientData guesPatientData = new GuesPatientData(_dataAccess, patRec.PatId);
                        singleInsEstimator = new SingleInsuranceEstimator(_dataAccess, guesPatientData, patRec, true, this.UseDentalPlanMaximums, this._CalculateTxPlanProcedures, this.CaseId, unpaidProcedures, ref unfoundGuarPatRecordList);
                    }
                    else
                    {
                        singleInsEstimator = new SingleInsuranceEstimator(_dataAccess, _mainGuesPatientData, patRec, true, this.UseDentalPlanMaximums, this._CalculateTxPlanProcedures, this.CaseId, unpaidProcedures, ref unfoundGuarPatRecordList);
                    }

                    if (singleInsEstimator != null)
                    {
                        this._allInsEstimators.Add(singleInsEstimator);
                    }
                }

                // Same rule for the secondary slot; the estimator is built with the flag set to
                // false instead of true.
                if (orphSec || (!secInCollection && patRec.GetSecondaryInsuredId() != 0))
                {
                    SingleInsuranceEstimator singleInsEstimator = null;
                    this._allInsuredIds.Add(patRec.GetSecondaryInsuredId());
                    if (patRec.PatId != this.PatId)
                    {
                        GuesPatientData guesPatientData = new GuesPatientData(_dataAccess, patRec.PatId);
                        singleInsEstimator = new SingleInsuranceEstimator(_dataAccess, guesPatientData, patRec, false, this.UseDentalPlanMaximums, this._CalculateTxPlanProcedures, this.CaseId, unpaidProcedures, ref unfoundGuarPatRecordList);
                    }
                    else
                    {
                        singleInsEstimator = new SingleInsuranceEstimator(_dataAccess, _mainGuesPatientData, patRec, false, this.UseDentalPlanMaximums, this._CalculateTxPlanProcedures, this.CaseId, unpaidProcedures, ref unfoundGuarPatRecordList);
                    }

                    if (singleInsEstimator != null)
                    {
                        this._allInsEstimators.Add(singleInsEstimator);
                    }
                }
            }

            return unfoundGuarPatRecordList;
        }

        private void ResetEstimator(IDataAccess dataAccess)
        {
            // Puts the estimator back to an empty state before a load: a supplied data source has
            // its static records cleared, lists and totals are replaced, and old single estimators
            // are released through CleanMemory. A DataAccess is built on _connection when none is
            // supplied, so _connection must already be set, as constructorLogic and
            // RepopulateEstimator ensure.
            if (dataAccess != null)
            {
                dataAccess.ClearStaticRecords();
            }
            this.AllInsProcedures = new List<ProcedureEstData>();
            this._allInsuredIds = new List<int>();
            this._totalsThisYear = new Totals();
            this._totalsLastYear = new Totals();
            this._claimProcedures = null;
            if (dataAccess == null)
            {
                this._dataAccess = new DataAccess(this._connection);
            }
            else
            {
                this._dataAccess = dataAccess;
            }
            // Each old single estimator is asked to free its data before the list is replaced.
            if (this._allInsEstimators != null)
            {
                foreach (SingleInsuranceEstimator singleIns in this._allInsEstimators)
                {
                    singleIns.CleanMemory();
                }
                this._allInsEstimators = null;
            }
            this._allInsEstimators = new List<SingleInsuranceEstimator>();

            // The moving primary and secondary references are cleaned and nulled too, since they
            // point into the old estimators.
            if (this.PrimaryInsEstimator != null)
            {
                this.PrimaryInsEstimator.CleanMemory();
            }
            this.PrimaryInsEstimator = null;

            if (this.SecondaryInsEstimator != null)
            {
                this.SecondaryInsEstimator.CleanMemory();
            }
            this.SecondaryInsEstimator = null;
        }

        //The PatRecord list in _GuarPatRecordList needs to have any Patrecords that are in
        //the unfoundGuarPatrectList and not already in the list added. The reason is that
        //in the next calcuation to reset the estimator the list will look for patient that
        // are not orphans. That is the main list. So any patient with orphaned claims that
        //were unfound need to be added to the main list so that the work will flow properly.
        private void FillGuarPatRecordsWithUnfoundPatients(EntityCollection<PatRecord> unfoundGuarPatRecordList)
        {
            // Adds each unfound patient whose PatId isn't already present; the main list grows as
            // it goes, so a patient listed twice among the unfound is added once.
            foreach (PatRecord unfoundPatRec in unfoundGuarPatRecordList)
            {
                bool patIdFound = false;
                foreach (PatRecord mainPatRec in this._GuarPatRecordList)
                {
                    if (mainPatRec.PatId == unfoundPatRec.PatId)
                    {
                        patIdFound = true;
                    }
                }
                if (!patIdFound)
                {
                    this._GuarPatRecordList.Add(unfoundPatRec);
                }
            }
        }

        #endregion

        #region Clear memory
        public void ClearMemory()
        {
            // Releases the data source, single estimators, patient data, procedure list and cached
            // claim procedures. PatId, CaseId, the options, _connection and the guarantor's record
            // and claim lists stay. Afterwards the totals that check for a null list return 0, and
            // methods that read the current date need RepopulateEstimator first.
            this._dataAccess = null;
            if (this._allInsEstimators != null)
            {
                foreach (SingleInsuranceEstimator singleIns in this._allInsEstimators)
                {
                    singleIns.CleanMemory();
                }
                this._allInsEstimators = null;
            }

            if (this._mainGuesPatientData != null)
            {
                this._mainGuesPatientData.PatientData?.CleanMemory();
                this._mainGuesPatientData.PatientData = null;
            }

            this.AllInsProcedures?.Clear();
            this.AllInsProcedures = null;
            this._allInsuredIds = null;

            this.PrimaryInsEstimator?.CleanMemory();
            this.PrimaryInsEstimator = null;

            this.SecondaryInsEstimator?.CleanMemory();
            this.SecondaryInsEstimator = null;

            // The cached claim's procedure collection is emptied before the cache is dropped.
            if (this._claimProcedures != null && this._claimProcedures.GetClaimProcedures() != null)
            {
                this._claimProcedures.GetClaimProcedures().Clear();
            }

            this._claimProcedures = null;
        }

        public void fillStaticRecords()
        {
            // Forwards to the data source; does nothing after ClearMemory has set it to null.
            this._dataAccess?.FillStaticRecords();
        }

        public void ClearStaticRecords()
        {
            // Forwards to the data source; does nothing after ClearMemory.
            this._dataAccess?.ClearStaticRecords();
        }

        #endregion

        #region Calculation Logic
        //combine procedures
        private void CombineProcedures()
        {
            // Each estimator's procedures are merged in creation order. A family procedure already
            // present is searched for from the end of the list and merged as the existing comment
            // below describes; a new one is appended. Procedures from unpaid orphaned claims are
            // searched from the start, merged in place, and fill only the secondary plan id. Claim
            // payments and missing secondary coverage are settled once the list is complete.
            foreach (SingleInsuranceEstimator singleInsEstimator in this._allInsEstimators)
            {
                if (singleInsEstimator.FamilyInsProcedures != null)
                {
                    foreach (ProcedureEstData procToAdd in singleInsEstimator.FamilyInsProcedures)
                    {
                        // The count is taken before the search; a match ends the backward walk.
                        int count = this.AllInsProcedures.Count;
                        int j;
                        bool foundProc = false;
                        for (j = count - 1; j >= 0 && !foundProc; j--)
                        {
                            if (procToAdd._GuesProcedureRec.ProcedureId == this.AllInsProcedures[j]._GuesProcedureRec.ProcedureId)
                            {
                                // A copy whose primary is paid and whose secondary is also paid
                                // replaces the existing entry. The existing entry is removed and
                                // the new copy is put in its place.
                                // Otherwise the orphan flags are ORed together, the larger orphan
                                // amounts are kept, and plan ids fill in only where they are still
                                // zero.
                                bool overrideProc = this.UpdateProcWithSecondaryInfo(j, procToAdd);
                                foundProc = true;
                                if (!overrideProc)
                                {
                                    this.AllInsProcedures[j]._GuesProcedureRec.OrphanedPrim = this.IsOrphaned(procToAdd._GuesProcedureRec.OrphanedPrim, this.AllInsProcedures[j]._GuesProcedureRec.OrphanedPrim);
                                    this.AllInsProcedures[j]._GuesProcedureRec.OrphanPrimInsAmt = this.Greater(procToAdd._GuesProcedureRec.OrphanPrimInsAmt, this.AllInsProcedures[j]._GuesProcedureRec.OrphanPrimInsAmt);
                                    this.AllInsProcedures[j]._GuesProcedureRec.OrphanedSec = this.IsOrphaned(procToAdd._GuesProcedureRec.OrphanedSec, this.AllInsProcedures[j]._GuesProcedureRec.OrphanedSec);
                                    this.AllInsProcedures[j]._GuesProcedureRec.OrphanSecInsAmt = this.Greater(procToAdd._GuesProcedureRec.OrphanSecInsAmt, this.AllInsProcedures[j]._GuesProcedureRec.OrphanSecInsAmt);
                                    if (this.AllInsProcedures[j].GetPlanId(EInsurancePosition.Primary) == 0)
                                    {
                                        this.AllInsProcedures[j].SetPlanId(EInsurancePosition.Primary, procToAdd.GetPlanId(EInsurancePosition.Primary));
                                    }
                                    if (this.AllInsProcedures[j].GetPlanId(EInsurancePosition.Secondary) == 0)
                                    {
                                        this.AllInsProcedures[j].SetPlanId(EInsurancePosition.Secondary, procToAdd.GetPlanId(EInsurancePosition.Secondary));
                                    }
                                }
                                else
                                {
                                    this.AllInsProcedures.RemoveAt(j);
                                    this.AllInsProcedures.Insert(j, procToAdd);
                                }
                            }

                        }

                        // A procedure not yet present is appended as is.
                        if (!foundProc)
                        {
                            this.AllInsProcedures.Add(procToAdd);
                        }
                    }
                }
                // Procedures on unpaid orphaned claims held by this estimator's data are merged
                // next.
                if (singleInsEstimator.InsDatabaseData._unpaidOrphanClaimProcedureCollection != null)
                {
                    foreach (ProcedureEstData procToAdd in singleInsEstimator.InsDatabaseData._unpaidOrphanClaimProcedureCollection)
                    {
                        int count = this.AllInsProcedures.Count;
                        int j;
                        bool foundProc = false;
                        for (j = 0; j < count && !foundProc; j++)
                        {
                            if (procToAdd._GuesProcedureRec.ProcedureId == this.AllInsProcedures[j]._GuesProcedureRec.ProcedureId)
                            {
                                // The override result is ignored here, so an orphan-claim copy
                                // never replaces an entry; only its flags, coverage and orphan
                                // amounts are merged.
                                this.UpdateProcWithSecondaryInfo(j, procToAdd);
                                foundProc = true;

                                this.AllInsProcedures[j]._GuesProcedureRec.OrphanedPrim = this.IsOrphaned(procToAdd._GuesProcedureRec.OrphanedPrim, this.AllInsProcedures[j]._GuesProcedureRec.OrphanedPrim);
                                this.AllInsProcedures[j]._GuesProcedureRec.OrphanPrimInsAmt = this.Greater(procToAdd._GuesProcedureRec.OrphanPrimInsAmt, this.AllInsProcedures[j]._GuesProcedureRec.OrphanPrimInsAmt);
                                this.AllInsProcedures[j]._GuesProcedureRec.OrphanedSec = this.IsOrphaned(procToAdd._GuesProcedureRec.OrphanedSec, this.AllInsProcedures[j]._GuesProcedureRec.OrphanedSec);
                                this.AllInsProcedures[j]._GuesProcedureRec.OrphanSecInsAmt = this.Greater(procToAdd._GuesProcedureRec.OrphanSecInsAmt, this.AllInsProcedures[j]._GuesProcedureRec.OrphanSecInsAmt);
                                if (this.AllInsProcedures[j].GetPlanId(EInsurancePosition.Secondary) == 0)
                                {
                                    this.AllInsProcedures[j].SetPlanId(EInsurancePosition.Secondary, procToAdd.GetPlanId(EInsurancePosition.Secondary));
                                }
                            }

                        }
                        // An orphan-claim procedure not yet present is appended.
                        if (!foundProc)
                        {
                            this.AllInsProcedures.Add(procToAdd);
                        }
                    }
                }

            }
            // Payment flags and per-claim receipts are set after the list is complete;
            // CheckCategories then fills secondary coverage still missing.
            this.SetInsurancePayments();

            this.CheckCategories();
        }

        private bool IsOrphaned(bool first, bool second)
        {
            // Logical OR of the two orphan flags, so a procedure counted as orphaned by either
            // copy stays orphaned.
            if (first || second)
            {
                return true;
            }
            return false;
        }

        private decimal Greater(decimal first, decimal second)
        {
            // Larger of the two amounts; on a tie the first is returned.
            decimal returnVal = first;

            if (second > first)
            {
                returnVal = second;
            }

            return returnVal;
        }

        private void CheckCategories()
        {
            // Runs only when there is more than one estimator. For each procedure with no
            // secondary coverage loaded, the secondary estimator for its patient supplies the
            // coverage table percent, co-pay, deductible category and the loaded flag. Procedures
            // whose patient has no secondary estimator stay unloaded.
            if (this._allInsEstimators.Count > 1)
            {
                foreach (ProcedureEstData procEstData in this.AllInsProcedures)
                {
                    if (!procEstData.GetInsuranceLoaded(EInsurancePosition.Secondary))
                    {
                        SingleInsuranceEstimator singleInsEst = this.GetInsEstimator(procEstData._GuesProcedureRec.PatId, EInsurancePosition.Secondary);
                        if (singleInsEst != null)
                        {

                            // The coverage table record found here drives both the percent and the
                            // deductible type below.
                            InsTab2Record coverTableRec = singleInsEst.InsDatabaseData.FindCoverageTableRec(procEstData._GuesProcedureRec);
                            decimal secCoveragePercent = default(decimal);
                            decimal secCopayPercent = default(decimal);
                            secCoveragePercent = singleInsEst.InsDatabaseData.GetCoverageTablePercent(procEstData._GuesProcedureRec, coverTableRec, out secCopayPercent);
                            procEstData.SetDedCategory(EInsurancePosition.Secondary, singleInsEst.InsDatabaseData.GetDeductibleType(procEstData._GuesProcedureRec, coverTableRec));
                            procEstData.SetCoveragePercent(EInsurancePosition.Secondary, secCoveragePercent);
                            procEstData.SetCoPayAmount(EInsurancePosition.Secondary, secCopayPercent);
                            procEstData.SetInsuranceLoaded(EInsurancePosition.Secondary, true);
                        }
                    }
                }
            }
        }

        private void SetInsurancePayments()
        {

            this.SortProceduresByClaimId(true);
            int lastClaimId = 0;

            for (int i = 0; i < this.AllInsProcedures.Count; i++)
            {
                if (lastClaimId != this.AllInsProcedures[i]._GuesProcedureRec.ClaimId)
                {
                    lastClaimId = this.AllInsProcedures[i]._GuesProcedureRec.ClaimId;
                }
                else
                {
                    this.AllInsProcedures[i]._GuesProcedureRec.TotalReceived = 0;
                }

                GuesClaimRecord claimRec = null;
                GuesClaimRecord subClaimRec = null;

                claimRec = this.FindClaim(this.AllInsProcedures[i]._GuesProcedureRec.ClaimId);

                if (claimRec != null)
                {
                    // A claim whose PrimClaimId points to a known claim has that linked claim
                    // recorded on the procedure as its secondary. Paid or ReceivedDoNotUse counts as
                    // paid.
                    subClaimRec = this.FindClaim(claimRec.PrimClaimId);
                    if (subClaimRec != null)
                    {
                        this.AllInsProcedures[i]._GuesProcedureRec.SecondaryInsCreated = true;
                        if (subClaimRec.status == EClaimStatus.Paid || subClaimRec.status == EClaimStatus.ReceivedDoNotUse)
                        {
                            this.AllInsProcedures[i]._GuesProcedureRec.SecondaryInsPaid = true;
                        }
                    }
                }
            }
            // Turns the claim-id sort key back off and sorts again, leaving the list in
            // ProcedureEstData's ordinary order.
            this.SortProceduresByClaimId(false);
        }

        private GuesClaimRecord FindClaim(int procClaimId)
        {
            // Linear scan of the guarantor's claims returning the last match; claim id 0 returns
            // null without scanning.
            GuesClaimRecord foundRec = null;
            int i;

            if (procClaimId != 0)
            {
                for (i = 0; i < this._guarClaimCollection.Count; i++)
                {
                    if (procClaimId == this._guarClaimCollection[i].ClaimId)
                    {
                        foundRec = this._guarClaimCollection[i];
                    }
                }
            }
            return foundRec;
        }

        private bool UpdateProcWithSecondaryInfo(int i, ProcedureEstData procToAdd)
        {
            // Merges a second copy of the same procedure into entry i. Created and paid flags are
            // OR-ed in. When the entry's primary is paid, PrimaryPaidSecondaryNot is set if the
            // new copy has no secondary claim or an unpaid one, and true is returned when either
            // copy's secondary is paid. Coverage, estimates, deductible and claim date are copied
            // for each position the entry lacks. The return value tells CombineProcedures whether
            // to replace the entry with procToAdd.
            bool overrideExistingProc = false;

            if (procToAdd.GetClaimPaid(EInsurancePosition.Primary))
            {
                this.AllInsProcedures[i].SetClaimPaid(EInsurancePosition.Primary, true);
            }

            if (procToAdd.GetClaimCreated(EInsurancePosition.Primary))
            {
                this.AllInsProcedures[i].SetClaimCreated(EInsurancePosition.Primary, true);
            }


            if (procToAdd.GetClaimPaid(EInsurancePosition.Secondary))
            {
                this.AllInsProcedures[i].SetClaimPaid(EInsurancePosition.Secondary, true);
            }

            if (procToAdd.GetClaimCreated(EInsurancePosition.Secondary))
            {
                this.AllInsProcedures[i].SetClaimCreated(EInsurancePosition.Secondary, true);
            }

            // Only entries whose primary is paid can be replaced; the paid flags set just above
            // count here.
            if (this.AllInsProcedures[i].GetClaimPaid(EInsurancePosition.Primary))
            {
                if (!procToAdd.GetClaimCreated(EInsurancePosition.Secondary) || (procToAdd.GetClaimCreated(EInsurancePosition.Secondary) && !procToAdd.GetClaimPaid(EInsurancePosition.Secondary)))
                {
                    this.AllInsProcedures[i].PrimaryPaidSecondaryNot = true;
                }

                if (procToAdd.GetClaimCreated(EInsurancePosition.Secondary))
                {
                    this.AllInsProcedures[i].SetClaimCreated(EInsurancePosition.Secondary, procToAdd.GetClaimCreated(EInsurancePosition.Secondary));
                }

                if (procToAdd.GetClaimPaid(EInsurancePosition.Secondary))
                {
                    this.AllInsProcedures[i].SetClaimPaid(EInsurancePosition.Secondary, procToAdd.GetClaimPaid(EInsurancePosition.Secondary));
                }

                if (procToAdd.GetClaimPaid(EInsurancePosition.Secondary) || this.AllInsProcedures[i].GetClaimPaid(EInsurancePosition.Secondary))
                {
                    overrideExistingProc = true;
                }
            }

            // Secondary coverage is copied only when the entry lacks it and the new copy has it,
            // so loaded data is never overwritten.
            if (!this.AllInsProcedures[i].GetInsuranceLoaded(EInsurancePosition.Secondary))
            {
                if (procToAdd.GetInsuranceLoaded(EInsurancePosition.Secondary))
                {
                    EInsurancePosition position = EInsurancePosition.Secondary;
                    this.AllInsProcedures[i].SetDedCategory(position, procToAdd.GetDedCategory(position));
                    this.AllInsProcedures[i].SetCoveragePercent(position, procToAdd.GetCoveragePercent(position));
                    this.AllInsProcedures[i].SetCoPayAmount(position, procToAdd.GetCoPayAmount(position));
                    this.AllInsProcedures[i].SetInsuranceEstimate(position, procToAdd.GetInsuranceEstimate(position));
                    this.AllInsProcedures[i].SetInsuranceEstimateWOutMax(position, procToAdd.GetInsuranceEstimateWOutMax(position));
                    this.AllInsProcedures[i].SetDedAmount(position, procToAdd.GetDedAmount(position));
                    this.AllInsProcedures[i]._GuesProcedureRec.DateofclaimSec = procToAdd._GuesProcedureRec.DateofclaimSec;
                }
            }

            // The same copy rule for the primary position.
            if (!this.AllInsProcedures[i].GetInsuranceLoaded(EInsurancePosition.Primary))
            {
                if (procToAdd.GetInsuranceLoaded(EInsurancePosition.Primary))
                {
                    EInsurancePosition position = EInsurancePosition.Primary;
                    this.AllInsProcedures[i].SetDedCategory(position, procToAdd.GetDedCategory(position));
                    this.AllInsProcedures[i].SetCoveragePercent(position, procToAdd.GetCoveragePercent(position));
                    this.AllInsProcedures[i].SetCoPayAmount(position, procToAdd.GetCoPayAmount(position));
                    this.AllInsProcedures[i].SetInsuranceEstimate(position, procToAdd.GetInsuranceEstimate(position));
                    this.AllInsProcedures[i].SetInsuranceEstimateWOutMax(position, procToAdd.GetInsuranceEstimateWOutMax(position));
                    this.AllInsProcedures[i].SetDedAmount(position, procToAdd.GetDedAmount(position));
                    this.AllInsProcedures[i]._GuesProcedureRec.DateofclaimPrim = procToAdd._GuesProcedureRec.DateofclaimPrim;
                }
            }


            return overrideExistingProc;
        }

        private SingleInsuranceEstimator GetInsEstimator(int patId, EInsurancePosition position)
        {
            // Finds the estimator whose insured id matches the patient's insured id for the
            // position, taking the first match. If none matches and the patient is orphaned, the
            // primary falls back to entry 0 and the secondary to entry 1, but only when entry 1
            // isn't flagged as primary. Otherwise, or with no estimators, it returns null.
            int i = 0;
            int estimatorIndex = -1;
            int insuranceId = 0;
            if (this._allInsEstimators == null || this._allInsEstimators.Count == 0)
            {
                return null;
            }
            // 0 when the patient isn't in the guarantor list or has no insured id for the
            // position, in which case only the orphan fallback can supply an estimator.
            insuranceId = this.GetInsuredIdByPatId(patId, position);
            if (insuranceId != 0)
            {
                for (i = 0; i < this._allInsEstimators.Count && estimatorIndex < 0; i++)
                {
                    if (this._allInsEstimators[i].InsDatabaseData._insuredId == insuranceId)
                    {
                        estimatorIndex = i;
                    }
                }
            }
            if (estimatorIndex >= 0 && estimatorIndex < this._allInsEstimators.Count)
            {
                return this._allInsEstimators[estimatorIndex];
            }
            else if (this.IsPatientOrphaned(patId))
            {
                if (position == EInsurancePosition.Primary)
                {
                    return this._allInsEstimators[0];
                }
                else
                {
                    if (this._allInsEstimators.Count > 1)
                    {
                        if (!this._allInsEstimators[1].InsDatabaseData.PrimaryInsuranceFlag)
                        {
                            return this._allInsEstimators[1];
                        }
                    }
                    return null;
                }
            }
            return null;
        }

        private bool IsPatientOrphaned(int patId)
        {
            // Uses the first record with the patient id; a patient counts as orphaned when either
            // orphaned-claim insured id on it is nonzero, and an unknown patient does not.
            bool isOrphaned = false;
            foreach (PatRecord patRec in _GuarPatRecordList)
            {
                if (patRec.PatId == patId)
                {
                    if (patRec._orphanedClaimPrInsuredId != 0 || patRec._orphanedClaimScInsuredId != 0)
                    {
                        isOrphaned = true;
                    }
                    break;
                }

            }

            return isOrphaned;
        }

        private void SetSecondaryInsEstimator(bool primary)
        {
            // One estimator can be one patient's primary and another's secondary, so Calculate
            // sets its PrimaryInsurance flag before each use; GetEstFromCoPayCalcOption and
            // RunProcedureCalculations read it.
            if (this.SecondaryInsEstimator != null)
            {
                this.SecondaryInsEstimator.PrimaryInsurance = primary;
            }
        }

        private void SetPrimaryInsEstimator(bool primary)
        {
            // Same flag setter for the current primary estimator; does nothing when there is none.
            if (this.PrimaryInsEstimator != null)
            {
                this.PrimaryInsEstimator.PrimaryInsurance = primary;
            }
        }

        #region sorting list functions

        private void SortAllProcedures(bool primaryFlag)
        {
            // Sets sortByPosition on every item, Primary or None, and sorts with
            // ProcedureEstData's own comparison, so the order depends on that flag.
            foreach (ProcedureEstData procedure in this.AllInsProcedures)
            {
                procedure.sortByPosition = primaryFlag ? EInsurancePosition.Primary : EInsurancePosition.None;
            }
            this.AllInsProcedures.Sort();
        }

        private void SortProceduresByClaimId(bool sortByClaimIdFlag)
        {
            // Sets the claim-id sort key on every item and sorts; callers switch it on to group
            // claims and SetInsurancePayments switches it off again.
            foreach (ProcedureEstData procData in this.AllInsProcedures)
            {
                procData._sortByClaimId = sortByClaimIdFlag;
            }
            this.AllInsProcedures.Sort();
        }

        #endregion

        private void FillProcList()
        {
            // Builds the calculation order in two passes. The primary pass adds one ProcOrder per
            // procedure in primary sort order, recording its index in that order. The secondary
            // pass re-sorts and adds entries only where a secondary applies, reusing the
            // primary-pass index. Priority is 1 for completed work, 2 for today's
            // non-treatment-plan work and 3 for treatment-plan work. The combined list is then
            // sorted by ProcOrder's own comparison.
            this._procList = new List<ProcOrder>();
            int i = 0;
            int j = 0;

            // Prim posOrder comes first, then sec posOrder
            bool primary = true;

            // First handle primary POs
            this.SortAllProcedures(true);

            foreach (ProcedureEstData procData in this.AllInsProcedures)
            {
                int procCategoryPriority = 1;
                // IsTodayOrTxPlan raises the priority to 2, and treatment-plan work to 3.
                if (procData.IsTodayOrTxPlan)
                {
                    procCategoryPriority = 2;

                    if (procData.IsA_Tx_procedure)
                    {
                        procCategoryPriority = 3;
                    }
                }

                // Arguments are the procedure id, its index in the current sort order, its count
                // within this pass, the position flag, the primary claim date and the priority.
                ProcOrder procOrder = new ProcOrder(
                    procData._GuesProcedureRec.ProcedureId,
                    i,
                    j,
                    primary,
                    procData._GuesProcedureRec.DateofclaimPrim,
                    procCategoryPriority
                    );
                i++;
                j++;
                this._procList.Add(procOrder);
            }

            // This is here in case there were procs that needed sorting in one particular way
            // and others in the opposite way.

            // Then handle sec POs
            primary = false;
            this.SortAllProcedures(false);
            // The within-pass counter restarts for the secondary entries.
            j = 0;

            foreach (ProcedureEstData procData in this.AllInsProcedures)
            {
                bool foundId = false;

                int k = 0;
                // The primary-pass entries sit at indexes 0 to n-1 of _procList with matching
                // procedure indexes, so the position k found here is also the procedure's index in
                // primary sort order.
                while (k < this._procList.Count && !foundId)
                {
                    if (procData._GuesProcedureRec.ProcedureId == this._procList[k]._procId)
                    {
                        i = k;
                        foundId = true;
                    }
                    k++;
                }

                if (foundId)
                {


                    int procCategoryPriority = 1;

                    if (procData.IsTodayOrTxPlan)
                    {
                        procCategoryPriority = 2;

                        if (procData.IsA_Tx_procedure)
                        {
                            procCategoryPriority = 3;
                        }
                    }
                    // && binds tighter than ||: a secondary entry is added for completed work with
                    // a secondary plan id, for all of today's non-treatment-plan work, and for the
                    // main patient's treatment-plan work when the main patient has a secondary
                    // insured id.
                    if ((procCategoryPriority == 1) && (procData.GetPlanId(EInsurancePosition.Secondary) != 0) ||
                        (procCategoryPriority == 2 ||
                         (procCategoryPriority == 3 &&
                          (this.PatId == procData._GuesProcedureRec.PatId) &&
                          (this._mainGuesPatientData.GuesPatientRec.SecInsuredId != 0))))
                    {
                        // A DateTime.MinValue secondary claim date is replaced with the current
                        // date on the procedure itself before being copied into the order.
                        if (procData._GuesProcedureRec.DateofclaimSec == DateTime.MinValue)
                        {
                            procData._GuesProcedureRec.DateofclaimSec = this._dataAccess.GetCurrentDate();
                        }

                        ProcOrder procOrder = new ProcOrder(
                            procData._GuesProcedureRec.ProcedureId,
                            i,
                            j,
                            primary,
                            procData._GuesProcedureRec.DateofclaimSec,
                            procCategoryPriority
                            );
                        // The counter advances only for entries actually added.
                        j++;
                        this._procList.Add(procOrder);
                    }
                }
            }

            this._procList.Sort();
        }

        private void Calculate()
        {
            // Runs in two phases. The first walks _procList and computes each primary and
            // secondary estimate in order, lowering remaining benefits as it goes. The second
            // derives each procedure's patient portions and adds them to the year totals. Each
            // phase shows its own errors in a message box, and the second runs even if the first
            // failed. At the end the moving estimator references go back to the main patient's.
            DateTime currentDate = this._dataAccess.GetCurrentDate();

            bool useLastYearTotals = false;
            PatientData procPatientData = null;
            PatientData secprocPatientData = null;



            // FillProcList leaves the list in secondary sort order, so the next call re-sorts by
            // the primary ordering the stored _procIndex values were taken from.
            this.FillProcList();

            //Go back to normal
            this.SortAllProcedures(true);
            //build an index list in the form of an ORDER BY


            if (this._procList == null)
            {
                return;
            }
            try
            {
                foreach (ProcOrder procList in this._procList)
                {
                    ProcedureEstData procData = null;
                    bool ProcOrderUsePrimary = procList._primaryFlag;
                    // Both branches replace this with one year before the estimator's renewal date
                    // before it is used: with renewal date R, procedures dated before R minus one
                    // year get no new calculation.
                    DateTime TwoYearsBefore = currentDate.AddYears(-2);

                    if (ProcOrderUsePrimary)
                    {
                        procData = this.AllInsProcedures[procList._procIndex];
                        useLastYearTotals = false;
                        // The primary estimator for the procedure's own patient, which can be a
                        // family member's plan rather than the main patient's.
                        this.PrimaryInsEstimator = this.GetInsEstimator(procData._GuesProcedureRec.PatId, EInsurancePosition.Primary);

                        if (this.PrimaryInsEstimator != null)
                        {
                            this.SetPrimaryInsEstimator(true);


                            TwoYearsBefore = this.PrimaryInsEstimator.InsurancePlanData.RenDate.AddYears(-1);

                            Totals insTotals = this._totalsThisYear;
                            insTotals = this._totalsThisYear;
                            // Procedures dated before the renewal date are charged to last year's
                            // totals and benefits.
                            if (procData._GuesProcedureRec.Date < this.PrimaryInsEstimator.InsurancePlanData.RenDate)
                            {
                                useLastYearTotals = true;
                                insTotals = this._totalsLastYear;
                            }

                            procPatientData = null;
                            // Older procedures keep the estimate they already carry and don't
                            // reduce remaining benefit, because procPatientData stays null.
                            if (procData._GuesProcedureRec.Date >= TwoYearsBefore)
                            {
                                procPatientData = this.PrimaryInsEstimator.GetPatientById(procData._GuesProcedureRec.PatId);
                                if (procPatientData != null)
                                {
                                    this.RunProcedureCalculations(ProcOrderUsePrimary, procData, this.PrimaryInsEstimator, procPatientData, insTotals, useLastYearTotals);
                                }
                            }
                            // The second argument is true for this year's remaining benefit and
                            // false for last year's; the primary estimate just computed is taken
                            // off it.
                            if (useLastYearTotals)
                            {
                                if (procPatientData != null)
                                {
                                    procPatientData.UpdatePatBenefitRemain(EInsurancePosition.Primary, !useLastYearTotals, procData.GetInsuranceEstimate(EInsurancePosition.Primary));
                                }

                            }
                            else
                            {
                                if (procPatientData != null)
                                {
                                    procPatientData.UpdatePatBenefitRemain(EInsurancePosition.Primary, !useLastYearTotals, procData.GetInsuranceEstimate(EInsurancePosition.Primary));
                                }

                            }
                        }
                    }
                    else //Do the Secondary stuff.
                    {
                        procData = this.AllInsProcedures[procList._procIndex];
                        this.SecondaryInsEstimator = this.GetInsEstimator(procData._GuesProcedureRec.PatId, EInsurancePosition.Secondary);

                        if (this.SecondaryInsEstimator != null)
                        {
                            // The flag is cleared so RunProcedureCalculations and the co-pay
                            // option use the plan's secondary settings.
                            this.SetSecondaryInsEstimator(false);

                            // A procedure whose secondary claim is already paid keeps its existing
                            // secondary estimate.
                            if (this.SecondaryInsEstimator != null && !procData.GetClaimPaid(EInsurancePosition.Secondary))
                            {
                                TwoYearsBefore = this.SecondaryInsEstimator.InsurancePlanData.RenDate.AddYears(-1);

                                bool specialLastYear = false;

                                // Dated before the secondary plan's renewal date means last year's
                                // totals are used.
                                if (procData._GuesProcedureRec.Date < this.SecondaryInsEstimator.InsurancePlanData.RenDate)
                                {
                                    specialLastYear = true;
                                }

                                secprocPatientData = null;
                                if (procData._GuesProcedureRec.Date >= TwoYearsBefore)
                                {

                                    secprocPatientData = this.SecondaryInsEstimator.GetPatientById(procData._GuesProcedureRec.PatId);
                                    if (secprocPatientData != null)
                                    {
                                        if (!specialLastYear)
                                        {
                                            this.RunProcedureCalculations(ProcOrderUsePrimary, procData, this.SecondaryInsEstimator, secprocPatientData, this._totalsThisYear, specialLastYear);
                                        }
                                        else
                                        {
                                            this.RunProcedureCalculations(ProcOrderUsePrimary, procData, this.SecondaryInsEstimator, secprocPatientData, this._totalsLastYear, specialLastYear);
                                        }
                                    }

                                }
                                // Keeps the combined estimate within the fee by taking the excess
                                // off the secondary, floored at 0. Example: fee 100, TotalInsEst
                                // 130 and a secondary of 50 leave 50 - 30 = 20.
                                if (procData.TotalInsEst > procData._GuesProcedureRec.Amount)
                                {
                                    decimal amount = procData.GetInsuranceEstimate(EInsurancePosition.Secondary) - (procData.TotalInsEst - procData._GuesProcedureRec.Amount);
                                    if (amount < 0)
                                    {
                                        amount = 0;
                                    }
                                    procData.SetInsuranceEstimate(EInsurancePosition.Secondary, amount);
                                }
                                // The secondary estimate, after trimming, comes off this year's or
                                // last year's remaining secondary benefit according to
                                // specialLastYear.
                                if (useLastYearTotals)
                                {
                                    if (secprocPatientData != null)
                                    {
                                        secprocPatientData.UpdatePatBenefitRemain(EInsurancePosition.Secondary, !specialLastYear, procData.GetInsuranceEstimate(EInsurancePosition.Secondary));
                                    }

                                }
                                else
                                {
                                    if (secprocPatientData != null)
                                    {
                                        secprocPatientData.UpdatePatBenefitRemain(EInsurancePosition.Secondary, !specialLastYear, procData.GetInsuranceEstimate(EInsurancePosition.Secondary));
                                    }

                                }
                            }
                        }
                    }
                }
            }

            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message, "calculate Estimate");
            }

            try
            {
                // The second phase visits every procedure in list order, setting the moving
                // estimator references and their flags for its patient before working out its
                // portions.
                foreach (ProcedureEstData procData in this.AllInsProcedures)
                {
                    this.PrimaryInsEstimator = this.GetInsEstimator(procData._GuesProcedureRec.PatId, EInsurancePosition.Primary);
                    this.SetPrimaryInsEstimator(true);
                    this.SecondaryInsEstimator = this.GetInsEstimator(procData._GuesProcedureRec.PatId, EInsurancePosition.Secondary);
                    this.SetSecondaryInsEstimator(false);

                    // Patient portion starts as fee minus TotalInsEst, is lowered to a nonzero
                    // co-pay where the plan uses co-pays, has payments from paid claims taken off,
                    // and is floored at 0. Example: fee 200, TotalInsEst 150 gives 50; a primary
                    // co-pay of 30 lowers it to 30; a paid primary of 20 leaves 10.
                    decimal patPortion = procData._GuesProcedureRec.Amount - procData.TotalInsEst;

                    if (this.PrimaryInsEstimator != null)
                    {
                        procData.SetCoPayOption(EInsurancePosition.Primary, this.PrimaryInsEstimator.InsurancePlanData.CoPayCalcOption);
                    }

                    if (this.SecondaryInsEstimator != null)
                    {
                        procData.SetCoPayOption(EInsurancePosition.Secondary, this.SecondaryInsEstimator.InsurancePlanData.CoPayCalcOption);
                    }

                    if (this.PrimaryInsEstimator != null)
                    {
                        if (this.PrimaryInsEstimator.InsurancePlanData.CoPayUsed)
                        {
                            // A co-pay of 0 is ignored here, unlike the no-maximum portion below.
                            if (procData.GetCoPayAmount(EInsurancePosition.Primary) != 0 && procData.GetCoPayAmount(EInsurancePosition.Primary) < patPortion)
                            {
                                patPortion = procData.GetCoPayAmount(EInsurancePosition.Primary);
                            }
                        }
                    }
                    if (this.SecondaryInsEstimator != null)
                    {
                        if (this.SecondaryInsEstimator.InsurancePlanData.CoPayUsed)
                        {
                            if (procData.GetCoPayAmount(EInsurancePosition.Secondary) != 0 && procData.GetCoPayAmount(EInsurancePosition.Secondary) < patPortion)
                            {
                                patPortion = procData.GetCoPayAmount(EInsurancePosition.Secondary);
                            }
                        }
                    }
                    if (procData.GetClaimPaid(EInsurancePosition.Primary))
                    {
                        patPortion -= procData._GuesProcedureRec.AmtPInsPaid;
                    }
                    if (procData.GetClaimPaid(EInsurancePosition.Secondary))
                    {
                        patPortion -= procData._GuesProcedureRec.AmtSInsPaid;
                    }
                    if (patPortion < 0)
                    {
                        patPortion = 0;
                    }
                    procData.PatPortion = patPortion;

                    // Same excess trimming as in the first phase, applied to the estimate without
                    // maximums.
                    if (procData.TotalInsEstWout > procData._GuesProcedureRec.Amount)
                    {
                        procData.SetInsuranceEstimateWOutMax(EInsurancePosition.Secondary, procData.GetInsuranceEstimateWOutMax(EInsurancePosition.Secondary) - (procData.TotalInsEstWout - procData._GuesProcedureRec.Amount));
                        if (procData.GetInsuranceEstimateWOutMax(EInsurancePosition.Secondary) < 0)
                        {
                            procData.SetInsuranceEstimateWOutMax(EInsurancePosition.Secondary, 0);
                        }
                    }
                    // The no-maximum portion is lowered to the co-pay without a zero check, so a
                    // co-pay of 0 on a co-pay plan sets it to 0 whenever the portion is positive.
                    decimal patPortionWout = procData._GuesProcedureRec.Amount - procData.TotalInsEstWout;

                    if (this.PrimaryInsEstimator != null)
                    {
                        if (this.PrimaryInsEstimator.InsurancePlanData.CoPayUsed)
                        {
                            if (procData.GetCoPayAmount(EInsurancePosition.Primary) < patPortionWout)
                            {
                                patPortionWout = procData.GetCoPayAmount(EInsurancePosition.Primary);
                            }
                        }
                    }
                    if (this.SecondaryInsEstimator != null)
                    {
                        if (this.SecondaryInsEstimator.InsurancePlanData.CoPayUsed)
                        {
                            if (procData.GetCoPayAmount(EInsurancePosition.Secondary) < patPortionWout)
                            {
                                patPortionWout = procData.GetCoPayAmount(EInsurancePosition.Secondary);
                            }
                        }
                    }

                    procData.PatPortionWout = patPortionWout;

                    // A second pass compares the co-pay with patPortion rather than patPortionWout
                    // and, when the co-pay is smaller, overwrites PatPortionWout with it.
                    if (this.PrimaryInsEstimator != null)
                    {
                        if (this.PrimaryInsEstimator.InsurancePlanData.CoPayUsed)
                        {
                            if (procData.GetCoPayAmount(EInsurancePosition.Primary) < patPortion)
                            {
                                procData.PatPortionWout = procData.GetCoPayAmount(EInsurancePosition.Primary);
                            }
                        }
                    }
                    if (this.SecondaryInsEstimator != null)
                    {
                        if (this.SecondaryInsEstimator.InsurancePlanData.CoPayUsed)
                        {
                            if (procData.GetCoPayAmount(EInsurancePosition.Secondary) < patPortion)
                            {
                                procData.PatPortionWout = procData.GetCoPayAmount(EInsurancePosition.Secondary);
                            }
                        }
                    }


                    // useLastYearTotals still holds the value left by the last primary entry of
                    // the first phase, and it decides which totals receive every procedure's
                    // portion here.
                    if (useLastYearTotals)
                    {
                        this._totalsLastYear.GetProvIndex(procData._GuesProcedureRec.ProviderId);
                        this._totalsLastYear.Add_RemPatAndGuarPortionProv(procData.PatPortion, procData._GuesProcedureRec.ProviderId);
                        this._totalsLastYear.RemGuarPortionTotal += procData.PatPortion;
                    }
                    else
                    {
                        this._totalsThisYear.GetProvIndex(procData._GuesProcedureRec.ProviderId);
                        this._totalsThisYear.Add_RemPatAndGuarPortionProv(procData.PatPortion, procData._GuesProcedureRec.ProviderId);
                        this._totalsThisYear.RemGuarPortionTotal += procData.PatPortion;
                    }
                    // The flag is set back to true after each procedure.
                    this.SetSecondaryInsEstimator(true);
                }

                // finally, go back to main patient and insurance
                this.PrimaryInsEstimator = this.GetInsEstimator(this.PatId, EInsurancePosition.Primary);
                this.SecondaryInsEstimator = this.GetInsEstimator(this.PatId, EInsurancePosition.Secondary);
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message, "calculate");
            }

        }

        private void RunProcedureCalculations(bool ProcOrderUsePrimary, ProcedureEstData procEstData, SingleInsuranceEstimator singleInsEstimator, PatientData procPatientData, Totals totalsRecord, bool lastYear)
        {
            // Works out which position this estimator fills for the procedure and computes its
            // estimate through deductibles, coverage percent, payment table, co-pay option,
            // overrides, pre-authorisation and orphan amounts. The result is then capped by fee,
            // by what the primary left for a secondary, and by the patient's and family's
            // remaining benefit. It records the deductible applied and updates deductible and
            // benefit use. When the procedure's plans don't match the estimator it returns without
            // storing anything.
            EInsYearFlag yearFlag = lastYear ? EInsYearFlag.PreviousYear : EInsYearFlag.CurrentYear;
            decimal estimatedBaseAmount = 0;
            decimal estimatedAmount = 0;
            decimal estimatedAmountAdult = 0;
            decimal coverageTablePercent = 0;
            decimal insuranceDeductibleLeft = 0;
            decimal insuranceDeductibleLeftLT = 0;
            bool pendingDeductibleRequired = true;
            decimal AFamDedLeft = 0;
            decimal AFamDedLeftLT = 0;
            decimal thisYearTotalInsDed = 0;
            decimal thisYearTotalInsLTDed = 0;
            decimal thisYearInsAdjust = 0;
            EInsurancePosition correctPosition = EInsurancePosition.Primary;

            // Position is decided in order: orphan flags, then the plan ids on the procedure, then
            // the insured ids on the patient record; no match returns early.
            if (procEstData._GuesProcedureRec.OrphanedPrim && ProcOrderUsePrimary)
            {
                correctPosition = EInsurancePosition.Primary;
            }
            else if (procEstData._GuesProcedureRec.OrphanedSec && !ProcOrderUsePrimary)
            {
                correctPosition = EInsurancePosition.Secondary;
            }
            else if ((procEstData.GetPlanId(EInsurancePosition.Primary) != 0) ||
                     (procEstData.GetPlanId(EInsurancePosition.Secondary) != 0))
            {
                // A procedure whose primary plan is this estimator's plan is charged to the
                // secondary position only on a secondary pass when the estimator covers both
                // positions or the patient uses this plan as secondary.
                if (procEstData.GetPlanId(EInsurancePosition.Primary) == singleInsEstimator.InsDatabaseData._subscriberData.InsPlanId)
                {
                    if (!ProcOrderUsePrimary && singleInsEstimator.BothPrimAndSecAreSameInsPlan())
                    {
                        correctPosition = EInsurancePosition.Secondary;
                    }
                    else if (!ProcOrderUsePrimary && singleInsEstimator.PatientUsesThisInsAsSecondary(procPatientData._patientRecord.PatId))
                    {
                        correctPosition = EInsurancePosition.Secondary;
                    }
                    else
                    {
                        correctPosition = EInsurancePosition.Primary;
                    }
                }
                else if (procEstData.GetPlanId(EInsurancePosition.Secondary) != 0)
                {
                    // Only the secondary plan id matches this estimator; a different plan means
                    // this estimator plays no part.
                    if (procEstData.GetPlanId(EInsurancePosition.Secondary) == singleInsEstimator.InsDatabaseData._subscriberData.InsPlanId)
                    {
                        correctPosition = EInsurancePosition.Secondary;
                    }
                    else
                    {
                        // Neither plan id on the procedure belongs to this estimator, so nothing
                        // is stored.
                        return;
                    }
                }
                else
                {
                    // The procedure's primary plan id doesn't match and it has no secondary plan
                    // id, so nothing is stored.
                    return;
                }
            }
            else if (singleInsEstimator.InsDatabaseData._subscriberData.InsuredId == procPatientData._patientRecord.GetPrimaryInsuredId())
            {
                // Without plan ids, the estimator's PrimaryInsurance flag, set by Calculate, picks
                // the position when it is the patient's primary insured.
                if (singleInsEstimator.PrimaryInsurance)
                {
                    correctPosition = EInsurancePosition.Primary;
                }
                else
                {
                    correctPosition = EInsurancePosition.Secondary;
                }
            }
            else if (singleInsEstimator.InsDatabaseData._subscriberData.InsuredId == procPatientData._patientRecord.GetSecondaryInsuredId())
            {
                correctPosition = EInsurancePosition.Secondary;
            }
            else
            {
                // The estimator insures neither slot of the patient, so nothing is stored.
                return;
            }

            bool thisYear = !lastYear;

            coverageTablePercent = procEstData.GetCoveragePercent(correctPosition);

            // Family benefit already estimated in this run is taken off the family benefit
            // remaining. Example: 1000 remaining and 700 already estimated leaves 300; a negative
            // result becomes 0.
            decimal famDedUsedTotal = 0;
            if (thisYear)
            {
                famDedUsedTotal = singleInsEstimator._famBenefitEstThisYear;
            }
            else
            {
                famDedUsedTotal = singleInsEstimator._famBenefitEstLastYear;
            }


            // The patient's remaining benefit at this position for the chosen year; it and the
            // family remainder must both be positive for any estimate.
            decimal patientDeducibleLeft = procPatientData.GetPatBenefitRemain(correctPosition, thisYear);

            decimal remFameBenefit = 0;

            if (thisYear)
            {
                remFameBenefit = singleInsEstimator._totalsThisYear.GetFamBenefitRemain() - famDedUsedTotal;
                if (remFameBenefit < 0)
                {
                    remFameBenefit = 0;
                }
            }
            else
            {
                remFameBenefit = singleInsEstimator._totalsLastYear.GetFamBenefitRemain() - famDedUsedTotal;
                if (remFameBenefit < 0)
                {
                    remFameBenefit = 0;
                }

            }

            EDeductibleType dedCategory = procEstData.GetDedCategory(correctPosition);

            // The payment table amount for the procedure's AdaCode; a negative value is treated
            // below as no table amount.
            decimal paymentTableAmount = singleInsEstimator.InsDatabaseData.GetPayTableAmount(procEstData._GuesProcedureRec.AdaCode);
            procEstData.SetPaymentTableAmt(correctPosition, paymentTableAmount);

            decimal CoPayAmt = procEstData.GetCoPayAmount(correctPosition);

            // The current coverage figure is always stored at the Primary position, whichever
            // position this calculation fills.
            procEstData.SetCurrentCoverage(EInsurancePosition.Primary, this.GetPrCurrentCoverageAmount(procEstData, singleInsEstimator, paymentTableAmount, coverageTablePercent, CoPayAmt));

            // DonotBillIns, a paid primary and the orphan amounts short-circuit the calculation;
            // the orphan branches use the stored orphan amount as the estimate.
            if (procEstData._GuesProcedureRec.DonotBillIns)
            {
                estimatedAmount = 0;
            }
            else if (correctPosition == EInsurancePosition.Primary && procEstData._GuesProcedureRec.PrimaryInsPaid)
            {
                estimatedAmount = 0;
                estimatedAmountAdult = estimatedAmount;
            }
            else if (correctPosition == EInsurancePosition.Primary && procEstData._GuesProcedureRec.OrphanedPrim)
            {
                estimatedAmount = procEstData._GuesProcedureRec.OrphanPrimInsAmt;
                estimatedAmountAdult = estimatedAmount;
            }
            else if (correctPosition == EInsurancePosition.Secondary && procEstData._GuesProcedureRec.OrphanedSec)
            {
                estimatedAmount = procEstData._GuesProcedureRec.OrphanSecInsAmt;
                estimatedAmountAdult = estimatedAmount;
            }
            else
            {
                // With no patient or family benefit left, the estimate is 0 and the maximums-met
                // flag is set.
                if (patientDeducibleLeft > 0 && remFameBenefit > 0)
                {
                    if (lastYear)
                    {
                        // Family deductible met for the chosen year, lifetime deductible met, and
                        // the plan's family, lifetime and individual deductibles for this category
                        // are gathered for the limits below.
                        AFamDedLeft = singleInsEstimator.InsDatabaseData._subscriberData.GetFamDedMetLastYear(dedCategory);
                    }
                    else
                    {
                        AFamDedLeft = singleInsEstimator.InsDatabaseData._subscriberData.GetFamDedMet(dedCategory);
                    }
                    AFamDedLeftLT = procPatientData.GetDeductibleMet(EInsYearFlag.LifeTime, correctPosition, dedCategory, EBenefitType.Lifetime);

                    thisYearTotalInsDed = singleInsEstimator.InsurancePlanData.InsFamDed(dedCategory);
                    thisYearTotalInsLTDed = singleInsEstimator.InsurancePlanData.InsLTDed(dedCategory);
                    thisYearInsAdjust = singleInsEstimator.InsurancePlanData.InsIndDed(dedCategory);

                    // A deductible is required when the plan sets any of the three deductible
                    // kinds.
                    procEstData.SetDeductibleRequired(correctPosition, thisYearTotalInsDed != 0 || thisYearTotalInsLTDed != 0 || thisYearInsAdjust != 0);

                    // Remaining family and lifetime deductible are plan amount minus amount met.
                    insuranceDeductibleLeft = thisYearTotalInsDed - AFamDedLeft;
                    insuranceDeductibleLeftLT = thisYearTotalInsLTDed - AFamDedLeftLT;



                    // With no individual deductible the fallback branch below uses the family or
                    // lifetime remainder instead.
                    if (thisYearInsAdjust == 0)
                    {
                        pendingDeductibleRequired = false;
                    }

                    // Individual deductible left is the plan amount minus what this patient has
                    // met, floored at 0, then limited by the family and lifetime remainders when
                    // those are set. Example: individual 50 with 20 met leaves 30; a family
                    // remainder of 25 lowers it to 25.
                    decimal patientInsurancePlanTotalDeductible = singleInsEstimator.InsurancePlanData.InsIndDed(dedCategory) -
                        procPatientData.GetDeductibleMet(yearFlag, correctPosition, dedCategory, EBenefitType.Patient); // must subtract the deductible met if the claims were created already

                    if (patientInsurancePlanTotalDeductible < 0)
                    {
                        patientInsurancePlanTotalDeductible = 0;
                    }
                    if (patientInsurancePlanTotalDeductible > 0)
                    {
                        if (insuranceDeductibleLeft < patientInsurancePlanTotalDeductible
                            && thisYearTotalInsDed != 0)
                        {
                            patientInsurancePlanTotalDeductible = insuranceDeductibleLeft;
                        }
                        if (insuranceDeductibleLeftLT < patientInsurancePlanTotalDeductible
                            && thisYearTotalInsLTDed != 0)
                        {
                            patientInsurancePlanTotalDeductible = insuranceDeductibleLeftLT;
                        }
                    }
                    else if (!pendingDeductibleRequired)
                    {
                        // With no individual deductible, the family remainder applies, limited by
                        // the lifetime remainder, or the lifetime remainder alone when there is no
                        // family deductible.
                        if (thisYearTotalInsDed != 0)
                        {
                            patientInsurancePlanTotalDeductible = insuranceDeductibleLeft;
                            if (insuranceDeductibleLeftLT < patientInsurancePlanTotalDeductible
                            && thisYearTotalInsLTDed != 0)
                            {
                                patientInsurancePlanTotalDeductible = insuranceDeductibleLeftLT;
                            }
                        }
                        else
                        {
                            patientInsurancePlanTotalDeductible = insuranceDeductibleLeftLT;
                        }
                    }

                    // A procedure with zero coverage has no deductible applied.
                    if (coverageTablePercent == 0)
                    {
                        patientInsurancePlanTotalDeductible = 0;
                    }

                    if (patientInsurancePlanTotalDeductible > 0)
                    {
                        decimal calcAmount = default(decimal);
                        bool userOverride = true;
                        bool ProcedureOverridden = false;
                        // The base amount grosses up an override or table amount by the coverage
                        // percent; pre-authorisation required gives 0, and with neither the fee is
                        // used. Example: an override of 80 at 0.8 coverage gives a base of 100.
                        if (procEstData.HasOverride(correctPosition))
                        {
                            calcAmount = procEstData.OverrideAmount(correctPosition);
                            if (calcAmount == 0)
                            {
                                estimatedBaseAmount = 0;
                            }
                            else
                            {
                                if (coverageTablePercent > 0)
                                {
                                    estimatedBaseAmount = calcAmount / coverageTablePercent;
                                }
                                else
                                {
                                    estimatedBaseAmount = calcAmount;
                                }

                            }
                            procEstData.SetOverrideUsedAmt(correctPosition, estimatedBaseAmount);

                        }
                        else if (procEstData.GetPreAuthStatus(correctPosition) == EPreAuthStatus.Required)
                        {
                            estimatedBaseAmount = 0;
                            procEstData.SetOverrideUsedAmt(correctPosition, estimatedBaseAmount);
                        }
                        else if (paymentTableAmount >= 0)
                        {
                            if (coverageTablePercent > 0)
                            {
                                estimatedBaseAmount = paymentTableAmount / coverageTablePercent;
                            }
                            else
                            {
                                estimatedBaseAmount = paymentTableAmount;
                            }
                            calcAmount = paymentTableAmount;
                            procEstData.SetOverrideUsedAmt(correctPosition, estimatedBaseAmount);
                        }
                        else
                        {
                            userOverride = false;
                            estimatedBaseAmount = procEstData._GuesProcedureRec.Amount;
                            calcAmount = estimatedBaseAmount;
                        }

                        // When the deductible is less than the base, the estimate is (base -
                        // deductible) times coverage, or the co-pay option applied to that
                        // difference on co-pay plans. Example: base 100, deductible 30, coverage
                        // 0.8 gives 56, with 80 as the no-maximum figure. The deductible is then
                        // recorded against family, patient and, when set, lifetime totals.
                        if (patientInsurancePlanTotalDeductible < estimatedBaseAmount)
                        {
                            if (singleInsEstimator.InsurancePlanData.CoPayUsed)
                            {
                                estimatedAmount = estimatedBaseAmount - patientInsurancePlanTotalDeductible;
                                // On co-pay plans the no-maximum figure starts from the override
                                // or table amount itself; only when the fee was used does it go
                                // through the co-pay option too.
                                estimatedAmountAdult = calcAmount;
                                estimatedAmount = this.GetEstFromCoPayCalcOption(singleInsEstimator, estimatedAmount, coverageTablePercent, CoPayAmt);
                                if (!userOverride)
                                {
                                    estimatedAmountAdult = this.GetEstFromCoPayCalcOption(singleInsEstimator, estimatedAmountAdult, coverageTablePercent, CoPayAmt);
                                }
                            }
                            else
                            {
                                estimatedAmount = (estimatedBaseAmount - patientInsurancePlanTotalDeductible) * coverageTablePercent;
                                estimatedAmountAdult = estimatedBaseAmount * coverageTablePercent;
                            }
                            singleInsEstimator.InsDatabaseData._subscriberData.UpdateGetFamDedMet(dedCategory, lastYear, patientInsurancePlanTotalDeductible);
                            procPatientData.UpdateDeductibleMet(yearFlag, correctPosition, dedCategory, EBenefitType.Patient, patientInsurancePlanTotalDeductible);
                            ProcedureOverridden = true;
                            if (thisYearTotalInsLTDed != 0)
                            {
                                procPatientData.UpdateDeductibleMet(EInsYearFlag.LifeTime, correctPosition, dedCategory, EBenefitType.Lifetime, patientInsurancePlanTotalDeductible);
                            }


                        }

                        else
                        {
                            // A deductible at least as large as the base leaves no estimate, and
                            // the deductible applied is the smaller of base and fee. Example: base
                            // 40, fee 60, deductible 50 applies 40.
                            estimatedAmount = 0;
                            if (estimatedBaseAmount < procEstData._GuesProcedureRec.Amount)
                            {
                                patientInsurancePlanTotalDeductible = estimatedBaseAmount;
                            }
                            else
                            {
                                patientInsurancePlanTotalDeductible = procEstData._GuesProcedureRec.Amount;
                            }

                            // Treatment-plan work still shows a no-maximum estimate from the base,
                            // while completed work records the deductible as met.
                            if (procEstData.IsA_Tx_procedure)
                            {
                                estimatedAmountAdult = estimatedBaseAmount;
                                estimatedAmountAdult = this.GetEstFromCoPayCalcOption(singleInsEstimator, estimatedAmountAdult, coverageTablePercent, CoPayAmt);
                            }
                            else
                            {
                                if (estimatedAmount > procEstData._GuesProcedureRec.Amount - patientInsurancePlanTotalDeductible)
                                {
                                    estimatedAmount = procEstData._GuesProcedureRec.Amount - patientInsurancePlanTotalDeductible;
                                }
                                procPatientData.UpdateDeductibleMet(yearFlag, correctPosition, dedCategory, EBenefitType.Patient, patientInsurancePlanTotalDeductible);
                                ProcedureOverridden = true;
                                if (thisYearTotalInsLTDed != 0)
                                {
                                    procPatientData.UpdateDeductibleMet(EInsYearFlag.LifeTime, correctPosition, dedCategory, EBenefitType.Lifetime, patientInsurancePlanTotalDeductible);
                                }
                                singleInsEstimator.InsDatabaseData._subscriberData.UpdateGetFamDedMet(dedCategory, lastYear, patientInsurancePlanTotalDeductible);


                            }
                        }
                        // For treatment-plan work the deductible is recorded if no branch above
                        // did, the estimate is kept within fee minus deductible and the no-maximum
                        // figure within the fee, and a lifetime deductible is updated.
                        if (procEstData.IsA_Tx_procedure)
                        {
                            if (!ProcedureOverridden)
                            {
                                procPatientData.UpdateDeductibleMet(yearFlag, correctPosition, dedCategory, EBenefitType.Patient, patientInsurancePlanTotalDeductible);
                            }
                            if (estimatedAmount > procEstData._GuesProcedureRec.Amount - patientInsurancePlanTotalDeductible)
                            {
                                estimatedAmount = procEstData._GuesProcedureRec.Amount - patientInsurancePlanTotalDeductible;
                            }
                            if (estimatedAmountAdult > procEstData._GuesProcedureRec.Amount)
                            {
                                estimatedAmountAdult = procEstData._GuesProcedureRec.Amount;
                            }

                            if (thisYearTotalInsLTDed != 0)
                            {
                                procPatientData.UpdateDeductibleMet(EInsYearFlag.LifeTime, correctPosition, dedCategory, EBenefitType.Lifetime, patientInsurancePlanTotalDeductible);
                            }

                        }
                    }
                    else
                    {
                        // With no deductible to apply, the estimate comes from the override, 0 for
                        // required pre-authorisation, the table amount, the co-pay option unless
                        // the co-pay marks the code not covered, 0 when not covered, or fee times
                        // coverage, in that order. The no-maximum figure equals it.
                        patientInsurancePlanTotalDeductible = 0;

                        if (procEstData.HasOverride(correctPosition))
                        {
                            estimatedAmount = procEstData.OverrideAmount(correctPosition);
                        }
                        else if (procEstData.GetPreAuthStatus(correctPosition) == EPreAuthStatus.Required)
                        {
                            estimatedAmount = 0;
                        }
                        else if (paymentTableAmount >= 0)
                        {
                            estimatedAmount = paymentTableAmount;
                        }
                        else if (singleInsEstimator.InsurancePlanData.CoPayUsed
                                && CoPayAmt != Constants.CoPayAmtFlagNotCovered)
                        {
                            estimatedAmount = this.GetEstFromCoPayCalcOption(singleInsEstimator, procEstData._GuesProcedureRec.Amount, coverageTablePercent, CoPayAmt);
                        }
                        else if (CoPayAmt == Constants.CoPayAmtFlagNotCovered)
                        {
                            estimatedAmount = 0;
                        }
                        else
                        {
                            estimatedAmount = procEstData._GuesProcedureRec.Amount * coverageTablePercent;
                        }
                        estimatedAmountAdult = estimatedAmount;
                    }
                    // Truncating at the cent drops fractions toward zero; for example 56.789
                    // becomes 56.78.
                    estimatedAmount = estimatedAmount * 100;
                    estimatedAmount = Math.Truncate(estimatedAmount);
                    estimatedAmount = estimatedAmount / 100;

                    estimatedAmountAdult = estimatedAmountAdult * 100;
                    estimatedAmountAdult = Math.Truncate(estimatedAmountAdult);
                    estimatedAmountAdult = estimatedAmountAdult / 100;

                    // The deductible applied is stored even when it ended at 0.
                    procEstData.SetDedAmount(correctPosition, patientInsurancePlanTotalDeductible);

                    if (estimatedAmount < 0)
                    {
                        estimatedAmount = 0;
                    }

                    if (estimatedAmountAdult < 0)
                    {
                        estimatedAmountAdult = 0;
                    }

                    // An estimate can't exceed the procedure fee; both figures are capped.
                    if (estimatedAmount > procEstData._GuesProcedureRec.Amount)
                    {
                        estimatedAmount = procEstData._GuesProcedureRec.Amount;
                    }

                    if (estimatedAmountAdult > procEstData._GuesProcedureRec.Amount)
                    {
                        estimatedAmountAdult = procEstData._GuesProcedureRec.Amount;
                    }

                    // A secondary can cover at most what the primary left. Example: fee 100,
                    // primary paid 70 and an estimate of 50 give 30.
                    if (correctPosition == EInsurancePosition.Secondary)
                    {
                        decimal remBenefitForSec = procEstData._GuesProcedureRec.Amount - procEstData._GuesProcedureRec.AmtPInsPaid;
                        if (estimatedAmount > remBenefitForSec)
                        {
                            estimatedAmount = remBenefitForSec;
                        }
                        if (estimatedAmountAdult > remBenefitForSec)
                        {
                            estimatedAmountAdult = remBenefitForSec;
                        }
                    }

                    // The smaller of patient and family remaining benefit caps the estimate; only
                    // the maximums-applied figure is affected, and MaximumsReduced marks the cut.
                    patientDeducibleLeft = Math.Min(patientDeducibleLeft, remFameBenefit);

                    if (patientDeducibleLeft < estimatedAmount)
                    {
                        estimatedAmount = patientDeducibleLeft;
                        procEstData.SetMaximumsReduced(correctPosition, true);
                    }

                    if (estimatedAmount < 0)
                    {
                        estimatedAmount = 0;
                    }


                    // Benefit used is recorded for the patient only when the plan has an
                    // individual maximum.
                    if (singleInsEstimator.InsurancePlanData.InsIndBenefitMax != 0)
                    {
                        procPatientData.UpdateIndividalBenefitsUsed(thisYear, correctPosition, estimatedAmount);
                    }

                    // With a family maximum, family use is recorded and the run totals that the
                    // family remainder check subtracts on the next procedure grow.
                    if (singleInsEstimator._insuredPatients.InsFamBenefitMax != 0)
                    {
                        singleInsEstimator.InsDatabaseData._subscriberData.UpdateFamBenefitUsed(thisYear, estimatedAmount);
                        if (thisYear)
                        {
                            singleInsEstimator._famBenefitEstThisYear += estimatedAmount;
                        }
                        else
                        {
                            singleInsEstimator._famBenefitEstLastYear += estimatedAmount;
                        }

                    }

                }
                else
                {
                    estimatedAmount = 0;
                    procEstData.SetMaximumsMet(correctPosition, true);
                }
                /*
                 * END OF DEDUCTIBLE CALCS
                 */
            }
            // Both figures and the insured id are stored at the chosen position, including the 0
            // set by the early branches.
            procEstData.SetInsuranceEstimate(correctPosition, estimatedAmount);
            procEstData.SetInsuranceEstimateWOutMax(correctPosition, estimatedAmountAdult);
            procEstData.SetInsuredId(correctPosition, singleInsEstimator.InsDatabaseData._subscriberData.InsuredId);
        }

        private decimal GetPrCurrentCoverageAmount(ProcedureEstData procEstData, SingleInsuranceEstimator singleInsEstimator, decimal paymentTableAmount, decimal coverageTablePercent, decimal CoPayAmt)
        {
            // The payment table amount when it is 0 or more; otherwise the co-pay option applied
            // to the fee.
            decimal returnAmount = 0;
            if (paymentTableAmount >= 0)
            {
                returnAmount = paymentTableAmount;
            }
            else
            {
                returnAmount = this.GetEstFromCoPayCalcOption(singleInsEstimator, procEstData._GuesProcedureRec.Amount, coverageTablePercent, CoPayAmt);
            }

            return returnAmount;
        }

        /// <summary>
        /// Applies the plan's co-pay calculation option, taking the primary or the secondary
        /// setting to match the estimator's role. For example, with an amount of 100, co-pay 10 and
        /// coverage 0.8: TotalFeeCoPayxCovPercent gives (100 - 10) * 0.8 = 72, and TotalFeexCovPercentCoPay gives
        /// 100 * 0.8 - 10 = 70. The standard options and any unknown value give 80.
        /// </summary>
        private decimal GetEstFromCoPayCalcOption(SingleInsuranceEstimator singleInsEstimator, decimal calcAmount, decimal covTablePercent, decimal CoPayAmt)
        {
            decimal returnAmount = 0;
            CoPayCalcOptions coPayOption = CoPayCalcOptions.TotalFeexCoveragePercent;

            // The PrimaryInsurance flag, set by Calculate before each use, picks the primary or
            // secondary co-pay setting.
            if (singleInsEstimator.PrimaryInsurance)
            {
                coPayOption = singleInsEstimator.InsurancePlanData.InsCov;
            }
            else
            {
                coPayOption = singleInsEstimator.InsurancePlanData.SecInsCov;
            }
            switch (coPayOption)
            {
                case CoPayCalcOptions.TotalFeeCoPayxCovPercent:
                    returnAmount = (calcAmount - CoPayAmt) * covTablePercent;
                    break;
                case CoPayCalcOptions.TotalFeexCovPercentCoPay:
                    returnAmount = calcAmount * covTablePercent - CoPayAmt;
                    break;
                case CoPayCalcOptions.TotalFeexCoveragePercent:
                case CoPayCalcOptions.NoCopayCalculation:
                default:
                    returnAmount = calcAmount * covTablePercent;
                    break;

            }

            return returnAmount;
        }

        #endregion

        #region other methods

        public void RecalculateEstimates(int caseId, GuesEnums.GuestimateOptions guesOptions)
        {
            // Stores the case and the treatment-plan flag. The current primary and secondary
            // estimators recalculate only when the maximums option actually changes.
            // CombineProcedures and Calculate are not rerun here, and CaseId takes effect in the
            // totals' case filters right away.
            this.CaseId = caseId;
            bool noMax = (guesOptions & GuesEnums.GuestimateOptions.DontUseDentalPlanMaximums) == GuesEnums.GuestimateOptions.DontUseDentalPlanMaximums;

            if ((guesOptions & GuesEnums.GuestimateOptions.DontCalculateTreatmentPlan) == GuesEnums.GuestimateOptions.DontCalculateTreatmentPlan)
            {
                this._CalculateTxPlanProcedures = false;
            }
            else
            {
                this._CalculateTxPlanProcedures = true;
            }

            if (this.UseDentalPlanMaximums != !noMax)
            {
                this.UseDentalPlanMaximums = !noMax;
                if (this.PrimaryInsEstimator != null)
                {
                    this.PrimaryInsEstimator.RecalculateProcedureEstimates(this.UseDentalPlanMaximums, this._CalculateTxPlanProcedures, null, this.CaseId);
                }
                if (this.SecondaryInsEstimator != null)
                {
                    this.SecondaryInsEstimator.RecalculateProcedureEstimates(this.UseDentalPlanMaximums, this._CalculateTxPlanProcedures, null, this.CaseId);
                }
            }
        }

        public void RepopulateEstimator(int patId, int caseId, GuesEnums.GuestimateOptions guesOptions, bool refresh)
        {
            // Clears the loaded data, sets the new patient, case and flags, and reloads through
            // constructorLogic2 with a fresh DataAccess on the existing connection. Unlike
            // constructorLogic it doesn't open or close the connection around the load. A patient
            // id of 0 leaves the estimator cleared.
            this.ClearMemory();
            this.PatId = patId;
            this.CaseId = caseId;
            bool noMax = (guesOptions & GuesEnums.GuestimateOptions.DontUseDentalPlanMaximums) == GuesEnums.GuestimateOptions.DontUseDentalPlanMaximums;

            if ((guesOptions & GuesEnums.GuestimateOptions.DontCalculateTreatmentPlan) == GuesEnums.GuestimateOptions.DontCalculateTreatmentPlan)
            {
                this._CalculateTxPlanProcedures = false;
            }
            else
            {
                this._CalculateTxPlanProcedures = true;
            }

            this.UseDentalPlanMaximums = !noMax;
            if (patId != 0)
            {
                this.constructorLogic2(null);
            }
        }

        private bool FamilyMemberHasOtherIns(int patId)
        {
            // Looks up the patient in the guarantor list and compares their insured ids with the
            // main patient's. True when they have only a primary that the main patient doesn't
            // hold, or both slots with either one not held by the main patient. Patients with no
            // insurance or a secondary only give false. Example: main patient with A and B, member
            // with A and C gives true.
            bool hasOtherIns = false;

            foreach (PatRecord patRec in this._GuarPatRecordList)
            {
                if (patRec.PatId == patId)
                {
                    bool primaryShared = false;
                    bool secondaryShared = false;

                    if (patRec.GetPrimaryInsuredId() != 0)
                    {
                        if (patRec.GetPrimaryInsuredId() == this._mainGuesPatientData.PatientData._patientRecord.GetPrimaryInsuredId() ||
                            patRec.GetPrimaryInsuredId() == this._mainGuesPatientData.PatientData._patientRecord.GetSecondaryInsuredId())
                        {
                            primaryShared = true;
                        }
                    }

                    if (patRec.GetSecondaryInsuredId() != 0)
                    {
                        if (patRec.GetSecondaryInsuredId() == this._mainGuesPatientData.PatientData._patientRecord.GetPrimaryInsuredId() ||
                            patRec.GetSecondaryInsuredId() == this._mainGuesPatientData.PatientData._patientRecord.GetSecondaryInsuredId())
                        {
                            secondaryShared = true;
                        }
                    }

                    if (patRec.GetPrimaryInsuredId() != 0 && patRec.GetSecondaryInsuredId() == 0 && !primaryShared)
                    {
                        hasOtherIns = true;
                        break;
                    }

                    if (patRec.GetPrimaryInsuredId() != 0 && patRec.GetSecondaryInsuredId() != 0)
                    {
                        if (!primaryShared || !secondaryShared)
                        {
                            hasOtherIns = true;
                            break;
                        }
                    }
                }
            }

            return hasOtherIns;
        }

        public decimal GetPendingBilled(int patId, bool family)
        {
            // Adds fees of completed procedures, not DonotBillIns, for the patient or the family,
            // that are billed (a claim created or orphaned) or are today's unbilled work. Primary
            // not paid counts; primary paid counts only when a secondary claim was created and
            // isn't paid. A paid primary with no secondary claim is left out.
            decimal pendingBilled = 0;
            bool useProcedure = false;

            if (this.AllInsProcedures == null)
            {
                return pendingBilled;
            }
            try
            {
                foreach (ProcedureEstData procEstData in this.AllInsProcedures)
                {
                    useProcedure = false;
                    if (family || patId == procEstData._GuesProcedureRec.PatId)
                    {
                        if (!procEstData.IsA_Tx_procedure)
                        {
                            bool notYetBilled = false;
                            if (!procEstData.GetClaimCreated(EInsurancePosition.Primary) &&
                                !procEstData.GetClaimCreated(EInsurancePosition.Secondary) &&
                                !procEstData._GuesProcedureRec.OrphanedPrim &&
                                !procEstData._GuesProcedureRec.OrphanedSec &&
                                procEstData.IsTodayOrTxPlan)
                            {
                                notYetBilled = true;
                            }

                            if (procEstData.GetClaimCreated(EInsurancePosition.Primary) ||
                                procEstData.GetClaimCreated(EInsurancePosition.Secondary) ||
                                procEstData._GuesProcedureRec.OrphanedPrim ||
                                procEstData._GuesProcedureRec.OrphanedSec ||
                                notYetBilled)
                            {
                                if (procEstData.GetClaimPaid(EInsurancePosition.Primary))
                                {
                                    if (procEstData.GetClaimPaid(EInsurancePosition.Secondary) && !procEstData.GetClaimCreated(EInsurancePosition.Secondary))
                                    {
                                        useProcedure = false;
                                    }
                                    if (!procEstData.GetClaimPaid(EInsurancePosition.Secondary) && procEstData.GetClaimCreated(EInsurancePosition.Secondary))
                                    {
                                        useProcedure = true;
                                    }
                                }
                                else
                                {
                                    useProcedure = true;
                                }
                            }
                        }
                    }

                    if (useProcedure && !procEstData._GuesProcedureRec.DonotBillIns)
                    {
                        pendingBilled += procEstData._GuesProcedureRec.Amount;
                    }
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine("An error occurred while calculating the GetPendingBilled Estimate : " + e.Message);
            }

            return pendingBilled;
        }

        public decimal GetTotalTxPlanInsEst(bool usePrimary, int patId)
        {
            // Adds the chosen position's estimate over treatment-plan procedures of patId, or of
            // every family member when patId is 0; the maximums setting picks which estimate.
            decimal totalInsEst = 0;

            if (this.AllInsProcedures == null)
            {
                return totalInsEst;
            }
            try
            {
                foreach (ProcedureEstData procEstData in this.AllInsProcedures)
                {
                    bool useProcedure = false;
                    if (procEstData.IsA_Tx_procedure)
                    {
                        if (patId == 0 || patId == procEstData._GuesProcedureRec.PatId)
                        {
                            useProcedure = true;
                        }
                    }

                    if (useProcedure)
                    {
                        if (usePrimary)
                        {
                            if (!this.UseDentalPlanMaximums)
                            {
                                totalInsEst += procEstData.GetInsuranceEstimateWOutMax(EInsurancePosition.Primary);
                            }
                            else
                            {
                                totalInsEst += procEstData.GetInsuranceEstimate(EInsurancePosition.Primary);
                            }
                        }
                        else
                        {
                            if (!this.UseDentalPlanMaximums)
                            {
                                totalInsEst += procEstData.GetInsuranceEstimateWOutMax(EInsurancePosition.Secondary);
                            }
                            else
                            {
                                totalInsEst += procEstData.GetInsuranceEstimate(EInsurancePosition.Secondary);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine("An error occurred while calculating the TxPlan insurance Estimate : " + e.Message);
            }

            return totalInsEst;
        }

        public decimal TotalPatBenefitRemain(bool usePrimary)
        {
            // The main patient's remaining benefit from whichever primary or secondary estimator
            // is current; 0 when there is no estimator, no patient data or no benefits record.
            decimal totalRemaining = 0;
            PatientData patientData = null;

            if (usePrimary)
            {
                if (this.PrimaryInsEstimator != null)
                {
                    patientData = this.PrimaryInsEstimator.GetPatientById(this.PatId);
                }
            }
            else
            {
                if (this.SecondaryInsEstimator != null)
                {
                    patientData = this.SecondaryInsEstimator.GetPatientById(this.PatId);
                }
            }
            if (usePrimary)
            {
                if (patientData != null)
                {
                    if (patientData.GetPatientBenefits(EInsurancePosition.Primary) != null)
                    {
                        totalRemaining = patientData.GetPatientBenefits(EInsurancePosition.Primary).PatBenefitRemaining;
                    }
                }
            }
            else
            {
                if (patientData != null)
                {
                    if (patientData.GetPatientBenefits(EInsurancePosition.Secondary) != null)
                    {
                        totalRemaining = patientData.GetPatientBenefits(EInsurancePosition.Secondary).PatBenefitRemaining;
                    }
                }
            }

            return totalRemaining;
        }

        public bool PreEstRequired(bool primary, int ProcCodeID)
        {
            // Looks up the AdaCode through the procedure list, then asks the current estimator for
            // that position whether a pre-estimate is needed; false with no current estimator.
            bool preEstimate = false;
            string adaCode = String.Empty;
            if (primary && this.PrimaryInsEstimator != null)
            {
                adaCode = this.GetAdaCode(this.PrimaryInsEstimator, ProcCodeID);
                preEstimate = this.PrimaryInsEstimator.PreEstRequired(adaCode);

            }
            else if (!primary && this.SecondaryInsEstimator != null)
            {
                adaCode = this.GetAdaCode(this.SecondaryInsEstimator, ProcCodeID);
                preEstimate = this.SecondaryInsEstimator.PreEstRequired(adaCode);
            }

            return preEstimate;
        }

        private string GetAdaCode(SingleInsuranceEstimator singleInsEstimator, int ProcCodeID)
        {
            // Returns the AdaCode of the first procedure in AllInsProcedures with the given code
            // id; the estimator argument plays no part in the search.
            string retCode = String.Empty;
            if (this.AllInsProcedures != null)
            {
                bool foundProcCode = false;
                for (int i = 0; i < this.AllInsProcedures.Count && !foundProcCode; i++)
                {
                    ProcedureEstData procEstData = this.AllInsProcedures[i];
                    if (procEstData._GuesProcedureRec.ProcCodeId == ProcCodeID)
                    {
                        foundProcCode = true;
                        retCode = procEstData._GuesProcedureRec.AdaCode;
                    }
                }
            }
            return retCode;
        }

        public int GetInsId(bool primary)
        {
            // Asking for the primary when no primary estimator exists falls through to the
            // secondary's id, if there is one; 0 when neither applies.
            int insId = 0;

            if (primary && this.PrimaryInsEstimator != null)
            {
                insId = this.PrimaryInsEstimator.InsurancePlanData.InsId();
            }
            else if (this.SecondaryInsEstimator != null)
            {
                insId = this.SecondaryInsEstimator.InsurancePlanData.InsId();
            }

            return insId;
        }

        public decimal FamBenefitRemainThisYear(int patId, EInsurancePosition position)
        {
            // This year's family benefit remaining from the patient's estimator for the position;
            // 0 when the patient has no estimator there.
            decimal benefitRemain = 0;

            SingleInsuranceEstimator singleInsEstimator = this.GetPatSingleInsEstimator(patId, position);

            if (singleInsEstimator != null)
            {
                benefitRemain = singleInsEstimator._totalsThisYear.FamBenefitRemain;
            }

            return benefitRemain;
        }

        public SingleInsuranceEstimator GetPatSingleInsEstimator(Int32 a_patId, EInsurancePosition position)
        {
            // Patient id 0 means the main patient. Finds the first estimator whose insured id
            // matches, with no orphan fallback, unlike GetInsEstimator; null when none.
            SingleInsuranceEstimator singleInsEstimator = null;

            int patId = a_patId;

            if (patId == 0)
            {
                patId = this.PatId;
            }

            int insuranceId = this.GetInsuredIdByPatId(patId, position);

            if (insuranceId != 0)
            {
                int i = 0;
                int estimatorIndex = -1;
                if (this._allInsEstimators == null || this._allInsEstimators.Count == 0)
                {
                    singleInsEstimator = null;
                }
                else
                {
                    for (i = 0; i < this._allInsEstimators.Count && estimatorIndex < 0; i++)
                    {
                        if (this._allInsEstimators[i].InsDatabaseData._insuredId == insuranceId)
                        {
                            estimatorIndex = i;
                        }
                    }

                    if (estimatorIndex >= 0 && estimatorIndex < this._allInsEstimators.Count)
                    {
                        singleInsEstimator = this._allInsEstimators[estimatorIndex];
                    }
                }
            }

            return singleInsEstimator;
        }

        private int GetInsuredIdByPatId(int patId, EInsurancePosition position)
        {
            // The last matching record wins, since the loop doesn't stop; 0 when the patient isn't
            // found or the position is neither Primary nor Secondary.
            int insuranceId = 0;

            foreach (PatRecord patRec in this._GuarPatRecordList)
            {
                if (patId == patRec.PatId)
                {
                    if (position == EInsurancePosition.Primary)
                    {
                        insuranceId = patRec.GetPrimaryInsuredId();
                    }
                    else if (position == EInsurancePosition.Secondary)
                    {
                        insuranceId = patRec.GetSecondaryInsuredId();
                    }
                }
            }

            return insuranceId;
        }

        /// <summary>
        /// Returns the total that all of the family members with the same insurance id as the patient.
        /// </summary>
        /// <param name="patId"></param>
        /// <param name="usePrimary"></param>
        /// <returns></returns>
        public decimal GetTotalPaidClaimsYearToDate(int patId, bool usePrimary, bool useFamily)
        {
            // Calendar year from January 1 of the current date's year, not the plan year.
            DateTime firstOfThisYear = new DateTime(this._dataAccess.GetCurrentDate().Year, 1, 1);
            EClaimInsType insuranceType = usePrimary ? Rallato.Common.Claims.EClaimInsType.PrimaryDentalClaim : Rallato.Common.Claims.EClaimInsType.SecondaryDentalClaim;
            // we need all guarantors, regardless of whether we have procedures for the guarantors or not
            List<GuesClaimRecord> claims = this._guarClaimCollection.Where(c => c.status == Rallato.Common.Claims.EClaimStatus.Paid).ToList();
            // Keeps paid claims of the requested dental type dated this calendar year; claims come
            // from _guarClaimCollection, which only reaches two years back.
            claims.RemoveAll(c => c.DateOfClaim < firstOfThisYear || !(c.InsType == insuranceType));

            if (!useFamily)
            {
                // Without useFamily only the patient's own claims are kept.
                claims.RemoveAll(c => !(c.PatId == patId)); 
            }

            return claims.Select(c => c.TotalReceived).Sum();
        }

        public decimal? GetTodaysTotalAllowedAmounts(int patId, bool family)
        {
            // Adds primary allowed amounts over today's completed procedures for the patient or
            // family. null means no procedure had an allowed amount, which callers can tell apart
            // from a total of 0.
            decimal? totalAllowedAmounts = null;
            bool useProcedure = false;

            if (this.AllInsProcedures == null)
            {
                return totalAllowedAmounts;
            }

            try
            {
                this.SortProceduresByClaimId(true);

                foreach (ProcedureEstData procEstData in this.AllInsProcedures)
                {
                    useProcedure = false;
                    if (!procEstData.IsA_Tx_procedure && procEstData._GuesProcedureRec.Date == this._dataAccess.GetCurrentDate())
                    {
                        if (procEstData._GuesProcedureRec.PatId == patId || family)
                        {
                            useProcedure = true;
                        }
                    }

                    if (useProcedure && procEstData.HasAllowedAmount(EInsurancePosition.Primary))
                    {
                        if (totalAllowedAmounts.HasValue)
                        {
                            totalAllowedAmounts = totalAllowedAmounts + procEstData.GetAllowedAmount(EInsurancePosition.Primary);
                        }
                        else
                        {
                            totalAllowedAmounts = procEstData.GetAllowedAmount(EInsurancePosition.Primary);
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("An error occurred while calculating Today's Total Allowed Amounts: " + ex.Message);
            }

            return totalAllowedAmounts;
        }

        public decimal? GetTodaysEstimatedTotalAdjustments(int patId, bool family)
        {
            // Same procedure selection as GetTodaysTotalAllowedAmounts; the result stays null when
            // no procedure qualifies. Example: fee 150 with an allowed amount of 120 gives -30.
            decimal? totalEstimatedAdjustments = null;
            bool useProcedure = false;

            if (this.AllInsProcedures == null)
            {
                return totalEstimatedAdjustments;
            }

            try
            {
                this.SortProceduresByClaimId(true);

                foreach (ProcedureEstData procEstData in this.AllInsProcedures)
                {
                    useProcedure = false;
                    if (!procEstData.IsA_Tx_procedure && procEstData._GuesProcedureRec.Date == this._dataAccess.GetCurrentDate())
                    {
                        if (procEstData._GuesProcedureRec.PatId == patId || family)
                        {
                            useProcedure = true;
                        }
                    }

                    // Only procedures whose allowed amount is below the fee are counted; the sum of
                    // fee minus allowed is negated on return, so write-offs show as negative.
                    if (useProcedure && procEstData.HasAllowedAmount(EInsurancePosition.Primary) && procEstData.GetAllowedAmount(EInsurancePosition.Primary) < procEstData._GuesProcedureRec.Amount)
                    {
                        if (totalEstimatedAdjustments.HasValue)
                        {
                            totalEstimatedAdjustments = totalEstimatedAdjustments + (procEstData._GuesProcedureRec.Amount - procEstData.GetAllowedAmount(EInsurancePosition.Primary));
                        }
                        else
                        {
                            totalEstimatedAdjustments = procEstData._GuesProcedureRec.Amount - procEstData.GetAllowedAmount(EInsurancePosition.Primary);
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("An error occurred while calculating Today's Total Estimated Adjustments: " + ex.Message);
            }

            // Multiplying a null total keeps it null.
            return (totalEstimatedAdjustments * -1.0m);
        }

        public decimal? GetTotalFamilyAdjustments(int guarId)
        {
            // Same as the today version but over every completed procedure in the list, for the
            // whole family, with no date filter; guarId doesn't affect the selection.
            decimal? totalEstimatedAdjustments = null;
            bool useProcedure = false;

            if (this.AllInsProcedures == null)
            {
                return totalEstimatedAdjustments;
            }

            try
            {
                this.SortProceduresByClaimId(true);

                foreach (ProcedureEstData procEstData in this.AllInsProcedures)
                {
                    useProcedure = false;
                    if (!procEstData.IsA_Tx_procedure)
                    {
                        useProcedure = true;
                    }

                    if (useProcedure && procEstData.HasAllowedAmount(EInsurancePosition.Primary) && procEstData.GetAllowedAmount(EInsurancePosition.Primary) < procEstData._GuesProcedureRec.Amount)
                    {
                        if (totalEstimatedAdjustments.HasValue)
                        {
                            totalEstimatedAdjustments = totalEstimatedAdjustments + (procEstData._GuesProcedureRec.Amount - procEstData.GetAllowedAmount(EInsurancePosition.Primary));
                        }
                        else
                        {
                            totalEstimatedAdjustments = procEstData._GuesProcedureRec.Amount - procEstData.GetAllowedAmount(EInsurancePosition.Primary);
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("An error occurred while calculating the family's Total Estimated Adjustments: " + ex.Message);
            }

            return (totalEstimatedAdjustments * -1.0m);
        }

        public decimal? GetTotalFamilyAllowedAmounts(int guarId)
        {
            // Adds primary allowed amounts over every completed procedure in the list; null when
            // none has an allowed amount, and guarId doesn't affect the selection.
            decimal? totalAllowedAmounts = null;
            bool useProcedure = false;

            if (this.AllInsProcedures == null)
            {
                return totalAllowedAmounts;
            }

            try
            {
                this.SortProceduresByClaimId(true);

                foreach (ProcedureEstData procEstData in this.AllInsProcedures)
                {
                    useProcedure = false;
                    if (!procEstData.IsA_Tx_procedure)
                    {
                        useProcedure = true;
                    }

                    if (useProcedure && procEstData.HasAllowedAmount(EInsurancePosition.Primary))
                    {
                        if (totalAllowedAmounts.HasValue)
                        {
                            totalAllowedAmounts = totalAllowedAmounts + procEstData.GetAllowedAmount(EInsurancePosition.Primary);
                        }
                        else
                        {
                            totalAllowedAmounts = procEstData.GetAllowedAmount(EInsurancePosition.Primary);
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("An error occurred while calculating the family's Total Allowed Amounts: " + ex.Message);
            }

            return totalAllowedAmounts;
        }
        #endregion
    }
}
