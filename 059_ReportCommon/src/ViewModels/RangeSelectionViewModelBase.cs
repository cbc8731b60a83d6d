/*
 * Base for selection view models that filter by a start and an end text value supplied by derived
 * classes. It puts the two ends in order with NaturalCompare, writes both into the theme under
 * property names given to the constructor, or "StartRange" and "EndRange" by default, and offers a
 * check for when a range may be prefilled from a search string.
 */
using Rallato.Common.Helpers;
using Rallato.Common.Interfaces.Settings;
using Report.Common.Services.NonGeneric;
using Report.Common.ViewModels.NonGeneric;

namespace Report.Common.ViewModels
{
    public abstract class RangeSelectionViewModelBase : SettingsSelectionBaseViewModel
    {
        private bool _isManualSearch;
        private readonly string _rangeStartPropertyName;
        private readonly string _rangeEndPropertyName;

        protected abstract string StartRange { get; }
        protected abstract string EndRange { get; }

        public RangeSelectionViewModelBase(IFilterThemeService filterThemeService) : this(filterThemeService, null, null)
        {

        }

        public RangeSelectionViewModelBase(IFilterThemeService filterThemeService, string rangeStartPropertyName, string rangeEndPropertyName) : base(filterThemeService)
        {
            _rangeStartPropertyName = rangeStartPropertyName;
            _rangeEndPropertyName = rangeEndPropertyName;
        }

        public bool IsManualSearch
        {
            get { return _isManualSearch; }
            set { SetValue(ref _isManualSearch, value); }
        }

        /// <summary>
        /// With either end blank both ends are returned unchanged; otherwise, if NaturalCompare
        /// ranks the start after the end, the two are swapped, so start "M" and end "C" give start
        /// "C" and end "M".
        /// </summary>
        public string GetEndRange()
        {
            if (string.IsNullOrWhiteSpace(StartRange) || string.IsNullOrWhiteSpace(EndRange))
            {
                return EndRange;
            }

            if (StartRange.NaturalCompare(EndRange) <= 0)
            {
                return EndRange;
            }

            return StartRange;
        }

        public string GetStartRange()
        {
            if (string.IsNullOrWhiteSpace(StartRange) || string.IsNullOrWhiteSpace(EndRange))
            {
                return StartRange;
            }

            if (StartRange.NaturalCompare(EndRange) <= 0)
            {
                return StartRange;
            }

            return EndRange;
        }

        protected override void UpdateTheme(IThemeEngineTheme theme)
        {
            base.UpdateTheme(theme);

            if (theme == null)
            {
                return;
            }

            // Null property names fall back to nameof, giving "StartRange" and "EndRange".
            theme.TrySetProperty(_rangeStartPropertyName ?? nameof(StartRange), GetStartRange());
            theme.TrySetProperty(_rangeEndPropertyName ?? nameof(EndRange), GetEndRange());
        }

        /// <summary>
        /// Prefill is allowed only outside theme application and manual search, with no errors and
        /// a non-blank search string.
        /// </summary>
        protected virtual bool CanPrefillRange(string searchString)
        {
            return !IsThemeApplying && !IsManualSearch && !HasErrors && !string.IsNullOrWhiteSpace(searchString);
        }
    }
}
