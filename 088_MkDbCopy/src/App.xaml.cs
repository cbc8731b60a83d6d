/*
 * Lets only one copy run the database export at a time by taking a named system mutex; the copy
 * that gets it records a start time in the database's inf file, clears the old permission-warning
 * key and opens the progress window, while any other copy shuts down. The section, key names and
 * date format are public so the progress window writes its results into the same file.
 */
using System;
using System.Threading;
using System.Runtime.InteropServices;
using System.Windows;

using Rallato.AdminCore;

namespace MkDbCopy
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        public static string InfSettingSection = "AutoDbCopy";
        public static string InfSettingStart = "Started";
        public static string InfSettingSuccess = "LastSuccessfulCopy";
        public static string InfSettingSetPermission = "ExportPermissionFailed";
        public const string LastSuccessfulBackupDateFormat = "yyyy/MM/dd h:mm:ss tt";

        private const string BACKUP_MUTEX_NAME = "RallatoMakeDbCopyMutex";
        [DllImport("kernel32", EntryPoint = "WritePrivateProfileString", SetLastError = true)]
        private static extern int WritePrivateProfileString(string pSection, string pKey, string pValue, string pFile);

        /// <summary>
        /// Held in a field so the owned mutex stays referenced while the app runs.
        /// </summary>
        private Mutex mProcessSync;

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            bool doWork = false;
            try
            {
                // If this is the only copy of this demo running then create the mutex.
                mProcessSync = new Mutex(true, BACKUP_MUTEX_NAME, out doWork);

                if (doWork)
                {
                    // This is the only copy of this program currently running
                    string infPath = RallatoRegistry.InfFile(RallatoRegistry.GetAppSettingsString("General", "DatabaseName", "PelneroSQL"));
                    //Write Started date to patsnap.inf
                    WritePrivateProfileString(InfSettingSection, InfSettingStart, DateTime.Now.ToString(LastSuccessfulBackupDateFormat), infPath);
                    // Passing a null value deletes the key, clearing a warning left by an earlier
                    // run.
                    WritePrivateProfileString(InfSettingSection, InfSettingSetPermission, null, infPath);

                    // Set only for the mutex owner, so other copies never show a window.
                    StartupUri = new Uri("Progress.xaml", UriKind.Relative);
                }
                else
                {
                    // Try at some other time
                    System.Windows.Application.Current.Shutdown();
                }
            }
            catch {
                // Any exception during startup also ends the app without showing a window.
                System.Windows.Application.Current.Shutdown();
            }
        }

     

    }
}
