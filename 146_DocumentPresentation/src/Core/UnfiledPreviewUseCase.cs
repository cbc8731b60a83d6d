/*
 * Reads the file through the DAO and shows it through the presenter, owning the stream for the
 * whole display.
 */
using Rallato.Common.Documents;

namespace Document.Presentation.Core
{
    public class UnfiledPreviewUseCase
    {
        private readonly IUnfiledPreviewDao _dao;
        private readonly UnfiledPreviewPresenter _documentPresentationPresenter;

        public UnfiledPreviewUseCase(IUnfiledPreviewDao dao,
                                             UnfiledPreviewPresenter documentPresentationPresenter)
        {
            _dao = dao;
            _documentPresentationPresenter = documentPresentationPresenter;
        }
        public virtual void Execute(string fileName, EDocumentFormat eDocumentFormat, string documentName)
        {
            // Disposal waits until View returns, so a modal view keeps the stream readable while
            // its commands run; using ignores a null stream.
            using (var dataSteam = _dao.Read(fileName))
            {
                if (dataSteam == null)
                {
                    return;
                }
                _documentPresentationPresenter.View(dataSteam, eDocumentFormat, documentName);
            }
        }
    }
}
