/*
 * Includes section of the provider aging filter. It holds patient range, transactions-by and aging
 * date sub-view models, plus four flags marked as theme properties. HasErrors combines this
 * model's own errors with those of the nested view models. When a nested model reports a HasErrors
 * change, this model raises its own HasErrors so bindings re-read the combined value. ApplyTheme
 * runs last in the constructor.
 */
using System.ComponentModel;
using System.Linq;
using Rallato.Controls.WPF.MVVM;
using Report.Common.Services;
using Report.Common.Services.NonGeneric;
using Report.Common.ViewModels;
using Report.Common.ViewModels.NonGeneric;

namespace Report.ProviderAging.ViewModels
{
    public class IncludesViewModel : SettingsSelectionBaseViewModel
    {
        #region Fields

        private PatientRangeSelectionViewModel _patientRangeSelectionData;
        private bool _isGuarantorNoteIncluded;
        private bool _isDataFileGenerationRequired;
        private bool _isGroupingByProviderEnabled;
        private bool _areBalancesIncludedByPatient;
        private TransactionsByViewModel _transactionsData;
        /// <summary>
        /// Typed as the base DateSelectionViewModel, although the constructor supplies the aging
        /// variant.
        /// </summary>
        private DateSelectionViewModel _dateSeleectionData;

        #endregion //Fields
        #region Ctor

        public IncludesViewModel(IFilterThemeService filterThemeService, PatientRangeSelectionViewModel patientRangeSelectionViewModel, TransactionsByViewModel transactionsByViewModel,
                                 AgingDateSelectionViewModel dateSelectionViewModel)
            : base(filterThemeService)
        {
            PatientRangeSelectionData = patientRangeSelectionViewModel;
            TransactionsData = transactionsByViewModel;
            DateSeleectionData = dateSelectionViewModel;
            // Runs only after all three sub-models are assigned.
            ApplyTheme();
        }

        #endregion //Ctor

        #region Overridden methods

        public override bool HasErrors
        {
            // True when this model's own flag is set or any nested view model reports errors; the
            // nested part is re-evaluated on every read.
            get { return base.HasErrors || NestedViewModels.Any(vm => vm.HasErrors); }
            // The setter writes only this model's own flag; nested errors are never stored here.
            protected set { base.HasErrors = value; }
        }

        #endregion //Overridden methods

        #region Properties

        public PatientRangeSelectionViewModel PatientRangeSelectionData
        {
            get { return _patientRangeSelectionData; }
            set { SetValue(ref _patientRangeSelectionData, value); }
        }

        public TransactionsByViewModel TransactionsData
        {
            get { return _transactionsData; }
            set { SetValue(ref _transactionsData, value); }
        }

        public DateSelectionViewModel DateSeleectionData
        {
            get { return _dateSeleectionData; }
            set { SetValue(ref _dateSeleectionData, value); }
        }

        /// <summary>
        /// This flag and the three below carry ThemeProperty, while the three sub-view-model
        /// properties do not.
        /// </summary>
        [ThemeProperty]
        public bool IsGuarantorNoteIncluded
        {
            get { return _isGuarantorNoteIncluded; }
            set { SetValue(ref _isGuarantorNoteIncluded, value); }
        }

        [ThemeProperty]
        public bool IsDataFileGenerationRequired
        {
            get { return _isDataFileGenerationRequired; }
            set { SetValue(ref _isDataFileGenerationRequired, value); }
        }

        [ThemeProperty]
        public bool IsGroupingByProviderEnabled
        {
            get { return _isGroupingByProviderEnabled; }
            set { SetValue(ref _isGroupingByProviderEnabled, value); }
        }

        [ThemeProperty]
        public bool AreBalancesIncludedByPatient
        {
            get { return _areBalancesIncludedByPatient; }
            set { SetValue(ref _areBalancesIncludedByPatient, value); }
        }

        #endregion //Properties

        #region Nested view models

        /// <summary>
        /// The base handler runs first, then a nested HasErrors change is raised again as this
        /// model's HasErrors, since the getter depends on nested errors.
        /// </summary>
        protected override void OnNestedViewModelPropertyChanged(INotifyPropertyChanged viewModel, string propertyName)
        {
            base.OnNestedViewModelPropertyChanged(viewModel, propertyName);
            // Other nested property names pass only through the base handler.
            if (propertyName == "HasErrors")
            {
                OnPropertyChanged("HasErrors");
            }
        }

        #endregion //Nested view models
    }
}
