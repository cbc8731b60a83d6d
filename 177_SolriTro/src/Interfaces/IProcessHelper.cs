namespace SolriTro.Interfaces
{
    /// <summary>
    /// Ipprocess helper interface
    /// </summary>
    public interface IProcessHelper
    {
        /// <summary>
        /// Determines if a process with specific name is currently running under the current user
        /// </summary>
        /// <param name="processName">name of the process to search</param>
        /// <returns>True if Running, otherwise False</returns>
        bool IsProcessRunningUnderCurrentUser(string processName);
    }
}
