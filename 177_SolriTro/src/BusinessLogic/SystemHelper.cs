/*
 * Reports whether the process runs under the Windows SYSTEM account, and reports false if the
 * identity cannot be read.
 */
using System.Security.Principal;
using SolriTro.Interfaces;

namespace SolriTro.BusinessLogic
{
  public class SystemHelper : ISystemHelper
  {
    public bool IsRunningAsSystem()
    {
      var runningAsSystem = false;

      try
      {
        runningAsSystem = WindowsIdentity.GetCurrent().IsSystem;
      }
      catch
      {
        // ignore and return runningAsSystem = false
      }

      return runningAsSystem;
    }
  }
}
