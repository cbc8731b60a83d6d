using System;
using System.Drawing;
using System.Windows.Forms;

namespace Rallato.Document.SelectAttachment.AttachmentProviders
{
    /// <summary>
    /// This class handles the conversion of HTML to Image so that an HTML report can be sent as an attachment
    /// </summary>
    public class HTML2ImageConverter
    {
        /// <summary>
        /// Converts the supplied HTML string into a bitmap.
        /// </summary>
        /// <param name="htmlText">The HTML value to be converted</param>
        /// <returns>The corresponding Bitmap</returns>
        public static Bitmap ConvertToBitmap(string htmlText)
        {
            try
            {
                using (WebBrowser webBrowser = new WebBrowser())
                {
                    // Navigating to about:blank gives the control a Document to write into; the
                    // HTML is written into that document rather than loaded from a URL.
                    webBrowser.Navigate("about:blank");
                    webBrowser.Document.Write(string.Empty);
                    webBrowser.Document.Write(htmlText);                   
                    // The caller owns the returned bitmap; any failure gives null.
                    return GetBitmapFromPreview(webBrowser);
                }
            }
            catch (Exception exp)
            {
                Console.WriteLine("[E]Unable to convert HTML to image: " + exp.Message);
            }
            return null;
        }

        private static Bitmap GetBitmapFromPreview(WebBrowser browser)
        {
            var rect = browser.Document.Body.ScrollRectangle;

            // The control is resized to the page's full scroll size so DrawToBitmap captures the
            // whole page, not just a visible area.
            browser.Width = rect.Width;
            browser.Height = rect.Height;
            System.Drawing.Rectangle bounds = new System.Drawing.Rectangle(0, 0, rect.Width, rect.Height);
            Bitmap bitmap = new Bitmap(bounds.Width, bounds.Height);

            browser.DrawToBitmap(bitmap, bounds);
            Console.WriteLine("[D]Conversion of HTML to bitmap successful");
            return bitmap;
        }
    }
}
