using System;
using System.Drawing;
using System.Windows.Forms;
using Rallato.Common.Interfaces.Settings;

namespace Rallato.ThemeEngine
{
    /// <summary>
    /// Saves a theme dialog's current settings under a new name, or over one of the user's themes,
    /// and remembers it as this workstation's last-used theme. Its wording comes from the manager
    /// (SaveThemeWindowText, SaveThemeText, NewThemeNameText), which callers set for their lists.
    /// </summary>
    public class SaveThemeDialog : Form
    {
        private readonly ThemeManager _manager;
        private readonly IThemeEngineTheme _theme;
        private readonly ListBox _themesListBox = new ListBox();
        private readonly TextBox _nameTextBox = new TextBox();

        public SaveThemeDialog(ThemeManager manager, IThemeEngineTheme themeToSave)
        {
            _manager = manager;
            _theme = themeToSave;
            Text = manager.SaveThemeWindowText;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new Size(300, 260);

            var themesLabel = new Label { Text = manager.SaveThemeText, Location = new Point(12, 9), AutoSize = true };
            _themesListBox.SetBounds(12, 27, 276, 134);
            _themesListBox.DisplayMember = "DisplayName";
            foreach (IThemeEngineTheme theme in manager.EditableThemes)
            {
                _themesListBox.Items.Add(theme);
            }
            _themesListBox.SelectedIndexChanged += (s, e) =>
            {
                if (_themesListBox.SelectedItem is IThemeEngineTheme picked)
                {
                    _nameTextBox.Text = picked.ThemeName;
                }
            };
            var nameLabel = new Label { Text = manager.NewThemeNameText, Location = new Point(12, 170), AutoSize = true };
            _nameTextBox.SetBounds(12, 188, 276, 20);
            var okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Bounds = new Rectangle(132, 225, 75, 23) };
            var cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Bounds = new Rectangle(213, 225, 75, 23) };
            okButton.Click += (s, e) =>
            {
                // The dialog stays open on a refused name.
                if (!SaveTheme(_nameTextBox.Text))
                {
                    DialogResult = DialogResult.None;
                }
            };
            AcceptButton = okButton;
            CancelButton = cancelButton;
            Controls.AddRange(new Control[] { themesLabel, _themesListBox, nameLabel, _nameTextBox, okButton, cancelButton });
        }

        public static DialogResult Launch(ThemeManager manager, IThemeEngineTheme themeToSave)
        {
            using (var dialog = new SaveThemeDialog(manager, themeToSave))
            {
                return dialog.ShowDialog();
            }
        }

        /// <summary>
        /// Saves the theme under the name; false (after telling the user why) when the name is
        /// refused or the user keeps the existing theme of that name.
        /// </summary>
        public bool SaveTheme(string themeName)
        {
            string name = (themeName ?? string.Empty).Trim();
            if (!_manager.IsNameValid(name))
            {
                MessageBox.Show("Please enter a name that does not contain " + ThemeManager.MODIFIED_STRING + ".",
                    ThemeManager.MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

            bool replace = false;
            if (_manager.IsNameShared(name))
            {
                IThemeEngineTheme existing = _manager.EditableThemes.Find(t => string.Equals(t.ThemeName, name, StringComparison.OrdinalIgnoreCase));
                if (existing == null)
                {
                    MessageBox.Show("\"" + name + "\" is already in use and can not be replaced.",
                        ThemeManager.MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }
                if (MessageBox.Show("Replace \"" + existing.ThemeName + "\" with the current settings?", ThemeManager.MESSAGEBOX_TITLE,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                {
                    return false;
                }
                name = existing.ThemeName;
                _theme.ThemeId = existing.ThemeId;
                _theme.ThemeType = existing.ThemeType;
                replace = true;
            }
            else
            {
                _theme.ThemeId = 0;
                _theme.ThemeType = EThemeType.StandardTheme;
            }
            _theme.ThemeName = name;
            _theme.DisplayName = null;

            // Stored first, then remembered as last used once the stored list holds it, so the
            // last-used record is not taken for a modified copy.
            _manager.SaveTheme(_theme, false, replace);
            _manager.SaveTheme(_theme, true, false);
            if (!replace)
            {
                _manager.AvailableThemes.Add(_theme);
            }
            _manager.SavedThemeName = name;
            _manager.SavedThemeType = _theme.ThemeType;
            return true;
        }
    }
}
