using System;
using Rallato.Common.Claims;
using Rallato.Common.Insurance;

namespace InsEstimator
{
    #region Insurance Benefit Holder Class

    /// <summary>
    /// A snapshot of the remaining benefits and owed deductibles for one position, either per
    /// family or per individual, taken when it is constructed.
    /// </summary>
    public class InsuranceBenefits : IInsuranceBenefits
    {
        #region Fields

        /// <summary>
        /// This is the amount of benefits already paid this year.
        /// </summary>
        private readonly decimal _paidIndBenefitsYTD;

        /// <summary>
        /// This is the annual benefit maximum of the plan.
        /// </summary>
        private readonly decimal _annualPlanBenefits;

        /// <summary>
        /// This is the pending insurance estimate for this year.
        /// </summary>
        private decimal _pendingInsEstYTD;

        /// <summary> Insurance estimate based on estimate retrieved
        /// </summary>
        private readonly decimal _EstBenefitsRemainingYTD;

        /// <summary>
        /// This is the amount of standard deductible that was not covered by the insurance.  Used for estimating this appointment
        /// Will over-ride values retrieved for subscriber.
        /// </summary>
        private readonly decimal _StandardDeductibleOwedYTD;

        /// <summary>
        /// This is the amount of preventive deductible that was not covered by the insurance.  Used for estimating this appointment.
        /// Will over-ride values retrieved for subscriber.
        /// </summary>
        private readonly decimal _PreventiveDeductibleOwedYTD;

        /// <summary> This is the amount of other deductible that was not covered by the insurance.  Used for estimating this appointment.
        /// </summary>
        private readonly decimal _OtherDeductibleOwedYTD;

        private readonly decimal _policyStandardDeductibleYTD;
        private readonly decimal _policyPreventiveDeductibleYTD;
        private readonly decimal _policyOtherDeductibleYTD;

        #endregion Fields

        public InsuranceBenefits()
        {
            _annualPlanBenefits = default(decimal);
            _paidIndBenefitsYTD = default(decimal);
            _pendingInsEstYTD = default(decimal);
            _EstBenefitsRemainingYTD = default(decimal);
            _StandardDeductibleOwedYTD = default(decimal);
            _PreventiveDeductibleOwedYTD = default(decimal);
            _OtherDeductibleOwedYTD = default(decimal);
            // This far-past date marks an empty holder whose benefits have already expired.
            BenefitsExpire = new DateTime(1770, 1, 1);
            RenewMonth = 0;
            _policyStandardDeductibleYTD = default(decimal);
            _policyPreventiveDeductibleYTD = default(decimal);
            _policyOtherDeductibleYTD = default(decimal);
        }

