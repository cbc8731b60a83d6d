/*
 * Saves the manager's temporary theme under a name the user chooses. Launch lists the existing
 * names, pre-fills the temporary theme's name and retitles the dialog by flavor. On OK it applies
 * the changes and refreshes the parent's combo. OKBtn_Click checks the name and asks before
 * replacing an existing shared name. It then saves as reserved or shared according to
 * _saveAsReserved. Clicking a listed name copies it into the edit box.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Rallato.Common.Interfaces.Settings;

namespace Rallato.SettingsEngine.Themes
{
    /// <summary>
    /// Dialog for saving the temporary theme under a name.
    /// </summary>
    [System.Obsolete("Use ThemeEngine Instead")]
    public class SaveThemeForm : System.Windows.Forms.Form
    {
        ThemeManager _manager;
        bool _saveAsReserved;

        private System.ComponentModel.IContainer components;
        private Label ThemeListLbl;
        private ListBox themesListBox;
        private Button OKBtn;
        private Button CancelBtn;
        private TextBox ThemeNameEdit;
        private Label ThemeNameLbl;

        #region Constructor
        /// <summary>
        /// OKBtn has no DialogResult, so OK comes only from OKBtn_Click after a successful save.
        /// Cancel and Escape give Cancel, which skips ApplyChanges.
        /// </summary>
        public static DialogResult Launch(ThemeManager manager, bool saveAsReserved,  ThemeFormBase parent)
        {
            SaveThemeForm stf = new SaveThemeForm();

            stf._manager = manager;
            stf._saveAsReserved = saveAsReserved;

            stf.Populate();
            // TemporaryTheme must be set before Launch is called.
            stf.ThemeNameEdit.Text = manager.TemporaryTheme.ThemeName;

            if (manager.ThemeFlavor == EThemeManagerFlavor.ToolbarTheme)
            {
                stf.Text = "Save Button Set";
                stf.ThemeListLbl.Text = "Button Set &List:";
                stf.ThemeNameLbl.Text = "&New Button Set Name:";
            }
            else if (manager.ThemeFlavor == EThemeManagerFlavor.ModuleInstanceColorScheme)
            {
                stf.Text = "Save Template";
                stf.ThemeListLbl.Text = "Templates &List:";
                stf.ThemeNameLbl.Text = "&New Template Name:";
            }
            else if (manager.ThemeFlavor == EThemeManagerFlavor.ModuleColorScheme)
            {
                if (parent != null && parent.Text == "Case Presentation Outline Setup")
                {
                    stf.Text = "Save Outlines";
                    stf.ThemeListLbl.Text = "Outlines &List:";
                }
                else
                {
                    stf.Text = "Save Options";
                    stf.ThemeListLbl.Text = "Options &List:";
                }
                // For this flavor the name label always says Option, even when the outline titles
                // are used.
                stf.ThemeNameLbl.Text = "&New Option Name:";
            }
  

            System.Windows.Forms.DialogResult ret =  stf.ShowDialog();

            if (ret == DialogResult.OK)
            {
                manager.ApplyChanges();
                if (parent != null)
                    parent.SetSelectedThemeFromCombo();

            }
            return ret;
        }

        public SaveThemeForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// The items are plain name strings, unlike the manage dialog.
        /// ThemesListBox_SelectedIndexChanged relies on this when it casts them back. Reserved mode
        /// lists manager.Themes without filtering.
        /// </summary>
        private void Populate()
        {
            themesListBox.Items.Clear();

            if (_saveAsReserved)
            {
                foreach (ITheme t in _manager.Themes)
                {
                    themesListBox.Items.Add(t.ThemeName);
                }
            }
            else
            {
                foreach (ITheme t in _manager.SharedThemes)
                {
                    if (t.ThemeType != EThemeType.Temporary)
                    {
                        themesListBox.Items.Add(t.ThemeName);
                    }
                }
            }
        }

        #endregion

        #region EventHandlers
        /// <summary>
        /// The checks run in order: whether the name is valid apart from being in use, whether it
        /// is reserved (allowed only when saving as reserved), and whether a shared theme already
        /// has it. A valid, unused name is saved directly. Any path that leaves bContinue false
        /// keeps the dialog open.
        /// </summary>
        private void OKBtn_Click(object sender, System.EventArgs e)
        {
            bool bContinue = false;
            string name = ThemeNameEdit.Text.Trim();

            if (!_manager.IsNameValidExceptForNameUse(name))
            {
                MessageBox.Show( string.Format("\"{0}\" is not a valid name.  It may not be empty or contain \"{1}\".\r\nPlease enter a different name.", name, "[Modified]"),
                    "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                
            }
            else if (_manager.IsNameReserved(name) && !_saveAsReserved)
            {
                MessageBox.Show(string.Format("\"{0}\" is reserved and may not be modified.\r\nPlease enter a different name.", name),
                    "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else if (_manager.IsNameShared(name))
            {
                if (MessageBox.Show(string.Format("\"{0}\" already exists\n\rDo you want to replace it?", name), "Pelnero Dental Systems",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    // The existing theme is removed before the save. If the save then fails, the
                    // manager drops its changes and reloads, and the list is refilled to match.
                    _manager.RemoveTheme(_manager.FindThemeByName(name));
                    if (_saveAsReserved)
                    {
                        bContinue = _manager.SaveTemporaryTheme(name, EThemeType.Reserved);
                    }
                    else
                    {
                        bContinue = _manager.SaveTemporaryTheme(name, EThemeType.Shared);
                    }

                    if (!bContinue)
                    {
                        _manager.DumpChangesAndReload();
                        Populate();
                    }
                }
            }
            else
            {
                if (_saveAsReserved)
                {
                    bContinue = _manager.SaveTemporaryTheme(name, EThemeType.Reserved);
                }
                else
                {
                    bContinue = _manager.SaveTemporaryTheme(name, EThemeType.Shared);
                }
            }

            if (bContinue)
            {
                DialogResult = DialogResult.OK;
                Close();
            }
            else
            {
                // Answering No or failing a check returns focus here so the user can type another
                // name.
                ThemeNameEdit.Focus();
            }
        }

        /// <summary>
        /// Selecting a name copies it into the edit box, which makes replacing an existing theme a
        /// matter of picking it.
        /// </summary>
        private void ThemesListBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (themesListBox.SelectedItem != null)
            {
                ThemeNameEdit.Text = (string)themesListBox.SelectedItem;
            }
        }
        #endregion

        #region Auto generated code
        /// <summary>
        /// Disposes the designer's component container along with the form.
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

        private void InitializeComponent()
        {
            this.ThemeListLbl = new System.Windows.Forms.Label();
            this.themesListBox = new System.Windows.Forms.ListBox();
            this.OKBtn = new System.Windows.Forms.Button();
            this.CancelBtn = new System.Windows.Forms.Button();
            this.ThemeNameEdit = new System.Windows.Forms.TextBox();
            this.ThemeNameLbl = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // ThemeListLbl
            // 
            this.ThemeListLbl.Location = new System.Drawing.Point(5, 12);
            this.ThemeListLbl.Name = "ThemeListLbl";
            this.ThemeListLbl.Size = new System.Drawing.Size(192, 16);
            this.ThemeListLbl.TabIndex = 3;
            this.ThemeListLbl.Text = "&Themes:";
            // 
            // themesListBox
            // 
            this.themesListBox.Location = new System.Drawing.Point(5, 28);
            this.themesListBox.Name = "themesListBox";
            this.themesListBox.Size = new System.Drawing.Size(192, 225);
            this.themesListBox.Sorted = true;
            this.themesListBox.TabIndex = 4;
            this.themesListBox.SelectedIndexChanged += new System.EventHandler(this.ThemesListBox_SelectedIndexChanged);
            // 
            // OKBtn
            // 
            this.OKBtn.Location = new System.Drawing.Point(41, 300);
            this.OKBtn.Name = "OKBtn";
            this.OKBtn.Size = new System.Drawing.Size(75, 23);
            this.OKBtn.TabIndex = 1;
            this.OKBtn.Text = "OK";
            this.OKBtn.UseVisualStyleBackColor = true;
            this.OKBtn.Click += new System.EventHandler(this.OKBtn_Click);
            // 
            // CancelBtn
            // 
            this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelBtn.Location = new System.Drawing.Point(122, 300);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Size = new System.Drawing.Size(75, 23);
            this.CancelBtn.TabIndex = 2;
            this.CancelBtn.Text = "Cancel";
            this.CancelBtn.UseVisualStyleBackColor = true;
            // 
            // ThemeNameEdit
            // 
            this.ThemeNameEdit.Location = new System.Drawing.Point(7, 274);
            this.ThemeNameEdit.Name = "ThemeNameEdit";
            this.ThemeNameEdit.Size = new System.Drawing.Size(190, 20);
            this.ThemeNameEdit.TabIndex = 0;
            // 
            // ThemeNameLbl
            // 
            this.ThemeNameLbl.AutoSize = true;
            this.ThemeNameLbl.Location = new System.Drawing.Point(5, 256);
            this.ThemeNameLbl.Name = "ThemeNameLbl";
            this.ThemeNameLbl.Size = new System.Drawing.Size(99, 13);
            this.ThemeNameLbl.TabIndex = 5;
            this.ThemeNameLbl.Text = "&New Theme Name:";
            // 
            // SaveThemeForm
            // 
            this.AcceptButton = this.OKBtn;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.CancelButton = this.CancelBtn;
            this.ClientSize = new System.Drawing.Size(203, 326);
            this.ControlBox = false;
            this.Controls.Add(this.ThemeNameLbl);
            this.Controls.Add(this.ThemeNameEdit);
            this.Controls.Add(this.CancelBtn);
            this.Controls.Add(this.OKBtn);
            this.Controls.Add(this.ThemeListLbl);
            this.Controls.Add(this.themesListBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SaveThemeForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Save Theme";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
