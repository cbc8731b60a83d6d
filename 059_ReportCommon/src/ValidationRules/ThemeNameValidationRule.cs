/*
 * Rejects a theme name that contains the modified suffix from resources anywhere, or that equals
 * the default theme name. Both checks ignore case and run after trimming.
 */
using Report.Common.Properties;
using System;
using System.Globalization;
using System.Windows.Controls;

namespace Report.Common.ValidationRules
{
    public class ThemeNameValidationRule : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            var str = Convert.ToString(value).Trim();

            // Runs first, so a name that breaks both checks gets the suffix message.
            if (str.IndexOf(Resources.ThemeNameModifiedSufix, StringComparison.InvariantCultureIgnoreCase) >= 0)
                return new ValidationResult(false, Resources.ThemeNameContainModifiedTemplate);

            // Only an exact match fails; a name that merely contains the default name passes.
            if (str.Equals(Resources.ThemeNameDefault, StringComparison.InvariantCultureIgnoreCase))
                return new ValidationResult(false, string.Format(Resources.ThemeNameIsDefaultMessageTemplate, Resources.ThemeNameDefault));

            return new ValidationResult(true, null);
        }
    }
}