        public InsuranceBenefits(SingleInsuranceEstimator singleInsEstimator, EInsurancePosition position, bool familyFlag, PatientData procPatientData, decimal pendingInsEstYTD)
        {
            PatientBenefits patBenefits = null;

            // Patient benefits are looked up even in the family branch, which does not use them,
            // so the patient must exist in _insuredPatients either way.
            patBenefits = singleInsEstimator._insuredPatients.GetPatientById(procPatientData._patientRecord.PatId).GetPatientBenefits(position);
            //Just to make sure we don't end-up renewing in the middle of
            // this estimation.
            RenewMonth = singleInsEstimator.InsurancePlanData.RenewMonth;
            if (familyFlag)
            {
                //Get the benefit max -> ins_referencecontrol.FamilyMaxBenefit.
                _annualPlanBenefits = singleInsEstimator._insuredPatients.InsFamBenefitMax;
                // In family mode, both paid fields hold the family total paid.
                _paidIndBenefitsYTD = singleInsEstimator._insuredPatients.FamilyPaidBenefits;
                PaidBenefitsYTD = singleInsEstimator._insuredPatients.FamilyPaidBenefits;
                _pendingInsEstYTD = pendingInsEstYTD;
                _EstBenefitsRemainingYTD = singleInsEstimator._totalsThisYear.GetFamBenefitRemain();

                var deductibleType = EDeductibleType.Standard;
                //with this info, calculate std ded ytd met.
                //We will use singleInsEstimator.InsPlanData.deductibleType to get stdded from ins_referencecontrol.StandardDeductible
                _policyStandardDeductibleYTD = singleInsEstimator.InsurancePlanData.InsFamDed(deductibleType);

                // Owed amount equals the family deductible minus the family amount already met,
                // with a floor of 0. For example, 150 - 200 becomes 0 instead of -50.
                _StandardDeductibleOwedYTD = _policyStandardDeductibleYTD -
                                             singleInsEstimator.InsDatabaseData._subscriberData.GetFamDedMet(deductibleType);

                if (_StandardDeductibleOwedYTD < 0)
                    _StandardDeductibleOwedYTD = default(decimal);

                deductibleType = EDeductibleType.Preventive;
                //with this info, calculate prev ded ytd met.
                _policyPreventiveDeductibleYTD = singleInsEstimator.InsurancePlanData.InsFamDed(deductibleType);

                _PreventiveDeductibleOwedYTD = _policyPreventiveDeductibleYTD -
                                               singleInsEstimator.InsDatabaseData._subscriberData.GetFamDedMet(deductibleType);

                if (_PreventiveDeductibleOwedYTD < 0)
                    _PreventiveDeductibleOwedYTD = default(decimal);

                deductibleType = EDeductibleType.Other;
                //with this info, calculate other ded ytd met.
                _policyOtherDeductibleYTD = singleInsEstimator.InsurancePlanData.InsFamDed(deductibleType);
                _OtherDeductibleOwedYTD = _policyOtherDeductibleYTD -
                                          singleInsEstimator.InsDatabaseData._subscriberData.GetFamDedMet(deductibleType);

                if (_OtherDeductibleOwedYTD < 0)
                    _OtherDeductibleOwedYTD = default(decimal);
            }
            else
            {
                //Get the benefit max
                _annualPlanBenefits = patBenefits.InsIndBenefitMax;

                //Get the amount of benefits already paid by subscriber.
                //We are calculating "paid amount" based on patient remaining.
                _paidIndBenefitsYTD = _annualPlanBenefits - patBenefits.PatBenefitRemaining;

                // In the individual branch this holds the amount paid by the individual.
                PaidBenefitsYTD = _paidIndBenefitsYTD;

                _pendingInsEstYTD = pendingInsEstYTD;
                _EstBenefitsRemainingYTD = procPatientData.GetPatBenefitRemain(position, true);

                //Get the deductibles met
                _StandardDeductibleOwedYTD = singleInsEstimator.InsurancePlanData.InsIndStdDed - procPatientData.GetDeductibleMet(EInsYearFlag.CurrentYear,
                    position, EDeductibleType.Standard, EBenefitType.Patient);

                _PreventiveDeductibleOwedYTD = singleInsEstimator.InsurancePlanData.InsIndPrvDed - procPatientData.GetDeductibleMet(EInsYearFlag.CurrentYear,
                    position, EDeductibleType.Preventive, EBenefitType.Patient);

                _OtherDeductibleOwedYTD = singleInsEstimator.InsurancePlanData.InsIndOthDed - procPatientData.GetDeductibleMet(EInsYearFlag.CurrentYear,
                    position, EDeductibleType.Other, EBenefitType.Patient);

                _policyStandardDeductibleYTD = singleInsEstimator.InsurancePlanData.InsIndStdDed;
                _policyPreventiveDeductibleYTD = singleInsEstimator.InsurancePlanData.InsIndPrvDed;
                _policyOtherDeductibleYTD = singleInsEstimator.InsurancePlanData.InsIndOthDed;
            }

            // Amounts above the Unlimited sentinels are stored as 0, and the getters below also
            // treat anything above half the sentinel as 0.
            if (_annualPlanBenefits > Constants.UnlimitedBenefits)
                _annualPlanBenefits = default(decimal);

            if (EstPaidBenefitsYTD > Constants.UnlimitedBenefits)
                _paidIndBenefitsYTD = default(decimal);

            if (_EstBenefitsRemainingYTD > Constants.UnlimitedBenefits)
                _EstBenefitsRemainingYTD = default(decimal);

            if (_StandardDeductibleOwedYTD > Constants.UnlimitedDeductible)
                _StandardDeductibleOwedYTD = default(decimal);

            if (_PreventiveDeductibleOwedYTD > Constants.UnlimitedDeductible)
                _PreventiveDeductibleOwedYTD = default(decimal);

            if (_OtherDeductibleOwedYTD > Constants.UnlimitedDeductible)
                _OtherDeductibleOwedYTD = default(decimal);

            //Calculate the renew date that is in the future from the earliest one found
            //This assumes that any estimation won't go beyond the first renewal on or after the
            //benefits expire date.
            if (singleInsEstimator.InsurancePlanData.RenDate != DateTime.MaxValue)
            {
                // Expiry is the last day of the month before RenDate, one year on. For example, a
                // RenDate of 1 July 2023 gives 30 June 2024. January wraps to 31 December of
                // RenDate's own year.
                var IntRenMonth = singleInsEstimator.InsurancePlanData.RenDate.Month - 1;
                var IntRenYear = singleInsEstimator.InsurancePlanData.RenDate.Year + 1;
                if (IntRenMonth < 1)
                {
                    IntRenMonth = 12;
                    IntRenYear = IntRenYear - 1;
                }
                var rduDaysInMonth = DateTime.DaysInMonth(IntRenYear, IntRenMonth);
                BenefitsExpire = new DateTime(IntRenYear, IntRenMonth, rduDaysInMonth);
            }
            else
            {
                // When no renewal date is known, the benefits never expire.
                BenefitsExpire = DateTime.MaxValue;
            }
        }

        /// <summary> This is the annual benefit maximum, or 0 when the benefits are unlimited.
        /// </summary>
        public decimal AnnualPlanBenefitsRequirement
        {
            get
            {
                // Unlimited plans report 0 here, so the callers read 0 as meaning no cap.
                return _annualPlanBenefits > Constants.UnlimitedBenefits / 2 ? 0M : _annualPlanBenefits;
            }
        }

