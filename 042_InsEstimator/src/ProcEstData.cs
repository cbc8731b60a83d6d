/*
 * Wraps one procedure record (IGuesProcedure) and keeps per-insurance-position estimate data in a
 * dictionary of ProcedureInsuranceData, whose entries are created on first get or set. Properties
 * backed by the record read through it and fall back to zero, empty string, MinValue, Undefined or
 * false when no record is held. Calculated values such as estimates, deductibles, copays and
 * allowed amounts live only in the dictionary, while claim state (created, paid, orphaned,
 * preauth) is read from the record, and the claim setters write to it. CompareTo orders procedures
 * either by claim and procedure id or by a tiered rule over treatment-plan status, the today/plan
 * flag, claim send date, visit number, preauth amounts, amount and ids. ProcOrder is a separate
 * sortable entry pairing a procedure id and index with its own sort keys.
 */
using Rallato.Common;
using Rallato.Common.Claims;
using Rallato.Common.Insurance;
using Rallato.Common.Progress;
using InsEstimator.Data;
using System;
using System.Collections.Generic;
using System.Linq;

namespace InsEstimator
{
    public class ProcedureEstData : IComparable<ProcedureEstData>
    {
        /// <summary>
        /// The four chart statuses that IsA_Tx_procedure treats as treatment-plan procedures;
        /// shared by every instance.
        /// </summary>
        static List<EChartStatus> txStatusList = new List<EChartStatus>()
                 { EChartStatus.TreatmentPlanB,
                 EChartStatus.TreatmentPlanA,
                 EChartStatus.RejectedTxCaseStatus,
                 EChartStatus.TreatmentPlanC
             };


        /// <summary>
        /// An instance that holds no record counts as stale.
        /// </summary>
        public bool DataIsStale => _GuesProcedureRec?.DataIsStale ?? true;


        /// <summary>
        /// Keyed by insurance position and filled lazily by GetInsuranceData; the None position is
        /// never stored here.
        /// </summary>
        Dictionary<EInsurancePosition, ProcedureInsuranceData> InsuranceData;

        /// <summary>
        /// Read only from the instance whose CompareTo runs; when true, sorting uses claim id and
        /// procedure id and skips every other rule.
        /// </summary>
        public bool _sortByClaimId;

        /// <summary>
        /// Null after the parameterless constructor or CleanMemory; SetClaimCreated, SetClaimPaid
        /// and CompareTo dereference it without a null check, so they need a record.
        /// </summary>
        public Rallato.PORep.Misc.Guestimate.IGuesProcedure _GuesProcedureRec;

        public bool PrimaryPaidSecondaryNot;

        /// <summary>
        /// Backing flags for GetInsuranceLoaded and SetInsuranceLoaded; only Primary and Secondary
        /// have one.
        /// </summary>
        bool _PrimaryLoaded;
        bool _SecondaryLoaded;


        /// <summary>
        /// Sums over every position entry created so far, so a position never touched adds nothing
        /// and an empty dictionary gives 0.
        /// </summary>
        public decimal TotalInsEst
        {
            get => InsuranceData.Values.Sum(data => data.InsuranceEstimate);
        }

        /// <summary>
        /// Same sum as TotalInsEst, over the estimates kept without the maximum applied.
        /// </summary>
        public decimal TotalInsEstWout
        {
            get => InsuranceData.Values.Sum(data => data.InsuranceEstimateWOutMax);
        }

        public decimal PatPortion { get; set; }

        public decimal PatPortionWout { get; set; }


        /// <summary>
        /// With no record the status becomes Undefined, which is not in txStatusList, so the result
        /// is false.
        /// </summary>
        public bool IsA_Tx_procedure => txStatusList.Contains(_GuesProcedureRec?.ChartStatus ?? EChartStatus.Undefined);

        /// <summary>
        /// Set by the caller; HasPendingBilledOrToday and CompareTo both branch on it.
        /// </summary>
        public bool IsTodayOrTxPlan { get; set; }

        public int PatId => _GuesProcedureRec?.PatId ?? 0;

