/*
 * Wraps a theme, or a bare theme name, as a list item with editable display text and an edit-mode
 * flag.
 */
using Rallato.Common.Interfaces.Settings;
using Rallato.Controls.WPF.MVVM;

namespace Report.Common.ViewModels
{

	public class ThemeViewModel : BaseViewModel
	{

		#region Private Fields

		private string _display;
		private bool _inEdit;

		#endregion

		#region .ctor

		public ThemeViewModel( IThemeEngineTheme theme )
		{
			Display = theme.DisplayName;
			Key = theme.DisplayName;
			Id = theme.ThemeId;
			// The theme must also implement ITheme, or this cast throws InvalidCastException.
			Type = ( (ITheme)theme ).ThemeType;
		}

		/// <summary>
		/// A name-only item leaves Id at 0 and Type at its default value.
		/// </summary>
		public ThemeViewModel( string theme )
		{
			Display = theme;
			Key = theme;
		}

		#endregion

		#region Properties

		public string Display
		{
			get => _display;
			set => SetValue( ref _display, value );
		}

		public bool InEdit
		{
			get => _inEdit;
			set => SetValue( ref _inEdit, value );
		}

		/// <summary>
		/// Fixed at creation, while Display may change later through renaming.
		/// </summary>
		public string Key { get; }

		public int Id { get; }

		public EThemeType Type { get; }

		#endregion

	}

}
