using System;

namespace SolriTro.Enums
{
    /// <summary>
    /// List of Applications that can run streight from Startup APP
    /// </summary>
    [Serializable]
    public enum StartupApplication
    {
        /// <summary>
        /// Values are explicit so that stored or serialized numbers keep meaning if members are
        /// reordered.
        /// </summary>
        WebSyncReminder = 0,

        /// <summary>
        /// Quick launch is an infinitely running user mode Pelnero process that listens for any lost focus windows.
        /// It logs usage stats, sets the current focused custom button and UM notification tray icon.
        /// </summary>
        RallatoQuickLaunch = 1,

        /// <summary>
        /// AppLauncher is a user mode Pelnero process that always run and monitor the state of DDS and UM.
        /// It will re-launch them in case they crashed or otherwise ended.
        /// </summary>
        AppLauncher = 2,

        /// <summary>
        /// New applications should take the next unused number rather than reuse one.
        /// </summary>
        UMNotification = 3,
    }
}
