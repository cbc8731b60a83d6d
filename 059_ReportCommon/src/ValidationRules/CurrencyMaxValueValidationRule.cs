/*
 * Rejects a currency amount above MaxValue, which defaults to 99999.
 */
using Rallato.Controls.WPF.ValidationRules;
using Report.Common.Properties;
using System.Globalization;
using System.Windows.Controls;

namespace Report.Common.ValidationRules
{
    public class CurrencyMaxValueValidationRule : DeactivatableValidationRule
    {
        public CurrencyMaxValueValidationRule()
        {
            MaxValue = 99999;
        }

        public decimal MaxValue { get; set; }

        public override ValidationResult Validate(object value,
            CultureInfo cultureInfo)
        {
            if (!CanValidate)
                return ValidationResult.ValidResult;

            // Unparseable input passes here and is left to the incorrect-currency rule. A value
            // equal to MaxValue passes. The message formats MaxValue with the current thread
            // culture rather than cultureInfo.
            if (decimal.TryParse(value?.ToString(), NumberStyles.Currency, cultureInfo, out decimal result) && result > MaxValue)
                return new ValidationResult(false, string.Format(Resources.MaxCurrencyValidationMessage, MaxValue.ToString("C")));
            else
                return ValidationResult.ValidResult;
        }
    }
}
