using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Rallato.Common.Interfaces.Settings;

namespace Rallato.SettingsEngine.Themes
{
	/// <summary>
	/// Base form for Dialogs that display Themes 
	/// </summary>
	[Obsolete("Use ThemeEngine Instead")]
	public class ThemeFormBase : System.Windows.Forms.Form
	{
		#region Protected/Private Variables

		protected ThemeManager _themeManager ;
		#region SettingsManager Related

		protected ISettingsManager _settingsManager  =  null ;
		private bool _inApplyChangesToDialog = false ;

		/// <summary>
		/// Used by this class and it's derrived classes to revert to the user's original theme if the cancel button or X button 
		/// are clicked.  When the Cancel button etc is clicked this theme object is then applied to 
		/// the SettingsManager.
		/// </summary>
		protected ITheme _restoreDude ;

		protected ITheme _lastSelectedTheme ;
		protected bool _inPopulateList = false ;

		protected bool	_fileLockedBySomeoneElse = false ;
		protected bool	_lockedByMe = false ;

		#endregion
		#region Controls

		protected System.Windows.Forms.Button saveReserveButton ;
		protected System.Windows.Forms.Button manageReserveButton;
		protected System.Windows.Forms.Button saveThemeButton;
		protected System.Windows.Forms.Button manageThemeButton;
		protected System.Windows.Forms.Button cancelButton;
		private System.ComponentModel.IContainer components = null ;
		protected System.Windows.Forms.ComboBox themeComboBox;
		protected System.Windows.Forms.Label themesLabel;
		protected System.Windows.Forms.Button OKButton;

		#endregion

		#endregion

		#region Construction

		public ThemeFormBase() 
		{
			InitializeComponent();			// Required for Windows Form Designer support 
			DoConstructorStuff( "InvalidThemeKey", null, EThemeManagerFlavor.GlobalThemeManager )  ;			

		}

		protected override void Dispose( bool disposing ) 
		{
			if( disposing && (components != null) ) 
				components.Dispose();

			base.Dispose( disposing );

			// The theme manager is disposed after the base form, and it is skipped when
			// construction did not create it.
			if( _themeManager != null ) 
				_themeManager.Dispose();

		}

        // Used by modeless form
        public ThemeFormBase(string themeKey, Type themeType, ISettingsManager settingsManager, EThemeManagerFlavor themeFlavor)
        {
            InitializeComponent(); // Required for Windows Form Designer support 
            _settingsManager = settingsManager;
            DoConstructorStuff(themeKey, themeType, themeFlavor);

            // Load up a clone of the selected theme.
            if (settingsManager != null)
            {
                // Load the current theme into the window.
                // Defect for BSE 101505
                this.themeComboBox.SelectedIndexChanged -= new EventHandler(ThemeListCombo_SelectedIndexChanged);
                // The handler is detached so that handing a temporary current theme to the manager
                // does not fire selection logic half way through construction.
                if (settingsManager.CurrentTheme != null)
                {
                    if (settingsManager.CurrentTheme.IsTemporary())
                    {
                        _themeManager.TemporaryTheme = settingsManager.CurrentTheme;
                    }
                }
                this.themeComboBox.SelectedIndexChanged += new EventHandler(ThemeListCombo_SelectedIndexChanged);

            }

        }

