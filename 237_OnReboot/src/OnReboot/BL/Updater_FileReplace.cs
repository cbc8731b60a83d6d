using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Diagnostics;
using System.Linq;
using Updater_OnWorkComplete.BL;
using Updater_OnWorkComplete.Enums;
using Updater_ReplaceOnReboot.BL;

namespace OnReboot.BL
{
    /// <summary>
    /// Object used to schedule a file copy, delete or restart
    /// </summary>
    internal class Updater_FileReplace
    {
        internal static bool IsVerifyFiles { get; set; }

        /// <summary>
        /// The user was not phisically at the computer. Everything was driven by command signals.
        /// </summary>
        internal bool IsSilentMode { get; set; }

        /// <summary>
        /// List resoinsible to keep and hadle all given instructions with a proper way.
        /// </summary>
        public UpdaterInstructionList InstructionList = new UpdaterInstructionList();

        /// <summary>
        /// The constructor for the Updater_FileReplace object.  This method will open
        /// the registry to retrieve DebugOnClose flag and other variables.
        /// </summary>
        public Updater_FileReplace()
        {
            // Enabling/disabling the debug messages coming from OnClose depending on registry response.
            MessageService.Instance.ShowDebugMsg = RegistryHelper.Instance.GetPelneroRegistrySetting("Install", "DebugOnClose", true) == "1";
            // Also enables/disables the messages
            MessageService.Instance.IsSilentMode = IsSilentMode;
        }

