using System;
using System.IO;
using System.IO.Compression;
using Rallato.Common.Documents;
using Rallato.PORep.Documents;

namespace Rallato.POAssist.Documents
{
    /// <summary>
    /// Writes a document's pages out as plain files: an image document's page file is unpacked (one file a page),
    /// any other document's file is copied.
    /// </summary>
    public static class DCDocDumper
    {
        /// <summary>True when every page was written; file names the page file that was read (or that failed).</summary>
        public static bool DumpFile(int documentId, string directory, out string file)
        {
            var document = new DCDocument(new DCDocumentRecord(documentId));
            file = document.DocumentFormat == EDocumentFormat.Image ? document.ZFileName : document.PageFile;
            try
            {
                if (!document.IsValid || !File.Exists(file))
                    return false;
                Directory.CreateDirectory(directory);
                if (document.DocumentFormat == EDocumentFormat.Image)
                {
                    using (ZipArchive zip = ZipFile.OpenRead(file))
                    {
                        foreach (ZipArchiveEntry entry in zip.Entries)
                            entry.ExtractToFile(Path.Combine(directory, "DC" + documentId + "-" + entry.Name), true);
                    }
                }
                else
                {
                    File.Copy(file, Path.Combine(directory, Path.GetFileName(file)), true);
                }
                return true;
            }
            catch (Exception ex) when (ex is IOException || ex is InvalidDataException || ex is UnauthorizedAccessException)
            {
                Console.WriteLine("Unable to unpack " + file + ": " + ex.Message);
                return false;
            }
        }
    }
}
