using System;
using System.Collections.Generic;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinDock;
using System.Windows.Forms;
using Infragistics.Win.Misc;

namespace Rallato.SettingsEngine.Layouts
{
	/// <summary>
	/// Summary description for SaveLayoutForm.
	/// </summary>
	class SaveLayoutForm : System.Windows.Forms.Form
	{
		private const string PELNERO_DENTAL_SYSTEMS = "Pelnero Dental Systems";
		private Infragistics.Win.Misc.UltraLabel ultraLabel1;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor layoutNameEditor;
		private bool	renamingTheme;
		private Infragistics.Win.Misc.UltraButton okButton;
		private Infragistics.Win.Misc.UltraButton cancelButton;
		private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.MenuItem deleteMenuItem;
		private System.Windows.Forms.MenuItem renameMenuItem;
		private System.Windows.Forms.ListBox layoutListBox;
		private System.Windows.Forms.TextBox renameEditBox;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.CheckBox checkBox1;
		private LayoutManager m_manager;

		/// <summary>

		/// Required designer variable.

		/// </summary>

		private System.ComponentModel.Container components = null;


		//////////////////////////////////////////////////////////////////////////

		private SaveLayoutForm()
		{
			// Required for Windows Form Designer support
			InitializeComponent();
		}

		//////////////////////////////////////////////////////////////////////////

		public static void Launch(LayoutManager manager)
		{
			SaveLayoutForm form = new SaveLayoutForm();
			form.m_manager = manager;
			form.PopulateListBox();
			form.ShowDialog();
		}

		//////////////////////////////////////////////////////////////////////////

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


		//////////////////////////////////////////////////////////////////////////

		#region Windows Form Designer generated code

		/// <summary>

		/// Required method for Designer support - do not modify

		/// the contents of this method with the code editor.

		/// </summary>

