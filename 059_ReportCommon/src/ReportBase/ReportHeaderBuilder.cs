using System;
using System.Collections.Generic;
using System.Linq;
using Rallato.Common.Repository;
using Report.Common.Models;
using Report.Common.ReportBase.Formatters;

namespace Report.Common.ReportBase
{
    /// <summary>
    /// Represents json report header data builder
    /// </summary>
    public class ReportHeaderBuilder : IReportHeaderBuilder
    {
        private readonly HeaderData _headerData;
        private bool _withDateSection;

        /// <summary>
        /// Initialize a new instance of ReportHeaderBuilder class
        /// </summary>
        public ReportHeaderBuilder()
        {
            _headerData = new HeaderData();
        }

        /// <summary>
        /// Gets report title
        /// </summary>
        public string Title { get; private set; }

        /// <summary>
        /// Gets report sub title
        /// </summary>
        public string SubTitle { get; private set; }

        /// <summary>
        /// Gets the prefix before date string
        /// </summary>
        public string DatePrefix { get; private set; }

        /// <summary>
        /// Sets the date should be displayed
        /// </summary>
        public DateTime StartDate { get; private set; }

        /// <summary>
        /// Sets the date should be displayed
        /// </summary>
        public DateTime EndDate { get; private set; }

        /// <summary>
        /// Gets selected providers
        /// </summary>
        public IEnumerable<string> SelectedProviders { get; private set; }

        /// <summary>
        /// Gets selected billing types
        /// </summary>
        public IEnumerable<byte> SelectedBillingTypes { get; private set; }

        /// <summary>
        /// Gets selected cc types
        /// </summary>
        public IEnumerable<short> SelectedCCTypes { get; private set; }

        /// <summary>
        /// Gets if the inactive providers will be included on displaying
        /// </summary>
        public bool IsInactiveProvidersIncluded { get; private set; }

        /// <summary>
        /// Gets if the secondary providers will be included on displaying
        /// </summary>
        public bool IsSecondaryProvidersIncluded { get; private set; }

        /// <summary>
        /// Sets the report title
        /// </summary>
        /// <param name="title">the report title</param>
        /// <returns>the builder</returns>
        public ReportHeaderBuilder WithTitle(string title)
        {
            Title = title;

            return this;
        }

        /// <summary>
        /// Sets the report sub title
        /// </summary>
        /// <param name="subTitle">the sub title</param>
        /// <returns>the builder</returns>
        public ReportHeaderBuilder WithSubTitle(string subTitle)
        {
            SubTitle = subTitle;

            return this;
        }

        /// <summary>
        /// Sets the date should be displayed
        /// </summary>
        /// <param name="datePrefix">the prefix before date string</param>
        /// <param name="date">the date should be displayed</param>
        public ReportHeaderBuilder WithDateString(string datePrefix, DateTime date)
        {
            return WithDateString(datePrefix, date, date);
        }

        /// <summary>
        /// Sets the date should be displayed by query from startDate to endDate
        /// </summary>
        /// <param name="datePrefix">the prefix before date string</param>
        /// <param name="startDate">the start date</param>
        /// <param name="endDate">the end date</param>
        public ReportHeaderBuilder WithDateString(string datePrefix, DateTime startDate, DateTime endDate)
        {
            DatePrefix = datePrefix;
            StartDate = startDate;
            EndDate = endDate;

            _withDateSection = true;

            return this;
        }

        /// <summary>
        /// Sets selected providers
        /// </summary>
        /// <param name="selectedProviders">selected providers</param>
        public ReportHeaderBuilder WithSelectedProviders(IEnumerable<string> selectedProviders)
        {
            return WithSelectedProviders(selectedProviders, false, false);
        }

        /// <summary>
        /// Sets selected providers
        /// </summary>
        /// <param name="selectedProviders">selected providers</param>
        /// <param name="isInactiveIncluded">if the inactive providers will be included in displaying</param>
        public ReportHeaderBuilder WithSelectedProviders(IEnumerable<string> selectedProviders, bool isInactiveIncluded)
        {
            return WithSelectedProviders(selectedProviders, isInactiveIncluded, false);
        }

