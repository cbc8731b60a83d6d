/*
 * Fails validation whenever the value converts to true, unless CanValidate turns checking off.
 */
using System;
using System.Windows.Controls;
using System.Globalization;

using Rallato.Controls.WPF.ValidationRules;

namespace Report.Common.ValidationRules
{

	public class TrueIsNotAllowedValidationRule : DeactivatableValidationRule
	{

		#region Properties

		public string Message { get; set; }

		#endregion

		#region ValidationRule

		public override ValidationResult Validate( object value, CultureInfo cultureInfo )
		{
			if ( CanValidate )
			{
				// Convert.ToBoolean maps null to false, so null passes; a string that is not a
				// boolean literal throws FormatException instead of failing.
				bool boolVal = Convert.ToBoolean( value );
				if ( boolVal )
				{
					return new ValidationResult( false, Message );
				}
			}

			return ValidationResult.ValidResult;
		}

		#endregion

	}

}
