#region Using Directives
using System;
using System.Drawing;
using System.Diagnostics;

using Rallato.Common.RecurringTasks;

using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.Shared.Legacy;
using Rallato.PORep;
using Rallato.Persist.Common;

using Rallato.Common.Security;
using Rallato.ApptBook.API;
using Rallato.ApptBook.API.HelperForms;
using Rallato.ApptBook.API.Properties;
#endregion

namespace Rallato.ApptBook.API
{

    // code to implement Tasks Mgr
    /// <summary>
    /// Implements the IRecurringTask Manager interface, this manager object handles the
    /// purging of appointment or unscheduled appointment records.
    /// </summary>
    public abstract class PurgeAppointmentBase : IAbortableRecurringTaskManager
    {
        /// <summary>
        /// Set on every ProcessTask call, so log lines always go to the callback of the most recent
        /// run; when it is null, WriteLog drops the message.
        /// </summary>
        protected AddLogData _logDataDelegate;
        /// <summary>
        /// Set by AbortHandler and cleared when a purge starts, so an abort stops only the run in
        /// progress at the next record and rolls it back.
        /// </summary>
        private bool _abortProcess = false;
        private LifePulse Pulse { get; set; }


        #region IRecurringTaskManager Members

        /// <summary>
        /// Gets the category name for this recurring task.
        /// </summary>
        public string Category { get { return "Purge and Reset"; } }

        /// <summary>
        /// Gets the version number of this task manager.
        /// </summary>
        public decimal Version { get { return 1L; } }

        /// <summary>
        /// Gets the bitmap associated with this recurring task.
        /// </summary>
        public Bitmap IconImage { get { return  Resources.Purge_Appts_32; } }

        /// <summary>
        /// Gets the priority of this particular task manager.
        /// </summary>
        public short Priority { get { return 3; } }

        /// <summary>
        /// Selects the branch in ExecutePurge and the wording of the line description: true deletes
        /// unscheduled appointments only, false deletes events first and then their appointments.
        /// </summary>
        protected abstract bool PurgeUnscheduled { get; }

        protected void WriteLog(ELogLevel level, string message)
        {
            _logDataDelegate?.Invoke(level, message);
        }

        /// <summary>
        /// Requests a text string that describes the date of the items to be purged.
        /// </summary>
        /// <returns>the user will receive a dialog to enter the purge settings, this Method will return alse if the
        /// user hits the esc or cancel button.</returns>
        public bool GetRunSettingsString(byte[] lastSettings, out byte[] settingsData,
            out string lineDescription)
        {
            PurgeApptData settings = null;
            bool success = false;

            // With no earlier settings the dialog opens with null; bytes that fail to reconstitute
            // also give null, because Reconstitute swallows the error.
            if (lastSettings != null)
            {
                settings = PurgeApptData.Reconstitute(lastSettings);
            }

            // A null result means the user cancelled, so both out values are cleared and false
            // tells the caller to keep nothing.
            PurgeApptData newSettings = PurgeAppointmentForm.Launch(settings, PurgeUnscheduled);
            if (newSettings != null)
            {
                settingsData = newSettings.Serialize();
                success = true;
                lineDescription = string.Format("Purge {0} appointments older than {1} {2}",
                                                PurgeUnscheduled ? "Unscheduled " : "",
                                                newSettings.UnitValue,
                                                RecurrancePatternExtensionHelper.StringValue(
                                                    newSettings.UnitOffset, true));
            }
            else
            {
                settingsData = null;
                lineDescription = string.Empty;
            }
            return success;
        }

