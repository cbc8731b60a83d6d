/*
 * Builds the procedure summary report: completed-procedure transactions for the selected range,
 * and optionally for year-to-date, are loaded through the unit of work and rolled up into
 * category, procedure-code and provider rows. The range and year-to-date sides are built as two
 * separate dictionaries by the same code, then merged so each row carries a range part and a
 * year-to-date part, with an empty part where one side has no data. Generate runs the data build
 * first, because the header and bar charts are added afterwards from its categories and its
 * year-to-date flag.
 */
using Rallato.Common.Helpers;
using Rallato.Common.Repository;
using Report.Common.Models;
using Report.Common.Models.Charts;
using Report.Common.ReportBase;
using Report.ProcedureSummary.Models;
using Report.ProcedureSummary.Properties;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Report.ProcedureSummary
{
    public class ProcedureSummaryReport : IReport
    {
        /// <summary>
        /// Used both as the grand-total row id and, when provider totals are on, as the title of
        /// the all-procedures part.
        /// </summary>
        private const string All = "ALL";
        private const string ChartTitle = "Completed Procedures for Date Range";
        private const string YTDChartTitle = "Completed Procedures for Year-to-Date";
        private readonly ReportOptionsData _options;
        private readonly ReportHeaderDirector _headerDirector;
        private readonly IUnitOfWork _unitOfWork;

        public ProcedureSummaryReport(ReportOptionsData options, IUnitOfWork unitOfWork, ReportHeaderDirector headerDirector)
        {
            _options = options;
            _unitOfWork = unitOfWork;
            _headerDirector = headerDirector;
        }

        public string Title => Resources.Title;

        public string GetTemplate() => Resources.Template;

        /// <summary>
        /// The data must be built before the charts, since the charts read the finished, sorted
        /// categories and the AreYTDVisible flag set during the build.
        /// </summary>
        public object Generate()
        {
            ReportData reportData = BuildReportData();
            reportData.Options = _options;
            reportData.Header = BuildHeader();
            reportData.Charts = BuildCharts(reportData.Categories, reportData.AreYTDVisible);
            return reportData;
        }

        private List<ChartData> BuildCharts(IEnumerable<CategoryData> categories, bool areYTDVisible)
        {
            List<ChartData> chartDatas = new List<ChartData>();
            // Charts are drawn from per-code rows, so without procedure-code totals there is
            // nothing to plot and an empty list is returned.
            if (!_options.AreProcedureCodeTotalIncluded || !_options.AreChartsIncluded)
            {
                return chartDatas;
            }
            // Flattens every procedure of every category into one sequence of range parts; the
            // year-to-date chart below does the same with the year-to-date parts.
            ChartData chartData = BuildChart(categories.SelectMany(c => c.Procedures.Select(p => p.CompletedProcedures)), ChartTitle);
            if (chartData != null)
            {
                chartDatas.Add(chartData);
            }
            if (areYTDVisible)
            {
                chartData = BuildChart(categories.SelectMany(c => c.Procedures.Select(p => p.CompletedYTDProcedures)), YTDChartTitle);
                if (chartData != null)
                {
                    chartDatas.Add(chartData);
                }
            }
            return chartDatas;
        }

        /// <summary>
        /// Returns null, so no chart is added, when fewer than two entries have a non-zero percent.
        /// For example, 12 non-zero entries give a bar chart of the 10 highest percents, ties
        /// ordered by natural title order, titled with " (Top 10)"; 7 entries give all 7 with the
        /// plain title; 1 entry gives null.
        /// </summary>
        private ChartData BuildChart(IEnumerable<ReportPartData> procedures, string title)
        {
            IOrderedEnumerable<ReportPartData> chartDatas = procedures.Where(p => p.PercentValue != decimal.Zero).OrderByDescending(p => p.PercentValue).ThenBy(p => p.Title, new NaturalComparer());
            int chartDataCount = chartDatas.Count();
            if (chartDataCount > 1)
            {
                IEnumerable<ReportPartData> chartDataTop = chartDatas.Take(10);
                bool showOnlyTop = chartDataCount > 10;
                return ChartDataBuilder.Bar().Build(title + (showOnlyTop ? " (Top 10)" : string.Empty), "Percent", chartDataTop.Select(d => new ChartLegendData(d.Title)), chartDataTop.Select(d => (object)d.PercentValue).ToArray());
            }
            return null;
        }

        private HeaderData BuildHeader()
        {
            // Both range dates are required here; a missing one throws InvalidOperationException
            // and stops Generate.
            DateTime rangeStartDate = _options.RangeStartDate ?? throw new InvalidOperationException();
            DateTime rangeEndDate = _options.RangeEndDate ?? throw new InvalidOperationException();
            return _headerDirector.Construct(
                new ReportHeaderBuilder()
                    .WithTitle(Title)
                    .WithSubTitle(_options.UseProcedureDate ? Resources.SubTitleProcedureDateString : Resources.SubTitleEntryDateString)
                    .WithDateString("Completed procedures for", rangeStartDate, rangeEndDate)
                    .WithSelectedProviders(_options.Providers)
                    .WithSelectedBillingTypes(_options.BillingTypes));
        }

        private ReportData BuildReportData()
        {
            // Categories are loaded separately from transactions so that categories with no
            // completed work still get rows, seeded as empty in BuildCategories.
            IEnumerable<ProcedureCategory> categories = _unitOfWork.GetRepository<ProcedureCategory>().LoadAdHocByKey("CategoryWithoutConditionsFilterKey", _options);

            IRepository<ProcedureTransaction> repository = _unitOfWork.GetRepository<ProcedureTransaction>();
            IEnumerable<ProcedureTransaction> transactions = repository.LoadAdHocByKey("CompletedProceduresFilterKey", _options);

            // Year-to-date is shown only when requested and both year-to-date dates are set.
            // Otherwise an empty transaction sequence is passed, so the year-to-date side still
            // exists and every row still gets a year-to-date part.
            bool areYTDVisible = _options.AreYtdTotalsIncluded && _options.RangeEndYTDDate != null && _options.RangeStartYTDDate != null;
            ReportData reportData;
            if (areYTDVisible)
            {
                IEnumerable<ProcedureTransaction> ytdTransactions = repository.LoadAdHocByKey("CompletedProceduresYTDFilterKey", _options);
                reportData = BuildCompletedProceduresReport(categories, transactions, ytdTransactions);
            }
            else
            {
                reportData = BuildCompletedProceduresReport(categories, transactions, Enumerable.Empty<ProcedureTransaction>());
            }
            // Sorts innermost first: providers within each procedure, then procedures within each
            // category, then the categories, each by its type's own ordering.
            reportData.Categories.ForEach(c =>
                {
                    c.Procedures.ForEach(p => p.Providers.Sort());
                    c.Procedures.Sort();
                }
            );
            reportData.Categories.Sort();
            reportData.AreYTDVisible = areYTDVisible;
            return reportData;
        }

        private ReportData BuildCompletedProceduresReport(
            IEnumerable<ProcedureCategory> nonEmptyCategories,
            IEnumerable<ProcedureTransaction> transactions,
            IEnumerable<ProcedureTransaction> ytdTransactions)
        {
            ReportData reportData = new ReportData();
            // Per-provider amount sums over the whole transaction set; these become each
            // provider's share base in BuildCodes and the provider grand totals. Left empty when
            // provider totals are off.
            Dictionary<string, decimal> providersGrantTotals = _options.AreProviderTotalsIncluded ? transactions.GroupBy(t => t.ProvId).ToDictionary(pg => pg.Key, pg => pg.Sum(t => t.Amount)) : new Dictionary<string, decimal>();
            // The sum of all amounts is the common total passed to every category, code and
            // all-procedures part of this side.
            decimal categoryTotals = transactions.Sum(t => t.Amount);
            IEnumerable<IGrouping<byte, ProcedureTransaction>> groupedByCategory = transactions.GroupBy(t => t.CategoryId);
            CategoryDictionary categories = BuildCategories(nonEmptyCategories, groupedByCategory, categoryTotals, providersGrantTotals);

            // The year-to-date side repeats the same steps on its own transactions, so its totals
            // are independent of the range totals.
            Dictionary<string, decimal> ytdProvidersGrantTotals = _options.AreProviderTotalsIncluded ? ytdTransactions.GroupBy(t => t.ProvId).ToDictionary(pg => pg.Key, pg => pg.Sum(t => t.Amount)) : new Dictionary<string, decimal>();
            decimal ytdCategoryTotals = ytdTransactions.Sum(t => t.Amount);
            IEnumerable<IGrouping<byte, ProcedureTransaction>> groupedByCategorYTD = ytdTransactions.GroupBy(t => t.CategoryId);
            CategoryDictionary ytdCategories = BuildCategories(nonEmptyCategories, groupedByCategorYTD, ytdCategoryTotals, ytdProvidersGrantTotals);

            reportData.Categories = MapCategoriesCompletedProcedures(categories, ytdCategories);
            reportData.GrandTotal = new RecordData<string>(All, BuildAllProceduresGrandTotals(transactions, categoryTotals), BuildAllProceduresGrandTotals(ytdTransactions, ytdCategoryTotals));
            IEnumerable<ReportPartData> providersGrandTotalsData = BuildProvidersGrandTotal(transactions, providersGrantTotals, categoryTotals);
            IEnumerable<ReportPartData> providersYTDGrandTotalsData = BuildProvidersGrandTotal(ytdTransactions, ytdProvidersGrantTotals, ytdCategoryTotals);
            reportData.ProvidersGrandTotal = BuildGrandTotal(providersGrandTotalsData, providersYTDGrandTotalsData);
            return reportData;
        }

        /// <summary>
        /// Pairs range and year-to-date provider totals by title, and the title includes any
        /// "&lt;I&gt;" suffix. For example, range providers A and B with year-to-date B and C give
        /// A with an empty year-to-date part, B with both, and C with an empty range part, then
        /// ordered naturally by id.
        /// </summary>
        private List<RecordData<string>> BuildGrandTotal(IEnumerable<ReportPartData> providersGrandTotalsData, IEnumerable<ReportPartData> providersYTDGrandTotalsData )
        {
            List<RecordData<string>> grandTotals = new List<RecordData<string>>();
            ReportPartData emptyData = new ReportPartData();
            providersGrandTotalsData.ForEach(p => 
            {
                ReportPartData ytdReportPartData = providersYTDGrandTotalsData.FirstOrDefault(y => y.Title == p.Title);
                grandTotals.Add(new RecordData<string>(p.Title, p, ytdReportPartData ?? emptyData));
            });

            providersYTDGrandTotalsData.Where(y => providersGrandTotalsData.FirstOrDefault(p => p.Title == y.Title) == null ).ForEach(y => 
            {
                ReportPartData empty = new ReportPartData(y.Title);
                grandTotals.Add(new RecordData<string>(y.Title, empty, y));
            });

            return grandTotals.OrderBy(t => t.Id, new NaturalComparer()).ToList();
        }

        /// <summary>
        /// The code entry comes from the year-to-date dictionary. Each of its providers is paired
        /// with the matching range part, or an empty part with the same title when the range has no
        /// such code or provider; range-only providers are appended with an empty year-to-date
        /// part.
        /// </summary>
        private List<RecordData<string>> MapProvidersCompletedProcedures(KeyValuePair<int, CodeDictionaryRow> code, bool codeExists, CategoryDictionary categories, byte categoryId)
        {
            List<RecordData<string>> providers = new List<RecordData<string>>();
            ReportPartData emptyData = new ReportPartData();
            code.Value.Providers.ForEach(provider =>
            {
                ReportPartData reportPartData = (codeExists && categories[categoryId].Codes[code.Key].Providers.ContainsKey(provider.Key)) ? categories[categoryId].Codes[code.Key].Providers[provider.Key] : new ReportPartData(provider.Value.Title);
                providers.Add(new RecordData<string>(provider.Key, reportPartData, provider.Value));
            });

            if (codeExists)
            {
                categories[categoryId].Codes[code.Key].Providers.Where(provider => !code.Value.Providers.ContainsKey(provider.Key)).ForEach(provider =>
                {
                    providers.Add(new RecordData<string>(provider.Key, provider.Value, emptyData));
                });
            }
            return providers;
        }

        /// <summary>
        /// Same merge one level up: year-to-date codes first, each paired with its range part or a
        /// titled empty part, then range-only codes with empty year-to-date parts for themselves
        /// and their providers.
        /// </summary>
        private List<ProcedureData> MapProceduresCompletedProcedures(KeyValuePair<byte, CategoryDictionaryRow> category, bool categoryExists, CategoryDictionary categories)
        {
            List<ProcedureData> procedures = new List<ProcedureData>();
            ReportPartData emptyData = new ReportPartData();
            category.Value.Codes.ForEach(code =>
            {
                bool codeExists = categoryExists && categories[category.Key].Codes.ContainsKey(code.Key);
                List<RecordData<string>> providers = MapProvidersCompletedProcedures(code, codeExists, categories, category.Key);
                ReportPartData completedProcedure = codeExists ? categories[category.Key].Codes[code.Key].CompletedProcedure : new ReportPartData(code.Value.CompletedProcedure.Title);
                procedures.Add(new ProcedureData(code.Key, completedProcedure, code.Value.CompletedProcedure) { Providers = providers });
            });

            if (categoryExists)
            {
                categories[category.Key].Codes.Where(code => !category.Value.Codes.ContainsKey(code.Key)).ForEach(code =>
                {
                    procedures.Add(new ProcedureData(code.Key, code.Value.CompletedProcedure, emptyData) { Providers = code.Value.Providers.Select(p => new RecordData<string>(p.Key, p.Value, emptyData)).ToList() });
                });
            }
            return procedures;
        }

        /// <summary>
        /// Walks the year-to-date categories first and appends range-only categories at the end;
        /// the order here does not matter to the output, as BuildReportData sorts the categories
        /// afterwards.
        /// </summary>
        private List<CategoryData> MapCategoriesCompletedProcedures(CategoryDictionary categories, CategoryDictionary ytdCategories)
        {
            List<CategoryData> categorySection = new List<CategoryData>();
            // Both dictionaries are seeded from the same loaded category list, so every loaded
            // category is handled in this loop even when year-to-date is off.
            ytdCategories.ForEach(category =>
            {
                bool categoryExists = categories.ContainsKey(category.Key);
                List<ProcedureData> procedures = MapProceduresCompletedProcedures(category, categoryExists, categories);
                ReportPartData completedProcedure = categoryExists ? categories[category.Key].CompletedProcedure : new ReportPartData(category.Value.CompletedProcedure.Title);
                categorySection.Add(new CategoryData(category.Key, completedProcedure, category.Value.CompletedProcedure) { Procedures = procedures });
            });
            categorySection.AddRange(MapNonYTDCategoriesCompletedProcedures(categories, ytdCategories));
            return categorySection;
        }

        /// <summary>
        /// Picks categories whose id appears only among range transactions, i.e. ids not seeded
        /// from the category list and absent from year-to-date data.
        /// </summary>
        private IEnumerable<CategoryData> MapNonYTDCategoriesCompletedProcedures(CategoryDictionary categories, CategoryDictionary ytdCategories)
        {
            List<CategoryData> categorySection = new List<CategoryData>();
            ReportPartData emptyData = new ReportPartData();
            categories.Where(category => !ytdCategories.ContainsKey(category.Key)).ForEach(category =>
            {
                categorySection.Add(new CategoryData(category.Key, category.Value.CompletedProcedure, emptyData) { Procedures = category.Value.Codes.Select(code => new ProcedureData(code.Key, code.Value.CompletedProcedure, emptyData) { Providers = code.Value.Providers.Select(p => new RecordData<string>(p.Key, p.Value, emptyData)).ToList() }).ToList() });
            });
            return categorySection;
        }

        private IEnumerable<ReportPartData> BuildProvidersGrandTotal(IEnumerable<ProcedureTransaction> transactions, IReadOnlyDictionary<string, decimal> providersGrandTotals, decimal categoryTotal)
        {
            List<ReportPartData> providerTotals = new List<ReportPartData>();
            if (!_options.AreProviderTotalsIncluded)
            {
                return providerTotals;
            }

            // Each provider group yields one part: the group count, its summed amount from the
            // dictionary, and the side's overall total. The "<I>" marker is decided by the group's
            // first transaction only.
            transactions.GroupBy(t => t.ProvId).OrderBy(t => t.Key, new NaturalComparer()).ForEach(pg =>
            {
                ProcedureTransaction transaction = pg.First();
                providerTotals.Add(new ReportPartData(pg.Key + (transaction.IsInactiveProvider ? "<I>" : string.Empty), pg.Count(), providersGrandTotals[pg.Key], categoryTotal));
            });
            return providerTotals;
        }

        private ReportPartData BuildAllProceduresGrandTotals(IEnumerable<ProcedureTransaction> transactions, decimal total)
        {
            // Without provider totals the all-procedures part is built with an empty title instead
            // of "ALL".
            string allProcedures = _options.AreProviderTotalsIncluded ? All : string.Empty;
            int count = transactions.Count();
            return new ReportPartData(allProcedures, count, total);
        }

        /// <summary>
        /// Every loaded category is first added as an empty row; transaction groups then overwrite
        /// the row's summary and codes, or add a new row for an id not in the list. A category's
        /// description comes from its first transaction.
        /// </summary>
        private CategoryDictionary BuildCategories(IEnumerable<ProcedureCategory> nonEmptyCategories, IEnumerable<IGrouping<byte, ProcedureTransaction>> groupedByCategory, decimal categoryTotals, IReadOnlyDictionary<string, decimal> providersGrandTotals)
        {
            CategoryDictionary categories = new CategoryDictionary();
            nonEmptyCategories.ForEach(c =>
            {
                categories.Add(c.Id, BuildEmptyCategory(c));
            });

            groupedByCategory.ForEach(categoryGroup =>
            {
                byte categoryId = categoryGroup.Key;
                if (!categories.TryGetValue(categoryId, out CategoryDictionaryRow category))
                {
                    category = new CategoryDictionaryRow();
                    categories.Add(categoryId, category);
                }
                ProcedureTransaction transaction = categoryGroup.First();
                category.CompletedProcedure = new ReportPartData(transaction.Description, categoryGroup.Count(), categoryGroup.Sum(t => t.Amount), categoryTotals);
                category.Codes = BuildCodes(categoryGroup, categoryTotals, providersGrandTotals);
            });
            return categories;
        }

        /// <summary>
        /// An empty category row has zero count and zero amount, and decimal.One is passed as its
        /// total instead of a computed sum.
        /// </summary>
        private CategoryDictionaryRow BuildEmptyCategory(ProcedureCategory transaction) => new CategoryDictionaryRow(new ReportPartData(transaction.Description, 0, decimal.Zero, decimal.One));

        /// <summary>
        /// Returns no codes when neither provider nor code totals are wanted.
        /// </summary>
        private CodeDictionary BuildCodes(IEnumerable<ProcedureTransaction> categoryGroup, decimal categoryTotals, IReadOnlyDictionary<string, decimal> providersGrandTotals)
        {
            CodeDictionary codes = new CodeDictionary();
            if (!_options.AreProviderTotalsIncluded && !_options.AreProcedureCodeTotalIncluded)
            {
                return codes;
            }
            // Without code totals, all transactions of the category fall under key 0, so one code
            // row holds the category's provider breakdown.
            IEnumerable<IGrouping<int, ProcedureTransaction>> groupedByCode = _options.AreProcedureCodeTotalIncluded ? categoryGroup.GroupBy(r => r.CodeId) : categoryGroup.GroupBy(_ => 0);
            groupedByCode.ForEach(codeGroup =>
            {
                int codeId = codeGroup.Key;
                IEnumerable<IGrouping<string, ProcedureTransaction>> groupByProv = codeGroup.GroupBy(r => r.ProvId);
                groupByProv.ForEach(providerGroup =>
                {
                    // The code row is added on its first provider group; GroupBy yields no empty
                    // groups, so each code group adds its row.
                    if (!codes.ContainsKey(codeId))
                    {
                        codes.Add(codeGroup, categoryTotals);
                    }
                    // Provider rows are added only with provider totals on; the dictionary comes
                    // from the same transactions, so its key check matches each provider seen
                    // here.
                    if (_options.AreProviderTotalsIncluded && providersGrandTotals.ContainsKey(providerGroup.Key))
                    {
                        codes[codeId].Providers.Add(providerGroup, providersGrandTotals[providerGroup.Key]);
                    }
                });
            });
            return codes;
        }
    }
}
