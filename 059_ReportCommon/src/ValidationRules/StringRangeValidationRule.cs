/*
 * Fails a non-blank value that sorts before RangeStart's text, comparing with the given culture
 * and ignoring case, unless RangeStart begins with that value.
 */
using System;
using System.Globalization;
using System.Windows.Controls;
using Rallato.Controls.WPF.ValidationRules;

namespace Report.Common.ValidationRules
{
    public class StringRangeValidationRule : ValidationRule
    {
        public string Message { get; set; }

        public ValidationParameter RangeStart { get; set; }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            // Convert.ToString turns null into an empty string, which then passes as blank.
            // Example with start Smith: Sm passes as a prefix, Adams fails, Taylor passes.
            var strValue = Convert.ToString(value).Trim();
            var strStart = Convert.ToString(RangeStart?.Value);

            return !string.IsNullOrWhiteSpace(strValue) &&
                !strStart.StartsWith(strValue, StringComparison.InvariantCultureIgnoreCase) &&
                string.Compare(strValue, strStart, true, cultureInfo) < 0 ?
                new ValidationResult(false, Message) :
                ValidationResult.ValidResult;
        }
    }
}
