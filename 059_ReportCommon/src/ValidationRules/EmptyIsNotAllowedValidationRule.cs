/*
 * Rejects a bound value that is null, empty or only whitespace, returning the configurable
 * Message, unless CanValidate turns checking off.
 */
using System.Windows.Controls;
using System.Globalization;

using Rallato.Controls.WPF.ValidationRules;

namespace Report.Common.ValidationRules
{
	public class EmptyIsNotAllowedValidationRule : DeactivatableValidationRule
	{

		#region Properties

		public string Message { get; set; }

		#endregion

		#region ValidationRule

		public override ValidationResult Validate( object value, CultureInfo cultureInfo )
		{
			if ( CanValidate )
			{
				// Any object is judged by its ToString text, so a non-null value whose text is
				// blank also fails.
				if ( value == null || string.IsNullOrWhiteSpace( value.ToString() ) )
				{
					return new ValidationResult( false, Message );
				}
			}

			return ValidationResult.ValidResult;
		}

		#endregion

	}

}
