namespace Rallato.Updater.Interfaces
{
    /// <summary>
    /// Overloads without a wait flag return without waiting unless named AndWait.
    /// </summary>
    public interface ILaunchApplicationService
    {
        bool LaunchProcess(string commandToLaunch);
        bool LaunchProcess(string commandToLaunch, bool waitForProcessToComplete);
        /// <summary>
        /// Launches the given command (EXE) with command line parameters. Won't wait for process to complete.
        /// </summary>
        /// <param name="commandToLaunch">Command to execute including path.</param>
        /// <param name="commandLineParameters">Command paramaters.</param>
        bool LaunchProcess(string commandToLaunch, string commandLineParameters);
        /// <summary>
        /// Launches the given command (EXE) with command line parameters.
        /// </summary>
        /// <param name="commandToLaunch">Command to execute including path.</param>
        /// <param name="commandLineParameters">Command paramaters.</param>
        /// <param name="waitForProcessToComplete">Wait for process to complete.</param>
        bool LaunchProcess(string commandToLaunch, string commandLineParameters, bool waitForProcessToComplete);
        /// <summary>
        /// startMinimized starts the program's window minimized.
        /// </summary>
        bool LaunchProcess(string commandToLaunch, string commandLineParameters, bool waitForProcessToComplete, bool startMinimized);

        bool LaunchProcessAndWait(string commandToLaunch);
        bool LaunchProcessAndWait(string commandToLaunch, string commandLineParameters);

        /// <summary>
        /// Minimized variants hide the window from view while the program runs.
        /// </summary>
        bool LaunchProcessMinimized(string commandToLaunch);
        bool LaunchProcessMinimized(string commandToLaunch, bool waitForProcessToComplete);
        bool LaunchProcessMinimized(string commandToLaunch, string commandLineParameters, bool waitForProcessToComplete);

        bool LaunchProcessAndWaitMinimized(string commandToLaunch);
        bool LaunchProcessAndWaitMinimized(string commandToLaunch, string commandLineParameters);

    }
}