        /// <summary>
        /// Sets selected providers
        /// </summary>
        /// <param name="selectedProviders">selected providers</param>
        /// <param name="isInactiveIncluded">if the inactive providers will be included in displaying</param>
        /// <param name="isSecondaryIncluded">if the secondary providers will be included in displaying</param>
        public ReportHeaderBuilder WithSelectedProviders(IEnumerable<string> selectedProviders, bool isInactiveIncluded, bool isSecondaryIncluded)
        {
            // Providers are copied once; billing and care types keep the caller's sequence and are
            // enumerated again later.
            SelectedProviders = selectedProviders.ToList();
            IsInactiveProvidersIncluded = isInactiveIncluded;
            IsSecondaryProvidersIncluded = isSecondaryIncluded;

            return this;
        }

        /// <summary>
        /// Sets selected billing types
        /// </summary>
        /// <param name="selectedBillingTypes">selected billing types</param>
        public ReportHeaderBuilder WithSelectedBillingTypes(IEnumerable<byte> selectedBillingTypes)
        {
            SelectedBillingTypes = selectedBillingTypes;

            return this;
        }

        /// <summary>
        /// Sets selected cc types
        /// </summary>
        /// <param name="selectedCCTypes">selected cc types</param>
        public ReportHeaderBuilder WithSelectedCCTypes(IEnumerable<short> selectedCCTypes)
        {
            SelectedCCTypes = selectedCCTypes;

            return this;
        }

        void IReportHeaderBuilder.BuildOptionsSection(IUnitOfWork unitOfWork)
        {
            // Null or empty selections leave the matching header field unset and load nothing from
            // the repository.
            if (SelectedProviders?.Any() == true)
            {
                _headerData.Providers = BuildProvidersString(unitOfWork.GetRepository<Provider>());
            }

            if (SelectedBillingTypes?.Any() == true)
            {
                _headerData.BillingTypes = BuildBillingTypesString(unitOfWork.GetRepository<BillingType>());
            }

            if (SelectedCCTypes?.Any() == true)
            {
                _headerData.CCTypes = BuildCCTypesString(unitOfWork.GetRepository<CCType>());
            }
        }

        void IReportHeaderBuilder.BuildDateSection()
        {
            if (!_withDateSection)
            {
                return;
            }

            // Exact comparison including time: 1/5 00:00 and 1/5 12:00 give a range, not one date.
            if (StartDate == EndDate)
            {
                // Short date in the current culture, for example "From 1/5/2024".
                _headerData.DateString = $"{DatePrefix} {StartDate:d}";
            }
            else
            {
                _headerData.DateString = $"{DatePrefix} {StartDate:d} - {EndDate:d}";
            }
        }

        void IReportHeaderBuilder.BuildTitleSection()
        {
            _headerData.Title = Title;
            _headerData.SubTitle = SubTitle;

        }

        HeaderData IReportHeaderBuilder.GetResult()
        {
            return _headerData;
        }

        private string BuildProvidersString(IRepository<Provider> repository)
        {
            // Only providers that pass the inactive and secondary flags count as the full set the
            // selection is compared with.
            var providers = repository
                .LoadAll()
                .Where(p => IsInactiveProvidersIncluded || !p.IsInactive)
                .Where(p => IsSecondaryProvidersIncluded || !p.IsSecondary)
                .ToList();
            return SelectedItemsStringFormatter
                .Providers(providers)
                .Format(SelectedProviders, providers.Select(p => p.Id));
        }

        private string BuildBillingTypesString(IRepository<BillingType> repository)
        {
            var billingTypes = repository.LoadAll();
            return SelectedItemsStringFormatter
                .BillingTypes()
                .Format(SelectedBillingTypes.Select(b => b.ToString()), billingTypes.Select(b => b.Id.ToString()));
        }

        private string BuildCCTypesString(IRepository<CCType> repository)
        {
            var ccTypes = repository.Load("DefualtTypesFilterKey");
            return SelectedItemsStringFormatter
                .ContinuingCares()
                .Format(
                    ccTypes.Where(c => SelectedCCTypes.Contains(c.Id)).Select(c => c.Name),
                    ccTypes.Select(c => c.Name)
                );
        }
    }
}
