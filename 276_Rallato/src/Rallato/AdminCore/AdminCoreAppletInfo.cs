/*
 * Builds a fixed list of applets, each pairing a name, an implementing type, the interface it is
 * served through and a number, and hands the entries out on request.
 */
using Rallato.AdminCore.Interface;
using Rallato.Common.CommApplet;
using System.Collections.Generic;
using System.Linq;

namespace Rallato.AdminCore
{
    internal class AdminCoreAppletInfo : IGetAppletsInfo
    {
        private List<AppletInfo> m_list = new List<AppletInfo>();

        public AdminCoreAppletInfo()
        {
            m_list.Add(new AppletInfo("ACEServerControl", typeof(ACEServerControl), typeof(IACEServerControl), 6603));
            m_list.Add(new AppletInfo("ServerMachineHDInfo", typeof(ServerInfo), typeof(IGetServerHardDriveInfo), 6604));
            m_list.Add(new AppletInfo("ServerFolderInfo", typeof(ServerFolders), typeof(IGetServerFolderInfo), 6605));
            m_list.Add(new AppletInfo("BackupSchedulerInfo", typeof(Scheduler), typeof(IBackupScheduler), 6606));
            m_list.Add(new AppletInfo("RecurringScheduledTasks", typeof(RecurringTaskScheduler), typeof(IRecurringTaskScheduler), 6607));
        }

        public AppletInfo[] GetAppletsInfo()
        {
            // ToArray copies the entries into a new array on every call, so callers can reorder or
            // replace elements without touching m_list.
            return m_list.ToArray();
        }
    }
}
