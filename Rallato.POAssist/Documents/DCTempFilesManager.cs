using System;
using System.IO;

namespace Rallato.POAssist.Documents
{
    /// <summary>
    /// The temporary copies of documents' pages (&lt;temp&gt;\DocCenter\&lt;DocId&gt;, where a document's pages are
    /// taken out of its page file to be shown): the Document Center drops the ones left from earlier days
    /// before it opens any document.
    /// </summary>
    public sealed class DCTempFilesManager
    {
        public static DCTempFilesManager Instance { get; } = new DCTempFilesManager();

        private DCTempFilesManager()
        {
        }

        public string Folder => Path.Combine(Path.GetTempPath(), "DocCenter");

        /// <summary>Deletes the page copies last written before today; a file still open elsewhere stays.</summary>
        public void CleanOldFiles()
        {
            if (!Directory.Exists(Folder))
                return;
            foreach (string file in Directory.GetFiles(Folder, "*", SearchOption.AllDirectories))
            {
                try
                {
                    if (File.GetLastWriteTime(file).Date < DateTime.Today)
                        File.Delete(file);
                }
                catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
                {
                    Console.WriteLine("Unable to delete the temporary file " + file + ": " + ex.Message);
                }
            }
            foreach (string dir in Directory.GetDirectories(Folder))
            {
                if (Directory.GetFileSystemEntries(dir).Length == 0)
                    Directory.Delete(dir);
            }
        }
    }
}