		private void InitializeComponent()
		{
			this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
			this.layoutNameEditor = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.okButton = new Infragistics.Win.Misc.UltraButton();
			this.cancelButton = new Infragistics.Win.Misc.UltraButton();
			this.layoutListBox = new System.Windows.Forms.ListBox();
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.deleteMenuItem = new System.Windows.Forms.MenuItem();
			this.renameMenuItem = new System.Windows.Forms.MenuItem();
			this.renameEditBox = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			((System.ComponentModel.ISupportInitialize)(this.layoutNameEditor)).BeginInit();
			this.SuspendLayout();
			// 
			// ultraLabel1
			// 
			this.ultraLabel1.Location = new System.Drawing.Point(8, 199);
			this.ultraLabel1.Name = "ultraLabel1";
			this.ultraLabel1.Size = new System.Drawing.Size(100, 16);
			this.ultraLabel1.TabIndex = 0;
			this.ultraLabel1.Text = "Layout &Name:";
			// 
			// layoutNameEditor
			// 
			this.layoutNameEditor.Location = new System.Drawing.Point(8, 215);
			this.layoutNameEditor.MaxLength = 30;
			this.layoutNameEditor.Name = "layoutNameEditor";
			this.layoutNameEditor.Size = new System.Drawing.Size(192, 21);
			this.layoutNameEditor.TabIndex = 1;
			this.layoutNameEditor.TextChanged += new System.EventHandler(this.layoutNameEditor_TextChanged);
			// 
			// okButton
			// 
			this.okButton.Location = new System.Drawing.Point(48, 260);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 3;
			this.okButton.Text = "OK";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(128, 260);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 4;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// layoutListBox
			// 
			this.layoutListBox.ContextMenu = this.contextMenu1;
			this.layoutListBox.Location = new System.Drawing.Point(8, 24);
			this.layoutListBox.Name = "layoutListBox";
			this.layoutListBox.Size = new System.Drawing.Size(192, 173);
			this.layoutListBox.Sorted = true;
			this.layoutListBox.TabIndex = 6;
			this.layoutListBox.UseTabStops = false;
			this.layoutListBox.SelectedIndexChanged += new System.EventHandler(this.layoutListBox_SelectedIndexChanged);
			// 
			// contextMenu1
			// 
			this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.deleteMenuItem,
            this.renameMenuItem});
			this.contextMenu1.Popup += new System.EventHandler(this.contextMenu1_Popup);
			// 
			// deleteMenuItem
			// 
			this.deleteMenuItem.Index = 0;
			this.deleteMenuItem.Text = "&Delete";
			this.deleteMenuItem.Click += new System.EventHandler(this.deleteMenuItem_Click);
			// 
			// renameMenuItem
			// 
			this.renameMenuItem.Index = 1;
			this.renameMenuItem.Text = "&Rename";
			this.renameMenuItem.Click += new System.EventHandler(this.renameMenuItem_Click);
			// 
			// renameEditBox
			// 
			this.renameEditBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.renameEditBox.Enabled = false;
			this.renameEditBox.Location = new System.Drawing.Point(88, 8);
			this.renameEditBox.MaxLength = 30;
			this.renameEditBox.Name = "renameEditBox";
			this.renameEditBox.Size = new System.Drawing.Size(72, 20);
			this.renameEditBox.TabIndex = 7;
			this.renameEditBox.TabStop = false;
			this.renameEditBox.Visible = false;
			this.renameEditBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.renameEditBox_KeyUp);
			this.renameEditBox.Leave += new System.EventHandler(this.renameEditBox_Leave);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(64, 16);
			this.label1.TabIndex = 5;
			this.label1.Text = "&Layouts:";
			// 
			// checkBox1
			// 
			this.checkBox1.AutoSize = true;
			this.checkBox1.Location = new System.Drawing.Point(8, 239);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new System.Drawing.Size(152, 17);
			this.checkBox1.TabIndex = 8;
			this.checkBox1.Text = "Save Toolbars with Layout";
			this.checkBox1.UseVisualStyleBackColor = true;
			// 
			// SaveLayoutForm
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(210, 288);
			this.ControlBox = false;
			this.Controls.Add(this.checkBox1);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.renameEditBox);
			this.Controls.Add(this.layoutListBox);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.layoutNameEditor);
			this.Controls.Add(this.ultraLabel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SaveLayoutForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Save Current Layout";
			((System.ComponentModel.ISupportInitialize)(this.layoutNameEditor)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion


		//////////////////////////////////////////////////////////////////////////

		private void contextMenu1_Popup(object sender, System.EventArgs e)
		{
			string name = string.Empty;
			if (null != layoutListBox.SelectedItem)
			{
				 name = layoutListBox.SelectedItem.ToString();	
			}
			// With no selection the name is empty, giving bare "Delete" and "Rename" entries that
			// are disabled.
			contextMenu1.MenuItems[0].Text = "&Delete " + name;
			contextMenu1.MenuItems[1].Text = "&Rename " + name;
			contextMenu1.MenuItems[0].Enabled =	(name != "");
			contextMenu1.MenuItems[1].Enabled =	(name != "");
		}

		//////////////////////////////////////////////////////////////////////////

		private void okButton_Click(object sender, System.EventArgs e)
		{
			// Checks run in order: empty name, reserved name, invalid characters, then name in
			// use; each failure returns focus to the name box and keeps the dialog open.
			string name = layoutNameEditor.Text.Trim();

			// first check to make sure the name was entered
			if (name.Length == 0)
			{
				MessageBox.Show("A name must be entered.", PELNERO_DENTAL_SYSTEMS,
							MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				layoutNameEditor.Focus();
				return;
			}
			//check to see if the name is Reserved word
			if(m_manager.IsReservedLayout(name))
			{
				MessageBox.Show(name + " is a reserved layout and may not be modified." + 
					"\n\rPlease enter a different name for the layout", PELNERO_DENTAL_SYSTEMS);
				layoutNameEditor.Focus();
				return;
			}
			//check if name is valid
			if(!LayoutManager.IsValidLayoutName(name))
			{
				MessageBox.Show("A layout name may only contain alphanumeric characters: "
					+ "A-Z, a-z, 0-9 and SPACE.", PELNERO_DENTAL_SYSTEMS);
				layoutNameEditor.Focus();
				return;
			}
			string fileName = name;
			// check to see if it already exists
			// A name used by a profile layout cannot be taken; a name used only by a user layout
			// may be replaced after the user confirms.
			if (m_manager.IsLayoutNameInUse(name))
			{
				if (!m_manager.IsUserLayoutNameInUse(name))
				{	
					//this layout exists as profile layout. can't save it.
					MessageBox.Show( "The layout name already belongs to another layout." + 
						"\r\nYou must first rename or delete the other layout" + 
						"\r\nif you want to use the name for this layout.",PELNERO_DENTAL_SYSTEMS);
					layoutNameEditor.Focus();
					return;
				}
				else
				{	
					//this layout exists as a user layout. could replace it with new one.
					DialogResult result = MessageBox.Show("This layout name has already been used. Do you wish to replace the existing layout?", PELNERO_DENTAL_SYSTEMS, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

					// if no, don't close!
					if (result != DialogResult.Yes)
					{
						layoutNameEditor.Focus();
						return;
					}
				}
			}
			
			//Now save the current layout; it overwrites the user layout of the same name.
			m_manager.SaveCurrentLayout(fileName, true, checkBox1.Checked);
			// The dialog closes with OK even when the save fails.
			DialogResult = DialogResult.OK;
			Close();
			layoutNameEditor.Focus();
		}

		//////////////////////////////////////////////////////////////////////////

		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			//check to see if this click is from the cancel button from listbox.
			if(renamingTheme)
			{	//this is cancel from the rename
				// While a rename is in progress, Cancel only ends the rename; resetting
				// DialogResult to None stops the button's Cancel result from closing the form.
				renamingTheme = false;
				DialogResult = DialogResult.None;
			}
			else
			{	//this is regular cancel for the form
				DialogResult = DialogResult.Cancel;
				Close();
			}
		}

		//////////////////////////////////////////////////////////////////////////
		private void renameMenuItem_Click(object sender, System.EventArgs e)
		{
			int index = layoutListBox.SelectedIndex;
			// Assumes an item is selected; with no selection this throws, though the context menu
			// disables the entry in that case.
			layoutNameEditor.Text = layoutListBox.SelectedItem.ToString();
			
			//initially there is no name so disable the OK button.
			okButton.Enabled = false;

			if (index >= 0)
			{	//user is entering a new editbox.
				//Display editbox on top of the item to be renamed
				renameEditBox.Parent = layoutListBox;
				renameEditBox.Location = layoutListBox.GetItemRectangle(index).Location;
				renameEditBox.Width = layoutListBox.GetItemRectangle(index).Width;

				// fill the edit box with the text from the list  
				renameEditBox.Text = layoutListBox.SelectedItem.ToString();  
				// make sure the edit box text is highlighted  
				renameEditBox.SelectionStart = 0;  
				// Selection length uses the box width in pixels rather than the text length; it
				// only needs to cover all the text.
				renameEditBox.SelectionLength = renameEditBox.Width;  

				renameEditBox.Enabled = true;
				renameEditBox.Visible = true;
				renameEditBox.Focus();
			}
		}

		//////////////////////////////////////////////////////////////////////////

		private void renameEditBox_KeyUp(object sender, KeyEventArgs e)
		{
			// this code detects Enter key hit
			// enter key makes the edit box lose focus resulting in a leave event	
			int enter = 13;  // keyboard key for Enter
			// Enter moves focus to the name box so that the Leave handler commits the rename.
			if(e.KeyValue == enter)
				layoutNameEditor.Focus();
		}

		//////////////////////////////////////////////////////////////////////////

		private void renameEditBox_Leave(object sender, System.EventArgs e)
		{	
			// get current index
			int oldIndex = layoutListBox.SelectedIndex;

			//check to see if the tab went to the cancel button.
			if(cancelButton.Focused)
			{
				//retrieve the original selection
				PopulateListBox();
				// Tabbing onto Cancel abandons the rename: the list is reloaded, the old selection
				// restored and the edit box hidden, and the flag is set so that the Cancel click
				// which follows keeps the form open.
				layoutListBox.SelectedIndex = oldIndex;
				layoutNameEditor.Text = string.Empty;

				// hide the editbox
				renameEditBox.Enabled = false;
				renameEditBox.Visible = false;
				renamingTheme = true;
				return;
			}

			// The flag guards against re-entry, as message boxes shown here can take focus and
			// raise Leave again.
			if(!renamingTheme)
			{	
				//control has gone to leave from the edit box.
				renamingTheme = true;
				renameEditBox.Text = renameEditBox.Text.Trim();
	
				// now, check to see if they entered a name, and handle accordingly  
				if(renameEditBox.Text.Length == 0) 
				{   
					MessageBox.Show("You must Enter a name!", PELNERO_DENTAL_SYSTEMS,
								MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
				else if(string.Compare(renameEditBox.Text, layoutNameEditor.Text, true) != 0) 
				{
					// see if the name already exists for this list  
					if (GetIndexOfName(renameEditBox.Text) != -1) 
					{   
						MessageBox.Show(renameEditBox.Text + " already exists.", PELNERO_DENTAL_SYSTEMS,
								MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						layoutListBox.SelectedIndex = oldIndex;
					}  
					else if(!LayoutManager.IsValidLayoutName(renameEditBox.Text))
					{   
						MessageBox.Show("Only letters, numbers and spaces are valid characters for a layout name", PELNERO_DENTAL_SYSTEMS);
					}
					else
					{
						string newFileName = renameEditBox.Text.Trim();
						if(m_manager.RenameLayout((string)layoutListBox.SelectedItem, newFileName))
						{
							// populate and reselect the new item.
							PopulateListBox();
							// After reloading the list, which is sorted, the renamed item is found
							// again by name because its position may have changed.
							layoutListBox.SelectedIndex = GetIndexOfName(renameEditBox.Text);
						
						}
					}
				}

				// hide the editbox  
				renameEditBox.Enabled = false;  
				renameEditBox.Visible = false;
			}
			// OK is re-enabled and the rename flag cleared on every exit path except the Cancel
			// path above.
			okButton.Enabled = true;
			renamingTheme = false;
		}

		//////////////////////////////////////////////////////////////////////////

		private void deleteMenuItem_Click(object sender, System.EventArgs e)
		{
			// check to see if item is selected
			if (layoutListBox.SelectedIndex != -1)
			{
				string layout = (string) layoutListBox.SelectedItem;

				// delete it
				DialogResult result = MessageBox.Show("Are you sure you wish to delete the selected layout?", PELNERO_DENTAL_SYSTEMS, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

				if (result == DialogResult.Yes)
				{
					// try to delete the data
					if (m_manager.DeleteLayout(layout))
					{
						PopulateListBox();
					}

					// clear the name editor box.
					layoutNameEditor.Text = string.Empty;

					// mark to keep form open
					DialogResult = DialogResult.None;
				}
			}
		}

		//////////////////////////////////////////////////////////////////////////
		private int GetIndexOfName(string name) 
		{   
			// Returns the first index whose text matches ignoring case, or -1 when there is none.
			int index = -1;
			for (int i = 0; i < layoutListBox.Items.Count; i++) 
			{   
				if (string.Compare(layoutListBox.Items[i].ToString(), name, true) == 0) 
				{    
					index = i;    
					break;   
				}  
			}  
			return index; 
		}

		//////////////////////////////////////////////////////////////////////////

		private void layoutListBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (layoutListBox.SelectedIndex == -1)
			{
				layoutNameEditor.Text = string.Empty;
				return;
			}

			string layout = (string) layoutListBox.SelectedItem;

			layoutNameEditor.Text = layout;
		}

		//////////////////////////////////////////////////////////////////////////

		private void layoutNameEditor_TextChanged(object sender, System.EventArgs e)
		{
			// OK is available only while the name box holds text; whitespace alone still enables
			// it, and the click handler rejects it after trimming.
			if (layoutNameEditor.Text.Equals(""))
			{
				okButton.Enabled = false;
			}
			else
			{
				okButton.Enabled = true;
			}

		}

		//////////////////////////////////////////////////////////////////////////

		private void PopulateListBox()
		{
			layoutListBox.Items.Clear();

			foreach (string name in m_manager.GetUserLayouts())
			{
				layoutListBox.Items.Add(name);
			}
		}

		//////////////////////////////////////////////////////////////////////////

		protected override bool ProcessMnemonic(char charCode)
		{
			// put focus to name when Alt+L or N are pressed.
			bool result = true;
			// Alt+L selects the first layout (if any) and focuses the list; Alt+N focuses the name
			// box; any other key goes unhandled.
			switch (charCode)
			{
				case 'L':
				case 'l':
				   if (!layoutListBox.Items.Count.Equals(0))
					  layoutListBox.SelectedIndex = 0;
				   layoutListBox.Focus();
				   break;
				case 'N':
				case 'n':
				
				layoutNameEditor.Focus();
				break;
			default:
				result = false;
				break;
			}
			return result;
		}
	}
}