		/// <summary>
		/// This is the backbone for this class.  This function should be called by other construction functions within this class!
		/// </summary>
		private void DoConstructorStuff( string themeKey, Type themeType, EThemeManagerFlavor themeFlavor )
		{
			_themeManager            = new ThemeManager( themeKey, themeType , themeFlavor );
			// Labels are built from the manager's settings string; the ampersands mark keyboard
			// access keys.
			saveThemeButton.Text	 = "S&ave " + _themeManager.GetSettingsString( true, true ) + "..." ;
			themesLabel.Text		 = "&" + _themeManager.GetSettingsString( true, true ) + ":";
			manageThemeButton.Text	 = "&Manage " + _themeManager.GetSettingsString( true, true ) + "...";

			// -------------------------------------------------------------------
			//	Things to do if we are not in design mode
			// -------------------------------------------------------------------
            if (!this.DesignMode)
            {
                // IsLocked is read as another user holding the theme file: saving and managing are
                // then disabled for the life of the form. Otherwise this form takes edit mode and
                // must end it when it closes.
                if (_themeManager.IsLocked)
                {
                    _fileLockedBySomeoneElse = true;
                    // Defect fts 92181
                    Console.WriteLine("ThemeFormBase:DoConstructorStuff() The theme file is locked ");
                }

                if (_fileLockedBySomeoneElse)
                {
                    saveReserveButton.Enabled = false;
                    manageReserveButton.Enabled = false;
                    saveThemeButton.Enabled = false;
                    manageThemeButton.Enabled = false;
                }

                if (_themeManager.IsLocked)
                    _lockedByMe = false;
                else
                {
                    _themeManager.TryEnterEditMode();
                    _lockedByMe = true;
                }
                
            }

            // Move this so if we are launched modless for our live form the restore dude is set.
            if (_settingsManager != null)
            {
                // Captured here as well so a form shown modelessly already has a theme to restore
                // on cancel.
                _restoreDude = _settingsManager.CurrentTheme;
            }
            //-------------------------------------------------------------------
            themeComboBox.SelectedIndexChanged += new EventHandler(ThemeListCombo_SelectedIndexChanged);

		}

		/// <summary>
		/// Function should be called after the derrived form calls its intialize component function
		/// </summary>
		protected void DoExtraContructionStuff()
		{	
			// Must run after the derived form has built its controls, because filling the list
			// applies the selected theme to the dialog through the overrides.
			if(!DesignMode)
			{	
				PopulateListControl( GetStartupTheme() ) ;
                //  Something is not loaded yet.  for 103700.
                if (_settingsManager != null && _restoreDude == null)
                {
                    // The settings manager may have had no current theme when the constructor ran,
                    // so the restore theme is taken again once the list is filled.
                    _restoreDude = _settingsManager.CurrentTheme;
                }
			}
		}

		#endregion
		#region Form Control Functions
		/// <summary>
		/// Populate the list control with the themes from the manager
		/// </summary>
		private void PopulateListControl( ITheme defaultSelection )
		{
			_inPopulateList = true ;
			// Okay here is where we put in our working theme if the SettingsManager has given us
			// a current theme.
			if ( defaultSelection == null )
			{
				// With no startup theme, the current selection is kept across the reload.
				if ( themeComboBox.SelectedItem != null )
					defaultSelection = (ITheme) themeComboBox.SelectedItem ;
			}

			// Load the list control.
			themeComboBox.Items.Clear( ) ;
			themeComboBox.DisplayMember = "ThemeName";
			foreach( ITheme themeItem in _themeManager.Themes )
			{				
				// Themes with an empty name are left out, because they would show as blank rows.
				if( themeItem.ThemeName.Length > 0 )
				{
					themeComboBox.Items.Add( themeItem );
				}
			}

			// If there was something is the input selection then add it as a item in the control.	
            if (defaultSelection != null)
            {
                // The startup theme may be a working or deleted copy that is not among the
                // manager's saved themes; such a theme is added with a suffix so the user can see
                // its state.
                bool found = false;
                foreach (ITheme item in _themeManager.Themes)
                {
                    if (item.ThemeName == defaultSelection.ThemeName)
                    {
                        found = true;
                        break;
                    }
                }
                if (!found && defaultSelection != null && defaultSelection.ThemeName != null)       // 0 length displays blank and 0 length not overridden by default at end of this function
                {
                    if (defaultSelection.ThemeName.Length <= 0)
                    {
                        defaultSelection.ThemeName = GetDefaultName();
                    }

                    if (defaultSelection.ThemeType == EThemeType.Temporary)
                    {
                        if (!defaultSelection.ThemeName.EndsWith("[Modified]"))
                            defaultSelection.ThemeName += "[Modified]";
                    }
                    if (defaultSelection.ThemeType == EThemeType.Deleted)
                    {
                        if (!defaultSelection.ThemeName.EndsWith("[Deleted]"))
                            defaultSelection.ThemeName += "[Deleted]";
                    }
                    themeComboBox.Items.Add(defaultSelection);
                }
            }

			if( themeComboBox.Items.Count > 0 )
			{
				// Select the previously selected theme.  Not the copy but
				// the actual object.
				if ( defaultSelection != null )
				{
					// Matching is by name, so the instance from the manager list is selected
					// instead of the object passed in. Because the combo is sorted, falling back
					// to index 0 means the alphabetically first theme.
					foreach( ITheme theme in themeComboBox.Items)
					{
						if( theme.ThemeName == defaultSelection.ThemeName && theme.ThemeName.Length > 0 )
						{
							themeComboBox.SelectedItem = theme ;
							break ;
						}
					}
				}
				if ( themeComboBox.SelectedIndex == -1 )
					themeComboBox.SelectedIndex = 0 ;
			}

			_inPopulateList = false ;

		}

