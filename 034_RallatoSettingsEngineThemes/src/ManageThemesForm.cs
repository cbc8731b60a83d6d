/*
 * Shows a modal list of a theme manager's saved themes and lets the user rename or delete them.
 * Launch builds the form, fills the list, retitles it by the manager's flavor, and asks the
 * manager to apply changes once the dialog closes with OK. Renaming uses a text box laid over the
 * selected row. EditButton_Click places and shows it, Validating rejects bad names and keeps the
 * user in the box, Validated performs the rename and refills the list, and Leave hides the box.
 * Deleting asks for confirmation, removes the theme through the manager and applies changes at
 * once. If the parent form had that theme selected, the theme is turned into a modified temporary
 * theme.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using Rallato.Common.Interfaces.Settings;

namespace Rallato.SettingsEngine.Themes
{
    /// <summary>
    /// Dialog for renaming and deleting saved themes.
    /// </summary>
    [System.Obsolete("Use ThemeEngine Instead")]
    public class ManageThemesForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Source of the theme lists and the target of every name check, rename and delete; only
        /// Launch sets it.
        /// </summary>
        ThemeManager _manager;
        /// <summary>
        /// Chooses what Populate lists: the reserved themes when true, otherwise the shared themes
        /// that are not temporary.
        /// </summary>
        bool _saveAsReserved;
        /// <summary>
        /// May be null. When set, its caption picks the outline wording, and its selected theme is
        /// reconciled after a delete.
        /// </summary>
        ThemeFormBase _parent = null;

        private System.ComponentModel.IContainer components;

        #region Constructor
        /// <summary>
        /// Private, so only Launch creates the form and the fields are always set before Populate
        /// runs.
        /// </summary>
        private ManageThemesForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            
        }

        /// <summary>
        /// Blocks until the dialog closes. The close button carries DialogResult.OK and the control
        /// box is hidden, so leaving through that button makes the manager apply changes.
        /// </summary>
        public static void Launch(ThemeManager manager, bool saveAsReserved, ThemeFormBase parent)
        {

            ManageThemesForm mcf = new ManageThemesForm();

            mcf._parent = parent;
            mcf._manager = manager;
            mcf._saveAsReserved = saveAsReserved;

            mcf.Populate();

            if (manager.ThemeFlavor == EThemeManagerFlavor.ToolbarTheme)
            {
                mcf.Text = "Manage Saved Button Sets";
                mcf.label1.Text = "Button Set &List:";
            }
            else if (manager.ThemeFlavor == EThemeManagerFlavor.ModuleInstanceColorScheme)
            {
                mcf.Text = "Manage Saved Templates";
                mcf.label1.Text = "Templates &List:";
            }
            else if (manager.ThemeFlavor == EThemeManagerFlavor.ModuleColorScheme)
            {
                // The outline wording needs the parent's caption to match exactly; a null parent
                // or any other caption gets the options wording. Flavors not tested here keep the
                // designer's theme wording.
                if (parent != null && parent.Text == "Case Presentation Outline Setup")
                {
                    mcf.Text = "Manage Saved Outlines";
                    mcf.label1.Text = "Outlines &List:";
                }
                else
                {
                    mcf.Text = "Manage Saved Options";
                    mcf.label1.Text = "Options &List:";
                }
            }

            

            if (mcf.ShowDialog() == DialogResult.OK)
            {
                manager.ApplyChanges();
            }
        }

        /// <summary>
        /// Rebuilds the list from scratch. DisplayMember shows each theme's name while the items
        /// stay ITheme objects, which the handlers cast back. Sorted is on, so indexes follow
        /// alphabetical order, not the manager's order.
        /// </summary>
        private void Populate()
        {
            themesListBox.Items.Clear();
            themesListBox.DisplayMember = "ThemeName";

            if (_saveAsReserved)
            {
                // Reserved themes go in as they are, with no temporary filter.
                themesListBox.Items.AddRange(_manager.ReservedThemes.ToArray());
            }
            else
            {
                foreach (ITheme t in _manager.SharedThemes)
                {
                    if (t.ThemeType != EThemeType.Temporary)
                    {
                        themesListBox.Items.Add(t);
                    }
                }
            }
        }

        /// <summary>
        /// Runs only when Validating did not cancel. It finds the theme by its old name through the
        /// manager, renames it, refills the list and reselects the same object so the selection
        /// follows it to its new sorted place. An unchanged name does nothing.
        /// </summary>
        private void RenameTextBox_Validated(object sender, System.EventArgs e)
        {
            if (((ITheme)themesListBox.SelectedItem).ThemeName != null)
            {
                string newName = RenameTextBox.Text.Trim();
                string oldName = ((ITheme)themesListBox.SelectedItem).ThemeName;

                if (newName != oldName && _manager.IsNameValid(newName))
                {
                    ITheme theme = _manager.FindThemeByName(oldName);
                    if (theme != null)
                    {
                        _manager.RenameTheme(theme, newName);
                   
                        Populate();
                        themesListBox.SelectedItem = theme;
                    }
                }
            }
        }

        /// <summary>
        /// Cancels when the trimmed name is empty, or is changed and the manager rejects it. Only
        /// reserved and shared-name clashes get a warning; an empty name and other rejections
        /// cancel silently. Because Leave has already hidden the box, it is re-enabled, shown and
        /// focused so editing continues.
        /// </summary>
        private void RenameTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (SelectedTheme != null)
            {
                string newName = RenameTextBox.Text.Trim();
                // Example: renaming "Blue" to "Blue" passes, because an unchanged name is never
                // checked with IsNameValid.
                if (newName == "" || (newName != SelectedTheme.ThemeName && !_manager.IsNameValid(newName)))
                {
                    if (newName != "")
                    {
                        if (_manager.IsNameReserved(newName))
                        {
                            MessageBox.Show( string.Format("\"{0}\" is reserved and may not be modified.\r\nPlease enter a different name.", newName),
                                  "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        else if (_manager.IsNameShared(newName))
                        {
                            MessageBox.Show(string.Format("\"{0}\" is already in use.\r\nPlease enter a different name.", newName),
                                "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                    e.Cancel = true;

                    RenameTextBox.Enabled = true;
                    RenameTextBox.Visible = true;
                    RenameTextBox.Focus();
                }
            }
        }

        /// <summary>
        /// Enter (13) moves focus to the close button, which leaves the box and triggers validation
        /// and the rename. Escape (27) first restores the current name, so validation sees no
        /// change and nothing is renamed.
        /// </summary>
        private void RenameTextBox_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyValue == 13)
            {
                closeButton.Focus();
            }
            else if (e.KeyValue == 27)
            {
                RenameTextBox.Text = SelectedTheme.ThemeName;
                editButton.Focus();
            }
        }

        #endregion

        #region Helpers
        /// <summary>
        /// Null when nothing is selected.
        /// </summary>
        ITheme SelectedTheme
        {
            get { return (ITheme)themesListBox.SelectedItem; }
        }
        #endregion
        #region EventHandlers
        private void EditButton_Click(object sender, System.EventArgs e)
        {
            int _index = themesListBox.SelectedIndex;
            if (_index != -1)
            {
                // Parenting the box to the list box makes GetItemRectangle's list-relative
                // coordinates line it up exactly over the selected row.
                RenameTextBox.Parent = themesListBox;
                RenameTextBox.Location = themesListBox.GetItemRectangle(_index).Location;
                RenameTextBox.Width = themesListBox.GetItemRectangle(_index).Width;

                RenameTextBox.Text = SelectedTheme.ThemeName;
                RenameTextBox.SelectionStart = 0;
                RenameTextBox.SelectionLength = RenameTextBox.Width;
                RenameTextBox.Enabled = true;
                RenameTextBox.Visible = true;
                RenameTextBox.Focus();

            }
        }

        /// <summary>
        /// The theme and its index are captured before Populate rebuilds the list and clears the
        /// selection.
        /// </summary>
        private void DeleteButton_Click(object sender, System.EventArgs e)
        {
            ITheme _deletedTheme = themesListBox.SelectedItem as ITheme;

            int index = themesListBox.SelectedIndex;

            if (themesListBox.SelectedItem != null)
            {
                // The noun used in the prompt follows the manager's flavor.
                string name = "Theme";
                if (_manager.ThemeFlavor == EThemeManagerFlavor.ToolbarTheme)
                    name = "Button Set";
                else if (_manager.ThemeFlavor == EThemeManagerFlavor.ModuleInstanceColorScheme)
                    name = "Template";
                else if (_manager.ThemeFlavor == EThemeManagerFlavor.ModuleColorScheme)
                    name = "Option";


                if (MessageBox.Show(string.Format("Delete {0}?", name), "Pelnero Dental System",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    if (!_manager.RemoveTheme((ITheme)themesListBox.SelectedItem))
                    {
                        MessageBox.Show(string.Format("Unable to delete \"{0}\".", SelectedTheme.ThemeName), "Pelnero Dental Systems");
                    }
                    else
                    {
                        // Deletions are applied at once, while renames wait for the dialog to
                        // close with OK.
                        _manager.ApplyChanges();


                        
                       
                        this.SuspendLayout();
                        Populate();

                        // The match is by name, since the parent's combo may hold a different
                        // object. The deleted object is renamed to the default name plus
                        // "[Modified]", marked Modified, handed to the parent and made the
                        // manager's temporary theme, so the parent keeps showing its settings.
                        if (_parent != null && _parent.GetSelectedThemeFromCombo().ThemeName == _deletedTheme.ThemeName)
                        {
                            if (_parent != null && _parent.SettingsManager != null)
                                _deletedTheme.ThemeName = _parent.SettingsManager.GetDefaultThemeName() + "[Modified]";
                            else
                            _deletedTheme.ThemeName = "Default[Modified]";
                            _deletedTheme.ThemeType = EThemeType.Modified;
                            _parent.ChangeSelectedThemePieces(_deletedTheme);
                            _manager.TemporaryTheme = _deletedTheme;
                        }

                        // Keeps the old index when it is still in range, otherwise falls back to
                        // the first item. Example: deleting index 3 of 4 items leaves 3; since 3 -
                        // 1 = 2 < 3, index 0 is selected.
                        if (themesListBox.Items.Count > 0)
                        {
                            if (themesListBox.Items.Count - 1 >= index)
                            {
                                themesListBox.SelectedIndex = index;
                            }
                            else
                            {
                                themesListBox.SelectedIndex = 0;
                            }
                        }
                        this.ResumeLayout();
                    }
                }
            }

        }

        /// <summary>
        /// Rename and Delete are usable only while an item is selected; both start disabled.
        /// </summary>
        private void ThemesListBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (themesListBox.SelectedItem != null)
            {
                editButton.Enabled = true;
                deleteButton.Enabled = true;
            }
            else
            {
                editButton.Enabled = false;
                deleteButton.Enabled = false;
            }
        }
        #endregion

        /// <summary>
        /// In WinForms, Leave fires before Validating, so the box is hidden first and Validating
        /// shows it again if it cancels.
        /// </summary>
        private void RenameTextBox_Leave(object sender, System.EventArgs e)
        {
            RenameTextBox.Enabled = false;
            RenameTextBox.Visible = false;
        }

        #region Auto generated code
        /// <summary>
        /// Disposes the designer's component container along with the form.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListBox themesListBox;
        private System.Windows.Forms.Button closeButton;
        private System.Windows.Forms.Button deleteButton;
        private System.Windows.Forms.Button editButton;
        private System.Windows.Forms.TextBox RenameTextBox;

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.themesListBox = new System.Windows.Forms.ListBox();
            this.closeButton = new System.Windows.Forms.Button();
            this.deleteButton = new System.Windows.Forms.Button();
            this.editButton = new System.Windows.Forms.Button();
            this.RenameTextBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(191, 16);
            this.label1.TabIndex = 5;
            this.label1.Text = "Themes &List:";
            // 
            // themesListBox
            // 
            this.themesListBox.Location = new System.Drawing.Point(8, 24);
            this.themesListBox.Name = "themesListBox";
            this.themesListBox.Size = new System.Drawing.Size(192, 225);
            this.themesListBox.Sorted = true;
            this.themesListBox.TabIndex = 6;
            this.themesListBox.SelectedIndexChanged += new System.EventHandler(this.ThemesListBox_SelectedIndexChanged);
            // 
            // closeButton
            // 
            this.closeButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.closeButton.Location = new System.Drawing.Point(208, 224);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(75, 23);
            this.closeButton.TabIndex = 9;
            this.closeButton.Text = "Close";
            // 
            // deleteButton
            // 
            this.deleteButton.Enabled = false;
            this.deleteButton.Location = new System.Drawing.Point(208, 56);
            this.deleteButton.Name = "deleteButton";
            this.deleteButton.Size = new System.Drawing.Size(75, 23);
            this.deleteButton.TabIndex = 8;
            this.deleteButton.Text = "&Delete";
            this.deleteButton.Click += new System.EventHandler(this.DeleteButton_Click);
            // 
            // editButton
            // 
            this.editButton.Enabled = false;
            this.editButton.Location = new System.Drawing.Point(208, 24);
            this.editButton.Name = "editButton";
            this.editButton.Size = new System.Drawing.Size(75, 23);
            this.editButton.TabIndex = 7;
            this.editButton.Text = "&Rename";
            this.editButton.Click += new System.EventHandler(this.EditButton_Click);
            // 
            // RenameTextBox
            // 
            this.RenameTextBox.Enabled = false;
            this.RenameTextBox.Location = new System.Drawing.Point(12, 253);
            this.RenameTextBox.Name = "RenameTextBox";
            this.RenameTextBox.Size = new System.Drawing.Size(187, 20);
            this.RenameTextBox.TabIndex = 10;
            this.RenameTextBox.Visible = false;
            this.RenameTextBox.Validated += new System.EventHandler(this.RenameTextBox_Validated);
            this.RenameTextBox.Leave += new System.EventHandler(this.RenameTextBox_Leave);
            this.RenameTextBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.RenameTextBox_KeyUp);
            this.RenameTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.RenameTextBox_Validating);
            // 
            // ManageThemesForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(292, 260);
            this.ControlBox = false;
            this.Controls.Add(this.RenameTextBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.themesListBox);
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.deleteButton);
            this.Controls.Add(this.editButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ManageThemesForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Manage Saved Themes";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
