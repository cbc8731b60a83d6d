/*
 * Holds a start and end insurance carrier for a report range and routes each trimmed entry through
 * SearchCarrier. That method loads dental or non-dental carriers matching the entry and sorts them
 * by name, then group. It replaces the text with the formatted first carrier for the start or the
 * last carrier for the end. The repository is assigned before ApplyTheme, so values restored from
 * the theme are resolved the same way as typed ones.
 */
using Rallato.Common.Repository;
using Report.Common.Data;
using Report.Common.ReportBase.Formatters;
using Report.Common.Services;
using Report.Common.Services.NonGeneric;
using System;
using System.Linq;

namespace Report.Common.ViewModels
{
    public class SelectInsurancePlanViewModel : RangeSelectionViewModelBase
    {
        private readonly IInsuranceCarrierRepositoryAware _unitOfWork;
        private bool _isDentalCarrier;
        private string _startCarrier;
        private string _endCarrier;

        public SelectInsurancePlanViewModel(IFilterThemeService themeService, IInsuranceCarrierRepositoryAware unitOfWork) :
            base(themeService, nameof(StartCarrier), nameof(EndCarrier))
        {
            _unitOfWork = unitOfWork;

            ApplyTheme();
        }

        /// <summary>
        /// Bound to the theme property named UseDentalInsurancePlan, the same name that
        /// SelectInsurancePlanTypeViewModel uses.
        /// </summary>
        [ThemeProperty(nameof(SelectInsurancePlanTypeViewModel.UseDentalInsurancePlan))]
        public bool IsDentalCarrier
        {
            get => _isDentalCarrier;
            set
            {
                SetValue(ref _isDentalCarrier, value);
                // Both ends are cleared on every assignment, even when the value is unchanged,
                // since earlier matches were looked up for the other carrier kind.
                StartCarrier = string.Empty;
                EndCarrier = string.Empty;
            }
        }

        [ThemeProperty]
        public string StartCarrier
        {
            get => _startCarrier;
            set => SetValue(ref _startCarrier, SearchCarrier(value?.Trim(), false), true);
        }

        [ThemeProperty]
        public string EndCarrier
        {
            get => _endCarrier;
            set => SetValue(ref _endCarrier, SearchCarrier(value?.Trim(), true), true);
        }

        protected override string StartRange => StartCarrier;

        protected override string EndRange => EndCarrier;

        public string SearchCarrier(string name, bool endOfRange)
        {
            string search = name;
            if (!CanPrefillRange(search) || _unitOfWork == null)
            {
                return search;
            }

            // A leading "%" gets "!" prepended, so "%ab" is loaded as "!%ab%".
            if (search.StartsWith("%", StringComparison.InvariantCultureIgnoreCase))
            {
                search = "!" + search;
            }

            var carriers =
                _unitOfWork.InsuranceCarriers
                           .Load("NameFilter", IsDentalCarrier ? 0 : 1, search + "%")
                           .OrderBy(c => c.Name)
                           .ThenBy(c => c.Group)
                    ;

            var carrier = endOfRange ? carriers.LastOrDefault() : carriers.FirstOrDefault();
            if (carrier == null)
            {
                // The untouched input is returned, so a "!" added above never reaches the
                // property.
                return name;
            }

            return InsuranceCarrierFormatter.FormatName(carrier);
        }
    }
}
