using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Rallato.Common.Interfaces.Settings;

namespace Rallato.SettingsEngine.Themes
{
	[Obsolete("Use ThemeEngine Instead")]
	public class ThemeManager : Manager
	{
		// Namespace vars
		#region Namespace Variables

		internal const string MODIFIED_STRING = "[Modified]";
		internal const string MODIFIEDDELETED_STRING = "[Deleted]";
		internal const string MESSAGEBOX_TITLE = "Pelnero Dental Systems";
		#endregion

		private EThemeManagerFlavor _themeFlavor;
		private ITheme _tempTheme;

		// constructor
		public ThemeManager(string name, Type themeType, EThemeManagerFlavor themeFlavor)
			: base(name, themeType, EManagerType.Theme)
		{
			this._themeFlavor = themeFlavor;
			DefaultThemes = new List<ITheme>();
		}

		public List<ITheme> DefaultThemes
		{
			get;
			set;
		}

		#region Properties
		/// <summary>
		/// There is at most one temporary theme, and setting it replaces any previous one.
		/// </summary>
		public ITheme TemporaryTheme
		{
			get
			{
				return _tempTheme;
			}
			set
			{
				this._tempTheme = value;
			}
		}

		internal ITheme PreviouslySelected
		{
			get;
			set;
		}

		/// <summary>
		/// Returns everything we've got.
		/// </summary>
		public ITheme[] Themes
		{
			get
			{
				// get reserved themes
				List<ITheme> themeList = new List<ITheme>(this.ReservedThemes);

				// get shared 
				themeList.AddRange(this.SharedThemes);


				if (DefaultThemes != null)
				{
					//get default themes.
					themeList.AddRange(DefaultThemes);
				}

				if (TemporaryTheme != null)
				{
					themeList.Add(TemporaryTheme);
				}

				return themeList.ToArray();
			}
		}
		#endregion Properties

		/// <summary>
		/// Reports success when a lock is already held, so a caller cannot tell its own lock from
		/// one held by another editor.
		/// </summary>
		public bool TryEnterEditMode()
		{
			if (this.IsLocked)
			{
				return true;
			}
			this.Lock();
			return this.IsLocked;
		}

		public void EndEditMode()
		{
			if (this.IsLocked)
			{
				this.Unlock();
			}
		}

		/// <summary>
		/// Throws away the in-memory state and reloads it from storage; the return value is always
		/// true.
		/// </summary>
		public bool DumpChangesAndReload()
		{
			Load(true);
			return true;
		}

		/// <summary>
		/// Builds the noun used in captions and messages. For example, ToolbarTheme with both flags
		/// set gives "Button sets". Unknown flavors fall back to "theme".
		/// </summary>
		internal string GetSettingsString(bool upcaseFirstChar, bool makePural)
		{
			string rv = String.Empty;
			switch (this._themeFlavor)
			{
				case EThemeManagerFlavor.GlobalThemeManager:
				default:
					{
						rv = "theme";
						break;
					}
				case EThemeManagerFlavor.ModuleColorScheme:
					{
						rv = "option";
						break;
					}
				case EThemeManagerFlavor.ModuleInstanceColorScheme:
					{
						rv = "template";
						break;
					}
				case EThemeManagerFlavor.ToolbarTheme:
					{
						rv = "button set";
						break;
					}
			}
			if (makePural)
			{
				rv += "s";
			}
			if (upcaseFirstChar)
			{
				rv = rv.Substring(0, 1).ToUpper() + rv.Substring(1);
			}
			return rv;
		}

		#region Public Properties

		public EThemeManagerFlavor ThemeFlavor
		{
			get
			{
				return this._themeFlavor;
			}
		}
		#endregion Public Properties

		/// <summary>
		/// returns true if isNameValid...  
		/// checks to see if it's a valid name in our world.. not sql server... etc, and
		/// does NOT check to see if it's already in use, or matches a reserved name.
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public bool VerifyThemeName( String name, bool showMessages )
		{
			bool rv = this.IsNameValid(name);
			if (rv == false)
			{

				if (showMessages)
				{
					if (this.IsNameReserved(name))
					{
						System.Windows.Forms.MessageBox.Show(String.Format("\"{0}\" is a reserved {1} name.",
							name, GetSettingsString(false, false)));
						return rv;
					}
					else if (this.IsNameShared(name))
					{
						System.Windows.Forms.MessageBox.Show(String.Format("\"{0}\" is already in use and may not be used as a {1} name.",
							name, GetSettingsString(false, false)));
						return rv;
					}
					System.Windows.Forms.MessageBox.Show(String.Format("\"{0}\" is an invalid {1} name.",
						name, GetSettingsString(false, false)));
				}
			}
			return rv;
		}

