/*
 * Attached properties that drive a WPF WebBrowser: setting Uri navigates to it, and IsSuccessful
 * reports the result, staying null until it is set. Navigated marks the IE error page as a failure
 * and otherwise silences the browser's dialogs, while LoadCompleted marks success and removes both
 * of those handlers. Once the page shown is one of the two addresses in
 * WhatsNew.Resources.Parameters, every further navigation inside the control is cancelled, and
 * http or https targets open in the system's default browser instead.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace UpdateManager.Shell.Controls
{
    /// <summary>
    /// Attached properties that let a WebBrowser navigate to a bound URI and report whether loading succeeded.
    /// </summary>
    public class WebBrowserBehavior : DependencyObject
    {
        #region Public Static Properties
        public static readonly DependencyProperty UriProperty =
            DependencyProperty.RegisterAttached("Uri", typeof(string), typeof(WebBrowserBehavior),
            new PropertyMetadata(OnUriChanged));

        public static readonly DependencyProperty IsSuccessfulProperty =
            DependencyProperty.RegisterAttached("IsSuccessful", typeof(bool?), typeof(WebBrowserBehavior),
            new PropertyMetadata(null));
        #endregion Public Static Properties

        #region Public Methods
        public static string GetUri(DependencyObject dependencyObject)
        {
            return (string)dependencyObject.GetValue(UriProperty);
        }

        public static void SetUri(DependencyObject dependencyObject, string uri)
        {
            dependencyObject.SetValue(UriProperty, uri);
        }

        /// <summary>
        /// The stored value is a nullable bool, returned here as it is registered.
        /// </summary>
        public static bool? GetIsSuccessful(DependencyObject dependencyObject)
        {
            return (bool?)dependencyObject.GetValue(IsSuccessfulProperty);
        }

        public static void SetIsSuccessful(DependencyObject dependencyObject, bool? isSuccessful)
        {
            dependencyObject.SetValue(IsSuccessfulProperty, isSuccessful);
        }
        #endregion Public Methods

        #region Private Methods
        private static void OnUriChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // An empty or null Uri doesn't navigate and marks IsSuccessful false. The target must
            // be a WebBrowser, or the cast throws.
            string newUri = (string)e.NewValue;
            if (!string.IsNullOrEmpty(newUri))
            {
                // Handlers are added on every Uri change; the Navigating handler is removed first
                // so that it stays subscribed only once.
                WebBrowser wb = (WebBrowser)d;
                wb.LoadCompleted += WebBrowser_LoadCompleted;
                wb.Navigated += WebBrowser_Navigated;
                wb.Navigating -= WebBrowser_Navigating;
                wb.Navigating += WebBrowser_Navigating;

                // A string that isn't a valid absolute URI makes the Uri constructor throw here.
                wb.Navigate(new Uri(newUri));
            }
            else
            {
                SetIsSuccessful(d, false);
            }
        }

        private static void WebBrowser_Navigating(object sender, NavigatingCancelEventArgs e)
        {
            WebBrowser browser = sender as WebBrowser;
            string requestedUri = WhatsNew.Resources.Parameters.WHATSNEW_URL;
            string requestedCanadaUri = WhatsNew.Resources.Parameters.WHATSNEW_CANADA_URL;
            // An empty source, as before the first page has loaded, matches neither address, so
            // the initial navigation proceeds.
            string source = browser?.Source?.AbsoluteUri ?? "";

            // An exact, ordinal comparison of the full absolute URI with the two configured
            // addresses.
            if (source.Equals(requestedUri) || source.Equals(requestedCanadaUri))
            {
                // Only absolute http or https targets are handed to the shell; other schemes are
                // just cancelled.
                if (e.Uri != null && e.Uri.IsAbsoluteUri &&
                    (string.Equals(e.Uri.Scheme, Uri.UriSchemeHttp, StringComparison.OrdinalIgnoreCase) ||
                     string.Equals(e.Uri.Scheme, Uri.UriSchemeHttps, StringComparison.OrdinalIgnoreCase)))
                {
                    try
                    {
                        // UseShellExecute opens the URL with the system's default handler, outside
                        // this control.
                        System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(e.Uri.AbsoluteUri) { UseShellExecute = true });
                    }
                    catch
                    {
                        MessageBox.Show("Failed to launch web browser.", "Sample Practice Suite", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }

                e.Cancel = true;
            }
        }

        private static void WebBrowser_Navigated(object sender, NavigationEventArgs e)
        {
            dynamic activeX = ((WebBrowser)sender).Document;

            string errorMessage = activeX.url as string;
            if (errorMessage != null && errorMessage.StartsWith("res://ieframe.dll"))
            {
                SetIsSuccessful((DependencyObject)sender, false);
                return;
            }

            WebBrowser webBrowser = (WebBrowser)sender;
            // The underlying ActiveX browser is reached by reflection through a non-public
            // property; setting its Silent flag suppresses its dialog boxes, such as script error
            // prompts.
            var activeXObject = (dynamic)webBrowser.GetType().InvokeMember("ActiveXInstance",
                System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic,
                null, webBrowser, new object[] { });
            activeXObject.Silent = true;
        }

        private static void WebBrowser_LoadCompleted(object sender, NavigationEventArgs e)
        {
            WebBrowser wb = (WebBrowser)sender;
            // Detaching here undoes the pair of handlers added by OnUriChanged; the Navigating
            // handler stays attached for later link clicks.
            wb.LoadCompleted -= WebBrowser_LoadCompleted;
            wb.Navigated -= WebBrowser_Navigated;
            SetIsSuccessful((DependencyObject)sender, true);
        }
        #endregion Private Methods
    }
}
