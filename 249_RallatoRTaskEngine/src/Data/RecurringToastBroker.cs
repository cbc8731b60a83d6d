/*
 * Keeps the toast's last-shown date in app settings under RTaskScheduler, written in round-trip
 * "O" format, and reports failures found by RTaskBroker's log scan. When nothing is stored,
 * DateTime.MinValue is returned, so the date check passes.
 */
using System;
using Rallato.POAssist.RecurringTasks;
using Rallato.Shared.Nondb;

namespace Rallato.RTask.Engine.Data {
    public class RecurringToastBroker : IRecurringToastBroker {
        private const string SECTION = "RTaskScheduler";
        private const string KEY = "ToastMessageLastShownDate";
        private RTaskBroker broker;

        public RecurringToastBroker() {
            broker = new RTaskBroker();
        }

        public bool IsTaskFailureDetected => broker.IsFailureDetectedInLogs();

        public DateTime GetLastShownDate() {
            return DateTime.Parse(RegFuncs.GetAppSettingsString(SECTION, KEY, DateTime.MinValue.ToString("O")));
        }

        public void SetLastShownDate(DateTime date) {
            RegFuncs.WriteAppSettings(SECTION, KEY, date.ToString("O"));
        }
    }
}