		private void ThemeFormBase_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
            themeComboBox.SelectedIndexChanged -= new EventHandler(ThemeListCombo_SelectedIndexChanged);
            // on a cancel close set the theme back to what it was when we started this window.
			if ( DialogResult == System.Windows.Forms.DialogResult.Abort || DialogResult == System.Windows.Forms.DialogResult.Cancel ) 
            {
                // 103700 restoreDude was holding a default theme after changing to themes with deleted backgrounds.  Since the 
                // 103057 fix bellow was floding into this there was a problem if the title of the theme was blank.

                if (_restoreDude == null && _settingsManager != null)
                {
                    // With no restore theme recorded, the settings manager's default is used, then
                    // its current theme.
                    _restoreDude = _settingsManager.GetDefaultTheme();
                    if (_restoreDude == null)
                    {
                        _restoreDude = _settingsManager.CurrentTheme;
                    }

                    if(_restoreDude != null )
                        ApplyThemeToSettingManager(_restoreDude);
                }
                else if ( _restoreDude != null )
                {
                    ITheme foundTheme = null;
                    int foundItemIndex = themeComboBox.FindStringExact(_restoreDude.ThemeName);
                    if (foundItemIndex >= 0)
                    {
                        foundTheme = (ITheme)themeComboBox.Items[foundItemIndex];
                    }
                    // in the case of 103700 restore dude had a empty string name of default so it would not be found
                    // and the controls current theme is set to the default name.
                    if (foundTheme == null)
                    {
                        _restoreDude.ThemeName = GetDefaultName();
                        if (_restoreDude.ThemeType != EThemeType.TemporaryDeletedFromDefault)
                        {
                            _restoreDude.ThemeType = EThemeType.Temporary;
                        }
                    }
                    ApplyThemeToSettingManager(_restoreDude);
                }
            }

			// Edit mode is ended only by the form that entered it, so another user's lock is never
			// released from here.
			if ( _lockedByMe )
			{
				_lockedByMe = false ;
				_themeManager.EndEditMode( ) ;
			}

		}
		#endregion
		#region Theme Editing functionality
		/// <summary>
		/// This virtual function needs to be overridden to get the current theme from the dialog
		/// </summary>
		protected virtual void GetThemeFromDialog( ref ITheme theme )
		{
			// Derived forms must override both this method and ApplyThemeToDialog; the base
			// versions throw on every call.
			throw new Exception( "You must override the virtual functions GetThemeFromDialog() and ApplyThemeToDialog()" ) ;
		}

