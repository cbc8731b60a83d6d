/*
 * Runs a modal dialog that saves a new set of report options under a name, and lets the user
 * delete or rename saved sets. Launch works on a deep clone of the caller's collection, so
 * deletes, renames and replace choices touch only the clone while the dialog is open. After it
 * closes, RemoveDeletedItems copies the clone's changes back into the caller's collection. On OK,
 * Launch then appends the new options under the trimmed name. The flags m_loading and
 * m_renamingTheme stop the list's selection handler from overwriting the name box during load,
 * delete and rename.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;

namespace Rallato.ReportBase
{
	public class SaveCurrentOptionsForm : Form
	{
		private System.Windows.Forms.TextBox editBoxRename;
		private UltraButton buttonCancel;
		private UltraButton buttonOK;
		private UltraTextEditor textEditOptionName;
		private Infragistics.Win.Misc.UltraLabel ultraLabel2;
		private System.Windows.Forms.ListBox listBoxOptions;
		private Infragistics.Win.Misc.UltraLabel ultraLabel1;
		/// <summary>
		/// Deep clone of the caller's collection that the dialog edits; the caller's collection
		/// changes only when Launch reconciles after close.
		/// </summary>
		private SaveOptionsCollection m_displayCollection = null;
		private string m_oldRenameString=null;
		/// <summary>
		/// Title of the options being saved when the dialog opened. It falls back to "Default" if
		/// that entry is deleted and follows it if renamed, and Launch restores it into
		/// newOptions.Title on cancel.
		/// </summary>
		private string m_selectedThemeName=null;
		/// <summary>
		/// List index to preselect in Load; -1 means no preselection.
		/// </summary>
		private int m_callingDlgSelectedIndex;
		/// <summary>
		/// Set only when OK replaces an existing entry of the same name, which makes Launch return
		/// SelectOKButton instead of OK.
		/// </summary>
		private bool m_readyForOKbutton=false;

		private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.MenuItem menuItemDelete;
		private System.Windows.Forms.MenuItem menuItemRename;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public int CallingDlgSelectedIndex
		{
			set { m_callingDlgSelectedIndex = value; }
		}

		public bool ReadyForOKbutton
		{
			get { return m_readyForOKbutton; }
		}

		public SaveCurrentOptionsForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}



		/// <summary>
		/// Returns Cancel when the user cancels, and also when any exception is caught, after its
		/// stack trace is shown in a message box.
		/// </summary>
		public static ECaseOptionReturnValue Launch(ref SaveOptionsCollection currentItems, CurrentOptionsBase newOptions, int selectedItemIndex, string newOptionName)
		{
			ECaseOptionReturnValue returnValue = ECaseOptionReturnValue.Cancel;

			try
			{
				SaveCurrentOptionsForm dlg = new SaveCurrentOptionsForm();
				dlg.m_displayCollection = (SaveOptionsCollection) ((SaveOptionsCollection)currentItems).DeepClone();
				dlg.m_selectedThemeName = newOptions.Title;
				dlg.PopulateListBox();
				dlg.CallingDlgSelectedIndex = -1;
				// The list is sorted, so the preselect index is the title's position in sorted
				// order, not in the collection.
				if(dlg.m_selectedThemeName != null && dlg.listBoxOptions.Items.Contains(dlg.m_selectedThemeName))
				{
					dlg.CallingDlgSelectedIndex = dlg.listBoxOptions.Items.IndexOf(dlg.m_selectedThemeName);
				}

				dlg.textEditOptionName.Text = newOptionName;
				if (dlg.ShowDialog() == DialogResult.OK)
				{
					newOptions.Title = dlg.textEditOptionName.Text.Trim();
					// Reconciling before Add means an entry the user chose to replace, already
					// removed from the clone, is dropped from currentItems, and newOptions takes
					// its place.
					RemoveDeletedItems( ref currentItems, dlg.m_displayCollection );
					currentItems.Add(newOptions);

					if (dlg.ReadyForOKbutton)
					{
						returnValue = ECaseOptionReturnValue.SelectOKButton;
					}
					else
					{
						returnValue = ECaseOptionReturnValue.OK;
					}
				}
				else
				{
					// Deletes and renames made in the dialog are kept even on cancel; only
					// newOptions is left out, and its Title goes back to m_selectedThemeName,
					// which may now be "Default" or a new name.
					RemoveDeletedItems( ref currentItems, dlg.m_displayCollection );
					newOptions.Title = dlg.m_selectedThemeName;
					returnValue = ECaseOptionReturnValue.Cancel;
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.StackTrace, ex.Message);
			}

			return returnValue;
		}

		/// <summary>
		/// Rebuilds the list from the clone, showing null titles as empty strings. It then removes
		/// the first "Default" entry, so that entry cannot be selected, deleted or renamed here.
		/// </summary>
		private void PopulateListBox()
		{
			listBoxOptions.Items.Clear();
			foreach(CurrentOptionsBase options in m_displayCollection)
			{
				if(options.Title != null)
				{
					this.listBoxOptions.Items.Add(options.Title);
				}
				else
				{
					this.listBoxOptions.Items.Add("");
				}
			}

			listBoxOptions.Items.Remove("Default");
		}

		/// <summary>
		/// Walks currentItems backwards so RemoveAt never shifts an item not yet visited. An item
		/// is kept only if the clone holds an entry with the same title whose TitleChanged is
		/// false, and every clone entry with TitleChanged set is then appended. For example, with
		/// currentItems A, B, C and a clone holding unchanged A and D marked TitleChanged, B and C
		/// are removed and D is added.
		/// </summary>
		private static void RemoveDeletedItems(ref SaveOptionsCollection currentItems, SaveOptionsCollection displayCollection)
		{
			int loop = 0;
			bool found = false;

			for(loop = currentItems.Count-1; loop >= 0; loop--)
			{
				found = false;
				CurrentOptionsBase options = (CurrentOptionsBase) currentItems[loop];
				foreach(CurrentOptionsBase foundOptions in displayCollection)
				{
					if(foundOptions.Title == options.Title && !foundOptions.TitleChanged)
					{
						found = true;
					}
				}

				if(!found)
				{
					currentItems.RemoveAt(loop);
				}
			}

			foreach(CurrentOptionsBase optionsBaseObject in displayCollection)
			{
				if(optionsBaseObject.TitleChanged)
				{
					currentItems.Add(optionsBaseObject);
				}
			}
		}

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
			this.textEditOptionName.TabIndex = 10;
			this.textEditOptionName.Size = new System.Drawing.Size(192, 21);
			this.textEditOptionName.TextChanged += new System.EventHandler(this.textEditOptionName_TextChanged);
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

		#region Event Handlers
		/// <summary>
		/// A name that is empty after trimming leaves the dialog open. A name matching an entry
		/// asks whether to replace it; No returns focus to the name box, and Yes removes the entry
		/// from the clone so reconciliation drops the caller's copy.
		/// </summary>
		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			string optionName = null;
			bool found = false;

			CurrentOptionsBase options = null;
			optionName = textEditOptionName.Text.Trim();

			if(optionName.Length == 0)
			{
				MessageBox.Show("An Option name must be entered", StringManager.GetString("PelneroDentalSystems"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

			// The !found test stops the scan after the first match, so at most one same-named
			// entry is replaced.
			for(int loop = 0; loop < m_displayCollection.Count && !found; loop++)
			{
				options = (CurrentOptionsBase) m_displayCollection[loop];
				
				if(options.Title == optionName)
				{
					found = true;
					
					if(MessageBox.Show(optionName + " already exists. Do you want to replace it?" , StringManager.GetString("PelneroDentalSystems"),  MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
					{
						textEditOptionName.Focus();
						return;
					}

					m_displayCollection.Remove(options);
					m_readyForOKbutton = true;
				}
			}

			DialogResult = DialogResult.OK;
			Close();
		}
		#endregion

		/// <summary>
		/// While m_renamingTheme is set, Cancel only clears the flag and keeps the dialog open by
		/// resetting DialogResult to None; otherwise it closes with Cancel.
		/// </summary>
		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			if(!m_renamingTheme)
			{
				DialogResult = DialogResult.Cancel;
				Close();
			}
			else
			{
				m_renamingTheme = false;
				DialogResult = DialogResult.None;
			}
		}

		/// <summary>
		/// m_renamingTheme is held while the list is rebuilt so SelectedIndexChanged does not copy
		/// names into the name box. After a delete the same index is reselected, clamped to the
		/// shorter list; deleting index 2 of three items selects index 1.
		/// </summary>
		private void menuItemDelete_Click(object sender, System.EventArgs e)
		{
			int selectedIndex = 0;
			string itemName = null;
			CurrentOptionsBase foundOptions = null;

			if(listBoxOptions.SelectedItem != null)
			{
				selectedIndex = listBoxOptions.SelectedIndex;
				itemName = (string)listBoxOptions.SelectedItem;

				if(MessageBox.Show("Delete " + itemName + "?" , StringManager.GetString("PelneroDentalSystems"),  MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
				{
					m_renamingTheme = true;
					// The selected item is still the one being deleted here, so this checks
					// whether the theme being saved is the one going away.
					if(IsItemTheCurrentlySelectedTheme(m_selectedThemeName))
					{
						m_selectedThemeName = "Default";
					}

					if(FindOptionsByName(out foundOptions, itemName))
					{
						m_displayCollection.Remove(foundOptions);
						PopulateListBox();
					}

					if(selectedIndex >= listBoxOptions.Items.Count)
					{
						selectedIndex = listBoxOptions.Items.Count - 1;
					}
					if(selectedIndex < 0)
					{
						selectedIndex = 0;
					}

					if(listBoxOptions.Items.Count != 0)
					{
						listBoxOptions.SelectedIndex = selectedIndex;
					}

					textEditOptionName.Text = string.Empty;
					m_renamingTheme = false;
				}
				else
				{
					// Declining moves the selection down one row and stops at the last; with three
					// items, index 0 becomes 1 and index 2 stays 2.
					if(selectedIndex >= (listBoxOptions.Items.Count - 1)) 
					{
						selectedIndex = listBoxOptions.Items.Count-1;
					}
					else
					{
						selectedIndex++;
					}

					if(listBoxOptions.Items.Count != 0)
					{
						listBoxOptions.SelectedIndex = selectedIndex;
					}
				}
			}
		}

		/// <summary>
		/// Lays the hidden edit box over the selected row's rectangle inside the list box; the
		/// rename is committed or dropped in editBoxRename_Leave. OK is disabled here and is
		/// enabled again only through the name box's TextChanged handler.
		/// </summary>
		private void menuItemRename_Click(object sender, System.EventArgs e)
		{
			int selectedIndex = listBoxOptions.SelectedIndex;
			this.buttonOK.Enabled = false;
			if(selectedIndex >= 0)
			{
				m_oldRenameString = (string)listBoxOptions.SelectedItem;
				editBoxRename.Parent = listBoxOptions;
				editBoxRename.Location = (Point) listBoxOptions.GetItemRectangle(selectedIndex).Location;
				editBoxRename.Width = listBoxOptions.GetItemRectangle(selectedIndex).Width;
				editBoxRename.Text = m_oldRenameString;
				editBoxRename.SelectionStart = 0;
				editBoxRename.SelectionLength = editBoxRename.Width;
				editBoxRename.BorderStyle = BorderStyle.FixedSingle;
				editBoxRename.Enabled = true;
				editBoxRename.Visible = true;
				editBoxRename.Focus();
			}
		}

		/// <summary>
		/// Finds the first entry in the clone whose title matches exactly. On a miss it returns
		/// false and hands back a new empty CurrentOptionsBase rather than null.
		/// </summary>
		private bool FindOptionsByName(out CurrentOptionsBase foundOptions, string name)
		{
			bool returnValue = false;
			foundOptions = new CurrentOptionsBase();
			foreach(CurrentOptionsBase options in m_displayCollection)
			{
				if(options.Title == name)
				{
					foundOptions = options;
					returnValue = true;
					break;
				}
			}
			return returnValue;
		}

		/// <summary>
		/// Puts the selected name into both menu texts, and disables both items when nothing is
		/// selected or the selected title is empty.
		/// </summary>
		private void contextMenu1_Popup(object sender, System.EventArgs e)
		{
			string selectedItem = string.Empty;
			if(listBoxOptions.SelectedItem != null)
			{
				selectedItem = (string)listBoxOptions.SelectedItem;
			}

			contextMenu1.MenuItems[0].Text = "&Delete " + selectedItem;
			contextMenu1.MenuItems[1].Text = "&Rename " + selectedItem;

			if(selectedItem == "")
			{
				contextMenu1.MenuItems[0].Enabled = false;
				contextMenu1.MenuItems[1].Enabled = false;
			}
			else
			{
				contextMenu1.MenuItems[0].Enabled = true;
				contextMenu1.MenuItems[1].Enabled = true;
			}
		}

		/// <summary>
		/// If focus left for the Cancel button, the rename is dropped and the flag is set so
		/// buttonCancel_Click keeps the dialog open. Otherwise m_renamingTheme is set before any
		/// message box or focus change, so a nested Leave skips the commit branch.
		/// </summary>
		private void editBoxRename_Leave(object sender, System.EventArgs e)
		{
			CurrentOptionsBase foundOptions = null;

			int index = listBoxOptions.SelectedIndex;
			if(buttonCancel.Focused)
			{
				this.PopulateListBox();
				listBoxOptions.SelectedIndex = index;
				this.textEditOptionName.Text = String.Empty;
				editBoxRename.Enabled = false;
				editBoxRename.Visible = false;
				this.m_renamingTheme = true; // this stops the new name from getting put in the 'Options Name'
			}
			else if(!m_renamingTheme)
			{
				m_renamingTheme = true;
				string newName = editBoxRename.Text.Trim();
				editBoxRename.Text = newName;
				if(newName.Length == 0)
				{
					MessageBox.Show("You must Enter a name!" , StringManager.GetString("PelneroDentalSystems"),  MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					editBoxRename.Focus();
				}
				else
				{
					// Comparing against the current item lets an unchanged name through without a
					// duplicate warning; a clash with another entry hides the box and drops the
					// rename.
					if((newName != listBoxOptions.SelectedItem.ToString()) && FindOptionsByName(out foundOptions, newName))
					{
						MessageBox.Show(newName + " already exists." , StringManager.GetString("PelneroDentalSystems"),  MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						editBoxRename.Enabled = false;
						editBoxRename.Visible = false;
					}
					else if(FindOptionsByName(out foundOptions, (string)listBoxOptions.SelectedItem))
					{
						foundOptions.Title = newName;
						editBoxRename.Enabled = false;
						editBoxRename.Visible = false;
						PopulateListBox();

						// The theme being saved follows the rename when it was this entry, or when
						// it had no title.
						if(m_selectedThemeName == null || m_selectedThemeName.Equals(m_oldRenameString))
						{
							m_selectedThemeName = foundOptions.Title;
						}

						this.textEditOptionName.Text = String.Empty;
						this.listBoxOptions.SelectedIndex = this.listBoxOptions.Items.IndexOf(foundOptions.Title);
					}
				}

				m_renamingTheme = false;
			}
		}

		/// <summary>
		/// Copies the selected title into the name box, except during Load preselection and during
		/// delete or rename.
		/// </summary>
		private void listBoxOptions_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(!m_loading && !m_renamingTheme)
			{
				this.textEditOptionName.Text = (string)listBoxOptions.SelectedItem;
			}
		}

		/// <summary>
		/// True only while Load preselects an item, so the name passed to Launch stays in the name
		/// box.
		/// </summary>
		private bool m_loading = false;
		/// <summary>
		/// Set during delete and rename so selection changes leave the name box alone; it also
		/// tells Cancel to end a rename instead of closing.
		/// </summary>
		private bool m_renamingTheme = false;
		/// <summary>
		/// Preselects the index Launch computed, but only when it lies inside the list's range.
		/// </summary>
		private void SaveCurrentOptionsForm_Load(object sender, System.EventArgs e)
		{
			this.m_loading = true;
			if(m_callingDlgSelectedIndex >= 0 && m_callingDlgSelectedIndex < listBoxOptions.Items.Count)
			{
				listBoxOptions.SelectedIndex = m_callingDlgSelectedIndex;
			}
			this.m_loading = false;
		}

		/// <summary>
		/// Needs a selected item; the delete handler checks SelectedItem for null before calling
		/// this.
		/// </summary>
		private bool IsItemTheCurrentlySelectedTheme(string selectedThemeName)
		{
			return listBoxOptions.SelectedItem.ToString().Equals(selectedThemeName);
		}

		/// <summary>
		/// OK is enabled for any non-empty text, even whitespace only, which buttonOK_Click then
		/// rejects after trimming.
		/// </summary>
		private void textEditOptionName_TextChanged(object sender, System.EventArgs e)
		{
			if( textEditOptionName.Text.Equals("") )
			{
				buttonOK.Enabled = false;
			}
			else
			{
				buttonOK.Enabled = true;
			}
		}

		/// <summary>
		/// Enter (key value 13) moves focus to the name box, which fires the edit box's Leave
		/// handler and commits the rename.
		/// </summary>
		private void editBoxRename_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			const int ENTERKEY = 13;
			if (e.KeyValue == ENTERKEY)
			{
				this.textEditOptionName.Focus();
			}
		}
	}
}
