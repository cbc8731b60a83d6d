/*
 * Builds the continuing care statistics report. Generate loads patient rows once through an ad hoc
 * repository query keyed by the options. It fills up to three optional sections (general
 * statistics, continuing care due by month, comparison by type), each gated by a flag in the
 * options, and then attaches a header. Every section derives its counts from the same rows and,
 * when its chart flag is set and there is enough data, appends chart data built through
 * ChartDataBuilder. The same patient id can appear on several rows, so some counts group by id
 * while others count rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rallato.Common.Helpers;
using Rallato.Common.Repository;
using Report.Common.Models;
using Report.Common.Models.Charts;
using Report.Common.ReportBase;
using Report.ContinuingCareStatistics.Models;
using Patient = Report.ContinuingCareStatistics.Models.Patient;

namespace Report.ContinuingCareStatistics
{
	public class ContinuingCareStatisticsReport : IReport
	{
		#region Fields and Constants
		/// <summary>
		/// Captions for statistic rows and chart titles; the same constant can serve as both a
		/// table row label and a chart name.
		/// </summary>
		private const string AllPendingContinuingCareLabel = "All Pending Continuing Care";
		private const string WithContinuingCareLabel = "With Continuing Care";
		private const string WithoutContinuingCareLabel = "Without Continuing Care";
		private const string AllActivePatientsLabel = "All Active Patients";
		private const string WithContinuingCareWithAppointmentLabel = "With Continuing Care with Scheduled Appointment";
		private const string WithContinuingCareWithoutAppointmentLabel = "With Continuing Care without Scheduled Appointment";
		private const string WithAppointmentLabel = "With Scheduled Appointment";
		private const string WithoutAppointmentLabel = "Without Scheduled Appointment";
		private const string PatientsWithContinuingCareLabel = "Patients with Continuing Care";
		private const string PatientWithAppointmentLabel = "Patients with Scheduled Continuing Care Appointment";
		private const string ContinuingCareByProviderLabel = "Continuing Care by Provider";

		/// <summary>
		/// Set once by the constructor; the options drive both the data query and which sections
		/// and charts are built.
		/// </summary>
		private readonly ReportOptionsData _options;
		private readonly IUnitOfWork _unitOfWork;
		private readonly ReportHeaderDirector _headerDirector;
		#endregion

		#region Constructors
		public ContinuingCareStatisticsReport(ReportOptionsData options, IUnitOfWork unitOfWork, ReportHeaderDirector headerDirector)
		{
			_options = options;
			_unitOfWork = unitOfWork;
			_headerDirector = headerDirector;
		}
		#endregion

		#region Public Methods
		public string GetTemplate()
		{
			return Properties.Resources.Template;
		}

		public string Title
		{
			get { return Properties.Resources.Title; }
		}

		public object Generate()
		{
			// Section data is built first, then options, header and the shared ellipsize script
			// resource are attached to the same object.
			var reportData = BuildReportData();
			reportData.Options = _options;
			reportData.Header = BuildHeader();
			reportData.JSDependencies.Add(Common.Properties.Resources.ellipsize);
			return reportData;
		}
		#endregion

		#region Helpers
		private HeaderData BuildHeader()
		{
			return _headerDirector.Construct(new ReportHeaderBuilder()
				.WithTitle(Title)
				.WithDateString("As of", _options.Date)
				.WithSelectedProviders(_options.Providers, false, true)
				.WithSelectedCCTypes(_options.CCTypes));
		}

		private ReportData BuildReportData()
		{
			var reportData = new ReportData();
			// A single load that every section shares; the whole options object is handed to the
			// query under the filter key.
			var patientData = _unitOfWork.GetRepository<Patient>().LoadAdHocByKey("PatientRecallFilterKey", _options);
			if (_options.AreGeneralStatisticsIncluded)
			{
				reportData.GeneralStatistic = BuildGeneralStatistics(patientData);
			}
			if (_options.AreCCDueByMonthIncluded)
			{
				reportData.CCDueByMonth = BuildCCDueByMonthData(patientData);
			}
			if (_options.IsCCComparisonIncluded)
			{
				reportData.ComparisonByType = BuildComparisonByType(patientData);
			}
			return reportData;
		}

		private GeneralStatisticData BuildGeneralStatistics(IEnumerable<Patient> patientData)
		{
			var newGeneralStatistics = new GeneralStatisticData();

			// Grouping by id makes activePatients a count of distinct patients, while the next
			// count is over rows whose Recall.Id is 0.
			var groupByPatient = patientData.GroupBy(p => p.Id);
			var activePatients = groupByPatient.Count();
			var patientWithRecallCount = patientData.Count(p => p.Recall.Id == 0);
			// The difference goes to the builder's patientWithRecall parameter and the zero-id
			// count to its patientWithoutRecall parameter.
			var patientWithoutRecallCount = activePatients - patientWithRecallCount;
			newGeneralStatistics.PatientData.AddRange(BuildGeneralStatisticPatientData(activePatients, patientWithoutRecallCount, patientWithRecallCount));

			// The same difference becomes the total that the appointment split is measured
			// against.
			newGeneralStatistics.ContinuingCareData.AddRange(BuildGeneralStatisticContinuingCareData(groupByPatient, patientWithoutRecallCount));

			var groupByProvider = BuildGeneralStatisticProviderData(patientData);
			newGeneralStatistics.ProviderData.AddRange(groupByProvider);

			AddGeneralStatisticCharts(newGeneralStatistics);
			return newGeneralStatistics;
		}

		private void AddGeneralStatisticCharts(GeneralStatisticData newGeneralStatistics)
		{
			// Each chart builder may return null when its data cannot form a chart, so each result
			// is checked before it is added.
			if (_options.AreGeneralStatisticsChartsIncluded)
			{
				var pieChart = BuildGeneralStatisticPieChart(newGeneralStatistics.PatientData, PatientsWithContinuingCareLabel);
				if (pieChart != null)
				{
					newGeneralStatistics.Charts.Add(pieChart);
				}
				pieChart = BuildGeneralStatisticPieChart(newGeneralStatistics.ContinuingCareData, PatientWithAppointmentLabel);
				if (pieChart != null)
				{
					newGeneralStatistics.Charts.Add(pieChart);
				}
				var barChart = BuildGeneralStatisticBarChart(newGeneralStatistics.ProviderData, ContinuingCareByProviderLabel);
				if (barChart != null)
				{
					newGeneralStatistics.Charts.Add(barChart);
				}
			}
		}

		private ChartData BuildGeneralStatisticBarChart(IEnumerable<GeneralStatisticRecord> barData, string name)
		{
			// Only records flagged IsChartData are used, which leaves out the leading total row.
			var providerData = barData.Where(c => c.IsChartData);
			// A single provider yields no bar chart; two or more are needed.
			if (providerData.Count() > 1)
			{
				var isTopTenOnly = providerData.Count() > 10;
				// Bars show each provider's share of the charted totals: totals 6, 3 and 1 give
				// 60, 30 and 10 percent.
				var totalPercent = providerData.Sum(t => t.TotalValue);
				var dataForBarChart = providerData
					.OrderByDescending(t => t.TotalValue)
					.ThenBy(t => t.AlternativeLabel, new NaturalComparer())
					.Take(10);
				return ChartDataBuilder.Bar().Build(
					name + (isTopTenOnly ? " (Top 10)" : string.Empty),
					"Percent",
					dataForBarChart.Select(r => new ChartLegendData(r.AlternativeLabel + " " + r.Percent)),
					dataForBarChart.Select(r => (object)(100d * r.TotalValue / totalPercent)).ToArray());
			}
			return null;
		}

		private ChartData BuildGeneralStatisticPieChart(IEnumerable<GeneralStatisticRecord> pieData, string name)
		{
			var dataForPie = pieData.Where(p => p.IsChartData);
			var totalPercent = dataForPie.Sum(t => t.TotalValue);

			// A zero sum means there is nothing to draw, so no pie is returned.
			if (totalPercent != 0)
			{
				// idx is captured and incremented inside the Select, so legend entries get 0, 1, 2
				// in enumeration order.
				uint idx = 0;
				var legendData = dataForPie.Select(t => new ChartLegendData(t.AlternativeLabel, t.Percent, idx++));
				var pieValues = dataForPie.Select(t => t.TotalValue);
				return ChartDataBuilder.Pie().Build(name, legendData, pieValues);
			}
			return null;
		}

		private IEnumerable<GeneralStatisticRecord> BuildGeneralStatisticPatientData(int activePatients, int patientWithRecall, int patientWithoutRecall)
		{
			// The first row is the total and carries the fixed string 1.ToString("P0") (100
			// percent, culture formatted); the other two rows are measured against activePatients.
			return new List<GeneralStatisticRecord>
				{
					new GeneralStatisticRecord(AllActivePatientsLabel, activePatients, 1.ToString("P0")),
					new GeneralStatisticRecord(WithContinuingCareLabel, patientWithRecall, activePatients) { IsChartData = true },
					new GeneralStatisticRecord(WithoutContinuingCareLabel, patientWithoutRecall, activePatients) { IsChartData = true }
				};
		}

		private IEnumerable<GeneralStatisticRecord> BuildGeneralStatisticContinuingCareData(IEnumerable<IGrouping<int, Patient>> groupByPatient, int patientWithRecall)
		{
			// A patient counts once if any of its rows has an appointment date on or after the
			// report date.
			var patientWithAppointment = groupByPatient.Count(gp => gp.Any(p => p.Recall.Appointment.Date >= _options.Date));

			// The remainder is taken by subtraction, so it depends on patientWithRecall matching
			// the grouping used above.
			var patientWithoutAppointment = patientWithRecall - patientWithAppointment;
			return new List<GeneralStatisticRecord>
				{
					new GeneralStatisticRecord(WithContinuingCareLabel, patientWithRecall, 1.ToString("P0")),
					new GeneralStatisticRecord(WithContinuingCareWithAppointmentLabel, patientWithAppointment, patientWithRecall, WithAppointmentLabel) { IsChartData = true },
					new GeneralStatisticRecord(WithContinuingCareWithoutAppointmentLabel, patientWithoutAppointment, patientWithRecall, WithoutAppointmentLabel) { IsChartData = true }
				};
		}

		private IEnumerable<GeneralStatisticRecord> BuildGeneralStatisticProviderData(IEnumerable<Patient> patientData)
		{
			var newProviderData = new List<GeneralStatisticRecord>();

			// Rows with Recall.Id 0 are dropped; sorting by provider id before GroupBy makes
			// groups come out in that natural order, since GroupBy keeps first-appearance order.
			var groupByProvider = patientData.Where(p => p.Recall.Id != 0)
				.OrderBy(p => p.Recall.Provider.Id, new NaturalComparer()).GroupBy(p => p.Recall.Provider.Id);
			// Denominator for every provider's share; it counts rows, not distinct patients.
			var allPendingRecalls = patientData.Count(p => p.Recall.Id != 0);
			groupByProvider.ForEach(p =>
			{
				var provider = p.First().Recall.Provider;
				var patientCount = p.Count();
				// Each provider's row count is its value, and provider.Id is passed in the label
				// slot the bar chart uses.
				newProviderData.Add(new GeneralStatisticRecord(provider.ToString(), patientCount,  allPendingRecalls, provider.Id) { IsChartData = true });
			});
			// The total row is inserted at the front after the loop, so it precedes the provider
			// rows.
			newProviderData.Insert(0, new GeneralStatisticRecord(AllPendingContinuingCareLabel, allPendingRecalls, 1.ToString("P0")));
			return newProviderData;
		}

		private CCDueByMonthData BuildCCDueByMonthData(IEnumerable<Patient> patients)
		{
			// Window from the first of the report month to the first of the month
			// CCDueByMonthNumber - 1 later; a number of 3 spans three months, and 0 or 1 gives one
			// month.
			var startMonth = new DateTime(_options.Date.Year, _options.Date.Month, 1);
			var endMonth = startMonth.AddMonths(Math.Max(_options.CCDueByMonthNumber - 1, 0));

			// Rows are grouped by the first of their due month and kept only inside the window.
			// Per month the record holds the total, the count with appointments on or after the
			// report date, and the count with appointments at least two months after the due date;
			// a null Appointment makes a comparison false, so it is not counted.
			var ccDueByMonthRecords = patients
				.Where(p => p.Recall != null)
				.GroupBy(p => new DateTime(p.Recall.DueDate.Year, p.Recall.DueDate.Month, 1))
				.Where(g => g.Key >= startMonth && g.Key <= endMonth)
				.Select(g => new CCDueByMonthRecord(g.Key, g.Count(), g.Count(p => p.Recall.Appointment?.Date >= _options.Date), g.Count(p => p.Recall.Appointment?.Date >= p.Recall.DueDate.AddMonths(2, true))));

			// The query is deferred, so each Any and Sum reruns it. Months without rows get empty
			// records from EachMonthTo, which are then merged and sorted, so every month in the
			// window appears exactly once.
			var ccDueByMonthData = new CCDueByMonthData
			       {
				       Records = startMonth.EachMonthTo(endMonth)
				                           .Where(m => !ccDueByMonthRecords.Any(r => r.MonthDate == m))
				                           .Select(m => new CCDueByMonthRecord(m))
				                           .Union(ccDueByMonthRecords)
				                           .OrderBy(r => r.MonthDate)
				                           .ToArray(),
				       TotalsRecord = new CCDueByMonthRecord(_options.CCDueByMonthNumber,
				                                             ccDueByMonthRecords.Sum(r => r.TotalCCDueValue),
				                                             ccDueByMonthRecords.Sum(r => r.TotalNumberScheduledValue),
				                                             ccDueByMonthRecords.Sum(r => r.TotalNumberScheduledTwoPlusValue)),
				       HasNoData = !ccDueByMonthRecords.Any()
			       };

			// Charts need data, the chart flag, and more than one month to compare.
			if (!ccDueByMonthData.HasNoData && _options.AreCCDueByMonthChartsIncluded && _options.CCDueByMonthNumber > 1)
			{
				ccDueByMonthData.Charts.AddRange(BuildCCDueByMonthCharts(ccDueByMonthData.Records));
			}
			return ccDueByMonthData;
		}

		private IEnumerable<ChartData> BuildCCDueByMonthCharts(CCDueByMonthRecord[] records)
		{
			var charts = new List<ChartData>(2);
			// Legend labels use abbreviated month and year, formatted by the current culture.
			var monthLegendData = records.Select(r => new ChartLegendData(r.MonthDate.ToString("MMM yyyy")));

			// Two series, due and scheduled, per month; the Colors list names them by series index
			// 0 and 1.
			var totalChart = ChartDataBuilder.Bar().Build(
				"Total Continuing Care by Month",
				"Total",
				monthLegendData,
				new List<int[]>
				{
					records.Select(r => r.TotalCCDueValue).ToArray(),
					records.Select(r => r.TotalNumberScheduledValue).ToArray()
				});
			totalChart.Colors = new List<ChartLegendData>
				{
					new ChartLegendData("Total Due", 0u),
					new ChartLegendData("Total Scheduled", 1u)
				};
			charts.Add(totalChart);

			// Fractions are scaled by 100 so the axis reads in percent.
			var scheduledChart = ChartDataBuilder.Bar().Build(
				"Scheduled Continuing Care Appointments",
				"Percent",
				monthLegendData,
				new List<double[]>
				{
					records.Select(r => r.TotalPercentScheduledValue * 100d).ToArray(),
					records.Select(r => r.TotalPercentScheduledTwoPlusValue * 100d).ToArray()
				});
			scheduledChart.Colors = new List<ChartLegendData>
				{
					new ChartLegendData("Total % Scheduled", 0u),
					new ChartLegendData("% Scheduled >= 2 Months After Due Date", 1u)
				};
			charts.Add(scheduledChart);

			return charts;
		}

		private ComparisonByTypeData BuildComparisonByType(IEnumerable<Patient> patientData)
		{
			// Shared denominator for every type's share and for the totals row.
			var allPendingRecallsCount = patientData.Count(p => p.Recall.Id != 0);
			var newComparison = new ComparisonByTypeData();

			// Ordering by name before grouping by id makes the type groups appear in natural name
			// order.
			var continuingCareData = patientData.Where(p => p.Recall.Id != 0)
			                                    .OrderBy(p => p.Recall.Name, new NaturalComparer())
			                                    .GroupBy(p => p.Recall.Id)
			                                    .Select(rg => {
			                                              var recall = rg.First().Recall;
			                                              return new ComparisonByTypeRecord(recall.Name, recall.Description, rg.Count(), allPendingRecallsCount);
			                                            });

			// Any runs the deferred query; it runs again in AddRange and Count below.
			newComparison.IsAnyDataIncluded = continuingCareData.Any();
			if (newComparison.IsAnyDataIncluded)
			{
				newComparison.ContinuingCareData.AddRange(continuingCareData);
				// The totals row has an empty name, the number of types as a formatted string in
				// the description slot, and the full count as both value and denominator.
				newComparison.TotalsRecord = new ComparisonByTypeRecord(String.Empty, continuingCareData.Count().ToString("N0"), allPendingRecallsCount, allPendingRecallsCount);
				var comparisonChart = BuildComparisonByTypeChart(newComparison);
				if (comparisonChart != null)
				{
					newComparison.Charts.Add(comparisonChart);
				}
			}

			return newComparison;
		}

		private ChartData BuildComparisonByTypeChart(ComparisonByTypeData newComparison)
		{
			if (_options.AreCCComparisonChartsIncluded)
			{
				// Top ten types by patient count, with ties broken by natural name order.
				var dataForBarChart = newComparison.ContinuingCareData.OrderByDescending(cc => cc.PatientsNumberValue)
				                                   .ThenBy(cc => cc.CCName, new NaturalComparer())
				                                   .Take(10);
				// A chart with a single bar is not built.
				if (dataForBarChart.Count() > 1)
				{
					// The "(Top 10)" suffix is decided from the full list, not from the ten taken.
					var isTopTenOnly = newComparison.ContinuingCareData.Count > 10;
					return ChartDataBuilder.Bar().Build(
						"Continuing Care Comparison by Type" + (isTopTenOnly ? " (Top 10)" : string.Empty),
						"Number of Patients",
						dataForBarChart.Select(t => new ChartLegendData(t.CCName)),
						dataForBarChart.Select(t => (object)t.PatientsNumberValue).ToArray());
				}
			}
			return null;
		}
		#endregion
	}
}
