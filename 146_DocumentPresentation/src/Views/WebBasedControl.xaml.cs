/*
 * Hosts WebView2 to show and print documents. Loading creates an environment with its own user
 * data folder, disables browser features and raises WebViewInitialized; CoreWebView2 is null until
 * then, so Preview and Print need that event to have fired. Preview renders only PDF, which
 * ApplyPDFView writes as base64 into a blank page.
 */
using Rallato.Common.Documents;
using Rallato.Common.Helpers;
using Document.Presentation.Core;
using Brivino.Logging;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.IO;

namespace Document.Presentation.Views
{
    public partial class WebBasedControl : IPreviewDocument, IPrintDocument
    {
        private readonly ILog _log = Logging.MakeLogger<WebBasedControl>();
        public static readonly RoutedEvent WebViewInitializedEvent = EventManager.RegisterRoutedEvent(
       "WebViewInitialized", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(WebBasedControl));


        public event RoutedEventHandler WebViewInitialized
        {
            add { this.AddHandler(WebViewInitializedEvent, value); }
            remove { this.RemoveHandler(WebViewInitializedEvent, value); }
        }

        public WebBasedControl()
        {
            InitializeComponent();
            // The async handler returns at its first await, so Loaded finishes before the browser
            // is ready.
            Loaded += async (s, e) => await InitializeWebView2Async();
            this.Loaded += OnLoaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            var parentWindow = Window.GetWindow(this);
            if (parentWindow != null)
            {
                // Subscribe to the parent window's Closed event
                parentWindow.Closed += (s, a) =>
                {
                    // Dispose of the WebView2 control
                    _webView2.Dispose();
                };
            }
        }

        private async System.Threading.Tasks.Task InitializeWebView2Async()
        {
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
            {
                return; // Do not run in design mode
            }

            // User data goes under the local application data folder rather than the WebView2
            // default location.
            var winTempPath = System.IO.Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Pelnero", "Presentation");

            var env = await Microsoft.Web.WebView2.Core.CoreWebView2Environment.CreateAsync(null, winTempPath);
            await _webView2.EnsureCoreWebView2Async(env);

            // Context menus, error pages, browser shortcut keys and developer tools are switched
            // off for the hosted page.
            _webView2.CoreWebView2.Settings.AreDefaultContextMenusEnabled = false;
            _webView2.CoreWebView2.Settings.IsBuiltInErrorPageEnabled = false;
            _webView2.CoreWebView2.Settings.AreBrowserAcceleratorKeysEnabled = false;
            _webView2.CoreWebView2.Settings.AreDevToolsEnabled = false;

            this.RaiseEvent(new RoutedEventArgs(WebViewInitializedEvent));
        }

        private async void ApplyPDFView(byte[] pdf)
        {
            string base64string = Convert.ToBase64String(pdf);
            string pdfViewerCode = Properties.Resources.PDFEmbeddedTemplate;
            // The template's {0:b64Data} marker receives the PDF as base64; for example, 3,000,000
            // bytes become 4,000,000 characters.
            pdfViewerCode = pdfViewerCode.Replace("{0:b64Data}", base64string);

            // Navigating to about:blank gives an empty document to write into; the handler
            // completes this task once and then removes itself.
            var navigated = new TaskCompletionSource<bool>();
            EventHandler<Microsoft.Web.WebView2.Core.CoreWebView2NavigationCompletedEventArgs> handler = null;
            handler = (s, e) =>
            {
                _webView2.CoreWebView2.NavigationCompleted -= handler;
                navigated.TrySetResult(true);
            };
            _webView2.CoreWebView2.NavigationCompleted += handler;
            _webView2.CoreWebView2.Navigate("about:blank");
            await navigated.Task;
            // The page text is sent in pieces split by StringHelpers.ChunksUpTo at 2 * 1024 * 1024
            // = 2,097,152; each document.write call is awaited, so the pieces are appended in
            // order.
            foreach (string chunk in StringHelpers.ChunksUpTo(pdfViewerCode, 2 * 1024 * 1024))
            {
                string javascriptFunction = "document.write(`" + chunk + "`);";
                await _webView2.ExecuteScriptAsync(javascriptFunction);
            }
        }
        async void IPrintDocument.Print(EDocumentFormat format)
        {
            if (format == EDocumentFormat.PDF)
            {
                // For PDF, printing targets the content window of the element with id pdfFrame
                // rather than the outer page.
                await _webView2.CoreWebView2.ExecuteScriptAsync("document.getElementById('pdfFrame').contentWindow.print();");
            }
            else
            {
                await _webView2.CoreWebView2.ExecuteScriptAsync("window.print();");
            }
        }

        void IPreviewDocument.Preview(Stream stream, EDocumentFormat format)
        {
            if (format == EDocumentFormat.PDF)
            {
                // The stream is buffered from its current position into a byte array for base64
                // encoding.
                using (MemoryStream ms = new MemoryStream())
                {
                    stream.CopyTo(ms);
                    ms.Seek(0, SeekOrigin.Begin);

                    ApplyPDFView(ms.ToArray());
                }
            }
            else
            {
                // Formats other than PDF are only logged; nothing is displayed.
                _log?.Error($"'{format}' is not supported.");
            }
        }
    }
}
