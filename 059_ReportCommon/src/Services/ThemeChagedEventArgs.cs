using System;
using Rallato.Common.Interfaces.Settings;

namespace Report.Common.Services
{
    /// <summary>
    /// Represents the changed theme info
    /// </summary>
    public class ThemeChagedEventArgs : EventArgs
    {
        /// <summary>
        /// Initialize an instance with the changed theme
        /// </summary>        
        /// <param name="theme">changed theme</param>
        public ThemeChagedEventArgs(IThemeEngineTheme theme)
            : this(theme, null, false)
        { }

        /// <summary>
        /// Initialize an instance with the changed theme and previous one
        /// </summary>        
        /// <param name="theme">changed theme</param>
        /// <param name="prevTheme">previous theme</param>
        public ThemeChagedEventArgs(IThemeEngineTheme theme, IThemeEngineTheme prevTheme)
            : this(theme, prevTheme, false)
        { }

        /// <summary>
        /// Initialize an instance with the changed theme and param
        /// </summary>        
        /// <param name="theme">changed theme</param>
        /// <param name="prevTheme"> previous theme</param>
        /// <param name="isChangedToModified">changed to modified from Default</param>
        public ThemeChagedEventArgs(IThemeEngineTheme theme, IThemeEngineTheme prevTheme, bool isChangedToModified)
        {
            Theme = theme;
            PrevTheme = prevTheme;
            IsChangedToModified = isChangedToModified;
        }

        /// <summary>
        /// Gets current theme
        /// </summary>
        public IThemeEngineTheme Theme { get; private set; }

        /// <summary>
        /// Gets previous theme
        /// </summary>
        public IThemeEngineTheme PrevTheme { get; private set; }

        /// <summary>
        /// Gets the currnet theme names has been changed to modifed from Default
        /// </summary>
        public bool IsChangedToModified { get; private set; }
    }
}
