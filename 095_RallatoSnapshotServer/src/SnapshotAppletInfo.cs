/*
 * Gives the applet registry one entry pairing the SnapshotFunctions name with SnapshotHost as
 * implementation, ISnapshot as contract, and the number 6602. Each call returns a fresh array.
 */
using System.Collections.Generic;
using System.Linq;
using Rallato.Common.CommApplet;
using Rallato.Snapshot.Classes;

namespace Rallato.Snapshot.Server
{
    public class SnapshotAppletInfo : IGetAppletsInfo
    {
        private readonly List<AppletInfo> m_list = new List<AppletInfo>();

        public SnapshotAppletInfo()
        {
            m_list.Add(new AppletInfo("SnapshotFunctions", typeof(SnapshotHost), typeof(ISnapshot), 6602));
        }

        public AppletInfo[] GetAppletsInfo()
        {
            return m_list.ToArray();
        }
    }
}
