/*
 * Modal dialog where the user names the current option set before saving it, and can delete or
 * rename earlier saved sets. Launch works on a deep clone of the caller's collection and shows the
 * form. After the dialog closes, Launch copies deletions and renames back into the caller's
 * collection; the new set is added only on OK. The list box shows the clone's titles, except one
 * "Default" entry, and rename and delete act on the clone by title. The _loading and
 * _renamingTheme flags stop SelectedIndexChanged from overwriting the name box while the form
 * loads or the list is rebuilt.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;


namespace Rallato.RptArchitect
{
	/// <summary>
	/// Summary description for SaveCurrentOptionsForm.
	/// </summary>
	public class SaveCurrentOptionsForm : System.Windows.Forms.Form
	{
		#region Fields
		private System.Windows.Forms.TextBox editBoxRename;
		private Infragistics.Win.Misc.UltraButton buttonCancel;
		private Infragistics.Win.Misc.UltraButton buttonOK;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor textEditOptionName;
		private Infragistics.Win.Misc.UltraLabel ultraLabel2;
		private System.Windows.Forms.ListBox listBoxOptions;
		private Infragistics.Win.Misc.UltraLabel ultraLabel1;
		/// <summary>
		/// Working deep clone of the caller's collection. Every delete, rename and replace acts
		/// here until Launch syncs it back.
		/// </summary>
		private SaveOptionsCollection _displayCollection = null;
		/// <summary>
		/// Title of the row being renamed. When the rename commits, it decides whether
		/// _selectedThemeName must follow the new name.
		/// </summary>
		private string _oldRenameString;
		
		/// <summary>
		/// Title of the caller's current set. Cancel writes it back into the new options, and
		/// delete and rename keep it pointing at a title that still exists.
		/// </summary>
		private string _selectedThemeName = null;
		/// <summary>
		/// List position to preselect in Load; -1 or out of range means none. Because the list is
		/// sorted, this is the title's sorted position, not its index in the collection.
		/// </summary>
		private int _callingDlgSelectedIndex;

		/// <summary>
		/// Set only when OK replaced an existing set of the same name; Launch then returns
		/// SelectOKButton instead of OK.
		/// </summary>
		private bool _readyForOKbutton = false;
		private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.MenuItem menuItemDelete;
		private System.Windows.Forms.MenuItem menuItemRename;
		private System.ComponentModel.Container components = null;
		private bool _loading;
		/// <summary>
		/// Set while the list is rebuilt after a delete or rename, so the name box stays unchanged.
		/// A Leave with Cancel focused also sets it, so the following Cancel click only ends the
		/// rename.
		/// </summary>
		private bool _renamingTheme = false;
		#endregion
		#region Properties
		public int CallingDlgSelectedIndex 
		{ 
			set { _callingDlgSelectedIndex = value; }
		}
		public bool ReadyForOKbutton{get{return _readyForOKbutton;}}
		#endregion
		#region Methods
		public SaveCurrentOptionsForm() 
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) 
		{
			if( disposing ) 
			{
				if(components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		/// <summary>
		/// Deletions and renames made in the dialog reach currentItems whether the user picks OK or
		/// Cancel.
		/// </summary>
		public static ECaseOptionReturnValue Launch(ref SaveOptionsCollection currentItems, 
			CurrentOptionsBase newOptions, int selectedItemIndex, string newOptionName) 
		{
			ECaseOptionReturnValue retVal = ECaseOptionReturnValue.Cancel;
			try 
			{
				SaveCurrentOptionsForm optionsDlg = new SaveCurrentOptionsForm();
				// The clone lets RemoveDeletedItems compare the edited titles against the
				// untouched originals afterwards.
				optionsDlg._displayCollection = (SaveOptionsCollection) currentItems.DeepClone();
				optionsDlg._selectedThemeName = newOptions.Title;
				optionsDlg.PopulateListBox();
				optionsDlg.CallingDlgSelectedIndex = -1;
				// IndexOf runs after PopulateListBox, so it gives the sorted position. A title of
				// "Default", or one not in the list, leaves -1 and nothing is preselected.
				if((optionsDlg._selectedThemeName!=null) &&	(optionsDlg.listBoxOptions.Items.Contains(optionsDlg._selectedThemeName)))
				{
					optionsDlg.CallingDlgSelectedIndex = optionsDlg.listBoxOptions.Items.IndexOf(optionsDlg._selectedThemeName);
				}

				// Only way to initialize is set the form property
				optionsDlg.textEditOptionName.Text = newOptionName;
				//Now display the dialog
				if (optionsDlg.ShowDialog() == DialogResult.OK)
				{
					//Note: Read the dialogs text box. May have changed in ok click event
					//Set the dialog to the new set name
					newOptions.Title = optionsDlg.textEditOptionName.Text.Trim();
					//Sync up the collections
					RemoveDeletedItems(ref currentItems, optionsDlg._displayCollection);
					//We may have added a new name to the collection
					//Options with the same name should be removed in the form click event
					currentItems.Add(newOptions);
					
					//If the ok button was selected, we want to tell the calling dlg to select it
					if(optionsDlg.ReadyForOKbutton)
					{
						retVal = ECaseOptionReturnValue.SelectOKButton;
					}
					else
					{
						retVal = ECaseOptionReturnValue.OK;
					}
				}
				else 
				{
					//Note: Input currentOptionsNames is dirty at this point because of the radio button select
					//Need to clean up so they only have saved options
					RemoveDeletedItems(ref currentItems, optionsDlg._displayCollection);
					
					//Set the Dialog back to the current selected theme
					newOptions.Title = optionsDlg._selectedThemeName;
					retVal = ECaseOptionReturnValue.Cancel;
				}
			}
			catch (System.Exception ex)
			{
				// The exception is shown with its stack trace, and retVal keeps the value it had
				// at that point.
				MessageBox.Show(ex.StackTrace, ex.Message);
			}
			return retVal;
		}
		/// <summary>
		/// Null titles are listed as empty strings, so the context menu disables delete and rename
		/// for them. Remove drops only the first "Default" entry, and only from the list; the
		/// Default set stays in _displayCollection.
		/// </summary>
		private void PopulateListBox()
		{
			listBoxOptions.Items.Clear(); 
			foreach (CurrentOptionsBase baseOptions in _displayCollection)
			{
				if (baseOptions.Title != null)
				{
					listBoxOptions.Items.Add(baseOptions.Title);
				}
				else
				{
					listBoxOptions.Items.Add("");
				}
			}
			listBoxOptions.Items.Remove("Default");
		}
		/// <summary>
		/// Keeps an original only when the clone still holds a set with the same title whose
		/// TitleChanged is false, then appends every clone whose TitleChanged is set. Example:
		/// originals A, B, C; B is deleted and C renamed to D with D's flag set. A stays, B and C
		/// are removed, and clone D is added.
		/// </summary>
		private static void RemoveDeletedItems(ref SaveOptionsCollection currentItems, SaveOptionsCollection displayCollection)
		{
			int index=0;
			bool itemFound = false;
			// Remove the items that were removed from our collection
			// The collection we are editing contains only default and saved options
			// Default should not be removed.  Should only have to search 1 level deep
			// and our collection should be fairly small
			for (index = currentItems.Count - 1;index >= 0;index --) 
			{
				itemFound = false;
				CurrentOptionsBase currentItem = (CurrentOptionsBase) currentItems[index];
				foreach (CurrentOptionsBase dispItem in displayCollection)
				{
					if ((dispItem.Title == currentItem.Title) && (! dispItem.TitleChanged))
						itemFound = true;
				}
				if (! itemFound)
					currentItems.RemoveAt(index);
			}
			//Now the item titles that were editted are now the same as the current item.
			//Remove from our current collection and readd with the new name
			foreach  (CurrentOptionsBase  dispItem in displayCollection) 
			{
				if (dispItem.TitleChanged)
					currentItems.Add(dispItem);
			}
		}
		#endregion Methods
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.editBoxRename = new System.Windows.Forms.TextBox();
			this.buttonCancel = new Infragistics.Win.Misc.UltraButton();
			this.buttonOK = new Infragistics.Win.Misc.UltraButton();
			this.textEditOptionName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
			this.listBoxOptions = new System.Windows.Forms.ListBox();
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.menuItemDelete = new System.Windows.Forms.MenuItem();
			this.menuItemRename = new System.Windows.Forms.MenuItem();
			this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
			((System.ComponentModel.ISupportInitialize)(this.textEditOptionName)).BeginInit();
			this.SuspendLayout();
			// 
			// editBoxRename
			// 
			this.editBoxRename.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.editBoxRename.Enabled = false;
			this.editBoxRename.Location = new System.Drawing.Point(103, 4);
			this.editBoxRename.MaxLength = 50;
			this.editBoxRename.Name = "editBoxRename";
			this.editBoxRename.TabIndex = 13;
			this.editBoxRename.Text = "";
			this.editBoxRename.Visible = false;
			this.editBoxRename.Leave += new System.EventHandler(this.editBoxRename_Leave);
			this.editBoxRename.KeyUp += new KeyEventHandler(this.editBoxRename_KeyUp);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(115, 232);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 12;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(27, 232);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 11;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// textEditOptionName
			// 
			this.textEditOptionName.Location = new System.Drawing.Point(12, 204);
			this.textEditOptionName.Name = "textEditOptionName";
			this.textEditOptionName.Size = new System.Drawing.Size(192, 21);
			this.textEditOptionName.TabIndex = 10;
			this.textEditOptionName.TextChanged += new EventHandler(textEditOptionName_TextChanged);
			// 
			// ultraLabel2
			// 
			this.ultraLabel2.Location = new System.Drawing.Point(12, 188);
			this.ultraLabel2.Name = "ultraLabel2";
			this.ultraLabel2.Size = new System.Drawing.Size(100, 16);
			this.ultraLabel2.TabIndex = 9;
			this.ultraLabel2.Text = "Options &Name:";
			// 
			// listBoxOptions
			// 
			this.listBoxOptions.ContextMenu = this.contextMenu1;
			this.listBoxOptions.Location = new System.Drawing.Point(12, 28);
			this.listBoxOptions.Name = "listBoxOptions";
			this.listBoxOptions.Size = new System.Drawing.Size(192, 147);
			this.listBoxOptions.Sorted = true;
			this.listBoxOptions.TabIndex = 8;
			this.listBoxOptions.SelectedIndexChanged += new System.EventHandler(this.listBoxOptions_SelectedIndexChanged);
			// 
			// contextMenu1
			// 
			this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemDelete,
            this.menuItemRename});
			this.contextMenu1.Popup += new System.EventHandler(this.contextMenu1_Popup);
			// 
			// menuItemDelete
			// 
			this.menuItemDelete.Index = 0;
			this.menuItemDelete.Text = "&Delete";
			this.menuItemDelete.Click += new System.EventHandler(this.menuItemDelete_Click);
			// 
			// menuItemRename
			// 
			this.menuItemRename.Index = 1;
			this.menuItemRename.Text = "&Rename";
			this.menuItemRename.Click += new System.EventHandler(this.menuItemRename_Click);
			// 
			// ultraLabel1
			// 
			this.ultraLabel1.Location = new System.Drawing.Point(12, 12);
			this.ultraLabel1.Name = "ultraLabel1";
			this.ultraLabel1.Size = new System.Drawing.Size(72, 16);
			this.ultraLabel1.TabIndex = 7;
			this.ultraLabel1.Text = "Op&tions:";
			// 
			// SaveCurrentOptionsForm
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(216, 261);
			this.ControlBox = false;
			this.Controls.Add(this.editBoxRename);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.textEditOptionName);
			this.Controls.Add(this.ultraLabel2);
			this.Controls.Add(this.listBoxOptions);
			this.Controls.Add(this.ultraLabel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SaveCurrentOptionsForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Save Current Options";
			this.Load += new System.EventHandler(this.SaveCurrentOptionsForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.textEditOptionName)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Only the first set whose title exactly equals the trimmed name is offered for
		/// replacement.
		/// </summary>
		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			string sName = textEditOptionName.Text.Trim();
			// Whitespace-only text passes TextChanged's check and is caught here after trimming.
			if (sName.Length == 0)
			{
				MessageBox.Show("An Option name must be entered",
								StringManager.GetString("PelneroDentalSystems"),
								MessageBoxButtons.OK,
								MessageBoxIcon.Exclamation);
				return;
			}
			bool bFound = false;
			CurrentOptionsBase item = null;
			for (int i = 0; i < _displayCollection.Count && ! bFound ; i ++)
			{
				item = (CurrentOptionsBase) _displayCollection[i];
				if (item.Title == sName)
				{
					bFound = true;
					if(MessageBox.Show(sName + " already exists. Do you want to replace it?",
													StringManager.GetString("PelneroDentalSystems"),
													MessageBoxButtons.YesNo, 
													MessageBoxIcon.Exclamation)
												==DialogResult.No)
					{
						textEditOptionName.Focus();
						// Returning without setting DialogResult keeps the dialog open so another
						// name can be typed.
						return;
					}
					else
					{
						// Removing the old set from the clone makes RemoveDeletedItems drop it
						// from the caller's collection; Launch then adds the new options under the
						// same title.
						_displayCollection.Remove(item);
						_readyForOKbutton = true;
					}
				}
			}
			DialogResult = DialogResult.OK;
			Close();

		}

		/// <summary>
		/// buttonCancel's DialogResult closes the form unless this handler resets it. While
		/// _renamingTheme is set, the click only ends the rename, and None keeps the dialog open.
		/// </summary>
		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			if (!_renamingTheme)
			{
				DialogResult = DialogResult.Cancel;
				Close();
			}
			else
			{
				_renamingTheme = false;
				DialogResult = DialogResult.None;
			}
		}

		private void menuItemDelete_Click(object sender, System.EventArgs e)
		{
			if (listBoxOptions.SelectedItem!=null)
			{
				int saveIndex = listBoxOptions.SelectedIndex;
				string sName = (string)listBoxOptions.SelectedItem;
				if (MessageBox.Show(
					"Delete " + sName + "?",
					StringManager.GetString("PelneroDentalSystems"),
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Exclamation) == DialogResult.Yes)
				{
					// While the deletion is applied, this flag stops SelectedIndexChanged from
					// copying the new selection into the name box; the box is cleared below
					// instead.
					_renamingTheme = true;

					// If the deleted set is the caller's current one, Cancel will restore
					// "Default" as its title.
					if(IsItemTheCurrentlySelectedTheme(_selectedThemeName))
					{
						_selectedThemeName = "Default";
					}

					//Delete the name from the options collection
					CurrentOptionsBase options;
					if (FindOptionsByName(out options, sName))
					{
						_displayCollection.Remove(options);
						PopulateListBox();
					}
					//Clean up the listbox if empty
					if (saveIndex >= listBoxOptions.Items.Count)
						saveIndex = listBoxOptions.Items.Count - 1;
					if (saveIndex < 0)
						saveIndex = 0;
					if (listBoxOptions.Items.Count != 0)
						listBoxOptions.SelectedIndex = saveIndex;

					textEditOptionName.Text = String.Empty;
					_renamingTheme = false;
				}
				else
				{
					// Declining the delete moves the selection one row down, or keeps it on the
					// last row. Example: row 0 of 3 becomes row 1. This selection change does fill
					// the name box.
					if (saveIndex >= listBoxOptions.Items.Count - 1)
						saveIndex = listBoxOptions.Items.Count - 1;
					else
						saveIndex ++;
					if (listBoxOptions.Items.Count != 0)
						listBoxOptions.SelectedIndex = saveIndex;
				}
			}
		}

		/// <summary>
		/// OK stays disabled during the rename. Only textEditOptionName_TextChanged enables it
		/// again, when that text becomes non-empty.
		/// </summary>
		private void menuItemRename_Click(object sender, System.EventArgs e)
		{
			int saveIndex = listBoxOptions.SelectedIndex;
			
			buttonOK.Enabled = false;
            
			if (saveIndex >= 0)
			{
				_oldRenameString = (string)listBoxOptions.SelectedItem;
				//Declare a reference to the edit control that will be used to rename the item.
				editBoxRename.Parent = listBoxOptions;	// parent should be the listbox control

				// use the selected item row height to set the height of the edit box
				// force the text box to be the same location as the selected row
				editBoxRename.Location = listBoxOptions.GetItemRectangle(saveIndex).Location;
                
				//	force the text box to be the same width as the drop down
				editBoxRename.Width = listBoxOptions.GetItemRectangle(saveIndex).Width;
				editBoxRename.Text = _oldRenameString;
				editBoxRename.SelectionStart = 0;
				editBoxRename.SelectionLength = editBoxRename.Width; 
				editBoxRename.BorderStyle = BorderStyle.FixedSingle;
				editBoxRename.Enabled = true;
				editBoxRename.Visible = true;
				editBoxRename.Focus();
			}
		}
		/// <summary>
		/// Returns the first set whose title equals name exactly. On no match it returns false with
		/// a fresh CurrentOptionsBase, not null.
		/// </summary>
		private bool FindOptionsByName(out CurrentOptionsBase foundOptions, string name)
		{
			foundOptions = new CurrentOptionsBase();
			foreach (CurrentOptionsBase options in _displayCollection)
			{
				if (options.Title == name)
				{
					foundOptions = options;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Both items are disabled when nothing is selected or the selected row is an empty title.
		/// </summary>
		private void contextMenu1_Popup(object sender, System.EventArgs e)
		{
			string sName=string.Empty;
			if (listBoxOptions.SelectedItem!=null)
				sName = (string)listBoxOptions.SelectedItem;
			contextMenu1.MenuItems[0].Text = "&Delete " + sName;
			contextMenu1.MenuItems[1].Text = "&Rename " + sName;
			contextMenu1.MenuItems[0].Enabled = sName!="";
			contextMenu1.MenuItems[1].Enabled = sName!="";
		}

		private void editBoxRename_Leave(object sender, System.EventArgs e)
		{
			int saveIndex = listBoxOptions.SelectedIndex;
			// Cancel has taken focus, so the rename is discarded. The flag makes the Cancel click
			// that follows keep the dialog open.
			if(buttonCancel.Focused)
			{
				PopulateListBox();
				listBoxOptions.SelectedIndex = saveIndex;
				textEditOptionName.Text = string.Empty;
				editBoxRename.Enabled = false;
				editBoxRename.Visible = false;
				_renamingTheme = true;
			}
			else
			{
				if(!_renamingTheme)
				{
					// The flag is held during the checks so SelectedIndexChanged, raised by
					// PopulateListBox and the reselection, leaves the name box alone.
					_renamingTheme = true;
					//Verify that the name is valid
					editBoxRename.Text = editBoxRename.Text.Trim();
					if (editBoxRename.Text.Length == 0)
					{
						MessageBox.Show("You must Enter a name!", StringManager.GetString("PelneroDentalSystems"),
							MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						//Go back to edit
						editBoxRename.Focus();
					}
					else if ((editBoxRename.Text != listBoxOptions.SelectedItem.ToString()) && 
						FindOptionsByName(out CurrentOptionsBase foundOptions, editBoxRename.Text))
					{
						MessageBox.Show(editBoxRename.Text + " already exists.",
							StringManager.GetString("PelneroDentalSystems"),
							MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						editBoxRename.Enabled = false;
						editBoxRename.Visible = false;
					}
					else if (FindOptionsByName(out CurrentOptionsBase currentOptions, listBoxOptions.SelectedItem.ToString()))
					{
						currentOptions.Title = editBoxRename.Text;
						editBoxRename.Enabled = false;
						editBoxRename.Visible = false;
						PopulateListBox();
						// A null current title is also replaced by the new name.
						if (_selectedThemeName == null || _selectedThemeName.Equals(_oldRenameString))
						{
							_selectedThemeName = currentOptions.Title;
						}
						textEditOptionName.Text = string.Empty;
						listBoxOptions.SelectedIndex = listBoxOptions.Items.IndexOf(currentOptions.Title);
					}
					_renamingTheme = false;
				}
			}
		}

		/// <summary>
		/// Copies the picked title into the name box unless Load, a delete or a rename is changing
		/// the selection.
		/// </summary>
		private void listBoxOptions_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(!_loading)
			{
				if(!_renamingTheme)
				{
					textEditOptionName.Text = (string)listBoxOptions.SelectedItem;
				}
			}
		}

		private void SaveCurrentOptionsForm_Load(object sender, System.EventArgs e)
		{
			// The flag keeps the preselection from overwriting the name Launch put in the name
			// box.
			_loading = true;
			if (_callingDlgSelectedIndex >= 0 && _callingDlgSelectedIndex < listBoxOptions.Items.Count)
				listBoxOptions.SelectedIndex = _callingDlgSelectedIndex;
			_loading = false;
		}

		/// <summary>
		/// Requires a selected item; its only caller checks that first.
		/// </summary>
		private bool IsItemTheCurrentlySelectedTheme(string selectedThemeName)
		{
			return listBoxOptions.SelectedItem.ToString().Equals(selectedThemeName);
		}

		private void textEditOptionName_TextChanged(object sender, System.EventArgs e)
		{
			// The check is untrimmed, so spaces enable OK; buttonOK_Click rejects them after
			// trimming.
			if(textEditOptionName.Text.Equals(""))
			{
				buttonOK.Enabled = false;
			}
			else
			{
				buttonOK.Enabled = true;
			}
		}

		private void editBoxRename_KeyUp(object sender, KeyEventArgs e)
		{
			int enterKeyValue = (int)Keys.Enter;
			// Moving focus to the name box raises editBoxRename_Leave, which commits the rename.
			if (e.KeyValue == enterKeyValue)
			{
				//we want to go with the OK button.
				this.textEditOptionName.Focus();
			}
		}
	}
}
