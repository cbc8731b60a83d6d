/*
 * Copies one file from a source path to a destination path, as described by a '|'-separated
 * instruction line. The constructor parses the line. Process then copies at once when the
 * destination is missing, or when the contents differ and the source file version is newer, and
 * skips the copy otherwise. ProcesAlternatively is the fallback: it stages the source as a '.UPD'
 * sibling of the destination and asks Windows to move it into place at the next reboot. Errors are
 * logged, and Process turns them into a false result unless the instruction was marked allowed to
 * fail.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;
using Updater_OnWorkComplete.Enums;

namespace Updater_OnWorkComplete.BL
{
    class CopyInstruction : BaseInstruction
    {
        /// <summary>
        /// Source and destination fields are required; a third field is optional.
        /// </summary>
        private const int MINIMUM_DATA_LENGHT = 2;        
        private string sourcePath;
        private string destinationPath;
        /// <summary>
        /// When true, Process reports success even if the copy threw.
        /// </summary>
        private bool allowedToFail;

        public CopyInstruction(string instruction)
        {
            ReadInstruction(instruction);
        }

        public override bool Process()
        {
            // A line with fewer than two fields leaves sourcePath null, so Process does nothing
            // and returns true.
            bool success = true;
            if (!string.IsNullOrWhiteSpace(sourcePath))
            {
                try
                {
                    var srcFileInfo = new FileInfo(sourcePath);
                    if (srcFileInfo.Exists)
                    {
                        var destFileInfo = new FileInfo(destinationPath);
                        // Clearing read-only first lets File.Copy overwrite the destination, since
                        // overwriting a read-only file throws.
                        ResetAttributes(destFileInfo);
                        CreateDestFolder(destFileInfo);
                        // Copy when there is no destination, or when the SHA-1 contents differ and
                        // NeedsUpdate agrees; identical contents are skipped even in verify mode.
                        if (!destFileInfo.Exists || (GetChecksum(sourcePath) != GetChecksum(destinationPath) && NeedsUpdate(sourcePath, destinationPath)))
                        {
                            // Removes any staged copy that ProcesAlternatively may have left, so
                            // none remains beside the freshly copied file.
                            var updFile = destinationPath + ".UPD";
                            if (File.Exists(updFile))
                                File.Delete(updFile);
                            File.Copy(sourcePath, destinationPath, true);
                            LogExt.LogMessage(this, "File copied from '" + sourcePath + "' - To '" + destinationPath + "'");
                        }
                        else if(GetChecksum(sourcePath) == GetChecksum(destinationPath))
                            LogExt.LogMessage(this, "File skipped: '" + sourcePath + "' is same file as '" + destinationPath + "'");
                        else if (!NeedsUpdate(sourcePath, destinationPath))
                        {
                            // Reached only when the contents differ and the source version is not
                            // newer than the destination's.
                            LogExt.LogMessage(this, "File skipped: '" + sourcePath + "' is older than '" + destinationPath + "'");
                        }
                    }
                    else
                        LogExt.LogMessage(this, "File skipped: source file '" + sourcePath + "' does not exist to copy to '" + destinationPath + "'");
                }
                catch (Exception e)
                {
                    LogExt.LogMessage(this, "Error copying " + sourcePath + "\r\nTo " + destinationPath + "\r\nReason: " + e.Message);
                    MessageService.Instance.ShowDebugMessage(e);
                    // An allowed-to-fail instruction counts as successful despite the error.
                    success = allowedToFail;
                }
            }
            return success;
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
            bool updateNeeded;
            try
            {
                var sourceFileVersion = FileVersionInfo.GetVersionInfo(sourcePath);
                var destFileVersion = FileVersionInfo.GetVersionInfo(destinationPath);
                var srcVersion = new Version(sourceFileVersion.FileVersion);
                var dstVersion = new Version(destFileVersion.FileVersion);
                updateNeeded = srcVersion.CompareTo(dstVersion) > 0;
            }
            catch
            {
                // Default to update file
                updateNeeded = true;
            }
            return Updater_FileReplace.IsVerifyFiles | updateNeeded;
        }

        /// <summary>
        /// Hashes the whole file with SHA-1 through a 1 MB buffer and returns uppercase hex without
        /// dashes, so bytes 0A 1B become "0A1B". Only equality between these strings is used.
        /// </summary>
        private string GetChecksum(string file)
        {
            using (var stream = new BufferedStream(File.OpenRead(file), 1024 * 1024))
            {
                var sha = new SHA1CryptoServiceProvider();
                return BitConverter.ToString(sha.ComputeHash(stream)).Replace("-", string.Empty);
            }
        }

        /// <summary>
        /// Stages the source next to the destination with an '.UPD' suffix, overwriting any earlier
        /// staged copy.
        /// </summary>
        private string CopySrcToAltDest()
        {
            var tempFile = destinationPath + ".UPD";
            File.Copy(sourcePath, tempFile, true);
            return tempFile;
        }

        /// <summary>
        /// Splits on '|': field 0 is the source, field 1 the destination, and field 2 an optional
        /// case-insensitive "true". For example, "a.dll|b.dll|TRUE" sets allowedToFail, while
        /// "a.dll|b.dll|yes" does not.
        /// </summary>
        protected override void ReadInstruction(string instruction)
        {
            allowedToFail = false;
            OriginalInstructionString = instruction;
            Data = instruction.Split('|');
            int numOfItems = Data.Length;
            if (numOfItems < MINIMUM_DATA_LENGHT)
                return;
            sourcePath = Data[0];
            destinationPath = Data[1];
            if (numOfItems > MINIMUM_DATA_LENGHT && string.Compare(Data[2], "true", true, System.Globalization.CultureInfo.InvariantCulture) == 0)
                allowedToFail = true;
        }

        /// <summary>
        /// Defers the replacement to reboot: ReplaceExisting with DelayUntilReboot has Windows move
        /// the staged file over the destination at startup. Failures are only logged and shown as
        /// debug messages; nothing is returned or rethrown.
        /// </summary>
        public void ProcesAlternatively()
        {
            try
            {
                var fileTmp = CopySrcToAltDest();
                if (!NativeMethods.MoveFileEx(fileTmp, destinationPath, MoveFileFlags.ReplaceExisting | MoveFileFlags.DelayUntilReboot))
                {
                    var errorCode = NativeMethods.GetLastError();
                    if (errorCode != 0)
                    {
                        var exc = new Win32Exception(System.Runtime.InteropServices.Marshal.GetLastWin32Error());
                        LogExt.LogMessage(this, "Error moving " + fileTmp + "\r\nTo " + destinationPath + "\r\nReason: " + exc.Message);
                        MessageService.Instance.ShowDebugMessage($"{errorCode} : {exc.StackTrace}");
                    }
                }
            }
            catch (Exception error)
            {
                LogExt.LogMessage(this, error.Message);
                MessageService.Instance.ShowDebugMessage(error);
            }
        }
    }
}
