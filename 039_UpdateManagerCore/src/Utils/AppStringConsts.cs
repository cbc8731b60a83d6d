/*
 * Collects executable file names, command-line switches, application names and named-mutex names
 * as string constants. Each executable name is its application name plus ".exe", and those pairs
 * must stay in step when either one changes.
 */
using System;

namespace UpdateManager.Core.Utils
{
    public static class AppStringConsts
    {
        public const String OnCloseCoreExe = "OnCloseCore.exe";
        public const String OnCloseExe = "OnClose.exe";
        public const String OnRebootCoreExe = "OnRebootCore.exe";

        /// <summary>
        /// Both switches start with a slash and are plain literals, so a comparison against them is
        /// exact.
        /// </summary>
        public const String UmNotificationArgs = "/um";
        public const String FirstTimeCheckNotificationArgs = "/firsttime";

        public const String UpdateManagerCoreApp = "UpdateManagerCore";
        public const String UpdateManagerCoreExe = "UpdateManagerCore.exe";
        /// <summary>
        /// Named mutexes are identified by their exact name. The three UpdateManager mutex names
        /// are distinct, so a process using one does not exclude a process using another.
        /// </summary>
        public const String UpdateManagerOldMutex = "Rallato_UpdateManager_Mutex";

        public const String UpdateManagerApp = "UpdateManager";
        public const String UpdateManagerExe = "UpdateManager.exe";
        public const String UpdateMgrPrevMutex = "Rallato_UpdateManagerNew_Mutex";
        public const String UpdateManagerNewMutex = "Rallato_Pelnero_UpdateManagerNew_Mutex";

        public const String UmNotificationApp = "UMNotification";
        public const String UmNotificationExe = "UMNotification.exe";
        public const String UpdateManagerNewNotificationMutex = "Rallato_Pelnero_UpdateManagerNotification_Mutex";

        public const String BroadcastMessageGeneratorApp = "BroadcastMessageGenerator";
        public const String BroadcastMessageGeneratorExe = "BroadcastMessageGenerator.exe";
        public const String BroadcastMessageGeneratorMutex = "Rallato_Pelnero_BroadcastMessageGenerator_Mutex";
    }
}
