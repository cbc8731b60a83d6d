using System;
using Rallato.Common.Interfaces.Settings;

namespace Report.Common.Services
{
    /// <summary>
    /// Event args for build theme event
    /// </summary>
    public class BuildThemeEventArgs : EventArgs
    {
        /// <summary>
        /// Event args for build theme event
        /// </summary>
        public BuildThemeEventArgs(IThemeEngineTheme theme)
        {
            // Handlers change this theme instance while the build event is raised.
            this.Theme = theme;
        }

        /// <summary>
        /// The theme to modify
        /// </summary>
        public IThemeEngineTheme Theme { get; }
    }
}
