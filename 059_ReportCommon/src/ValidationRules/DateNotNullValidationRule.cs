/*
 * Fails only a null value while CanValidate is true; any non-null object, whether or not it is a
 * date, passes.
 */
using Rallato.Controls.WPF.ValidationRules;
using Report.Common.Properties;
using System.Globalization;
using System.Windows.Controls;

namespace Report.Common.ValidationRules
{
    public class DateNotNullValidationRule : DeactivatableValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            if (CanValidate && value == null)
            {
                return new ValidationResult(false, Resources.DateNoNullValidationMessage);
            }

            return ValidationResult.ValidResult;
        }
    }
}
