/*
 * Validation rule that runs a caller-supplied function, or returns ValidationResult.ValidResult
 * without calling it whenever the inherited IsActive parameter switches validation off.
 */
using System;
using System.Globalization;

using System.Windows.Controls;

namespace Rallato.Controls.WPF.ValidationRules
{
    public class DelegateValidationRule : DeactivatableValidationRule
    {
        private readonly Func<object, CultureInfo, ValidationResult> _validate;

        public DelegateValidationRule(Func<object, CultureInfo, ValidationResult> validate)
        {
            _validate = validate;
        }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            return CanValidate ? _validate(value, cultureInfo) : ValidationResult.ValidResult;
        }
    }
}
