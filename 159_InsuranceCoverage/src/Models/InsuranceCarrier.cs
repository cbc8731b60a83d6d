/*
 * Holds a carrier's editable details. The claim deadline is kept in two forms that stay in step: a
 * count plus a unit (ClaimDeadlineValue and ClaimDeadlineType) and a total in days
 * (DeadlineInDays). Setting either half of the pair recomputes the days through
 * GetTimeLimitFromDeadline. Setting the days splits them back into a count and a unit, taking the
 * first of year (365), month (30) or week (7) that divides evenly, and otherwise days.
 */
using System;
using System.Collections.Generic;
using Rallato.Common.Insurance;

namespace InsuranceCoverage.Models
{
    public class InsuranceCarrier
    {
        public DateTime OrigTimestamp { get; set; }
        
        public BlankYesNo OONBenefits { get; set; }

        public CoordinationOfBenefits COB { get; set; }

        public string CarrierName { get; set; }
        public string Group { get; set; }
        public string GroupNum { get; set; }
        public string Phone { get; set; }
        public string Ext { get; set; }
        public string Contact { get; set; }
        public string WebPage { get; set; }
        public DateTime? ContactedDate { get; set; }
        public string ContactBy { get; set; }
        public string Representative { get; set; }
        public EligibilityCoverageLevel CoverageLevel { get; set; }
        public RenewalMonths RenewalMonth { get; set; }
        public PlanType PlanType { get; set; }
        public int WaitingPeriod { get; set; }
        public int MaxAge { get; set; }
        public BlankYesNo MissingToothClause { get; set; }
        public PaidOn PaidOn { get; set; }
        public Boolean ProviderParticipation { get; set; }

        public string Employer { get; set; }

        private DeadlineValues _claimDeadlineValue;

        public DeadlineValues ClaimDeadlineValue
        {
            get { return _claimDeadlineValue; }
            set
            {
                _claimDeadlineValue = value;

                // Recomputed on every assignment, so setting only the value uses whichever type is
                // currently stored.
                _deadlineInDays = GetTimeLimitFromDeadline();
            }
        }


        private ClaimDeadline _claimDeadlineType;
        
        public ClaimDeadline ClaimDeadlineType
        {
            get { return _claimDeadlineType; }
            set
            {
                _claimDeadlineType = value;

                _deadlineInDays = GetTimeLimitFromDeadline();
            }
        }

        private int _deadlineInDays;
        public int DeadlineInDays
        {
            get
            {
                return _deadlineInDays;
            }
            set
            {
                _deadlineInDays = value;
                // Both setters recompute _deadlineInDays, and the last one, run with both halves
                // updated, gives the final figure. For example, 60 becomes 2 Months and then 60
                // again, and 21 becomes 3 Weeks.
                ClaimDeadlineValue = (DeadlineValues)GetDeadlineValueFromLimit((short)value);
                ClaimDeadlineType = GetDeadlineTypeFromLimit((short)value);
            }
        }
        
        public List<string> ProvStaffList { get; set; }
        public bool LastContactedOnIsChecked { get; set; }
        public int CarrierId { get; set; }
        public string Note { get; set; }

        public string PayerId { get; set; }

        public string LocalNum { get; set; }
        
        public string Address { get; set; }
        
        public DateTime OrigNoteTimestamp { get; internal set; }
        public CoPayCalcOptions CoPayCalulationOption { get; set; }
        public CoPayCalcOptions OONCoPayCalulationOption { get; set; }
        public int FeeScheduleId { get; set; }
        public int EmployerId { get; set; }
        public string FaxNumber { get; set; }
        public string Email { get; set; }

        private ClaimDeadline GetDeadlineTypeFromLimit(short timeLimit)
        {
            ClaimDeadline result;
            // Zero maps to Blank. Otherwise the first of 365, 30 and 7 that divides the days picks
            // the unit, so 730 is Year, 90 is Month, 14 is Week and 10 is Day.
            if (timeLimit == 0)
                result = ClaimDeadline.Blank;
            else if (timeLimit % 365 == 0)
                result =  ClaimDeadline.Year;
            else if (timeLimit % 30 == 0)
                result = ClaimDeadline.Month;
            else if (timeLimit % 7 == 0)
                result = ClaimDeadline.Week;
            else
                result = ClaimDeadline.Day;

            if (result < ClaimDeadline.Blank || result > ClaimDeadline.Day)
                throw new ArgumentOutOfRangeException("timeLimit");

            return result;
        }
        private int GetDeadlineValueFromLimit(short timeLimit)
        {
            int result;
            // Uses the same divisor order, so the count matches the unit chosen above, and 0
            // yields 0. A count above 12 or below 0 throws, so 13, 15 and 420 days (14 months) are
            // rejected.
            if (timeLimit % 365 == 0)
                result = timeLimit / 365;
            else if (timeLimit % 30 == 0)
                result = timeLimit / 30;
            else if (timeLimit % 7 == 0)
                result = timeLimit / 7;
            else
                result = timeLimit;

            if (result < 0 || result > 12)
                throw new ArgumentOutOfRangeException("timeLimit");

            return result;
        }

        public short GetTimeLimitFromDeadline()
        {
            // Blank, or any unlisted type, keeps the scalar at 0 and gives 0 days; Month with a
            // value of 3 gives 90.
            short scalar = 0;
            switch (_claimDeadlineType)
            {
                case ClaimDeadline.Year:
                    scalar = 365;
                    break;
                case ClaimDeadline.Month:
                    scalar = 30;
                    break;
                case ClaimDeadline.Week:
                    scalar = 7;
                    break;
                case ClaimDeadline.Day:
                    scalar = 1;
                    break;                
            }

            return (short)((short)_claimDeadlineValue * scalar);
        }
    }
}