		// Namespace methods
		#region Namespace Methods

		// Add Theme
		/// <summary>Add a new theme to the theme manager.</summary>
		/// <param name="addMe">The theme to add; its name is trimmed and verified.</param>
		/// <param name="showMessages">Whether to show a message when the name is rejected.</param>
		/// <returns>false if the name is invalid or the theme is reserved, true if the theme was added.</returns>
		private bool AddTheme(ITheme addMe, bool showMessages)
		{
			addMe.ThemeName = addMe.ThemeName.Trim();
			if (!this.VerifyThemeName(addMe.ThemeName, showMessages))
			{
				return false;
			}
			// Reserved themes are refused here, while AddThemeEx below does add them.
			if (addMe.ThemeType == EThemeType.Reserved)
			{
				System.Console.WriteLine("Reserved Themes may not be saved");
				return false;
			}
			if (addMe.ThemeType == EThemeType.Temporary)
			{
				this.TemporaryTheme = addMe;
			}
			else if (addMe.ThemeType == EThemeType.DefaultOption)
			{
				this.DefaultThemes.Add(addMe);
			}
			else
			{
				// Any type other than temporary or default is stored as shared.
				addMe.ThemeType = EThemeType.Shared;
				this.SharedThemes.Add(addMe);
			}
			return true;
		}
		#endregion Namespace Methods

		/// <summary>
		/// Names are compared case-insensitively after trimming. Names of default themes and of
		/// shared themes marked DefaultOption also count as reserved.
		/// </summary>
		internal bool IsNameReserved(string name)
		{
			name = name.Trim();
			foreach (ITheme theme in ReservedThemes)
			{
				if (String.Compare(theme.ThemeName, name, true) == 0)
				{
					return true;
				}
			}

			//default themes...
			if (this.DefaultThemes != null)
			{
				foreach (ITheme theme in this.DefaultThemes)
				{
					if (String.Compare(theme.ThemeName, name, true) == 0)
					{
						return true;
					}
				}
			}

			//for default option...
			foreach (ITheme theme in SharedThemes)
			{
				if (theme.ThemeType == EThemeType.DefaultOption && String.Compare(theme.ThemeName, name, true) == 0)
				{
					return true;
				}
			}
			return false;
		}

		internal bool IsNameShared(string name)
		{
			name = name.Trim();
			foreach (ITheme theme in SharedThemes)
			{
				if (String.Compare(theme.ThemeName, name, true) == 0)
				{
					return true;
				}
			}

			//does NOT check default themes, for obvious reasons...
			return false;
		}

		public bool ApplyChanges()
		{
			if (!TryEnterEditMode())
			{
				return false;
			}

			bool result = this.Save();
			if (result == true)
			{
				this.DumpChangesAndReload();
			}

			return result;
		}
		internal bool IsNameValid(string name)
		{
			// check invalive name strings...
			if (!IsNameValidExceptForNameUse(name))
			{
				return false;
			}
			if (IsNameReserved(name) || IsNameShared(name))
			{
				return false;
			}
			return true;
		}

		internal bool IsNameValidExceptForNameUse(string name)
		{
			// check invalive name strings...
			if (string.IsNullOrEmpty(name))
			{
				return false;
			}
			if (name.Contains(MODIFIED_STRING))
			{
				return false;
			}
			if (name.Contains(MODIFIEDDELETED_STRING))
			{
				return false;
			}
			return true;
		}

		public string NextUniqueName(string s)
		{
			string newName = s;
			int i = 0;
			// Appends " 1", " 2" and so on until the name is free. For example, with "Blue" and
			// "Blue 1" taken, "Blue 2" is returned. A name holding a marker string is returned
			// unchanged, since the loop requires it to be otherwise valid.
			while ((IsNameReserved(newName) || IsNameShared(newName)) && IsNameValidExceptForNameUse(newName))
			{
				i++;
				if (i > 0)
				{
					newName = s + " " + i.ToString();
				}
			}
			return newName;
		}
		internal bool RenameTheme(ITheme theme, String newString)
		{
			newString = newString.Trim();
			if (this.IsNameReserved(newString))
			{
				return false;
			}
			if (!IsNameValid(newString))
			{
				return false;
			}

			theme.ThemeName = newString;
			return true;
		}

