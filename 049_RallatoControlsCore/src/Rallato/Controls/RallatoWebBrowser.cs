using System;
using System.Windows.Forms;

namespace Rallato.Controls
{
    /// <summary>
    /// The suite's web browser for HTML previews of pages laid out PageWidth pixels wide. With
    /// AutoZoom the page is zoomed to the control's width once it has loaded and whenever the
    /// control is resized.
    /// </summary>
    public class RallatoWebBrowser : WebBrowser
    {
        private int _pageWidth = 816;

        public bool AutoZoom { get; set; }

        public int PageWidth
        {
            get { return _pageWidth; }
            set
            {
                _pageWidth = value;
                ApplyZoom();
            }
        }

        /// <summary>The zoom, in percent, that fits a page of PageWidth in the control's width.</summary>
        public int ZoomPercent
        {
            get { return _pageWidth > 0 ? Math.Max(10, ClientSize.Width * 100 / _pageWidth) : 100; }
        }

        protected override void OnDocumentCompleted(WebBrowserDocumentCompletedEventArgs e)
        {
            base.OnDocumentCompleted(e);
            ApplyZoom();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            ApplyZoom();
        }

        private void ApplyZoom()
        {
            if (AutoZoom && Document?.Body != null)
            {
                Document.Body.Style = "zoom:" + ZoomPercent + "%";
            }
        }
    }
}
