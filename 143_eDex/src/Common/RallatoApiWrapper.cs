using System;
using System.Runtime.InteropServices;
using Rallato.Common;
using Rallato.Shared.Nondb;
using eDex.DataRecords;

namespace eDex.Common
{
    /// <summary>eDex's calls into the Pelnero core (RALLATO32.dll).</summary>
    public static class RallatoApiWrapper
    {
        private static bool _initialized;

        [DllImport("RALLATO32.dll")]
        private static extern int RALLATO_GetPswdUsageMode(IntPtr hwnd);

        [DllImport("RALLATO32.dll")]
        private static extern int RALLATO_PasswordCheck(IntPtr hwnd, short right, short startup);

        /// <summary>
        /// The user's password, asked by the core as at a module's start; true at once when the
        /// practice uses no passwords (usage mode 1). eDex has no right of its own, so the core is
        /// asked for its first right (0).
        /// </summary>
        public static bool CheckPassword()
        {
            try
            {
                return RALLATO_GetPswdUsageMode(IntPtr.Zero) == 1 || RALLATO_PasswordCheck(IntPtr.Zero, 0, 1) == 1;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Password check failed: " + ex.Message);
                return false;
            }
        }

        /// <summary>Starts the core's database session once; false when the core cannot be reached.</summary>
        public static bool InitializeAPI()
        {
            if (_initialized)
                return true;
            try
            {
                PelneroConnection.RALLATO_InitializeDB();
                _initialized = true;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Unable to initialize the Pelnero API: " + ex.Message);
            }
            return _initialized;
        }

        /// <summary>Starts the module's program for the patient (or other entry) with that key.</summary>
        public static bool LaunchApp(EPelneroModule module, string key)
        {
            return RallatoLauncherFuncs.LaunchPelneroApp(module, key ?? string.Empty);
        }

        /// <summary>Opens the patient's More Information window.</summary>
        public static bool ShowMoreInformation(string patientGuid)
        {
            return LaunchApp(EPelneroModule.MoreInformation, patientGuid);
        }

        /// <summary>Opens the appointment book at that appointment.</summary>
        public static bool LaunchAppointBookForAppt(int apptId)
        {
            return LaunchApp(EPelneroModule.AppointmentBook, apptId.ToString());
        }
    }
}
