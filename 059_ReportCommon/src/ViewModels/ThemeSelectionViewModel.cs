/*
 * Keeps a list of ThemeViewModel entries in step with the themes of a filter theme service, and
 * links the selected entry with the service's current theme in both directions. Selecting an entry
 * calls SetCurrent on the service, and a ThemeChanged event from the service moves the selection.
 * Add, remove and rename events from the service update the list. Entries are matched to service
 * themes by display name, except at load, where the theme id is used.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

using Rallato.Common.Helpers;
using Rallato.Common.Interfaces.Settings;
using Report.Common.Services;
using Report.Common.Services.NonGeneric;
using Report.Common.ViewModels.NonGeneric;

namespace Report.Common.ViewModels
{
	public class ThemeSelectionViewModel : SettingsSelectionBaseViewModel
	{

		#region Private Fields

		private ThemeViewModel _selectedTheme;
		/// <summary>
		/// A second reference to the same service the base holds, used for the strongly subscribed
		/// list events.
		/// </summary>
		private readonly IFilterThemeService _themeService;

		#endregion

		#region .ctor

		public ThemeSelectionViewModel( IFilterThemeService themeService ) : this( themeService, null ) {}

		public ThemeSelectionViewModel( IFilterThemeService themeService, INotifyDataErrorInfo filterErrorInfo )
			: base( themeService )
		{
			Themes = new();
			FilterErrorInfo = filterErrorInfo;

			_themeService = themeService;
			if ( _themeService != null )
			{
				_themeService.ThemeRemoved += OnThemeRemoved;
				_themeService.ThemeAdded += OnThemeAdded;
				_themeService.ThemeRenamed += OnThemeRenamed;

				LoadThemes();
			}
		}

		#endregion

		#region Properties

		public ObservableCollection<ThemeViewModel> Themes { get; set; }

		public ThemeViewModel SelectedTheme
		{
			get => _selectedTheme;
			set
			{
				// Null is ignored, so this setter can never clear the selection, even when no
				// entry matches.
				if ( !Equals( _selectedTheme, value ) && value != null )
				{
					SetValue( ref _selectedTheme, value );
					// The service theme is found by display name; if none matches, SetCurrent
					// receives null.
					_themeService?.SetCurrent( _themeService.Themes.FirstOrDefault( t => t.DisplayName == SelectedTheme.Display ) );
				}
			}
		}

		public INotifyDataErrorInfo FilterErrorInfo { get; set; }

		#endregion

		#region Methods

		public void LoadThemes()
		{
			Themes.Clear();
			_themeService?.Themes.ForEach( theme => Themes.Add( new( theme ) ) );
			// GetCurrent must return a theme here, since its ThemeId is read directly; selection
			// goes to the entry with that id.
			SelectedTheme = Themes.FirstOrDefault( t => t.Id == _themeService?.GetCurrent().ThemeId );
		}

		protected override void OnThemeChanged( ThemeChagedEventArgs e )
		{
			base.OnThemeChanged( e );
			// Runs after the base has reapplied values. When no entry matches, the lookup yields
			// null, which the setter ignores, so the old entry stays selected.
			SelectedTheme = Themes.FirstOrDefault( t => t.Display == e.Theme?.DisplayName );
		}

		private void OnThemeRemoved( object sender, ThemeChagedEventArgs e )
		{
			// When no entry matches, Remove receives null and the list stays unchanged.
			Themes.Remove( Themes.FirstOrDefault( t => t.Display == e.Theme?.DisplayName ) );
		}

		private void OnThemeAdded( object sender, ThemeChagedEventArgs e )
		{
			Themes.Add( new(e.Theme) );
		}

		private void OnThemeRenamed( object sender, ThemeRenamedEventArgs e )
		{
			// Only Display changes; matching by the previous name finds nothing if the display
			// text was already altered.
			ThemeViewModel theme = Themes.FirstOrDefault( t => t.Display == e.PrevName );
			if ( theme != null )
			{
				theme.Display = e.NewName;
			}
		}

		#endregion

	}

}
