using Rallato.PORep.Misc;
using Rallato.Common.Interfaces.Settings;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Windows.Forms;

namespace Rallato.ThemeEngine
{
	/// <summary>
	/// Keeps two parallel lists: _theThemes holds the stored records, and AvailableThemes holds the
	/// deserialized theme objects. Methods that change one list do not always change the other, so
	/// the two can drift apart until GetThemes rebuilds AvailableThemes.
	/// </summary>
	public class ThemeManager : IThemeManager
	{
		public string SavedThemeName { get; set; }
		public EThemeType SavedThemeType { get; set; }

		private IDataAccess _dataAccess;

		private readonly string _themeKey;

		public const string MODIFIED_STRING = "[Modified]";

		private string _lastUsedThemeName = string.Empty;

		public List<IThemeEngineTheme> AvailableThemes { get; } = new List<IThemeEngineTheme>();

		public string SaveThemeWindowText { get; set; } = "Save Theme";

		public string SaveThemeText { get; set; } = "Themes";

		public string NewThemeNameText { get; set; } = "&New Theme Name";

		public string ManageThemeWindowText { get; set; } = "Manage Themes";

		public string ManageThemeText { get; set; } = "Themes &List";
		public bool CloseThemeAfterSave { get; set; } = true;

		internal const string MESSAGEBOX_TITLE = "Pelnero Dental Systems";

		private List<ThemeRecord> _theThemes;

		public ThemeManager(IDataAccess dataAccess, string themeKey)
		{
			SavedThemeName = string.Empty;
			SavedThemeType = EThemeType.StandardTheme;
			_themeKey = themeKey;
			_dataAccess = dataAccess;
			_theThemes = new List<ThemeRecord>();
		}

		public String ThemeKey
		{
			get { return _themeKey; }
		}

		private EThemeType _lastUsedThemeType = EThemeType.Unknown;

		public void SetLastUsedTheme(string newName, EThemeType themeType)
		{
			_lastUsedThemeName = newName;
			_lastUsedThemeType = themeType;
		}


		private IThemeEngineTheme _lastTheme;

		/// <summary>
		/// Converts the theme to a format that can be used for saving.
		/// </summary>
		public ThemeRecord ConvertTheme(IThemeEngineTheme t, string themeKey)
		{
			return new ThemeRecord
			{
				ThemeName = t.ThemeName,
				ThemeType = t.ThemeType,
				ThemeKey = themeKey,
				DataString = GetSerializeBytes(t)
			};
		}

		public string GetSerializeBytes(IThemeEngineTheme themeToSave)
		{
			MemoryStream themeStream = new MemoryStream();
			DataContractJsonSerializer dataContractJsonSerializer;
			dataContractJsonSerializer = new DataContractJsonSerializer(themeToSave.GetType());
			dataContractJsonSerializer.WriteObject(themeStream, themeToSave);
			return UTF8Encoding.UTF8.GetString(themeStream.ToArray());
		}

