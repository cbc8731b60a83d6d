/*
 * Event data for a theme rename, holding the theme plus its previous and new names, all read-only.
 */
using System;
using Rallato.Common.Interfaces.Settings;
namespace Report.Common.Services {
	public class ThemeRenamedEventArgs : EventArgs {
		public ThemeRenamedEventArgs(IThemeEngineTheme theme, string prevName, string newName) {
			Theme = theme;
			PrevName = prevName;
			NewName = newName;
		}

		public IThemeEngineTheme Theme { get; }
		public string PrevName { get; }
		public string NewName { get; }
	}
}
