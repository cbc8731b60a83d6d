/*
 * A wizard page that asks whether a provider's balances move to a replacement provider. When an
 * InactivateProviderViewModel arrives as DataContext, the page subscribes to its PropertyChanged,
 * sets AllocateBalancePage.IsEnabled from ShouldTransferBalances, binds the controls to that flag
 * and fills every label from resource format strings. Later property changes refresh only the
 * texts that depend on the changed property.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Rallato.Common.MVPCore;
using Rallato.Controls.Core.Panels.Wizard;
using Rallato.Office.API.InactivateProvider.Wizard.ViewModels;
using Rallato.Office.API.Properties;

namespace Rallato.Office.API.InactivateProvider.Wizard.Views {
    public partial class ProviderBalanceCheckView : WizardPageUserControl, IWizardPageView {
        private InactivateProviderViewModel _viewModel;
        private BindingSource _viewModelBindingSource;

        public ProviderBalanceCheckView() {
            InitializeComponent();
        }

        /// <summary>
        /// These attributes let the linked page be chosen in the designer property grid and written
        /// into designer code.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        public WizardPage AllocateBalancePage { get; set; }

        /// <summary>
        /// Any other DataContext type leaves _viewModel null, and the existing bindings and texts
        /// stay as they were.
        /// </summary>
        protected override void OnDataContextChanged(object oldValue, object newValue) {
            _viewModel = DataContext as InactivateProviderViewModel;

            if (_viewModel != null) {
                _viewModel.PropertyChanged += OnViewModelPropertyChanged;
                UpdateAllocateBalancesPageState();

                InitializeBindings();
                InitializeView();
            }
        }

        /// <summary>
        /// nameof yields plain strings such as "Provider" at compile time, so these checks never
        /// read _viewModel.
        /// </summary>
        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e) {
            if (e.PropertyName == nameof(_viewModel.Provider)) {
                InitializeeFooterLabel();
            }

            if (e.PropertyName == nameof(_viewModel.Provider) || e.PropertyName == nameof(_viewModel.NumberOfPatientsWithBalances)) {
                InitializeeHeaderLabel();
            }

            if (e.PropertyName == nameof(_viewModel.Provider) || e.PropertyName == nameof(_viewModel.ReplacementProvider)) {
                InitializeTransferButtonsSection();
            }

            if (e.PropertyName == nameof(_viewModel.ShouldTransferBalances)) {
                UpdateAllocateBalancesPageState();
            }
        }

        /// <summary>
        /// AllocateBalancePage may be unset; the page state then simply follows later
        /// ShouldTransferBalances changes once both are present.
        /// </summary>
        private void UpdateAllocateBalancesPageState() {
            if (AllocateBalancePage != null && _viewModel != null) {
                AllocateBalancePage.IsEnabled = _viewModel.ShouldTransferBalances;
            }
        }

        private void InitializeView() {
            InitializeeHeaderLabel();
            InitializeTransferButtonsSection();
            InitializeeFooterLabel();
        }

        /// <summary>
        /// Unlike the radio texts, this reads Provider.Id without a null check, so Provider must be
        /// set before it runs.
        /// </summary>
        private void InitializeeHeaderLabel() {
            _headerLabel.Text = string.Format(Resources.InactivateProviderBalanceCheckHeaderText
                                            , _viewModel.Provider.Id
                                            , _viewModel.NumberOfPatientsWithBalances);
        }

        private void InitializeeFooterLabel() {
            _footerLabel.Text = string.Format(Resources.InactivateProviderBalanceCheckFooterText, _viewModel.Provider.Id);
        }

        /// <summary>
        /// Provider?.Id can be null, and string.Format renders a null argument as empty text, so
        /// this section works before a provider is chosen.
        /// </summary>
        private void InitializeTransferButtonsSection() {
            _transferRadioButton.Text = string.Format(Resources.InactivateProviderBalanceCheckTransferRadioText
                                                    , _viewModel.Provider?.Id
                                                    , _viewModel.ReplacementProvider);
            _transferSubLabel.Text = string.Format(Resources.InactivateProviderBalanceCheckTransferSubText
                                                 , _viewModel.Provider?.Id
                                                 , _viewModel.ReplacementProvider);
            _doNotTransferRadioButton.Text = string.Format(Resources.InactivateProviderBalanceCheckDoNotTransferRadioText
                                                         , _viewModel.Provider?.Id
                                                         , _viewModel.ReplacementProvider);
            _doNotTransferSubLabel.Text = string.Format(Resources.InactivateProviderBalanceCheckDoNotTransferSubText
                                                      , _viewModel.Provider?.Id
                                                      , _viewModel.ReplacementProvider);
        }

        /// <summary>
        /// A null dataMember binds the BindingSource to the view model object itself.
        /// </summary>
        private void InitializeBindings() {
            _viewModelBindingSource = new BindingSource(_viewModel, null);

            // Clearing first lets a second DataContext rebind; adding a second binding to the same
            // property throws.
            _transferRadioButton.DataBindings.Clear();
            // Only the transfer radio is bound. Both radios share a parent, so checking "do not
            // transfer" unchecks this one, which writes false back at once.
            _transferRadioButton.DataBindings.Add(nameof(_transferRadioButton.Checked)
                                                , _viewModelBindingSource
                                                , nameof(_viewModel.ShouldTransferBalances)
                                                , false
                                                , DataSourceUpdateMode.OnPropertyChanged);

            _footerLabel.DataBindings.Clear();
            // This binding uses the default update mode, so the footer shows only while transfer
            // is selected.
            _footerLabel.DataBindings.Add(nameof(_footerLabel.Visible)
                                        , _viewModelBindingSource
                                        , nameof(_viewModel.ShouldTransferBalances));
        }
    }
}
