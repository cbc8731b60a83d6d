using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Rallato.ElectronicConsent.Controls;
using Infragistics.Win.Misc;
using Rallato.Persist;
using Rallato.PORep.Consents;

namespace Rallato.ElectronicConsent
{
	/// <summary>
	/// Summary description for UserControl1.
	/// </summary>
	/// 
	[ToolboxBitmap(typeof(UserControl))]
	public class ucConsents : UserControl
	{
		#region private members
        private ListBox lbConsents;
		private Label label1;
		private TextBox tb;
		private System.ComponentModel.Container components = null;
		private ContextMenu cmConsentForms;
		private MenuItem menuItem1;
		private MenuItem menuItem2;
		private String[] menuItems;

		private System.Windows.Forms.MenuItem menuItem3;
		#endregion private member variables

		//to keep track of current item
		private int index;
        private UltraGroupBox gbConsentForms;
        private UltraButton btnNew;
        private UltraButton btnEdit;
        private UltraButton btnDelete;
        private ESignDeviceComboBox eSignDeviceComboBox1;
        private UltraButton btnSelectProcInfo;

        public delegate void myDelegate(int x, int y); //delegate to override MouseWheel Event sent to the ListView

		public ucConsents()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		#region Component Designer generated code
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
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.lbConsents = new System.Windows.Forms.ListBox();
            this.cmConsentForms = new System.Windows.Forms.ContextMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.label1 = new System.Windows.Forms.Label();
            this.gbConsentForms = new Infragistics.Win.Misc.UltraGroupBox();
            this.eSignDeviceComboBox1 = new Rallato.ElectronicConsent.Controls.ESignDeviceComboBox();
            this.btnSelectProcInfo = new Infragistics.Win.Misc.UltraButton();
            this.btnNew = new Infragistics.Win.Misc.UltraButton();
            this.btnEdit = new Infragistics.Win.Misc.UltraButton();
            this.btnDelete = new Infragistics.Win.Misc.UltraButton();
            ((System.ComponentModel.ISupportInitialize)(this.gbConsentForms)).BeginInit();
            this.gbConsentForms.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbConsents
            // 
            this.lbConsents.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbConsents.ContextMenu = this.cmConsentForms;
            this.lbConsents.Location = new System.Drawing.Point(8, 32);
            this.lbConsents.Name = "lbConsents";
            this.lbConsents.Size = new System.Drawing.Size(254, 95);
            this.lbConsents.TabIndex = 1;
            this.lbConsents.SelectedIndexChanged += new System.EventHandler(this.lbConsents_SelectedIndexChanged);
            this.lbConsents.Enter += new System.EventHandler(this.lbConsents_Enter);
            this.lbConsents.DoubleClick += new System.EventHandler(this.btnEdit_Click);
            this.lbConsents.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lbConsents_MouseDown);
            this.lbConsents.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lbConsents_KeyDown);
            // 
            // cmConsentForms
            // 
            this.cmConsentForms.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem1,
            this.menuItem3,
            this.menuItem2});
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 0;
            this.menuItem1.Text = "&Delete ";
            this.menuItem1.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.Index = 1;
            this.menuItem3.Text = "-";
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 2;
            this.menuItem2.Text = "Re&name ";
            this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 23);
            this.label1.TabIndex = 0;
            this.label1.Text = "Consent Forms:";
            // 
            // gbConsentForms
            // 
            this.gbConsentForms.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbConsentForms.Controls.Add(this.eSignDeviceComboBox1);
            this.gbConsentForms.Controls.Add(this.btnSelectProcInfo);
            this.gbConsentForms.Controls.Add(this.lbConsents);
            this.gbConsentForms.Controls.Add(this.label1);
            this.gbConsentForms.Controls.Add(this.btnNew);
            this.gbConsentForms.Controls.Add(this.btnEdit);
            this.gbConsentForms.Controls.Add(this.btnDelete);
            this.gbConsentForms.Location = new System.Drawing.Point(0, 4);
            this.gbConsentForms.Name = "gbConsentForms";
            this.gbConsentForms.Size = new System.Drawing.Size(272, 256);
            this.gbConsentForms.TabIndex = 0;
            this.gbConsentForms.Text = "&Setup Consent Forms";
            // 
            // eSignDeviceComboBox1
            // 
            this.eSignDeviceComboBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.eSignDeviceComboBox1.ComboLabelText = "Sele&ct Electronic Signature Device:";
            this.eSignDeviceComboBox1.Location = new System.Drawing.Point(8, 206);
            this.eSignDeviceComboBox1.Name = "eSignDeviceComboBox1";
            this.eSignDeviceComboBox1.Size = new System.Drawing.Size(253, 44);
            this.eSignDeviceComboBox1.TabIndex = 6;
            // 
            // btnSelectProcInfo
            // 
            this.btnSelectProcInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSelectProcInfo.Location = new System.Drawing.Point(8, 172);
            this.btnSelectProcInfo.Name = "btnSelectProcInfo";
            this.btnSelectProcInfo.Size = new System.Drawing.Size(210, 23);
            this.btnSelectProcInfo.TabIndex = 5;
            this.btnSelectProcInfo.Text = "Select &Procedure Information";
            this.btnSelectProcInfo.Click += new System.EventHandler(this.btnSelectProcInfo_Click);
            // 
            // btnNew
            // 
            this.btnNew.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnNew.Location = new System.Drawing.Point(8, 136);
            this.btnNew.Name = "btnNew";
            this.btnNew.Size = new System.Drawing.Size(75, 23);
            this.btnNew.TabIndex = 2;
            this.btnNew.Text = "&New...";
            this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnEdit.Location = new System.Drawing.Point(97, 136);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(75, 23);
            this.btnEdit.TabIndex = 3;
            this.btnEdit.Text = "&Edit...";
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDelete.Location = new System.Drawing.Point(186, 136);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(75, 23);
            this.btnDelete.TabIndex = 4;
            this.btnDelete.Text = "&Delete";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // ucConsents
            // 
            this.Controls.Add(this.gbConsentForms);
            this.Name = "ucConsents";
            this.Size = new System.Drawing.Size(272, 270);
            this.Load += new System.EventHandler(this.UserControl1_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gbConsentForms)).EndInit();
            this.gbConsentForms.ResumeLayout(false);
            this.ResumeLayout(false);

        }

		#endregion
        #region Button Events

		/// <summary>
		/// Creates a new consent form in the forms table
		/// </summary>
		private void btnNew_Click(object sender, System.EventArgs e)
		{
			// A non-null result means a form was created. The whole list is rebuilt from the
			// active forms, so the new form shows up where the load order puts it.
			if(ConsentForm.CreateConsent() != null)
			{ 
				LoadConsentForms();
			}
		}

		/// <summary>	
		/// Opens and allows users to edit non default consent forms
		/// </summary>
		private void btnEdit_Click(object sender, System.EventArgs e)
		{
			if(lbConsents.SelectedItem != null)
			{
				ConsentListItem lbitem = (ConsentListItem) lbConsents.SelectedItem;
				// Items with id 0 are not opened for editing.
				if(lbitem.ConsentFormId != 0)
				{
					ConsentFormRecord form = ConsentForm.EditConsent(lbitem.ConsentFormId );

					if(form != null)
					{
						// The edited form is appended at the end of the list, not put back at its
						// old position, and the selection is cleared.
						lbConsents.Items.RemoveAt( lbConsents.SelectedIndex );//remove existing item
						AddConsentRecordToList(form);//put modified item back in list		
					}
				}
			}
		}

		/// <summary>
		/// Deletes consent forms in the forms record. Ensures forms that have been signed
		/// by patients are not which keeps their linked info from being deleted
		/// </summary>
		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			//make sure something in the list box
			if(lbConsents.SelectedItem != null && (lbConsents.SelectedItem.ToString() != ""))
			{
				//Display warning asking user if they wish to delete the item or not
				if(MessageBox.Show("Delete " + lbConsents.SelectedItem.ToString() + "?","Pelnero Dental Systems", 
					MessageBoxButtons.YesNo,MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) ==
					DialogResult.Yes)
				{
					// The position is saved before RemoveAt, because removing the item changes
					// SelectedIndex.
					index = lbConsents.SelectedIndex;
					ConsentListItem lbitem = (ConsentListItem) lbConsents.SelectedItem;
					ConsentFormRecord formRecord = new ConsentFormRecord( lbitem.ConsentFormId );
					// The list item is removed only when the loaded record carries the same id.
					// Otherwise nothing is deleted and the item stays.
					if(formRecord.ConsentFormId == lbitem.ConsentFormId)
					{
						// don't permenantly delete formRecords that have been singed
						if(SignedConsentRecord.LoadAllByForm(lbitem.ConsentFormId).Count == 0)
						{
							// No signed record refers to this form, so the row can go.
							formRecord.Delete();
						}
						else
						{
							// Signed forms are kept and only marked inactive, so their signed
							// records still point at them. LoadActiveForms leaves them out, so
							// they vanish from this list.
							formRecord.Active = false;
							formRecord.Update();
						}
						lbConsents.Items.RemoveAt( index ); //remove the item from the list
					}
					if(lbConsents.Items.Count > 0)
					{
						//if the index is not set to the last item, set it to one less
						//than the count, this way if when you get to the last item after 
						//deleting you dont get an exception
						if(lbConsents.Items.Count == index)
						{
							// Example: deleting index 2 of 3 items leaves 2, so index 1 is
							// selected.
							lbConsents.SelectedIndex = index -1;
						}
						else
						{
							//set the index to the current index
							lbConsents.SelectedIndex = index;
						}
					}
				}
			}
			else
			{
				// Reached when nothing is selected or the selected item's text is empty.
				if(lbConsents.Items.Count == 0)
				{
					MessageBox.Show("No Consents To Select","Pelnero Dental Systems" , MessageBoxButtons.OK ,
						MessageBoxIcon.Exclamation,MessageBoxDefaultButton.Button1);
				}
				else
				{
					MessageBox.Show("Nothing Selected, Please Select A Consent To Delete", 
						"Pelnero Dental Systems",MessageBoxButtons.OK,MessageBoxIcon.Exclamation,
						MessageBoxDefaultButton.Button1);
				}
			}
		}

		#endregion
		#region ListBox Events
		/// <summary>
		/// Displays the ContextMenu if the selected item is not nothing or empty
		/// </summary>
		private void lbConsents_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(lbConsents.SelectedItem != null && (lbConsents.SelectedItem.ToString() != ""))
			{    
                // index is the item that rename, RemoveTextBox and the text box position work
                // from.
                index = lbConsents.SelectedIndex;
				ShowContextMenu(cmConsentForms);
				// Captions are rebuilt from menuItems, which Load fills, so this path needs Load
				// to have run first.
				AddSelectectedItemToContextMenu(cmConsentForms,lbConsents.SelectedItem.ToString());
			}
			else
			{
				HideContextMenu( cmConsentForms );
			}
		}

		/// <summary>
		/// Description: allows user to modify item in the list
		/// Effects: adds the textbox to the listbox and draws it ontop
		/// Date Created: 06/02/03
		/// Date Modified: 
		/// </summary>
		
		private void menuItem2_Click(object sender, System.EventArgs e)
		{
            DisplayTextBox();
		}
		/// <summary>
		/// Description: Used to show the context menu only when the focus has entered the list box
		/// Effects: display context menu when user selects an item in lbconsents
		/// Date Created: 04/03/03
		/// Date Modified: 5/21/03 
		/// </summary>
		private void lbConsents_Enter(object sender, System.EventArgs e)
		{
			if(lbConsents.SelectedItem != null && (lbConsents.SelectedItem.ToString() != ""))
			{
				if(lbConsents.Items.Count ==0)
				{
					HideContextMenu(cmConsentForms);
				}
				else
				{
					ShowContextMenu(cmConsentForms);
					AddSelectectedItemToContextMenu(cmConsentForms,lbConsents.SelectedItem.ToString());
				}

			}
		}
		/// <summary>
		/// Description: select listboxitems from listview with right-clicking
		/// Effects: Selects the listboxitem on which user right-clicked.
		///              --needed so that contextmenu displays and functions properly.
		/// Date: 5/21/03 
		/// </summary>
		private void lbConsents_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(lbConsents.Items.Count > 0)
			{
				if(e.Button == MouseButtons.Right)
				{
					// Right-click selects the item under the pointer, so Delete and Rename act on
					// it. -1 means no item is there, and the selection stays.
					int hit = lbConsents.IndexFromPoint(e.X, e.Y);
					if(hit != -1)
					{
						index = hit;
						lbConsents.SetSelected(index,true);
					}
				}
			}
		}

        /// <summary>
        /// Hides Component.DesignMode. It is true only when the current process is named devenv,
        /// and then the forms are not loaded from the database.
        /// </summary>
        public bool DesignMode
        {
            get
            {
                return System.Diagnostics.Process.GetCurrentProcess().ProcessName == "devenv";
            }
        }

		/// <summary>
		/// Loads and fills list View with Consent Forms
		/// </summary>
		private void UserControl1_Load(object sender, System.EventArgs e)
		{
            if (!DesignMode)
			{
				// populate the list arrays
				LoadConsentForms();
			}
		
			//populate menuItems array
			Menu.MenuItemCollection menus = cmConsentForms.MenuItems; //getting menu items collection
			// Keeps the original captions in menu order, so each selection rebuilds its caption
			// from the base text instead of adding to the last name.
			menuItems = new String[menus.Count]; //init list item array
			int x = 0;
			foreach(MenuItem item in menus) // iterate through menu items array
			{
				menuItems[x] = item.Text; //populate array
				x++;
			}
			//if nothing selected and theres, something in the list, select the first item
			if(lbConsents.Items.Count > 0)
			{
				// This raises SelectedIndexChanged, which reads menuItems, so it must come after
				// the array is filled.
				lbConsents.SetSelected(0,true);
			}
		}
		#region ontextbox and listbox events

		/// <summary>
		/// Description: Called from tb_KeyDown
		/// Effects: Removes textbox from treeview if escape key is pressed 
		/// Date Created: 06/02/03
		/// Date Modified:
		/// </summary>
		void RemoveTextBox()
		{
			// Focusing the list box makes tb lose focus, which calls this method again. The
			// Contains check makes the nested call and any later calls do nothing once tb is gone.
			if (lbConsents.Controls.Contains(tb))
			{
				lbConsents.Focus();
				// Selects the item the rename started on again.
				lbConsents.SetSelected(index,true);

				lbConsents.Controls.Remove(tb);
			}
		}

		/// <summary>
		/// Description: Called from tb_KeyDown
		/// Effects: Edits the selected listbox item
		/// Date Created: 06/02/03
		/// Date Modified:
		/// </summary>
		void EditListItem()
		{
			// Only an empty name is rejected, so a name of spaces is accepted.
			if(tb.Text !="")
			{
				// The comparison includes the item being renamed, so keeping its current name
				// reports that it already exists. On either message the text box stays open.
				if(!ConsentNameExists(tb.Text))
				{
					// Saved before RemoveTextBox, which sets the selection from index.
					int selectedIndex = lbConsents.SelectedIndex;
					//Modified Entity 
					ConsentListItem lbitem = (ConsentListItem) lbConsents.SelectedItem;
					ConsentFormRecord formRecord = new ConsentFormRecord( lbitem.ConsentFormId );
			
					// The name is saved only when the loaded record carries the same id. Otherwise
					// the box closes and the list item keeps its old name.
					if(formRecord.ConsentFormId == lbitem.ConsentFormId)
					{
						//Update Entity
                        formRecord.Name = tb.Text;
                        formRecord.Update();
						//Set New Entity In Record in items collection
						lbitem.Description = tb.Text; //sets the item name in the collection
					}
					//Removes Textbox from treeview after update and sets focus back to treeview
					RemoveTextBox();
				    // The list box shows the text it took when the item was added, so the item is
				    // reinserted to show the new Description.
				    RefreshConsentListBoxItem(selectedIndex);
				}
				else
				{
					MessageBox.Show( tb.Text + " already exists.","Pelnero Dental Systems" , MessageBoxButtons.OK,
						MessageBoxIcon.Exclamation,MessageBoxDefaultButton.Button1);
				}   

			}
			else
			{
				MessageBox.Show("Please provide a name","Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Exclamation,MessageBoxDefaultButton.Button1);
			}
		}

		/// <summary>
		/// Description: Called from EditListItem
		/// Effects: removes and insertes item back into the list so that the text is displayed correctly
		/// Date Created: 08/11/04
		/// Date Modified:
		/// </summary>
		void RefreshConsentListBoxItem(int index)
		{
			ConsentListItem item = (ConsentListItem) lbConsents.Items[index];
			lbConsents.BeginUpdate();
			lbConsents.Items.RemoveAt(index);
			lbConsents.Items.Insert(index, item);
			//must set index back to prevent lose of focus and if same item is selected the 
			//index is lost and is causes an error.
			lbConsents.SelectedIndex = index;
			lbConsents.EndUpdate();
		}
		/// <summary>
		/// Description: Hids the context menu for treeview
		/// Date Created: 06/02/03
		/// Date Modified:
		/// </summary>
		void HideContextMenu(ContextMenu cm)
		{
			//hides all items in context menu
			Menu.MenuItemCollection menus = cm.MenuItems;//set menus collection
			for(int i = 0; i < menus.Count;i++)
			{			
				menus[i].Visible = false;
			}	
			// Edit and Delete are switched together with the menu, so they are enabled only while
			// an item is selected.
			btnDelete.Enabled = false;
			btnEdit.Enabled = false;
		}

		/// <summary>
		/// Description: Displays the Context Menu for treeview
		/// Date Created: 06/02/03
		/// Date Modified:
		/// </summary>
		void ShowContextMenu(ContextMenu cm)
		{
			//Shows All Menus in Context menu
			Menu.MenuItemCollection menus = cm.MenuItems;//set menus collection
			for(int i = 0; i < menus.Count;i++)
			{	
				menus[i].Visible = true;
			}		
			btnDelete.Enabled = true;
			btnEdit.Enabled = true;
	}
		/// <summary>
		/// Description: This function adds the selected item to the context menu
		/// Date Created: 06/02/03
		/// Date Modified:
		/// </summary>
		void AddSelectectedItemToContextMenu(ContextMenu cm,string selectedItem)
		{
			//Iterates Through and adds textbox.Text to the end of the menu item
			Menu.MenuItemCollection menus = cm.MenuItems;//set menus collection
			// menuItems[i] matches menus[i] only while the menu has the same items and order as
			// when Load ran.
			for(int i =0; i < menus.Count;i++)
			{
				//must be able to put around the separator string separator
				if(menuItems[i] != "-")
				{
					// Example: "Re&name " plus "Implant" gives "Re&name Implant". The base
					// captions end in a space to keep the name apart.
					menus[i].Text = menuItems[i] + selectedItem;
				}
			}
		}

		void AddConsentRecordToList(ConsentFormRecord formRecord)
		{
			// The list shows the record's Name. The id is kept so that edit, delete and rename can
			// load the record.
			ConsentListItem item = new ConsentListItem(formRecord.Name,formRecord.ConsentFormId);
			lbConsents.Items.Add(item);
		}

		/// <summary>
		/// Clears the ListView component, and adds default forms to the list. Then 
		/// pulls each form that isnt deleted from the database and adds it to the list
		/// </summary>
		private void LoadConsentForms()
		{
            // Only active forms are listed, so forms deactivated on delete never show here.
            EntityCollection<ConsentFormRecord> formRecs = ConsentFormRecord.LoadActiveForms();
			
            //clear items in ListView
			lbConsents.Items.Clear();
			
            //fill ListView with Forms
            foreach (ConsentFormRecord record in formRecs)
			{
                AddConsentRecordToList(record);
			}
		}

		/// <summary>
		/// checks if a consent form name already exists
		/// </summary>
		/// <param name="consentName">the consent form name to search for in the list</param>
		/// <returns></returns>
		private bool ConsentNameExists( string consentName )
		{
			bool exists = false;
            for (int x = 0; x < lbConsents.Items.Count; x++)
            {
                // Compares the displayed text, which is the item's Description. The match is exact
                // and case-sensitive.
                if (lbConsents.Items[x].ToString() == consentName)
                {
					exists = true;
					break;
				}
			}
			return exists;
		}
		#endregion
		#endregion ListBox Events
		#region Rename text box events
		
		/// <summary>
		/// Description: The KeyDown event is called when user inputs in keyboard,
		///              then control is passed to tb_KeyDown.
		///              The control will also be passed the pressed key
		/// Effects: Intercepts pressd keys, if return key call function treeview_EditNode
		///                                 if the escape key call function treeview_RemoveTextbox
		/// Date Created: 06/02/03
		/// Date Modified: 5/30/03
		/// </summary>
		private void tb_KeyDown(object sender, KeyEventArgs e)
		{
			//Intercepts pressed keys
			switch (e.KeyCode)
			{
				case Keys.Return:
					EditListItem();
					break;

				case Keys.Escape:
					//Cancel the modification, set focus back to listview and selected index
					RemoveTextBox();
					break;
			}
		}

		/// <summary>
		/// Description: Called when the textbox tab index changes
		/// Effects: Removes textbox from the list
		/// Date Created: 06/02/03
		/// Date Modified:
		/// </summary>
		private void tb_TabIndexChanged(object sender, EventArgs e)
		{
			RemoveTextBox();
		}

		/// <summary>
		/// Description: Called when treeview loses input focus
		///              and then passes to tb_LostFocus
		/// Effects: Removes textbox from treeview if lost focus
		/// Date Created: 06/02/03
		/// Date Modified:
		/// </summary>
		private void tb_LostFocus(object sender, EventArgs e)
		{
			RemoveTextBox();
		}

		/// <summary>
		/// This function handles the keydown event for the list view
		/// </summary>
		private void lbConsents_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// F2 starts the same in-place rename as the Rename menu item.
			if (e.KeyCode == Keys.F2 && lbConsents.SelectedItem != null)
				DisplayTextBox();
		}
		#endregion Rename text box events
        #region TextBox

        private void DisplayTextBox()
        {
            //Textbox to be displayed ontop of the listview
            tb = new TextBox();
            tb.Modified = false;
            tb.Margin = new Padding(0);
            tb.BorderStyle = BorderStyle.FixedSingle;
            // One point below the default size so the box fits over a single list row.
            tb.Font = new Font(tb.Font.FontFamily, tb.Font.Size - 1f);

            int offset = 0;

            //if the index is greater than the last item of the
            //visible listview then its position will be off by that amount
            int TopIndex = lbConsents.IndexFromPoint(0, 0);
            if (TopIndex >= 0)
            {
                // Rows between the first visible item and the selected one. Example: index 7 with
                // item 5 at the top gives offset 2, so with ItemHeight 13 the box sits at y = 24.
                offset = index - TopIndex;
            }

            //Set Textbox Location
            tb.Location = new Point(0, offset * lbConsents.ItemHeight - 2);
            //Set Textbox TabIndex
            tb.TabIndex = 0;
            //Sets text to selcted listviewitem text
            tb.Text = lbConsents.SelectedItem.ToString();
            //Brings text box to front, must set again of Close button is clicked and textbox gets removed
            tb.BringToFront();
            //Sets the width to the width of the lbconsents
            tb.Width = lbConsents.Width;
            //Must set the visible to true after bringin to front
            tb.Visible = true;

            //Set up events for Textbox
            tb.KeyDown += new KeyEventHandler(tb_KeyDown);
            // The handlers are attached after TabIndex is set to 0, so that assignment does not
            // close the box at once.
            tb.TabIndexChanged += new EventHandler(tb_TabIndexChanged);
            // Losing focus closes the box without saving, so clicking elsewhere drops the edit.
            // Only Return saves.
            tb.LostFocus += new EventHandler(tb_LostFocus);
            //Add textbox to the listview
            lbConsents.Controls.Add(tb);
            //Set focus to textbox
            tb.Focus();
            //Highlight text in the textbox after showing the textbox
            tb.SelectAll();
        }
        #endregion

        private void btnSelectProcInfo_Click(object sender, EventArgs e)
        {
            SelProcInfoForm.Launch();
        }
    }

	/// <summary>
	/// Description:object to hold id of consent form and copy of description.  Sent to listbox instead of string.
	/// Date Created: 05/01
	/// </summary>
	internal class ConsentListItem
	{
		#region private variables

		private string				m_Desc; //name of form
		private int					m_ConsentFormId;//consent form id

		#endregion member variables

		/// <summary>
		/// Creates a new instance of the ConsentListItem class
		/// </summary>
		/// <param name="Description">Description</param>
		/// <param name="ConsentFormId">Consent Form Id</param>
		public ConsentListItem(string Description,int ConsentFormId)
		{
			//set private variables
			this.m_Desc				= Description;
			this.m_ConsentFormId	= ConsentFormId;
		}

		#region public interface
		/// <summary>
		/// Gets/sets the description of the item to be displayed in the list box.
		/// </summary>
		public string Description
		{
			get {return m_Desc;}
			// Settable so a rename can update the item in place. ToString returns this value, and
			// that is what the list box shows and ConsentNameExists compares.
			set {m_Desc = value;}
		}

		/// <summary>
		/// Gets/sets the Consent Form Id of the item to be displayed in the list box. 
		/// </summary>
		public int ConsentFormId
		{

			get {return m_ConsentFormId;}
			set {m_ConsentFormId = value;}
		}


		#endregion //public interface

		/// <summary>
		/// Override ToString to retrieve the item's description name.
		/// </summary>
		/// <returns>The name of the consent form</returns>
		public override string ToString()
		{
			return m_Desc;
		}
	}
}
