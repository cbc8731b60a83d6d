/*
 * Base for validation rules that can be switched off: validation runs only when IsActive.Value
 * holds the boolean true, its default, and a null or non-boolean value disables it.
 */
using System.Windows.Controls;

namespace Rallato.Controls.WPF.ValidationRules
{
    public abstract class DeactivatableValidationRule : ValidationRule
    {
        public DeactivatableValidationRule()
        {
            IsActive = new ValidationParameter { Value = true };
        }

        public ValidationParameter IsActive { get; set; }

        protected bool CanValidate => IsActive.Value as bool? == true;
    }
}
