using System.Collections.Generic;
using Rallato.Persist.Common;
using Rallato.PORep;

namespace Rallato.POAssist.Appointments
{
    /// <summary>An appointment's earlier versions (admin.appthist).</summary>
    public static class AppointmentHistory
    {
        /// <summary>
        /// Adds to the list the history rows whose parent is the appointment; a null connection
        /// uses a new one.
        /// </summary>
        public static void LoadByParentApptID(ref List<ApptHistRecord> list, IConnection con, int parentApptId)
        {
            list.AddRange(ApptHistRecord.GetAppointmentsForParentApptid(con, parentApptId));
        }
    }
}
