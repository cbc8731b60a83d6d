/*
 * Rejects currency input that parses to a negative amount, reusing the general currency message.
 */
using System.Globalization;
using System.Windows.Controls;
using Rallato.Controls.WPF.ValidationRules;
using Report.Common.Properties;

namespace Report.Common.ValidationRules
{
    public class CurrencyNegativeValidationRule : DeactivatableValidationRule
    {
        public override ValidationResult Validate(object value,
            CultureInfo cultureInfo)
        {
            if (!CanValidate)
                return ValidationResult.ValidResult;

            // Parses as the incorrect-currency rule does, so symbols and group separators count.
            if (decimal.TryParse(value?.ToString(), NumberStyles.Currency, cultureInfo, out var castValue))
                if (castValue < 0)
                    return new ValidationResult(false, Resources.CurrencyValidationMessage);
            // Text that does not parse passes, as does zero, so this rule is meant to be paired
            // with the incorrect-currency rule.
            return ValidationResult.ValidResult;
        }
    }
}
