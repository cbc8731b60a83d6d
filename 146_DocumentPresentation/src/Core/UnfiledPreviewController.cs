/*
 * Entry point of the preview flow: Execute passes a file path, format and display name to the use
 * case, which reads the file and hands the stream to the presenter.
 */
using Rallato.Common.Documents;
using Brivino.Core;

namespace Document.Presentation.Core
{
    public class UnfiledPreviewController
    {
        public static IFactory<UnfiledPreviewController> Factory { get; set; }

        private readonly UnfiledPreviewUseCase _documentPresentationUseCase;

        public UnfiledPreviewController(UnfiledPreviewUseCase documentPresentationUseCase)
        {
            _documentPresentationUseCase = documentPresentationUseCase;
        }
        public void Execute(string fileName, EDocumentFormat eDocumentFormat, string documentName)
        {
            // A null use case makes this call do nothing.
            _documentPresentationUseCase?.Execute(fileName, eDocumentFormat, documentName);
        }
    }
}