		/// <summary>
		/// saves the theme to the database, if the database allows it.
		/// If the theme already exists in the database, an update operation is performed.
		/// if not, then the theme is saved.
		/// </summary>
		/// <param name="setLastUsed">Sets up the last used theme.  Any modified themes are saved as a modified type to distinguish
		/// them from a user definedd theme</param>
		public void SaveTheme(IThemeEngineTheme themeToSave, bool setLastUsed, bool updateTheme)
		{
			ThemeRecord themeRec;

			themeRec = ConvertTheme(themeToSave, _themeKey);
			themeRec.ThemeId = themeToSave.ThemeId;
			// Reloads _theThemes from storage first, so the duplicate and modification checks
			// below compare against what is stored now rather than a stale list.
			LoadThemes();
			// if we are to save a modified theme, we need to solidly find out if we should tell the DAOs to save or update.
			// we do that by comparing it to what is already in the theme list.  if there is its corresponding entry,
			// we treat the save as an update operation.
			if (ThemeIsAModifiedTheme(themeToSave))
			{
				if (updateTheme)
				{
					foreach (ThemeRecord t in _theThemes) // make sure we are updating the same name/key/typefr
					{
						if (themeRec.IsSameNameKeyAndType(t))
						{
							// A matching record of type Default, Current or ModifiedCurrent is
							// never overwritten. The loop stops without calling UpdateTheme.
							if (themeRec.ThemeType == EThemeType.DefaultTheme ||
								themeRec.ThemeType == EThemeType.ModifiedCurrent ||
								themeRec.ThemeType == EThemeType.CurrentTheme)
							{
								break;
							}
							// Takes the stored id because the incoming theme's id may be 0 or
							// refer to another row. UpdateTheme needs the id of the matching
							// name/key/type record.
							themeRec.ThemeId = t.ThemeId;
							_dataAccess.UpdateTheme(themeRec);
							break;
						}
					}
				}
			}
			else
			{
				bool foundTheme;
				// try and find the entry in the DB. if found, don't save.
				foundTheme = false;
				foreach (ThemeRecord rec in _theThemes)
				{
					if (themeRec.IsSameNameKeyAndType(rec))
					{
						foundTheme = true;
						break;
					}
				}
				// Saves only when no record with the same name, key and type exists. Default,
				// Current and ModifiedCurrent themes are never saved as new rows.
				if (!foundTheme && themeRec.ThemeType != EThemeType.DefaultTheme &&
					themeRec.ThemeType != EThemeType.CurrentTheme &&
					themeRec.ThemeType != EThemeType.ModifiedCurrent)
				{
					_dataAccess.SaveTheme(themeRec);
				}
			}

			// A null DisplayName marks a theme that was never loaded from a record. It takes the
			// record's id, type and JSON so later comparisons match what was stored.
			if (themeToSave.DisplayName == null)
			{
				themeToSave.DisplayName = themeRec.DisplayName;
				themeToSave.ThemeId = themeRec.ThemeId;
				themeToSave.ThemeType = themeRec.ThemeType;
				themeToSave.UpdateSerializeBytes(themeRec.DataString);
			}

			if (setLastUsed)
			{
				// Stores the last-used record as ModifiedCurrent when it differs from its saved
				// version. On the next load, LoadThemes then re-adds it as a separate entry.
				if (ShouldModifiedStringBeAdded(themeToSave))
					themeRec.ThemeType = EThemeType.ModifiedCurrent;

				_dataAccess.SetLastUsedTheme(themeRec);
			}
		}

		public bool ShouldModifiedStringBeAdded(IThemeEngineTheme lastUsedTheme)
		{
			bool appendModified = false;

			if (ThemeIsAModifiedTheme(lastUsedTheme))
			{
				appendModified = true;
			}

			return appendModified;
		}

		private IThemeEngineTheme ConvertThemeRecordToThemeBase(IThemeEngineTheme theme,
																ThemeRecord recordToConvert)
		{
			IThemeEngineTheme returnedTheme;

			returnedTheme = theme.ConvertThemeRecordToThemeBase(recordToConvert.DataString);
			returnedTheme.ThemeName = recordToConvert.ThemeName;
			returnedTheme.DisplayName = recordToConvert.DisplayName;
			returnedTheme.ThemeType = recordToConvert.ThemeType;
			returnedTheme.ThemeId = recordToConvert.ThemeId;

			return returnedTheme;
		}