        public int GuarId => _GuesProcedureRec?.GuarId ?? 0;

        public short VisitNumber => _GuesProcedureRec?.TxCaseVistNumber ?? 0;

        public int CaseId => _GuesProcedureRec?.TxCaseId ?? 0;

        public decimal Amount => _GuesProcedureRec?.Amount ?? 0.0M;

        public string AdaCode => _GuesProcedureRec?.AdaCode ?? string.Empty;

        public int ProcedureId => _GuesProcedureRec?.ProcedureId ?? 0;

        public int ClaimId => _GuesProcedureRec?.ClaimId ?? 0;

        public DateTime Date => _GuesProcedureRec?.Date ?? DateTime.MinValue;

        public bool DoNotBillToInsurance => _GuesProcedureRec?.DonotBillIns ?? false;

        public EChartStatus ChartStatus => _GuesProcedureRec?.ChartStatus ?? EChartStatus.Undefined;

        /// <summary>
        /// True when a claim has been created for either position.
        /// </summary>
        public bool HasAnyClaimBeenCreated => (_GuesProcedureRec?.PrimaryInsCreated ?? false) ||
                                              (_GuesProcedureRec?.SecondaryInsCreated ?? false);

        public bool HasBeenOrphanedByAnyClaim => (_GuesProcedureRec?.OrphanedPrim ?? false) ||
                                                 (_GuesProcedureRec?.OrphanedSec ?? false);

        /// <summary>
        /// Any position other than Primary, None included, reads the secondary orphan flag.
        /// </summary>
        public bool HasBeenOrphaned(EInsurancePosition pos) => pos == EInsurancePosition.Primary ? _GuesProcedureRec?.OrphanedPrim ?? false :
                                                                                                  _GuesProcedureRec?.OrphanedSec ?? false;

        public int ProcCodeId => _GuesProcedureRec?.ProcCodeId ?? 0;
        public int PreauthId => _GuesProcedureRec?.PreauthId ?? 0;

        /// <summary>
        /// Selects whose claim send date CompareTo uses and whether the primary preauth amount is
        /// checked; only this instance's value is read.
        /// </summary>
        public EInsurancePosition sortByPosition = EInsurancePosition.Primary;

        //Reset
        public ProcedureEstData()
        {
            _GuesProcedureRec = null;
            
            PrimaryPaidSecondaryNot = false;

            InsuranceData = new Dictionary<EInsurancePosition, ProcedureInsuranceData>();
        }

        /// <summary>
        /// SetClaimCreated and SetClaimPaid write straight into this record.
        /// </summary>
        public ProcedureEstData(Rallato.PORep.Misc.Guestimate.IGuesProcedure guesProcedureRec)
        {
            _GuesProcedureRec = guesProcedureRec;
         
            PrimaryPaidSecondaryNot = false; 

            InsuranceData = new Dictionary<EInsurancePosition, ProcedureInsuranceData>();
        }

        /// <summary>
        /// Drops only the record: record-backed properties then return their defaults, while the
        /// dictionary values and loaded flags stay as they were.
        /// </summary>
        public void CleanMemory()
        {
            _GuesProcedureRec = null;
        }

        /// <summary>
        /// For None a new object is returned and not stored, so setters called with None have no
        /// lasting effect and getters return a fresh object's values. Any other position gets an
        /// entry on first access, even from a getter, and that entry then counts in TotalInsEst,
        /// TotalInsEstWout and ClaimTotalPaidAmount.
        /// </summary>
        ProcedureInsuranceData GetInsuranceData(EInsurancePosition pos)
        {
            switch (pos)
            {
                case EInsurancePosition.None:
                    return new ProcedureInsuranceData();
                default:
                    {
                        if (InsuranceData.ContainsKey(pos))
                            return InsuranceData[pos];

                        InsuranceData.Add (pos, new ProcedureInsuranceData());
                        return InsuranceData[pos];
                    }
             
            }
        }

