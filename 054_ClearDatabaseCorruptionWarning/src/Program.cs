/*
 * Runs the utility's window only when the database holds a restore-snapshot-failed value that
 * parses as a date, and only one instance at a time across the machine. Main reads the value
 * through DatabaseAccessHelper and reformats it for display. It then takes a named global mutex
 * and passes the date string to MainForm. The mutex is released once the form's message loop ends.
 */
namespace ClearDatabaseCorruptionWarning
{
    using System;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Security.AccessControl;
    using System.Security.Principal;
    using System.Threading;
    using System.Windows.Forms;
    using BusinessLogic;
    using Interfaces;

    /// <summary>
    /// Class to launch the Windows Form
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// Exit code used for both early exits: flag not set, or another instance holding the
        /// mutex.
        /// </summary>
        private const int GENERAL_ERROR_CODE = 1;

        /// <summary>
        /// Static Main method for configuration utility
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            IMessageService messageService = new MessageService();

            string restoreSnapshotFailedDateStr;
            DateTime displayDate;
            IDatabaseAccessHelper databaseHelper = new DatabaseAccessHelper();
            // Each check short-circuits, so a failed read, a blank value or an unparseable value
            // all fall through to the warning. With the invariant culture, "d" is the
            // month/day/four-digit-year pattern.
            if (databaseHelper.ReadRestoreSnapshotFailedFlag(out restoreSnapshotFailedDateStr)
                && !string.IsNullOrWhiteSpace(restoreSnapshotFailedDateStr)
                && DateTime.TryParseExact(
                    restoreSnapshotFailedDateStr,
                    "d",
                    System.Globalization.DateTimeFormatInfo.InvariantInfo,
                    System.Globalization.DateTimeStyles.None,
                    out displayDate))
            {
                // Re-emits the parsed date in the current culture's short date pattern, so a
                // day-first culture shows the day before the month.
                restoreSnapshotFailedDateStr = displayDate.ToString("d");
            }
            else
            {
                messageService.ShowWarningMessage(
                    "The database corruption warning flag is clear, this utility\n\r" +
                    "cannot be run unless the flag has been set to display the\n\r" +
                    "warning.");
                // Ends the process here, so the rest of Main only runs with a parsed date.
                Environment.Exit(GENERAL_ERROR_CODE);
            }

            // GUID and SecurityIdentifier strings should be the same across every machine
            string appGuid = ((GuidAttribute)Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(GuidAttribute), false).GetValue(0)).Value.ToString();
            // The doubled braces are escapes, so the name is "Global\" followed by the GUID
            // wrapped in single braces.
            string mutexId = string.Format("Global\\{{{0}}}", appGuid);

            // Granting the world SID full control lets processes under other accounts open this
            // same named mutex.
            MutexAccessRule performMutexAccessRule = new MutexAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null), MutexRights.FullControl, AccessControlType.Allow);
            MutexSecurity mutexSecurity = new MutexSecurity();
            mutexSecurity.AddAccessRule(performMutexAccessRule);

            bool accessToGlobalMutex = false;
            bool allowGlobalMutexEverybodyAccess = false;
            // Because the mutex is not requested as initially owned, ownership comes only from the
            // WaitOne call below.
            using (Mutex mutex = new Mutex(allowGlobalMutexEverybodyAccess, mutexId, out accessToGlobalMutex, mutexSecurity))
            {
                // Please do not move anything meaningful outside of the try-finally-block!!
                var hasHandle = false;
                try
                {
                    try
                    {
                        // Waits up to five seconds for a running instance to release the mutex.
                        hasHandle = mutex.WaitOne(5000, false);
                        if (hasHandle == false)
                        {
                            messageService.ShowWarningMessage("Another instance of this program is already running, please close it then re-launch");
                            Environment.Exit(GENERAL_ERROR_CODE);
                        }
                    }
                    catch (AbandonedMutexException)
                    {
                        // Note: AbandonedMutexException exits if a previous process was aborted, 
                        // thus the app would deadlock if not allowing to continue this way!!!
                        hasHandle = true;
                    }

                    Application.Run(new MainForm(restoreSnapshotFailedDateStr));
                }
                finally
                {
                    // Releases only when this process actually owns the mutex, since releasing an
                    // unowned mutex throws.
                    if (hasHandle)
                    {
                        mutex.ReleaseMutex();
                    }
                }
            }
        }
    }
}
