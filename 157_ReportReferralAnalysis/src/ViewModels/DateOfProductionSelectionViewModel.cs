/*
 * Production-date range picker for the filter screen. It passes its own setting keys to the shared
 * date-range base and adds a procedure-versus-entry date flag. Whenever the future-date option is
 * toggled, and once at construction, it rewrites the message on every future-date validation rule
 * to this report's text.
 */
using System.Linq;
using System.Windows.Controls;
using Rallato.Common.Helpers;
using Report.Common.Services;
using Report.Common.Services.NonGeneric;
using Report.Common.ValidationRules;
using Report.Common.ViewModels;

namespace Report.ReferralAnalysis.ViewModels
{
    public class DateOfProductionSelectionViewModel : DateRangeSelectionViewModel
    {
        #region Fields
        private bool _useProcedureDate;
        #endregion

        #region Constructor
        public DateOfProductionSelectionViewModel(IFilterThemeService themeService) 
            : base(themeService, "ProductionStartDate", "ProductionEndDate", "ProductionUseManualRange", "ProductionDateRange")
        {
            // Runs once at construction so the rules start with this report's message.
            UpdateDateFutureValidationRuleMessage();
        }
        #endregion

        #region Protected
        protected override void ToggleAllowFutureDate(bool isAllowed)
        {
            base.ToggleAllowFutureDate(isAllowed);
            // Runs after the base toggle so the report's message is applied last.
            UpdateDateFutureValidationRuleMessage();
        }
        protected override void UpdateDateFutureValidationRuleMessage()
        {
            ValidationRules
                .SelectMany(r => r.Value)
                .OfType<DateFutureValidationRule>()
                .ForEach(r =>
                {
                    r.ErrorMessage = Properties.Resources.DateFutureValidationMessage;
                });
        }

        #endregion

        #region Properties
        /// <summary>
        /// The flag is marked as a theme property, and SetValue stores it.
        /// </summary>
        [ThemeProperty]
        public bool UseProcedureDate
        {
            get => _useProcedureDate;
            set => SetValue(ref _useProcedureDate, value);
        }
        #endregion
    }
}
