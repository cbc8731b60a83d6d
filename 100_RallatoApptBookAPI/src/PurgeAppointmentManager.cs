/*
 * Runs the shared purge for scheduled appointments: because PurgeUnscheduled is false, the base
 * class deletes old events first and then the appointments. For month-end runs it turns the
 * closing date into a day count back from server time. That count is serialized in the same form
 * the settings dialog produces, so ProcessTask can rebuild the threshold later.
 */
#region Using Directives

using System;

using Rallato.Persist.Core;
using Rallato.Shared.Legacy;
using Rallato.PORep;
using Rallato.Persist.Common;

using Rallato.Common.PartnerComponents;
using Rallato.Common.RecurringTasks;
using Rallato.Common.Security;

#endregion

namespace Rallato.ApptBook.API
{

    // code to implement Tasks Mgr
    public class PurgeAppointmentManager : PurgeAppointmentBase,  IRecurringTaskRegisterable, IMonthEndRTask
    {
        #region IRecurringTaskManager Members

        /// <summary>
        /// Gets the description for this registerable component.
        /// </summary>
        public string Description {
            get { return "Purge appointment information older than a given threshold."; }
        }

        /// <summary>
        /// Gets the application specific Globally Unique Identification value.
        /// </summary>
        public string GUID {
            get { return "6CD66888-0A83-4795-B8D3-A3B1AABCD00A"; }
        }

        /// <summary>
        /// Gets the title for this registerable component.
        /// </summary>
        public string Title {
            get { return "Purge Appointments"; }
        }

        protected override bool PurgeUnscheduled {
            get { return false; }
        }
        #endregion

        /// <summary>
        /// Virtual, so a subclass can replace the server clock used for the month-end day count.
        /// </summary>
        protected virtual DateTime GetServerDateTime()
        {
            return Connection.GetTheServerTime();
        }

        public bool GetMonthEndRunSettingsString( DateTime closeMonthDate,
            out byte[] settingsData, out string lineDescription)
        {
            var defaults = new PurgeApptData();
            defaults.PurgeAppointments = false;
            defaults.UnitOffset = ERelativeDateOffset.Days;
            // TimeSpan.Days truncates toward zero. With server time Mar 10 09:00 and a close date
            // of Feb 28 00:00, the count is 10. ProcessTask later subtracts 10 days from server
            // time and keeps only the date, which gives Feb 28 again.
            defaults.UnitValue = (GetServerDateTime() - closeMonthDate).Days;

            settingsData = defaults.Serialize();

            // PurgeUnscheduled is false here, so the prefix is empty.
            lineDescription = string.Format("Purge {0} appointments older than {1} {2}",
                                            PurgeUnscheduled ? "Unscheduled " : "",
                                            defaults.UnitValue,
                                            RecurrancePatternExtensionHelper.StringValue(
                                                defaults.UnitOffset, true));

            return true;
        }
    }
}
