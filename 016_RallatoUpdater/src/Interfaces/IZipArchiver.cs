/*
 * Zips a directory's content or opens, unzips and closes an archive, raising progress events and
 * keeping the last error text.
 */
using System;
using Rallato.Updater.MiscClasses;


namespace Rallato.Updater.Interfaces
{
    public interface IZipArchiver : IDisposable
    {
    	string LastErrorText { get; }
    	event UpdateProgressPercentDone UnpackPercentDoneEvent;
        bool ZipDirectoryContent(string sourceDir, string outputFileName);
        bool OpenZip(string zipFileName);
        int Unzip(string dirPath);
        void CloseZip();
    }
}
