/*
 * Runs the pre-submission check as a modal dialog over a ValidateClaimsViewModel and returns the
 * model's validated claims to the caller. View binds the model, copies its claims into a local
 * collection and waits in ShowDialog. Only the submit path sets DialogResult to true; any other
 * close marks every claim as not to be sent before the list is returned. Submit requires at least
 * one selected claim and, when a selected claim was rejected by validation, a Yes to the warning.
 */
namespace ClaimsApi.Wpf {
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Text.RegularExpressions;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    using ClaimsApi.Business;
    using ClaimsApi.Business_Interfaces;
    using ClaimsApi.Dto;

    using Rallato.Common.WinInvoke;

    /// <summary>
    /// Interaction logic for PreSubmissionView.xaml
    /// </summary>
    public partial class PreSubmissionView : Window, IValidateClaimsView {

        private const string ValidColor = "#4780c1";
        private const string InvalidColor = "#f05252";
        private ValidateClaimsViewModel viewModel { get; set; }
        private int[] lastListViewItemMargins { get; } = new int[] { 30, 0 };
        /// <summary>
        /// Starts empty and is filled by BindClaimsList with the model's claims.
        /// </summary>
        private ObservableCollection<ValidatePelneroClaim> claimsList { get; set; } = new ObservableCollection<ValidatePelneroClaim>();

        public PreSubmissionView() {

            InitializeComponent();
            this.ShowInTaskbar = false;
            this.SetParentWindowSoThatStartupLocationCenterOwnerWillWork();
        }

        private void SetParentWindowSoThatStartupLocationCenterOwnerWillWork() {
            var mainWindowHandle = User32.GetActiveWindow();
            var interopHelper = new System.Windows.Interop.WindowInteropHelper(this);
            interopHelper.Owner = mainWindowHandle;
        }

        public List<ValidatedClaim> View(ValidateClaimsViewModel validateClaimsViewModel) {
            this.viewModel = validateClaimsViewModel;
            Bind();

            var result = this.ShowDialog();
            // A null or false result counts as cancel: closing with the window frame leaves
            // DialogResult unset, ShowDialog returns false and every claim is set not to send.
            if (!(result ?? false)) {
                this.viewModel.SetAllClaimsToNotSend();
            }

            return this.viewModel.GetValidatedClaims();
        }

        public void Bind()
        {
            this.DataContext = this.viewModel;
            this.BindClaimsList();
        }

        private void BindClaimsList() {
            // A null claim collection leaves claimsList empty; items are appended, so a second
            // Bind would add them again.
            if ( this.viewModel.ValidatePelneroClaims != null ) {
                foreach ( var item in this.viewModel.ValidatePelneroClaims ) {
                    this.claimsList.Add(item);
                }
            }
        }
        private void CancelButton_Click(object sender, RoutedEventArgs e){
            this.DialogResult = false;
            this.Close();
        }

        private void SubmitSelectedButton_Click(object sender, RoutedEventArgs e) {
            var vm = this.viewModel;
            if (!vm.HasSelectedClaims) {
                MessageBox.Show("You must select at least one claim for transmission", "Pelnero Dental Systems",
                    MessageBoxButton.OK, MessageBoxImage.Stop);
                return;
            }

            if (vm.HasSelectedRejectedClaims &&
                MessageBox.Show("You have selected one or more claims for electronic transmission that have been REJECTED by validation. It is likely they will also be rejected by the payer. Are you sure you want to send these claims?",
                    "Pelnero Dental Systems", MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.No) {
                return;
            }

            // Setting DialogResult true is what lets View skip SetAllClaimsToNotSend.
            this.DialogResult = true;
            Close();
        }

        private void PatientBirthDatePicker_PreviewTextInput(object sender, TextCompositionEventArgs e) {
            DatePicker dp = (DatePicker)sender;
            // Once the text passes 10 characters this returns without setting Handled, so the
            // character filter no longer applies.
            if (dp.Text.Length > 10)
                return;
            // Matches any character other than a digit or slash; for input "a" Handled becomes
            // true and the character is dropped, while "5" or "/" pass through.
            Regex regex = new Regex("[^0-9/]");

            e.Handled = regex.IsMatch(e.Text);
        }

        private void CheckBoxProcessClaim_Checked(object sender, RoutedEventArgs e) {
            this.viewModel.Notify_Check_Changed();
        }

        private void ShowJsonButton_Click(object sender, RoutedEventArgs e) {
            this.viewModel.ShowJson();
        }
    }
}
