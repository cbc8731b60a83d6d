/*
 * Shows a modal dialog that lists, adds, edits and deletes the document categories held by a
 * DocumentManager. Launch checks a permission before it builds the form. The constructor fills the
 * grid and subscribes to the manager's InfoChangedEvent, so every change the manager reports
 * reloads the list and keeps the previous selection by Key. Each row wraps one category in
 * SetupCategoryDisplayClass, which looks up its attachment type description once, when the row is
 * built. The add handler selects the new row right after CreateNewCategory returns, so it can only
 * find that row if the grid was repopulated during that call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Rallato.Common;
using Rallato.Common.Security;
using Rallato.Controls;
using Rallato.Controls.Welvavel;
using Rallato.Controls.Core.Buttons;
using Rallato.Controls.Core.Misc;
using Rallato.POAssist;
using Rallato.POAssist.Documents;
using Rallato.PORep.Claims;
using Rallato.Shared.Legacy;

namespace Rallato.Document.CommonUtils.HelperForms.SetupForms
{
    public class DocCenterTypesSetup : System.Windows.Forms.Form
    {
        private DocumentManager _man;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button closeButton;

        /// <summary>
        /// All callers must use this static so rights can be checked
        /// </summary>
        /// <param name="man"></param>
        public static void Launch(DocumentManager man)
        {
            // Runs on every launch, before any control of the form is created.
            Application.EnableVisualStyles();
            // Without the right, no form is created and the method returns without any message.
            if (Password.CheckRights(EPermission.DocCenterSetup))
            {
                DocCenterTypesSetup dCTS = new DocCenterTypesSetup(man);
                dCTS.ShowDialog();
            }
        }

        /// <summary>
        /// Private so that Launch, with its rights check, is the only way to open the form.
        /// </summary>
        private DocCenterTypesSetup(DocumentManager man)
        {
            InitializeComponent();
            // Runs before _man is assigned, so Populate and HandleAddButtonEnabling take the
            // manager as a parameter instead of reading the field.
            Populate(man);

            _man = man;
            _newCategoryTextBox.MaxLength = 40;

            // Every InfoChangedEvent from the manager rebuilds the whole grid through Populate,
            // including changes made from dialogs opened by this form.
            _man.InfoChangedEvent +=new Rallato.POAssist.InfoChanged(DocumentManger_InfoChangedEvent);

            // Remove/Disable default claim attachment
            // type drop-down if its ADA mode
            if(Rallato.Common.BussinessRegionGetter.BusinessRuleRegion == Rallato.Common.EBusinessRuleRegion.USA)
            {
                // In the USA region the attachment type column is removed from both the visible
                // and the full column lists, and the description fills the freed width. The combo
                // is only hidden, and it stays bound by Populate, so AddButton_Click still reads
                // its selected value.
                _welvavelControl.Columns.Remove(_x12DefDescColumn);
                _welvavelControl.AllColumns.Remove(_x12DefDescColumn);
                _newCategoryTextBox.Width = _welvavelControl.Width;
                _descriptionColumn.FillsFreeSpace = true;
                _DefClaimAttachTypeLabel.Visible = false;
                _x12CategoryCombo.Enabled = _x12CategoryCombo.Visible = false;
            }

        }

        /// <summary>
        /// Row adapter for the grid: the designer binds the columns by AspectName to CategoryName
        /// and X12Description.
        /// </summary>
        internal class SetupCategoryDisplayClass
        {
            private readonly DCDocumentCategory _cat;
            private readonly string _x12Description;


            public SetupCategoryDisplayClass(DCDocumentCategory cat)
            {
                _cat = cat;
                // One lookup per category on every Populate. When no record is found the
                // description is null and the cell stays empty.
                var eAtype = ElectronicAttachmentTypeRecord.LoadById((short)_cat.X12DefId);

                _x12Description = eAtype == null ? null : eAtype.Description;

            }

            public string X12Description
            {
                get
                {
                    return _x12Description;
                }
            }

            public string CategoryName
            {
                get { return _cat.Name; }
            }

            public DCDocumentCategory cat
            {
                get
                {
                    return _cat;
                }
            }

            /// <summary>
            /// Builds new wrapper objects on each call, one per category, in the manager's order.
            /// </summary>
            public static List<SetupCategoryDisplayClass> FromManager(DocumentManager man)
            {
                List<SetupCategoryDisplayClass> scdc = new List<SetupCategoryDisplayClass>();
                foreach (var cat in man.Categories)
                {
                    scdc.Add(new SetupCategoryDisplayClass(cat));
                }
                return scdc;
            }
        }

        /// <summary>
        /// The selected Category
        /// </summary>
        public DCDocumentCategory SelectedCategory
        {
            get
            {
                // Null when nothing is selected or when the selected object is not a row wrapper.
                SetupCategoryDisplayClass sellot = _welvavelControl.SelectedObject as SetupCategoryDisplayClass;

                return sellot == null ? null : sellot.cat;

            }
        }

        #region private helper methods

        void DocumentManger_InfoChangedEvent(object changedObject, POAEventArgs e)
        {
            Populate(_man);
        }

        /// <summary>
        /// Rebinds the attachment type combo, replaces all grid rows, restores the earlier
        /// selection and then recomputes the add button, because both the row count and the set of
        /// names in use may have changed.
        /// </summary>
        private void Populate(DocumentManager man)
        {
            // DisplayMember and ValueMember are set before DataSource so that the binding uses
            // them at once.
            _x12CategoryCombo.DisplayMember = "Description";
            _x12CategoryCombo.ValueMember = "X12Id";
            _x12CategoryCombo.DataSource = ElectronicAttachmentTypeRecord.LoadAll(false);

            SetupCategoryDisplayClass lastSelectedCategoryDisplayClass;

            // Captured before SetObjects, because replacing the objects drops the current
            // selection.
            lastSelectedCategoryDisplayClass = _welvavelControl.SelectedObject as SetupCategoryDisplayClass;


            _welvavelControl.SetObjects(SetupCategoryDisplayClass.FromManager(man));

            if (lastSelectedCategoryDisplayClass != null)
            {
                foreach (SetupCategoryDisplayClass obj in _welvavelControl.Objects)
                {
                    // Compared by Key, not by reference, because FromManager created new wrapper
                    // instances.
                    if (lastSelectedCategoryDisplayClass.cat.Key == obj.cat.Key)
                    {
                        _welvavelControl.SelectedObject = obj;
                        break;
                    }
                }
            }

            
                      
            HandleAddButtonEnabling(man);
        }

        private void WelvavelControl_SelectionChanged(object sender, System.EventArgs e)
        {
            DCDocumentCategory cat = SelectedCategory;

            bool isValid = true;

            // Change and delete stay disabled when nothing is selected, or the category is invalid
            // or reserved.
            if(cat == null || !cat.IsValid || cat.IsReservedCategory)
            {
                isValid = false;
            }

            changeButton.Enabled = deleteButton.Enabled = isValid;
        }

        private void HandleAddButtonEnabling(DocumentManager man)
        {
            // Trimmed the same way AddButton_Click trims it, so "  Xray " is checked and created
            // as "Xray".
            string newCategoryName = _newCategoryTextBox.Text.Trim();
            bool catExistsAlready =  false;

            catExistsAlready = man.IsCategoryNameInUse(newCategoryName);

            // Enabled only for a non-empty name that is not in use and while fewer than 99 rows
            // are listed. With 99 rows the button stays off even for a new name.
            _addButton.Enabled = !catExistsAlready && _welvavelControl.GetItemCount() < 99 && newCategoryName != string.Empty;

            if (catExistsAlready)
            {
                // The error icon sits on the add button; the empty string in the else branch
                // clears it.
                _rallatoErrorProvider1.SetError(_addButton, "There is already a document type with the name \"" + newCategoryName + "\".");
            }
            else
            {
                _rallatoErrorProvider1.SetError(_addButton, "");
            }
        }

        #endregion

        #region UI events

        private void NewCategoryTextBox_TextChanged(object sender, System.EventArgs e)
        {
            HandleAddButtonEnabling(_man);
        }

        private void AddButton_Click(object sender, System.EventArgs e)
        {
            DCDocumentCategory dcdc;

            // The cast unboxes the combo's X12Id value, so it succeeds only if that value is
            // stored as a byte.
            dcdc = _man.CreateNewCategory(_newCategoryTextBox.Text.Trim(), (byte)_x12CategoryCombo.SelectedValue, false);

            if (dcdc == null)
            {
                MessageBox.Show("Error unable to create new Document Center Type!"
                    , "Document Center"
                    , MessageBoxButtons.OK
                    , MessageBoxIcon.Warning);
                return;
            }

            _newCategoryTextBox.Text = string.Empty;
            // Requires the combo to hold at least one item; index 0 on an empty list throws.
            _x12CategoryCombo.SelectedIndex = 0;

            foreach (SetupCategoryDisplayClass obj in _welvavelControl.Objects)
            {
                if (obj.cat.Key == dcdc.Key)
                {
                    _welvavelControl.SelectedObject = obj;
                    _welvavelControl.EnsureVisible(_welvavelControl.SelectedIndex);
                }
            }
        }

        private void DeleteButton_Click(object sender, System.EventArgs e)
        {

            DCDocumentCategory catToRemove = SelectedCategory;

            if (catToRemove == null)
            {
                return;
            }

            // 1 means no documents use the category, which leads to a plain confirmation.
            // ReassignDocumentCategory returns 0 to cancel, or 2 when the documents were moved and
            // the user has already confirmed.
            int response = 1;
            DCDocument[] docs = _man.LoadDocumentsForCategory(catToRemove);
            // Any single locked document blocks the delete before the user is asked anything.
            foreach (DCDocument doot in docs)
            {
                if (doot.IsLocked)
                {
                    MessageBox.Show("This document type is assigned to records"
                        + " that have been signed and may not be changed/deleted."
                        , "Pelnero Document Center"
                        , MessageBoxButtons.OK
                        , MessageBoxIcon.Exclamation
                        );
                    return;
                }
            }

            if (docs.Length != 0)
            {
                // The user confirms first, then picks a target category, and all documents are
                // moved before the category is deleted.
                response = ReassignDocumentCategory(catToRemove);
            }

            switch (response)
            {
                case 0:
                    return;
                case 2:
                    break;
                default:
                    if (MessageBox.Show("DELETE Document Type?"
                        , "Document Center"
                        , MessageBoxButtons.YesNo
                        , MessageBoxIcon.Exclamation
                        ) != DialogResult.Yes)
                        return;    // bail out
                    break;
            }

            // A failed delete only shows a message. Nothing is rolled back, so documents already
            // reassigned stay in the other category.
            DBOpResult result = catToRemove.DbDelete();
            if (result.Result != EDBResult.Success)
            {
                MessageBox.Show("Error, unable to delete Document Type."
                    , "Document Center"
                    , MessageBoxButtons.OK
                    , MessageBoxIcon.Error);
            }

        }

        /// <returns> 0=no, 2=reassigned</returns>
        private int ReassignDocumentCategory(DCDocumentCategory catToRemove)
        {
            // Returns 0 when the user answers No, cancels the pick, or when the reassignment
            // fails. It returns 2 only when every document was moved.
            DialogResult response = MessageBox.Show
                ("DELETE document type \"" + catToRemove.Name + "\"?"
                , "Document Center"
                , MessageBoxButtons.YesNo
                , MessageBoxIcon.Question
                );

            if (response == DialogResult.No)
            {
                return 0;
            }
            // Null means no other category was chosen.
            DCDocumentCategory otherCat = ReassignDocTypeCategory.Launch(catToRemove, _man);
            if (otherCat == null)
            {
                return 0;
            }
            if (otherCat != null && !_man.ReassignDocumentCategories(catToRemove, otherCat))
            {
                MessageBox.Show
                    ("Couldn't reassign all the documents with a category of \""
                    + catToRemove.Name
                    + "\".\nThis category may not currently be deleted."
                    , "Document Center"
                    , MessageBoxButtons.OK
                    , MessageBoxIcon.Information
                    );
            }
            else
            {
                // success!
                return 2;
            }
            return 0;
        }

        private void ChangeButton_Click(object sender, System.EventArgs e)
        {
            // Reached only while a valid row is selected, because WelvavelControl_SelectionChanged
            // disables this button otherwise. With no selection the as-cast yields null and this
            // line throws.
            ChangeDocumentTypeForm.Launch((_welvavelControl.SelectedObject as SetupCategoryDisplayClass).cat);
        }
        #endregion

        #region Designer generated code
        private Rallato.Controls.CueTextBox _newCategoryTextBox;
        private Rallato.Controls.Core.Buttons.AddButton _addButton;
        private Rallato.Controls.Core.Buttons.EditButton changeButton;
        private Rallato.Controls.Core.Buttons.DeleteButton deleteButton;
        private Rallato.Controls.Core.Misc.RallatoErrorProvider _rallatoErrorProvider1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label _DefClaimAttachTypeLabel;
        private System.Windows.Forms.ComboBox _x12CategoryCombo;
        private WelvavelControl _welvavelControl;
        private OLVColumn _descriptionColumn;
        private OLVColumn _x12DefDescColumn;
        private System.Windows.Forms.Label _lineLabel;
        private ToolTip toolTip1;

        /// <summary>
        /// Disposing components also disposes the error provider and tooltip, which were created
        /// with that container.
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
        /// The Close button returns DialogResult.OK and is the AcceptButton, so Enter also closes
        /// the dialog. ControlBox is off, so the window has no title-bar close button.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DocCenterTypesSetup));
            Rallato.Controls.Welvavel.CellEditKeyEngine cellEditKeyEngine1 = new Rallato.Controls.Welvavel.CellEditKeyEngine();
            this._newCategoryTextBox = new Rallato.Controls.CueTextBox();
            this.closeButton = new System.Windows.Forms.Button();
            this._addButton = new Rallato.Controls.Core.Buttons.AddButton();
            this.changeButton = new Rallato.Controls.Core.Buttons.EditButton();
            this.deleteButton = new Rallato.Controls.Core.Buttons.DeleteButton();
            this._rallatoErrorProvider1 = new Rallato.Controls.Core.Misc.RallatoErrorProvider(this.components);
            this.label2 = new System.Windows.Forms.Label();
            this._x12CategoryCombo = new System.Windows.Forms.ComboBox();
            this._DefClaimAttachTypeLabel = new System.Windows.Forms.Label();
            this._welvavelControl = new Rallato.Controls.Welvavel.WelvavelControl();
            this._descriptionColumn = new Rallato.Controls.Welvavel.OLVColumn();
            this._x12DefDescColumn = new Rallato.Controls.Welvavel.OLVColumn();
            this._lineLabel = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this._rallatoErrorProvider1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._welvavelControl)).BeginInit();
            this.SuspendLayout();
            // 
            // _newCategoryTextBox
            // 
            this._newCategoryTextBox.CueText = "Type description required to add";
            this._newCategoryTextBox.Location = new System.Drawing.Point(14, 31);
            this._newCategoryTextBox.Name = "_newCategoryTextBox";
            this._newCategoryTextBox.Size = new System.Drawing.Size(244, 20);
            this._newCategoryTextBox.TabIndex = 1;
            this._newCategoryTextBox.TextChanged += new System.EventHandler(this.NewCategoryTextBox_TextChanged);
            // 
            // closeButton
            // 
            this.closeButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.closeButton.Location = new System.Drawing.Point(441, 214);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(75, 23);
            this.closeButton.TabIndex = 2;
            this.closeButton.Text = "Close";
            this.closeButton.UseVisualStyleBackColor = true;
            // 
            // _addButton
            // 
            this._addButton.Enabled = false;
            this._addButton.Location = new System.Drawing.Point(471, 28);
            this._addButton.Margin = new System.Windows.Forms.Padding(0);
            this._addButton.Name = "_addButton";
            this._addButton.Size = new System.Drawing.Size(35, 24);
            this._addButton.TabIndex = 3;
            this.toolTip1.SetToolTip(this._addButton, "Add New Document Type");
            this._addButton.UseVisualStyleBackColor = true;
            this._addButton.Click += new System.EventHandler(this.AddButton_Click);
            // 
            // changeButton
            // 
            this.changeButton.Enabled = false;
            this.changeButton.Location = new System.Drawing.Point(471, 67);
            this.changeButton.Margin = new System.Windows.Forms.Padding(0);
            this.changeButton.Name = "changeButton";
            this.changeButton.Size = new System.Drawing.Size(35, 24);
            this.changeButton.TabIndex = 4;
            this.toolTip1.SetToolTip(this.changeButton, "Edit Selected Document Type");
            this.changeButton.UseVisualStyleBackColor = true;
            this.changeButton.Click += new System.EventHandler(this.ChangeButton_Click);
            // 
            // deleteButton
            // 
            this.deleteButton.Enabled = false;
            this.deleteButton.Location = new System.Drawing.Point(471, 96);
            this.deleteButton.Margin = new System.Windows.Forms.Padding(0);
            this.deleteButton.Name = "deleteButton";
            this.deleteButton.Size = new System.Drawing.Size(35, 24);
            this.deleteButton.TabIndex = 5;
            this.toolTip1.SetToolTip(this.deleteButton, "Delete Selected Document Type");
            this.deleteButton.UseVisualStyleBackColor = true;
            this.deleteButton.Click += new System.EventHandler(this.DeleteButton_Click);
            // 
            // _rallatoErrorProvider1
            // 
            this._rallatoErrorProvider1.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this._rallatoErrorProvider1.ContainerControl = this;
            this._rallatoErrorProvider1.Icon = ((System.Drawing.Icon)(resources.GetObject("_rallatoErrorProvider1.Icon")));
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 13);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(63, 13);
            this.label2.TabIndex = 7;
            this.label2.Text = "Description:";
            // 
            // _x12CategoryCombo
            // 
            this._x12CategoryCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._x12CategoryCombo.FormattingEnabled = true;
            this._x12CategoryCombo.Location = new System.Drawing.Point(265, 30);
            this._x12CategoryCombo.Name = "_x12CategoryCombo";
            this._x12CategoryCombo.Size = new System.Drawing.Size(198, 21);
            this._x12CategoryCombo.TabIndex = 8;
            // 
            // _DefClaimAttachTypeLabel
            // 
            this._DefClaimAttachTypeLabel.AutoSize = true;
            this._DefClaimAttachTypeLabel.Location = new System.Drawing.Point(263, 13);
            this._DefClaimAttachTypeLabel.Name = "_DefClaimAttachTypeLabel";
            this._DefClaimAttachTypeLabel.Size = new System.Drawing.Size(156, 13);
            this._DefClaimAttachTypeLabel.TabIndex = 9;
            this._DefClaimAttachTypeLabel.Text = "Default Claim Attachment Type:";
            // 
            // _welvavelControl
            // 
            this._welvavelControl.AllColumns.Add(this._descriptionColumn);
            this._welvavelControl.AllColumns.Add(this._x12DefDescColumn);
            this._welvavelControl.AlternateRowBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(248)))), ((int)(((byte)(249)))));
            this._welvavelControl.CellEditEnterChangesRows = true;
            this._welvavelControl.CellEditKeyEngine = cellEditKeyEngine1;
            this._welvavelControl.CheckBoxes = false;
            this._welvavelControl.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._descriptionColumn,
            this._x12DefDescColumn});
            this._welvavelControl.FocusedItem = null;
            this._welvavelControl.FullRowSelect = true;
            this._welvavelControl.GrandTotalTextDefault = null;
            this._welvavelControl.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Clickable;
            this._welvavelControl.HighlightBackgroundColor = System.Drawing.SystemColors.Highlight;
            this._welvavelControl.HighlightForegroundColor = System.Drawing.SystemColors.HighlightText;
            this._welvavelControl.Location = new System.Drawing.Point(12, 67);
            this._welvavelControl.MultiRowSelect = false;
            this._welvavelControl.Name = "_welvavelControl";
            this._welvavelControl.RowHeight = -1;
            this._welvavelControl.ShowCommandMenuOnRightClick = true;
            this._welvavelControl.ShowGroups = false;
            this._welvavelControl.Size = new System.Drawing.Size(456, 140);
            this._welvavelControl.SubTotalTextDefault = null;
            this._welvavelControl.TabIndex = 10;
            this._welvavelControl.TileSize = new System.Drawing.Size(0, 0);
            this._welvavelControl.UnfocusedHighlightBackgroundColor = System.Drawing.SystemColors.Highlight;
            this._welvavelControl.UnfocusedHighlightForegroundColor = System.Drawing.SystemColors.HighlightText;
            this._welvavelControl.UseAlternatingBackColors = true;
            this._welvavelControl.View = System.Windows.Forms.View.Details;
            this._welvavelControl.SelectionChanged += new System.EventHandler(this.WelvavelControl_SelectionChanged);
            // 
            // _descriptionColumn
            // 
            this._descriptionColumn.AspectName = "CategoryName";
            this._descriptionColumn.Groupable = false;
            this._descriptionColumn.MinimumWidth = 3;
            this._descriptionColumn.Text = "Description";
            this._descriptionColumn.Width = 250;
            // 
            // _x12DefDescColumn
            // 
            this._x12DefDescColumn.AspectName = "X12Description";
            this._x12DefDescColumn.FillsFreeSpace = true;
            this._x12DefDescColumn.Groupable = false;
            this._x12DefDescColumn.MinimumWidth = 3;
            this._x12DefDescColumn.Text = "Attachment Type";
            this._x12DefDescColumn.Width = 202;
            // 
            // _lineLabel
            // 
            this._lineLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._lineLabel.Location = new System.Drawing.Point(13, 58);
            this._lineLabel.Margin = new System.Windows.Forms.Padding(0);
            this._lineLabel.MaximumSize = new System.Drawing.Size(600, 2);
            this._lineLabel.Name = "_lineLabel";
            this._lineLabel.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this._lineLabel.Size = new System.Drawing.Size(490, 1);
            this._lineLabel.TabIndex = 11;
            // 
            // DocCenterTypesSetup
            // 
            this.AcceptButton = this.closeButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(524, 241);
            this.ControlBox = false;
            this.Controls.Add(this._lineLabel);
            this.Controls.Add(this.label2);
            this.Controls.Add(this._newCategoryTextBox);
            this.Controls.Add(this._welvavelControl);
            this.Controls.Add(this._DefClaimAttachTypeLabel);
            this.Controls.Add(this.deleteButton);
            this.Controls.Add(this._x12CategoryCombo);
            this.Controls.Add(this._addButton);
            this.Controls.Add(this.changeButton);
            this.Controls.Add(this.closeButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DocCenterTypesSetup";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Document Types Setup";
            ((System.ComponentModel.ISupportInitialize)(this._rallatoErrorProvider1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._welvavelControl)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