        /// <summary>
        /// Processes the purging of appointments. Purging is true if settings string needs to be currentDate.
        /// -1 days.
        /// </summary>
        /// <returns>False if the task could not be accomplished, true otherwise.</returns>
        public bool ProcessTask(byte[] settingsData, AddLogData addLogEntryCallback, LifePulse stillAliveCallback)
        {
            // Stays today when settingsData is null, so a run without settings purges everything
            // dated before today.
            DateTime purgeDate = DateTime.Today;
            bool success = true;
            _logDataDelegate = addLogEntryCallback;
            using (Connection con = Manager.GetNewConnection())
            {
                con.Open();
                // The whole purge runs in this one transaction; ExecutePurge commits or rolls
                // back, so a partial purge is never kept after a failure.
                con.BeginTransaction();

                if (settingsData != null)
                {
                    // On failure purgeDate stays today, but no purge is attempted and the
                    // transaction is left uncommitted when the connection is disposed.
                    success = GetDateFromSettings(con, settingsData, out purgeDate);
                }

                if (success)
                {
                    success = ExecutePurge(stillAliveCallback, purgeDate, success, con);
                }
            }
            return success;
        }

        public bool ProcessTask(PurgeApptData settingsData, AddLogData addLogEntryCallback,
                                LifePulse stillAliveCallback)
        {
            DateTime purgeDate = DateTime.Today;
            bool success = true;
            _logDataDelegate = addLogEntryCallback;
            using (Connection con = Manager.GetNewConnection())
            {
                con.Open();
                con.BeginTransaction();
                // Counts back from the local date, not the server time used by the byte overload,
                // e.g. 30 DaysAgo from the 15th gives the 30 days earlier date at midnight.
                purgeDate = RecurrancePatternExtensionHelper.GetOffsetToFutureDate(settingsData.UnitOffset, -settingsData.UnitValue, purgeDate);
                success = ExecutePurge(stillAliveCallback, purgeDate, success, con);
            }
            return success;
        }

        private bool ExecutePurge(LifePulse stillAliveCallback, DateTime purgeDate, bool success, Connection con)
        {
            if (success)
            {
                // Pulse is held only while the purge runs, so the loops can call it without
                // passing it along, and it is cleared afterwards.
                _abortProcess = false;
                Pulse = stillAliveCallback;
                if (PurgeUnscheduled)
                {
                    success = DoPurgeUnscheduledAppointments(con, purgeDate);
                }
                else
                {
                    success = DoPurgeAppointments(con, purgeDate);
                }
                Pulse = null;
            }

            // A failure from the caller's settings step also reaches this point, and still rolls
            // back.
            if (success)
            {
                WriteLog(ELogLevel.InfoDetail, "Purge Successful");
                con.Commit();
            }
            else
            {
                con.Rollback();
            }
            return success;
        }

        /// <summary>
        ///Required method to check if the current user has rights to run this task.
        /// </summary>
        /// <returns>False if not, true otherwise.</returns>
        public bool CheckUserRights()
        {
            return Password.CheckRights(EPermission.PurgeAppointment); 
        }

        /// <summary>
        /// Gets the settings and returns the purge threshold date. If there is an issue with the 
        /// reconstitution of the settings, the current date will be used.
        /// </summary>
        /// <param name="settingData"></param>
        /// <returns></returns>
        private bool GetDateFromSettings(Connection con, byte[] settingData, out DateTime returnDate)
        {
            bool success = true;

            returnDate = DateTime.Today;

            try
            {
                DateTime threshholdDate = returnDate;

                PurgeApptData refDateInfo = null;
                refDateInfo = PurgeApptData.Reconstitute(settingData);

                // The threshold counts back from the database server clock rather than this
                // machine's clock, so every client computes the same cutoff.
                threshholdDate = con.GetServerTime();
                threshholdDate = RecurrancePatternExtensionHelper.GetOffsetToFutureDate((refDateInfo.UnitOffset), 
                    -refDateInfo.UnitValue, threshholdDate);

                // Time of day is dropped, so the cutoff is midnight of the computed day.
                returnDate = threshholdDate.Date;
            }
            catch (Exception ex)
            {
                success = false;
                // A null refDateInfo from bad settings bytes ends up here as an exception, so
                // corrupt settings fail the task rather than purging from today.
                WriteLog(ELogLevel.Error, "Purge Events: " + ex.Message);
                WriteLog(ELogLevel.Trace1, ex.StackTrace);
            }

            return success;
        }