		// Namespace methods
		#region Namespace Methods
		/// <summary>Find the names theme.</summary>
		/// <param name="name"></param>
		/// <returns>theme that matches name, null if no such theme exisits.</returns>
		internal ITheme FindThemeByName(String name)
		{
			//not efficient at all I know, but again
			//this is a rare call I believe; optimize later if needed.
			foreach (ITheme theme in this.Themes)
			{
				if (String.Compare(theme.ThemeName, name, true) == 0)
				{
					return theme;
				}
			}

			// Could not find it, return null.
			return null;
		}
		internal void AddThemeEx(ITheme theme)
		{
			if (ThemeExtensionHelper.IsTemporary(theme))
			{
				this.TemporaryTheme = theme;
			}
			else if (theme.ThemeType == EThemeType.DefaultOption)
			{
				// Default themes are checked for the same instance before adding, so the same
				// object is never added twice. Other lists are left to the base manager.
				if (!this.DefaultThemes.Contains(theme))
				{
					DefaultThemes.Add(theme);
				}
			}
			else if (theme.ThemeType == EThemeType.Reserved)
			{
				base.AddTheme(true, theme);
			}
			else
			{
				base.AddTheme(false, theme);
			}
		}

		// Remove Theme
		/// <summary>Remove a reserved theme from the manager.</summary>
		/// <param name="removeMe">theme to remove.</param>
		/// <returns>true if successful or element not found, false otherwise. <br />
		/// If the element is not found, it's removed, or never existed either way.</returns>
		internal bool RemoveTheme(ITheme removeMe)
		{
			return RemoveTheme(removeMe, false);
		}

		/// <summary>
		/// Reserved and default themes are removed only when unconditionalRemove is set. Removing a
		/// temporary theme clears the slot and returns false.
		/// </summary>
		internal bool RemoveTheme(ITheme removeMe, bool unconditionalRemove)
		{
			bool rv = false;
			if (ThemeExtensionHelper.IsTemporary(removeMe))
			{
				//should we check to make sure it's the same?
				//need a case sensitive reference check for that, but
				//not sure what sort of overrides are lurking in these classs'
				//grandparents...
				this.TemporaryTheme = null;
			}
			else if (removeMe.ThemeType == EThemeType.Reserved)
			{
				if (unconditionalRemove)
				{
					rv = this.ReservedThemes.Remove(removeMe);
				}
				else
				{
					rv = false;
				}
			}
			else if (removeMe.ThemeType == EThemeType.DefaultOption && this.DefaultThemes != null)
			{
				if (unconditionalRemove)
				{
					rv = this.DefaultThemes.Remove(removeMe);
				}
				else
				{
					rv = false;
				}
			}
			else
			{
				rv = this.SharedThemes.Remove(removeMe);
			}

			// Clearing PreviouslySelected is how callers detect that the selected theme was
			// removed.
			if (removeMe == PreviouslySelected)
			{
				this.PreviouslySelected = null;
			}
			return rv;
		}

		public bool SaveTemporaryTheme(string themeName, EThemeType tt)
		{
			bool rv = false;
			if (this.TemporaryTheme != null)
			{
				if (IsNameValid(themeName))
				{
					string oldKey = this.TemporaryTheme.ThemeName;

					this.TemporaryTheme.ThemeType = tt;
					this.TemporaryTheme.ThemeName = themeName;

					List<ITheme> themeList = tt == EThemeType.Shared ? this.SharedThemes : this.ReservedThemes;

					// The theme is added to a list before persisting, and a failed save undoes the
					// rename, the type change and the list addition, so it stays temporary. Any
					// type other than Shared is filed with the reserved themes.
					themeList.Add(this.TemporaryTheme);
					rv = this.ApplyChanges();
					if (!rv)
					{
						themeList.Remove(this.TemporaryTheme);
						this.TemporaryTheme.ThemeName = oldKey;
						this.TemporaryTheme.ThemeType = EThemeType.Temporary;
					}
					else
					{
						//success...
						//set previouslySelected theme so we it gets selected on the next
						//list fill...
						this.PreviouslySelected = this.TemporaryTheme;
						this.TemporaryTheme = null;
					}
				}
			}
			return rv;
		}
		#endregion Namespace Methods
	}
}
