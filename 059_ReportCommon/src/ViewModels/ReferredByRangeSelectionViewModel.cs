/*
 * Holds a start and end "referred by" value for a report range and runs each trimmed entry through
 * SearchReferredBy. That method loads referrals through the name filter, keeps only ByOther
 * referrals and sorts by last name, then first name. It substitutes the formatted first match for
 * the start and the last match for the end, so the pair spans all matches. Text with no match is
 * kept as typed.
 */
using Rallato.Common.Referral;
using Rallato.Common.Repository;
using Report.Common.Models;
using Report.Common.Services;
using Report.Common.Services.NonGeneric;
using System;
using System.Linq;

namespace Report.Common.ViewModels
{
    public class ReferredByRangeSelectionViewModel : RangeSelectionViewModelBase
    {
        private readonly IUnitOfWork _unitOfWork;

        private string _startReferredBy;
        private string _endReferredBy;

        public ReferredByRangeSelectionViewModel(IFilterThemeService filterThemeService, IUnitOfWork unitOfWork) :
            base(filterThemeService, nameof(StartReferredBy), nameof(EndReferredBy))
        {
            // ApplyTheme runs before _unitOfWork is assigned, so theme values passed through the
            // setters at this point are not looked up and stay as trimmed text.
            ApplyTheme();

            _unitOfWork = unitOfWork;
        }

        [ThemeProperty]
        public string StartReferredBy
        {
            get => _startReferredBy;
            set => SetValue(ref _startReferredBy, SearchReferredBy(value?.Trim(), false));
        }

        [ThemeProperty]
        public string EndReferredBy
        {
            get => _endReferredBy;
            set => SetValue(ref _endReferredBy, SearchReferredBy(value?.Trim(), true));
        }

        protected override string StartRange => StartReferredBy;

        protected override string EndRange => EndReferredBy;

        public string SearchReferredBy(string searchString, bool isEndRange)
        {
            string range = searchString;

            if (!CanPrefillRange(searchString) || _unitOfWork == null)
            {
                return range;
            }

            // The search text is passed with a trailing "%" appended, so "jo" is loaded as "jo%".
            var referrals = _unitOfWork.GetRepository<Referral>()
                                       .Load(nameof(Referral.NameFilterName), $"{searchString}%")
                                       .Where(r => r.Type == EReferralType.ByOther)
                                       .OrderBy(r => r.LastName)
                                       .ThenBy(r => r.FirstName)
                                       ;

            // isEndRange picks the last item of the sorted results, otherwise the first; the
            // result is null when nothing matches.
            var referralToSet = isEndRange ? referrals.LastOrDefault() : referrals.FirstOrDefault();

            if (referralToSet != null)
            {
                range = referralToSet.ToString("L, F M");
            }

            return range;
        }
    }
}