        /// <summary>
        /// Any position other than Primary or Secondary always reports not loaded.
        /// </summary>
        public bool GetInsuranceLoaded(EInsurancePosition pos)
        {
            switch (pos)
            {
                case EInsurancePosition.Primary:
                    return _PrimaryLoaded;
                case EInsurancePosition.Secondary:
                    return _SecondaryLoaded;
            }

            return false;
        }

        /// <summary>
        /// Positions other than Primary and Secondary are ignored.
        /// </summary>
        public void SetInsuranceLoaded(EInsurancePosition pos, bool loaded)
        {
            switch (pos)
            {
                case EInsurancePosition.Primary:
                    _PrimaryLoaded = loaded;
                    break;
                case EInsurancePosition.Secondary:
                    _SecondaryLoaded = loaded;
                    break;
            }
        }

        /// <summary>
        /// This and every Get/Set pair below go through GetInsuranceData, so the first call for a
        /// position creates its entry.
        /// </summary>
        public int GetInsuredId(EInsurancePosition pos)
        {
            var data = GetInsuranceData(pos);
            return data.InsuredId;
        }

        public void SetInsuredId(EInsurancePosition pos, int id)
        {
            var data = GetInsuranceData(pos);
            data.InsuredId = id;
        }

        public int GetPlanId(EInsurancePosition pos)
        {
            var data = GetInsuranceData(pos);
            return data.PlanId;
        }

        public void SetPlanId(EInsurancePosition pos, int id)
        {
            var data = GetInsuranceData(pos);
            data.PlanId = id;
        }

        public decimal GetCoveragePercent(EInsurancePosition pos)
        {
            var data = GetInsuranceData(pos);
            return data.CoveragePercent;
        }

        public void SetCoveragePercent(EInsurancePosition pos, decimal percentPay)
        {
            var data = GetInsuranceData(pos);
            data.CoveragePercent = percentPay;
        }

        public decimal GetCurrentCoverage(EInsurancePosition pos)
        {
            var data = GetInsuranceData(pos);
            return data.CurrentCoverage;
        }

        public void SetCurrentCoverage(EInsurancePosition pos, decimal coverage)
        {
            var data = GetInsuranceData(pos);
            data.CurrentCoverage = coverage;
        }

        public decimal GetInsuranceEstimate(EInsurancePosition pos)
        {
            var data = GetInsuranceData(pos);
            return data.InsuranceEstimate;
        }

        public void SetInsuranceEstimate(EInsurancePosition pos, decimal est)
        {
            var data = GetInsuranceData(pos);
            data.InsuranceEstimate = est;
        }

        public decimal GetInsuranceEstimateWOutMax(EInsurancePosition pos)
        {
            var data = GetInsuranceData(pos);
            return data.InsuranceEstimateWOutMax;
        }

        public void SetInsuranceEstimateWOutMax(EInsurancePosition pos, decimal est)
        {
            var data = GetInsuranceData(pos);
            data.InsuranceEstimateWOutMax = est;
        }

        public EDeductibleType GetDedCategory(EInsurancePosition pos)
        {
            var data = GetInsuranceData(pos);
            return data.DeductibleCategory;
        }

        public void SetDedCategory(EInsurancePosition pos, EDeductibleType type)
        {
            var data = GetInsuranceData(pos);
            data.DeductibleCategory = type;
        }

        public decimal GetPaymentTableAmt(EInsurancePosition pos)
        {
            var data = GetInsuranceData(pos);
            return data.PaymentTableAmount;
        }

        public void SetPaymentTableAmt(EInsurancePosition pos, decimal amt)
        {
            var data = GetInsuranceData(pos);
            data.PaymentTableAmount = amt;
        }

        public decimal GetDedAmount(EInsurancePosition pos)
        {
            var data = GetInsuranceData(pos);
            return data.DeductibleAmount;
        }

        public void SetDedAmount(EInsurancePosition pos, decimal amount)
        {
            var data = GetInsuranceData(pos);
            data.DeductibleAmount = amount;
        }

        public bool IsDeductibleRequired(EInsurancePosition pos)
        {
            var data = GetInsuranceData(pos);
            return data.DeductibleRequired;
        }