		/// <summary>
		/// This virtual function needs to be overridden to apply the theme to the dialog
		/// </summary>
		protected virtual void ApplyThemeToDialog( ITheme theme )
		{
			throw new Exception( "You must override the virtual functions GetThemeFromDialog() and ApplyThemeToDialog()" ) ;
		}
		public void SetThemeModifiedBit()
		{
			string themeName = string.Empty ;

			// Set while a theme is being pushed into the controls; their change events call back
			// here, and without this guard merely selecting a saved theme would mark it as
			// modified.
			if ( _inApplyChangesToDialog )
				return ;

			ITheme workingCopy = (ITheme) themeComboBox.SelectedItem ;
			ITheme loopVar = workingCopy ;
			if ( loopVar != null )
				themeName = loopVar.ThemeName ;


			if ( workingCopy == null || workingCopy.ThemeType != EThemeType.Temporary )
			{
				// Any other selection (or none) is left untouched: a fresh instance of the
				// manager's theme type is built instead, so the type must have a public
				// parameterless constructor. A name such as "Ocean" becomes "Ocean[Modified]"; a
				// name that already ends in the suffix is not doubled.
				loopVar = (ITheme) System.Activator.CreateInstance( _themeManager.ThemeType ) ;
				if ( workingCopy != null )
				{
					if (  ! workingCopy.ThemeName.EndsWith(  "[Modified]" ) )
					{
						loopVar.ThemeName = workingCopy.ThemeName + "[Modified]";
					}
					else
					{
						loopVar.ThemeName = workingCopy.ThemeName ;
					}
					themeName = loopVar.ThemeName ;
				}
				else
				{
					loopVar.ThemeName = GetDefaultName();
					themeName = loopVar.ThemeName ;
				}

			}

			// The override may fill in or replace the instance passed by ref, so the name and type
			// are written back afterwards rather than trusted from the override.
			GetThemeFromDialog( ref loopVar ) ;

			loopVar.ThemeName = themeName ;
			loopVar.ThemeType = EThemeType.Temporary ;

			// A theme that was already Temporary is edited in place and is already in the list, so
			// only a newly built copy needs adding.
			if ( workingCopy == null || workingCopy.ThemeType != EThemeType.Temporary )
			{
				// Remove all previous working copys
				if ( _themeManager.TemporaryTheme != null )
				{
					// Walking backwards keeps the remaining indexes valid while items are removed,
					// so at most one Temporary entry remains in the list.
					int cnt = 0 ;
					ITheme theme = null ;
					for( cnt = themeComboBox.Items.Count - 1; cnt >= 0; cnt -- )
					{
						theme = (ITheme) themeComboBox.Items[ cnt ] ;
						if ( theme.ThemeType == EThemeType.Temporary )
						{
							themeComboBox.Items.Remove( theme ) ;
						}
					}
				}

				if ( loopVar.ThemeName.Length <= 0 )
				{
					loopVar.ThemeName = GetDefaultName();
				}

				themeComboBox.Items.Add( loopVar ) ;
				// The handler is detached so that selecting the new working copy does not prompt
				// to save or re-apply the theme to the dialog.
				themeComboBox.SelectedIndexChanged -= new EventHandler(ThemeListCombo_SelectedIndexChanged);
				themeComboBox.SelectedItem = loopVar ;
				themeComboBox.SelectedIndexChanged += new EventHandler(ThemeListCombo_SelectedIndexChanged);
			}			
			// Just store the temporary theme.
			_themeManager.TemporaryTheme = loopVar ;
			if(_settingsManager != null)
			{
                //Defect 101520
                _settingsManager.CurrentTheme = (ITheme)loopVar;
			}
            // Any edit enables saving again, unless another user holds the lock.
            if (!_fileLockedBySomeoneElse)
            {
                saveThemeButton.Enabled = true;
                saveReserveButton.Enabled = true;
            }
		}


		#endregion
		#region Form Event Handlers

		/// <summary>
		/// Called in response to a theme being selected from the combo box list
		/// </summary>
		protected void ThemeListCombo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Selection did not change so return
			ITheme theme = (ITheme) themeComboBox.SelectedItem ;
			// Compared by reference: a different object with the same name still counts as a new
			// selection.
			if ( theme == _lastSelectedTheme )
				return ;

			// Leaving an unsaved working copy asks first. During list population the selection is
			// changed by code, so no prompt is shown.
			if ( _lastSelectedTheme != null && _lastSelectedTheme.ThemeType == EThemeType.Temporary && !_inPopulateList )
			{
				if ( PromptToSave( ) == System.Windows.Forms.DialogResult.Cancel )
				{
					// Cancel puts the old selection back with the handler detached, so restoring
					// it does not run this method again.
					themeComboBox.SelectedIndexChanged -= new EventHandler(ThemeListCombo_SelectedIndexChanged);
					themeComboBox.SelectedItem = _lastSelectedTheme ;
					themeComboBox.SelectedIndexChanged += new EventHandler(ThemeListCombo_SelectedIndexChanged);
					return ;
				}
			}

			if ( theme != null )
			{
				_inApplyChangesToDialog = true ;
				ApplyThemeToDialog( theme ) ;
				_inApplyChangesToDialog = false ;
			}

			if (  _fileLockedBySomeoneElse || theme == null || theme.ThemeType != EThemeType.Temporary )
			{
				saveThemeButton.Enabled = false ;
				saveReserveButton.Enabled = false ;
			}
			else
			{
				saveThemeButton.Enabled = true ;
				saveReserveButton.Enabled = true ;
			}

			if ( theme != null )
			{
				ApplyThemeToSettingManager( theme ) ;
			}

