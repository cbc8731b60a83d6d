/*
 * Rejects a theme name longer than MaxLength, which defaults to 23.
 */
using Report.Common.Properties;
using System;
using System.Globalization;
using System.Windows.Controls;

namespace Report.Common.ValidationRules
{
    public class ThemeNameLengthValidationRule : ValidationRule
    {
        public short MaxLength { get; set; }

        public ThemeNameLengthValidationRule()
        {
            MaxLength = 23;
        }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            // Only leading whitespace is trimmed, so trailing spaces count toward MaxLength; null
            // counts as empty and passes.
            if (Convert.ToString(value).TrimStart().Length > MaxLength)
                return new ValidationResult(false, Resources.ThemeNameMaxLengthValidationMessage);
            return new ValidationResult(true, null);
        }
    }
}
