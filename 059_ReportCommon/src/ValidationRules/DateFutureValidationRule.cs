/*
 * Rejects a date after today, with a message that can be replaced.
 */
using Rallato.Controls.WPF.ValidationRules;
using Report.Common.Properties;
using System;
using System.Globalization;
using System.Windows.Controls;

namespace Report.Common.ValidationRules
{
    public class DateFutureValidationRule : DeactivatableValidationRule
    {
        public string ErrorMessage { get; set; } = Resources.DateFutureValidationMessage;

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            // Values that are not DateTime, null among them, pass. Only the date part is compared
            // with the local today, so any time later today still passes.
            if (CanValidate && value is DateTime)
            {
                if (((DateTime)value).Date > DateTime.Today)
                {
                    return new ValidationResult(false, ErrorMessage);
                }
            }

            return ValidationResult.ValidResult;
        }
    }
}