        public void SetDeductibleRequired(EInsurancePosition pos, bool req)
        {
            var data = GetInsuranceData(pos);
            data.DeductibleRequired = req;
        }

        /// <summary>
        /// Dictionary value, separate from OverrideAmount, which reads the preauth amounts on the
        /// record.
        /// </summary>
        public decimal GetOverrideUsedAmt(EInsurancePosition pos)
        {
            var data = GetInsuranceData(pos);
            return data.OverrideAmount;
        }

        public void SetOverrideUsedAmt(EInsurancePosition pos, decimal amt)
        {
            var data = GetInsuranceData(pos);
            data.OverrideAmount = amt;
        }

        public decimal GetAllowedAmount(EInsurancePosition pos)
        {
            var data = GetInsuranceData(pos);
            return data.AllowedAmount;
        }

        public void SetAllowedAmount(EInsurancePosition pos, decimal amt)
        {
            var data = GetInsuranceData(pos);
            data.AllowedAmount = amt;
        }

        public decimal GetCoPayAmount(EInsurancePosition pos)
        {
            var data = GetInsuranceData(pos);
            return data.CoPayAmount;
        }

        public void SetCoPayAmount(EInsurancePosition pos, decimal amount)
        {
            var data = GetInsuranceData(pos);
            data.CoPayAmount = amount;
        }

        public CoPayCalcOptions GetCoPayOption(EInsurancePosition pos)
        {
            var data = GetInsuranceData(pos);
            return data.CoPayOption;
        }

        public void SetCoPayOption(EInsurancePosition pos, CoPayCalcOptions option)
        {
            var data = GetInsuranceData(pos);
            data.CoPayOption = option;
        }

        public bool GetMaximumsMet(EInsurancePosition pos)
        {
            var data = GetInsuranceData(pos);
            return data.MaximumMet;
        }

        public void SetMaximumsMet(EInsurancePosition pos, bool met)
        {
            var data = GetInsuranceData(pos);
            data.MaximumMet = met;
        }

        public bool GetMaximumsReduced(EInsurancePosition pos)
        {
            var data = GetInsuranceData(pos);
            return data.MaximumReduced;
        }

        public void SetMaximumsReduced(EInsurancePosition pos, bool reduced)
        {
            var data = GetInsuranceData(pos);
            data.MaximumReduced = reduced;
        }

        public void SetYearFlag(EInsurancePosition pos, EInsYearFlag yearflag)
        {
            var data = GetInsuranceData(pos);
            data.YearFlag = yearflag;
        }

        public EInsYearFlag GetYearFlag(EInsurancePosition pos)
        {
            var data = GetInsuranceData(pos);
            return data.YearFlag;
        }

        /// <summary>
        /// Primary reads AuthStatus and Secondary reads AuthStatus2; other positions, or no record,
        /// give Unset.
        /// </summary>
        public EPreAuthStatus GetPreAuthStatus(EInsurancePosition position)
        {
            switch (position)
            {
                case EInsurancePosition.Primary:
                    {
                        return _GuesProcedureRec?.AuthStatus ?? EPreAuthStatus.Unset;
                    }
                case EInsurancePosition.Secondary:
                    {
                        return _GuesProcedureRec?.AuthStatus2 ?? EPreAuthStatus.Unset;
                    }
                default:
                    {
                        return EPreAuthStatus.Unset;
                    }
            }
        }

        public decimal GetMinCopay()
        {
            // A copay counts only when its option is not NoCopayCalculation and its amount is strictly
            // positive. When both count, the smaller one wins, e.g. 25 and 15 give 15.
            bool primaryCopay = (GetCoPayOption(EInsurancePosition.Primary) != CoPayCalcOptions.NoCopayCalculation) &&
                                (GetCoPayAmount(EInsurancePosition.Primary) > 0.0M); 
            bool secondaryCopay = (GetCoPayOption(EInsurancePosition.Secondary) != CoPayCalcOptions.NoCopayCalculation) &&
                                (GetCoPayAmount(EInsurancePosition.Secondary) > 0.00M); 

            if (primaryCopay && !secondaryCopay)
                return GetCoPayAmount(EInsurancePosition.Primary);

            if (!primaryCopay && secondaryCopay)
                return GetCoPayAmount(EInsurancePosition.Secondary);

            if (primaryCopay && secondaryCopay)
                return Math.Min(GetCoPayAmount(EInsurancePosition.Primary), GetCoPayAmount(EInsurancePosition.Secondary));

            // When neither copay counts, a large fixed constant is returned instead of zero.
            return 39614081257132168796771975168M;

        }

