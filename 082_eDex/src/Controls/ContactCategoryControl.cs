/*
 * Lets the user edit the editable contact categories: a sorted list shows them, a details group
 * edits a category's description, color and image, and a preview list shows how it will look.
 * Setup must be called with a Filter before use, because it fills the image combo and binds the
 * list. Selecting a category copies its values into the editors and clears _edited, and any later
 * change to the text, color or image sets it again. Update, Delete and the new-category dialog
 * write through the category record, report the change with _filter.FireEvent, then rebind the
 * list through RefreshCategories.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Rallato.Common.eDexEntities;
using Rallato.PatientRegistration;
using Rallato.POAssist.eDexEntities;
using eDex.BoxsAndLines;
using eDex.Common;
using eDex.DataRecords;
using eDex.HelperForms;
using ExtendedListBoxControl;

namespace eDex.Controls
{
    public class ContactCategoryControl : UserControl
    {
        private Filter _filter;
        /// <summary>
        /// Holds the color and image index shown in the preview. The color and image handlers each
        /// build a new one and carry over the other value from the current preview.
        /// </summary>
        private IRoloListDisplayable _preview = new Previewable(Color.GhostWhite, 0);
        /// <summary>
        /// True once an editor changes after a selection, and false after a selection, a successful
        /// save or a delete. Both save prompts depend on it.
        /// </summary>
        public bool _edited;
        /// <summary>
        /// Index of the category the editors belong to. It lets a cancelled selection change go
        /// back and lets the save prompt store the edits on the right item.
        /// </summary>
        private int _lastIndex;
        /// <summary>
        /// Makes updateButton_Click save the item at _lastIndex instead of the current selection.
        /// Every path of that method resets it.
        /// </summary>
        private bool updateOverride;
        private IContainer components;
        private ListBox listBox1;
        private ColorDialog colorDialog1;
        private Button newButton;
        private Button deleteButton;
        private Button updateButton;
        private TextBox descriptionTB;
        private Label label1;
        private PictureBox pictureBox1;
        private Label label2;
        private Label label3;
        private GroupBox groupBox1;
        private ImageComboBox comboBox1;
        private ExtendedListBoxControl.ExtendedListBoxControl PreviewWin;
        private CheckBox IncludeInSearchesCB;

        public ContactCategoryControl()
        {
            InitializeComponent();
            PreviewWin.LargeImageList = HelperFunction.GenerateList(new Size(64, 64));
            _lastIndex = listBox1.SelectedIndex;
            // Because the list is sorted, a renamed category can move to another index once the
            // list is rebound.
            listBox1.Sorted = true;
        }

        /// <summary>
        /// The combo gets one item per image in a fresh 50x50 list, replacing the six items from
        /// InitializeComponent, so a combo index equals an image index. In design mode only the
        /// filter is stored.
        /// </summary>
        public void Setup(Filter filter)
        {
            _filter = filter;
            if (DesignMode)
                return;
            comboBox1.Items.Clear();
            comboBox1.ImageList = HelperFunction.GenerateList(new Size(50, 50));
            for (int index = 0; index < comboBox1.ImageList.Images.Count; ++index)
                comboBox1.Items.Add(new ComboBoxExItem("", index));
            // The list only offers categories that can be edited. After a change,
            // RefreshCategories reloads the categories and offers the same set.
            listBox1.DataSource = _filter.GetEdittableCategories(false);
            listBox1.DisplayMember = "Description";
        }

        /// <summary>
        /// The preview always shows exactly one item, the current _preview, and keeps it selected.
        /// </summary>
        private void UpdatePreview()
        {
            PreviewWin.Items.Clear();
            PreviewWin.AddItem(_preview);
            PreviewWin.SetSelected(0, true);
        }

        /// <summary>
        /// With unsaved edits the user is asked first. Yes saves the previous category, with
        /// updateOverride set because the list already shows the new item. No drops the edits and
        /// loads the new item. Cancel restores the old selection with this handler detached, so the
        /// prompt is not shown a second time.
        /// </summary>
        public void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_edited)
            {
                switch (MessageBox.Show("Your changes have not yet been saved.  Would you like to save them now?", "eDex", MessageBoxButtons.YesNoCancel))
                {
                    case DialogResult.Yes:
                        updateOverride = true;
                        updateButton_Click(this, new EventArgs());
                        if (!_edited)
                            break;
                        // _edited is still true, meaning the save failed or the description was
                        // blank, so the old selection is restored as for Cancel.
                        goto case DialogResult.Cancel;
                    case DialogResult.Cancel:
                        listBox1.SelectedIndexChanged -= listBox1_SelectedIndexChanged;
                        listBox1.SelectedIndex = _lastIndex;
                        listBox1.SelectedIndexChanged += listBox1_SelectedIndexChanged;
                        return;
                }
            }
            // With no selection only the buttons are disabled, and the editors keep their last
            // values.
            if (listBox1.SelectedItem == null)
            {
                updateButton.Enabled = false;
                deleteButton.Enabled = false;
            }
            else
            {
                ContactCategory selectedItem = (ContactCategory)listBox1.SelectedItem;
                updateButton.Enabled = true;
                // Reserved categories (ReserveType above UnReserved) keep their description and
                // cannot be deleted. Update stays enabled so their color and image can still
                // change.
                deleteButton.Enabled = selectedItem.ReserveType <= ContactCategoryType.UnReserved;
                descriptionTB.Text = selectedItem.Description;
                descriptionTB.Enabled = selectedItem.ReserveType <= ContactCategoryType.UnReserved;
                pictureBox1.BackColor = selectedItem.Color;
                // An ImageIndex of -1 means the category has no image, and the combo then shows
                // no selection.
                comboBox1.SelectedIndex = selectedItem.ImageIndex;
                _preview = new Previewable(selectedItem.Color, selectedItem.ImageIndex);
                UpdatePreview();
                // Reset after the editors are filled, because setting the text and the combo
                // raises their change handlers, which set _edited.
                _edited = false;
            }
            _lastIndex = listBox1.SelectedIndex;
        }

        /// <summary>
        /// Tells the host whether it may leave the control. Without edits, or on No, it returns
        /// true and drops the edits. It returns false on Cancel, or after Yes when the description
        /// box is blank and so nothing could be saved.
        /// </summary>
        public bool GetCanExitEditedResult()
        {
            if (_edited)
            {
                switch (MessageBox.Show("Your changes have not yet been saved.  Would you like to save them now?", "eDex", MessageBoxButtons.YesNoCancel))
                {
                    case DialogResult.Cancel:
                        return false;
                    case DialogResult.Yes:
                        updateOverride = true;
                        updateButton_Click(this, new EventArgs());
                        if (string.IsNullOrWhiteSpace(descriptionTB.Text))
                            return false;
                        break;
                }
            }
            return true;
        }

        /// <summary>
        /// A blank description disables Update and Add New. Every change, including the text set
        /// when a category is loaded, marks the control edited.
        /// </summary>
        private void descriptionTB_TextChanged(object sender, EventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(descriptionTB.Text))
            {
                updateButton.Enabled = true;
                newButton.Enabled = true;
            }
            else
            {
                updateButton.Enabled = false;
                newButton.Enabled = false;
            }
            _edited = true;
        }

        private void imageIndexCB_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Cancelling the dialog changes nothing. The chosen color is kept in
        /// pictureBox1.BackColor, which is the value Update saves.
        /// </summary>
        private void pictureBox1_Click(object sender, EventArgs e)
        {
            if (colorDialog1.ShowDialog() != DialogResult.OK)
                return;
            pictureBox1.BackColor = colorDialog1.Color;
            _preview = new Previewable(pictureBox1.BackColor, _preview.CType.ImageIndex);
            UpdatePreview();
            _edited = true;
        }

        /// <summary>
        /// Copies the trimmed description, the color as an ARGB int and the combo index into the
        /// category, then saves with UpdateRecord. A blank description returns early with _edited
        /// still true, which the prompts read as a failed save.
        /// </summary>
        private void updateButton_Click(object sender, EventArgs e)
        {
            ContactCategory selectedItem = (ContactCategory)listBox1.SelectedItem;
            // During a save prompt the edits belong to the previously shown item, not to the item
            // just selected.
            if (updateOverride && _lastIndex > -1)
                selectedItem = (ContactCategory)listBox1.Items[_lastIndex];
            if (selectedItem == null)
            {
                MessageBox.Show("No category is selected", "eDex", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            else
            {
                selectedItem.Description = descriptionTB.Text.TrimEnd();
                selectedItem.RGBColor = pictureBox1.BackColor.ToArgb();
                selectedItem.ImageIndex = comboBox1.SelectedIndex;
                if (string.IsNullOrWhiteSpace(selectedItem.Description))
                {
                    MessageBox.Show("A Description must be entered", "eDex", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    descriptionTB.Focus();
                    updateOverride = false;
                    return;
                }
                else if (!selectedItem.UpdateRecord())
                {
                    MessageBox.Show("Unable to modify the record", "eDex", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else
                {
                    _edited = false;
                    _filter.FireEvent(selectedItem, EChangeReason.Update);
                    RefreshCategories();
                }
            }
            updateOverride = false;
        }

        /// <summary>
        /// GetCategories(true) reloads the categories before the list is rebound. The old index is
        /// kept and clamped to the new count. For example, index 4 with 3 items left becomes 2, and
        /// an empty list gives -1, which means no selection.
        /// </summary>
        private void RefreshCategories()
        {
            SuspendLayout();
            int selectedIndex = listBox1.SelectedIndex;
            _filter.GetCategories(true);
            listBox1.DataSource = _filter.GetEdittableCategories(false);
            while (listBox1.Items.Count <= selectedIndex)
                --selectedIndex;
            listBox1.SelectedIndex = selectedIndex;
            ResumeLayout();
        }

        /// <summary>
        /// Deletion is refused with no selection, for a reserved category, or while any contact is
        /// still assigned to it by hand. Otherwise it needs a Yes confirmation.
        /// </summary>
        private void deleteButton_Click(object sender, EventArgs e)
        {
            ContactCategory selectedItem = (ContactCategory)listBox1.SelectedItem;
            if (selectedItem == null)
            {
                MessageBox.Show("No category is selected, can not delete.", "eDex", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            else if (selectedItem.ReserveType > ContactCategoryType.UnReserved)
                MessageBox.Show("Reserved categories cannot be deleted.", "eDex", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            else if (selectedItem.GetManualContactCount() > 0)
            {
                MessageBox.Show("There are still contacts that are assigned to this category.", "eDex", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            else
            {
                if (MessageBox.Show("Are you sure you want to delete this category?", "eDex", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    return;
                if (!selectedItem.DeleteRecord())
                {
                    MessageBox.Show("Unable to delete the record", "eDex", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else
                {
                    _edited = false;
                    _filter.FireEvent(selectedItem, EChangeReason.Delete);
                    RefreshCategories();
                }
            }
        }

        /// <summary>
        /// The dialog creates the category itself. After the reload, the last entry of
        /// GetCategories(false) is taken to be the new one and reported as an Insert.
        /// </summary>
        private void newButton_Click(object sender, EventArgs e)
        {
            if (new AddNewCategorySetup().ShowDialog() != DialogResult.OK)
                return;
            RefreshCategories();
            List<IRallatoContactCategory> categories = _filter.GetCategories(false);
            ContactCategory eDexEntity = (ContactCategory)categories[categories.Count - 1];
            _filter.FireEvent(eDexEntity, EChangeReason.Insert);
        }

        /// <summary>
        /// Keeps the preview's color and takes the newly chosen image. The index is -1 when nothing
        /// is selected.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            _preview = new Previewable(_preview.CType.Color, comboBox1.SelectedIndex);
            UpdatePreview();
            _edited = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// descriptionTB.MaxLength limits descriptions to 19 characters. The six combo items here
        /// are replaced by Setup.
        /// </summary>
        private void InitializeComponent()
        {
            listBox1 = new ListBox();
            colorDialog1 = new ColorDialog();
            newButton = new Button();
            deleteButton = new Button();
            updateButton = new Button();
            descriptionTB = new TextBox();
            label1 = new Label();
            label2 = new Label();
            label3 = new Label();
            groupBox1 = new GroupBox();
            comboBox1 = new ImageComboBox();
            IncludeInSearchesCB = new CheckBox();
            pictureBox1 = new PictureBox();
            PreviewWin = new ExtendedListBoxControl.ExtendedListBoxControl();
            groupBox1.SuspendLayout();
            ((ISupportInitialize)pictureBox1).BeginInit();
            SuspendLayout();
            listBox1.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left);
            listBox1.FormattingEnabled = true;
            listBox1.Location = new Point(3, 3);
            listBox1.Name = "listBox1";
            listBox1.Size = new Size(217, 160);
            listBox1.TabIndex = 4;
            listBox1.SelectedIndexChanged += new EventHandler(listBox1_SelectedIndexChanged);
            newButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            newButton.FlatStyle = FlatStyle.Flat;
            newButton.Location = new Point(226, 61);
            newButton.Name = "newButton";
            newButton.Size = new Size(111, 23);
            newButton.TabIndex = 7;
            newButton.Text = "Add New";
            newButton.UseVisualStyleBackColor = true;
            newButton.Click += new EventHandler(newButton_Click);
            deleteButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            deleteButton.FlatStyle = FlatStyle.Flat;
            deleteButton.Location = new Point(226, 32);
            deleteButton.Name = "deleteButton";
            deleteButton.Size = new Size(111, 23);
            deleteButton.TabIndex = 6;
            deleteButton.Text = "Delete";
            deleteButton.UseVisualStyleBackColor = true;
            deleteButton.Click += new EventHandler(deleteButton_Click);
            updateButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            updateButton.FlatStyle = FlatStyle.Flat;
            updateButton.Location = new Point(226, 3);
            updateButton.Name = "updateButton";
            updateButton.Size = new Size(111, 23);
            updateButton.TabIndex = 5;
            updateButton.Text = "Update";
            updateButton.UseVisualStyleBackColor = true;
            updateButton.Click += new EventHandler(updateButton_Click);
            descriptionTB.Location = new Point(12, 36);
            descriptionTB.MaxLength = 19;
            descriptionTB.Name = "descriptionTB";
            descriptionTB.Size = new Size(316, 20);
            descriptionTB.TabIndex = 1;
            descriptionTB.TextChanged += new EventHandler(descriptionTB_TextChanged);
            label1.AutoSize = true;
            label1.Location = new Point(9, 20);
            label1.Name = "label1";
            label1.Size = new Size(63, 13);
            label1.TabIndex = 0;
            label1.Text = "Description:";
            label2.AutoSize = true;
            label2.Location = new Point(12, 65);
            label2.Name = "label2";
            label2.Size = new Size(67, 13);
            label2.TabIndex = 0;
            label2.Text = "Select Color:";
            label3.AutoSize = true;
            label3.Location = new Point(181, 66);
            label3.Name = "label3";
            label3.Size = new Size(72, 13);
            label3.TabIndex = 0;
            label3.Text = "Select Image:";
            groupBox1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            groupBox1.Controls.Add(comboBox1);
            groupBox1.Controls.Add(descriptionTB);
            groupBox1.Controls.Add(label1);
            groupBox1.Controls.Add(label3);
            groupBox1.Controls.Add(IncludeInSearchesCB);
            groupBox1.Controls.Add(label2);
            groupBox1.Controls.Add(pictureBox1);
            groupBox1.Location = new Point(3, 171);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new Size(334, 134);
            groupBox1.TabIndex = 5;
            groupBox1.TabStop = false;
            groupBox1.Text = "Category Details";
            comboBox1.DrawMode = DrawMode.OwnerDrawVariable;
            comboBox1.DropDownHeight = 360;
            comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox1.FlatStyle = FlatStyle.Flat;
            comboBox1.FormattingEnabled = true;
            comboBox1.ImageList = null;
            comboBox1.IntegralHeight = false;
            comboBox1.ItemHeight = 50;
            ComboBoxExItem boxExItem1 = new ComboBoxExItem();
            boxExItem1.ImageIndex = 0;
            boxExItem1.Text = "";
            ComboBoxExItem boxExItem2 = new ComboBoxExItem();
            boxExItem2.ImageIndex = 1;
            boxExItem2.Text = "";
            ComboBoxExItem boxExItem3 = new ComboBoxExItem();
            boxExItem3.ImageIndex = 2;
            boxExItem3.Text = "";
            ComboBoxExItem boxExItem4 = new ComboBoxExItem();
            boxExItem4.ImageIndex = 3;
            boxExItem4.Text = "";
            ComboBoxExItem boxExItem5 = new ComboBoxExItem();
            boxExItem5.ImageIndex = 4;
            boxExItem5.Text = "";
            ComboBoxExItem boxExItem6 = new ComboBoxExItem();
            boxExItem6.ImageIndex = 5;
            boxExItem6.Text = "";
            comboBox1.Items.AddRange(new object[]
            {
                boxExItem1,
                boxExItem2,
                boxExItem3,
                boxExItem4,
                boxExItem5,
                boxExItem6
            });
            comboBox1.Location = new Point(259, 63);
            comboBox1.Name = "comboBox1";
            comboBox1.Size = new Size(69, 56);
            comboBox1.TabIndex = 3;
            comboBox1.SelectedIndexChanged += new EventHandler(comboBox1_SelectedIndexChanged);
            IncludeInSearchesCB.AutoSize = true;
            IncludeInSearchesCB.FlatStyle = FlatStyle.Flat;
            IncludeInSearchesCB.Location = new Point(15, 89);
            IncludeInSearchesCB.Name = "IncludeInSearchesCB";
            IncludeInSearchesCB.Size = new Size(118, 17);
            IncludeInSearchesCB.TabIndex = 2;
            IncludeInSearchesCB.Text = "Include In Searches";
            IncludeInSearchesCB.UseVisualStyleBackColor = true;
            IncludeInSearchesCB.Visible = false;
            pictureBox1.BorderStyle = BorderStyle.FixedSingle;
            pictureBox1.Location = new Point(85, 62);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(23, 21);
            pictureBox1.TabIndex = 8;
            pictureBox1.TabStop = false;
            pictureBox1.Click += new EventHandler(pictureBox1_Click);
            PreviewWin.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            PreviewWin.BackColor = SystemColors.Menu;
            PreviewWin.BorderStyle = BorderStyle.None;
            PreviewWin.DrawMode = DrawMode.OwnerDrawVariable;
            PreviewWin.FormattingEnabled = true;
            PreviewWin.LargeImageList = null;
            PreviewWin.Location = new Point(226, 87);
            PreviewWin.Name = "PreviewWin";
            PreviewWin.Size = new Size(111, 81);
            PreviewWin.SmallImageList = null;
            PreviewWin.TabIndex = 16;
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            AutoSize = true;
            Controls.Add(PreviewWin);
            Controls.Add(groupBox1);
            Controls.Add(updateButton);
            Controls.Add(deleteButton);
            Controls.Add(newButton);
            Controls.Add(listBox1);
            Name = "ContactCategoryControl";
            Size = new Size(340, 308);
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            ((ISupportInitialize)pictureBox1).EndInit();
            ResumeLayout(false);
        }
    }
}
