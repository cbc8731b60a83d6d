/*
 * Drives a theme-picking dialog through a ThemeManager built from an ISettingsManagerEx's
 * ThemeKey, ThemeClassType and Flavor. Construction names the buttons after the flavor, takes the
 * theme-file lock when it is free, and loads the settings manager's default themes. On Shown, a
 * clone of the current theme is kept for Cancel and the combo box is filled. Each selection change
 * applies the theme through the overridable ApplyThemeToDialog, moves the element-changing
 * listener and sets CurrentTheme on the settings manager. Editing a saved theme swaps in a
 * "[Modified]" temporary copy for saving; closing restores the clone on Cancel or Abort and
 * releases a lock this form took.
 */
using System;
using System.Windows.Forms;
using Rallato.Common.Interfaces.Settings;
using Rallato.SettingsEngine;

namespace Rallato.SettingsEngine.Themes
{
	/// <summary>
	/// Derived forms must override ApplyThemeToDialog and may override IsThemeValid; a derived form
	/// that itself implements ISettingsManagerEx can use the parameterless constructor.
	/// </summary>
	[Obsolete("Use ThemeEngine Instead")]
	public class ThemeFormBaseEx : System.Windows.Forms.Form
	{
		/// <summary>
		/// Created in DoConstructorStuff; stays null if the parameterless constructor runs on a
		/// form that is not an ISettingsManagerEx.
		/// </summary>
		private ThemeManager _myThemeManager = null;
		private System.ComponentModel.IContainer components;

		#region Designer
		protected System.Windows.Forms.Button OKButton;
		protected System.Windows.Forms.Label themesLabel;
		protected System.Windows.Forms.ComboBox themeComboBox;
		protected System.Windows.Forms.Button cancelButton;
		protected System.Windows.Forms.Button manageThemeButton;
		protected System.Windows.Forms.Button saveThemeButton;
		protected System.Windows.Forms.Button manageReserveButton;
		protected System.Windows.Forms.Button saveReserveButton;
		#endregion

		public ThemeFormBaseEx()
		{
			this.InitializeComponent();
			// Without ISettingsManagerEx, setup is skipped and both managers stay null, though the
			// Shown and selection handlers read them.
			if (this is ISettingsManagerEx)
			{
				this.MySettingManager = (ISettingsManagerEx)this;
				this.DoConstructorStuff();
			}
		}

		/// <summary>
		/// settingsManager must be non-null, since DoConstructorStuff reads its ThemeKey,
		/// ThemeClassType and Flavor.
		/// </summary>
		public ThemeFormBaseEx( ISettingsManagerEx settingsManager )
		{
			this.InitializeComponent();
			this.MySettingManager = settingsManager;
			this.DoConstructorStuff();
		}

		protected override void Dispose( bool disposing )
		{
			if (disposing && (components != null) && (components is IDisposable))
			{
				(components as IDisposable).Dispose();
			}
			base.Dispose(disposing);

			if (this.MyThemeManager != null)
			{
				this.MyThemeManager.Dispose();
			}
		}

		#region Protected Properties

		protected ThemeManager MyThemeManager
		{
			get
			{
				return this._myThemeManager;
			}
			set
			{
				this._myThemeManager = value;
			}
		}

		protected ISettingsManagerEx MySettingManager
		{
			get;
			set;
		}

		/// <summary>
		/// Set only when DoConstructorStuff found the file unlocked and called TryEnterEditMode;
		/// FormClosed clears it and calls EndEditMode once.
		/// </summary>
		protected bool ThemeFileLockedByMe
		{
			get;
			set;
		}

		/// <summary>
		/// While true, the save and manage buttons stay disabled and PromptToSave offers OK/Cancel
		/// instead of Yes/No/Cancel.
		/// </summary>
		protected bool ThemeFileLockedElsewhere
		{
			get;
			set;
		}

		/// <summary>
		/// Raised while PopulateListControl runs, so the selection changes it causes never prompt
		/// to save the temporary theme being left.
		/// </summary>
		private bool InPopulateComboCall
		{
			get;
			set;
		}

		/// <summary>
		/// Taken on Shown; becomes CurrentTheme again when the dialog closes with Cancel or Abort.
		/// </summary>
		protected IThemeEx ThemeToRestoreOnCancel
		{
			get;
			set;
		}

