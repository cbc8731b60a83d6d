/*
 * Shows the result of a claims submission in a modal window over a
 * DisplaySubmitClaimsResponseViewModel. Show binds the model, sets the owner window, retitles the
 * window for a success result and blocks until the window closes.
 */
namespace ClaimsApi.Wpf {
    using System;
    using System.Windows;

    using ClaimsApi.Business;
    using ClaimsApi.Business_Interfaces;

    using Rallato.Common.WinInvoke;

    /// <summary>
    /// Interaction logic for DisplaySubmitClaimsResponseShortView.xaml
    /// </summary>
    public partial class DisplaySubmitClaimsResponseShortView : Window, IDisplaySubmitClaimsResponseShortView {

        private DisplaySubmitClaimsResponseViewModel ViewModel { get; set; }
        public DisplaySubmitClaimsResponseShortView() {

            this.InitializeComponent();
        }

        public void Show(DisplaySubmitClaimsResponseViewModel viewModel) {
            this.ViewModel = viewModel;
            this.DataContext = this.ViewModel;
            // Set here, just before ShowDialog rather than in the constructor, so the owner
            // reflects the active window at display time.
            this.SetParentWindowSoThatStartupLocationCenterOwnerWillWork();
            if (viewModel.ImageType == ImageType.Success) {
                this.Title = "Success";
            }
            ShowDialog();
        }

        private void SetParentWindowSoThatStartupLocationCenterOwnerWillWork() {
            var mainWindowHandle = User32.GetActiveWindow();
            if (mainWindowHandle == IntPtr.Zero)
            {
                // GetActiveWindow gives zero when the calling thread has no active window; the
                // foreground window is used instead as the window to center over.
                mainWindowHandle = User32.GetForegroundWindow();
            }

            var interopHelper = new System.Windows.Interop.WindowInteropHelper(this);
            interopHelper.Owner = mainWindowHandle;

        }
        private void CloseBtn_Click(object sender, RoutedEventArgs e) {
            this.Close();
        }
    }
}
