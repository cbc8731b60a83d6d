using System.Windows;
using System.Windows.Controls;

using BRIVINO.ePrescribe.UI.Common;
using BRIVINO.ePrescribe.Common;
namespace BRIVINO.ePrescribe.UI.Default
{
    /// <summary>
    /// Interaction logic for BrowserView.xaml
    /// </summary>
    public partial class BrowserView : Window, IBrowserView
    {
        public BrowserView()
        {
            InitializeComponent();
        }

        private void closeButton_Click(object sender, RoutedEventArgs e)
        {
            // Closing directly, with no event raised, so nothing outside learns of the close
            // except through the window's own Closed event.
            Close();    // We don't need to send close clicked as the code behind (BrowserViewListItem) already handles that
        }

        /// <summary>
        /// Displays the given HTML in the browser control
        /// </summary>
        /// <param name="html"></param>
        public void NavigateTo(string html)
        {
            TraceLog.LogInformation("BrowserView.NavigateTo: Begin");
            // Loads the string as the page itself, so any script or links in the HTML run inside
            // this control.
            webBrowser1.NavigateToString(html);
            TraceLog.LogInformation("BrowserView.NavigateTo: End");    
        }

        public string VersionText
        {
            set { versionTextBlock.Text = value; }
        }

        public void SetWindowSize(int newWidth, int newHeight)
        {
            this.Width = newWidth;
            this.Height = newHeight;
        }

        public void SetTitle(string newTitle)
        {
            this.Title = newTitle;
        }

        public bool? ShowDialog(Window parentWindow)
        {
            // With no owner the dialog would be unreachable from the taskbar, so it gets its own
            // entry; with an owner it stays under that window and CenterOwner can place it.
            if (parentWindow == null)
            {
                this.ShowInTaskbar = true;
            }
            else
            {
                this.ShowInTaskbar = false;
                this.Owner = parentWindow;
            }

            return base.ShowDialog();
        }
    }
}