        /// <summary>
        /// Only the Accepted and OVERRIDE preauth statuses count as an override.
        /// </summary>
        public bool HasOverride(EInsurancePosition position)
        {
            EPreAuthStatus status = GetPreAuthStatus(position);

            return status == EPreAuthStatus.Accepted ||
                   status == EPreAuthStatus.OVERRIDE;

        }

        /// <summary>
        /// Primary reads PrPreAuthAmt and Secondary reads ScPreAuthAmt from the record; other
        /// positions, or no record, give 0.
        /// </summary>
        public decimal OverrideAmount(EInsurancePosition position)
        {
            switch (position)
            {
                case EInsurancePosition.Primary:
                    {
                        return _GuesProcedureRec?.PrPreAuthAmt ?? 0.00M;
                    }
                case EInsurancePosition.Secondary:
                    {
                        return _GuesProcedureRec?.ScPreAuthAmt ?? 0.00M;
                    }
                default:
                    {
                        return 0.00M;
                    }
            }
        }


        /// <summary>
        /// None and other positions give false, unlike InsCreated, which reads the secondary flag
        /// for them.
        /// </summary>
        public bool GetClaimCreated(EInsurancePosition pos)
        {
            if (pos == EInsurancePosition.Primary)
                return _GuesProcedureRec?.PrimaryInsCreated ?? false;

            if (pos == EInsurancePosition.Secondary)
                return _GuesProcedureRec?.SecondaryInsCreated ?? false;

            return false;

        }

        /// <summary>
        /// Needs a record; positions other than Primary and Secondary change nothing.
        /// </summary>
        public void SetClaimCreated(EInsurancePosition pos, bool created)
        {
            if (pos == EInsurancePosition.Primary)
                _GuesProcedureRec.PrimaryInsCreated = created;
            else if (pos == EInsurancePosition.Secondary)
                _GuesProcedureRec.SecondaryInsCreated = created;
        }

        /// <summary>
        /// None and other positions give false, unlike InsPaid, which reads the secondary flag for
        /// them.
        /// </summary>
        public bool GetClaimPaid(EInsurancePosition pos)
        {
            if (pos == EInsurancePosition.Primary)
                return _GuesProcedureRec?.PrimaryInsPaid ?? false;

            if (pos == EInsurancePosition.Secondary)
                return _GuesProcedureRec?.SecondaryInsPaid ?? false;

            return false;
        }

        /// <summary>
        /// Needs a record; positions other than Primary and Secondary change nothing.
        /// </summary>
        public void SetClaimPaid(EInsurancePosition pos, bool paid)
        {
            if (pos == EInsurancePosition.Primary)
                _GuesProcedureRec.PrimaryInsPaid = paid;
            else if (pos == EInsurancePosition.Secondary)
                _GuesProcedureRec.SecondaryInsPaid = paid;
        }

        /// <summary>
        /// Reads the amount paid from the record, unlike ClaimTotalPaidAmount, which sums
        /// PaymentApplied from the dictionary entries.
        /// </summary>
        public decimal GetClaimPaidAmount (EInsurancePosition pos)
        {
            switch (pos)
            {
                case EInsurancePosition.Primary:
                    return _GuesProcedureRec?.AmtPInsPaid ?? 0.00M;
                case EInsurancePosition.Secondary:
                    return _GuesProcedureRec?.AmtSInsPaid ?? 0.00M;
                default:
                    return 0.00M;
            }
        }

