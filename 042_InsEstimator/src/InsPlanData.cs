using System;
using Rallato.Common.Insurance;
using Rallato.Common.Claims;
using Rallato.PORep.Misc.Guestimate;

namespace InsEstimator
{
    /// <summary>
    /// Plan limits for one insurance position, taken from the primary or the secondary columns of
    /// the guesstimate record depending on the flag in DatabaseData.
    /// </summary>
    public class InsPlanData
    {
        #region Fields

        public decimal InsLTStdDed;
        public decimal InsLTPrvDed;
        public decimal InsLTOthDed;
        public decimal InsIndStdDed;
        public decimal InsIndPrvDed;
        public decimal InsIndOthDed;
        public decimal InsFamStdDed;
        public decimal InsFamOthDed;
        public decimal InsFamPrvDed;
        public decimal InsIndBenefitMax;
        public decimal InsFamBenefitMax;
        public bool CoPayUsed;
        public CoPayCalcOptions CoPayCalcOption;
        public DateTime RenDate;
        private readonly DateTime _todaysDate;
        private GuesPatientRecord _guesPatientRec;
        private bool _primaryInsuranceFlag;

        #endregion Fields

        /// <summary>
        /// With null insData or no patient record, FillData is skipped: the amounts stay 0, RenDate
        /// stays DateTime.MaxValue and RenewMonth stays 0.
        /// </summary>
        public InsPlanData(IDataAccess dataAccess, DatabaseData insData)
        {
            if (insData != null)
            {
                _primaryInsuranceFlag = insData.PrimaryInsuranceFlag;
                _guesPatientRec = insData.GuesPatientRec;
            }
            RenDate = DateTime.MaxValue;
            RenewMonth = 0;
            // Today's date comes from the data access layer, so every renewal calculation uses the
            // same clock as the database.
            _todaysDate = dataAccess.GetCurrentDate();
            if (_guesPatientRec != null)
                FillData();
        }

        /// <summary>
        /// After this call, SecInsCov, InsId and BothPrimAndSecAreSameInsPlan dereference a null
        /// record; only InsCov checks for it.
        /// </summary>
        public void CleanMemory()
        {
            _guesPatientRec = null;
        }

        /// <summary>
        /// Falls back to NoCopayCalculation when there is no record or CleanMemory has run.
        /// </summary>
        public CoPayCalcOptions InsCov
        {
            get
            {
                CoPayCalcOptions calcOption = CoPayCalcOptions.NoCopayCalculation;
                if (_guesPatientRec != null)
                {
                    calcOption = _primaryInsuranceFlag
                        ? _guesPatientRec.PrimICInsCov
                        : _guesPatientRec.SecICInsCov;
                }

                return calcOption;
            }
        }

        /// <summary>
        /// Unlike InsCov there is no null check here, and it reads the same column as InsCov for
        /// the current position.
        /// </summary>
        public CoPayCalcOptions SecInsCov
        {
            get
            {
                CoPayCalcOptions calcOption = CoPayCalcOptions.NoCopayCalculation;
                calcOption = _primaryInsuranceFlag
                    ? _guesPatientRec.PrimICInsCov
                    : _guesPatientRec.SecICInsCov;
                return calcOption;
            }
        }

