/*
 * Fixed registry paths and user-facing text for the update and reboot flow: window titles, the
 * reboot prompt, and messages for failed scheduling, failed restart and cancelled elevation,
 * including support contact details.
 */
namespace Updater_OnWorkComplete.BL
{
    internal static class Constants
    {
        /// <summary>
        /// Each path ends in a backslash so a value or subkey name can be appended directly.
        /// </summary>
        public const string RUNONCEPATH = @"Software\Microsoft\Windows\CurrentVersion\RunOnce\";
        public const string WINRENAMEPATH = @"SYSTEM\CurrentControlSet\Control\Session Manager\";
        public const string SUBKEYPATH = @"Software\Pelnero Dental Systems, Inc.\Pelnero\";		
        public const string PRODUCT = "Pelnero";					
        public const string SUPPORT_PHONE = "555.010.0100 (US), 555.010.0199 (CAN)";
        public const bool IS_PELNERO = true;
        public const string TITLE = "Pelnero Update Manager";
        public const string REBOOT_TITLE = "Pelnero Update Manager Reboot Required";
        /// <summary>
        /// The "\n\n" splits the prompt into two paragraphs, and the closing question expects a yes
        /// or no answer.
        /// </summary>
        public const string STD_REBOOT_PROMPT = "A reboot is required to complete this installation.  Pelnero will not function properly until this computer has been rebooted.\n\nDo you want to reboot now?";
        public const string RUNONCE_NOT_SCHEDULED = "Pelnero Update Manager could not schedule a necessary reboot. Please contact Support at 555.010.0100 (US), 555.010.0199 (CAN) for assistance.";
        public const string CANT_RESTART_PROMPT = "Pelnero Update Manager was unable to restart the computer.  Please restart now.";

        /// <summary>
        /// Uses "\r\n" to break the message into two lines.
        /// </summary>
        public const string ELEVATION_TRY_PROMPT = "The Pelnero update process was canceled or timed out while requesting administrator permissions.\r\nPelnero installation is incomplete and may not function properly until the installation has completed.";
    }
}
