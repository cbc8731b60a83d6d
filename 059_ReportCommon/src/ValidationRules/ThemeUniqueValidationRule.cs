/*
 * Fails a theme name that another item in Names already uses. Each item's name is read by
 * reflection through the property named by NameProperty. The selected item's own name is exempt,
 * so keeping or re-entering it passes.
 */
using Rallato.Controls.WPF.ValidationRules;
using Report.Common.Properties;
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Report.Common.ValidationRules
{
    /// <summary>
    /// ContentProperty lets XAML give the Names parameter as the rule's element content.
    /// </summary>
    [ContentProperty("Names")]
    public class ThemeUniqueValidationRule : ValidationRule
    {
        public string NameProperty { get; set; }

        public ValidationParameter Names { get; set; }

        public ValidationParameter SelectedName { get; set; }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            // With no selected item, or one whose name property is missing or not a string, every
            // value passes.
            var selectedName = GetNameValue(SelectedName.Value, NameProperty)
                ?.TrimStart()?.TrimEnd();
            if (selectedName == null)
                return ValidationResult.ValidResult;

            var strValue = Convert.ToString(value).TrimStart().TrimEnd();

            // A Names value that is not an IEnumerable skips the uniqueness check.
            if (Names.Value is IEnumerable names)
            {
                var existsOther = from n in names.OfType<object>()
                                  select GetNameValue(n, NameProperty);

                // Item names are trimmed only at the end before they are compared, and the
                // comparison ignores case.
                if (!selectedName.Equals(strValue, StringComparison.InvariantCultureIgnoreCase) &&
                    existsOther.Any(n => n.TrimEnd().Equals(strValue, StringComparison.InvariantCultureIgnoreCase)))
                    return new ValidationResult(false, string.Format(Resources.ThemeNameInUseMessageTemplate, strValue));
            }

            return ValidationResult.ValidResult;
        }

        /// <summary>
        /// Looks up a public property by name on the item's runtime type. Returns null for a null
        /// item, a missing property, or a value that is not a string.
        /// </summary>
        private static string GetNameValue(object value, string namePropertyName)
        {
            if (value != null)
            {
                var propInfo = value.GetType().GetProperty(namePropertyName);
                if (propInfo != null)
                    return propInfo.GetValue(value) as string;
            }
            return null;
        }
    }
}