		public bool ThemeIsAModifiedTheme(IThemeEngineTheme theTheme)
		{
			// A theme counts as modified in three cases: its type is ModifiedCurrent, it is the
			// last-used theme and that was stored as ModifiedCurrent, or a stored record with the
			// same name and type deserializes to different data.
			bool returnValue = false;

			// if theme type is modified current, don't bother to check.	
			if (theTheme.ThemeType == EThemeType.ModifiedCurrent)
			{
				returnValue = true;
			}
			else if (string.Equals(theTheme.ThemeName, _lastUsedThemeName) &&
				_lastUsedThemeType == EThemeType.ModifiedCurrent)
			{
				returnValue = true;
			}

			// if not, then we need to try and find out if this theme has been modified.
			if (!returnValue)
			{
				IThemeEngineTheme tempTheme;

				for (int j = 0; j < _theThemes.Count; j++)
				{
					// Each record is deserialized through theTheme's own type so DataIsEqual
					// compares like with like. This runs for every record, not only the ones whose
					// name matches.
					tempTheme = ConvertThemeRecordToThemeBase(theTheme, _theThemes[j]);

					if (string.Equals(_theThemes[j].ThemeName, theTheme.ThemeName) &&
						_theThemes[j].ThemeType == theTheme.ThemeType &&
					   !theTheme.DataIsEqual(tempTheme))
					{
						returnValue = true;
						break;
					}
				}

			}
			return returnValue;
		}

		public IThemeEngineTheme GetThemeByName(string themeName)
		{
			IThemeEngineTheme returnTheme;

			returnTheme = null;

			foreach (IThemeEngineTheme availableTheme in AvailableThemes)
			{
				// The name match ignores case. Default themes are skipped, so a lookup never
				// returns the built-in default.
				if (string.Equals(availableTheme.ThemeName, themeName, StringComparison.OrdinalIgnoreCase) &&
					availableTheme.ThemeType != EThemeType.DefaultTheme)
				{
					returnTheme = availableTheme;
					break;
				}
			}

			return returnTheme;
		}
		public void RenameTheme(IThemeEngineTheme tempTheme, string newThemeName)
		{
			string oldThemeName;

			oldThemeName = tempTheme.ThemeName;
			ThemeRecord themeRec = _dataAccess.LoadTheme(_themeKey, oldThemeName, tempTheme.ThemeType);

			tempTheme.ThemeName = newThemeName;

			// When no stored record exists, only the in-memory name changes. Storage and
			// AvailableThemes are left as they were.
			if (themeRec != null)
			{
				themeRec.ThemeName = newThemeName;
				themeRec.ThemeType = tempTheme.ThemeType;
				themeRec.DataString = GetSerializeBytes(tempTheme);
				_dataAccess.UpdateTheme(themeRec);
				this.RenameAvailableTheme(tempTheme.ThemeId, newThemeName);
			}
		}

		public void ReloadTheme(string themeName, EThemeType themeType)
		{
			ThemeRecord themeRec;

			themeRec = _dataAccess.LoadTheme(_themeKey, themeName, themeType);
			if (themeRec != null)
			{
				// update both the themes list and the available list (of themes)
				this.UpdateAvailableTheme(themeRec);
				this.UpdateThemeList(themeRec, themeRec.DataString);
			}
		}

		// finds a theme in the Available themes and renames it.
		// this is usually when the modified theme is saved using the manage themes, custom themes
		// window
		private void RenameAvailableTheme(int themeId, string newThemeName)
		{
			foreach (IThemeEngineTheme availableTheme in this.AvailableThemes)
			{
				if (themeId == availableTheme.ThemeId)
				{
					availableTheme.ThemeName = newThemeName;
					availableTheme.DisplayName = newThemeName;
					break;
				}
			}
		}

		private void UpdateAvailableTheme(ThemeRecord theTheme)
		{
			for (int j = 0; j < AvailableThemes.Count; j++)
			{
				IThemeEngineTheme availableTheme = AvailableThemes[j];
				if (availableTheme.ThemeId == theTheme.ThemeId)
				{
					// Replaces the entry with a fresh object built from the record. Callers that
					// still hold the old reference will not see the update.
					AvailableThemes[j] = ConvertThemeRecordToThemeBase(availableTheme, theTheme);
					break;
				}
				else if (availableTheme.ThemeId == 0)
				{
					if (String.Compare(availableTheme.ThemeName, theTheme.ThemeName) == 0)
					{
						availableTheme.ThemeId = theTheme.ThemeId;
					}
				}

			}
		}

