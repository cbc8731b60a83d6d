/*
 * Lets the user pick, preview, save and manage themes held by a ThemeManager. When the form is
 * first shown, it reads the manager's last theme, binds the combo box to the manager's available
 * themes, then selects and applies that theme. The _dialogLoading flag stays set during these
 * programmatic changes so the selection-change handler does not apply a theme partway through.
 * Choosing an entry applies that theme to the dialog straight away; the settings button and the
 * Save button open child dialogs and then rebind the list. Closing with OK, other than through the
 * save path, saves the dialog's current state and records it as last used.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Rallato.Common.Interfaces.Settings;
using Rallato.Controls.Core.Buttons;

namespace Rallato.ThemeEngine
{
    public partial class ThemeBaseDialog : Form
    {
        private IContainer components;
        protected ComboBox comboBoxThemes;
        protected Button btnOK;
        /// <summary>
        /// Set only by the manager constructor; the parameterless constructor leaves it null, and
        /// HandleDialogLoad dereferences it once the form is shown outside design mode.
        /// </summary>
        protected ThemeManager _manager;
        protected Button saveButton;
        /// <summary>
        /// True while code fills or reselects the combo box, so ComboBoxThemes_SelectedIndexChanged
        /// does not apply a theme in the middle of that work.
        /// </summary>
        private bool _dialogLoading;
        protected SettingsButton _settingsButton;
        protected Label labelSelectTheme;
        /// <summary>
        /// Set when the save path closes the form with OK, so FormClosed does not save the theme a
        /// second time through ProcessOkClick.
        /// </summary>
        private bool _closingByWayOfSaveDlg;

        public ThemeBaseDialog(IThemeManager manager) : base()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            // The cast throws InvalidCastException for any IThemeManager that is not a
            // ThemeManager.
            _manager = (ThemeManager) manager;
            _closingByWayOfSaveDlg = false;
        }

        public ThemeBaseDialog()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        private void FillDialogWithThemeData()
        {
            // Clearing DataSource first makes the combo box rebind even when AvailableThemes
            // returns the same list object it already holds.
            comboBoxThemes.DataSource = null;
            comboBoxThemes.DataSource = _manager.AvailableThemes;
            comboBoxThemes.DisplayMember = "DisplayName";
        }

        private void AddDefaultThemeToAvailableThemes()
        {
        }

        private void ThemeBaseDialog_Load(object sender, EventArgs e)
        {
        }

        private void ThemeBaseDialog_Shown(object sender, EventArgs e)
        {
            if (!DesignMode)
            {
                HandleDialogLoad();
            }
        }

        private void HandleDialogLoad()
        {
            // The theme is fetched before the fill because GetThemeOnLoadToSelect may remove a
            // LastUsed entry from AvailableThemes. That entry is then missing from the combo box,
            // so selecting it by name finds nothing, but it is still applied.
            _dialogLoading = true;
            AddDefaultThemeToAvailableThemes();
            IThemeEngineTheme theme = GetThemeOnLoadToSelect();
            FillDialogWithThemeData();
            if (theme != null)
            {
                SelectThemeInComboBox(theme.DisplayName);
                ApplyThemeToDialog(theme);
            }
            _dialogLoading = false;
        }

        private IThemeEngineTheme GetThemeOnLoadToSelect()
        {
            IThemeEngineTheme lastTheme = _manager.GetLastTheme();
            // A LastUsed record is dropped from the available list so it does not appear as a
            // separate choice; any other type stays in the list.
            if ((lastTheme != null) && (lastTheme.ThemeType == EThemeType.LastUsed))
            {
                _manager.RemoveThemeFromAvailableThemes(lastTheme);
            }
            return lastTheme;
        }

        /// <summary>
        /// The first item with a matching DisplayName wins, and no match leaves the selection
        /// unchanged. Setting SelectedIndex raises SelectedIndexChanged, so callers that must not
        /// re-apply a theme set _dialogLoading first.
        /// </summary>
        private void SelectThemeInComboBox(string displayName)
        {
            for (int i = 0; i < comboBoxThemes.Items.Count; i++)
            {
                if (((IThemeEngineTheme)(comboBoxThemes.Items[i])).DisplayName == displayName) 
                {
                    comboBoxThemes.SelectedIndex = i;
                    return;
                }
            }
        }

        private void ThemeBaseDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (!DesignMode)
            {
                // btnOK carries DialogResult.OK, so clicking it (its caption is "Close") leads
                // here once the form has closed.
                if (this.DialogResult == DialogResult.OK && !_closingByWayOfSaveDlg)
                {
                    ProcessOkClick();
                }
            }
        }

        /// <summary>
        /// The theme is built from the dialog's controls and matched by name to the combo text. If
        /// the manager has no theme with that name, nothing is saved. Otherwise the theme is saved,
        /// reloaded and marked as last used, in that order.
        /// </summary>
        private void ProcessOkClick()
        {
            IThemeEngineTheme newTheme = GetThemeFromDialog();
            IThemeEngineTheme themeToBeSelected = _manager.GetThemeByName(comboBoxThemes.Text);
            if (themeToBeSelected != null)
            {
                newTheme.ThemeName = comboBoxThemes.Text;
                if (_manager.ShouldModifiedStringBeAdded(newTheme))
                {
                    newTheme.ThemeType = EThemeType.Modified;
                }
                newTheme.ThemeId = themeToBeSelected.ThemeId;
                newTheme.ThemeType = themeToBeSelected.ThemeType;
                _manager.SaveTheme(newTheme, true, false);
                _manager.ReloadTheme(newTheme.ThemeName, newTheme.ThemeType);
                _manager.SetLastUsedTheme(newTheme.ThemeName, newTheme.ThemeType);
            }
        }

        private void ComboBoxThemes_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_dialogLoading)
            {
                // A choice made by the user is applied to the dialog immediately as a preview.
                ChangeTheme(comboBoxThemes.Text);
            }
        }

        private void ChangeTheme(string themeName)
        {
            IThemeEngineTheme theThemeToApply = _manager.GetThemeByName(themeName);
            if (theThemeToApply != null)
            {
                ApplyThemeToDialog(theThemeToApply);
            }
        }

        /// <summary>
        /// Returns the index of the last item whose ThemeName equals the name (String.Compare,
        /// case-sensitive), or -1 if none does.
        /// </summary>
        private int GetIndexOfTheme(string themeName)
        {
            int indexOfThemeName = -1; // not found

            for (int i=0; i < comboBoxThemes.Items.Count; i++)
            {
                if (String.Compare(themeName, ((IThemeEngineTheme)comboBoxThemes.Items[i]).ThemeName) == 0)
                {
                    indexOfThemeName = i;
                }
            }
            return indexOfThemeName;
        }

        private void ManageButton_Click(object sender, EventArgs e)
        {
            // The text and index are captured before the manage dialog runs, because that dialog
            // may rename or delete the current theme.
            string currentThemeDisplayName = comboBoxThemes.Text;
            int indexOfCurrentTheme = GetIndexOfTheme(currentThemeDisplayName);

            ManageThemesDialog manageThemesDialog = new ManageThemesDialog(_manager);
            manageThemesDialog.ShowDialog();
            ReloadThemeManager();
            RefreshNames(currentThemeDisplayName, indexOfCurrentTheme);
        }

        /// <summary>
        /// Copies each manager theme's ThemeName onto the combo item with the same non-zero
        /// ThemeId; an id of 0 never matches. The last item whose DisplayName equals the old text
        /// becomes the target; if none does, the old index is used. The index is then clamped: an
        /// old index of 4 in a list of 3 items becomes 2. With an empty list it ends at -1, and
        /// nothing is selected.
        /// </summary>
        private void RefreshNames(string oldThmemeName, int oldThemeIndex)
        {
            bool foundNewName = false;
            int newNameThemeIndex = 0;

            for (int i = 0; i < comboBoxThemes.Items.Count; i++)
            {
                foreach (IThemeEngineTheme theme in _manager.AvailableThemes)
                {
                    if (theme.ThemeId != 0 && theme.ThemeId == ((IThemeEngineTheme)comboBoxThemes.Items[i]).ThemeId)
                    {
                        ((IThemeEngineTheme)comboBoxThemes.Items[i]).ThemeName = theme.ThemeName;
                        break;
                    }
                }
                if (String.Compare(oldThmemeName, ((IThemeEngineTheme)comboBoxThemes.Items[i]).DisplayName) == 0)
                {
                    foundNewName = true;
                    newNameThemeIndex = i;
                }
            }
            FillDialogWithThemeData();
            if (!foundNewName)
            { // deleted theme, or default so previous theme
                newNameThemeIndex = oldThemeIndex;
            }
            if (newNameThemeIndex < 0) { newNameThemeIndex = 0; }
            if (newNameThemeIndex >= comboBoxThemes.Items.Count) 
            { 
                newNameThemeIndex = comboBoxThemes.Items.Count - 1; 
            }

            if (newNameThemeIndex >= 0)
            {
                // _dialogLoading is not set here, so this selection raises the change handler and
                // applies the theme.
                SelectThemeInComboBox(((IThemeEngineTheme)comboBoxThemes.Items[newNameThemeIndex]).DisplayName);
            }
        }

        private void SaveButton_Click(object sender, EventArgs e)
        {
            // On OK, the manager's SavedThemeName and SavedThemeType identify what was saved;
            // these are reloaded and recorded as last used.
            if (SaveThemeDialog.Launch(_manager, GetThemeFromDialog()) == DialogResult.OK)
            {
                _manager.ReloadTheme(_manager.SavedThemeName, _manager.SavedThemeType);
                _manager.SetLastUsedTheme(_manager.SavedThemeName, _manager.SavedThemeType);
                if (_manager.CloseThemeAfterSave)
                {
                    DialogResult = DialogResult.OK;
                    // The flag must be set before Close so FormClosed skips ProcessOkClick.
                    _closingByWayOfSaveDlg = true;
                    Close();
                }
                else
                {
                    ResetComboBox();
                }
            }
        }

        /// <summary>
        /// Prefers the name just saved and falls back to the current combo text when it is empty.
        /// An unknown name leaves the list and the dialog untouched. The theme is applied
        /// explicitly because the flag suppresses the change handler.
        /// </summary>
        private void ResetComboBox()
        {
            _dialogLoading = true;
            string nameToBeSelected = _manager.SavedThemeName;
            if (nameToBeSelected.Length < 1)
            {
                nameToBeSelected = comboBoxThemes.Text;
            }
            IThemeEngineTheme theme = _manager.GetThemeByName(nameToBeSelected);
            if (theme != null)
            {
                FillDialogWithThemeData();
                SelectThemeInComboBox(theme.DisplayName);
                ApplyThemeToDialog(theme);
            }
            _dialogLoading = false;
        }

        /// <summary>
        ///   Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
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

        #region Windows Form Designer generated code

        /// <summary>
        ///   Required method for Designer support - do not modify
        ///   the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnOK = new System.Windows.Forms.Button();
            this.comboBoxThemes = new System.Windows.Forms.ComboBox();
            this.saveButton = new System.Windows.Forms.Button();
            this._settingsButton = new Rallato.Controls.Core.Buttons.SettingsButton();
            this.labelSelectTheme = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(261, 296);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "Close";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // comboBoxThemes
            // 
            this.comboBoxThemes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxThemes.FormattingEnabled = true;
            this.comboBoxThemes.Location = new System.Drawing.Point(93, 12);
            this.comboBoxThemes.Name = "comboBoxThemes";
            this.comboBoxThemes.Size = new System.Drawing.Size(121, 21);
            this.comboBoxThemes.TabIndex = 0;
            this.comboBoxThemes.SelectedIndexChanged += new System.EventHandler(this.ComboBoxThemes_SelectedIndexChanged);
            // 
            // saveButton
            // 
            this.saveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.saveButton.Location = new System.Drawing.Point(169, 296);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(75, 23);
            this.saveButton.TabIndex = 2;
            this.saveButton.Text = "Save";
            this.saveButton.UseVisualStyleBackColor = true;
            this.saveButton.Click += new System.EventHandler(this.SaveButton_Click);
            // 
            // _settingsButton
            // 
            this._settingsButton.LabelText = "";
            this._settingsButton.Location = new System.Drawing.Point(219, 11);
            this._settingsButton.Margin = new System.Windows.Forms.Padding(2);
            this._settingsButton.Name = "_settingsButton";
            this._settingsButton.Size = new System.Drawing.Size(21, 23);
            this._settingsButton.TabIndex = 1;
            this._settingsButton.Click += new System.EventHandler(this.ManageButton_Click);
            // 
            // labelSelectTheme
            // 
            this.labelSelectTheme.AutoSize = true;
            this.labelSelectTheme.Location = new System.Drawing.Point(12, 15);
            this.labelSelectTheme.Name = "labelSelectTheme";
            this.labelSelectTheme.Size = new System.Drawing.Size(79, 13);
            this.labelSelectTheme.TabIndex = 4;
            this.labelSelectTheme.Text = "&Select Theme :";
            // 
            // ThemeBaseDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(348, 328);
            this.ControlBox = false;
            this.Controls.Add(this.labelSelectTheme);
            this.Controls.Add(this._settingsButton);
            this.Controls.Add(this.saveButton);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.comboBoxThemes);
            this.Name = "ThemeBaseDialog";
            this.Text = "Pelnero Themes View";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ThemeBaseDialog_FormClosed);
            this.Load += new System.EventHandler(this.ThemeBaseDialog_Load);
            this.Shown += new System.EventHandler(this.ThemeBaseDialog_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
