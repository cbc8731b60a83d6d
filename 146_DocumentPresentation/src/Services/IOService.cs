/*
 * Implements IIOService with System.IO file calls and a WPF SaveFileDialog.
 */
using Rallato.Common.Documents;
using Microsoft.Win32;
using System.IO;

namespace Document.Presentation.Services
{
    public class IOService : IIOService
    {
        public bool FileExists(string path)
        {
            return File.Exists(path);
        }

        public Stream FileRead(string filename)
        {
            return File.OpenRead(filename);
        }

        public void FileDelete(string path)
        {
            File.Delete(path);
        }

        public void FileCreate(Stream data, string path)
        {
            // FileMode.CreateNew throws if the path exists, which is why UnfiledPreviewDao deletes
            // first; data is copied from its current position.
            using (var file = new FileStream(path, FileMode.CreateNew))
            {
                data.CopyTo(file);
            }
        }

        public string FileSelectPath(string defaultName, EDocumentFormat format)
        {
            var saveFileDialog = new SaveFileDialog();
            saveFileDialog.FileName = defaultName;
            // Extension and filter follow the document format.
            saveFileDialog.DefaultExt = DocumentExtensionHelper.GetDefaultExtension(format);
            saveFileDialog.Filter = DocumentExtensionHelper.GetFileDialogFilterString(format);

            // ShowDialog returns a nullable bool; only an explicit true, the user confirming,
            // yields a path, while cancel or close gives null.
            if (saveFileDialog.ShowDialog() == true)
            {
                return saveFileDialog.FileName;
            }
            return null;
        }
    }
}
