/*
 * Renders the HTML pages held by the base viewer into bitmaps through the embedded WebBrowser, for
 * on-screen preview and for printing. With UseFileCachPreview set, navigation and printing defer
 * to the base class and pages are saved as PNG files. Otherwise each page is rendered to an
 * in-memory Image on demand, and the one on screen is kept in ImageForPreview. After a page
 * change, a background task waits half a second and then, on the browser's thread, prefetches the
 * neighbouring page in the direction of travel into a small cache. Every rendering goes through
 * Navigate, which loads a page and pumps messages until DocumentCompleted fires.
 */
using Rallato.Common.ReportViewControl;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace HtmlReportsViewer.Secure
{
    // Define a custom control.
    public class HtmlViewControl : global::HtmlReportsViewer.HtmlViewControl
    {
        /// <summary>
        /// Rendered page images keyed by 1-based page number; GeneratePagePreview serves hits from
        /// here, and CacheNextPage fills and trims it.
        /// </summary>
        private Dictionary<int, Image> _cachedPages;

        public HtmlViewControl(ReportProcessors.IHtmlReportProcessor htmlReportProcessor, bool useFileCachPreview = false) : base(htmlReportProcessor)
        {
            UseFileCachPreview = useFileCachPreview;
            _cachedPages = new Dictionary<int, Image>();
        }
        public bool UseFileCachPreview { get; protected set; }

        /// <summary>
        /// In memory mode the requested page is rendered synchronously or taken from the cache, the
        /// preview is redrawn, and prefetching is queued. CurrentPage is read when the delayed
        /// callback runs.
        /// </summary>
        public override void GotoPageN(int newPageNumber)
        {
            if (UseFileCachPreview)
            {
                base.GotoPageN(newPageNumber);
            }
            else
            {
                ImageForPreview = GeneratePagePreview(newPageNumber);
                PrintPreviewControl.InvalidatePreview();


                Task.Run(() =>
                {
                    Task.Delay(TimeSpan.FromSeconds(0.5d)).Wait();
                    // Invoke marshals the call back to the control's thread, where the WebBrowser
                    // has to be used.
                    EmbededWebBrowser.Invoke(new MethodInvoker(() => CacheNextPage(CurrentPage, newPageNumber)));
                });
            }
        }

        /// <summary>
        /// Picks the page one step further in the direction of travel: going from 3 to 2 prefetches
        /// 1, going from 3 to 4 prefetches 5, and equal numbers count as forward. When two or more
        /// pages are cached, the first entry found that is not the new page is disposed and
        /// dropped, unless it is the image on screen. A null preview, such as for a page past the
        /// end, is not stored.
        /// </summary>
        private void CacheNextPage(int currentPageNumber, int newPageNumber)
        {
            var nextPagenumber = newPageNumber < currentPageNumber ? (newPageNumber - 1) : (newPageNumber + 1);
            if (!_cachedPages.ContainsKey(nextPagenumber))
            {
                if (_cachedPages.Count >= 2)
                {
                    // With at least two distinct keys, one always differs from newPageNumber, so
                    // First finds a match here.
                    var earliestCachedPage = _cachedPages.First(i => i.Key != newPageNumber);
                    if (!earliestCachedPage.Value.Equals(ImageForPreview))
                    {
                        ReleaseResource(earliestCachedPage.Value);
                        _cachedPages.Remove(earliestCachedPage.Key);
                    }
                }
                EmbededWebBrowser.Invoke(new MethodInvoker(() =>
                {
                    var preview = GeneratePagePreview(nextPagenumber);
                    if (preview != null)
                    {
                        _cachedPages[nextPagenumber] = preview;
                    }
                }));
            }
        }

        /// <summary>
        /// With no pages, the no-data notice is shown only when a view is wanted, and the Abort
        /// state is raised either way.
        /// </summary>
        protected override void Print(bool withoutView)
        {
            if (HtmlPages?.Any() ?? false)
            {
                ShowPrintDialog(PreparePrintDocument("PelneroReport"));
            }
            else
            {
                if (!withoutView)
                {
                    NoDataforPrinting(true);
                }
                RaiseOnDocumentStateChanged(EDocLoadState.Abort);
            }
        }

        /// <summary>
        /// File mode renders every page once and saves it as PNG. The name comes from the page's
        /// own file when the page is a path, and otherwise from the temp folder, the template name
        /// and the list index. In-memory mode renders only the current page into ImageForPreview.
        /// </summary>
        protected override void PrepareBitmapsForPrinting()
        {
            if (UseFileCachPreview)
            {
                foreach (var htmlPage in HtmlPages)
                {
                    var fileName = string.Format($@"{TempFolderName}\{ReportTemplateName}_page_{HtmlPages.IndexOf(htmlPage)}.png");

                    if (IsFilePath(htmlPage))
                    {
                        fileName = htmlPage.Replace(".html", ".png");
                    }

                    Navigate(EmbededWebBrowser, htmlPage, () =>
                    {
                        using (var newBitmap = GetBitmapFromWebBrowserControl())
                        {
                            newBitmap.Save(fileName, ImageFormat.Png);
                            HtmlPagesPreviews.Add(fileName);
                        }
                    });
                }
            }
            else
            {
                ImageForPreview = GeneratePagePreview(CurrentPage);
            }
        }

        /// <summary>
        /// Loads a path by navigation or a markup string through DocumentText, then blocks by
        /// pumping messages until DocumentCompleted fires. Only then does it call the callback, so
        /// callers can capture the rendered page synchronously.
        /// </summary>
        protected void Navigate(WebBrowser browser, string page, Action NavigatedCallback)
        {
            if (IsFilePath(page))
            {
                browser.Navigate(page);
            }
            else
            {
                browser.DocumentText = page;
            }

            bool done = false;

            // Declared before it is assigned so the handler can unsubscribe itself, which keeps
            // repeated calls from stacking handlers.
            WebBrowserDocumentCompletedEventHandler onDocumentCompleted = null;
            onDocumentCompleted = (s, e) =>
            {
                EmbededWebBrowser.DocumentCompleted -= onDocumentCompleted;
                done = true;
            };

            EmbededWebBrowser.DocumentCompleted += onDocumentCompleted;

            while (!done)
            {
                Application.DoEvents();
            }
            NavigatedCallback();
        }

        /// <summary>
        /// Returns the cached Image when present, the same instance rather than a copy. Otherwise
        /// it renders page pageNumber (1-based) and copies the captured bitmap, because the using
        /// block disposes the original. Returns null for a number outside the page list.
        /// </summary>
        protected Image GeneratePagePreview(int pageNumber)
        {
            if (_cachedPages.ContainsKey(pageNumber))
            {
                return _cachedPages[pageNumber];
            }
            Image pagePreview = null;
            var page = HtmlPages.ElementAtOrDefault(pageNumber - 1);
            if (!string.IsNullOrWhiteSpace(page))
            {
                Navigate(EmbededWebBrowser, page, () =>
                {
                    using (Bitmap newBitmap = GetBitmapFromWebBrowserControl())
                    {
                        pagePreview = new Bitmap(newBitmap);
                    }
                });
            }
            return pagePreview;
        }

        protected override void PrintCurrentPageOnPreview(object sender, PrintPageEventArgs e)
        {
            if (ImageForPreview != null)
            {
                e.Graphics.DrawImage(ImageForPreview, e.MarginBounds);
                RaiseOnDocumentStateChanged(EDocLoadState.Completed);
            }
            else
            {
                RaiseOnDocumentStateChanged(EDocLoadState.Abort);
            }
        }

        /// <summary>
        /// Called once per printed sheet: PagesCounter counts the sheets already printed, so the
        /// next page is PagesCounter + 1. With 3 pages the calls draw pages 1, 2 and 3, and
        /// HasMorePages turns false after the third. A page that renders as null still counts,
        /// leaving a blank sheet.
        /// </summary>
        protected override void PrintAllPagesOnPrinter(object sender, PrintPageEventArgs e)
        {
            if (UseFileCachPreview)
            {
                base.PrintAllPagesOnPrinter(sender, e);
            }
            else
            {
                if (HtmlPages?.Any() ?? false)
                {
                    var img = GeneratePagePreview(PagesCounter + 1);
                    if (img != null)
                    {
                        e.Graphics.DrawImage(img, e.MarginBounds);
                    }
                    PagesCounter++;
                    e.HasMorePages = PagesCounter != HtmlPages.Count;
                }
                else
                {
                    RaiseOnDocumentStateChanged(EDocLoadState.Abort);
                }
            }
        }

        protected override void RemoveFilesOnDispose()
        {
            ReleaseResource(ImageForPreview);
            base.RemoveFilesOnDispose();
        }
    }
}
