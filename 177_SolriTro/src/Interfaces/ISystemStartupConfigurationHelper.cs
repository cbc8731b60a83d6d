namespace SolriTro.Interfaces
{
    using SolriTro.Enums;

    /// <summary>
    /// System start up helper interface
    /// </summary>
    public interface ISystemStartupConfigurationHelper
    {
        /// <summary>
        /// Checks if the user has been prompted on startup about certain applications.
        /// </summary>
        /// <returns><c>True</c> if the user has been prompted; otherwise <c>False</c>.</returns>
        bool IsPromptedOnStartup();

        /// <summary>
        /// Sets registry to indicate that we have prompted the user on startup about certain applications.
        /// </summary>
        /// <returns><c>True</c> if the value was set; otherwise <c>False</c>.</returns>
        bool SetPromptedOnStartup();

        /// <summary>
        /// Verifies registry to see if an application is set to launch at startup.
        /// </summary>
        /// <param name="application">The application to check.</param>
        /// <returns><c>True</c> if the application is to be launched at startup; otherwise <c>False</c>.</returns>
        bool IsApplicationStartupEnabled(StartupApplication application);

        /// <summary>
        /// Sets registry to indicate that the application should be launched on system startup.
        /// </summary>
        /// <param name="application">The application to be launched at startup.</param>
        /// <returns><c>True</c> if the value to launch at startup was set; otherwise <c>False</c>.</returns>
        bool ConfigureApplicationToLaunchOnStartup(StartupApplication application);

        /// <summary>
        /// Removes an application from being launched at startup.
        /// </summary>
        /// <param name="application">The application to remove from startup.</param>
        /// <returns><c>True</c> if the value to remove the application from startup was successful; otherwise <c>False</c>.</returns>
        bool RemoveApplicationFromStartup(StartupApplication application);

        /// <summary>
        /// Runs all applications configured to be launched on startup.
        /// </summary>
        /// <returns>
        /// <c>True</c> if all applications were launched successfully or did not exist; otherwise <c>False</c>.
        /// </returns>
        bool RunConfiguredApplications();

        /// <summary>
        /// Configures the Startup Application to run at Windows startup by placing a link to it in the
        /// Common Startup folder.
        /// </summary>
        /// <returns><c>True</c> if the configuration was successful; otherwise <c>False</c>.</returns>
        bool ConfigureApplicationToLaunchOnWindowsStartup();

        /// <summary>
        /// Checks the applications that have been configured to launch on Windows start up.
        /// </summary>
        void ConvertOldStartupSettings();

        /// <summary>
        /// Runs all the applications that failed to relaunch.
        /// </summary>
        void RunApplicationsFailedToRelaunch();
    }
}
