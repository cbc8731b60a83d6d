using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using Rallato.Shared.Nondb;

namespace Rallato.POAssist.Documents
{
    /// <summary>
    /// Keeps electronic billing documents (statements too large for their column, statement reports) as zip
    /// files in the document folder's EBill folder; each zip holds one entry.
    /// </summary>
    public class EBillDocumentManager
    {
        private static string EBillFolder => Path.Combine(RegFuncs.GetDocPath(), "EBill");

        /// <summary>Writes the text into a new zip and returns the zip's file name.</summary>
        public string WriteContentsToZip(string contents)
        {
            Directory.CreateDirectory(EBillFolder);
            string name = Guid.NewGuid().ToString("N") + ".zip";
            using (ZipArchive zip = ZipFile.Open(Path.Combine(EBillFolder, name), ZipArchiveMode.Create))
            using (var writer = new StreamWriter(zip.CreateEntry("contents.json").Open(), Encoding.UTF8))
            {
                writer.Write(contents);
            }
            return name;
        }

        /// <summary>The text of the zip's first entry; a bare file name is looked up in the EBill folder.</summary>
        public string GetContentsFromZip(string zipFile)
        {
            string path = Path.IsPathRooted(zipFile) ? zipFile : Path.Combine(EBillFolder, zipFile);
            using (ZipArchive zip = ZipFile.OpenRead(path))
            using (var reader = new StreamReader(zip.Entries[0].Open(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>Puts the file into a zip beside it and returns the zip's path.</summary>
        public string CreateZipWithFile(string filepath)
        {
            string zipPath = Path.ChangeExtension(filepath, ".zip");
            File.Delete(zipPath);
            using (ZipArchive zip = ZipFile.Open(zipPath, ZipArchiveMode.Create))
            {
                zip.CreateEntryFromFile(filepath, Path.GetFileName(filepath));
            }
            return zipPath;
        }
    }
}
