using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Rallato.Updater.Interfaces;
using Rallato.Updater.MiscClasses;

namespace Rallato.Updater
{
    /// <summary>
    /// Zip packing and unpacking for update packages and log uploads.
    /// </summary>
    public class ZipArchiver : IZipArchiver
    {
        private ZipArchive archive;

        public string LastErrorText { get; private set; } = string.Empty;

        public event UpdateProgressPercentDone UnpackPercentDoneEvent;

        public bool ZipDirectoryContent(string sourceDir, string outputFileName)
        {
            try
            {
                if (File.Exists(outputFileName))
                {
                    File.Delete(outputFileName);
                }
                ZipFile.CreateFromDirectory(sourceDir, outputFileName);
                return true;
            }
            catch (Exception ex)
            {
                LastErrorText = ex.Message;
                return false;
            }
        }

        public bool OpenZip(string zipFileName)
        {
            try
            {
                CloseZip();
                archive = ZipFile.OpenRead(zipFileName);
                return true;
            }
            catch (Exception ex)
            {
                LastErrorText = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Unpacks the open zip into the folder, replacing files; returns the number of files
        /// unpacked, or -1 on an error.
        /// </summary>
        public int Unzip(string dirPath)
        {
            if (archive == null)
            {
                LastErrorText = "No zip file is open.";
                return -1;
            }
            try
            {
                var entries = archive.Entries.Where(e => !string.IsNullOrEmpty(e.Name)).ToList();
                int count = 0;
                foreach (var entry in entries)
                {
                    var target = Path.Combine(dirPath, entry.FullName.Replace('\\', Path.DirectorySeparatorChar).Replace('/', Path.DirectorySeparatorChar));
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    entry.ExtractToFile(target, true);
                    count++;
                    UnpackPercentDoneEvent?.Invoke(new UpdateProgressPercentDoneEventArgs { Sender = this, PercentDone = count * 100 / entries.Count });
                }
                return count;
            }
            catch (Exception ex)
            {
                LastErrorText = ex.Message;
                return -1;
            }
        }

        public void CloseZip()
        {
            archive?.Dispose();
            archive = null;
        }

        public void Dispose() => CloseZip();
    }
}
