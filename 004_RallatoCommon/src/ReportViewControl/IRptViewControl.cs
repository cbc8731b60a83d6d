/*
 * Abstracts a report viewer control with page navigation, printing, zoom and load state, and an
 * event that fires when the document state changes.
 */
using System.Windows.Forms;

namespace Rallato.Common.ReportViewControl
{
    /// <summary>
    /// Abstractor for ReportViewerVC.cs
    /// </summary>
    public interface IRptViewControl
    {
        Control ViewControl { get; set; }
        /// <summary>
        /// Subscribers receive each new EDocLoadState through DocumentStateChanged.
        /// </summary>
        event DocumentStateChanged OnDocumentStateChanged;

        EDocLoadState GetDocumentState();
        void FirstPage();
        void PreviousPage();
        void NextPage();
        void LastPage();
        void GotoPageN(int newPageNumber);
        void Print();
        void PrintWithoutView();


        // PROPERTIES
        bool DocumentPrinted { get; }
        int NumberOfPages { get; }
        int CurrentPage { get; }
        int ZoomPercent { get; set; }
        EZoomOptions ZoomState { get; set; }
    }
}
