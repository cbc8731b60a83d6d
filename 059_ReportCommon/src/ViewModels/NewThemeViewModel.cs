/*
 * Holds a proposed theme name and the list of existing names, and IsExistingName tells whether the
 * proposed name is already taken.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;

using Rallato.Controls.WPF.MVVM;

namespace Report.Common.ViewModels
{
	public class NewThemeViewModel : BaseViewModel
	{

		#region Private Fields

		private string _optionName;
		private ObservableCollection<string> _themes;

		#endregion

		#region .ctor

		public NewThemeViewModel()
		{
			Themes = new ObservableCollection<string>();
		}

		#endregion

		#region Properties

		public ObservableCollection<string> Themes
		{
			get => _themes;
			private set => SetValue( ref _themes, value );
		}

		public string OptionName
		{
			get => _optionName;
			set => SetValue( ref _optionName, value );
		}

		/// <summary>
		/// Matching ignores case under invariant rules, so "Blue" and "blue" collide; a null
		/// OptionName matches no entry.
		/// </summary>
		public bool IsExistingName => Themes.Any( o => o.Equals( OptionName, StringComparison.InvariantCultureIgnoreCase ) );

		#endregion
	}

}