        /// <summary>
        /// Every position other than Primary, None included, returns the secondary orphan amount.
        /// </summary>
        public decimal GetOrphanEstimate(EInsurancePosition pos)
        {
            if (pos == EInsurancePosition.Primary)
                return _GuesProcedureRec?.OrphanPrimInsAmt ?? 0.00M;

            return _GuesProcedureRec?.OrphanSecInsAmt ?? 0.00M;
           
        }

        
        /// <summary>
        /// A nonzero insured id means coverage; the check goes through GetInsuranceData, so it
        /// creates the position's entry if none exists.
        /// </summary>
        public bool HasInsurance(EInsurancePosition pos)
        {
            return GetInsuredId(pos) != 0;
        }

        public bool HasOutstandingClaim => IsClaimOutStanding(EInsurancePosition.Primary) ||
                                           IsClaimOutStanding(EInsurancePosition.Secondary);

        /// <summary>
        /// Sums PaymentApplied over the dictionary entries, not the paid amounts on the record.
        /// </summary>
        public decimal ClaimTotalPaidAmount => InsuranceData.Values.Sum(data => data.PaymentApplied);

            /// <summary>
            /// Primary reads the primary flag and any other position reads the secondary one.
            /// </summary>
            public bool InsCreated(EInsurancePosition pos) => pos == EInsurancePosition.Primary ? _GuesProcedureRec?.PrimaryInsCreated ?? false :
                                                                                                  _GuesProcedureRec?.SecondaryInsCreated ?? false;

        public bool InsPaid(EInsurancePosition pos) => pos == EInsurancePosition.Primary ? _GuesProcedureRec?.PrimaryInsPaid ?? false :
                                                                                           _GuesProcedureRec?.SecondaryInsPaid ?? false;

        /// <summary>
        /// Outstanding means a claim was created for the position and not yet paid.
        /// </summary>
        public bool IsClaimOutStanding(EInsurancePosition pos) => InsCreated(pos) && !InsPaid(pos);

        /// <summary>
        /// Zero counts as having an allowed amount; only a negative value means none.
        /// </summary>
        public bool HasAllowedAmount(EInsurancePosition pos) => GetAllowedAmount(pos) >= 0.0M;

        /// <summary>
        /// Treatment-plan and do-not-bill procedures never count as pending.
        /// </summary>
        public bool HasPendingBilledOrToday()
        {
            if (IsA_Tx_procedure || DoNotBillToInsurance)
                return false;

            // The condition reduces to: some claim was created or orphaned, or IsTodayOrTxPlan is
            // set. A procedure with neither is not pending.
            if (((!HasAnyClaimBeenCreated) &&
                 (!HasBeenOrphanedByAnyClaim) && IsTodayOrTxPlan) ||
                    (HasAnyClaimBeenCreated || HasBeenOrphanedByAnyClaim))
            {
                
                // A procedure with no claim and no orphan that also has no insured id on either
                // position is not pending.
                if ((!HasAnyClaimBeenCreated) &&
                    (!HasBeenOrphanedByAnyClaim) && !HasInsurance(EInsurancePosition.Primary) && !HasInsurance(EInsurancePosition.Secondary))
                    return false;

                // An unpaid primary counts as pending even when no primary claim was created. For
                // example, with primary paid and a secondary claim created but unpaid the result
                // is true, and with both paid it is false.
                if (!GetClaimPaid(EInsurancePosition.Primary))
                    return true;

                if (GetClaimCreated(EInsurancePosition.Secondary))
                    if (!GetClaimPaid(EInsurancePosition.Secondary))
                        return true;
            }

            return false;
        }
        /// <summary>
        /// Reads from the procEstData argument, not from this instance. With no record the result
        /// is MinValue, and for a position other than Primary or Secondary it is MaxValue.
        /// </summary>
        public DateTime GetDateSent(ProcedureEstData procEstData, EInsurancePosition position)
        {
            switch (position)
            {
                case EInsurancePosition.Primary:
                    return procEstData._GuesProcedureRec?.DateofclaimPrim ?? DateTime.MinValue;
                case EInsurancePosition.Secondary:
                    return procEstData._GuesProcedureRec?.DateofclaimSec ?? DateTime.MinValue;
                default:
                    return DateTime.MaxValue;
            }
        }