		/// <summary>
		/// The last theme the selection handler applied, used to skip repeated events and to unhook
		/// its change listener.
		/// </summary>
		protected IThemeEx PreviouslySelectedTheme
		{
			get;
			set;
		}

		/// <summary>
		/// Null when nothing is selected; the cast expects every combo item to implement IThemeEx.
		/// </summary>
		protected IThemeEx CurrentlySelectedTheme
		{
			get { return (IThemeEx)this.themeComboBox.SelectedItem; }
		}

		#endregion

		#region Virtuals

		/// <summary>
		/// Set up the text boxes, check boxes, etc.
		/// </summary>
		protected virtual void ApplyThemeToDialog( ITheme theme )
		{
			// Called for every newly selected theme, so the base version must be replaced.
			throw new Exception("You must override the virtual functions GetThemeFromDialog() and ApplyThemeToDialog()");
		}

		/// <summary>
		/// Checked before every save; false makes PromptToSave answer Cancel.
		/// </summary>
		protected virtual bool IsThemeValid()
		{
			return true;
		}
		#endregion

		private void DoConstructorStuff()
		{
			// With the ToolbarTheme flavor, GetSettingsString(true, true) gives "Button sets", so
			// the label reads "&Button sets:" and the save button "S&ave Button sets...".
			this.MyThemeManager = new ThemeManager(MySettingManager.ThemeKey, MySettingManager.ThemeClassType, this.MySettingManager.Flavor);

			this.saveThemeButton.Text = "S&ave " + MyThemeManager.GetSettingsString(true, true) + "...";
			this.themesLabel.Text = "&" + MyThemeManager.GetSettingsString(true, true) + ":";
			this.manageThemeButton.Text = "&Manage " + MyThemeManager.GetSettingsString(true, true) + "...";


			this.InPopulateComboCall = false;
			ThemeFileLockedElsewhere = false;

			// In design mode no lock is checked or taken.
			if (!this.DesignMode)
			{
				this.ThemeFileLockedElsewhere = this.MyThemeManager.IsLocked;

				if (this.ThemeFileLockedElsewhere)
				{
					System.Console.WriteLine("ThemeFormBase:DoConstructorStuff() The theme file is locked ");
					saveReserveButton.Enabled = false;
					manageReserveButton.Enabled = false;
					saveThemeButton.Enabled = false;
					manageThemeButton.Enabled = false;
				}

				// When the file is free, the form takes the lock and records ownership so that
				// FormClosed releases it.
				if (this.MyThemeManager.IsLocked)
				{
					ThemeFileLockedByMe = false;
				}
				else
				{
					this.MyThemeManager.TryEnterEditMode();
					ThemeFileLockedByMe = true;
				}
			}
			else
			{
				ThemeFileLockedElsewhere = false;
			}

			// The settings manager's defaults replace the list; when it returns null, the list
			// stays empty as the constructor made it.
			if (MySettingManager.GetDefaultThemes() != null)
			{
				MyThemeManager.DefaultThemes.Clear();
				foreach (ITheme theme in MySettingManager.GetDefaultThemes())
				{
					MyThemeManager.DefaultThemes.Add(theme);
				}
			}
		}

		/// <summary>
		/// Rebuilds the sorted combo from Themes (reserved, shared, default, then temporary); a
		/// selection not found by case-insensitive name is registered first, so a temporary one
		/// becomes TemporaryTheme and appears in the list.
		/// </summary>
		private void PopulateListControl( IThemeEx defaultSelection )
		{
			InPopulateComboCall = true;

			this.themeComboBox.Items.Clear();
			if (defaultSelection != null)
			{
				if (String.IsNullOrEmpty(defaultSelection.ThemeName))
				{
					// A nameless selection gets a name so it passes the empty-name filter and can
					// be reselected.
					defaultSelection.ThemeName = "Default ";
				}

				if (this.MyThemeManager.FindThemeByName(defaultSelection.ThemeName) == null)
				{
					//not in the manager... add it on the temporary list...
					this.MyThemeManager.AddThemeEx(defaultSelection);
				}
			}

			this.themeComboBox.DisplayMember = "ThemeName";

			foreach (ITheme theme in this.MyThemeManager.Themes)
			{
				//don't show anything with empty theme names...
				if (theme.ThemeName.Length > 0)
				{
					this.themeComboBox.Items.Add(theme);
				}
			}

			if (defaultSelection != null)
			{
				//do a restorative reselect... 
				foreach (ITheme itm in this.themeComboBox.Items)
				{
					// Reselection needs an exact, case-sensitive name match, and the first match
					// wins.
					if (itm.ThemeName == defaultSelection.ThemeName && itm.ThemeName.Length > 0)
					{
						this.themeComboBox.SelectedItem = itm;
						break;
					}
				}
			}

			// With no match the first item is taken; an empty list leaves index -1 and
			// CurrentlySelectedTheme null.
			if (this.themeComboBox.SelectedIndex == -1 && this.themeComboBox.Items.Count > 0)
			{
				//no selection, default to first element.
				this.themeComboBox.SelectedIndex = 0;
			}
			InPopulateComboCall = false;
		}

