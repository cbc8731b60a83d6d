/*
 * Creates a folder with a random name under the user's temp path when constructed, exposes it as
 * Info, and deletes it with all its contents on the first Dispose. Disposing again does nothing
 * until CreateTempDirectory runs again.
 */
using System;
using System.IO;

namespace Rallato.Document.CommonUtils.Export
{
    public class ExportTempDirectory : IDisposable
    {
        private bool _isDiposed;

        public ExportTempDirectory()
        {
            CreateTempDirectory();
        }

        public DirectoryInfo Info
        {
            get;
            private set;
        }

        /// <summary>
        /// Calling this again points Info at a new folder and lets Dispose delete that one. The
        /// previous folder stays on disk.
        /// </summary>
        public void CreateTempDirectory()
        {
            _isDiposed = false;
            Info = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
        }

        public void RemoveTempDirectory()
        {
            if (Info.Exists)
            {
                Info.Delete(recursive: true);
            }
        }

        #region IDisposable

        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(obj: this);
        }

        private void Dispose(bool disposing)
        {
            // Guards against a second Dispose.
            if (_isDiposed)
            {
                return;
            }

            if (disposing)
            {
                RemoveTempDirectory();
            }

            _isDiposed = true;
        }

        #endregion
    }
}
