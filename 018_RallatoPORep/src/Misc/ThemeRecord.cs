using System.Collections.Generic;
using Rallato.Common.Interfaces.Settings;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.Persist.Core;

namespace Rallato.PORep.Misc
{
	/// <summary>
	/// One saved theme of the theme engine (Rallato.ThemeEngine): a named option set under a key,
	/// stored as JSON. A workstation's last-used theme is a row of type LastUsed, Modified or
	/// ModifiedCurrent carrying that station's id; it belongs to that station alone, so the key's
	/// list of themes leaves such rows out, as it does temporary ones.
	/// </summary>
	[TableMapping("theme"),
	 DefineFilter("LoadNonTemporaryByKey", "ThemeKey = ? AND ThemeType NOT IN (?, ?, ?, ?)", "@ThemeKey", "@Temporary", "@LastUsed", "@Modified", "@ModifiedCurrent"),
	 DefineFilter("LoadByKeyAndName", "ThemeKey = ? AND ThemeName = ? AND ThemeType = ?", "@ThemeKey", "@ThemeName", "@ThemeType"),
	 DefineFilter("LoadLastUsedTheme", "ThemeKey = ? AND StationId = ? AND ThemeType IN (?, ?, ?)", "@ThemeKey", "@StationId", "@LastUsed", "@Modified", "@ModifiedCurrent")]
	public class ThemeRecord : Persistent
	{
		private int _themeId;
		private string _themeKey;
		private string _themeName;
		private EThemeType _themeType;
		private byte _stationId;
		private string _dataString;

		public ThemeRecord() { }

		[ColumnMapping("ThemeId"), AutoNumber, KeyColumn]
		public int ThemeId
		{
			get { return _themeId; }
			set
			{
				if (_themeId != value)
				{
					KeyValueChanged = true;
					Dirty = true;
					_themeId = value;
				}
			}
		}

		[ColumnMapping("ThemeKey")]
		public string ThemeKey
		{
			get { return _themeKey; }
			set
			{
				if (_themeKey != value)
				{
					Dirty = true;
					_themeKey = value;
				}
			}
		}

		[ColumnMapping("ThemeName")]
		public string ThemeName
		{
			get { return _themeName; }
			set
			{
				if (_themeName != value)
				{
					Dirty = true;
					_themeName = value;
				}
			}
		}

		[ColumnMapping("ThemeType")]
		public EThemeType ThemeType
		{
			get { return _themeType; }
			set
			{
				if (_themeType != value)
				{
					Dirty = true;
					_themeType = value;
				}
			}
		}

		[ColumnMapping("StationId")]
		public byte StationId
		{
			get { return _stationId; }
			set
			{
				if (_stationId != value)
				{
					Dirty = true;
					_stationId = value;
				}
			}
		}

		[ColumnMapping("DataString")]
		public string DataString
		{
			get { return _dataString; }
			set
			{
				if (_dataString != value)
				{
					Dirty = true;
					_dataString = value;
				}
			}
		}

		/// <summary>
		/// The name shown in the theme lists: a modified theme carries the "[Modified]" mark, which
		/// is why the theme manager refuses that mark in a user's theme name.
		/// </summary>
		public string DisplayName
		{
			get
			{
				if (_themeType == EThemeType.ModifiedCurrent || _themeType == EThemeType.Modified)
				{
					return _themeName + " [Modified]";
				}
				return _themeName;
			}
		}

		public bool IsSameNameKeyAndType(ThemeRecord other)
		{
			return other != null && string.Equals(ThemeName, other.ThemeName) &&
				string.Equals(ThemeKey, other.ThemeKey) && ThemeType == other.ThemeType;
		}

		public bool Delete()
		{
			return Delete(null);
		}

		/// <summary>
		/// The stored themes of a key; temporary rows and the workstations' last-used rows are left out.
		/// </summary>
		public static List<ThemeRecord> LoadNonTemporaryByKey(string themeKey)
		{
			return EntityCollection<ThemeRecord>.LoadByFilter("LoadNonTemporaryByKey",
				new object[] { themeKey, (int)EThemeType.Temporary, (int)EThemeType.LastUsed, (int)EThemeType.Modified, (int)EThemeType.ModifiedCurrent });
		}

		public static ThemeRecord LoadByKeyAndName(string themeKey, string themeName, EThemeType themeType)
		{
			EntityCollection<ThemeRecord> found = EntityCollection<ThemeRecord>.LoadByFilter("LoadByKeyAndName",
				new object[] { themeKey, themeName, (int)themeType });
			return found.Count > 0 ? found[0] : null;
		}

		public static ThemeRecord LoadLastUsedTheme(string themeKey, byte stationId)
		{
			EntityCollection<ThemeRecord> found = EntityCollection<ThemeRecord>.LoadByFilter("LoadLastUsedTheme",
				new object[] { themeKey, (int)stationId, (int)EThemeType.LastUsed, (int)EThemeType.Modified, (int)EThemeType.ModifiedCurrent });
			ThemeRecord lastUsed = found.Count > 0 ? found[0] : null;
			if (lastUsed == null || lastUsed.ThemeType != EThemeType.LastUsed)
				return lastUsed;
			// An unmodified copy stands for the key's theme of its name, and goes with it when that theme is deleted.
			ThemeRecord saved = LoadNonTemporaryByKey(themeKey).Find(t => t.ThemeName == lastUsed.ThemeName);
			if (saved == null)
			{
				lastUsed.Delete();
				return null;
			}
			lastUsed.ThemeType = saved.ThemeType;
			return lastUsed;
		}
	}
}
