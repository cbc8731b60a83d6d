/*
 * Accepts a value only when its text matches one of a set of month names, compared as lowercase
 * invariant forms so case does not matter. When CanValidate is off, every value passes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Controls;

using Rallato.Common.Helpers;
using Rallato.Controls.WPF.ValidationRules;

namespace Report.Common.ValidationRules
{
	public class MonthNameValidationRule : DeactivatableValidationRule
	{

		#region Private Fields

		private readonly IEnumerable<string> _months;

		#endregion

		#region Properties

		public string Message { get; set; }

		#endregion

		#region .ctor

		/// <summary>
		/// Uses the current culture's first 12 month names; MonthNames also carries a 13th entry
		/// for 13-month calendars, which Take drops.
		/// </summary>
		public MonthNameValidationRule()
			: this( DateTimeFormatInfo.CurrentInfo.MonthNames.Take( 12 ), Properties.Resources.OnlyLetterValuesValidationMessage )
		{}

		public MonthNameValidationRule( IEnumerable<string> months )
			: this( months, Properties.Resources.OnlyLetterValuesValidationMessage )
		{ }

		public MonthNameValidationRule( IEnumerable<string> months, string message )
		{
			// The lowercase projection is deferred, so it runs over months again on each Validate
			// call.
			_months = months.Select( m => m.ToLowerInvariant() );
			Message = message;
		}

		#endregion

		#region ValidationRule

		public override ValidationResult Validate( object value, CultureInfo cultureInfo )
		{
			if ( CanValidate )
			{
				// A null value becomes a null key, which matches none of the lowercased names, so
				// it fails.
				if ( _months.Contains( value?.ToString().ToLowerInvariant() ) == false )
				{
					return new ValidationResult( false, Message );
				}
			}

			return ValidationResult.ValidResult;
		}

		#endregion

	}

}