        private void FillData()
        {
            //it is possiblee (likely not recommended) to setup insurance plan without any
            // information about the estimation (no co-pays, ppo fees and no renewal date.
            //When this occurs, there are no patient benefit records and only a small number of insurance plan data variables are set.

            //Set this so we know which values to use
            CoPayCalcOptions calcOption = CoPayCalcOptions.NoCopayCalculation;

            //Select  which insurance gets estimated for charges.
            if (_primaryInsuranceFlag)
            {
                InsLTStdDed = _guesPatientRec.PrimICStdDedPersonLT;
                InsLTPrvDed = _guesPatientRec.PrimICPrvDedPersonLT;
                InsLTOthDed = _guesPatientRec.PrimICOtherDedPersonLT;
                InsIndStdDed = _guesPatientRec.PrimICStdDedPerson;
                InsIndPrvDed = _guesPatientRec.PrimICPrvDedPerson;
                InsIndOthDed = _guesPatientRec.PrimICOtherDedPerson;
                InsFamStdDed = _guesPatientRec.PrimICStdDedFamily;
                InsFamOthDed = _guesPatientRec.PrimICOtherDedFamily;
                InsFamPrvDed = _guesPatientRec.PrimICPrvDedFamily;
                InsIndBenefitMax = _guesPatientRec.PrimICMaxCovPerson;
                InsFamBenefitMax = _guesPatientRec.PrimICMaxCovFam;

                calcOption = _guesPatientRec.PrimICInsCov;

                // Co-pays count as used only for options whose numeric value is above NoCopayCalculation, so
                // the enum's ordering matters here.
                CoPayUsed = (int)calcOption > (int)CoPayCalcOptions.NoCopayCalculation;
            }
            else
            {
                InsLTStdDed = _guesPatientRec.SecICStdDedPersonLT;
                InsLTPrvDed = _guesPatientRec.SecICPrvDedPersonLT;
                InsLTOthDed = _guesPatientRec.SecICOtherDedPersonLT;
                InsIndStdDed = _guesPatientRec.SecICStdDedPerson;
                InsIndPrvDed = _guesPatientRec.SecICPrvDedPerson;
                InsIndOthDed = _guesPatientRec.SecICOtherDedPerson;
                InsFamStdDed = _guesPatientRec.SecICStdDedFamily;
                InsFamOthDed = _guesPatientRec.SecICOtherDedFamily;
                InsFamPrvDed = _guesPatientRec.SecICPrvDedFamily;
                InsIndBenefitMax = _guesPatientRec.SecICMaxCovPerson;
                InsFamBenefitMax = _guesPatientRec.SecICMaxCovFam;

                calcOption = _guesPatientRec.SecICInsCov;

                CoPayUsed = (int)calcOption > (int)CoPayCalcOptions.NoCopayCalculation;
            }
                //Save the calculation option
                CoPayCalcOption = calcOption;

            //Determine renewal date and set to RenDate, assume RenDate has been initialized to DateMax (old dates not updated for new date
            //The earliest date that is acceptable is filled in here (not the latest)
            byte renMonth = 0;
            if (_primaryInsuranceFlag)
            {
                //What is the first renewal date, the latest is based on the first having been reached
                renMonth = _guesPatientRec.PrimICRenewMon;
            }
            else
            {
                renMonth = _guesPatientRec.SecICRenewMon;
            }

            // RenewMonth keeps the raw configured month; 0 means no month was set.
            RenewMonth = renMonth;

            // RenDate is the start of the current benefit year, the most recent first of the
            // renewal month on or before today. For example, on 15 March with renewal month 7,
            // RenDate is 1 July of last year; in September it is 1 July of this year.
            if (renMonth > 0)
            {
                if (_todaysDate.Month < renMonth)
                {
                    RenDate = new DateTime(_todaysDate.Year - 1, renMonth, 1);
                }
                else
                {
                    RenDate = new DateTime(_todaysDate.Year, renMonth, 1);
                }
            }
            else
            {
                // With no renewal month, the benefit year is taken to start on the first of this
                // month a year ago.
                RenDate = new DateTime(_todaysDate.Year - 1, _todaysDate.Month, 1);
            }
        }

        public byte RenewMonth { get; private set; }

        /// <summary>
        /// Any deductible type other than Standard, Preventive or Other returns 0; the same holds
        /// for InsLTDed and InsIndDed.
        /// </summary>
        public decimal InsFamDed(EDeductibleType deductibleType)
        {
            var desiredDed = default(decimal);
            switch (deductibleType)
            {
                case EDeductibleType.Standard:
                    desiredDed = InsFamStdDed;
                    break;

                case EDeductibleType.Preventive:
                    desiredDed = InsFamPrvDed;
                    break;

                case EDeductibleType.Other:
                    desiredDed = InsFamOthDed;
                    break;
            }

            return desiredDed;
        }

        public decimal InsLTDed(EDeductibleType deductibleType)
        {
            var desiredDed = default(decimal);
            switch (deductibleType)
            {
                case EDeductibleType.Standard:
                    desiredDed = InsLTStdDed;
                    break;

                case EDeductibleType.Preventive:
                    desiredDed = InsLTPrvDed;
                    break;

                case EDeductibleType.Other:
                    desiredDed = InsLTOthDed;
                    break;
            }

            return desiredDed;
        }

        public decimal InsIndDed(EDeductibleType deductibleType)
        {
            var desiredDed = default(decimal);
            switch (deductibleType)
            {
                case EDeductibleType.Standard:
                    desiredDed = InsIndStdDed;
                    break;

                case EDeductibleType.Preventive:
                    desiredDed = InsIndPrvDed;
                    break;

                case EDeductibleType.Other:
                    desiredDed = InsIndOthDed;
                    break;
            }

            return desiredDed;
        }

        /// <summary>
        /// The plan id of the insured for the position being estimated, not the patient id.
        /// </summary>
        public int InsId()
        {
            var PriInsId = 0;

            if (_primaryInsuranceFlag)
            {
                PriInsId = _guesPatientRec.PrimInsuredInsPlanId;
            }
            else
            {
                PriInsId = _guesPatientRec.SecInsuredInsPlanId;
            }
            return PriInsId;
        }
        //Added methods to help better manage verify the data needed.

        /// <summary>
        /// This method checks for when / if primary and secondary insurance have the same policy ID,
        /// which could happen if an estimation is being taken on the subscriber instead of the
        /// dependent.
        /// </summary>
        /// <returns></returns>
        public bool BothPrimAndSecAreSameInsPlan()
        {
            var _boolReturn = false;
            // Two missing ids that are both 0 also compare equal, so this returns true.
            if (_guesPatientRec.PrimInsuredInsPlanId == _guesPatientRec.SecInsuredInsPlanId)
            {
                _boolReturn = true;
            }
            return _boolReturn;

        }
    }
}
