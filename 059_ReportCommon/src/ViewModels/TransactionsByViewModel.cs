/*
 * Exposes one theme-backed choice, whether procedure date is selected, and loads it from the
 * current theme during construction.
 */
using Report.Common.Services;
using Report.Common.Services.NonGeneric;
using Report.Common.ViewModels.NonGeneric;

namespace Report.Common.ViewModels
{
	public class TransactionsByViewModel : SettingsSelectionBaseViewModel
	{

		#region Private Fields

		private bool _isProcedureDateSelected;

		#endregion

		#region .ctor

		public TransactionsByViewModel( IFilterThemeService themeService ) : base( themeService )
		{
			ApplyTheme();
		}

		#endregion

		#region Properties

		/// <summary>
		/// Maps to the theme's UseProcedureDate property instead of this property's own name.
		/// </summary>
		[ThemeProperty( "UseProcedureDate" )]
		public bool IsProcedureDateSelected
		{
			get => _isProcedureDateSelected;
			set => SetValue( ref _isProcedureDateSelected, value );
		}

		#endregion

	}

}
