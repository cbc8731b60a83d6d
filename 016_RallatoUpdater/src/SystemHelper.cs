/*
 * Reports whether the process runs under the Windows LocalSystem account, and returns false when
 * the current identity cannot be read.
 */
using Rallato.Updater.Interfaces;
using System.Security.Principal;

namespace Rallato.Updater
{
    public class SystemHelper : ISystemHelper
    {
        public bool IsRunningAsSystem()
        {
            try
            {
                return WindowsIdentity.GetCurrent().IsSystem;
            }
            catch
            {
                return false;
            }
        }
    }
}
