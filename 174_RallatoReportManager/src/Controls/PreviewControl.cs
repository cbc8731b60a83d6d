/*
 * Shows a report preview inside a WinForms user control by stacking four layers: a picture box, a
 * legacy web browser, a WebView2 view, and a notice panel. Whichever layer is brought to the front
 * is the visible one. SetData gets the payload from the view model and sends it to one of these
 * layers: images go to the picture box, PDFs are base64-embedded into an HTML template for
 * WebView2, and HTML goes to WebView2 or the legacy browser depending on configuration. WebView2
 * setup and content application are serialized with busy flags polled on the thread pool. Resizing
 * rescales the zoom and then reloads or refreshes the content, keeping scroll position or content
 * intact.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Rallato.Common.WelvavelControl;
using Rallato.Common.Reports;
using Rallato.Controls;
using Rallato.ReportManager.Core.Data;
using Rallato.ReportManager.Properties;
using Brivino.Logging;
using Microsoft.Web.WebView2.Core;

namespace Rallato.ReportManager.Controls {
    /// <summary>
    /// Serves as the preview panel of the Welvavel host; most of its state is shared between the
    /// async WebView2 paths and the resize handlers.
    /// </summary>
    public class PreviewControl : UserControl, IWelvavelPreview {
        private readonly ReportManagerViewModel _viewModel;
        private readonly ILog _log = Logging.MakeLogger(typeof(PreviewControl));
        /// <summary>
        /// Set once setup has completed; the WebView2 core is set up at most once per control.
        /// </summary>
        private bool _isWebViewInitialized;
        /// <summary>
        /// Set while setup runs, so that concurrent callers wait instead of creating a second
        /// environment.
        /// </summary>
        private bool _isWebViewInitializing;
        /// <summary>
        /// Guards ApplyWebView2Async so that only one navigation is applied at a time.
        /// </summary>
        private bool _isWebView2Applying;
        private ERegisteredReportDataType? _selectedType;
        /// <summary>
        /// Scroll offset saved before a legacy-browser refresh and restored when the document
        /// completes.
        /// </summary>
        private int _position;
        /// <summary>
        /// Cancels an in-progress chunked document.write when new content arrives.
        /// </summary>
        private CancellationTokenSource _htmlLoadCancellationSource;
        /// <summary>
        /// True while chunks are being written; CanChangeZoom refuses to reload during this time.
        /// </summary>
        private bool _isHTMLContentLoading;
        /// <summary>
        /// Last HTML string sent to WebView2; it is re-applied if a reload leaves the body empty.
        /// </summary>
        private string _lastLoadedContent;

        private IContainer components;
        private RallatoWebBrowser _webBrowser;
        private PictureBox _pictureBox;
        private Microsoft.Web.WebView2.WinForms.WebView2 _webView2;
        private LinkLabel _linkLabel1;
        private Panel _panel1;
        private Label _label1;

        public PreviewControl(ReportManagerViewModel viewModel) {
            _viewModel = viewModel;
            InitializeComponent();
            // Starts WebView2 setup early without blocking; failures are swallowed here and show
            // up again on the first real apply.
            Load += async (o, e) => await TryInitializeWebView2Async();
            _webView2.SizeChanged += WebView2OnSizeChanged;
            _webBrowser.SizeChanged += WebBrowserOnSizeChanged;
            // Views are hidden before each navigation and shown again only here, so half-rendered
            // content is never visible.
            _webView2.NavigationCompleted += (s, e) => { _webView2.Visible = true; };
            // A missing or unparsable setting leaves the field's initializer value of true.
            if (bool.TryParse(ConfigurationManager.AppSettings.Get("UseWebView2ForHTML"), out var res))
                _useWebView2ForHTML = res;
            _log.Info("Creating Preview control");
        }

        public DockStyle InitialDockStyle => DockStyle.Fill;

        /// <summary>
        /// Handlers are neither stored nor invoked.
        /// </summary>
        public event DataModifed DataModifiedEvent {
            add {
            }
            remove {
            }
        }

        public object DirectRequest(string key, object inputInfo) {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Any failure falls back to the UnableToPreview image, and a missing WebView2 runtime also
        /// raises the install-link panel.
        /// </summary>
        public async void SetData(object theData) {
            try {
                // Hides the install notice left over from an earlier failure.
                _panel1.SendToBack();
                var record = theData as IEnhancedReport;
                var payload = _viewModel.Preview_LoadData(record);

                // A null payload takes this branch too, so the picture box shows no image.
                if (payload == null || payload is Image) {
                    _pictureBox.BringToFront();
                    _pictureBox.BackgroundImage = (Image)payload;
                    return;
                }

                // Checked only after the image branch, so image payloads never require an
                // IEnhancedReport.
                if (record == null) throw new InvalidCastException($"reportRecord is not type of {typeof(IEnhancedReport)}");
                _selectedType = record.ReportDataType;
                _webBrowser.PageWidth = record.ReportDataType.HtmlViewerWidth();
                // Runs after _selectedType is set, because ChangeZoom reads it to pick the zoom
                // factor.
                ChangeZoom();

                if (record.ReportDataType.IsPDF()) {
                    await ApplyPDFViewAsync(payload as byte[]);
                } else {
                    await ApplyHTMLViewAsync(payload as string);
                }
            }
            catch (WebView2RuntimeNotFoundException e) {
                HandleException(e);
                _panel1.BringToFront();
                _log.Error("Error while setting data", e);
            }
            catch (Exception e) {
                HandleException(e);
                _log.Error("Error while setting data", e);
            }
        }

        private async Task ApplyHTMLViewAsync(string reportData) {
            if (_useWebView2ForHTML) {
                await ApplyWebView2Async(reportData);
            } else {
                ApplyIEView(reportData);
            }
        }

        private void HandleException(Exception e) {
            Console.WriteLine($"[E]Unable to preview report. {e.Message}");

            _pictureBox.BringToFront();
            _pictureBox.BackgroundImage = Resources.UnableToPreview;
        }

        private async Task ApplyPDFViewAsync(byte[] pdfData) {
            // Places the base64 bytes into the template's {0:b64Data} placeholder. PDFs always
            // render through WebView2, whatever the HTML setting says.
            var stringData = Resources.PDFEmbeddedTemplate.Replace("{0:b64Data}", Convert.ToBase64String(pdfData));
            await ApplyWebView2Async(stringData);
        }

        private void ApplyIEView(string dataString) {
            _webBrowser.DocumentCompleted += WebBrowserOnDocumentCompletedApplyView;
            _webBrowser.BringToFront();
            // A short string that names an existing file is opened as a file URL built from
            // Resources.FileString; anything else is written as markup.
            if (dataString?.Length < 32767 && File.Exists(dataString)) {
                _webBrowser.Navigate(string.Format(Resources.FileString, dataString));
            } else {
                // Resets to a blank page before assigning DocumentText, so earlier content does
                // not remain.
                _webBrowser.Navigate("about:blank");
                if (_webBrowser.Document != null){
                    _webBrowser.Document.Write(string.Empty);
                }
                _webBrowser.DocumentText = dataString;
            }
        }

        /// <summary>
        /// Detaches itself first, so the refresh it triggers does not call it again.
        /// </summary>
        private void WebBrowserOnDocumentCompletedApplyView(object sender, WebBrowserDocumentCompletedEventArgs e) {
            _webBrowser.DocumentCompleted -= WebBrowserOnDocumentCompletedApplyView;
            _webBrowser.Refresh();
        }

        /// <summary>
        /// Saves the scroll offset, refreshes to re-lay out at the new size, and restores the
        /// offset once the document completes.
        /// </summary>
        private void WebBrowserOnSizeChanged(object sender, EventArgs e) {
            if (_webBrowser.Document == null) return;
            _position = GetScrollPosition();
            _webBrowser.DocumentCompleted += WebBrowserOnDocumentCompletedSizeChanged;
            _webBrowser.Refresh();
        }

        /// <summary>
        /// Returns the HTML element's ScrollTop, or 0 when there is no document or no HTML element.
        /// </summary>
        private int GetScrollPosition() {
            if (_webBrowser.Document == null) return 0;
            var html = _webBrowser.Document.GetElementsByTagName("HTML").OfType<HtmlElement>().FirstOrDefault();
            return html == null ? 0 : html.ScrollTop;
        }

        private void WebBrowserOnDocumentCompletedSizeChanged(object sender, WebBrowserDocumentCompletedEventArgs e) {
            _webBrowser.DocumentCompleted -= WebBrowserOnDocumentCompletedSizeChanged;
            _webBrowser.Document?.Window?.ScrollTo(0, _position);
        }

        /// <summary>
        /// Chooses WebView2 (true) or the legacy browser (false) for HTML; the constructor may
        /// override it from AppSettings.
        /// </summary>
        private readonly bool _useWebView2ForHTML = true;

        private async Task ApplyWebView2Async(string dataString) {
            // Stops any running chunked write, then waits until no other apply is in progress
            // before taking the flag.
            _htmlLoadCancellationSource?.Cancel();
            while (_isWebView2Applying) await WaitFlagAsync(() => _isWebView2Applying);
            try {
                _isWebView2Applying = true;
                await InitializeWebView2Async();
                _webView2.Visible = false;
                _webView2.BringToFront();
                // Short strings naming an existing file navigate by URL, and other strings are
                // loaded as HTML.
                if (dataString?.Length < 32767 && File.Exists(dataString)) {
                    _webView2.Source = new Uri(string.Format(Resources.FileString, dataString));
                } else {
                    try {
                        _lastLoadedContent = dataString;
                        _webView2.NavigateToString(dataString);
                    } catch {
                        _htmlLoadCancellationSource = new CancellationTokenSource();
                        await ApplyWebView2Async(dataString, true, _htmlLoadCancellationSource.Token);
                        _log.Error("Error while Apply Web View 2 Async");
                    }
                }
            } finally {
                _isWebView2Applying = false;
            }
        }

        /// <summary>
        /// Loads a blank page, waits for it to finish navigating, and then streams the HTML into it
        /// with document.write calls.
        /// </summary>
        private async Task ApplyWebView2Async(string dataString, bool useDocumentWrite, CancellationToken token) {
            await InitializeWebView2Async();
            _webView2.BringToFront();
            // This overload sends file paths, and calls with useDocumentWrite false, back to the
            // single-argument overload.
            if (!useDocumentWrite || dataString?.Length < 32767 && File.Exists(dataString)) {
                await ApplyWebView2Async(dataString);
            } else {
                var navigated = new TaskCompletionSource<bool>();
                EventHandler<CoreWebView2NavigationCompletedEventArgs> onNavigated = null;
                onNavigated = (s, e) => {
                    _webView2.NavigationCompleted -= onNavigated;
                    navigated.TrySetResult(true);
                };
                // The one-shot handler is attached before navigating, so that the completion event
                // cannot be missed.
                _webView2.NavigationCompleted += onNavigated;
                _webView2.NavigateToString(string.Empty);
                await navigated.Task;
                dataString = dataString?.Replace(".blockquote-footer::before{content:\"\\2014 \\00A0\"}", string.Empty);

                // Chunks hold at most 2,097,152 characters; for example, a 5,000,000-character
                // string becomes chunks of 2,097,152, 2,097,152 and 805,696.
                string[] splits = ChunksUpTo(dataString, 2 * 1024 * 1024).ToList().ToArray();
                try {
                    _isHTMLContentLoading = true;
                    foreach (string split in splits) {
                        if (token.IsCancellationRequested) break;
                        // Backslashes are escaped first, so that the backslashes added for
                        // backticks and "${" are not doubled; this keeps each chunk literal inside
                        // a JavaScript template string.
                        string chunk = split.Replace("\\", "\\\\").Replace("`", "\\`").Replace("${", "\\${");
                        string script = "document.write(`" + chunk + "`);";
                        await _webView2.ExecuteScriptAsync(@script);
                    }
                } finally {
                    _isHTMLContentLoading = false;
                }
            }
        }

        /// <summary>
        /// Yields nothing for null or whitespace-only input, so no document.write runs and the
        /// blank page remains.
        /// </summary>
        private IEnumerable<string> ChunksUpTo(string str, int maxChunkSize) {
            if (string.IsNullOrWhiteSpace(str) == false) {
                for (var i = 0; i < str.Length; i += maxChunkSize)
                    yield return str.Substring(i, Math.Min(maxChunkSize, str.Length - i));
            }
        }

        private async Task<bool> TryInitializeWebView2Async() {
            try {
                await InitializeWebView2Async();
                return true;
            } catch {
                return false;
            }
        }

        /// <summary>
        /// Waits for any setup already running, then either returns at once or creates the
        /// environment with user data under LocalApplicationData. Exceptions propagate to the
        /// caller.
        /// </summary>
        private async Task InitializeWebView2Async() {
            await WaitFlagAsync(() => _isWebViewInitializing);
            if (_isWebViewInitialized) return;
            try {
                _isWebViewInitializing = true;

                var userFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Pelnero", "ReportManager");
                var environment = await CoreWebView2Environment.CreateAsync(null, userFolder);
                await _webView2.EnsureCoreWebView2Async(environment);
                _webView2.CoreWebView2.Settings.AreDefaultContextMenusEnabled = false;
                _webView2.CoreWebView2.Settings.IsBuiltInErrorPageEnabled = false;
                // If the setting is missing or unparsable, res is false, which turns off both
                // browser accelerator keys and DevTools.
                bool.TryParse(ConfigurationManager.AppSettings.Get("AreHotKeysEnabled"), out var res);
                _webView2.CoreWebView2.Settings.AreBrowserAcceleratorKeysEnabled = res;
                _webView2.CoreWebView2.Settings.AreDevToolsEnabled = res;
                _isWebViewInitialized = true;

                _webView2.CoreWebView2.ProcessFailed += CoreWebView2OnProcessFailed;
            }
            finally {
                _isWebViewInitializing = false;
            }
        }

        /// <summary>
        /// Polls the flag every 32 ms on the thread pool until it reads false.
        /// </summary>
        private async Task WaitFlagAsync(Func<bool> flagGetter) {
            await Task.Run(async () => {
                while (flagGetter.Invoke()) await Task.Delay(TimeSpan.FromMilliseconds(32));
            });
        }

        /// <summary>
        /// When zoom may change, applies the new zoom, hides the view and reloads it. The reload is
        /// checked afterwards for an empty body.
        /// </summary>
        private void WebView2OnSizeChanged(object sender, EventArgs e) {
            if (!CanChangeZoom())
                return;
            ChangeZoom();
            if (this.IsHandleCreated) {
                _webView2.Visible = false;
                _webView2.NavigationCompleted += WebView2_CheckForEmptyView_NavigationCompleted;
                _webView2.Reload();
            }
        }

        /// <summary>
        /// Zoom changes only once HTML content exists, chunk writing has finished, WebView2 is set
        /// up, and the current type is not PDF.
        /// </summary>
        private bool CanChangeZoom() {
            return !string.IsNullOrWhiteSpace(_lastLoadedContent) && _isHTMLContentLoading == false && _isWebViewInitialized &&
                   _selectedType?.IsPDF() != true;
        }

        private void CoreWebView2OnProcessFailed(object sender, CoreWebView2ProcessFailedEventArgs e) {
            HandleException(new Exception($"WebView2 Process failed. Reason: {e.Reason}"));
        }

        /// <summary>
        /// PDFs keep a zoom of 1. HTML is scaled so that the page width fills the control; for
        /// example, a width of 408 with no type gives 408 / 816 = 0.5.
        /// </summary>
        private void ChangeZoom() {
            if (_selectedType?.IsPDF() == true) {
                _webView2.ZoomFactor = 1.0;
                return;
            }

            var newZoom = this.Width / (_selectedType?.HtmlViewerWidth() ?? 816.0);
            _webView2.ZoomFactor = GetNonZeroZoomFactor(newZoom);
        }

        /// <summary>
        /// Returns 1 for a zero or negative factor, for example when the control width is 0.
        /// </summary>
        private static double GetNonZeroZoomFactor(double newZoomFactor) => newZoomFactor > 0 ? newZoomFactor : 1;

        /// <summary>
        /// If the reloaded body has no child nodes, the last content is applied again; the handler
        /// then detaches itself.
        /// </summary>
        private async void WebView2_CheckForEmptyView_NavigationCompleted(object s, EventArgs args) {
            var result = await _webView2.ExecuteScriptAsync("document.getElementsByTagName(`body`)[0].childNodes.length === 0");
            if (result == "true") await ApplyWebView2Async(_lastLoadedContent);
            _webView2.NavigationCompleted -= WebView2_CheckForEmptyView_NavigationCompleted;
        }

        private void LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            if (sender is LinkLabel link) {
                Process.Start(link.Text);
            }
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            var resources = new ComponentResourceManager(typeof(PreviewControl));
            _pictureBox = new PictureBox();
            _webBrowser = new RallatoWebBrowser();
            _webView2 = new Microsoft.Web.WebView2.WinForms.WebView2();
            _linkLabel1 = new LinkLabel();
            _panel1 = new Panel();
            _label1 = new Label();
            ((ISupportInitialize)_pictureBox).BeginInit();
            ((ISupportInitialize)_webView2).BeginInit();
            _panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _pictureBox
            // 
            _pictureBox.BackColor = SystemColors.Window;
            _pictureBox.BackgroundImage = (Image)resources.GetObject("_pictureBox.BackgroundImage");
            _pictureBox.BackgroundImageLayout = ImageLayout.Center;
            _pictureBox.Dock = DockStyle.Fill;
            _pictureBox.Location = new Point(0, 0);
            _pictureBox.Margin = new Padding(2);
            _pictureBox.Name = "_pictureBox";
            _pictureBox.Size = new Size(436, 394);
            _pictureBox.SizeMode = PictureBoxSizeMode.AutoSize;
            _pictureBox.TabIndex = 4;
            _pictureBox.TabStop = false;
            // 
            // _webBrowser
            // 
            _webBrowser.AutoZoom = true;
            _webBrowser.Dock = DockStyle.Fill;
            _webBrowser.Location = new Point(0, 0);
            _webBrowser.MinimumSize = new Size(20, 20);
            _webBrowser.Name = "_webBrowser";
            _webBrowser.PageWidth = 960;
            _webBrowser.Size = new Size(436, 394);
            _webBrowser.TabIndex = 3;
            // 
            // _webView2
            // 
            _webView2.AllowExternalDrop = true;
            _webView2.CreationProperties = null;
            _webView2.DefaultBackgroundColor = Color.White;
            _webView2.Dock = DockStyle.Fill;
            _webView2.Location = new Point(0, 0);
            _webView2.Margin = new Padding(0);
            _webView2.Name = "_webView2";
            _webView2.Size = new Size(436, 394);
            _webView2.TabIndex = 4;
            _webView2.ZoomFactor = 1D;
            // 
            // _linkLabel1
            // 
            _linkLabel1.Dock = DockStyle.Bottom;
            _linkLabel1.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            _linkLabel1.Location = new Point(0, 25);
            _linkLabel1.Name = "_linkLabel1";
            _linkLabel1.Size = new Size(436, 15);
            _linkLabel1.TabIndex = 5;
            _linkLabel1.TabStop = true;
            _linkLabel1.Text = "https://developer.microsoft.com/en-us/microsoft-edge/webview2/";
            _linkLabel1.TextAlign = ContentAlignment.MiddleCenter;
            _linkLabel1.LinkClicked += LinkClicked;
            // 
            // _panel1
            // 
            _panel1.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            _panel1.BackColor = Color.White;
            _panel1.Controls.Add(_label1);
            _panel1.Controls.Add(_linkLabel1);
            _panel1.Location = new Point(0, 300);
            _panel1.Name = "_panel1";
            _panel1.Size = new Size(436, 40);
            _panel1.TabIndex = 6;
            // 
            // _label1
            // 
            _label1.Dock = DockStyle.Top;
            _label1.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            _label1.Location = new Point(0, 0);
            _label1.Name = "_label1";
            _label1.Size = new Size(436, 15);
            _label1.TabIndex = 6;
            _label1.Text = "The WebView2 needs to be installed to preview the report. To install, follow the link:";
            _label1.TextAlign = ContentAlignment.TopCenter;
            // 
            // PreviewControl
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(_webBrowser);
            this.Controls.Add(_webView2);
            this.Controls.Add(_pictureBox);
            this.Controls.Add(_panel1);
            this.Name = "PreviewControl";
            this.Size = new Size(436, 394);
            ((ISupportInitialize)_pictureBox).EndInit();
            ((ISupportInitialize)_webView2).EndInit();
            _panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
