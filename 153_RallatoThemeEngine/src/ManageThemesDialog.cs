using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Rallato.Common.Interfaces.Settings;

namespace Rallato.ThemeEngine
{
    /// <summary>
    /// Renames and deletes the user's themes (the manager's EditableThemes); its wording comes from
    /// the manager (ManageThemeWindowText, ManageThemeText).
    /// </summary>
    public class ManageThemesDialog : Form
    {
        private readonly ThemeManager _manager;
        private readonly ListBox _themesListBox = new ListBox();
        private readonly TextBox _nameTextBox = new TextBox();

        public ManageThemesDialog(ThemeManager manager)
        {
            _manager = manager;
            Text = manager.ManageThemeWindowText;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new Size(300, 260);

            var themesLabel = new Label { Text = manager.ManageThemeText, Location = new Point(12, 9), AutoSize = true };
            _themesListBox.SetBounds(12, 27, 195, 160);
            _themesListBox.DisplayMember = "DisplayName";
            _themesListBox.SelectedIndexChanged += (s, e) => _nameTextBox.Text = SelectedTheme?.ThemeName ?? string.Empty;
            _nameTextBox.SetBounds(12, 195, 195, 20);
            var renameButton = new Button { Text = "&Rename", Bounds = new Rectangle(213, 193, 75, 23) };
            renameButton.Click += (s, e) => RenameTheme(SelectedTheme, _nameTextBox.Text);
            var deleteButton = new Button { Text = "&Delete", Bounds = new Rectangle(213, 27, 75, 23) };
            deleteButton.Click += (s, e) =>
            {
                IThemeEngineTheme theme = SelectedTheme;
                if (theme != null && MessageBox.Show("Delete \"" + theme.ThemeName + "\"?", ThemeManager.MESSAGEBOX_TITLE,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    DeleteTheme(theme);
                }
            };
            var closeButton = new Button { Text = "Close", DialogResult = DialogResult.OK, Bounds = new Rectangle(213, 229, 75, 23) };
            CancelButton = closeButton;
            Controls.AddRange(new Control[] { themesLabel, _themesListBox, _nameTextBox, renameButton, deleteButton, closeButton });
            FillList();
        }

        private IThemeEngineTheme SelectedTheme
        {
            get { return _themesListBox.SelectedItem as IThemeEngineTheme; }
        }

        private void FillList()
        {
            _themesListBox.Items.Clear();
            foreach (IThemeEngineTheme theme in _manager.EditableThemes)
            {
                _themesListBox.Items.Add(theme);
            }
        }

        /// <summary>
        /// False, after telling the user why, when nothing is picked or the name is refused or taken.
        /// </summary>
        public bool RenameTheme(IThemeEngineTheme theme, string newName)
        {
            string name = (newName ?? string.Empty).Trim();
            string refusal = null;
            if (theme == null)
            {
                refusal = "Please select a theme to rename.";
            }
            else if (!_manager.IsNameValid(name))
            {
                refusal = "Please enter a name that does not contain " + ThemeManager.MODIFIED_STRING + ".";
            }
            else if (_manager.IsNameShared(name) && !string.Equals(name, theme.ThemeName, StringComparison.OrdinalIgnoreCase))
            {
                refusal = "\"" + name + "\" is already in use.";
            }
            if (refusal != null)
            {
                MessageBox.Show(refusal, ThemeManager.MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            _manager.RenameTheme(theme, name);
            _manager.RefreshNamesData(new List<IThemeEngineTheme> { theme });
            FillList();
            return true;
        }

        public bool DeleteTheme(IThemeEngineTheme theme)
        {
            bool deleted = _manager.RemoveTheme(theme);
            if (!deleted)
            {
                MessageBox.Show("\"" + theme.ThemeName + "\" could not be deleted.", ThemeManager.MESSAGEBOX_TITLE,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            FillList();
            return deleted;
        }
    }
}
