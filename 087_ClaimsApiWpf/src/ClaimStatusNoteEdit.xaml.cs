/*
 * Shows a modal note editor over a ClaimStatusNoteEditorViewModel and reports through its return
 * value whether the user confirmed. View assigns the model and DataContext, then returns
 * ShowDialog's result; OK saves through the model and sets DialogResult to true, and closing asks
 * for confirmation while the model reports unsaved changes.
 */
using System.ComponentModel;
using System.Windows;

using ClaimsApi.Business;
using ClaimsApi.Business_Interfaces;

using Rallato.Common.WinInvoke;

namespace ClaimsApi.Wpf {
    /// <summary>
    /// Interaction logic for ClaimStatusNoteEditor.xaml
    /// </summary>
    public partial class ClaimStatusNoteEdit : Window, IClaimStatusNoteEditorView {

        private ClaimStatusNoteEditorViewModel viewModel { get; set; }
        /// <summary>
        /// Reads through the view model, so it throws if read before View has assigned one.
        /// </summary>
        public string Note { get { return this.viewModel.Note; } }

        public ClaimStatusNoteEdit()
        {
            this.InitializeComponent();
            this.SetParentWindowSoThatStartupLocationCenterOwnerWillWork();
        }

        public bool? View(ClaimStatusNoteEditorViewModel viewModel)
        {
            this.viewModel = viewModel;
            this.Bind();
            // True only when OkBtn_Click set DialogResult; closing any other way yields false.
            return this.ShowDialog();
        }

        private void Bind()
        {
            this.DataContext = this.viewModel;
        }

        private void OkBtn_Click(object sender, RoutedEventArgs e)
        {
            var vm = this.viewModel;
            vm.SaveNote();
            // Closing still runs after this, so the unsaved-changes prompt appears if
            // NoteHasChanged stays true after SaveNote.
            this.DialogResult = true;
            this.Close();
        }

        private void SetParentWindowSoThatStartupLocationCenterOwnerWillWork()
        {
            var mainWindowHandle = User32.GetActiveWindow();
            var interopHelper = new System.Windows.Interop.WindowInteropHelper(this);
            interopHelper.Owner = mainWindowHandle;
        }

        private void Window_Closing(object sender, CancelEventArgs e) {
            var vm = this.viewModel;
            if (vm != null) {
                if (vm.NoteHasChanged) {
                    if (MessageBox.Show("You have unsaved changes. Do you wish to close anyway?",
                        "Warning", MessageBoxButton.YesNo) == MessageBoxResult.No) {
                        e.Cancel = true;
                    }
                }
            }
        }
    }
}
