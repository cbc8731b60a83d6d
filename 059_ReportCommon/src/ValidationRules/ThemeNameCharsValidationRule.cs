/*
 * Requires a trimmed theme name to be non-empty and made only of ASCII letters, digits, spaces and
 * hyphens.
 */
using Report.Common.Properties;
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Controls;

namespace Report.Common.ValidationRules
{
    public class ThemeNameCharsValidationRule : ThemeNameValidationRule
    {
        private readonly Regex _alphaNumericWithSpaceAndDash = new Regex(@"^[a-zA-Z0-9 -]+$");

        /// <summary>
        /// Overrides without calling the base Validate, so the modified-suffix and default-name
        /// checks of ThemeNameValidationRule do not run through this rule.
        /// </summary>
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            var str = Convert.ToString(value).Trim();
            if (str.Length == 0 || !_alphaNumericWithSpaceAndDash.IsMatch(str))
                return new ValidationResult(false, Resources.ThemeNameAllowedCharactersMessage);

            return ValidationResult.ValidResult;
        }
    }
}
