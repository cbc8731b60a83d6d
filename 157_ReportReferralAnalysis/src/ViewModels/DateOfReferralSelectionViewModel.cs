/*
 * Date range selector for the referral dates. It is tied to the theme by the four property names
 * passed to the base, which must match the ReportTheme properties of the same names. It gives each
 * future-date validation rule this project's message text.
 */
#region Using Statements

using System.Linq;
using Rallato.Common.Helpers;
using Report.Common.Services.NonGeneric;
using Report.Common.ValidationRules;
using Report.ReferralAnalysis.Properties;

#endregion

namespace Report.ReferralAnalysis.ViewModels
{
    public class DateOfReferralSelectionViewModel : Common.ViewModels.DateRangeSelectionViewModel
    {
        #region Constructor

        public DateOfReferralSelectionViewModel(IFilterThemeService themeService)
            : base(themeService, "ReferralStartDate", "ReferralEndDate", "ReferralUseManualRange", "ReferralDateRange")
        {
            UpdateDateFutureValidationRuleMessage();
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// The message is applied again after the base toggle, so rules present at that point also
        /// carry this project's text.
        /// </summary>
        protected override void ToggleAllowFutureDate(bool isAllowed)
        {
            base.ToggleAllowFutureDate(isAllowed);

            UpdateDateFutureValidationRuleMessage();
        }

        /// <summary>
        /// Flattens every rule list in ValidationRules and sets ErrorMessage only on
        /// DateFutureValidationRule instances; other rules keep their messages.
        /// </summary>
        protected override void UpdateDateFutureValidationRuleMessage()
        {
            ValidationRules.SelectMany(r => r.Value).OfType<DateFutureValidationRule>()
                           .ForEach(r => { r.ErrorMessage = Resources.DateFutureValidationMessage; });
        }

        #endregion
    }
}
