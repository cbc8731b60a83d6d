/*
 * A modal dialog for choosing a patient's pharmacy from every contact in the pharmacy category,
 * and for creating, editing or deleting those contacts. A working EntityLinkRecord holds the
 * current choice; list selection changes build or retarget it, and its setter keeps the label and
 * buttons in step. OK saves the choice: it inserts a new link when there was no original, or
 * points the original link at the selected contact and updates it. Delete removes the contact and
 * its type-3 links in one transaction, and sets DeletedOriginal when the deleted contact was the
 * original's.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Rallato.Controls.Welvavel;
using Rallato.POAssist.eDexEntities;
using Rallato.Common.eDexEntities;
using Rallato.Persist;
using Rallato.Persist.Core;

namespace HealthHistory.Forms
{
    public class SelectPharmacy : Form
    {

        /// <summary>
        /// Patient and guarantor ids written onto each link this dialog creates.
        /// </summary>
        private int _patId = 0;
        private int _guarId = 0;

        /// <summary>
        /// The label shows FullName only when both the link and its Record are set; otherwise it is
        /// cleared. The OK, Edit and Delete buttons are then re-enabled or disabled.
        /// </summary>
        public EntityLinkRecord SelectedEntityLink
        {
            get
            {
                return this._selectedEntityLink;
            }
            set
            {
                this._selectedEntityLink = value;
                if ((this._selectedEntityLink != null) && (this._selectedEntityLink.Record != null))
                {
                    this.PharmacyLbl.Text = this._selectedEntityLink.FullName;
                }
                else
                {
                    this.PharmacyLbl.Text = string.Empty;
                }
                this.UpdateButtons();
            }
        }

        /// <summary>
        /// Set by delete when the removed contact is the original link's contact; callers read it
        /// after the dialog closes.
        /// </summary>
        public bool DeletedOriginal { get; set; }

        /// <summary>
        /// orig may be null. The working link is built from orig with the patient id, and orig
        /// itself is changed only in the OK handler.
        /// </summary>
        public SelectPharmacy(int patId, int guarId, EntityLinkRecord orig)
        {
            this._patId = patId;
            this._guarId = guarId;
            this._orig = orig;
            if (orig != null)
            {
                this._selectedEntityLink = new EntityLinkRecord(orig, patId);
            }
            else
            {
                this._selectedEntityLink = null;
            }

            this.InitializeComponent();
            this.PharmacyWelvavelCtrl.PrimarySortColumn = this.PharmacyCol;
            // Reloads the list and selects the row matching the working link's contact. The label
            // is set below because the field was assigned directly, bypassing the property setter.
            this.PopulatePharmacyContacts();
            if (this._selectedEntityLink != null)
            {
                this.PharmacyLbl.Text = this._selectedEntityLink.FullName;
            }

        }

        /// <summary>
        /// After a successful add, a missing link is created for this patient and guarantor. The
        /// reload then shows the new contact and selects it by ContactID.
        /// </summary>
        private void NewBtn_Click(object sender, EventArgs e)
        {
            AddEditPharmacyContact addedit = new AddEditPharmacyContact(null);
            if (addedit.ShowDialog() == DialogResult.OK)
            {
                if (this.SelectedEntityLink == null)
                {
                    this.SelectedEntityLink = new EntityLinkRecord();
                    this.SelectedEntityLink.GuarId = this._guarId;
                    this.SelectedEntityLink.Patientid = this._patId;
                }
                this.SelectedEntityLink.Record = addedit.SelectedEntity;
                this.PopulatePharmacyContacts();
            }
        }

        private void EditBtn_Click(object sender, EventArgs e)
        {
            // A contact can be linked to many patients, so an edit changes it for all of them.
            if (MessageBox.Show("Editing an existing Pharmacy will affect patients already assigned to this Pharmacy.", "Edit Contact", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.OK)
            {
                AddEditPharmacyContact addedit = new AddEditPharmacyContact(_selectedEntityLink.Record);
                if (addedit.ShowDialog() == DialogResult.OK)
                {
                    this.SelectedEntityLink.Record = addedit.SelectedEntity;
                    this.PopulatePharmacyContacts();
                }
            }
        }

        private void RemoveBtn_Click(object sender, EventArgs e)
        {
            int selIndex = this.PharmacyWelvavelCtrl.SelectedIndex;
            eDexContact delEntity = (eDexContact)this.PharmacyWelvavelCtrl.SelectedObject;
            // The id comes from the working link's record, not from the selected row; the
            // selection handler keeps the two matched.
            int id = _selectedEntityLink.Record.ContactID;
            Manager m = new Manager();
            Connection c = m.CreateConnection();
            // Counts links from all patients to this contact. Confirmation is asked only when
            // there is at least one.
            int linked = (int)c.ExecuteSQLScalarQuery("select count(*) from admin.EntityLink where EntityId = " + id);
            if (linked >=1)
            {
                if (MessageBox.Show("At least one patient has this pharmacy. Deleting this pharmacy will remove it from all patients who currently have it selected. Are you sure you want to delete this pharmacy?", "Delete Pharmacy", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) != DialogResult.Yes)
                {
                    c.Close();
                    return;
                }
            }
            // The count above opened the connection; answering No closes it again.
            c.Open();
            c.BeginTransaction();
            try
            {

                // Type 3 is the same link type the selection handler gives new links. The links
                // are deleted, last to first, before the contact itself.
                EntityCollection<EntityLinkRecord> contacts = EntityLinkRecord.GetContactsByEntityIdAndType(c, id, 3);
                for (int i = contacts.Count - 1; i >= 0; i--)
                {
                    contacts[i].Delete(c);
                }

                _selectedEntityLink.Record.Delete(c);
                c.Commit();
            }
            catch (Exception ex)
            {
                // On failure the transaction is rolled back and the list is left unchanged;
                // finally still closes the connection.
                Console.WriteLine("error removing Pharmacy from EntityLink and Entity tables, transaction rolledback : " + ex.Message);
                c.Rollback();
                return;
            }
            finally
            {
                c.Close();
            }


            this.PharmacyWelvavelCtrl.RemoveObject(this.PharmacyWelvavelCtrl.SelectedObject);

            // refresh the view and ensure that an item is selected ...
            for (; (selIndex > -1) && (selIndex > (this.PharmacyWelvavelCtrl.GetObjectCount() - 1)); selIndex--)
            {
                ;
            }

            // The empty loop above clamps selIndex to the last row. For example, deleting row 4 of
            // 5 leaves 4 rows, so index 4 becomes 3; an emptied list gives -1.
            this.PharmacyWelvavelCtrl.SelectedIndex = selIndex;

            // With no original, the ?. yields null, which never equals a ContactID.
            if ((this._orig?.Record.ContactID) == delEntity.ContactID)
            {
                this.DeletedOriginal = true;
                this.PharmacyLbl.Text = string.Empty;
            }

            // This may be null when the list is now empty.
            this._selectedEntityLink.Record = (eDexContact)this.PharmacyWelvavelCtrl.SelectedObject;
            this.PharmacyWelvavelCtrl.EnsureModelVisible(this.PharmacyWelvavelCtrl.SelectedObject);
            this.UpdateButtons();
        }

        /// <summary>
        /// Nothing is saved unless a row is selected. The original is updated when its Record is a
        /// different object from the selected row; this compares references, not ContactIDs. Dirty
        /// is set before Update.
        /// </summary>
        private void OkBtn_Click(object sender, EventArgs e)
        {
            if (this.PharmacyWelvavelCtrl.SelectedItem != null)
            {
                if ((this._orig == null) && (this.SelectedEntityLink != null) && (this._linkCreatedHere))
                {
                    this.SelectedEntityLink.Insert();
                }

                if ((this._orig != null) && (this._orig.Record != (eDexContact)this.PharmacyWelvavelCtrl.SelectedObject))
                {
                    this._orig.Record = (eDexContact)this.PharmacyWelvavelCtrl.SelectedObject;
                    this._orig.Dirty = true;
                    this._orig.Update();
                }
            }

            // The result is OK even when no row was selected and nothing was saved.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// The button's DialogResult is Cancel, and nothing is saved.
        /// </summary>
        private void CancelBtn_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// All three buttons depend only on whether a working link exists.
        /// </summary>
        private void UpdateButtons()
        {
            this.OkBtn.Enabled = (this.SelectedEntityLink != null);
            this.EditBtn.Enabled = (this.SelectedEntityLink != null);
            this.RemoveBtn.Enabled = (this.SelectedEntityLink != null);
        }

        /// <summary>
        /// With no original, or no working link, each change builds a fresh type-3 link and marks
        /// it for insert on OK. An empty selection drops both the link and the mark. Copying the
        /// original's EntityLinkId makes the working link refer to the same stored row.
        /// </summary>
        private void PharmacyWelvavelCtrl_SelectionChanged(object sender, EventArgs e)
        {
            if ((this._orig == null) || (this.SelectedEntityLink == null))
            {
                this.SelectedEntityLink = new EntityLinkRecord();
                this.SelectedEntityLink.GuarId = this._guarId;
                this.SelectedEntityLink.Patientid = this._patId;
                this.SelectedEntityLink.Linktype = (byte)3;
                this._linkCreatedHere = true;
            }


            if (this.PharmacyWelvavelCtrl.SelectedObject == null)
            {
                this.SelectedEntityLink = null;
                this._linkCreatedHere = false;
            }
            else
            {
                this.SelectedEntityLink.Record = (eDexContact)this.PharmacyWelvavelCtrl.SelectedObject;
            }

            if ((this.SelectedEntityLink != null) && (this._orig != null))
            {
                this.SelectedEntityLink.EntityLinkId = this._orig.EntityLinkId;
            }

            this.UpdateButtons();
        }

        /// <summary>
        /// Loads every pharmacy-category contact and selects the one whose ContactID matches the
        /// working link's contact, falling back to the original's. When neither matches, no row is
        /// selected.
        /// </summary>
        private void PopulatePharmacyContacts()
        {
            this.PharmacyWelvavelCtrl.ClearObjects();
            EntityCollection<eDexContact> contacts = eDexContact.LoadAllByCategoryID(ContactCategory.GeCategoryIDFromReserveType(ECategoryReservedType.Pharmacies));
            this.PharmacyWelvavelCtrl.AddObjects(contacts);
            eDexContact selContact = null;
            int _selID = 0;

            if (this.SelectedEntityLink != null)
            {
                _selID = this.SelectedEntityLink.Record.ContactID;
            }
            else if (this._orig != null)
            {
                _selID = this._orig.Record.ContactID;
            }

            foreach (eDexContact cnt in PharmacyWelvavelCtrl.Objects)
            {
                if (cnt.ContactID == _selID)
                {
                    selContact = cnt;
                    break;
                }
            }

            this.PharmacyWelvavelCtrl.SelectedObject = selContact;

            if (this.PharmacyWelvavelCtrl.SelectedObject != null)
            {
                this.PharmacyWelvavelCtrl.EnsureModelVisible(this.PharmacyWelvavelCtrl.SelectedObject);
            }
        }

        /// <summary>
        /// Disposes the designer container when there is one, then the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Columns bind by AspectName to Name, WorkNum.Number, FaxNum.Number and LocationNote, with
        /// Phone shown before Fax. Enter and Escape map to OK and Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.CancelBtn = new Button();
            this.OkBtn = new Button();
            this.RemoveBtn = new Button();
            this.EditBtn = new Button();
            this.NewBtn = new Button();
            this.searchBar1 = new SearchBar();
            this.PharmacyWelvavelCtrl = new WelvavelControl();
            this.PharmacyCol = new OLVColumn();
            this.FaxCol = new OLVColumn();
            this.PhoneCol = new OLVColumn();
            this.LocationCol = new OLVColumn();
            this.PharmacyLbl = new Label();
            this.label1 = new Label();
            ((System.ComponentModel.ISupportInitialize)(this.PharmacyWelvavelCtrl)).BeginInit();
            this.SuspendLayout();
            this.CancelBtn.DialogResult = DialogResult.Cancel;
            this.CancelBtn.Location = new Point(457, 238);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Size = new Size(75, 23);
            this.CancelBtn.TabIndex = 8;
            this.CancelBtn.Text = "Cancel";
            this.CancelBtn.UseVisualStyleBackColor = true;
            this.CancelBtn.Click += new EventHandler(this.CancelBtn_Click);
            this.OkBtn.Location = new Point(376, 238);
            this.OkBtn.Name = "OkBtn";
            this.OkBtn.Size = new Size(75, 23);
            this.OkBtn.TabIndex = 7;
            this.OkBtn.Text = "OK";
            this.OkBtn.UseVisualStyleBackColor = true;
            this.OkBtn.Click += new EventHandler(this.OkBtn_Click);
            this.RemoveBtn.Enabled = false;
            this.RemoveBtn.Location = new Point(174, 238);
            this.RemoveBtn.Name = "RemoveBtn";
            this.RemoveBtn.Size = new Size(75, 23);
            this.RemoveBtn.TabIndex = 6;
            this.RemoveBtn.Text = "&Delete";
            this.RemoveBtn.UseVisualStyleBackColor = true;
            this.RemoveBtn.Click += new EventHandler(this.RemoveBtn_Click);
            this.EditBtn.Enabled = false;
            this.EditBtn.Location = new Point(93, 238);
            this.EditBtn.Name = "EditBtn";
            this.EditBtn.Size = new Size(75, 23);
            this.EditBtn.TabIndex = 5;
            this.EditBtn.Text = "&Edit";
            this.EditBtn.UseVisualStyleBackColor = true;
            this.EditBtn.Click += new EventHandler(this.EditBtn_Click);
            this.NewBtn.Location = new Point(12, 238);
            this.NewBtn.Name = "NewBtn";
            this.NewBtn.Size = new Size(75, 23);
            this.NewBtn.TabIndex = 4;
            this.NewBtn.Text = "&New";
            this.NewBtn.UseVisualStyleBackColor = true;
            this.NewBtn.Click += new EventHandler(this.NewBtn_Click);
            this.searchBar1.BoundControl = this.PharmacyWelvavelCtrl;
            this.searchBar1.ClearSelectionOnSearch = true;
            this.searchBar1.Location = new Point(392, 9);
            this.searchBar1.Name = "searchBar1";
            this.searchBar1.Size = new Size(140, 20);
            this.searchBar1.TabIndex = 2;
            this.PharmacyWelvavelCtrl.AllColumns.Add(this.PharmacyCol);
            this.PharmacyWelvavelCtrl.AllColumns.Add(this.FaxCol);
            this.PharmacyWelvavelCtrl.AllColumns.Add(this.PhoneCol);
            this.PharmacyWelvavelCtrl.AllColumns.Add(this.LocationCol);
            this.PharmacyWelvavelCtrl.AlternateRowBackColor = Color.FromArgb(238, 248, 249);
            this.PharmacyWelvavelCtrl.CellEditEnterChangesRows = true;
            this.PharmacyWelvavelCtrl.CheckBoxes = false;
            this.PharmacyWelvavelCtrl.Columns.AddRange(new ColumnHeader[] { this.PharmacyCol, this.FaxCol, PhoneCol, this.LocationCol });
            this.PharmacyWelvavelCtrl.FocusedItem = null;
            this.PharmacyWelvavelCtrl.FullRowSelect = true;
            this.PharmacyWelvavelCtrl.GrandTotalTextDefault = null;
            this.PharmacyWelvavelCtrl.HeaderStyle = ColumnHeaderStyle.Clickable;
            this.PharmacyWelvavelCtrl.HighlightBackgroundColor = SystemColors.Highlight;
            this.PharmacyWelvavelCtrl.HighlightForegroundColor = SystemColors.HighlightText;
            this.PharmacyWelvavelCtrl.Location = new Point(12, 35);
            this.PharmacyWelvavelCtrl.MultiRowSelect = false;
            this.PharmacyWelvavelCtrl.Name = "PharmacyWelvavelCtrl";
            this.PharmacyWelvavelCtrl.ShowGroups = false;
            this.PharmacyWelvavelCtrl.Size = new Size(520, 188);
            this.PharmacyWelvavelCtrl.SubTotalTextDefault = null;
            this.PharmacyWelvavelCtrl.TabIndex = 3;
            this.PharmacyWelvavelCtrl.TileSize = new Size(0, 0);
            this.PharmacyWelvavelCtrl.UnfocusedHighlightBackgroundColor = SystemColors.Highlight;
            this.PharmacyWelvavelCtrl.UnfocusedHighlightForegroundColor = SystemColors.HighlightText;
            this.PharmacyWelvavelCtrl.UseAlternatingBackColors = true;
            this.PharmacyWelvavelCtrl.View = View.Details;
            this.PharmacyWelvavelCtrl.PrimarySortColumn = this.PharmacyCol;
            this.PharmacyWelvavelCtrl.SelectionChanged += new EventHandler(this.PharmacyWelvavelCtrl_SelectionChanged);
            this.PharmacyCol.AspectName = "Name";
            this.PharmacyCol.FillsFreeSpace = true;
            this.PharmacyCol.MinimumWidth = 3;
            this.PharmacyCol.Text = "Pharmacy";
            this.PharmacyCol.Width = 129;
            this.FaxCol.AspectName = "FaxNum.Number";
            this.FaxCol.DisplayIndex = 2;
            this.FaxCol.FillsFreeSpace = true;
            this.FaxCol.MinimumWidth = 3;
            this.FaxCol.Text = "Fax";
            this.FaxCol.Width = 129;
            this.PhoneCol.AspectName = "WorkNum.Number";
            this.PhoneCol.DisplayIndex = 1;
            this.PhoneCol.FillsFreeSpace = true;
            this.PhoneCol.MinimumWidth = 3;
            this.PhoneCol.Text = "Phone";
            this.PhoneCol.Width = 129;
            this.LocationCol.AspectName = "LocationNote";
            this.LocationCol.FillsFreeSpace = true;
            this.LocationCol.MinimumWidth = 3;
            this.LocationCol.Text = "Location";
            this.LocationCol.Width = 129;
            this.PharmacyLbl.AutoSize = true;
            this.PharmacyLbl.Location = new Point(113, 10);
            this.PharmacyLbl.Name = "PharmacyLbl";
            this.PharmacyLbl.Size = new Size(0, 13);
            this.PharmacyLbl.TabIndex = 1;
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 10);
            this.label1.Name = "label1";
            this.label1.Size = new Size(94, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Current Pharmacy:";
            this.AcceptButton = this.OkBtn;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.CancelBtn;
            this.ClientSize = new Size(544, 270);
            this.ControlBox = false;
            this.Controls.Add(this.CancelBtn);
            this.Controls.Add(this.OkBtn);
            this.Controls.Add(this.RemoveBtn);
            this.Controls.Add(this.EditBtn);
            this.Controls.Add(this.NewBtn);
            this.Controls.Add(this.searchBar1);
            this.Controls.Add(this.PharmacyLbl);
            this.Controls.Add(this.PharmacyWelvavelCtrl);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectPharmacy";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Select Pharmacy";
            ((System.ComponentModel.ISupportInitialize)(this.PharmacyWelvavelCtrl)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private EntityLinkRecord _orig;
        private EntityLinkRecord _selectedEntityLink;
        /// <summary>
        /// True only while the selection handler's freshly built link is current; it gates the
        /// Insert on OK.
        /// </summary>
        private bool _linkCreatedHere = false;
        private System.ComponentModel.IContainer components = null;
        private Button CancelBtn;
        private Button OkBtn;
        private Button RemoveBtn;
        private Button EditBtn;
        private Button NewBtn;
        private SearchBar searchBar1;
        private WelvavelControl PharmacyWelvavelCtrl;
        private Label PharmacyLbl;
        private Label label1;
        private OLVColumn PharmacyCol;
        private OLVColumn PhoneCol;
        private OLVColumn FaxCol;
        private OLVColumn LocationCol;
    }
}
