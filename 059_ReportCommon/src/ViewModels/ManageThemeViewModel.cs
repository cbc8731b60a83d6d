/*
 * Backs a theme management list in which each theme name is wrapped as a ThemeViewModel item. A
 * delete command moves an item from Themes into DeletedThemes, and an edit command puts an item
 * into edit mode. CloseEnabled reports whether no item is currently in edit mode. Both command
 * guards take the item as the command parameter, so the view must pass the ThemeViewModel the
 * command acts on.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

using Rallato.Controls.WPF.MVVM;
using Report.Common.Models;

namespace Report.Common.ViewModels
{
	public class ManageThemeViewModel : BaseViewModel
	{

		#region Delegates

		private ICommand _deleteThemeCommand;
		private ICommand _editThemeCommand;

		#endregion

		#region Private Fields

		private ThemeViewModel _selectedTheme;
		private ObservableCollection<ThemeViewModel> _themes;
		private ObservableCollection<ThemeViewModel> _deletedThemes;

		#endregion

		#region .ctor

		public ManageThemeViewModel( IEnumerable<string> themes )
		{
			if ( themes == null )
			{
				throw new ArgumentNullException( nameof(themes) );
			}

			Themes = new ObservableCollection<ThemeViewModel>( themes.Select( t => new ThemeViewModel( t ) ) );
			DeletedThemes = new ObservableCollection<ThemeViewModel>();

			DeleteThemeCommand = new RelayCommand( DeleteTheme, CanDeleteTheme );
			EditThemeCommand = new RelayCommand( EditTheme, CanEditTheme );
		}

		#endregion

		#region Properties

		/// <summary>
		/// Computed on each read from the items' InEdit flags.
		/// </summary>
		public bool CloseEnabled => !Themes.Any( x => x.InEdit );

		public ICommand DeleteThemeCommand
		{
			get => _deleteThemeCommand;
			set => SetValue( ref _deleteThemeCommand, value );
		}

		public ICommand EditThemeCommand
		{
			get => _editThemeCommand;
			set => SetValue( ref _editThemeCommand, value );
		}

		public ThemeViewModel SelectedTheme
		{
			get => _selectedTheme;
			set => SetValue( ref _selectedTheme, value );
		}

		public ObservableCollection<ThemeViewModel> Themes
		{
			get => _themes;
			set => SetValue( ref _themes, value );
		}

		public ObservableCollection<ThemeViewModel> DeletedThemes
		{
			get => _deletedThemes;
			set => SetValue( ref _deletedThemes, value );
		}

		#endregion

		#region Methods

		private bool CanDeleteTheme( object parameter )
		{
			// The type pattern already excludes null, so any parameter that is not a
			// ThemeViewModel disables the command.
			return parameter is ThemeViewModel theme && theme != null;
		}

		private void DeleteTheme( object parameter )
		{
			ThemeViewModel theme = parameter as ThemeViewModel;
			// The item is kept in DeletedThemes before it leaves Themes; selection then moves to
			// the first remaining item, or to null when the list is empty.
			DeletedThemes.Add( theme );
			Themes.Remove( theme );
			SelectedTheme = Themes.FirstOrDefault();
		}

		private bool CanEditTheme( object parameter )
		{
			// An item that is already in edit mode cannot be put into edit mode again.
			return parameter is ThemeViewModel theme && theme != null && !theme.InEdit;
		}

		private void EditTheme( object parameter )
		{
			( parameter as ThemeViewModel ).InEdit = true;
		}

		#endregion

	}

}
