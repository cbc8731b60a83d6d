/*
 * Parses a pipe-separated delete instruction whose second field is the path. It deletes that file
 * at once, or through ProcesAlternatively schedules the deletion for the next Windows start.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using Updater_OnWorkComplete.BL;
using Updater_OnWorkComplete.Enums;
using Updater_ReplaceOnReboot.BL;

namespace OnReboot.BL
{
    internal class DeleteInstruction : BaseInstruction
    {
        private const int MINIMUM_DATA_LENGHT = 2;
        private string deletePath;

        public DeleteInstruction(string instruction)
        {
            ReadInstruction(instruction);
        }


        public override bool Process()
        {
            var processed = true;
            // A path missing from the instruction leaves deletePath null, which is skipped and
            // reported as processed. A file that no longer exists also counts as processed.
            if (!String.IsNullOrWhiteSpace(deletePath))
            {
                Stream file = null;
                try
                {
                    FileInfo fileInfo = new FileInfo(deletePath);
                    if (fileInfo.Exists)
                    {
                        // Read-only is cleared first so both the exclusive open and File.Delete
                        // can proceed.
                        if (fileInfo.IsReadOnly)
                            fileInfo.IsReadOnly = false;

                        // Opening with FileShare.None acts as a lock test: if another process
                        // holds the file this throws, the catch logs it and Process returns false.
                        file = fileInfo.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.None);
                        if (file.CanWrite)
                            file.Close();

                        File.Delete(deletePath);
                    }
                    
                }
                catch (Exception ex)
                {
                    this.LogMessage("Error deleting " + deletePath + "\r\nReason: " + ex.Message);
                    MessageService.Instance.ShowDebugMessage(ex); 
                    processed = false;
                }
                finally
                {
                    if (file != null)   //Just in case for some reason it never hit the file.Close();
                        file.Close();
                }
            }
            return processed;
        }

        protected override void ReadInstruction(string instruction)
        {
            //Delete|SourcePath
            OriginalInstructionString = instruction;
            Data = instruction.Split('|');
            if (Data.Length < MINIMUM_DATA_LENGHT)
                return;

            deletePath = Data[1];
        }
        public void ProcesAlternatively()
        {
            // Passing null as the new name with DelayUntilReboot asks Windows to delete the file
            // at the next boot instead of moving it.
            if (!NativeMethods.MoveFileEx(deletePath, null, MoveFileFlags.DelayUntilReboot))
            {
                uint dwError = NativeMethods.GetLastError();
                if (dwError != 0)
                {
                    Exception inner = new Win32Exception(Marshal.GetLastWin32Error());
                    this.LogMessage("Error deleting " + deletePath + "\r\nReason: " + inner.Message);
                    MessageService.Instance.ShowDebugMessage(string.Format("{0} : {1}", dwError, inner.InnerException)); 
                }
            }
        }
    }
}
