using System;
using System.Runtime.InteropServices;
using System.ServiceProcess;

namespace Rallato.InstallHelper.Classes
{
    public static class ServiceRecoveryOptionHelper
    {
        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, EntryPoint = "OpenSCManagerW", SetLastError = true, ExactSpelling = true)]
        internal static extern IntPtr OpenSCManager(string machineName, string databaseName, uint dwAccess);

        [DllImport("advapi32.dll", EntryPoint = "OpenService")]
        internal static extern IntPtr OpenService(IntPtr hScManager, string lpServiceName, int dwDesiredAccess);

        [DllImport("advapi32.dll")]
        internal static extern bool CloseServiceHandle(IntPtr service);

        [DllImport("advapi32.dll")]
        internal static extern IntPtr LockServiceDatabase(IntPtr hScManager);

        [DllImport("advapi32.dll")]
        internal static extern bool UnlockServiceDatabase(IntPtr scLock);

        /// <summary>
        /// Binds to ChangeServiceConfig2; dwInfoLevel selects which structure lpInfo holds, here
        /// failure actions.
        /// </summary>
        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, EntryPoint = "ChangeServiceConfig2")]
        internal static extern bool ChangeServiceFailureActions(IntPtr hService, int dwInfoLevel, [MarshalAs(UnmanagedType.Struct)] ref ServiceFailureActions lpInfo);

        public enum RecoverAction
        {
            None = 0,
            Restart = 1,
            Reboot = 2,
            RunCommand = 3
        }

        /// <summary>
        /// Sequential Unicode layout mirrors the native SERVICE_FAILURE_ACTIONS structure for
        /// marshalling.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct ServiceFailureActions
        {
            /// <summary>
            /// The time after which to reset the failure count to zero if there are no failures,
            /// in seconds. Use INFINITE to indicate that this value is not used.
            /// </summary>
            public int dwResetPeriod;

            /// <summary>
            /// The message to be broadcast to server users before rebooting in response to the
            /// SC_ACTION_REBOOT service controller action. If this value is NULL, the reboot message
            /// is unchanged. If the value is an empty string (""), the reboot message is deleted and
            /// no message is broadcast.
            /// </summary>
            [MarshalAs(UnmanagedType.LPWStr)]
            public string lpRebootMsg;

            /// <summary>
            /// The command line of the process for the CreateProcess function to execute in response
            /// to the SC_ACTION_RUN_COMMAND service controller action. This process runs under the
            /// same account as the service. If this value is NULL, the command is unchanged. If the
            /// value is an empty string (""), the command is deleted and no program is run when the
            /// service fails.
            /// </summary>
            [MarshalAs(UnmanagedType.LPWStr)]
            public string lpCommand;

            /// <summary>
            /// The number of elements in the lpsaActions array. If this value is zero, the failure
            /// actions are deleted.
            /// </summary>
            public int cActions;

            /// <summary>
            /// An array of SC_ACTION structures that specifies the action to perform and the delay
            /// time for each failure, starting with the first failure. If the number of failures
            /// exceeds the number of elements in the array, the last element of the array specifies
            /// the failure action for all subsequent failures. This parameter can be NULL if the
            /// cActions member is zero.
            /// </summary>
            public IntPtr lpsaActions;
        }
    }
}