			_lastSelectedTheme = theme ;

		}

		/// <summary>
		/// If the theme is modified this will promt the user to save the theme.  
		/// </summary>
		protected System.Windows.Forms.DialogResult PromptToSave( )
		{
			System.Windows.Forms.DialogResult result ;

			// When another user holds the lock, only OK or Cancel is offered, so the result is
			// never Yes and nothing is saved below.
			if ( _fileLockedBySomeoneElse )
			{
				result = MessageBox.Show( String.Format( "The current {0} has not been saved, select OK to continue and lose the current button set, or Cancel to return to the previous dialog box without making any changes.",
					_themeManager.GetSettingsString( false,true ) ),
					"Pelnero Dental Systems",
					System.Windows.Forms.MessageBoxButtons.OKCancel,
					System.Windows.Forms.MessageBoxIcon.Question ) ;
			}
			else
			{
				result = MessageBox.Show( string.Format( "The current {0} has not been saved.  Save Changes?", 
					_themeManager.GetSettingsString( false , false ) ),
					"Pelnero Dental Systems",
					System.Windows.Forms.MessageBoxButtons.YesNoCancel,
					System.Windows.Forms.MessageBoxIcon.Question ) ;
			}

			// Any result other than Cancel is returned and lets the selection change go ahead; the
			// working copy is then lost unless it was saved.
			if ( result == System.Windows.Forms.DialogResult.Yes )
			{
				if ( IsThemeValid( ) )
				{
					HandleSavedClick( false ) ;
				}
				else
				{
					result = System.Windows.Forms.DialogResult.Cancel ;
				}
			}
			return result ;
		}

		protected virtual bool IsThemeValid( )
		{
			return true ;
		}


		/// <summary>
		/// Called when the user clicks the save button
		/// </summary>
		private void SaveSharedBtn_Click(object sender, System.EventArgs e)
		{
			// The reserve save below calls HandleSavedClick directly, without this IsThemeValid
			// check.
			if ( IsThemeValid( ) )
			{
				HandleSavedClick( false ) ;
			}
		}

		/// <summary>
		/// Called when the theme was applied to a user reserved record
		/// </summary>
		private void SaveReserveBtn_Click(object sender, System.EventArgs e)
		{
			HandleSavedClick( true ) ;
		}

		/// <summary>
		/// Here is where they decide what to do with the saved button
		/// </summary>
		private void HandleSavedClick( bool saveAsReserved )
		{
			ITheme selectedTheme = (ITheme) themeComboBox.SelectedItem ;
			// If no temporary theme then set the temporary theme to the selected Theme
			if ( _themeManager.TemporaryTheme == null )
			{
				_themeManager.TemporaryTheme = (ITheme) themeComboBox.SelectedItem ;
			}
			if(selectedTheme == null)
			{
				selectedTheme = _themeManager.TemporaryTheme;
			}
			// A TemporaryDeletedFromDefault working copy gives way to the theme the user has
			// actually selected.
			if ( _themeManager.TemporaryTheme != null && _themeManager.TemporaryTheme != selectedTheme && _themeManager.TemporaryTheme.ThemeType == EThemeType.TemporaryDeletedFromDefault )
			{
				_themeManager.TemporaryTheme = selectedTheme ;

			}
			// If the user picks save or cancel from the prompt then this would not be set to a valid theme and
			// cause an invlaid cast later on.
			_themeManager.PreviouslySelected = selectedTheme ;


			// Launch the dialog
			SaveThemeForm.Launch( _themeManager, saveAsReserved, this ) ;

			// Repopulate the combo box list after the dialog has been closed
			themeComboBox.SelectedIndexChanged -= new EventHandler(ThemeListCombo_SelectedIndexChanged) ;
			// Refilled with the handler detached, so reloading the list does not prompt or apply
			// themes again.
			PopulateListControl( _themeManager.PreviouslySelected );
			themeComboBox.SelectedIndexChanged += new EventHandler(ThemeListCombo_SelectedIndexChanged) ;

			// Make sure that the control's settings manager has the correct current
			// theme.
			if ( _settingsManager != null )
				_settingsManager.CurrentTheme = (ITheme)themeComboBox.SelectedItem ;
			
            // This cast expects the refilled list to have a selected item; an empty list leaves
            // SelectedItem null.
            if ( ((ITheme) themeComboBox.SelectedItem).ThemeType != EThemeType.Temporary )
			{
                saveThemeButton.Enabled = false;
                saveReserveButton.Enabled = false;
			}

		}

		/// <summary>
		/// Called when the user clicks the manage button
		/// </summary>
		private void ManageSharedBtn_Click(object sender, System.EventArgs e)
		{
			HandleManagedClick( false ) ;
		}

		/// <summary>
		/// Called when the theme is changed on a user reserved entry
		/// </summary>
		private void ManageReserveBtn_Click(object sender, System.EventArgs e)
		{
			HandleManagedClick( true ) ;
		}

		/// <summary>
		/// Same thing as HandleSavedClick but launches the manage dialog instead ;-)
		/// </summary>
		private void HandleManagedClick( bool isReserved )
		{
			_themeManager.PreviouslySelected = (ITheme) themeComboBox.SelectedItem ;

			// Launch the dialog
			ManageThemesForm.Launch( _themeManager, isReserved, this ) ;

			// Repopulate the combo box list after the dialog has been closed
			PopulateListControl( _themeManager.PreviouslySelected );
			// The manage dialog can rename or delete themes, so the save buttons are set again
			// from the type of the theme now selected.
			if ( ((ITheme) themeComboBox.SelectedItem).ThemeType != EThemeType.Temporary )
			{
                saveThemeButton.Enabled = false;
                saveReserveButton.Enabled = false;
			}
            else // VSTS Bug 66166
            {
                saveThemeButton.Enabled = true;
                saveReserveButton.Enabled = true;
            }
		}
		#endregion
		#region SettingsManager Support

		// -----------------------------------------------------------------
		// SettingsManager Related Stuff
		//------------------------------------------------------------------
		public virtual void ApplyThemeToSettingManager( ITheme theme )
		{
			// Null themes and a missing settings manager are ignored quietly.
			if ( _settingsManager != null && theme != null)
			{				
				_settingsManager.CurrentTheme = theme;				
			}
		}

        //Defect 101476
        public ThemeManager Manager
        {
            get
            {
                return _themeManager;
            }
        }

		public virtual ITheme GetStartupTheme()
		{
			if ( _settingsManager != null )
				return _settingsManager.CurrentTheme ;
			
			return null ;
		}
		/// <summary>
		///This is called to get the currently selected theme from the themeCombo box. The ITheme returned
		/// is added when the PopulateListControl is called this calls the themeManager and looks for the theme
		/// if it is a TemporaryFromDefault or TemporaryNewTheme.
		/// </summary>
		/// <returns></returns>
		public ITheme GetSelectedThemeFromCombo()
		{
			return (ITheme)themeComboBox.SelectedItem;
		}

		/// <summary>
		/// Counter to above method set directly into the combobox.
		/// </summary>
		public void SetSelectedThemeFromCombo()
		{
			// Lets a caller that set the combo selection directly record it, so the next selection
			// change compares against it.
			_lastSelectedTheme = (ITheme) themeComboBox.SelectedItem ;
		}

		/// <summary>
		/// This is used if a rename or something ocurs with the current theme
		/// </summary>
		/// <param name="it"></param>
		public  void ChangeSelectedThemePieces( ITheme it )
		{
            (themeComboBox.SelectedItem as ITheme).ThemeName = it.ThemeName;
            (themeComboBox.SelectedItem as ITheme).ThemeType = it.ThemeType;
            // Updates the selected object in place; the combo box needs a selected item, or the
            // cast yields null.
            themeComboBox.Text = it.ThemeName;
		}

		/// <summary>
		/// Find out what our default name is
		/// </summary>
		/// <returns></returns>
		private string GetDefaultName( )
		{
			// The fallback names end in a space. The type check compares the full type name as a
			// string, so renaming or moving that class changes which name is chosen.
			string retVal = "Default ";

			if ( _themeManager.TemporaryTheme != null )
			{
				if ( _settingsManager != null )
				{
					retVal = _settingsManager.GetDefaultThemeName( ) ;
				}
				else if ( _themeManager.TemporaryTheme.GetType().ToString( ) == "Rallato.Shared.Settings.Chart.XMLDisplayTheme" )
				{
					retVal = "Blue Haven [Default] " ;
				}
				else if ( _themeManager.ThemeFlavor == EThemeManagerFlavor.ToolbarTheme )
				{
					retVal = "Blue Haven - Contrast [Default] " ;
				}
			}

			return retVal ;
		}
        //defect 101476
        public ISettingsManager SettingsManager
        {
            get { return _settingsManager; }
        }
		#endregion

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.saveReserveButton = new System.Windows.Forms.Button();
			this.manageReserveButton = new System.Windows.Forms.Button();
			this.saveThemeButton = new System.Windows.Forms.Button();
			this.manageThemeButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.themeComboBox = new System.Windows.Forms.ComboBox();
			this.themesLabel = new System.Windows.Forms.Label();
			this.OKButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// saveReserveButton
			// 
			this.saveReserveButton.Enabled = false;
			this.saveReserveButton.Location = new System.Drawing.Point(243, 3);
			this.saveReserveButton.Name = "saveReserveButton";
			this.saveReserveButton.Size = new System.Drawing.Size(42, 17);
			this.saveReserveButton.TabIndex = 0;
			this.saveReserveButton.Text = "SR";
			this.saveReserveButton.Visible = false;
			this.saveReserveButton.Click += new System.EventHandler(this.SaveReserveBtn_Click);
			// 
			// manageReserveButton
			// 
			this.manageReserveButton.Enabled = false;
			this.manageReserveButton.Location = new System.Drawing.Point(291, 3);
			this.manageReserveButton.Name = "manageReserveButton";
			this.manageReserveButton.Size = new System.Drawing.Size(42, 17);
			this.manageReserveButton.TabIndex = 1;
			this.manageReserveButton.Text = "MR";
			this.manageReserveButton.Visible = false;
			this.manageReserveButton.Click += new System.EventHandler(this.ManageReserveBtn_Click);
			// 
			// saveThemeButton
			// 
			this.saveThemeButton.Enabled = false;
			this.saveThemeButton.Location = new System.Drawing.Point(12, 402);
			this.saveThemeButton.Name = "saveThemeButton";
			this.saveThemeButton.Size = new System.Drawing.Size(77, 24);
			this.saveThemeButton.TabIndex = 2;
			this.saveThemeButton.Text = "Save";
			this.saveThemeButton.Click += new System.EventHandler(this.SaveSharedBtn_Click);
			// 
			// manageThemeButton
			// 
			this.manageThemeButton.Location = new System.Drawing.Point(93, 402);
			this.manageThemeButton.Name = "manageThemeButton";
			this.manageThemeButton.Size = new System.Drawing.Size(77, 24);
			this.manageThemeButton.TabIndex = 3;
			this.manageThemeButton.Text = "Manage";
			this.manageThemeButton.Click += new System.EventHandler(this.ManageSharedBtn_Click);
			//
			// cancelButton
			//
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(255, 402);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(77, 24);
			this.cancelButton.TabIndex = 4;
			this.cancelButton.Text = "Cancel";
			// 
			// themeComboBox
			// 
			this.themeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.themeComboBox.FormattingEnabled = true;
			this.themeComboBox.Location = new System.Drawing.Point(5, 27);
			this.themeComboBox.Name = "themeComboBox";
			this.themeComboBox.Size = new System.Drawing.Size(178, 21);
			this.themeComboBox.Sorted = true;
			this.themeComboBox.TabIndex = 5;
			this.themeComboBox.SelectedIndexChanged += new System.EventHandler(this.ThemeListCombo_SelectedIndexChanged);
			// 
			// themesLabel
			// 
			this.themesLabel.AutoSize = true;
			this.themesLabel.Location = new System.Drawing.Point(2, 5);
			this.themesLabel.Name = "themesLabel";
			this.themesLabel.Size = new System.Drawing.Size(73, 13);
			this.themesLabel.TabIndex = 6;
			this.themesLabel.Text = "Select Theme";
			// 
			// OKButton
			// 
			this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OKButton.Location = new System.Drawing.Point(174, 402);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(77, 24);
			this.OKButton.TabIndex = 7;
			this.OKButton.Text = "OK";
			// 
			// ThemeFormBase
			// 
			this.AcceptButton = this.OKButton;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(338, 425);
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
			this.Name = "ThemeFormBase";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "ThemeFormBase";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ThemeFormBase_FormClosed);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

	}
}