        /// <summary> This is yearly benefits reserved in subscrber's CURRENT YEAR ony.  This includes appointment's ALREADY ESTIMATED INSURANCE or INSURANCE CHECKS for the current year subscribers' SELECTED APPOINTMENT (the one in the grid).  It does not include the outstanding insurance records.
        /// </summary>
        public decimal EstPaidBenefitsYTD
        {
            get { return _paidIndBenefitsYTD; }
        }

        public decimal PaidBenefitsYTD { get; set; }

        public decimal PendingInsEstYTD
        {
            // The getter clamps the stored field itself, so any negative pending estimate is lost
            // for good the first time it is read.
            get
            {
                //handle the negative case and reset the _pendingInsEstYTD to 0.
                if (_pendingInsEstYTD < 0)
                    _pendingInsEstYTD = default(decimal);

                return _pendingInsEstYTD;
            }
        }

        /// <summary> This returns the benefits remaining if there are more than one insurance estimate, we need to subtract _pendingInsEstYTD as well
        ///
        /// </summary>
        public decimal EstBenefitsRemainingYTD
        {
            get
            {
                // Remaining equals the maximum minus pending minus paid. For example, 1500 - 200 -
                // 1100 leaves 200. A negative result, or one at or above half the sentinel,
                // returns 0.
                var result = AnnualPlanBenefitsRequirement - PendingInsEstYTD - EstPaidBenefitsYTD;
                if (result < 0 || result >= Constants.UnlimitedBenefits / 2)
                    return 0;
                return result;
            }
        }

        /// <summary> This is the benefit expiration date that was used to calculate the benefits remaining.  This is also the latest any estimate should go
        /// </summary>
        public DateTime BenefitsExpire { get; }

        /// <summary> This is the assumed renewal date moonth that was used to calculate the benefits remaining.
        /// </summary>
        public int RenewMonth { get; }

        #region DEDUCTIBLE

        /// <summary>
        /// Each getter below returns 0 for negative amounts and for amounts above half the
        /// deductible sentinel, so callers always get a value in that range, 0 included.
        /// </summary>
        private decimal StandardDeductibleOwedYTD
        {
            get
            {
                if (_StandardDeductibleOwedYTD > Constants.UnlimitedDeductible / 2)
                    return 0M;
                if (_StandardDeductibleOwedYTD < 0)
                    return 0M;
                return _StandardDeductibleOwedYTD;
            }
        }

        private decimal PreventiveDeductibleOwedYTD
        {
            get
            {
                if (_PreventiveDeductibleOwedYTD > Constants.UnlimitedDeductible / 2)
                    return 0M;

                if (_PreventiveDeductibleOwedYTD < 0)
                    return 0M;

                return _PreventiveDeductibleOwedYTD;
            }
        }

        private decimal OtherDeductibleOwedYTD
        {
            get
            {
                if (_OtherDeductibleOwedYTD > Constants.UnlimitedDeductible / 2)
                    return 0M;
                if (_OtherDeductibleOwedYTD < 0)
                    return 0M;
                return _OtherDeductibleOwedYTD;
            }
        }

        private decimal PolicyStandardDeductibleYTD
        {
            get
            {
                if (_policyStandardDeductibleYTD > Constants.UnlimitedDeductible / 2)
                    return 0M;
                if (_policyStandardDeductibleYTD < 0)
                    return 0M;
                return _policyStandardDeductibleYTD;
            }
        }

        private decimal PolicyPreventiveDeductibleYTD
        {
            get
            {
                if (_policyPreventiveDeductibleYTD > Constants.UnlimitedDeductible / 2)
                    return 0M;
                if (_policyPreventiveDeductibleYTD < 0)
                    return 0M;
                return _policyPreventiveDeductibleYTD;
            }
        }

        private decimal PolicyOtherDeductibleYTD
        {
            get
            {
                if (_policyOtherDeductibleYTD > Constants.UnlimitedDeductible / 2)
                    return 0M;
                if (_policyOtherDeductibleYTD < 0)
                    return 0M;
                return _policyOtherDeductibleYTD;
            }
        }

        /// <summary>
        /// Any type other than Preventive or Other falls back to Standard, unlike the InsPlanData
        /// lookups, which return 0.
        /// </summary>
        public decimal GetDeductibleRequirement(EDeductibleType deductibleType)
        {
            switch (deductibleType)
            {
                case EDeductibleType.Preventive:
                    return PolicyPreventiveDeductibleYTD;

                case EDeductibleType.Other:
                    return PolicyOtherDeductibleYTD;

                default:
                    return PolicyStandardDeductibleYTD;
            }
        }

        public decimal GetDeductibleOwedYTD(EDeductibleType deductibleType)
        {
            switch (deductibleType)
            {
                case EDeductibleType.Preventive:
                    return PreventiveDeductibleOwedYTD;

                case EDeductibleType.Other:
                    return OtherDeductibleOwedYTD;

                default:
                    return StandardDeductibleOwedYTD;
            }
        }

        #endregion DEDUCTIBLE
    }

    #endregion Insurance Benefit Holder Class
}
