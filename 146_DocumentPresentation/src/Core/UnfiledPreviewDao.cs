/*
 * Saves and loads document streams through IIOService. Every exception is caught and logged, so a
 * failed Save just returns and a failed Read returns null, which UnfiledPreviewUseCase treats as
 * nothing to show.
 */
using Document.Presentation.Services;
using Rallato.Common.Documents;
using Brivino.Logging;
using System;
using System.IO;

namespace Document.Presentation.Core
{
    public class UnfiledPreviewDao : IUnfiledPreviewDao
    {
        private readonly IIOService _ioService;
        private readonly ILog _log = Logging.MakeLogger<UnfiledPreviewDao>();

        public UnfiledPreviewDao(IIOService iOService)
        {
            _ioService = iOService;
        }
        public void Save(Stream data, EDocumentFormat Format, string defaultName)
        {
            string filePath = string.Empty;
            try
            {
                filePath = _ioService.FileSelectPath(defaultName, Format);
                if (string.IsNullOrEmpty(filePath))
                {
                    // A null or empty path means the user cancelled the dialog, so nothing is
                    // written.
                    return;
                }

                // Rewind, since Preview may already have read the stream to its end.
                data.Seek(0, SeekOrigin.Begin);
                if (_ioService.FileExists(filePath))
                {
                    // FileCreate uses FileMode.CreateNew, which throws on an existing file, so
                    // that file is removed first.
                    _ioService.FileDelete(filePath);
                }
                _ioService.FileCreate(data, filePath);
            }
            catch (Exception exc)
            {
                _log?.Error($"Cannot save {filePath}", exc);
            }
        }
        public Stream Read(string filePath)
        {
            try
            {
                return _ioService.FileRead(filePath);
            }
            catch (Exception exc)
            {
                _log?.Error($"Cannot read {filePath}", exc);
                return null;
            }
        }
    }
}