		/// <summary>
		/// If the user deletes or otherwise modifies the selected theme, we'll
		/// put back a clone of what it was before it changed.
		/// </summary>
		/// <param name="unmodifiedClone"></param>
		protected void CurrentThemeElementModified( IThemeEx unmodifiedClone )
		{
			// Hooked to the selected theme's OnThemeElementChanging. A saved theme is put back as
			// the unmodified clone, while the edited instance becomes the temporary theme, e.g.
			// "Blue" turns into "Blue[Modified]"; a theme already temporary is edited in place.
			if (!this.CurrentlySelectedTheme.ThemeType.IsTemporary())
			{
				//And make sure what's currently selected gets reselected.
				IThemeEx currentlySelected = this.CurrentlySelectedTheme;

				//remove this guy
				this.MyThemeManager.RemoveTheme(currentlySelected, true);

				//make the old guy permanent again.
				this.MyThemeManager.AddThemeEx(unmodifiedClone);

				if (!currentlySelected.ThemeName.EndsWith(ThemeManager.MODIFIED_STRING))
				{
					currentlySelected.ThemeName = currentlySelected.ThemeName + ThemeManager.MODIFIED_STRING;
				}

				currentlySelected.ThemeType = EThemeType.Temporary;
				this.MyThemeManager.TemporaryTheme = currentlySelected;

				// Detached while repopulating so reselecting the edited copy neither reapplies it
				// nor prompts.
				this.themeComboBox.SelectedIndexChanged -= new EventHandler(this.ThemeComboBox_SelectedIndexChanged);
				try
				{
					this.PopulateListControl(currentlySelected);
				}
				catch (Exception ex)
				{
					System.Console.WriteLine("random error encountered " + ex.Message);
				}
				this.themeComboBox.SelectedIndexChanged += new EventHandler(this.ThemeComboBox_SelectedIndexChanged);

				SetSaveButtonEnableState();
			}

			this.MySettingManager.CurrentTheme = this.CurrentlySelectedTheme;
		}

		private void ThemeComboBox_SelectedIndexChanged( object sender, EventArgs e )
		{
			// Comparison is by reference; reselecting the same object does nothing.
			if (this.CurrentlySelectedTheme == this.PreviouslySelectedTheme)
			{
				return;
			}

			if (this.PreviouslySelectedTheme != null)
			{
				//stop listening for changes to the old
				PreviouslySelectedTheme.OnThemeElementChanging -= CurrentThemeElementModified;

				// Raising Application.Idle lets idle handlers run before the save prompt.
				System.Windows.Forms.Application.RaiseIdle(new EventArgs());

				// Only a user-driven move away from a temporary theme prompts; the prompt's result
				// is not used here.
				if (PreviouslySelectedTheme.ThemeType.IsTemporary() && !this.InPopulateComboCall)
				{
					this.PromptToSave();
				}
			}

			if (this.CurrentlySelectedTheme != null)
			{
				ApplyThemeToDialog(this.CurrentlySelectedTheme);
			}
			else
			{
				System.Console.WriteLine("Somehow we wound up with out a selection here, wierd.");
			}

			this.SetSaveButtonEnableState();
			this.PreviouslySelectedTheme = this.CurrentlySelectedTheme;

			System.Windows.Forms.Application.RaiseIdle(new EventArgs());

			//set listener for changes to the new selection
			if (this.CurrentlySelectedTheme != null)
			{
				// The old theme was unhooked above, so only the current selection feeds
				// CurrentThemeElementModified.
				this.CurrentlySelectedTheme.OnThemeElementChanging += new ThemeElementChanging(this.CurrentThemeElementModified);
			}

			if (this.CurrentlySelectedTheme != null)
			{
				this.MySettingManager.CurrentTheme = CurrentlySelectedTheme;
			}
		}

