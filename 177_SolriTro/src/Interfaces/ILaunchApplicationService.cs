namespace SolriTro.Interfaces
{
    /// <summary>
    /// General application start service
    /// </summary>
    public interface ILaunchApplicationService
    {
        /// <summary>
        /// Launches a given command as a process 
        /// </summary>
        /// <param name="commandToLaunch">Process to launch</param>
        /// <returns>Result of launch (successful or not).</returns>
        bool LaunchProcess(string commandToLaunch);

        /// <summary>
        /// Launches a given command as a process 
        /// </summary>
        /// <param name="commandToLaunch">Process to launch</param>
        /// <param name="waitForProcessToComplete">Wait for process to complete upon launch</param>
        /// <returns>Result of launch (successful or not).</returns>
        bool LaunchProcess(string commandToLaunch, bool waitForProcessToComplete);

        /// <summary>
        /// Launches a given command as a process with the given command line parameters
        /// </summary>
        /// <param name="commandToLaunch">Process to launch</param>
        /// <param name="commandLineParameters">Command line parameters</param>
        /// <returns>Result of launch (successful or not).</returns>
        bool LaunchProcess(string commandToLaunch, string commandLineParameters);

        /// <summary>
        /// Launches a given command as a process with the given command line parameters
        /// </summary>
        /// <param name="commandToLaunch">Process to launch</param>
        /// <param name="commandLineParameters">Command line parameters</param>
        /// <param name="waitForProcessToComplete">Wait for process to complete upon launch</param>
        /// <returns>Result of launch (successful or not).</returns>
        bool LaunchProcess(string commandToLaunch, string commandLineParameters, bool waitForProcessToComplete);

        /// <summary>
        /// Launches a given command as a process with the given command line parameters
        /// </summary>
        /// <param name="commandToLaunch">Process to launch</param>
        /// <param name="commandLineParameters">Command line parameters</param>
        /// <param name="waitForProcessToComplete">Wait for process to complete upon launch</param>
        /// <param name="startMinimized">Start launched process minimized</param>
        /// <returns>Result of launch (successful or not).</returns>
        bool LaunchProcess(string commandToLaunch, string commandLineParameters, bool waitForProcessToComplete, bool startMinimized);
      
        /// <summary>
        /// Launches a given command as a process and waits for it to complete 
        /// </summary>
        /// <param name="commandToLaunch">Process to launch</param>
        /// <returns>Result of launch (successful or not).</returns>
        bool LaunchProcessAndWait(string commandToLaunch);

        /// <summary>
        /// Launches a given command as a process with the given command line parameters and waits for it to complete 
        /// </summary>
        /// <param name="commandToLaunch">Process to launch</param>
        /// <param name="commandLineParameters">Command line parameters</param>
        /// <returns>Result of launch (successful or not).</returns>
        bool LaunchProcessAndWait(string commandToLaunch, string commandLineParameters);

        /// <summary>
        /// Launches a given command as a process in Minimized window style
        /// </summary>
        /// <param name="commandToLaunch">Process to launch</param>
        /// <returns>Result of launch (successful or not).</returns>
        bool LaunchProcessMinimized(string commandToLaunch);

        /// <summary>
        /// Launches a given command as a process in Minimized window style
        /// </summary>
        /// <param name="commandToLaunch">Process to launch</param>
        /// <param name="waitForProcessToComplete">Wait for process to complete upon launch</param>
        /// <returns>Result of launch (successful or not).</returns>
        bool LaunchProcessMinimized(string commandToLaunch, bool waitForProcessToComplete);

        /// <summary>
        /// Launches a given command as a process with the given command line parameters and Minimized window style
        /// </summary>
        /// <param name="commandToLaunch">Process to launch</param>
        /// <param name="commandLineParameters">Command line parameters</param>
        /// <param name="waitForProcessToComplete">Wait for process to complete upon launch</param>
        /// <returns>Result of launch (successful or not).</returns>
        bool LaunchProcessMinimized(string commandToLaunch, string commandLineParameters,  bool waitForProcessToComplete);

        /// <summary>
        /// Launches a given command as a process in Minimized window style and waits for it to exit 
        /// </summary>
        /// <param name="commandToLaunch">Process to launch</param>
        /// <returns>Result of launch (successful or not).</returns>
        bool LaunchProcessAndWaitMinimized(string commandToLaunch);

        /// <summary>
        /// Launches a given command as a process with the given command line parameters and in Minimized window style and waits for it to exit 
        /// </summary>
        /// <param name="commandToLaunch">Path to executable</param>
        /// <param name="commandLineParameters">Command line parameters</param>
        /// <returns>Result of launch (successful or not).</returns>
        bool LaunchProcessAndWaitMinimized(string commandToLaunch, string commandLineParameters);
    }
}