        /// <summary>
        /// Explicit implementation, so it is reached only through
        /// IComparable&lt;ProcedureEstData&gt;, for example by the default comparer in List.Sort.
        /// It reads both records directly, so both must be non-null.
        /// </summary>
        int IComparable<ProcedureEstData>.CompareTo(ProcedureEstData other)
        {
            int retVal = 0;

            // Claim id ascending, then procedure id descending. For example, claims 5 and 7 give
            // -1; within one claim, procedure ids 10 and 12 give 1, so 12 sorts first.
            if (_sortByClaimId)
            {
                if (_GuesProcedureRec.ClaimId > other._GuesProcedureRec.ClaimId)
                    retVal = 1;
                else if (_GuesProcedureRec.ClaimId < other._GuesProcedureRec.ClaimId)
                    retVal = -1;
                else if (_GuesProcedureRec.ProcedureId < other._GuesProcedureRec.ProcedureId)
                    retVal = 1;
                else if (_GuesProcedureRec.ProcedureId > other._GuesProcedureRec.ProcedureId)
                    retVal = -1;

                return retVal;
            }

            // Non-treatment-plan procedures sort before treatment-plan ones. The third test is
            // reached only when both flags are equal, so it means both are non-treatment-plan.
            if (IsA_Tx_procedure && !other.IsA_Tx_procedure)
                retVal = 1;
            else if (!IsA_Tx_procedure && other.IsA_Tx_procedure)
                retVal = -1;
            else if (!IsA_Tx_procedure || !other.IsA_Tx_procedure)
            {
                // Among non-treatment-plan procedures, those without IsTodayOrTxPlan come first.
                // When both are unset, they sort by claim send date and then procedure date, both
                // ascending. When both are set, the result stays 0 and falls through to the
                // tie-breakers.
                if (IsTodayOrTxPlan && !other.IsTodayOrTxPlan)
                    retVal = 1;
                else if (!IsTodayOrTxPlan && other.IsTodayOrTxPlan)
                    retVal = -1;
                else if (!IsTodayOrTxPlan || !other.IsTodayOrTxPlan)
                {
                    
                    DateTime myDate = GetDateSent(this, sortByPosition);
                    DateTime otherDate = GetDateSent(other, sortByPosition);

                    if (myDate > otherDate)
                        retVal = 1;
                    else if (myDate < otherDate)
                        retVal = -1;

                    else if (_GuesProcedureRec.Date > other._GuesProcedureRec.Date)
                        retVal = 1;
                    else if (_GuesProcedureRec.Date < other._GuesProcedureRec.Date)
                        retVal = -1;
                }
            }
            else
            {
                // Sort Txplan By VisitNum first, then PreAuthAmount, then ProcAdaCodeAmount

                    Boolean primOrSecondary = true;

                    // Both procedures are treatment-plan here; they sort by visit number
                    // ascending, with 0 replaced by short.MaxValue so that procedures without a
                    // visit go last. For example, 0 against 3 becomes MaxValue against 3 and gives
                    // 1.
                    short myVisitNum = _GuesProcedureRec.TxCaseVistNumber;
                    short otherVisitNum = other._GuesProcedureRec.TxCaseVistNumber;

                    if (myVisitNum == 0)
                        myVisitNum = short.MaxValue;

                    if (otherVisitNum == 0)
                        otherVisitNum = short.MaxValue;

                    if (primOrSecondary)
                    {
                        if (myVisitNum < otherVisitNum)
                            retVal = -1;
                        else if (myVisitNum > otherVisitNum)
                            retVal = 1;
                    }

            }

            // Tie-breakers, tried in order. With sortByPosition Primary, a positive primary
            // preauth amount sorts first. Then a positive secondary preauth amount sorts first,
            // for any position. After that, the higher Amount goes first (120 against 80 gives
            // -1), then the higher ProcCodeId, the higher RangeStart and the higher ProcedureId.
            // Equal records return 0.
            if (retVal == 0)
            {
                // Sort by Preauth Amount, then by ProcAdaCodeAmount
                if (sortByPosition == EInsurancePosition.Primary &&
                    _GuesProcedureRec.PrPreAuthAmt > 0 && other._GuesProcedureRec.PrPreAuthAmt <= 0)
                    retVal = -1;
                else if (sortByPosition == EInsurancePosition.Primary &&
                    _GuesProcedureRec.PrPreAuthAmt <= 0 && other._GuesProcedureRec.PrPreAuthAmt > 0)
                    retVal = 1;
                else if (_GuesProcedureRec.ScPreAuthAmt > 0 && other._GuesProcedureRec.ScPreAuthAmt <= 0)
                    retVal = -1;
                else if (_GuesProcedureRec.ScPreAuthAmt <= 0 && other._GuesProcedureRec.ScPreAuthAmt > 0)
                    retVal = 1;
                else if (_GuesProcedureRec.Amount < other._GuesProcedureRec.Amount)
                    retVal = 1;
                else if (_GuesProcedureRec.Amount > other._GuesProcedureRec.Amount)
                    retVal = -1;

                else if (_GuesProcedureRec.ProcCodeId < other._GuesProcedureRec.ProcCodeId)
                    retVal = 1;
                else if (_GuesProcedureRec.ProcCodeId > other._GuesProcedureRec.ProcCodeId)
                    retVal = -1;

                else if (_GuesProcedureRec.RangeStart < other._GuesProcedureRec.RangeStart)
                    retVal = 1;
                else if (_GuesProcedureRec.RangeStart > other._GuesProcedureRec.RangeStart)
                    retVal = -1;

                else if (_GuesProcedureRec.ProcedureId < other._GuesProcedureRec.ProcedureId)
                    retVal = 1;
                else if (_GuesProcedureRec.ProcedureId > other._GuesProcedureRec.ProcedureId)
                    retVal = -1;
            }

            return retVal;
        }
    }