        /// <summary>
        ///     Schedules a reboot of the computer after the program completes.
        ///     This writes the registry key that will automatically launch Pelnero on start up.
        /// </summary>
        public void ScheduleReboot(string exePath)
        {
            // The switches are added to the RunOnce command so the next start-up run keeps silent
            // and verify behaviour.
            string reasonCode = this.IsSilentMode ? " /silent" : string.Empty;
            reasonCode = IsVerifyFiles ? reasonCode + " /verify_files" : reasonCode;

            // First check if we can schedule a reboot
            if (RegistryHelper.Instance.WriteRegistryObject(Registry.LocalMachine, @"Software\Microsoft\Windows\CurrentVersion\RunOnce\", @"OnReboot", System.IO.Path.Combine(exePath, @"OnReboot.exe") + reasonCode) == false)
            {
                MessageService.Instance.ShowErrorMessage("Pelnero Update Manager could not schedule a necessary reboot. Please contact Support at 555.010.0100 (US), 555.010.0199 (CAN) for assistance.", "Pelnero Update Manager", true);
                return;
            }

            // The prompt auto-answers Yes in silent mode, so a silent run reboots at once.
            if (DialogResult.Yes == MessageService.Instance.ShowYesNoWarningMessage("A reboot is required to complete this installation.  Pelnero will not function properly until this computer has been rebooted.\n\nDo you want to reboot now?", "Pelnero Update Manager Reboot Required"))
                try
                {
                    // The command restarts with no delay and force-closes running programs, and
                    // the reason text appears in the shutdown log.
                    ProcessStartInfo startInfo = new ProcessStartInfo("Shutdown", string.Concat(@"/r /t 0 /f /c """, GetRebootReason(), @""""))
                    {
                        CreateNoWindow = true
                    };
                    Process.Start(startInfo);
                }
                catch (Exception e)
                {
                    MessageService.Instance.ShowErrorMessage("Pelnero Update Manager was unable to restart the computer.  Please restart now.", "Pelnero Update Manager Reboot Required", true);
                    MessageService.Instance.ShowDebugMessage(e);
                }
        }

        /// <summary>
        /// Strange way to define which message to display, but it is from previous version.
        /// </summary>
        /// <returns></returns>
        private static string GetRebootReason()
        {
            string rebootMessage = "Pelnero Package Install Reboot: User Accepted from OnReboot";
            // The reason reflects the MessageService silent flag, which is set once when this
            // object is constructed.
            if (MessageService.Instance.IsSilentMode)
            {
                rebootMessage = "Pelnero Package Install Reboot: Auto from OnReboot";
            }

            return rebootMessage;
        }

        /// <summary>
        ///     Method that removes the OnReboot registered file.
        ///     This method should be called when all jobs are complete.
        /// </summary>
        internal void CancelReboot()
        {
            // Delete the registered file
            RegistryHelper.Instance.DeleteRegistryObject(Registry.LocalMachine, @"Software\Microsoft\Windows\CurrentVersion\RunOnce\", @"OnReboot");
        }

        /// <summary>
        ///     Flag to determine if a reboot has been scheduled
        /// </summary>
        /// <returns></returns>
        internal bool IsRebootScheduled()
        {
            return RegistryHelper.Instance.RegistryValueExists(Registry.LocalMachine, @"Software\Microsoft\Windows\CurrentVersion\RunOnce\", @"OnReboot");
        }

        public void ReadInstructionFile(string filename)
        {
            if (File.Exists(filename))
            {
                StreamReader sr = new StreamReader(filename);

                // The list is cleared only when the file exists. Reading stops at the first blank
                // line, and any lines after it are ignored.
                InstructionList.Clear();

                string strInstruction = sr.ReadLine();

                while (!string.IsNullOrWhiteSpace(strInstruction))
                {
                    InstructionList.AddInstruction(strInstruction);
                    strInstruction = sr.ReadLine();
                }

                // Close the Stream- always at the SOURCE NOT THE TARGET!
                sr.Close();
            }
        }

        public bool IsAnyInstructionsRemaining()
        {
            bool result = false;

            if (InstructionList != null)
            {
                result = InstructionList.Any();
            }

            return result;
        }

        public bool IsAnyPendingOnCloseInstructionsRemaining()
        {
            bool result = false;

            if (InstructionList != null)
            {
                // LAUNCH instructions are deliberately left out of this count.
                result = InstructionList.OfType<CopyInstruction>().Any() ||
                         InstructionList.OfType<DeleteInstruction>().Any() ||
                         InstructionList.OfType<RebootInstruction>().Any();
            }

            return result;
        }

        /// <summary>
        /// Processes pending instructions from the list by the given type.
        /// </summary>
        /// <param name="type">Type of Instructions to process</param>
        /// <returns>Count of processed instructions. Zero means all completed.</returns>
        public int ProcessInstructions(InstructionType type)
        {
            List<BaseInstruction> resultList = new List<BaseInstruction>();
            List<BaseInstruction> instructionList = InstructionList.GetInstructions(type);

            // Process all instructions with given Instruction Type.
            foreach (BaseInstruction instruction in instructionList)
            {
                if (instruction.Process())
                {
                    resultList.Add(instruction);
                }
            }

            // Removing completed ones from the main instruction List, letting remaining pending.
            foreach (BaseInstruction completedInstruction in resultList)
            {
                InstructionList.Remove(completedInstruction);
            }

            LogExt.LogMessage(this, string.Format("Count of '{0}' instructions found - {1}. Completed - {2}.", type, instructionList.Count, resultList.Count));

            // Bringin back the Refreshed instructions from List that still pending
            return InstructionList.GetInstructions(type).Count;
        }

        /// <summary>
        /// Copy instructions are handled before delete instructions, and both are passed to the
        /// alternative restart-time handling.
        /// </summary>
        internal void ScheduleWinCopyDuringRestart()
        {
            List<CopyInstruction> copySet = InstructionList.OfType<CopyInstruction>().ToList();
            List<DeleteInstruction> deleteSet = InstructionList.OfType<DeleteInstruction>().ToList();

            foreach (CopyInstruction copyInstruction in copySet)
            {
                copyInstruction.ProcesAlternatively();
            }

            foreach (DeleteInstruction deleteInstruction in deleteSet)
            {
                deleteInstruction.ProcesAlternatively();
            }
        }
    }
}
