/*
 * Shows a modal dialog for two settings. The first is a grid of document categories in which only
 * the requirement column can be edited, through a drop-down. The second is a relative-date cutoff
 * that is read from DCSettingsManager and written back to it. Launch binds the manager's
 * categories and shows the form. Each requirement edit records an undo closure. If the dialog ends
 * with anything but OK, the closures run newest-first to restore the in-memory values. OK writes
 * every dirty category through one connection, then stores the date setting.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Rallato.Controls.Core.DateRecurrance;
using Rallato.Controls.Welvavel;
using Rallato.Document.CommonUtils.Settings;
using Rallato.Persist.Core;
using Rallato.POAssist;
using Rallato.POAssist.Documents;

namespace Rallato.Document.CommonUtils.HelperForms
{
    public class ClaimAttachmentSettingsForm : Form
    {
        private System.ComponentModel.IContainer components;
        private Label label1;
        private RelativeDateControl relativeDateControl1;
        private OLVColumn _descriptionColumn;
        private OLVColumn _attachmentTypeColumn;
        private OLVColumn _requirementColumn;
        private Button _closeButton;
        private Button _cancleButton;
        private WelvavelControl _welvavelControl;
        /// <summary>
        /// Closures that each restore one category's earlier requirement; CellEditFinishing adds
        /// them and Launch runs them only when the dialog does not return OK.
        /// </summary>
        private readonly List<Action> _undoActions = new List<Action>();

        /// <summary>
        /// Only Launch creates the form; each construction registers the drop-down editor for the
        /// wrapper type again and loads the saved relative-date values.
        /// </summary>
        private ClaimAttachmentSettingsForm()
        {
            InitializeComponent();
            global::Rallato.Controls.Welvavel.ObjectListView.EditorRegistry.Register(typeof(DCDocumentCategory.ClaimAttachmentRequirementWrapper), delegate(object model, OLVColumn column, object value)
            {
                ComboBox comboBox = new ComboBox();
                comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
                comboBox.Size = new System.Drawing.Size(121, 21);
                comboBox.MinimumSize = comboBox.Size;
                ComboBox.ObjectCollection items = comboBox.Items;
                object[] items2 = DCDocumentCategory.ClaimAttachmentRequirementWrapper.GetListedEnums();
                items.AddRange(items2);
                return comboBox;
            });
            relativeDateControl1.UnitValue = DCSettingsManager.AutoAttachRelativeValue;
            relativeDateControl1.RelativeDateOffset = DCSettingsManager.AutoAttachRelativeOffset;
        }

        public static void Launch(DocumentManager man)
        {
            ClaimAttachmentSettingsForm claimAttachmentSettingsForm = new ClaimAttachmentSettingsForm();
            claimAttachmentSettingsForm._welvavelControl.SetObjects(man.Categories);
            if (claimAttachmentSettingsForm.ShowDialog() != DialogResult.OK)
            {
                // Runs in reverse so the oldest original value is applied last. Example: A→B then
                // B→C records "restore A" and then "restore B"; running B then A leaves A.
                for (int i = claimAttachmentSettingsForm._undoActions.Count - 1; i >= 0; i--)
                {
                    claimAttachmentSettingsForm._undoActions[i]();
                }
            }
        }

        /// <summary>
        /// Only rows with IsDirty set are written, all through one connection that is disposed
        /// after the loop. Setting DialogResult to OK makes Launch skip the undo pass.
        /// </summary>
        private void OKButton_Click(object sender, EventArgs e)
        {
            using (Connection connection = Manager.GetNewConnection())
            {
                foreach (DCDocumentCategory item in _welvavelControl.Objects)
                {
                    if (item.IsDirty)
                    {
                        item.DbUpdate(connection);
                    }
                }
            }
            DCSettingsManager.AutoAttachRelativeValue = relativeDateControl1.UnitValue;
            DCSettingsManager.AutoAttachRelativeOffset = relativeDateControl1.RelativeDateOffset;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void WelvavelControl_CellEditStarting(object sender, CellEditEventArgs e)
        {
            // Rows with an X12DefId below 1 (for example 0) cannot be edited.
            if ((e.RowObject as DCDocumentCategory).X12DefId < 1)
            {
                e.Cancel = true;
                return;
            }
            // Preselects the wrapper whose requirement equals the row's current value; if none
            // matches, the first list item is chosen.
            foreach (DCDocumentCategory.ClaimAttachmentRequirementWrapper item in (e.Control as ComboBox).Items)
            {
                if ((e.RowObject as DCDocumentCategory).ClaimAttachmentRequirement == item.ClaimAttachmentRequirement)
                {
                    (e.Control as ComboBox).SelectedItem = item;
                }
            }
            if ((e.Control as ComboBox).SelectedItem == null)
            {
                (e.Control as ComboBox).SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Records the original value for undo, assigns the selection to the row directly and
        /// refreshes the row. Every combo-box edit then ends with Cancel set to true.
        /// </summary>
        private void WelvavelControl_CellEditFinishing(object sender, CellEditEventArgs e)
        {
            if (e.Control is ComboBox)
            {
                if (!e.Cancel && (e.Control as ComboBox).SelectedItem != null)
                {
                    DCDocumentCategory category = e.RowObject as DCDocumentCategory;
                    var original = category.ClaimAttachmentRequirement;
                    _undoActions.Add(() => category.ClaimAttachmentRequirement = original);
                    (e.RowObject as DCDocumentCategory).ClaimAttachmentRequirement = ((DCDocumentCategory.ClaimAttachmentRequirementWrapper)(e.Control as ComboBox).SelectedItem).ClaimAttachmentRequirement;
                    _welvavelControl.RefreshItem(e.ListViewItem);
                }
                e.Cancel = true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The Cancel button is the form's CancelButton and returns DialogResult.Cancel, so Cancel
        /// or Escape leads Launch to run the undo actions. ControlBox is false, so the title bar
        /// has no close box.
        /// </summary>
        private void InitializeComponent()
        {
            label1 = new System.Windows.Forms.Label();
            relativeDateControl1 = new Rallato.Controls.Core.DateRecurrance.RelativeDateControl();
            _descriptionColumn = new Rallato.Controls.Welvavel.OLVColumn();
            _attachmentTypeColumn = new Rallato.Controls.Welvavel.OLVColumn();
            _requirementColumn = new Rallato.Controls.Welvavel.OLVColumn();
            _closeButton = new System.Windows.Forms.Button();
            _cancleButton = new System.Windows.Forms.Button();
            _welvavelControl = new Rallato.Controls.Welvavel.WelvavelControl();
            ((System.ComponentModel.ISupportInitialize)(_welvavelControl)).BeginInit();
            SuspendLayout();
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(15, 14);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(178, 13);
            label1.TabIndex = 14;
            label1.Text = "Only &attach documents newer than :";
            relativeDateControl1.Location = new System.Drawing.Point(204, 10);
            relativeDateControl1.MaxUnitValue = 100;
            relativeDateControl1.Name = "relativeDateControl1";
            relativeDateControl1.Size = new System.Drawing.Size(134, 22);
            relativeDateControl1.TabIndex = 13;
            _descriptionColumn.AspectName = "Name";
            _descriptionColumn.FillsFreeSpace = true;
            _descriptionColumn.Groupable = false;
            _descriptionColumn.IsEditable = false;
            _descriptionColumn.MinimumWidth = 3;
            _descriptionColumn.Text = "Description";
            _descriptionColumn.Width = 532;
            _attachmentTypeColumn.AspectName = "X12DefDescription";
            _attachmentTypeColumn.Groupable = false;
            _attachmentTypeColumn.IsEditable = false;
            _attachmentTypeColumn.MinimumWidth = 3;
            _attachmentTypeColumn.Text = "Attachment Type";
            _attachmentTypeColumn.Width = 120;
            _requirementColumn.AspectName = "ClaimAttachmentRequireWrap";
            _requirementColumn.Groupable = false;
            _requirementColumn.MinimumWidth = 3;
            _requirementColumn.Text = "Requirement Type";
            _requirementColumn.Width = 120;
            _closeButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            _closeButton.Location = new System.Drawing.Point(632, 427);
            _closeButton.Name = "_closeButton";
            _closeButton.Size = new System.Drawing.Size(75, 23);
            _closeButton.TabIndex = 15;
            _closeButton.Text = "&OK";
            _closeButton.UseVisualStyleBackColor = true;
            _closeButton.Click += new System.EventHandler(OKButton_Click);
            _welvavelControl.AllColumns.Add(_descriptionColumn);
            _welvavelControl.AllColumns.Add(_attachmentTypeColumn);
            _welvavelControl.AllColumns.Add(_requirementColumn);
            _welvavelControl.AlternateRowBackColor = System.Drawing.Color.FromArgb(238, 248, 249);
            _welvavelControl.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            _welvavelControl.CellEditActivation = Rallato.Controls.Welvavel.ObjectListView.CellEditActivateMode.SingleClick;
            _welvavelControl.CellEditEnterChangesRows = true;
            _welvavelControl.CheckBoxes = false;
            _welvavelControl.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            _descriptionColumn,
            _attachmentTypeColumn,
            _requirementColumn});
            _welvavelControl.FocusedItem = null;
            _welvavelControl.FullRowSelect = true;
            _welvavelControl.GrandTotalTextDefault = null;
            _welvavelControl.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Clickable;
            _welvavelControl.HighlightBackgroundColor = System.Drawing.SystemColors.Highlight;
            _welvavelControl.HighlightForegroundColor = System.Drawing.SystemColors.HighlightText;
            _welvavelControl.Location = new System.Drawing.Point(12, 39);
            _welvavelControl.MultiRowSelect = false;
            _welvavelControl.Name = "_welvavelControl";
            _welvavelControl.ShowGroups = true;
            _welvavelControl.Size = new System.Drawing.Size(776, 382);
            _welvavelControl.SubTotalTextDefault = null;
            _welvavelControl.TabIndex = 12;
            _welvavelControl.TileSize = new System.Drawing.Size(0, 0);
            _welvavelControl.UnfocusedHighlightBackgroundColor = System.Drawing.SystemColors.Highlight;
            _welvavelControl.UnfocusedHighlightForegroundColor = System.Drawing.SystemColors.HighlightText;
            _welvavelControl.UseAlternatingBackColors = true;
            _welvavelControl.View = System.Windows.Forms.View.Details;
            _welvavelControl.CellEditFinishing += new Rallato.Controls.Welvavel.CellEditEventHandler(WelvavelControl_CellEditFinishing);
            _welvavelControl.CellEditStarting += new Rallato.Controls.Welvavel.CellEditEventHandler(WelvavelControl_CellEditStarting);
            _cancleButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            _cancleButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            _cancleButton.Location = new System.Drawing.Point(713, 427);
            _cancleButton.Name = "_cancleButton";
            _cancleButton.Size = new System.Drawing.Size(75, 23);
            _cancleButton.TabIndex = 16;
            _cancleButton.Text = "&Cancel";
            _cancleButton.UseVisualStyleBackColor = true;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            CancelButton = _cancleButton;
            ClientSize = new System.Drawing.Size(800, 455);
            ControlBox = false;
            Controls.Add(_cancleButton);
            Controls.Add(_closeButton);
            Controls.Add(label1);
            Controls.Add(relativeDateControl1);
            Controls.Add(_welvavelControl);
            MaximizeBox = false;
            MinimizeBox = false;
            MinimumSize = new System.Drawing.Size(438, 206);
            Name = "ClaimAttachmentSettingsForm";
            Text = "Automatic Claim Attachment Settings";
            ((System.ComponentModel.ISupportInitialize)(_welvavelControl)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
