/*
 * Filter section with two toggles, ItemizeClaims and IncludeClaimTransactions. Both are loaded
 * from the current theme in the constructor and again whenever a theme is applied. FilterViewModel
 * copies both into the options snapshot.
 */
using Report.Common.Services;
using Report.Common.Services.NonGeneric;
using Report.Common.ViewModels;
using Report.InsuranceTransactionAnalysis.Models;
using Report.InsuranceTransactionAnalysis.Properties;
using Rallato.Common.Interfaces.Settings;

namespace Report.InsuranceTransactionAnalysis.ViewModels
{
    public partial class ItemizeClaimsViewModel : SettingsSelectionBaseViewModel<IReportTheme>
    {
        private bool _itemizeClaims;
        private bool _includeClaimTransactions;

        public ItemizeClaimsViewModel(IFilterThemeService<IThemeEngineTheme> themeService)
            : base((IFilterThemeService)themeService)
        {
            ApplyTheme();
        }

        public bool ItemizeClaims
        {
            get { return _itemizeClaims; }
            // The write-back delegate routes through this property, so any value set that way
            // raises the same notification.
            set { SetValue(ref _itemizeClaims, value, "ItemizeClaims", v => ItemizeClaims = v); }
        }

        public bool IncludeClaimTransactions
        {
            get { return _includeClaimTransactions; }
            set { SetValue(ref _includeClaimTransactions, value, "IncludeClaimTransactions", v => IncludeClaimTransactions = v); }
        }

        protected override void ApplyThemeAction(IReportTheme theme)
        {
            // With a null theme both flags keep their values, which are false on first
            // construction since the backing fields are never initialised otherwise.
            if (theme == null) return;

            ItemizeClaims = theme.ItemizeClaims;
            IncludeClaimTransactions = theme.IncludeClaimTransactions;
        }
    }
}
