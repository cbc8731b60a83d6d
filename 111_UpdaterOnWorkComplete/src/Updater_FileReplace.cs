/*
 * Drives the file-replacement pass: reads instruction lines from a file into InstructionList, runs
 * them by type and drops those that succeed. For what is left, it hands copies and deletes to
 * their alternative processing and schedules a reboot. The reboot is arranged by writing an
 * OnReboot command to the HKLM RunOnce key and then, if the user agrees, starting shutdown;
 * CancelReboot and IsRebootScheduled work on that same value. Registry and dialog work go through
 * the RegistryHelper and MessageService singletons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using Updater_OnWorkComplete.Enums;
using Updater_OnWorkComplete.BL;
using Updater_OnWorkComplete.Core.Proxy;

namespace Updater_OnWorkComplete
{
    class Updater_FileReplace : BaseProxyLog
    {
        internal static bool IsVerifyFiles { get; set; }
        internal bool IsSilentMode { get; set; }

        public UpdaterInstructionList InstructionList = new UpdaterInstructionList();

        public Updater_FileReplace()
        {
            // Debug messages are on only when the HKLM DebugOnClose value is exactly 1.
            MessageService.Instance.ShowDebugMsg = RegistryHelper.Instance.GetPelneroRegistrySetting("Install", "DebugOnClose", true) == "1";
            MessageService.Instance.IsSilentMode = IsSilentMode;
        }

        public void ScheduleReboot(string exePath)
        {
            // Builds the OnReboot arguments; silent with verify gives " /silent /verify_files",
            // and neither gives an empty string. IsVerifyFiles is static, so it applies to every
            // instance.
            string silentArgument = IsSilentMode ? @" /silent" : string.Empty;
            silentArgument = IsVerifyFiles ? silentArgument + @" /verify_files" : silentArgument;

            var bRet = RegistryHelper.Instance.WriteRegistryObject
                (Registry.LocalMachine
                , Constants.RUNONCEPATH
                , "OnReboot"
                , Path.Combine(exePath, @"OnReboot.exe") + silentArgument);

            // If the RunOnce value could not be written, the user is told and no reboot is
            // offered.
            if (!bRet)
            {
                MessageService.Instance.ShowErrorMessage
                    (Constants.RUNONCE_NOT_SCHEDULED
                    , Constants.TITLE
                    , Constants.IS_PELNERO);
                return;
            }

            if (DialogResult.Yes == MessageService.Instance.ShowYesNoWarningMessage
                (Constants.STD_REBOOT_PROMPT, Constants.REBOOT_TITLE))
            {
                try
                {
                    // shutdown /r /t 0 /f restarts at once and forces open applications to close,
                    // with the reason text passed through /c.
                    System.Diagnostics.Process.Start(
                        new System.Diagnostics.ProcessStartInfo("Shutdown"
                            , string.Format(@"/r /t 0 /f /c ""{0}""", GetRebootReason()))
                        {
                            CreateNoWindow = true
                        }
                    );
                }
                catch (Exception ex)
                {
                    // The RunOnce entry is left in place, so OnReboot still runs after the user
                    // restarts by hand.
                    MessageService.Instance.ShowErrorMessage
                        (Constants.CANT_RESTART_PROMPT, Constants.REBOOT_TITLE, true);
                    MessageService.Instance.ShowDebugMessage(ex);
                }
            }
        }

        private static string GetRebootReason()
        {
            string reboot_reason = "Pelnero Package Install Reboot: User Accepted from OnClose";
            // Uses the silent flag held by MessageService, not this object's IsSilentMode.
            if (MessageService.Instance.IsSilentMode)
            {
                reboot_reason = "Pelnero Package Install Reboot: Auto from OnClose";
            }
            return reboot_reason;
        }

        internal void CancelReboot()
        {
            RegistryHelper.Instance.DeleteRegistryObject(Registry.LocalMachine
                , Constants.RUNONCEPATH
                , "OnReboot");
        }

        internal bool IsRebootScheduled()
        {
            return RegistryHelper.Instance.RegistryValueExists(Registry.LocalMachine
                , Constants.RUNONCEPATH
                , "OnReboot");
        }

        public void ReadInstructionFile(string filename)
        {
            // A missing file leaves the current list unchanged, while an existing one replaces it.
            if (File.Exists(filename))
            {
                StreamReader stream = new StreamReader(filename);

                InstructionList.Clear();

                string line;

                // Reading stops at end of file or at the first blank or whitespace-only line, so
                // any lines after it are ignored.
                while (!string.IsNullOrWhiteSpace(line = stream.ReadLine()))
                {
                    InstructionList.AddInstruction(line);
                }

                stream.Close();
            }
        }

        public bool IsAnyInstructionsRemaining()
        {
            bool ret = false;
            if (InstructionList != null)
            {
                ret = InstructionList.Any();
            }
            return ret;
        }

        /// <summary>
        /// Launch instructions are left out, so only copy, delete and reboot work counts as
        /// pending.
        /// </summary>
        public bool IsAnyPendingOnCloseInstructionsRemaining()
        {
            bool ret = false;
            if (InstructionList != null)
            {
                ret = InstructionList.OfType<CopyInstruction>().Any();
                ret = ret || InstructionList.OfType<DeleteInstruction>().Any();
                ret = ret || InstructionList.OfType<RebootInstruction>().Any();
            }
            return ret;
        }

        public int ProcessInstructions(InstructionType type)
        {
            //process all instructions of the given type, and remove the ones that process successfully
            List<BaseInstruction> takeList = new List<BaseInstruction>();

            List<BaseInstruction> processingList = InstructionList.GetInstructions(type);

            foreach (var item in processingList)
            {
                if (item.Process())
                    takeList.Add(item);
            }

            // Only successful items are removed; failed ones stay in InstructionList for a later
            // pass or for ScheduleWinCopyDuringRestart.
            foreach (var item in takeList)
            {
                InstructionList.Remove(item);
            }

            LogExt.LogMessage(this, string.Format("Count of '{0}' instructions found - {1}. Completed - {2}.", type, processingList.Count, takeList.Count));
            // Returns how many of this type remain; for example, 5 copies with 3 successes logs
            // found 5, completed 3 and returns 2.
            return InstructionList.GetInstructions(type).Count;
        }

        internal void ScheduleWinCopyDuringRestart()
        {
            // Copies are handed over before deletes, and neither is removed from InstructionList
            // here.
            List<CopyInstruction> copyCommands = InstructionList.OfType<CopyInstruction>().ToList<CopyInstruction>();
            List<DeleteInstruction> deleteCommands = InstructionList.OfType<DeleteInstruction>().ToList<DeleteInstruction>();

            foreach (var item in copyCommands)
            {
                item.ProcesAlternatively();
            }
            foreach (var item in deleteCommands)
            {
                item.ProcesAlternatively();
            }
        }

    }
}
