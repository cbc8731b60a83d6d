using Rallato.Common.Interfaces.Settings;

namespace Rallato.ThemeEngine
{
    /// <summary>
    /// What a theme dialog (161's list setup, 090's permission templates, ...) overrides: how its
    /// controls become a theme and a theme goes back into its controls.
    /// </summary>
    public partial class ThemeBaseDialog
    {
        /// <summary>
        /// The dialog's current settings as a theme; the base dialog has no settings of its own.
        /// </summary>
        public virtual IThemeEngineTheme GetThemeFromDialog()
        {
            return null;
        }

        public virtual void ApplyThemeToDialog(IThemeEngineTheme theThemeToApply)
        {
        }

        /// <summary>
        /// The dialog's settings as its built-in default theme.
        /// </summary>
        public virtual IThemeEngineTheme GetDefaultFromDialog()
        {
            return GetThemeFromDialog();
        }

        /// <summary>
        /// Reloads the themes after the manage dialog may have renamed or deleted some.
        /// </summary>
        public virtual ThemeManager ReloadThemeManager()
        {
            return _manager;
        }
    }
}
