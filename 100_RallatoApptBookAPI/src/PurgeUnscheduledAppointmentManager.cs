#region Using Directives

using Rallato.Persist.Core;
using Rallato.Shared.Legacy;
using Rallato.PORep;

using Rallato.Common.PartnerComponents;
using Rallato.Common.RecurringTasks;
using Rallato.Common.Security;


#endregion

namespace Rallato.ApptBook.API
{
    // code to implement Tasks Mgr
    public class PurgeUnscheduledAppointmentManager : PurgeAppointmentBase, IRecurringTaskRegisterable
    {
        #region IRecurringTaskManager Members
        /// <summary>
        /// Gets the description for this registerable component.
        /// </summary>
        public string Description {
            get { return "Purge unscheduled appointment information older than a given threshold."; }
        }

        /// <summary>
        /// Gets the application specific Globally Unique Identification value.
        /// </summary>
        public string GUID {
            get { return "6DD6A945-0635-41A4-9629-408599C15874"; }
        }

        /// <summary>
        /// Gets the title for this registerable component.
        /// </summary>
        public string Title {
            get { return "Purge Unscheduled Appointments"; }
        }
        #endregion

        /// <summary>
        /// Chooses the unscheduled branch in the base class, which skips the event deletion and the
        /// broken-appointment filter.
        /// </summary>
        protected override bool PurgeUnscheduled {
            get { return true; }
        }
    }
}