    /// <summary>
    /// A procedure id and index paired with sort keys. Entries with the same primary flag compare
    /// by sort order alone; entries with different flags compare by type, then date, then flag.
    /// </summary>
    public class ProcOrder : IComparable<ProcOrder>
    {
        public int _procId;
        public int _procIndex;

        public int _sortOrder;
        public bool _primaryFlag;
        public DateTime _sortDate;
        public int _typeType;

        public ProcOrder(int procId, int procIndex, int sortOrder, bool primaryFlag, DateTime sortDate, int typeType)
        {
            _procId = procId;
            _procIndex = procIndex;

            _sortOrder = sortOrder;
            _primaryFlag = primaryFlag;
            _sortDate = sortDate;
            _typeType = typeType;
        }

        public int CompareTo(ProcOrder other)
        {
            int retVal = 0;

            // With matching flags only _sortOrder matters, ascending; the date and type are
            // ignored.
            if (_primaryFlag == other._primaryFlag)
            {
                if (_sortOrder > other._sortOrder)
                    retVal = 1;
                else if (_sortOrder < other._sortOrder)
                    retVal = -1;
            }
            else
            {
                DateTime myDate = _sortDate;
                DateTime otherDate = other._sortDate;

                // A MinValue date takes the other entry's date, so a missing date compares equal
                // to any date instead of sorting first, and the type and flag decide.
                if (myDate == DateTime.MinValue)
                    myDate = otherDate;

                if (otherDate == DateTime.MinValue)
                    otherDate = myDate;

                // Lower _typeType comes first, then the earlier date, then the primary entry ahead
                // of the non-primary one.
                if (_typeType > other._typeType)
                    retVal = 1;
                else if (_typeType < other._typeType)
                    retVal = -1;
                else if (myDate > otherDate)
                    retVal = 1;
                else if (myDate < otherDate)
                    retVal = -1;
                else if (!_primaryFlag && other._primaryFlag)
                    retVal = 1;
                else if (_primaryFlag && !other._primaryFlag)
                    retVal = -1;

            }

            return retVal;
        }
    }
}
