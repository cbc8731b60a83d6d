/*
 * Declares a disposable zip helper that zips a directory, or opens an archive, unzips it with
 * percent-done events and closes it; LastErrorText holds failure text.
 */
using System;
using Rallato.Updater.MiscClasses;

namespace Rallato.Updater.Interfaces
{
    public interface IZipArchiver : IDisposable
    {
        event UpdateProgressPercentDone UnpackPercentDoneEvent;
        string LastErrorText { get; }
        bool ZipDirectoryContent(string sourceDir, string outputFileName);
        bool OpenZip(string zipFileName);
        int Unzip(string dirPath);
        void CloseZip();
    }
}
