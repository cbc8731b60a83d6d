/*
 * Hosts a modal window over a ClaimStatusListViewModel. View stores the model, makes it the
 * DataContext and copies its invalid sent dates into the date picker's blackout list before
 * blocking in ShowDialog. Button handlers pass edit, delete, save and partial-paid actions
 * straight to the model, while the cancel handler clears the pending new-status fields itself. The
 * model's isInitial flag is cleared on first render and again after the dialog returns, and
 * closing waits on a prompt while AddNote holds text.
 */
namespace ClaimsApi.Wpf
{
    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using System.Windows;
    using System.Windows.Controls;

    using ClaimsApi.Business;
    using ClaimsApi.Business_Interfaces;

    using Rallato.Common.WinInvoke;

    /// <summary>
    /// Interaction logic for ClaimStatusList.xaml
    /// </summary>
    public partial class ClaimStatusList : Window, IClaimStatusListView
    {
        [DllImport("user32.dll")]
        private static extern int GetWindowLong(IntPtr hWnd, int nIndex);
        [DllImport("user32.dll")]
        private static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        /// <summary>
        /// Null until View runs; only Window_Closing checks for null, the other handlers rely on
        /// View having assigned it before ShowDialog.
        /// </summary>
        private ClaimStatusListViewModel viewModel { get; set; }

        public ClaimStatusList()
        {
            this.InitializeComponent();
            // Runs in the constructor, before any Show call, so the owner handle is already in
            // place when the window positions itself with CenterOwner.
            this.SetParentWindowSoThatStartupLocationCenterOwnerWillWork();
        }

        public void View(ClaimStatusListViewModel claimStatusListViewModel)
        {
            this.viewModel = claimStatusListViewModel;
            this.DataContext = claimStatusListViewModel;
            this.BindBlackoutDates();
            this.ShowDialog();
            this.viewModel.isInitial = false;
        }

        private void BindBlackoutDates()
        {
            foreach (var blackoutDate in this.viewModel.BlackoutAllInvalidSentDates)
            {
                this.SentDatePicker.BlackoutDates.Add(blackoutDate);
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void EditBtn_Click(object sender, RoutedEventArgs e)
        {
            var vm = this.viewModel;
            vm.EditClaimStatusNote();
        }

        private void DeleteBtn_Click(object sender, RoutedEventArgs e)
        {
            var vm = this.viewModel;
            vm.DeleteClaimStatusAndNote();
        }

        private void CancelNewNoteBtn_Click(object sender, RoutedEventArgs e)
        {
            var vm = this.viewModel;
            // Clearing AddNote here also stops Window_Closing from prompting about an unsaved
            // note.
            vm.AddNewStatus = ManualClaimStatus.Unpicked;
            vm.AddNote = string.Empty;
            vm.AddNewProvider = string.Empty;
        }

        private void SaveNewNoteBtn_Click(object sender, RoutedEventArgs e)
        {
            var vm = this.viewModel;
            vm.SaveNewNote();
        }

        private void SavePartialPaidCheckChange(object sender, RoutedEventArgs e) {
            // IsChecked is a nullable bool; Convert.ToBoolean turns a null (indeterminate) state
            // into false, so only a ticked box passes true.
            bool isChecked = Convert.ToBoolean(((CheckBox)sender).IsChecked);
            this.viewModel.SavePartialPaidCheckChange(isChecked);
        }

        private void SetParentWindowSoThatStartupLocationCenterOwnerWillWork()
        {
            var mainWindowHandle = User32.GetActiveWindow();
            var interopHelper = new System.Windows.Interop.WindowInteropHelper(this);
            interopHelper.Owner = mainWindowHandle;
        }

        private void Window_ContentRendered(object sender, EventArgs e)
        {
            var vm = this.viewModel;
            vm.isInitial = false;
        }

        private void Window_SourceInitialized(object sender, EventArgs e)
        {
            var helper = new System.Windows.Interop.WindowInteropHelper((Window)sender);
            var style = GetWindowLong(helper.Handle, -16);
            // Reads the style value at index -16, clears the 0x00010000 and 0x00020000 bits and
            // writes it back; in SourceInitialized the native handle exists but the window is not
            // yet shown.
            SetWindowLong(helper.Handle, -16, style & ~0x00010000 & ~0x00020000);
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            var vm = this.viewModel;
            // Any non-empty AddNote, even a single space, triggers the prompt; answering No sets
            // Cancel and the window stays open.
            if (vm != null && !string.IsNullOrEmpty(vm.AddNote))
            {
                if (MessageBox.Show(
                    "You have an unsaved new note. Discard the note and close?",
                    "Warning",
                    MessageBoxButton.YesNo) == MessageBoxResult.No)
                {
                    e.Cancel = true;
                }
            }
        }
    }
}
