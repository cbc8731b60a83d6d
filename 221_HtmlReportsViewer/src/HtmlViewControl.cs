/*
 * Renders HTML report pages into PNG snapshots and shows and prints them through WinForms print
 * components. AddData asks the report processor for HTML page files. It loads each page into the
 * embedded WebBrowser, captures it to a bitmap saved beside the HTML file, and records the PNG
 * paths in HtmlPagesPreviews. Page navigation then loads one PNG into ImageForPreview, which the
 * designer PrintDocument draws whenever the preview refreshes. Printing builds a separate
 * PrintDocument that walks all the PNGs using PagesCounter; listeners follow progress through
 * OnDocumentStateChanged, and disposal deletes the XML data file, the HTML pages and their PNGs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Rallato.Common.ReportViewControl;
using HtmlReportsViewer.ReportProcessors;
using System.Drawing.Printing;

namespace HtmlReportsViewer
{
    /// <summary>
    /// Contains methods for viewing HTML reports.
    /// </summary>
	public class HtmlViewControl : UserControl, IRptViewControl
    {
        #region Private Fields

        /// <summary>
        /// Source of the HTML page file paths and of the XML data file path; disposed together with
        /// this control when it implements IDisposable.
        /// </summary>
        private readonly IHtmlReportProcessor m_htmlReportProcessor;
        private EZoomOptions m_currentZoomState;
        private int m_currentZoomPercent;
        /// <summary>
        /// One-based page number; the index into HtmlPagesPreviews is one less.
        /// </summary>
        private int m_currentPage;
        private EDocLoadState m_documentState;
        private int m_numberOfPages;
        private bool m_documentPrinted;
        /// <summary>
        /// Index of the next PNG to send to the printer; it is reset at BeginPrint and at EndPrint,
        /// so each print run starts from the first page.
        /// </summary>
        private int m_pagesCounter;
        private List<String> m_htmlPages;
        /// <summary>
        /// PNG paths, one per HTML page and in the same order.
        /// </summary>
        private List<String> m_htmlPagesPreviews;
        /// <summary>
        /// Files deleted on disposal; the HTML and PNG paths are added to this list only at that
        /// point.
        /// </summary>
        private List<String> m_tempDataFiles;
        /// <summary>
        /// Bitmap of the current page, drawn by the preview document; it is released after drawing,
        /// when printing is cancelled and at the end of printing.
        /// </summary>
        private Image _imageForPreview;
        private bool _isDisposed;
        /// <summary>
        /// Drag-to-scroll state: curPos is the preview's scroll position when the left button went
        /// down, and startPosition is the mouse point at that moment.
        /// </summary>
        private bool isMouseDown;
        private Point curPos, startPosition, endPosition;
        /// <summary>
        /// Private members of PrintPreviewControl, reached through reflection to read and set its
        /// scroll position.
        /// </summary>
        private FieldInfo m_Position;
        private MethodInfo m_SetPositionMethod;

        #endregion Private Fields

        /// <summary>
        /// Initializes a new instance of the <see cref="HtmlViewControl"/> class.
        /// </summary>
        /// <param name="htmlReportProcessor">The HTML report processor.</param>
        public HtmlViewControl(IHtmlReportProcessor htmlReportProcessor)
        {
            InitializeComponent();
            // Paper sizes are in hundredths of an inch, so 826 by 1169 is A4 and a margin of 30 is
            // 0.3 inch; both the document defaults and the printer defaults receive these values.
            printDocument.DefaultPageSettings.Margins = new Margins(30, 30, 30, 30);
            printDocument.PrinterSettings.DefaultPageSettings.Margins = new Margins(30, 30, 30, 30);
            printDocument.DefaultPageSettings.PaperSize = new PaperSize("A4", 826, 1169);
            printDocument.DefaultPageSettings.PaperSize.RawKind = (int)PaperKind.A4;
            printDocument.PrinterSettings.DefaultPageSettings.PaperSize = new PaperSize("A4", 826, 1169);
            printDocument.PrinterSettings.DefaultPageSettings.PaperSize.RawKind = (int)PaperKind.A4;
            m_htmlReportProcessor = htmlReportProcessor;
            m_currentZoomPercent = 100;
            m_documentState = EDocLoadState.Loading;
            m_currentPage = 1;
            m_numberOfPages = 0;
            m_currentZoomState = EZoomOptions.ZoomFullPage;
            m_documentPrinted = false;
            // The preview and temp-file lists exist from the start so they can be appended to,
            // while HtmlPages stays null until AddData runs.
            PagesCounter = 0;
            HtmlPagesPreviews = new List<string>();
            TempDataFiles = new List<string>();
            _isDisposed = false;
            // Hooks the mouse handlers that let the wheel and a left-button drag scroll the
            // preview.
            PreparePrintPreviewForScrolling();
        }

        /// <summary>
        /// See Rallato.Common.ReportViewControl.IRptViewControl for details.
        /// </summary>
		public Control ViewControl
        {
            // Hosts show the preview control rather than this UserControl; the setter discards its
            // value.
            get { return printPreviewControl; }
            set {}
        }

        /// <summary>
        /// See Rallato.Common.ReportViewControl.IRptViewControl for details.
        /// </summary>
		public event DocumentStateChanged OnDocumentStateChanged;

        protected void RaiseOnDocumentStateChanged(EDocLoadState documentState)
        {
            // The state is stored before notifying, so GetDocumentState reports the new state even
            // when nobody is subscribed.
            m_documentState = documentState;
            if (OnDocumentStateChanged != null)
            {
                OnDocumentStateChanged(documentState);
            }
        }

        public EDocLoadState GetDocumentState()
        {
            return m_documentState;
        }

        public void FirstPage()
        {
            // GotoPageN runs before m_currentPage is updated, so if loading the PNG throws, the
            // current page keeps its old value.
            GotoPageN(1);
            m_currentPage = 1;
        }

        public void PreviousPage()
        {
            // Clamped at page 1, so calling this while on the first page reloads page 1.
            int newPageNumber = m_currentPage - 1;
            if (newPageNumber < 1)
            {
                newPageNumber = 1;
            }

            GotoPageN(newPageNumber);
            m_currentPage = newPageNumber;
        }

        public void NextPage()
        {
            // Clamped at m_numberOfPages; for example, on page 3 of 3 this reloads page 3.
            int newPageNumber = m_currentPage + 1;
            if (newPageNumber > m_numberOfPages)
            {
                newPageNumber = m_numberOfPages;
            }

            GotoPageN(newPageNumber);
            m_currentPage = newPageNumber;
        }

        public void LastPage()
        {
            GotoPageN(m_numberOfPages);
            m_currentPage = m_numberOfPages;
        }

        public virtual void GotoPageN(int newPageNumber)
        {
            // Image.FromFile keeps the file open until the image is disposed, so the image is
            // copied into a new Bitmap and the loaded one is disposed at once, leaving the PNG
            // free to be deleted later.
            using (Image image = Image.FromFile(HtmlPagesPreviews[newPageNumber - 1]))
            {
                ImageForPreview = new Bitmap(image);
            }
            // Makes the preview run the designer PrintDocument again, whose PrintPage handler
            // draws ImageForPreview.
            printPreviewControl.InvalidatePreview();
        }

        public void Print()
        {
            // Interactive print, which shows a message box when there are no pages.
            Print(false);
        }

        protected virtual void Print(bool withoutView)
        {
            // A null preview list and an empty one both end in Error; only the interactive path
            // also shows a message box.
            if (HtmlPagesPreviews == null)
            {
                RaiseOnDocumentStateChanged(EDocLoadState.Error);
                return;
            }

            if (!HtmlPagesPreviews.Any())
            {
                if (!withoutView)
                {
                    NoDataforPrinting(true);
                }

                RaiseOnDocumentStateChanged(EDocLoadState.Error);
                return;
            }

            // A fresh document is built for each print, so the designer preview document keeps its
            // single-page handler.
            PrintDocument document = PreparePrintDocument();
            ShowPrintDialog(document);
        }


        /// <summary>
        /// Shows the result when no there is no data to print/view.
        /// </summary>
        /// <param name="forPrinting">if set to <c>true</c> then message about printing.
        /// Othervise message about viewing will be displayed.</param>
        public static void NoDataforPrinting(bool forPrinting)
        {
            string text = forPrinting ? "No data for printing" : "No data for displaying";
            string caption = "Pelnero Dental Systems";

            MessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        public void PrintWithoutView()
        {
            // Same checks as Print, but an empty report shows no message box.
            Print(true);
        }

        public bool DocumentPrinted
        {
            get { return m_documentPrinted; }
        }

        public int NumberOfPages
        {
            get { return m_numberOfPages; }
        }

        public int CurrentPage
        {
            get { return m_currentPage; }
        }

        public int ZoomPercent
        {
            get { return m_currentZoomPercent; }
            // Zoom is re-applied with the stored state, so a new percent changes the view only
            // while the state is ZoomPercent.
            set
            {
                m_currentZoomPercent = value;
                Zoom(m_currentZoomState);
            }
        }

        public EZoomOptions ZoomState
        {
            get { return m_currentZoomState; }
            // Setting the state re-applies the zoom immediately.
            set
            {
                m_currentZoomState = value;
                Zoom(m_currentZoomState);
            }
        }

        /// <summary>
        /// Returns true if there is no data to display/print.
        /// </summary>
        public bool NoDataInReport
        {
            // Set only by AddData when the processor returns no pages; it stays false otherwise,
            // including after an error.
            get;
            private set;
        }

        protected Image ImageForPreview
        {
            get { return _imageForPreview; }
            set { _imageForPreview = value; }
        }

        protected PrintPreviewControl PrintPreviewControl
        {
            get { return printPreviewControl; }
            set { printPreviewControl = value; }
        }

        protected WebBrowser EmbededWebBrowser
        {
            get { return webBrowser; }
            set { webBrowser = value; }
        }

        protected List<String> HtmlPages 
        {
            get { return m_htmlPages; }
            set { m_htmlPages = value; }
        }

        protected List<String> HtmlPagesPreviews
        {
            get { return m_htmlPagesPreviews; }
            set { m_htmlPagesPreviews = value; }
        }

        protected List<String> TempDataFiles
        {
            get { return m_tempDataFiles; }
            set { m_tempDataFiles = value; }
        }

        protected int PagesCounter
        {
            get { return m_pagesCounter; }
            set { m_pagesCounter = value; }
        }

        /// <summary>
        /// Folder of the XML data file, set by AddData.
        /// </summary>
        protected string TempFolderName
        {
            get;
            private set;
        }

        // resource for HTML formatting and images of html pages
        protected string ReportTemplateName
        {
            get;
            private set;
        }

        /// <summary>
        /// Add xml data to report.
        /// </summary>
        /// <param name="xmlText">Input data.</param>
        public void AddData(string xmlText)
        {
            try
            {
                // ToList copies the processor's result, and its Count becomes the page count
                // below.
                HtmlPages = m_htmlReportProcessor.PrepareReportPages(xmlText).ToList();
                // The XML data file is recorded so that it is deleted on disposal.
                TempDataFiles.Add(m_htmlReportProcessor.XMLDataFile);
                TempFolderName = Path.GetDirectoryName(m_htmlReportProcessor.XMLDataFile);
                ReportTemplateName = Path.GetFileNameWithoutExtension(m_htmlReportProcessor.XMLDataFile);
                // Blocks until every page has been rendered and saved as a PNG, so the previews
                // exist before the first page is shown.
                PrepareBitmapsForPrinting();

                m_currentPage = 1;
                m_numberOfPages = HtmlPages.Count;
                // With no pages, nothing is loaded into the preview and NoDataInReport is set
                // instead, while m_currentPage still reads 1.
                if (m_numberOfPages != 0)
                {
                    GotoPageN(m_currentPage);
                }
                else
                {
                    NoDataInReport = true;
                }
            }
            catch (Exception e)
            {
                // Any failure, whether from the processor or from rendering, is written to the
                // console together with the input XML and reported as Error; pages already
                // captured stay in the lists.
                Console.WriteLine("Error sending XML to Html: " + e.Message);
                Console.WriteLine("XML: " + xmlText);

                RaiseOnDocumentStateChanged(EDocLoadState.Error);
            }
        }

        /// <summary>
        /// Does nothing; all the preparation happens in AddData.
        /// </summary>
        public void ProcessReport()
        {
        }

        private void PreparePrintPreviewForScrolling()
        {
            // This code allows to scrolling through the print preview control.
            Type type = typeof(PrintPreviewControl);
            // BindingFlags.NonPublic targets the control's private scroll field and its setter
            // method; GetField and GetMethod return null when no member has that name.
            m_Position = type.GetField("position", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.ExactBinding);
            m_SetPositionMethod = type.GetMethod("SetPositionNoInvalidate", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.ExactBinding);
            printPreviewControl.MouseWheel += PrintPreviewControl_MouseWheel;
            printPreviewControl.Click += PrintPreviewControl_Click;
            printPreviewControl.MouseDown += PrintPreviewControl_MouseDown;
            printPreviewControl.MouseUp += PrintPreviewControl_MouseUp;
            printPreviewControl.MouseMove += PrintPreviewControl_MouseMove;
        }

        private void PrintPreviewControl_MouseWheel(object sender, MouseEventArgs e)
        {

            // Returns without scrolling when the system reports that no wheel is present.
            if (!SystemInformation.MouseWheelPresent)
            {
                return;
            }
            int num;
            // The integer division runs before the cast, so only whole notches count. For example,
            // a Delta of 120 with a scroll delta of 120, 3 scroll lines and a preview zoom of 0.5
            // gives 1 × 3 × 12 × 0.5 = 18 pixels, and a positive Delta turns this into −18.
            float f = (float)(Math.Abs(e.Delta) / SystemInformation.MouseWheelScrollDelta);
            f *= SystemInformation.MouseWheelScrollLines;
            f *= 12.0f;
            f *= (float)printPreviewControl.Zoom;
            if (e.Delta < 0)
                num = (int)f;
            else
                num = -(int)f;
            // Reads the current scroll point and sets it again shifted only vertically.
            Point flag = (Point)m_Position.GetValue(printPreviewControl);
            m_SetPositionMethod.Invoke(printPreviewControl, new object[] { new Point(flag.X, flag.Y + num) });
        }

        private void PrintPreviewControl_Click(object sender, EventArgs e)
        {
            // Gives the preview focus so that it receives MouseWheel events.
            printPreviewControl.Select();
            printPreviewControl.Focus();
        }

        private void PrintPreviewControl_MouseDown(object sender, MouseEventArgs e)
        {
            // Only the left button starts a drag.
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            isMouseDown = true;
            startPosition = new Point(e.X, e.Y);
            // Snapshot of the scroll position that the drag offsets are applied to.
            curPos = (Point)m_Position.GetValue(printPreviewControl);
        }

        private void PrintPreviewControl_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            isMouseDown = false;
            endPosition = new Point(e.X, e.Y);
            // Applies the final offset as position = curPos + (start − end). For example, curPos
            // (0,200) with a press at (100,100) and a release at (100,150) gives (0,150), so the
            // page follows the cursor downward.
            m_SetPositionMethod.Invoke(printPreviewControl,
                new object[] {
                    new Point(
                        curPos.X + (startPosition.X - endPosition.X),
                        curPos.Y + (startPosition.Y - endPosition.Y)
                    )
                }
            );
        }

        private void PrintPreviewControl_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            // Applies the same offset as on release on every move while dragging, so scrolling
            // happens live.
            if (isMouseDown)
            {
                endPosition = new Point(e.X, e.Y);
                m_SetPositionMethod.Invoke(printPreviewControl,
                    new object[] {
                    new Point(
                        curPos.X + (startPosition.X - endPosition.X),
                        curPos.Y + (startPosition.Y - endPosition.Y)
                    )
                }
                );
            }
        }

        #region Preparing print preview

        protected virtual void PrepareBitmapsForPrinting()
        {
            // Runs on the UI thread and loads and captures each page in turn, in HtmlPages order;
            // this order is what lets GotoPageN use index N−1.
            foreach (string htmlPage in HtmlPages)
            {
                // Navigate is asynchronous, so the loop below pumps messages with
                // Application.DoEvents until the document reports Complete, and other UI events
                // can run in the meantime.
                webBrowser.Navigate(htmlPage);

                while (webBrowser.ReadyState != WebBrowserReadyState.Complete) Application.DoEvents();

                Bitmap bitmap = this.GetBitmapFromWebBrowserControl();

                // The PNG sits beside its HTML file; Replace swaps every ".html" occurrence, so
                // for example p1.html becomes p1.png.
                string outFilePath = (htmlPage).Replace(".html", ".png");

                bitmap.Save(outFilePath, ImageFormat.Png);

                // Disposed right after saving, since only the file path is kept.
                ReleaseResource(bitmap);

                HtmlPagesPreviews.Add(outFilePath);
            }
        }

        public virtual Bitmap GetBitmapFromWebBrowserControl()
        {
            // Grows the browser to the document's full scroll size so the whole page renders,
            // draws it into a bitmap of the browser's previous size, then restores that size.
            Rectangle previousSize = new Rectangle(0, 0, webBrowser.Width, webBrowser.Height);
            Rectangle clientRect = this.webBrowser.Document.Body.ScrollRectangle;
            webBrowser.Height = clientRect.Height;
            webBrowser.Width = clientRect.Width;

            Bitmap screenshot = new Bitmap(previousSize.Width, previousSize.Height);

            webBrowser.DrawToBitmap(screenshot, new Rectangle(0, 0, clientRect.Width, clientRect.Height));

            webBrowser.Height = previousSize.Height;
            webBrowser.Width = previousSize.Width;
            return screenshot;
        }

        /// <summary>
        /// Same steps as the public overload, applied to the browser passed in instead of the
        /// embedded one.
        /// </summary>
        protected virtual Bitmap GetBitmapFromWebBrowserControl(WebBrowser webBrowser)
        {
            Rectangle previousSize = new Rectangle(0, 0, webBrowser.Width, webBrowser.Height);
            Rectangle clientRect = webBrowser.Document.Body.ScrollRectangle;
            webBrowser.Height = clientRect.Height;
            webBrowser.Width = clientRect.Width;

            Bitmap screenshot = new Bitmap(previousSize.Width, previousSize.Height);

            webBrowser.DrawToBitmap(screenshot, new Rectangle(0, 0, clientRect.Width, clientRect.Height));

            webBrowser.Height = previousSize.Height;
            webBrowser.Width = previousSize.Width;
            return screenshot;
        }

        #endregion

        protected void ShowPrintDialog(PrintDocument document)
        {
            // should be on the tread with [STAThread] attribute
            PrintDialog printDialog = new PrintDialog();
            printDialog.Document = document;

            try
            {
                // On OK the right margin is set from the chosen printer before printing.
                // document.Print raises BeginPrint, then PrintPage once per page, then EndPrint,
                // whose handler reports Completed before PrintingCompleted is raised here.
                if (printDialog.ShowDialog() == DialogResult.OK)
                {
                    this.AdjustDocumentPageWidth(document, printDialog);
                    document.Print();
                    m_documentPrinted = true;
                    RaiseOnDocumentStateChanged(EDocLoadState.PrintingCompleted);
                }
                else
                {
                    RaiseOnDocumentStateChanged(EDocLoadState.PrintingCanceled);
                    // Cancelling also releases the current page image.
                    ReleaseResource(ImageForPreview);
                }
            }
            catch
            {
                // Any exception from the dialog or from printing is reported as Error instead of
                // being thrown.
                RaiseOnDocumentStateChanged(EDocLoadState.Error);
            }
            finally
            {
                // The dialog and the document are disposed whatever the outcome.
                printDialog.Dispose();
                document.Dispose();
            }
        }

        protected void AdjustDocumentPageWidth(PrintDocument document, PrintDialog printDialog)
        {
            // The right margin becomes 25 plus the printer's hard margin; for example, a
            // HardMarginX of 18 gives 43 hundredths of an inch.
            document.DefaultPageSettings.Margins.Right = 25 + (int)printDialog.PrinterSettings.DefaultPageSettings.HardMarginX;
        }

        #region Print Document

        protected PrintDocument PreparePrintDocument(string docName = "PelneroReport")
        {
            // Margins of 0.3 inch match the preview document.
            PrintDocument document = new PrintDocument
            {
                DocumentName = docName,
                DefaultPageSettings = { Margins = new Margins(30, 30, 30, 30) },
                PrinterSettings = { DefaultPageSettings = { Margins = new Margins(30, 30, 30, 30) } }
            };


            // BeginPrint resets the page index, PrintPage emits one PNG per call, and EndPrint
            // cleans up.
            document.BeginPrint += ResetCounterOnBeginPrint;
            document.PrintPage += PrintAllPagesOnPrinter;
            document.EndPrint += ReleaseResourcesOnEndPrint;

            return document;
        }

        protected virtual void PrintCurrentPageOnPreview(object sender, PrintPageEventArgs e)
        {
            // When no page image is loaded, Error is reported and nothing is drawn.
            if (ImageForPreview == null)
            {
                RaiseOnDocumentStateChanged(EDocLoadState.Error);
                return;
            }

            // The image is scaled to fill the margin bounds of the page.
            e.Graphics.DrawImage(ImageForPreview, e.MarginBounds);
            ReleaseResource(ImageForPreview);
            RaiseOnDocumentStateChanged(EDocLoadState.Completed);
        }

        protected virtual void PrintAllPagesOnPrinter(object sender, PrintPageEventArgs e)
        {
            if (HtmlPagesPreviews == null 
                || !HtmlPagesPreviews.Any())
            {
                RaiseOnDocumentStateChanged(EDocLoadState.Error);
                return;
            }

            // PagesCounter selects the PNG; the file is opened for this page and released right
            // after drawing.
            Image image = Image.FromFile(HtmlPagesPreviews[PagesCounter]);

            e.Graphics.DrawImage(image, e.MarginBounds);

            ReleaseResource(image);

            PagesCounter++;
            // Stops after the last PNG: with 3 previews the counter is 0, 1 and 2, and after the
            // third page it equals Count, so HasMorePages is false.
            e.HasMorePages = PagesCounter != HtmlPagesPreviews.Count;
        }

        private void ReleaseResourcesOnEndPrint(object sender, PrintEventArgs e)
        {
            // sender is the PrintDocument that just finished; the cast yields null for anything
            // else, and ReleaseResource ignores null.
            ReleaseResource(sender as IDisposable);
            RaiseOnDocumentStateChanged(EDocLoadState.Completed);
            ReleaseResource(ImageForPreview);
            PagesCounter = 0;
        }

        private void ResetCounterOnBeginPrint(object sender, PrintEventArgs e)
        {
            PagesCounter = 0;
        }

        #endregion

        #region Zoom
        private void Zoom(EZoomOptions zoomState)
        {
            m_currentZoomState = zoomState;
            m_currentZoomPercent = ZoomPercent;

            switch (m_currentZoomState)
            {
                case EZoomOptions.ZoomFullPage:
                    printPreviewControl.Zoom = GetFitPageZoom();
                    break;
                case EZoomOptions.ZoomPageWidth:
                    printPreviewControl.Zoom = GetFitWidthZoom();
                    break;
                case EZoomOptions.ZoomPercent:
                    // Converts the percent to a zoom factor, so 150 gives 1.5.
                    printPreviewControl.Zoom = m_currentZoomPercent / 100d;
                    break;

                default:
                    // Any other state shows the page at actual size.
                    printPreviewControl.Zoom = 1.0;
                    break;
            }
        }

        private double GetFitPageZoom()
        {
            // Fits 95% of the preview height to the page height; with the A4 default set in the
            // constructor, a 600-pixel-high area gives 570 / 1169 ≈ 0.49.
            double height = printPreviewControl.ClientRectangle.Height * 0.95;
            int pageHeight = printDocument.DefaultPageSettings.Bounds.Height;

            // A zero height, such as before the control has a size, falls back to 1.0.
            if (height > 0)
            {
                return height / pageHeight;
            }

            return 1.0;
        }

        private double GetFitWidthZoom()
        {
            // Same as the page fit but for width, so 800 pixels gives 760 / 826 ≈ 0.92.
            double width = printPreviewControl.ClientRectangle.Width * 0.95;
            int pageWidth = printDocument.DefaultPageSettings.Bounds.Width;

            if (width > 0)
            {
                return width / pageWidth;
            }

            return 1.0;
        }

        private void PrintPreviewControl_SizeChanged(object sender, EventArgs e)
        {
            // Fits the zoom again on every resize, so the page and width modes follow the
            // control's size.
            Zoom(ZoomState);
        }

        #endregion

        protected void ReleaseResource(IDisposable disposable)
        {
            if (disposable != null)
            {
                disposable.Dispose();
                // Forces a full garbage collection after each disposal; null is ignored.
                GC.Collect();
            }
        }

        protected virtual void RemoveFilesOnDispose()
        {
            // Runs only once, because the flag is set even when the list check fails, and any
            // later call does nothing.
            if (!_isDisposed)
            {
                // HtmlPages is null until AddData runs, so without data no files are deleted and
                // the child controls are not disposed here.
                if (HtmlPages != null
                    && HtmlPagesPreviews != null
                    && TempDataFiles != null)
                {
                    // The HTML and PNG paths join the XML file in one list, so a single loop
                    // deletes them all.
                    TempDataFiles.AddRange(HtmlPages);
                    TempDataFiles.AddRange(HtmlPagesPreviews);

                    foreach (string tmpFile in TempDataFiles)
                    {
                        // Entries with invalid path characters or with no extension are skipped.
                        if (IsFilePath(tmpFile))
                        {
                            try
                            {
                                File.Delete(tmpFile);
                            }
                            catch (Exception)
                            {
                                // Files that cannot be deleted are ignored.
                            }
                        }
                    }

                    TempDataFiles.Clear();
                    HtmlPages.Clear();
                    HtmlPagesPreviews.Clear();

                    // The processor is disposed here only if it implements IDisposable.
                    var disposableReportProcessor = m_htmlReportProcessor as IDisposable;
                    if (disposableReportProcessor != null)
                    {
                        disposableReportProcessor.Dispose();
                    }

                    webBrowser.Dispose();
                    printPreviewControl.Dispose();
                    printDocument.Dispose();
                }

                _isDisposed = true;
            }
        }

        protected virtual bool IsFilePath(string path)
        {
            // True when no character is invalid in a path and the name has an extension; for
            // example, "page1.png" passes and "Print" does not.
            return !path.Any(s => Path.GetInvalidPathChars().Contains(s) ) 
                   && Path.HasExtension(path);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Runs on both dispose paths, before the base class tears down the control.
            RemoveFilesOnDispose();
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;
        private TableLayoutPanel tableLayoutPanel;
        private Panel webBrowserPanel;
        private WebBrowser webBrowser;
        private PrintPreviewControl printPreviewControl;
        private PrintDocument printDocument;

        /// <summary>
        /// Builds a one-column table whose first row holds the auto-scrolling browser panel and
        /// whose second row fills the rest with the preview. The browser starts at 2483 × 3550
        /// pixels. The preview shows printDocument, whose PrintPage draws the current page image,
        /// and it zooms again whenever its size changes.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel = new TableLayoutPanel();
            this.printPreviewControl = new PrintPreviewControl();
            this.webBrowserPanel = new Panel();
            this.webBrowser = new WebBrowser();
            this.printDocument = new PrintDocument();
            this.tableLayoutPanel.SuspendLayout();
            this.webBrowserPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.ColumnCount = 1;
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel.Controls.Add(this.printPreviewControl, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.webBrowserPanel, 0, 0);
            this.tableLayoutPanel.Dock = DockStyle.Fill;
            this.tableLayoutPanel.Location = new Point(0, 0);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 2;
            this.tableLayoutPanel.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel.Size = new Size(300, 300);
            this.tableLayoutPanel.TabIndex = 0;
            // 
            // printPreviewControl
            // 
            this.printPreviewControl.Dock = DockStyle.Fill;
            this.printPreviewControl.Document = this.printDocument;
            this.printPreviewControl.Location = new Point(3, 159);
            this.printPreviewControl.Name = "printPreviewControl";
            this.printPreviewControl.Size = new Size(294, 138);
            this.printPreviewControl.TabIndex = 1;
            this.printPreviewControl.Zoom = 0.10521813515825491D;
            this.printPreviewControl.SizeChanged += new EventHandler(this.PrintPreviewControl_SizeChanged);
            // 
            // webBrowserPanel
            // 
            this.webBrowserPanel.AutoScroll = true;
            this.webBrowserPanel.Controls.Add(this.webBrowser);
            this.webBrowserPanel.Dock = DockStyle.Fill;
            this.webBrowserPanel.Location = new Point(3, 3);
            this.webBrowserPanel.MinimumSize = new Size(150, 150);
            this.webBrowserPanel.Name = "webBrowserPanel";
            this.webBrowserPanel.Size = new Size(294, 150);
            this.webBrowserPanel.TabIndex = 0;
            // 
            // webBrowser
            // 
            this.webBrowser.IsWebBrowserContextMenuEnabled = false;
            this.webBrowser.Location = new Point(0, 0);
            this.webBrowser.MinimumSize = new Size(150, 150);
            this.webBrowser.Name = "webBrowser";
            this.webBrowser.ScrollBarsEnabled = false;
            this.webBrowser.Size = new Size(2483, 3550);
            this.webBrowser.TabIndex = 0;
            // 
            // printDocument
            // 
            this.printDocument.DocumentName = "printDocument";
            this.printDocument.PrintPage += new PrintPageEventHandler(this.PrintCurrentPageOnPreview);
            // 
            // HtmlViewControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel);
            this.Name = "HtmlViewControl";
            this.Size = new Size(300, 300);
            this.tableLayoutPanel.ResumeLayout(false);
            this.webBrowserPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
