/*
 * Parses one pipe-separated copy instruction into a source, a destination and an optional
 * allow-failure flag. It then copies the source over the destination only when the destination is
 * missing, or when their SHA-1 hashes differ and NeedsUpdate agrees. Process copies at once and
 * returns whether the step counts as done. ProcesAlternatively instead stages the source beside
 * the destination as a .UPD file and has Windows swap it in at the next reboot. Both rely on the
 * fields the constructor's parse fills in.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using Updater_OnWorkComplete.BL;
using Updater_OnWorkComplete.Enums;
using Updater_ReplaceOnReboot.BL;

namespace OnReboot.BL
{
    internal class CopyInstruction : BaseInstruction
    {
        private const int MINIMUM_DATA_LENGHT = 2;
        private string sourcePath;
        private string destinationPath;
        /// <summary>
        /// Set only by a third field equal to true in any letter case; when set, a failed copy
        /// still reports success.
        /// </summary>
        private bool allowedToFail;

        public CopyInstruction(string instruction)
        {
            ReadInstruction(instruction);
        }


        public override bool Process()
        {
            var processed = true;
            // A blank source is skipped and reported as processed, and this includes an
            // instruction with fewer than two fields.
            if (!String.IsNullOrWhiteSpace(sourcePath))
            {
                try
                {
                    FileInfo srcFileInfo = new FileInfo(sourcePath);
                    if (srcFileInfo.Exists)
                    {
                        FileInfo destFileInfo = new FileInfo(destinationPath);
                        // The read-only flag is cleared before copying because File.Copy with
                        // overwrite throws on a read-only destination.
                        ResetAttributes(destFileInfo);
                        CreateDestFolder(destFileInfo);

                        // Copies when the destination is missing, or when the hashes differ and
                        // NeedsUpdate agrees. Equal hashes skip, and differing hashes where
                        // NeedsUpdate says no are logged as older.
                        if (!destFileInfo.Exists ||
                            ((GetChecksum(sourcePath) != GetChecksum(destinationPath)) && NeedsUpdate(sourcePath, destinationPath)))
                        {
                            File.Copy(sourcePath, destinationPath, true);
                            this.LogMessage("File copied from '" + sourcePath + "' - To '" + destinationPath + "'");
                        }
                        else if (GetChecksum(sourcePath) == GetChecksum(destinationPath))
                        {
                            this.LogMessage("File skipped: '" + sourcePath + "' is same file as '" + destinationPath + "'");
                        }
                        else if (!NeedsUpdate(sourcePath, destinationPath))
                        {
                            this.LogMessage("File skipped: '" + sourcePath + "' is older than '" + destinationPath + "'");
                        }
                    }
                    else
                    {
                        this.LogMessage("File skipped: source file '" + sourcePath + "' does not exist to copy to '" + destinationPath + "'");
                    }
                }
                catch (Exception ex)
                {
                    this.LogMessage("Error copying " + sourcePath + "\r\nTo " + destinationPath + "\r\nReason: " + ex.Message);
                    MessageService.Instance.ShowDebugMessage(ex); 
                    // A failure returns allowedToFail, so an instruction marked true is reported
                    // done and one without the flag is not.
                    processed = allowedToFail;
                }
            }
            return processed;
        }

        private void CreateDestFolder(FileInfo destFileInfo)
        {
            if (!Directory.Exists(destFileInfo.DirectoryName))
            {
                Directory.CreateDirectory(destFileInfo.DirectoryName);
            }
        }

        private void ResetAttributes(FileInfo destFileInfo)
        {
            if (destFileInfo.Exists && destFileInfo.IsReadOnly)
            {
                destFileInfo.IsReadOnly = false;
            }
        }

        private bool NeedsUpdate(string sourcePath, string destinationPath)
        {
            var result = false;
            try
            {
                FileVersionInfo sourceVersion = FileVersionInfo.GetVersionInfo(sourcePath);
                FileVersionInfo destinationVersion = FileVersionInfo.GetVersionInfo(destinationPath);
                Version src = new Version(sourceVersion.FileVersion);
                Version dest = new Version(destinationVersion.FileVersion);
                result = src.CompareTo(dest) > 0;
            }
            catch
            {
                result = true;
            }
            return Updater_FileReplace.IsVerifyFiles | result;
        }

        /// <summary>
        /// Hashes the whole file with SHA-1 through a one-megabyte buffer. It returns the 40
        /// upper-case hex digits with BitConverter's dashes removed.
        /// </summary>
        private string GetChecksum(string file)
        {
            using (var stream = new BufferedStream(File.OpenRead(file), 1048576))
            {
                var sha = new System.Security.Cryptography.SHA1CryptoServiceProvider();
                return BitConverter.ToString(sha.ComputeHash(stream)).Replace("-", string.Empty);                
            }
        }

        /// <summary>
        /// Writes the source beside the destination with .UPD appended, so D:\App\a.dll becomes
        /// D:\App\a.dll.UPD, overwriting any earlier staged copy.
        /// </summary>
        private string CopySrcToAltDest()
        {
            string _sourcePath = destinationPath + ".UPD";
            File.Copy(sourcePath, _sourcePath, true);
            return _sourcePath;
        }

        protected override void ReadInstruction(string instruction)
        {
            allowedToFail = false;
            OriginalInstructionString = instruction;
            // Fields are source, destination and an optional flag, for example
            // C:\New\a.dll|D:\App\a.dll|true.
            Data = instruction.Split('|');
            var dataLength = Data.Length;

            if (dataLength >= MINIMUM_DATA_LENGHT)
            {
                sourcePath = Data[0] ;
                destinationPath = Data[1];

                if ((dataLength > MINIMUM_DATA_LENGHT) && String.Compare(Data[2], "true", true, System.Globalization.CultureInfo.InvariantCulture) == 0)
                    allowedToFail = true;
            }
        }
        /// <summary>
        /// MoveFileEx with DelayUntilReboot only registers the rename, and the staged .UPD file
        /// replaces the destination when Windows next starts. Errors here are logged rather than
        /// thrown.
        /// </summary>
        public void ProcesAlternatively()
        {
            try
            {
                string _sourcePath = CopySrcToAltDest();
                if (!NativeMethods.MoveFileEx(_sourcePath, destinationPath, MoveFileFlags.ReplaceExisting | MoveFileFlags.DelayUntilReboot))
                {
                    uint dwError = NativeMethods.GetLastError();
                    if (dwError != 0)
                    {
                        Exception inner = new Win32Exception(Marshal.GetLastWin32Error());
                        this.LogMessage("Error moving " + _sourcePath + "\r\nTo " + destinationPath + "\r\nReason: " + inner.Message);
                        MessageService.Instance.ShowDebugMessage(string.Format("{0} : {1}", dwError, inner.StackTrace)); 
                    }
                }
            }
            catch (Exception ex)
            {
                this.LogMessage(ex.Message);
                MessageService.Instance.ShowDebugMessage(ex);
            }
        }
    }
}
