/*
 * Deletes one file named by the second '|'-separated field of an instruction line. Process deletes
 * the file at once. It first clears read-only and opens the file exclusively, so a file held
 * elsewhere fails with an exception, which is logged and reported as false. ProcesAlternatively
 * instead asks Windows to delete the file at the next reboot.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using Updater_OnWorkComplete.Enums;

namespace Updater_OnWorkComplete.BL
{
    class DeleteInstruction : BaseInstruction
    {
        private const int MINIMUM_DATA_LENGHT = 2;        
        private string deletePath;

        public DeleteInstruction(string instruction)
        {
            ReadInstruction(instruction);
        }

        public override bool Process()
        {
            bool success = true;
            // A blank or missing path, or a file that no longer exists, counts as success.
            if (!string.IsNullOrWhiteSpace(deletePath))
            {
                Stream fileStream = null;
                try
                {
                    var fileInfo = new FileInfo(deletePath);
                    if (fileInfo.Exists)
                    {
                        if (fileInfo.IsReadOnly)
                        {
                            fileInfo.IsReadOnly = false;
                        }
                        // FileShare.None makes the open throw if another handle is open, turning
                        // an in-use file into a logged failure before deletion is tried.
                        fileStream = fileInfo.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.None);
                        if (fileStream.CanWrite)
                        {
                            fileStream.Close();
                        }
                        File.Delete(deletePath);
                    }
                }
                catch (Exception e)
                {
                    LogExt.LogMessage(this, "Error deleting " + deletePath + "\r\nReason: " + e.Message);
                    MessageService.Instance.ShowDebugMessage(e);
                    success = false;
                }
                finally
                {
                    // Closing again is harmless after the close above, and it covers the path
                    // where an exception skipped that close.
                    fileStream?.Close();
                }
            }
            return success;
        }

        protected override void ReadInstruction(string instruction)
        {
            OriginalInstructionString = instruction;
            Data = instruction.Split('|');
            if (Data.Length < MINIMUM_DATA_LENGHT)
                return;
            // Field 0 is not read here; a line with fewer than two fields leaves deletePath null.
            deletePath = Data[1];
        }

        public void ProcesAlternatively()
        {
            // A null destination with DelayUntilReboot registers the file for deletion at startup.
            if (!NativeMethods.MoveFileEx(deletePath, null, MoveFileFlags.DelayUntilReboot))
            {
                var errorCode = NativeMethods.GetLastError();
                if (errorCode != 0)
                {
                    var exc = new Win32Exception(System.Runtime.InteropServices.Marshal.GetLastWin32Error());
                    LogExt.LogMessage(this, "Error deleting " + deletePath + "\r\nReason: " + exc.Message);
                    MessageService.Instance.ShowDebugMessage($"{errorCode} : {exc.InnerException}");
                }
            }
        }
    }
}
