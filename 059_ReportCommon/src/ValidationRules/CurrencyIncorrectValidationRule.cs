/*
 * WPF validation rule that rejects input which does not parse as a currency amount in the
 * binding's culture, and passes everything while CanValidate is false.
 */
using System.Globalization;
using System.Windows.Controls;
using Rallato.Controls.WPF.ValidationRules;
using Report.Common.Properties;

namespace Report.Common.ValidationRules
{
    public class CurrencyIncorrectValidationRule : DeactivatableValidationRule
    {
        public override ValidationResult Validate(object value,
            CultureInfo cultureInfo)
        {
            if (!CanValidate)
                return ValidationResult.ValidResult;

            // Null becomes a null string, which TryParse rejects, so null and empty input fail.
            var castValue = value?.ToString();
            if (decimal.TryParse(castValue, NumberStyles.Currency, cultureInfo, out _))
                return ValidationResult.ValidResult;
            return new ValidationResult(false, Resources.CurrencyValidationMessage);
        }
    }
}
