/*
 * Fails input that is not a whole number, or one below MinValue, with messages that can be
 * configured; an equal value passes.
 */
using Rallato.Controls.WPF.ValidationRules;
using Report.Common.Properties;
using System.Globalization;
using System.Windows.Controls;

namespace Report.Common.ValidationRules
{
    public class NumberMinValueValidationRule : DeactivatableValidationRule
    {
        public int MinValue { get; set; }
        public string Message { get; set; }
        public string NotNumberInputMessage { get; set; }

        /// <summary>
        /// The parameterless constructor sets MinValue to int.MaxValue, so every number below
        /// int.MaxValue fails until MinValue is set.
        /// </summary>
        public NumberMinValueValidationRule() : this(int.MaxValue, Resources.NumberMinValueValidationMessageTemplate)
        {
            NotNumberInputMessage = Resources.OnlyNumberValuesValidationMessage;
        }

        public NumberMinValueValidationRule(int minValue) : this(minValue, Resources.NumberMinValueValidationMessageTemplate)
        {
            NotNumberInputMessage = Resources.OnlyNumberValuesValidationMessage;
        }

        public NumberMinValueValidationRule(int minValue, string message)
        {
            MinValue = minValue;
            Message = message;
            NotNumberInputMessage = Resources.OnlyNumberValuesValidationMessage;
        }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            if (!CanValidate)
                return ValidationResult.ValidResult;

            // int.TryParse here uses integer styles and the current culture, not cultureInfo.
            // Empty text, decimals, and numbers outside int range get NotNumberInputMessage.
            if (!int.TryParse(value?.ToString(), out var intValue))
                return new ValidationResult(false, NotNumberInputMessage);

            // Message is a format string whose {0} is replaced by MinValue.
            return intValue < MinValue ? new ValidationResult(false, string.Format(Message, MinValue)) : ValidationResult.ValidResult;
        }
    }
}
