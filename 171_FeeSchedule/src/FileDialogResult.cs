using System.IO;
using System.Windows.Forms;

namespace FeeSchedule
{
    public class FileDialogResult
    {
        /// <summary>
        /// A null, empty or whitespace name leaves File null, as happens when a dialog is
        /// cancelled.
        /// </summary>
        public FileDialogResult(string fileName, DialogResult returnValue)
        {
            if (!string.IsNullOrWhiteSpace(fileName))
            {
                this.File = new FileInfo(fileName);
            }
            // The result is stored even without a file so callers can tell a cancel from a pick.
            this.ReturnValue = returnValue;
        }

        /// <summary>
        /// This returns the file referenced in the last dialog.
        /// </summary>
        public FileInfo File { get; protected set; }

        /// <summary>
        /// This returns the DialogResult and helps with the canceling logic.
        /// </summary>
        public DialogResult ReturnValue { get; protected set; }
    }
}
