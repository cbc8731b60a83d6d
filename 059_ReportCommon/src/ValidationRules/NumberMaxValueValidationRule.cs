/*
 * Fails input that is not a whole number, or one greater than MaxValue, with messages that can be
 * configured; an equal value passes.
 */
using Rallato.Controls.WPF.ValidationRules;
using Report.Common.Properties;
using System.Globalization;
using System.Windows.Controls;

namespace Report.Common.ValidationRules
{
    public class NumberMaxValueValidationRule : DeactivatableValidationRule
    {
        public int MaxValue { get; set; }
        public string Message { get; set; }
        public string NotNumberInputMessage { get; set; }

        /// <summary>
        /// The ceiling defaults to int.MaxValue, so until MaxValue is set only non-numeric input
        /// fails.
        /// </summary>
        public NumberMaxValueValidationRule() : this(int.MaxValue, Resources.NumberMaxValueValidationMessageTemplate)
        {
            NotNumberInputMessage = Resources.OnlyNumberValuesValidationMessage;
        }

        public NumberMaxValueValidationRule(int maxValue) : this(maxValue, Resources.NumberMaxValueValidationMessageTemplate)
        {
            NotNumberInputMessage = Resources.OnlyNumberValuesValidationMessage;
        }


        public NumberMaxValueValidationRule(int maxValue, string message)
        {
            MaxValue = maxValue;
            Message = message;
            NotNumberInputMessage = Resources.OnlyNumberValuesValidationMessage;
        }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            if (!CanValidate)
                return ValidationResult.ValidResult;

            // int.TryParse here uses integer styles and the current culture, not cultureInfo.
            // Empty text, decimals, and numbers outside int range all get NotNumberInputMessage
            // rather than the max-value message.
            if (!int.TryParse(value?.ToString(), out var intValue))
                return new ValidationResult(false, NotNumberInputMessage);

            // Message is a format string whose {0} is replaced by MaxValue.
            return intValue > MaxValue ? new ValidationResult(false, string.Format(Message, MaxValue)) : ValidationResult.ValidResult;
        }
    }
}
