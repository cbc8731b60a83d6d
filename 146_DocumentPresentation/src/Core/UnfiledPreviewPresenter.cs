/*
 * Copies the stream, format and name into the shared view model and passes it to the view. With
 * UnfiledPreviewView the call blocks in ShowDialog until the window closes, so the caller's stream
 * must stay open until View returns.
 */
using Document.Presentation.ViewModels;
using Rallato.Common.Documents;
using System.IO;


namespace Document.Presentation.Core
{
    public class UnfiledPreviewPresenter
    {
        private readonly IUnfiledPreviewView _documentPresentationView;
        private readonly UnfiledPreviewViewModel _unfiledPreviewViewModel;

        public UnfiledPreviewPresenter(IUnfiledPreviewView documentPresentationView, UnfiledPreviewViewModel unfiledPreviewViewModel)
        {
            _documentPresentationView = documentPresentationView;
            _unfiledPreviewViewModel = unfiledPreviewViewModel;
        }
        public virtual void View(Stream dataStream, EDocumentFormat documentFormat, string documentName)
        {
            if (_documentPresentationView != null && _unfiledPreviewViewModel == null)
            {
                return;
            }

            // The view model keeps a reference to the stream, not a copy; its commands read it
            // later.
            _unfiledPreviewViewModel.Content = dataStream;
            _unfiledPreviewViewModel.Format = documentFormat;
            _unfiledPreviewViewModel.DocumentName = documentName;

            _documentPresentationView.View(_unfiledPreviewViewModel);
        }
    }
}