		/// <summary>
		/// Save buttons are enabled only when the file is not locked elsewhere and the selection is
		/// temporary.
		/// </summary>
		private void SetSaveButtonEnableState()
		{
			bool enableState = false;

			if (this.ThemeFileLockedElsewhere == false)
			{
				if (this.CurrentlySelectedTheme != null)
				{
					if (this.CurrentlySelectedTheme.IsTemporary())
					{
						enableState = true;
					}
				}
			}

			this.saveThemeButton.Enabled = enableState;
			this.saveReserveButton.Enabled = enableState;
		}

		private void ManageReserveButton_Click( object sender, EventArgs e )
		{
			this.HandleManagedClick(true);
		}

		private void ManageThemeButton_Click( object sender, EventArgs e )
		{
			this.HandleManagedClick(false);
		}

		/// <summary>
		/// RemoveTheme clears PreviouslySelected when it removes that theme, so after the manage
		/// dialog a null value with a combo selection means the selected theme was removed; a
		/// "[Deleted]" clone then becomes the temporary theme so it stays listed and can be saved
		/// again.
		/// </summary>
		private void HandleManagedClick( bool saveAsReserved )
		{
			MyThemeManager.PreviouslySelected = this.themeComboBox.SelectedItem as ITheme;
			ManageThemesForm.Launch(MyThemeManager, saveAsReserved, null);
			if (MyThemeManager.PreviouslySelected == null && this.themeComboBox.SelectedItem != null)
			{
				//they deleted ALL their themes, including the one currently selected...
				IThemeEx deletedEx = (IThemeEx)((ICloneable)(this.themeComboBox.SelectedItem as IThemeEx)).Clone();
				deletedEx.ThemeType = EThemeType.TemporaryDeletedOption;
				deletedEx.ThemeName = deletedEx.ThemeName + ThemeManager.MODIFIEDDELETED_STRING;
				this.MyThemeManager.TemporaryTheme = deletedEx;
				MyThemeManager.PreviouslySelected = deletedEx;
			}

			// The handler stays attached here, so a changed selection applies the theme and may
			// prompt.
			this.PopulateListControl((IThemeEx)MyThemeManager.PreviouslySelected);
			if (ThemeExtensionHelper.IsTemporary(this.themeComboBox.SelectedItem as ITheme) == false)
			{
				//Disabled, they didn't make any changes, or not in Edit mode...
				this.saveThemeButton.Enabled = false;
				this.saveReserveButton.Enabled = false;
			}
		}

		/// <summary>
		/// Returns SaveThemeForm's result. On OK, the list is rebuilt around PreviouslySelected
		/// (possibly updated by SaveThemeForm) and that reference is cleared.
		/// </summary>
		private System.Windows.Forms.DialogResult HandleSavedClick( bool saveAsReserved )
		{
			ITheme selected = themeComboBox.SelectedItem as ITheme;

			// With no temporary theme, the current selection is what gets offered for saving.
			if (MyThemeManager.TemporaryTheme == null)
			{
				MyThemeManager.TemporaryTheme = themeComboBox.SelectedItem as ITheme;
			}

			if (selected == null)
			{
				selected = MyThemeManager.TemporaryTheme;
			}

			MyThemeManager.PreviouslySelected = selected;

			System.Windows.Forms.DialogResult dr;
			dr = SaveThemeForm.Launch(MyThemeManager, saveAsReserved, null);
			if (dr == System.Windows.Forms.DialogResult.OK)
			{
				this.themeComboBox.SelectedIndexChanged -= new EventHandler(this.ThemeComboBox_SelectedIndexChanged);
				this.PopulateListControl((IThemeEx)MyThemeManager.PreviouslySelected);
				this.themeComboBox.SelectedIndexChanged += new EventHandler(this.ThemeComboBox_SelectedIndexChanged);
				MyThemeManager.PreviouslySelected = null;
			}
			if (this.MySettingManager != null)
			{
				this.MySettingManager.CurrentTheme = this.CurrentlySelectedTheme;
			}

			ITheme selectedTheme = this.themeComboBox.SelectedItem as ITheme;
			if (selectedTheme.IsTemporary() == false)
			{
				//Disabled, they didn't make any changes, or not in Edit mode...
				this.saveThemeButton.Enabled = false;
				this.saveReserveButton.Enabled = false;
			}

			return dr;
		}

