/*
 * Holds command names as string constants, each spelled exactly like its field name. C# string
 * equality is ordinal and case-sensitive, so comparing against these constants avoids mismatches
 * from retyped literals. Adding a command means adding a constant whose text is unique among the
 * others.
 */
using System;

namespace UpdateManager.Core.Communication.Messages
{
    public static class CommandsConst
    {
        /// <summary>
        /// The values are distinct strings, so each constant identifies one command name.
        /// </summary>
        public const String Close = "Close";
        public const String Hide = "Hide";
        public const String ForceHide = "ForceHide";
        public const String HideTabNotification = "HideTabNotification";
        public const String HideUpdate = "HideUpdate";
        public const String Loading = "Loading";
        public const String CheckUpdate = "CheckUpdate";
        public const String LoadToolBar = "LoadToolBar";
        public const String AbortUpdate = "AbortUpdate";
        public const String ProceedUpdate = "ProceedUpdate";
        public const String MainHelpPage = "MainHelpPage";
        public const String MainHomePage = "MainHomePage";
        public const String MainPageCheckGeneralError = "MainPageCheckGeneralError";
        public const String MainPageProcessStarted = "MainPageProcessStarted";
        public const String MainSettingsPage = "MainSettingsPage";
        public const String MainUpdatePage = "MainUpdatePage";
        public const String ShowTabNotification = "ShowTabNotification";
        public const String StatusBarShowLoading = "StatusBarShowLoading";
        public const String StatusBarShowText = "StatusBarShowText";
        public const String StatusBarShowTextWithLoading = "StatusBarShowTextWithLoading";
        public const String StatusBarShowProgress = "StatusBarShowProgress";
        public const String UpdateSelected = "UpdateSelected";
        public const String UpdateNotification = "UpdateNotification";
        public const String ShowAutomaticUpdatesHelp = "ShowAutomaticUpdatesHelp";
    }
}
