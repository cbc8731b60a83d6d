/*
 * Reports whether a process with the given name runs in the same Windows session as this one,
 * matching on session ID; any exception during the lookup yields false.
 */
using SolriTro.Interfaces;
using System.Diagnostics;
using System.Linq;

namespace SolriTro.BusinessLogic
{
  public class ProcessHelper : IProcessHelper
  {
    public bool IsProcessRunningUnderCurrentUser(string processName)
    {
      var isRunning = false;

      try
      {
        var processes = Process.GetProcessesByName(processName);
        var currentSessionId = Process.GetCurrentProcess().SessionId;
        isRunning = processes.Any(x => x.SessionId == currentSessionId);
      }
      catch
      {
        isRunning = false;
      }

      return isRunning;
    }
  }
}
