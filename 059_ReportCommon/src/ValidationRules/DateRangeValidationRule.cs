/*
 * Validates one end of a date range against the other end, which arrives through bindable
 * ValidationParameter objects. IsNewStartDate says whether the value being checked is the start.
 * The rule fails when a start falls after the end or an end before the start. Once both ends are
 * set, it also fails when the span goes past five years.
 */
using Rallato.Controls.WPF.ValidationRules;
using Report.Common.Properties;
using System;
using System.Globalization;
using System.Windows.Controls;

namespace Report.Common.ValidationRules
{
    public class DateRangeValidationRule : DeactivatableValidationRule
    {

        public ValidationParameter RangeStart { get; set; }

        public ValidationParameter RangeEnd { get; set; }

        /// <summary>
        /// Counts as true only when its Value is the boolean true; null or any other value means
        /// the checked value is the end date.
        /// </summary>
        public ValidationParameter IsNewStartDate { get; set; }

        public DateRangeValidationRule()
        {
            RangeStart = new ValidationParameter();
            RangeEnd = new ValidationParameter();
            IsNewStartDate = new ValidationParameter();
        }

        public override ValidationResult Validate(object value,
            CultureInfo cultureInfo)
        {
            if (!CanValidate)
                return ValidationResult.ValidResult;

            // The order check runs before the null guard below, so it works when only the opposite
            // end is set.
            if (value is DateTime newDate && StartDateIsAfterEndDate(newDate))
            {
                return new ValidationResult(false, Resources.DateRangeValidationMessage);

            }

            // The five-year check casts the opposite end directly, so it waits until both ends
            // hold values.
            if (RangeStart?.Value == null || RangeEnd?.Value == null)
                return ValidationResult.ValidResult;

            if (value is DateTime date && ValidateThatDateRangeIsNotOver5Years(date))
            {
                return new ValidationResult(false, Resources.DateRange5YearValidationMessage);
            }

            return ValidationResult.ValidResult;
        }

        /// <summary>
        /// Compares dates only, ignoring time, and returns false when the opposite end is not a
        /// DateTime.
        /// </summary>
        private bool StartDateIsAfterEndDate(DateTime newDate)
        {
            if (GetIsNewStartDate())
            {
                if (RangeEnd?.Value is DateTime endDate)
                    return newDate.Date > endDate.Date;
            }
            else
            {
                if (RangeStart?.Value is DateTime startDate)
                    return newDate.Date < startDate.Date;
            }

            return false;
        }



        /// <summary>
        /// Compares full DateTime values including time, so a span of exactly five years passes.
        /// Example: a start at midnight allows an end up to midnight five years later, but not one
        /// second after.
        /// </summary>
        private bool ValidateThatDateRangeIsNotOver5Years(DateTime newDate)
        {
            if (!GetIsNewStartDate())
            {
                var startDate = (DateTime) RangeStart.Value;
                var newEndDate = startDate.AddYears(5);
                return newDate > newEndDate;
            }
            else
            {
                var endDate = (DateTime)RangeEnd.Value;
                var newStartDate = endDate.AddYears(-5);
                return newDate < newStartDate;
            }
        }

        private bool GetIsNewStartDate()
        {
            return (IsNewStartDate?.Value is bool boolValue) && boolValue;
        }
    }
}