		private void UpdateThemeList(ThemeRecord theTheme, string newThemeData)
		{
			foreach (ThemeRecord theme in _theThemes)
			{
				if (theme.ThemeId == theTheme.ThemeId)
				{
					theme.DataString = newThemeData;
					break;

				}
				else if (theme.ThemeId == 0)
				{
					if (String.Compare(theme.ThemeName, theTheme.ThemeName) == 0)
					{
						theme.ThemeId = theTheme.ThemeId;
					}
				}

			}
		}


		/// <summary>
		/// Loads the themes from an external source
		/// </summary>
		private bool LoadThemes()
		{
			bool dbAllowed = false;
			try
			{
				// load the themes from the database, if the database allows it
				if (_dataAccess != null)
				{
					// Replaces the whole list. Records added by earlier calls, such as a
					// ModifiedCurrent copy, are discarded and rebuilt below.
					_theThemes = _dataAccess.LoadThemes(_themeKey);
					dbAllowed = true;
				}

				// try and find the last used theme
				ThemeRecord themeRecord = _dataAccess.GetLastUsedTheme(_themeKey);
				if (themeRecord != null)
				{
					_lastUsedThemeName = themeRecord.ThemeName;
					_lastUsedThemeType = themeRecord.ThemeType;
					// should we add it/?
					if (IsThemeInList(themeRecord))
					{
						// The last-used record is added again as ModifiedCurrent only when its
						// JSON matches no stored record. A last-used theme that was not in the
						// list at all is added with its stored type.
						if (!this.IsIdenticalTheme(themeRecord))// if its not identical, add
						{
							themeRecord.ThemeType = EThemeType.ModifiedCurrent;
							_theThemes.Add(themeRecord);
						}
					}
					else
					{
						_theThemes.Add(themeRecord);
					}
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
			}

			return dbAllowed;
		}

		private bool IsIdenticalTheme(ThemeRecord themeRec)
		{
			bool returnValue;

			returnValue = false;
			for (int i = 0; i < _theThemes.Count; i++)
			{
				// This compares the JSON text exactly, so a change in serialization order or
				// formatting counts as a difference.
				if (string.Equals(_theThemes[i].DataString, themeRec.DataString))
				{
					returnValue = true;
					break;
				}
			}
			return returnValue;
		}

		public bool IsThemeTheLastUsedTheme(IThemeEngineTheme themeToCompare)
		{
			bool returnValue;

			returnValue = false;
			if (string.Equals(_lastUsedThemeName, themeToCompare.ThemeName) &&
				_lastUsedThemeType == themeToCompare.ThemeType)
			{
				returnValue = true;
			}
			return returnValue;
		}

		/// <summary>
		/// This sets the last theme.  this is useful for a default theme.
		/// </summary>
		public void SetLastTheme(IThemeEngineTheme theme)
		{
			this._lastTheme = theme;
		}
		/// <summary>
		/// gets the last loaded theme
		/// </summary>
		public IThemeEngineTheme GetLastTheme()
		{
			IThemeEngineTheme returnTheme;
			// A theme set through SetLastTheme always wins over the list search below.
			if (_lastTheme != null)
			{
				returnTheme = _lastTheme;
				return returnTheme;
			}

			returnTheme = null;
			int foundIndex = 0, i = 0;

			if (AvailableThemes != null)
			{
				foreach (IThemeEngineTheme availableTheme in AvailableThemes)
				{
					// Picks the first theme that is Default, ModifiedCurrent, or matches the
					// last-used name and type. If none matches, it falls back to the last
					// CurrentTheme, or to index 0 when there is none. An empty list returns null.
					if (availableTheme.ThemeType == EThemeType.DefaultTheme ||
						availableTheme.ThemeType == EThemeType.ModifiedCurrent ||
						(string.Equals(availableTheme.ThemeName, _lastUsedThemeName) &&
						 _lastUsedThemeType == availableTheme.ThemeType))
					{
						returnTheme = availableTheme;
						break;
					}
					else if (availableTheme.ThemeType == EThemeType.CurrentTheme)
						foundIndex = i;

					i++;
				}

				if (returnTheme == null && AvailableThemes.Count > 0)
					returnTheme = AvailableThemes[foundIndex];
			}

			return returnTheme;
		}

		private T PopulateFormSerializeBytes<T>(string savedData, int themeId, string themeName,
			string displayName, EThemeType ttype)
			where T : IThemeEngineTheme
		{
			T returnThemeData = default(T);
			try
			{
				// Decoded as ASCII, while GetSerializeBytes encodes UTF-8, so non-ASCII characters
				// in stored JSON come back as '?'.
				MemoryStream strm = new MemoryStream(ASCIIEncoding.ASCII.GetBytes(savedData));
				DataContractJsonSerializer themeSerialize;
				themeSerialize = new DataContractJsonSerializer(typeof(T));
				returnThemeData = (T)themeSerialize.ReadObject(strm);
				returnThemeData.DisplayName = displayName;
				returnThemeData.ThemeName = themeName;
				returnThemeData.ThemeType = ttype;
				returnThemeData.ThemeId = themeId;
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
			}
			return returnThemeData;
		}

		/// <summary>
		/// Gets all of the themes and puts them into the Available themes structure.
		/// </summary>
		public  bool GetThemes<T>() where T : IThemeEngineTheme, new()
		{
			bool returnValue = LoadThemes();

			if (returnValue)
			{
				// convert the theme records into our list of themes.
				AvailableThemes.Clear();
				foreach (ThemeRecord t in _theThemes)
				{
					IThemeEngineTheme tData = (IThemeEngineTheme)PopulateFormSerializeBytes<T>(t.DataString, t.ThemeId,
						t.ThemeName, t.DisplayName, t.ThemeType);
					if (tData != null)
						AvailableThemes.Add(tData);
				}
			}
			// Runs even when loading failed, so the list always holds at least the type's default
			// theme, provided GetDefaultTheme returns one.
			if (AvailableThemes.Count == 0) // always at least one default theme.
			{
				T tmpTheme = new T();
				IThemeEngineTheme themeEngineTheme = tmpTheme.GetDefaultTheme();
				if (themeEngineTheme != null)
					AvailableThemes.Add(themeEngineTheme);
			}

			return returnValue;
		}

		/// <summary>
		/// Gets the available themes.  default theme is not added to this list since
		/// there should never be an occasion to use it.
		/// </summary>
		public List<IThemeEngineTheme> GetAvailableThemesForComboBox()
		{
			List<IThemeEngineTheme> returnThemes = new List<IThemeEngineTheme>();
			if (AvailableThemes != null)
			{
				foreach (IThemeEngineTheme theme in AvailableThemes)
				{
					if (theme.ThemeType != EThemeType.DefaultTheme)
						returnThemes.Add(theme);
				}
			}

			return returnThemes;
		}

		/// <summary>
		/// Gets the theme to use as the main one when the DLL is opened.  Once the DLL is
		/// opened, any of the availableThemes would be used.
		/// </summary>
		public IThemeEngineTheme GetStartUpThemeToSelect()
		{
			IThemeEngineTheme tmptheme;

			tmptheme = GetLastTheme();
			// Throws if GetLastTheme returns null, which happens when AvailableThemes is empty.
			// For a default theme, GetThemeByName skips defaults, so the result can be null.
			if (tmptheme.ThemeType == EThemeType.DefaultTheme)
			{
				tmptheme = GetThemeByName(tmptheme.ThemeName);
			}

			return tmptheme;
		}

		public List<IThemeEngineTheme> EditableThemes
		{
			get
			{
				int i;
				List<IThemeEngineTheme> returnThemes = new List<IThemeEngineTheme>();

				for (i = 0; i < AvailableThemes.Count; i++)
				{
					if (AvailableThemes[i].ThemeType != EThemeType.ModifiedCurrent &&
						AvailableThemes[i].ThemeType != EThemeType.CurrentTheme &&
						AvailableThemes[i].ThemeType != EThemeType.DefaultTheme &&
						AvailableThemes[i].ThemeType != EThemeType.CommandCenterTheme)
					{
						returnThemes.Add(AvailableThemes[i]);
					}
				}

				return returnThemes;
			}
		}

		public bool IsThemeInList(ThemeRecord themeRec)
		{
			bool inList;

			inList = false;
			for (int i = 0; i < _theThemes.Count; i++)
			{
				if (string.Equals(_theThemes[i].ThemeName, themeRec.ThemeName)
					&& _theThemes[i].ThemeType == themeRec.ThemeType)
				{
					inList = true;
					break;
				}
			}
			return inList;
		}

		/// <summary>
		/// Determines if a name is shared with any other theme
		/// </summary>
		public bool IsNameShared(string themeName)
		{
			bool returnValue;
			returnValue = false;
			foreach (IThemeEngineTheme theme in AvailableThemes)
			{
				if (string.Equals(theme.ThemeName, themeName, StringComparison.OrdinalIgnoreCase))
				{
					returnValue = true;
					break;
				}
			}
			return returnValue;
		}

		/// <summary>
		/// Determines if a name is valid.
		/// </summary>
		public bool IsNameValid(string name)
		{
			if (String.IsNullOrEmpty(name))
			{
				return false;
			}
			// Names containing the "[Modified]" marker are rejected so a user theme cannot pass
			// for a modified one.
			if (name.Contains(MODIFIED_STRING))
			{
				return false;
			}
			return true;
		}

		public bool RemoveTheme(IThemeEngineTheme themeToDelete)
		{
			bool deleted = false;
			if (themeToDelete != null)
			{
				deleted = DeleteTheme(_themeKey, themeToDelete.ThemeName, themeToDelete.ThemeType);
				// Default, Current and ModifiedCurrent themes are removed from memory even when
				// the storage delete reports failure.
				if (deleted ||
					themeToDelete.ThemeType == EThemeType.DefaultTheme ||
					themeToDelete.ThemeType == EThemeType.CurrentTheme ||
					themeToDelete.ThemeType == EThemeType.ModifiedCurrent)
				{
					RemoveThemeFromAvailableThemes(themeToDelete);
				}
			}
			return deleted;
		}

		private bool DeleteTheme(string themeKey, string themeName, EThemeType themeType)
		{
			return _dataAccess.DeleteTheme(themeKey, themeName, themeType);
		}

		public void RemoveThemeFromAvailableThemes(IThemeEngineTheme themeToDelete)
		{
			// Matches by id, so several records with id 0 would remove only the first one found.
			for (int i = 0; i < _theThemes.Count; i++)
			{
				if (_theThemes[i].ThemeId == themeToDelete.ThemeId)
				{
					_theThemes.RemoveAt(i);
					break;
				}
			}
			AvailableThemes.Remove(themeToDelete);
		}

		public void RefreshNamesData(List<IThemeEngineTheme> changedThemes)
		{
			int i = 0;

			foreach (ThemeRecord theme in _theThemes)
			{
				i = 0;
				for (; i < changedThemes.Count; i++)
				{
					if (theme.ThemeId == changedThemes[i].ThemeId)
					{
						theme.ThemeName = changedThemes[i].ThemeName;
						break;
					}
				}
			}
		}

		public IThemeEngineTheme GetDefaultTheme(IThemeEngineTheme tmpTheme)
		{
			return tmpTheme.GetDefaultTheme();
		}

	}
}
