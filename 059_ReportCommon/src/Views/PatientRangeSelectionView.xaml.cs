/*
 * Code-behind for a patient or guarantor range picker with start and end text boxes. When the data
 * context changes, IsGuarantorSelection is copied into the PatientRangeSelectionViewModel. Later
 * changes are pushed to the view model and also clear both range boxes. The two select commands
 * open the shared patient search form in patient or guarantor flavor. They write the chosen name
 * into the matching box and push it through that box's binding. IsManualSearch, from the base
 * view, stays true while the search runs.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Rallato.POAssist;
using Rallato.Shared.Forms;
using Report.Common.ReportBase.Formatters;
using Report.Common.ViewModels;

namespace Report.Common.Views
{
    public partial class PatientRangeSelectionView : RangeSelectionBaseView
    {
        /// <summary>
        /// Defaults to false, which selects patients. The callback keeps the view model in step.
        /// </summary>
        public static readonly DependencyProperty IsGuarantorSelectionProperty =
            DependencyProperty.Register("IsGuarantorSelection",
                typeof (bool),
                typeof (PatientRangeSelectionView),
                new PropertyMetadata(false, OnGuarantorSelectionValueChanged));

        public PatientRangeSelectionView()
        {
            InitializeComponent();

            DataContextChanged += OnDataContextChanged;
        }

        public bool IsGuarantorSelection
        {
            get { return (bool) GetValue(IsGuarantorSelectionProperty); }
            set { SetValue(IsGuarantorSelectionProperty, value); }
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var viewModel = DataContext as PatientRangeSelectionViewModel;
            if (viewModel != null)
            {
                // This only copies the flag and leaves both range boxes as they are.
                viewModel.IsGuarantorSelection = IsGuarantorSelection;
            }
        }

        private static void OnGuarantorSelectionValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var patientRangeView = d as PatientRangeSelectionView;
            if (patientRangeView != null)
            {
                var viewModel = patientRangeView.DataContext as PatientRangeSelectionViewModel;
                if (viewModel != null)
                {
                    bool value;
                    // The type check guards the cast; a non-bool value is ignored.
                    if (e.NewValue is bool)
                    {
                        value = (bool) e.NewValue;
                        // The boxes are cleared only when the view model's value actually differs.
                        // For example, if the view model is already true and the property is set
                        // to true, nothing is cleared.
                        if (viewModel.IsGuarantorSelection != value)
                        {
                            viewModel.IsGuarantorSelection = value;
                            // Both names are emptied and pushed to the source whenever the mode
                            // switches.
                            patientRangeView.ClearPatientsRange();
                        }
                    }
                }
            }
        }

        private void OnSelectStartPatient(object sender, ExecutedRoutedEventArgs e)
        {
            SelectPatient(RangeStartTextBox);
        }

        private void OnSelectEndPatient(object sender, ExecutedRoutedEventArgs e)
        {
            SelectPatient(RangeEndTextBox);
        }

        private void SelectPatient(TextBox textBox)
        {
            try
            {
                // Set before the form opens and reset in finally, so the flag returns to false
                // even if the launch throws.
                IsManualSearch = true;

                Patient patient = null;
                var cancelled = false;

                var flavor = IsGuarantorSelection ? SelectPatientForm.SelectPatientFormFlavor.FlavorGuarantor : SelectPatientForm.SelectPatientFormFlavor.FlavorPatient;

                // patient stays null when nothing is chosen, and the box then keeps its text.
                SelectPatientForm.Launch(ref patient, ref cancelled, string.Empty, flavor, Rallato.Common.EPelneroModule.Office);

                if (patient != null)
                {
                    // The formatter gets first, last and middle names in that order, and the
                    // pattern "L, F M" decides the layout.
                    textBox.Text = new NameStringFormatter("L, F M").Format(patient.FirstName, patient.LastName, patient.MiddleName);
                    // Setting Text from code does not reliably reach the source, because
                    // TextBox.Text updates on LostFocus by default. The explicit UpdateSource
                    // pushes it to the view model right away.
                    var expression = textBox.GetBindingExpression(TextBox.TextProperty);
                    if (expression == null)
                    {
                        // A box with no binding just shows the name.
                        return;
                    }

                    expression.UpdateSource();
                }
            }
            finally
            {
                IsManualSearch = false;
            }
        }

        private void ClearPatientsRange()
        {
            RangeStartTextBox.Text = string.Empty;
            // Each box is pushed right after it is cleared. ?. skips a box that has no binding.
            RangeStartTextBox.GetBindingExpression(TextBox.TextProperty)?.UpdateSource();
            RangeEndTextBox.Text = string.Empty;
            RangeEndTextBox.GetBindingExpression(TextBox.TextProperty)?.UpdateSource();
        }
    }
}
