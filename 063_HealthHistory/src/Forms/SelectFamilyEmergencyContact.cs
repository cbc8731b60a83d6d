/*
 * Runs a modal dialog in which the user picks, creates, edits or removes an emergency contact for
 * a patient within a guarantor's family, and hands back the resulting link record. The
 * constructors store the patient and guarantor ids, build the controls and fill the list through
 * PopulateEmergencyContacts. That method loads every contact in the emergency contacts category
 * and, unless Show All is checked, keeps only those linked to the family. The SelectedEntity
 * setter keeps the Ok, Edit and Remove buttons in step, and SetSelectedItem re-highlights the
 * current or original contact after each reload. OK either inserts a new link or updates the
 * original one and exposes it through ReturnLink.
 */
namespace HealthHistory.Forms
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    using Rallato.Persist;
    using Rallato.Persist.Core;
    using Rallato.POAssist.eDexEntities;
    using Rallato.Controls.Welvavel;
    using Rallato.Persist.Common;
    using Rallato.Controls.Core;
    using Rallato.Common.eDexEntities;
    #region Class - SelectFamilyEmergencyContact

    /// <summary>
    /// Form used for selecting a emergency contact for the patient
    /// </summary>
    public class SelectFamilyEmergencyContact : Form
    {
        #region Overridden Methods

        /// <summary>
        /// Dispose
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The components container is released only on explicit disposal, never from the
            // finalizer path.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #region Private & Protected Member Variables

        /// <summary>
        /// Linked Contact being edited
        /// </summary>
        private eDexContact _selectedEntity;

        /// <summary>
        /// Reference to the original entity link clicked on
        /// </summary>
        private EntityLinkRecord _origEntityLink;

        /// <summary>
        /// Container for components
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Label for Name List
        /// </summary>
        private Label label1;

        /// <summary>
        /// Displays a label field for the name of the contact
        /// </summary>
        private Label ContactName;

        /// <summary>
        /// List for holding emergency contacts
        /// </summary>
        private WelvavelControl ContactsWelvavelList;

        /// <summary>
        /// Name of the contact column
        /// </summary>
        private OLVColumn NameCol;

        /// <summary>
        /// Displays the phone number column
        /// </summary>
        private OLVColumn PhoneCol;

        /// <summary>
        /// Brings up an empty emergency contact editing form
        /// </summary>
        private Button NewBtn;

        /// <summary>
        /// Brings up a form for editing information about the current contact
        /// </summary>
        private Button EditBtn;

        /// <summary>
        /// Removes a contant from the list
        /// </summary>
        private Button RemoveBtn;

        /// <summary>
        /// Inserts the contact and closes the form
        /// </summary>
        private Button OkBtn;

        /// <summary>
        /// Cancels the dialog
        /// </summary>
        private Button Cancel;

        /// <summary>
        /// Textbox for adding the patient's entity to contact's relationship
        /// </summary>
        private TextBox RelationshipTB;

        /// <summary>
        /// Label for for relationship textbox
        /// </summary>
        private Label label5;

        /// <summary>
        /// Bound to the contact list in InitializeComponent and hidden unless the second
        /// constructor is asked to show it.
        /// </summary>
        private SearchBar searchBar1;
        /// <summary>
        /// While unchecked, the list is filtered to contacts linked to the family; toggling it
        /// reloads the list.
        /// </summary>
        private CheckBox ShowAllChkBox;
        private Label label2;

        #endregion

        #region Public Members

        /// <summary>
        /// Returns or sets the patient id for the selected dialog
        /// </summary>
        public int PatId { get; set; }

        /// <summary>
        /// Returns or Sets the guarantor id for the selected dialog
        /// </summary>
        public int GuarId { get; set; }

        /// <summary>
        /// A place holder for the link we are creating
        /// </summary>
        public EntityLinkRecord PlaceHolderLink { get; set; }

        /// <summary>
        /// Returns the link record
        /// </summary>
        public EntityLinkRecord ReturnLink { get; set; }

        /// <summary>
        /// Gets or sets the selected entity
        /// </summary>
        public eDexContact SelectedEntity
        {
            get
            {
                return this._selectedEntity;
            }

            set
            {
                // Every assignment through the property refreshes the button states; writing the
                // field directly skips that refresh.
                this._selectedEntity = value;
                this.UpdateButtons();
            }
        }

        /// <summary>
        /// Are we to delete the link where entity equals origionallink.record
        /// </summary>
        public bool DeletedOriginal { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// Default Constructor using default values
        /// </summary>
        /// <param name="patId">Contact Id for the patient</param>
        /// <param name="guarId">Guarantor id for the patient</param>
        public SelectFamilyEmergencyContact(int patId, int guarId)
        {
            // The ids are stored before the list is filled because PopulateEmergencyContacts
            // queries links by PatId and GuarId.
            this.PatId = patId;
            this.GuarId = guarId;
            this.InitializeComponent();
            // The sort column can only be assigned once InitializeComponent has created both the
            // list and the column.
            this.ContactsWelvavelList.PrimarySortColumn = this.NameCol;
            // Nothing is preselected here, so SetSelectedItem searches for ContactID 0.
            this.PopulateEmergencyContacts();
        }

        /// <summary>
        /// Constructor using contact and a patient passed in
        /// </summary>
        /// <param name="patId">Contact ID for the patient</param>
        /// <param name="guarId">Guarantor ID for the patient</param>
        /// <param name="previous">The previous contact link</param>
        /// <param name="viewShowAllChkBox">if true, view CheckBox and search option.</param>
        public SelectFamilyEmergencyContact(int patId, int guarId, EntityLinkRecord previous,bool viewShowAllChkBox)
        {
            this.PatId = patId;
            this.GuarId = guarId;
            this.InitializeComponent();
            // The search bar and the Show All box are always shown or hidden together.
            this.ShowAllChkBox.Visible = viewShowAllChkBox;
            this.searchBar1.Visible = viewShowAllChkBox;
            // SelectedEntity is set before the list is filled so that SetSelectedItem, run at the
            // end of PopulateEmergencyContacts, can highlight the previous contact; the setter
            // also enables the buttons.
            if (previous != null)
                {
                    this.SelectedEntity = previous.Record;
                }
            this._origEntityLink = previous;
            // The name label and relationship box are prefilled only when the link actually
            // carries a contact record.
            if ((this._origEntityLink != null) && (this._origEntityLink.Record != null))
            {
                this.ContactName.Text = this._origEntityLink.Record.ContactName;
                this.RelationshipTB.Text = this._origEntityLink.Relationship;
            }

            this.ContactsWelvavelList.PrimarySortColumn = this.NameCol; // To avoid designer error, this is set here;
            this.PopulateEmergencyContacts();
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Displayes a form where we can add a new emergency contact
        /// </summary>
        /// <param name="sender">button clicked on</param>
        /// <param name="e">Event Args</param>
        private void NewBtn_Click(object sender, EventArgs e)
        {
            // The parameterless editor starts from an empty contact.
            AddEditEmergencyContact newDlg = new AddEditEmergencyContact();
            if (newDlg.ShowDialog() == DialogResult.OK)
            {
                this.CreateNewFamilyLink(newDlg.SelectedEntity);
                // Setting SelectedEntity before the reload lets SetSelectedItem highlight the
                // newly created contact.
                this.SelectedEntity = this.PlaceHolderLink.Record;
                this.PopulateEmergencyContacts();
            }
        }

        /// <summary>
        /// Creates the family link for the contact passed in
        /// </summary>
        /// <param name="rec">The record to link</param>
        private void CreateNewFamilyLink(eDexContact rec)
        {
            // Wraps the contact in a placeholder link tied to the guarantor with patient id 0 and
            // inserts it at once, whether or not OK is pressed later. RemoveBtn_Click finds this
            // link again by contact id, placeholder type and GuarId.
            this.PlaceHolderLink = new EntityLinkRecord();
            this.PlaceHolderLink.Patientid = 0;
            this.PlaceHolderLink.GuarId = this.GuarId;
            this.PlaceHolderLink.Record = rec;
            this.PlaceHolderLink.Linktype = (byte)Rallato.Common.EntityLinkType.PlaceHolder;
            this.PlaceHolderLink.Insert();
        }

        /// <summary>
        /// Edits the contact for the current patient
        /// </summary>
        /// <param name="sender">Button that was clicked</param>
        /// <param name="e">Event Args</param>
        private void EditBtn_Click(object sender, EventArgs e)
        {
            // createNew becomes true only when the contact is shared and the user declines to
            // change it for everyone.
            bool createNew = false;
            Manager m = new Manager();
            bool sharedWithOthers;
            using (var connection = m.CreateConnection())
            {
                // Counts link-type-1 rows that use this contact for patients other than this one;
                // a count of 1 or more means it is shared. For example, a contact linked to
                // patients 7 and 9 gives 1 when PatId is 7. Edit is enabled only while
                // SelectedEntity is non-null, which this line relies on.
                sharedWithOthers = (int)connection.ExecuteSQLScalarQuery("SELECT COUNT(*) FROM admin.EntityLink WHERE linktype = 1 AND EntityId = " + this.SelectedEntity.ContactID.ToString() + " AND PatientId != " + this.PatId.ToString()) >= 1;
            }

            if (sharedWithOthers)
            {
                ContactChange chgDlg = new ContactChange();
                // Cancelling the shared-contact question abandons the edit before any dialog or
                // database change.
                if (chgDlg.ShowDialog() == DialogResult.Cancel)
                {
                    return;
                }

                createNew = !chgDlg.ChangeContactForAll;
            }

            AddEditEmergencyContact dlg = new AddEditEmergencyContact(this.SelectedEntity);

            // Asks the editor to produce a separate contact from the passed-in one instead of
            // changing the shared record.
            dlg.CreateNewContactFromPassedIn = createNew;

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                if (createNew)
                {
                    // The copy gets its own placeholder link, the same way a brand-new contact
                    // does.
                    this.CreateNewFamilyLink(dlg.SelectedEntity);
                    this.SelectedEntity = this.PlaceHolderLink.Record;
                }

                // The reload clears the list, so the selection has to be reapplied afterwards;
                // _orig from the editor is the in-place edited contact.
                this.PopulateEmergencyContacts();
                this.SelectedEntity = createNew ? this.PlaceHolderLink.Record : dlg._orig;
                this.SetSelectedItem();
            }
        }

        /// <summary>
        /// Removes the selected contact from the Welvavel List
        /// </summary>
        /// <param name="sender">Button that was clicked</param>
        /// <param name="e">Event Args</param>
        private void RemoveBtn_Click(object sender, EventArgs e)
        {
            // Stays true unless the replace dialog ends without a real replacement.
            bool isProcessComplete = true;
            // Index and row are captured first because later steps clear SelectedEntity and remove
            // the row.
            int index = this.ContactsWelvavelList.SelectedIndex;
            var selectedContact = (eDexContact)this.ContactsWelvavelList.SelectedObject;
            eDexContact reassignedLink = null; 
            using (Connection connection = Manager.GetNewConnection())
            {
                // Any link-type-1 row for this contact, across all patients, triggers a
                // confirmation; answering No returns before anything is deleted.
                if ((int)connection.ExecuteSQLScalarQuery("SELECT COUNT(*) FROM admin.EntityLink WHERE linktype = 1 AND EntityId = " + this.SelectedEntity.ContactID.ToString()) >= 1)
                {
                    if (MessageBox.Show("At least one patient has this Emergency Contact. Deleting this Emergency Contact will remove it from all patients who currently have it selected. Are you sure you want to delete this Emergency Contact?", "Delete Emergency Contact", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) != DialogResult.Yes)
                    {
                        return;
                    }
                }

                // The same count narrowed to this guarantor's family; a match requires choosing a
                // replacement or cancelling the whole removal.
                if ((int)connection.ExecuteSQLScalarQuery("SELECT COUNT(*) FROM admin.EntityLink WHERE linktype = 1 AND GuarId = " + this.GuarId.ToString() + " AND EntityId = " + this.SelectedEntity.ContactID.ToString()) >= 1)
                {
                    ReplaceEmergencyContact replaceEmergencyContact = new ReplaceEmergencyContact(this.PatId, this.GuarId, this.SelectedEntity);
                    if (replaceEmergencyContact.ShowDialog() == DialogResult.Cancel)
                    {
                        return;
                    }
                    else
                    {
                        // A null result or a contact named "<None>" counts as no replacement,
                        // which later makes the dialog close itself.
                        isProcessComplete = replaceEmergencyContact.outContact != null && !(replaceEmergencyContact.outContact.ContactName == "<None>");   //True if a replacement contact has been selected.
                        if (isProcessComplete)
                        {
                            reassignedLink = replaceEmergencyContact.outContact;
                        }
                    } 
                }
                // The family's placeholder link for this contact is deleted on the same open
                // connection before the contact itself.
                var baseEntityLink = EntityLinkRecord.GetBaseContactForLink(null, this.SelectedEntity.ContactID, (int)Rallato.Common.EntityLinkType.PlaceHolder, this.GuarId);
                if (baseEntityLink != null)
                {
                    baseEntityLink.Delete(connection);
                }
                if (this.SelectedEntity != null)
                {
                    // Clearing SelectedEntity through the property disables Ok, Edit and Remove
                    // until something is selected again.
                    this.SelectedEntity.Delete();
                    this.SelectedEntity = null;
                }

                connection.Close();
            }

            // The row is removed from the list in memory; the list is not reloaded from the
            // database until the end of the method.
            this.ContactsWelvavelList.RemoveObject(this.ContactsWelvavelList.SelectedObject);

            if (isProcessComplete && reassignedLink !=null)               //No cancel option into replace emergency contact has been selected.
            {
                this.ContactsWelvavelList.SelectedObject = reassignedLink;
            }
            else
            {
                // Clamps the old index to the last remaining row. With 3 rows and index 2 removed,
                // 2 rows remain and the index drops to 1; if the list is now empty it ends at -1,
                // which selects nothing.
                while (index > -1 && index > this.ContactsWelvavelList.GetObjectCount() - 1)
                {
                    index--;
                }

                this.ContactsWelvavelList.SelectedIndex = index;
            }

            // If the deleted contact was the one in the original link, DeletedOriginal is raised
            // and the name and relationship fields are cleared.
            if (this._origEntityLink?.Record.ContactID == selectedContact.ContactID)
            {
                this.DeletedOriginal = true;
                this.ContactName.Text = string.Empty;
                this.RelationshipTB.Text = string.Empty;
                this.RelationshipTB.Focus();
            }
            // Without a replacement the dialog closes without setting DialogResult to OK.
            if (!isProcessComplete)
            {
                this.Close();
                return;
            }
            else
            {
                // The field is written directly, so the button states are not refreshed here; the
                // reload and SetSelectedItem then reselect by ContactID.
                this._selectedEntity = (eDexContact)this.ContactsWelvavelList.SelectedObject;
                this.ContactsWelvavelList.EnsureModelVisible(this.ContactsWelvavelList.SelectedObject);
                this.SetSelectedItem();
                this.PopulateEmergencyContacts();
            }
        }

        /// <summary>
        /// Closes the dialog
        /// </summary>
        /// <param name="sender">Object that sender the call back</param>
        /// <param name="e">Event Args</param>
        private void OkBtn_Click(object sender, EventArgs e)
        {
            // Links are saved only when a row is selected; otherwise the dialog still closes with
            // OK and ReturnLink left unchanged.
            if ((this.ContactsWelvavelList.SelectedItem != null) && ((eDexContact)this.ContactsWelvavelList.SelectedObject != null))
            {
                // When a placeholder was created in this session and an original link exists, the
                // original is first pointed at the current selection.
                if ((this.PlaceHolderLink != null) && (this._origEntityLink != null))
                {
                    this._origEntityLink.Record = this.SelectedEntity;
                }
                // Without an original link, a new emergency-contact link is inserted for this
                // patient with the typed relationship and returned through ReturnLink.
                if (this._origEntityLink == null)
                {
                    EntityLinkRecord link = new EntityLinkRecord();
                    link.Patientid = this.PatId;
                    link.GuarId = this.GuarId;
                    link.Linktype = (byte)Rallato.Common.EntityLinkType.EmergencyContact;
                    link.GuarId = this.GuarId;
                    link.Relationship = this.RelationshipTB.Text;
                    link.Record = this.SelectedEntity;
                    link.Insert();
                    this.ReturnLink = link;
                }
                else
                {
                    // With an original link, the link is updated in place to the selected row and
                    // relationship, marked Dirty before Update, and returned.
                    this._origEntityLink.Record = (eDexContact)this.ContactsWelvavelList.SelectedObject;
                    this._origEntityLink.Relationship = this.RelationshipTB.Text;
                    this._origEntityLink.Dirty = true;
                    this._origEntityLink.Update();
                    this.ReturnLink = this._origEntityLink;
                }
            }

            // OK is reported even when no row was selected.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Cancels the form
        /// </summary>
        /// <param name="sender">Control that sent the the event</param>
        /// <param name="e">Empty event argumets</param>
        private void Cancel_Click(object sender, EventArgs e)
        {
            // Restores SelectedEntity to the contact the dialog opened with, or null, so callers
            // reading it after Cancel see the pre-dialog value.
            if (this._origEntityLink != null)
            {
                this.SelectedEntity = this._origEntityLink.Record;
            }
            else
            {
                this.SelectedEntity = null;
            }

            this.Close();
        }

        /// <summary>
        /// Loads the emergency contacts for this option into the dav control
        /// </summary>
        public void PopulateEmergencyContacts()
        {
            // Loads every contact in the emergency contacts category before any family filtering.
            EntityCollection<eDexContact> contacts = eDexContact.LoadAllByCategoryID(ContactCategory.GeCategoryIDFromReserveType(ECategoryReservedType.EmergencyContacts));
            this.ContactsWelvavelList.ClearObjects();
            if (ShowAllChkBox.Checked == false)
            {
                EntityCollection<EntityLinkRecord> links = EntityLinkRecord.GetEmergencyContactsForPatientByFamily(null, this.PatId, this.GuarId);
                // Walks backwards so RemoveAt never shifts entries that have not been checked yet;
                // removing index 3 leaves indexes 0 to 2 where they were.
                for (int i = contacts.Count - 1; i >= 0; i--)
                {
                    bool shouldRemove = true;
                    foreach (EntityLinkRecord link in links)
                    {
                        // Contacts are matched to the family's links by ContactID only; a contact
                        // with no matching link is dropped.
                        if (contacts[i].ContactID == link.Record.ContactID)
                        {
                            shouldRemove = false;
                            break;
                        }
                    }

                    if (shouldRemove)
                    {
                        contacts.RemoveAt(i);
                    }
                }
            }
            this.ContactsWelvavelList.AddObjects(contacts);
            // Clearing and re-adding drops the list selection, so it is restored here from
            // SelectedEntity or the original link.
            this.SetSelectedItem();
        }

        /// <summary>
        /// Updates the Welvavel List with new details when the selected index is changed
        /// </summary>
        /// <param name="sender">Object that sent the event</param>
        /// <param name="e">Empty Event Arguments</param>
        private void ContactsWelvavelList_SelectionChanged(object sender, EventArgs e)
        {
            // A cleared selection yields null here, which disables the Ok, Edit and Remove
            // buttons.
            this.SelectedEntity = (eDexContact)this.ContactsWelvavelList.SelectedObject;
            this.label5.Text = "Emergency Contact's Relationship to patient:";
        }

        /// <summary>
        /// Call back that will enable/disable the button depending on the selected entity
        /// </summary>
        private void UpdateButtons()
        {
            // All three buttons follow the same rule; New stays enabled at all times.
            this.OkBtn.Enabled = this.SelectedEntity != null ? true : false;
            this.EditBtn.Enabled = this.SelectedEntity != null ? true : false;
            this.RemoveBtn.Enabled = this.SelectedEntity != null ? true : false;
        }

        /// <summary>
        /// Loads the form
        /// </summary>
        /// <param name="sender">Form that sent the call back</param>
        /// <param name="e">Empty Event Arguments</param>
        private void SelectFamilyEmergencyContact_Load(object sender, EventArgs e)
        {
            // Reapplies the selection once the form loads, after construction has already filled
            // the list.
            this.SetSelectedItem();
        }

        /// <summary>
        /// Selects the first record that has the contact id of the selected or original contact
        /// </summary>
        private void SetSelectedItem()
        {
            eDexContact selectThis = null;

            // Stays 0 when neither a selection nor an original link exists, so no row matches
            // unless one has ContactID 0.
            int searchFor = 0;

            if (this.SelectedEntity != null)
            {
                searchFor = this.SelectedEntity.ContactID;
            }
            else if (this._origEntityLink != null)
            {
                // Falls back to the contact of the link the dialog was opened with.
                searchFor = this._origEntityLink.Record.ContactID;
            }

            // The first row with the matching ContactID wins.
            foreach (var r in this.ContactsWelvavelList.Objects)
            {
                if (((eDexContact)r).ContactID == searchFor)
                {
                    selectThis = (eDexContact)r;
                    break;
                }
            }

            // Assigning null clears any existing selection when nothing matched.
            this.ContactsWelvavelList.SelectedObject = selectThis;
            if (this.ContactsWelvavelList.SelectedObject != null)
            {
                this.ContactsWelvavelList.EnsureModelVisible(this.ContactsWelvavelList.SelectedObject);
            }
        }

        /// <summary>
        /// Fires when the show all checkbox is checked or unchecked
        /// </summary>
        /// <param name="sender">Checkbox that fired the event</param>
        /// <param name="e">empty event arguments</param>
        private void ShowAllChkBox_CheckedChanged(object sender, EventArgs e)
        {
            // Reloading applies or removes the family filter for the new checkbox state.
            this.PopulateEmergencyContacts();
        }
        /// <summary>
        /// Gets the selected entity link
        /// </summary>
        /// <returns>Always null</returns>
        public EntityLinkRecord GetSelectedEntityLink()
        {
            return null;
        }
        #endregion


        /// <summary>
        /// Initializes the control
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.ContactName = new System.Windows.Forms.Label();
            this.ContactsWelvavelList = new Rallato.Controls.Welvavel.WelvavelControl();
            this.NameCol = new Rallato.Controls.Welvavel.OLVColumn();
            this.PhoneCol = new Rallato.Controls.Welvavel.OLVColumn();
            this.NewBtn = new System.Windows.Forms.Button();
            this.EditBtn = new System.Windows.Forms.Button();
            this.RemoveBtn = new System.Windows.Forms.Button();
            this.OkBtn = new System.Windows.Forms.Button();
            this.Cancel = new System.Windows.Forms.Button();
            this.RelationshipTB = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.searchBar1 = new Rallato.Controls.Welvavel.SearchBar();
            this.ShowAllChkBox = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.ContactsWelvavelList)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(84, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Current Contact:";
            // 
            // ContactName
            // 
            this.ContactName.AutoSize = true;
            this.ContactName.Location = new System.Drawing.Point(99, 9);
            this.ContactName.Name = "ContactName";
            this.ContactName.Size = new System.Drawing.Size(0, 13);
            this.ContactName.TabIndex = 1;
            // 
            // ContactsWelvavelList
            // 
            this.ContactsWelvavelList.AllColumns.Add(this.NameCol);
            this.ContactsWelvavelList.AllColumns.Add(this.PhoneCol);
            this.ContactsWelvavelList.AlternateRowBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(248)))), ((int)(((byte)(249)))));
            this.ContactsWelvavelList.CellEditEnterChangesRows = true;
            this.ContactsWelvavelList.CheckBoxes = false;
            this.ContactsWelvavelList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.NameCol,
            this.PhoneCol});
            this.ContactsWelvavelList.FocusedItem = null;
            this.ContactsWelvavelList.FullRowSelect = true;
            this.ContactsWelvavelList.GrandTotalTextDefault = null;
            this.ContactsWelvavelList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Clickable;
            this.ContactsWelvavelList.HighlightBackgroundColor = System.Drawing.SystemColors.Highlight;
            this.ContactsWelvavelList.HighlightForegroundColor = System.Drawing.SystemColors.HighlightText;
            this.ContactsWelvavelList.Location = new System.Drawing.Point(12, 43);
            this.ContactsWelvavelList.MultiRowSelect = false;
            this.ContactsWelvavelList.Name = "ContactsWelvavelList";
            this.ContactsWelvavelList.ShowGroups = false;
            this.ContactsWelvavelList.Size = new System.Drawing.Size(429, 95);
            this.ContactsWelvavelList.SubTotalTextDefault = null;
            this.ContactsWelvavelList.TabIndex = 2;
            this.ContactsWelvavelList.TileSize = new System.Drawing.Size(0, 0);
            this.ContactsWelvavelList.UnfocusedHighlightBackgroundColor = System.Drawing.SystemColors.Highlight;
            this.ContactsWelvavelList.UnfocusedHighlightForegroundColor = System.Drawing.SystemColors.HighlightText;
            this.ContactsWelvavelList.UseAlternatingBackColors = true;
            this.ContactsWelvavelList.View = System.Windows.Forms.View.Details;
            this.ContactsWelvavelList.SelectionChanged += new System.EventHandler(this.ContactsWelvavelList_SelectionChanged);
            // 
            // NameCol
            // 
            this.NameCol.AspectName = "ContactName";
            this.NameCol.FillsFreeSpace = true;
            this.NameCol.MinimumWidth = 60;
            this.NameCol.Text = "Name";
            this.NameCol.Width = 212;
            // 
            // PhoneCol
            // 
            this.PhoneCol.AspectName = "CellNum.Number";
            this.PhoneCol.AspectToStringFormat = "";
            this.PhoneCol.FillsFreeSpace = true;
            this.PhoneCol.MinimumWidth = 60;
            this.PhoneCol.Text = "Phone number";
            this.PhoneCol.Width = 212;
            // 
            // NewBtn
            // 
            this.NewBtn.Location = new System.Drawing.Point(12, 190);
            this.NewBtn.Name = "NewBtn";
            this.NewBtn.Size = new System.Drawing.Size(75, 23);
            this.NewBtn.TabIndex = 5;
            this.NewBtn.Text = "&New";
            this.NewBtn.UseVisualStyleBackColor = true;
            this.NewBtn.Click += new System.EventHandler(this.NewBtn_Click);
            // 
            // EditBtn
            // 
            this.EditBtn.Enabled = false;
            this.EditBtn.Location = new System.Drawing.Point(96, 190);
            this.EditBtn.Name = "EditBtn";
            this.EditBtn.Size = new System.Drawing.Size(75, 23);
            this.EditBtn.TabIndex = 6;
            this.EditBtn.Text = "&Edit";
            this.EditBtn.UseVisualStyleBackColor = true;
            this.EditBtn.Click += new System.EventHandler(this.EditBtn_Click);
            // 
            // RemoveBtn
            // 
            this.RemoveBtn.Enabled = false;
            this.RemoveBtn.Location = new System.Drawing.Point(177, 190);
            this.RemoveBtn.Name = "RemoveBtn";
            this.RemoveBtn.Size = new System.Drawing.Size(75, 23);
            this.RemoveBtn.TabIndex = 7;
            this.RemoveBtn.Text = "&Remove";
            this.RemoveBtn.UseVisualStyleBackColor = true;
            this.RemoveBtn.Click += new System.EventHandler(this.RemoveBtn_Click);
            // 
            // OkBtn
            // 
            this.OkBtn.Location = new System.Drawing.Point(289, 190);
            this.OkBtn.Name = "OkBtn";
            this.OkBtn.Size = new System.Drawing.Size(75, 23);
            this.OkBtn.TabIndex = 8;
            this.OkBtn.Text = "OK";
            this.OkBtn.UseVisualStyleBackColor = true;
            this.OkBtn.Click += new System.EventHandler(this.OkBtn_Click);
            // 
            // Cancel
            // 
            this.Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Cancel.Location = new System.Drawing.Point(370, 190);
            this.Cancel.Name = "Cancel";
            this.Cancel.Size = new System.Drawing.Size(75, 23);
            this.Cancel.TabIndex = 9;
            this.Cancel.Text = "Cancel";
            this.Cancel.UseVisualStyleBackColor = true;
            this.Cancel.Click += new System.EventHandler(this.Cancel_Click);
            // 
            // RelationshipTB
            // 
            this.RelationshipTB.CausesValidation = false;
            this.RelationshipTB.Location = new System.Drawing.Point(12, 161);
            this.RelationshipTB.MaxLength = 30;
            this.RelationshipTB.Name = "RelationshipTB";
            this.RelationshipTB.Size = new System.Drawing.Size(430, 20);
            this.RelationshipTB.TabIndex = 4;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(18, 145);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(218, 13);
            this.label5.TabIndex = 3;
            this.label5.Text = "Emergency Contact\'s Relationship to patient:";
            // 
            // searchBar1
            // 
            this.searchBar1.BoundControl = this.ContactsWelvavelList;
            this.searchBar1.ClearSelectionOnSearch = true;
            this.searchBar1.Location = new System.Drawing.Point(301, 9);
            this.searchBar1.Name = "searchBar1";
            this.searchBar1.Size = new System.Drawing.Size(140, 20);
            this.searchBar1.TabIndex = 10;
            this.searchBar1.Visible = false;
            // 
            // ShowAllChkBox
            // 
            this.ShowAllChkBox.AutoSize = true;
            this.ShowAllChkBox.Location = new System.Drawing.Point(378, 140);
            this.ShowAllChkBox.Name = "ShowAllChkBox";
            this.ShowAllChkBox.Size = new System.Drawing.Size(67, 17);
            this.ShowAllChkBox.TabIndex = 11;
            this.ShowAllChkBox.Text = "Show &All";
            this.ShowAllChkBox.UseVisualStyleBackColor = true;
            this.ShowAllChkBox.Visible = false;
            this.ShowAllChkBox.CheckedChanged += new System.EventHandler(this.ShowAllChkBox_CheckedChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(18, 27);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(103, 13);
            this.label2.TabIndex = 12;
            this.label2.Text = "Emergency Contact:";
            // 
            // SelectFamilyEmergencyContact
            // 
            this.AcceptButton = this.OkBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.Cancel;
            this.ClientSize = new System.Drawing.Size(454, 219);
            this.ControlBox = false;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.ShowAllChkBox);
            this.Controls.Add(this.searchBar1);
            this.Controls.Add(this.RelationshipTB);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.Cancel);
            this.Controls.Add(this.OkBtn);
            this.Controls.Add(this.RemoveBtn);
            this.Controls.Add(this.EditBtn);
            this.Controls.Add(this.NewBtn);
            this.Controls.Add(this.ContactsWelvavelList);
            this.Controls.Add(this.ContactName);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectFamilyEmergencyContact";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select from Family Emergency Contacts";
            this.Load += new System.EventHandler(this.SelectFamilyEmergencyContact_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ContactsWelvavelList)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
    #endregion
}