        private bool DoPurgeUnscheduledAppointments(Connection con, DateTime purgeDate)
        {
            bool success = true;
            try
            {
                EntityCollection<AppointmentRecord> appointmentsToRemove =
                    AppointmentRecord.GetUnscheduledAppointmentsLessThanDate(con, purgeDate, purgeDate);
                success = PurgeAppointmentRecords(con, appointmentsToRemove);
            }
            catch (Exception ex)
            {
                //failed.
                WriteLog(ELogLevel.Error, 
                    "Purge Unscheduled Appointments: " + ex.Message
                    );
                WriteLog(ELogLevel.Trace1, ex.StackTrace);
                success = false;
            }
            return success;
        }

        /// <summary>
        /// Purging Events won't purge an event that has a claim, will delete any invoice event attachments
        /// and deattach invoice appointments. The owning appointment isn't purged until all attached events
        /// are removed from the database.
        /// </summary>
        private bool DoPurgeAppointments(Connection con, DateTime purgeDate)
        {
            bool success = true;
            try
            {
                EntityCollection<EventRecord> eventsToRemove = EventRecord.GetEventsLTDate(con, purgeDate);
                int loopCount = 0;
                foreach (EventRecord er in eventsToRemove)
                {
                    if (_abortProcess)
                    {
                        success = false;
                        break;
                    }

                    // Reports liveness on the first event and then every 100th, e.g. at the 0th,
                    // 100th and 200th.
                    if (loopCount++ % 100 == 0 && Pulse != null)
                    {
                        Pulse();
                    }

                    //delete will delete the really bad appt events (llike claim is attached)
                    if (!er.Delete(null))
                    {
                        WriteLog(ELogLevel.Warning, string.Format("There was an error purging event with ID [{0}]" +
                            "\r\nEvent Description:{1}",
                            er.ApptEventRecId, er.Description));
                    }
                }

                // After an abort, appointments are skipped and the caller rolls back the deleted
                // events.
                if (success)
                {
                    EntityCollection<AppointmentRecord> appointmentsToRemove =
                        AppointmentRecord.GetUnbrokenAppointmentsLessThanDate(con, purgeDate);

                    success = PurgeAppointmentRecords(con, appointmentsToRemove);
                }
            }
            catch (Exception ex)
            {
                //failed.
                WriteLog(ELogLevel.Error,
                    "Purge Appointments: " + ex.Message
                    );

                WriteLog(ELogLevel.Trace1, ex.StackTrace);
                success = false;
            }


            return success;
        }

        private bool PurgeAppointmentRecords(Connection con, EntityCollection<AppointmentRecord> appointmentsToPurge)
        {
            bool success = true;
            int loopCount = 0;
            int countErrors = 0;

            var userName = Password.GetLoggedUserId();
            foreach (AppointmentRecord er in appointmentsToPurge)
            {
                if (_abortProcess)
                {
                    success = false;
                    break;
                }

                // Reports liveness on the first appointment and then every 505th.
                if (loopCount++ % 505 == 0 && Pulse != null)
                {
                    Pulse();
                }

                //can't purge Null values  
                if (er == null) continue;

                er.ExecutingUser = userName;
                if (!er.Purge(con))
                {
                    countErrors++;
                    WriteLog(ELogLevel.Error, string.Format("There was an error purging appointment with ID = {0}", er.ApptId));
                }
            }

            // The task fails only when at least half of the records failed, e.g. 5 errors out of
            // 10 gives false, but 4 out of 10 still commits; an empty collection never fails here.
            if (countErrors > 0 && countErrors >= appointmentsToPurge.Count/2)
            {
                success = false;
            }

            return success;
        }

        #endregion

        #region IAbortableRecurringTaskManager Members

        void IAbortableRecurringTaskManager.AbortHandler(object sender, EventArgs e)
        {
            // Checked between records, so the current delete finishes first and the run then stops
            // with false.
            _abortProcess = true;
        }

        #endregion
    }
}