		/// <summary>
		/// Will change the messages a little if the theme file is write locked...
		/// </summary>
		/// <returns></returns>
		protected System.Windows.Forms.DialogResult PromptToSave()
		{
			// Only Yes saves: an invalid theme turns Yes into Cancel, otherwise the save dialog's
			// result is returned; No, OK and Cancel are returned unchanged.
			System.Windows.Forms.DialogResult result;

			if (this.ThemeFileLockedElsewhere)
			{
				result = MessageBox.Show(String.Format("The current {0} has not been saved, select OK to continue and lose the current button set, or Cancel to return to the previous dialog box without making any changes.",
					this.MyThemeManager.GetSettingsString(false, true)),
					ThemeManager.MESSAGEBOX_TITLE, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
			}
			else
			{
				result = MessageBox.Show(String.Format("The current {0} has not been saved.  Save Changes?",
					this.MyThemeManager.GetSettingsString(false, false)),
					ThemeManager.MESSAGEBOX_TITLE, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
			}

			if (result == System.Windows.Forms.DialogResult.Yes)
			{
				if (this.IsThemeValid())
				{
					result = HandleSavedClick(false);
				}
				else
				{
					result = System.Windows.Forms.DialogResult.Cancel;
				}
			}
			return result;
		}

		private void SaveThemeButton_Click( object sender, EventArgs e )
		{
			if (this.IsThemeValid())
			{
				this.HandleSavedClick(false);
			}
		}

		private void SaveReserveButton_Click( object sender, EventArgs e )
		{
			// The reserve buttons are hidden and disabled by InitializeComponent.
			if (this.IsThemeValid())
			{
				this.HandleSavedClick(true);
			}
		}

		private void ThemeFormBaseEx_Shown( object sender, EventArgs e )
		{
			// The clone must implement ICloneable, and its result is cast back to IThemeEx.
			if (this.MySettingManager != null && this.MySettingManager.CurrentTheme != null)
			{
				this.ThemeToRestoreOnCancel = (IThemeEx)((ICloneable)this.MySettingManager.CurrentTheme).Clone();
			}
			else
			{
				this.ThemeToRestoreOnCancel = null;
			}

			// This handler is also attached by InitializeComponent, so it is detached first to
			// keep a single subscription.
			this.themeComboBox.SelectedIndexChanged -= new System.EventHandler(this.ThemeComboBox_SelectedIndexChanged);
			this.themeComboBox.SelectedIndexChanged += new System.EventHandler(this.ThemeComboBox_SelectedIndexChanged);

			if (!this.DesignMode)
			{
				// The handler is attached, so the first selection applies its theme and hooks its
				// listener; PreviouslySelected is still null, so nothing prompts.
				this.PopulateListControl(MySettingManager.CurrentTheme);
			}
		}

		private void ThemeFormBaseEx_FormClosed( object sender, FormClosedEventArgs e )
		{
			if (this.DialogResult == System.Windows.Forms.DialogResult.Abort || this.DialogResult == System.Windows.Forms.DialogResult.Cancel)
			{
				if (this.ThemeToRestoreOnCancel != null)
				{
					this.MySettingManager.CurrentTheme = this.ThemeToRestoreOnCancel;
				}
			}
			// The lock is released only if this form took it, whatever the dialog result.
			if (this.ThemeFileLockedByMe)
			{
				this.ThemeFileLockedByMe = false;
				this.MyThemeManager.EndEditMode();
			}
		}

		/// <summary>
		/// OK and Cancel set DialogResult and act as Accept and Cancel buttons, so Enter and Esc
		/// close the form; the combo is a sorted DropDownList whose handler Shown attaches again.
		/// </summary>
		private void InitializeComponent()
		{
			this.OKButton = new System.Windows.Forms.Button();
			this.themesLabel = new System.Windows.Forms.Label();
			this.themeComboBox = new System.Windows.Forms.ComboBox();
			this.cancelButton = new System.Windows.Forms.Button();
			this.manageThemeButton = new System.Windows.Forms.Button();
			this.saveThemeButton = new System.Windows.Forms.Button();
			this.manageReserveButton = new System.Windows.Forms.Button();
			this.saveReserveButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// OKButton
			// 
			this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OKButton.Location = new System.Drawing.Point(241, 416);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(77, 24);
			this.OKButton.TabIndex = 15;
			this.OKButton.Text = "OK";
			// 
			// themesLabel
			// 
			this.themesLabel.AutoSize = true;
			this.themesLabel.Location = new System.Drawing.Point(9, 15);
			this.themesLabel.Name = "themesLabel";
			this.themesLabel.Size = new System.Drawing.Size(73, 13);
			this.themesLabel.TabIndex = 14;
			this.themesLabel.Text = "Select Theme";
			// 
			// themeComboBox
			// 
			this.themeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.themeComboBox.FormattingEnabled = true;
			this.themeComboBox.Location = new System.Drawing.Point(12, 37);
			this.themeComboBox.Name = "themeComboBox";
			this.themeComboBox.Size = new System.Drawing.Size(178, 21);
			this.themeComboBox.Sorted = true;
			this.themeComboBox.TabIndex = 13;
			this.themeComboBox.SelectedIndexChanged += new System.EventHandler(this.ThemeComboBox_SelectedIndexChanged);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(322, 416);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(77, 24);
			this.cancelButton.TabIndex = 12;
			this.cancelButton.Text = "Cancel";
			// 
			// manageThemeButton
			// 
			this.manageThemeButton.Location = new System.Drawing.Point(160, 416);
			this.manageThemeButton.Name = "manageThemeButton";
			this.manageThemeButton.Size = new System.Drawing.Size(77, 24);
			this.manageThemeButton.TabIndex = 11;
			this.manageThemeButton.Text = "Manage";
			this.manageThemeButton.Click += new System.EventHandler(this.ManageThemeButton_Click);
			// 
			// saveThemeButton
			// 
			this.saveThemeButton.Enabled = false;
			this.saveThemeButton.Location = new System.Drawing.Point(79, 416);
			this.saveThemeButton.Name = "saveThemeButton";
			this.saveThemeButton.Size = new System.Drawing.Size(77, 24);
			this.saveThemeButton.TabIndex = 10;
			this.saveThemeButton.Text = "Save";
			this.saveThemeButton.Click += new System.EventHandler(this.SaveThemeButton_Click);
			// 
			// manageReserveButton
			// 
			this.manageReserveButton.Enabled = false;
			this.manageReserveButton.Location = new System.Drawing.Point(358, 17);
			this.manageReserveButton.Name = "manageReserveButton";
			this.manageReserveButton.Size = new System.Drawing.Size(42, 17);
			this.manageReserveButton.TabIndex = 9;
			this.manageReserveButton.Text = "MR";
			this.manageReserveButton.Visible = false;
			this.manageReserveButton.Click += new System.EventHandler(this.ManageReserveButton_Click);
			// 
			// saveReserveButton
			// 
			this.saveReserveButton.Enabled = false;
			this.saveReserveButton.Location = new System.Drawing.Point(310, 17);
			this.saveReserveButton.Name = "saveReserveButton";
			this.saveReserveButton.Size = new System.Drawing.Size(42, 17);
			this.saveReserveButton.TabIndex = 8;
			this.saveReserveButton.Text = "SR";
			this.saveReserveButton.Visible = false;
			this.saveReserveButton.Click += new System.EventHandler(this.SaveReserveButton_Click);
			// 
			// ThemeFormBaseEx
			// 
			this.AcceptButton = this.OKButton;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(469, 457);
			this.Controls.Add(this.OKButton);
			this.Controls.Add(this.themesLabel);
			this.Controls.Add(this.themeComboBox);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.manageThemeButton);
			this.Controls.Add(this.saveThemeButton);
			this.Controls.Add(this.manageReserveButton);
			this.Controls.Add(this.saveReserveButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ThemeFormBaseEx";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "ThemeFormBaseEx";
			this.Shown += new System.EventHandler(this.ThemeFormBaseEx_Shown);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ThemeFormBaseEx_FormClosed);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
