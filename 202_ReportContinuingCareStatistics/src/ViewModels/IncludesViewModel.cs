/*
 * Holds the filter's include options: three report sections, each with a chart toggle, plus the
 * number of months to show in the due-by-month section. Each section setter recomputes a flag that
 * is true when no section is chosen, and a validation rule rejects true, so at least one section
 * must stay selected. The selected continuing-care type count is pushed in from the filter view
 * model.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using Report.Common.Services;
using Report.ContinuingCareStatistics.Models;
using Report.Common.ViewModels;
using Report.Common.ViewModels.NonGeneric;
using Report.Common.Services.NonGeneric;
using Report.Common.ValidationRules;

namespace Report.ContinuingCareStatistics.ViewModels
{
    public class IncludesViewModel : SettingsSelectionBaseViewModel
    {
        #region Fields




        /// <summary>
        /// The three section flags, this one, _areCCDueByMonthIncluded and _isCCComparisonIncluded,
        /// are the only inputs to the all-unselected flag; the chart flags do not affect it.
        /// </summary>
        private bool _areGeneralStatisticsIncluded;
        
        private bool _areGeneralStatisticsChartsIncluded;
        
        private bool _areCCDueByMonthIncluded;

        private bool _areCCDueByMonthChartsIncluded;

        private int? _ccDueByMonthNumber;

        private bool _isCCComparisonIncluded;

        private bool _areCCComparisonChartsIncluded;

        /// <summary>
        /// Set by the filter view model whenever the continuing-care selection count changes.
        /// </summary>
        private int _ccTypesSelectedCount;

        /// <summary>
        /// Backs IsAllOptionsUnselected; true means none of the three sections is included.
        /// </summary>
        private bool _isAllOptionsSelected;
        #endregion

        #region Constructors

        public IncludesViewModel(IFilterThemeService filterThemeService)
            : base(filterThemeService)
        {
            // The month count must be present and between 1 and 12 inclusive, so 0, 13 and an
            // empty value all fail.
            ValidationRules.Add("CCDueByMonthNumber", new List<ValidationRule>
            {
                new NumberMinValueValidationRule(1),
                new NumberMaxValueValidationRule(12),
                new EmptyIsNotAllowedValidationRule()
            });

            // Rejects the state where all three sections are off.
            ValidationRules.Add("IsAllOptionsUnselected", new List<ValidationRule>
            {
                new TrueIsNotAllowedValidationRule(), 
            });

            // Called after the rules are registered, so any setters it runs go through them.
            ApplyTheme();
        }

        #endregion


        #region Properties

        [ThemeProperty]
        public bool AreGeneralStatisticsIncluded
        {
            get => _areGeneralStatisticsIncluded;
            set
            {
                SetValue(ref _areGeneralStatisticsIncluded, value);
                UpdateIsAllOptionsSelected();
            }
        }

        [ThemeProperty]
        public bool AreGeneralStatisticsChartsIncluded
        {
            get => _areGeneralStatisticsChartsIncluded;
            set => SetValue(ref _areGeneralStatisticsChartsIncluded, value);
        }

        [ThemeProperty]
        public bool AreCCDueByMonthIncluded
        {
            get => _areCCDueByMonthIncluded;
            set
            {
                SetValue(ref _areCCDueByMonthIncluded, value);
                // The month-count rules are switched with this flag, and ReSetProperty is called
                // on that property so its state reflects the change.
                ToggleValidationRules("CCDueByMonthNumber", value);
                ReSetProperty("CCDueByMonthNumber");
                UpdateIsAllOptionsSelected();
            }
        }

        [ThemeProperty]
        public bool AreCCDueByMonthChartsIncluded
        {
            get => _areCCDueByMonthChartsIncluded;
            set => SetValue(ref _areCCDueByMonthChartsIncluded, value);
        }

        [ThemeProperty]
        public int? CCDueByMonthNumber
        {
            get { return _ccDueByMonthNumber; }
            set { SetValue(ref _ccDueByMonthNumber, value); }
        }

        [ThemeProperty]
        public bool IsCCComparisonIncluded
        {
            get => _isCCComparisonIncluded;
            set
            {
                SetValue(ref _isCCComparisonIncluded, value);
                UpdateIsAllOptionsSelected();
            }
        }

        [ThemeProperty]
        public bool AreCCComparisonChartsIncluded
        {
            get => _areCCComparisonChartsIncluded;
            set => SetValue(ref _areCCComparisonChartsIncluded, value);
        }
        public int CCTypesSelectedCount
        {
            get { return _ccTypesSelectedCount; }
            set { SetValue(ref _ccTypesSelectedCount, value); }
        }

        /// <summary>
        /// Starts false, and is recomputed only when one of the three section setters runs.
        /// </summary>
        public bool IsAllOptionsUnselected
        {
            get { return _isAllOptionsSelected; }
            set { SetValue(ref _isAllOptionsSelected, value); }
        }

        /// <summary>
        /// With all three sections false the result is true and the validation rule flags it.
        /// Turning any one section on makes it false.
        /// </summary>
        private void UpdateIsAllOptionsSelected()
        {
            IsAllOptionsUnselected = !AreGeneralStatisticsIncluded && !AreCCDueByMonthIncluded && !IsCCComparisonIncluded;
        }
        #endregion
    }
}
