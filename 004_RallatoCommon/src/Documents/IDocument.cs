/*
 * Paged document with a format, an editability flag and cached page data that ClearCachedPageData
 * drops.
 */
using System.Collections.Generic;

namespace Rallato.Common.Documents
{
    public interface IDocument
    {
        int NumberOfPages { get; }
        EDocumentFormat DocumentFormat { get; }
        List<IDocumentPage> DocumentPages { get; }
        bool DocumentDataCanBeEdited { get; }
        void ClearCachedPageData();
    }
}
