/*
 * Builds the data model for a new-patient summary report. It loads patients through an ad-hoc
 * repository query keyed by the report options and groups them by provider, referral source or
 * postal prefix when subtotals are on, or into one group otherwise. Each patient becomes a row of
 * formatted payment sums, and these rows feed the group totals, the grand totals and the charts.
 * Generate fixes the order: groups first, then grand totals from those groups, then charts from
 * both. The options object is shared state, and BuildPatientZip writes back into it.
 */
using Rallato.Common.Helpers;
using Rallato.Common.Progress;
using Rallato.Common.Referral;
using Rallato.Common.Repository;
using Newtonsoft.Json;
using Report.Common.Helpers;
using Report.Common.Models;
using Report.Common.Models.Charts;
using Report.Common.ReportBase;
using Report.Common.Services;
using Report.NewPatientSummary.Models;
using Report.NewPatientSummary.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using GroupData = Report.NewPatientSummary.Models.GroupData;
using PatientData = Report.NewPatientSummary.Models.PatientData;
using ReportData = Report.NewPatientSummary.Models.ReportData;
using TotalsData = Report.NewPatientSummary.Models.TotalsData;
using Patient = Report.NewPatientSummary.Models.Patient;
using Referral = Report.NewPatientSummary.Models.Referral;



namespace Report.NewPatientSummary
{
	public class NewPatientSummaryReport : IReport
	{
		public const string ReferralPrefix = "Referral";
		public const string ProviderPrefix = "Provider";
		/// <summary>
		/// Marker for a missing value: used as the referral name, postal prefix or insurance text
		/// when there is none, and matched case-insensitively in BuildGroupsCharts to swap in a
		/// readable legend label.
		/// </summary>
		public const string NoneString = "\nnone";
		public const string NoneQuotedString = "\"none\"";
		public const string NoReferralString = "No Referral";
		public const string NaString = "na";
		/// <summary>
		/// Prefixed to the names of inactive referral sources and groups so archived entries stand
		/// out in rows, labels and chart legends.
		/// </summary>
		public const string ArchivedString = "<A>";
		public const string ByReferralPieChartTitle = "New Patients by Referral";
		public const string ByReferralBarChartTitle = "Tx Planned, Completed, and Payments by Referral";
		public const string ByProviderPieChartTitle = "New Patients by Provider";
		public const string ByProviderBarChartTitle = "Tx Planned, Completed, and Payments by Provider";
		public const string ByZipCodePieChartTitleTemplate = "New Patients by {0}";
		public const string ByZipCodeBarChartTitleTemplate = "Tx Planned, Completed, and Payments by {0}";

		private readonly ReportOptionsData _options;
		private readonly IUnitOfWork _unitOfWork;
		private readonly IRegionalStringProviderService _regionalStringProviderService;
		private readonly ReportHeaderDirector _headerDirector;

		public NewPatientSummaryReport(ReportOptionsData options, IUnitOfWork unitOfWork, IRegionalStringProviderService regionalStringProviderService, ReportHeaderDirector headerDirector)
		{
			_options = options;
			_unitOfWork = unitOfWork;
			_regionalStringProviderService = regionalStringProviderService;
			// The mail label is read once here; NoMailString is derived from it, so a label of
			// "Zip" gives "No Zip".
			MailString = regionalStringProviderService.GetMailString();
			NoMailString = "No " + MailString;
			_headerDirector = headerDirector;
		}

		public string MailString { get; }

		public string NoMailString { get; }

		public string Title => Resources.Title;

		public string GetTemplate() => Resources.Template;

		public object Generate()
		{

			// Grand totals and charts both depend on these groups. BuildHeader runs after them and
			// throws InvalidOperationException if either range date is missing.
			var groups = BuildGroups();
			var grandTotals = BuildGrandTotalsData(groups);
			var model = new ReportData
			{
				Groups = groups,
				Header = BuildHeader(),
				GrandTotals = grandTotals,
				Charts = BuildCharts(grandTotals, groups),
				Options = _options,
				JSDependencies = { Resources.RALLATOTruncate, Report.Common.Properties.Resources.ellipsize }
			};
			return model;
		}

		private protected List<GroupData> BuildGroups()
		{
			List<GroupData> groupsData = new();
			// Materialized once so that grouping and every later pass work on the same loaded
			// patients.
			List<Patient> patients = _unitOfWork.GetRepository<Patient>().LoadAdHocByKey("NewPatientFilterKey", _options).ToList();
			var groups = GroupPatients(patients).OrderBy(g => g.Key.Name, new GroupsNameComparer());
			foreach (IGrouping<GroupKey, Patient> group in groups)
			{
				GroupData groupData = new();
				// Rows inside a group are ordered by the patient's display name with natural
				// ordering, so numbers inside names sort numerically.
				foreach (Patient patient in group.OrderBy(p => p.ToString(), new NaturalComparer()))
				{
					PatientData patientData = BuildPatientData(patient);
					groupData.Patients.Add(patientData);
				}

				// Without subtotals the single group carries only its patient rows. Grand totals
				// read the rows directly, so they do not need Key, Name or Totals.
				if (_options.IsSubtotalIncluded)
				{
					groupData.Key = group.Key.Name;
					groupData.IsActive = group.Key.IsActive;
					groupData.Name = BuildGroupLabel(group.Key);
					groupData.Totals = BuildGroupTotalsData(groupData);
				}

				groupsData.Add(groupData);
			}

			return groupsData;
		}

		private protected IEnumerable<IGrouping<GroupKey, Patient>> GroupPatients(List<Patient> patients)
		{
			// With subtotals off every patient gets the same empty key, so there is one group, or
			// none at all when no patients were loaded.
			if (_options.IsSubtotalIncluded)
			{
				switch (_options.PatientSortRange)
				{
					case PatientSortRange.PrimaryProvider:
						return patients.GroupBy(p => new GroupKey(p.Provider));
					case PatientSortRange.ReferredBy:
						// Uses the same earliest-referral choice as the patient row, so a
						// patient's group matches the ReferredBy shown on that patient's row.
						return patients.GroupBy(p => BuildReferredBy(p.Referrals));
					case PatientSortRange.ZipCode:
						return patients.GroupBy(p => new GroupKey(BuildPatientZip(p)));
					default:
						return null;
				}
			}

			return patients.GroupBy(p => new GroupKey(string.Empty));
		}

		private protected string BuildGroupLabel(GroupKey key)
		{
			if (_options.IsSubtotalIncluded)
			{
				switch (_options.PatientSortRange)
				{
					case PatientSortRange.PrimaryProvider:
						return "Provider " + key.Name;
					case PatientSortRange.ReferredBy:
						// For example, an inactive source named Smith gives "Referral <A>Smith",
						// and a missing source gives Referral "none".
						return "Referral " + (GroupsNameComparer.IsNone(key.Name) ? NoneQuotedString : (key.IsActive ? string.Empty : ArchivedString) + key.Name);
					case PatientSortRange.ZipCode:
						return _regionalStringProviderService.GetMailString() + " " + (GroupsNameComparer.IsNone(key.Name) ? NoneQuotedString : key.Name);
				}
			}

			return NoneString;
		}

		/// <summary>
		/// Maps one patient to a report row. Amounts are kept both as raw decimals for totals and
		/// charts and as culture currency strings for display.
		/// </summary>
		private protected PatientData BuildPatientData(Patient patient)
		{
			string insurance = BuildInsurance(patient);

			bool isInsurancePresent = !string.IsNullOrWhiteSpace(insurance);

			decimal completedPayment = CalculateCompletedPayment(patient.Transactions);

			decimal? insurancePayment = CalculateInsurancePayment(patient.Transactions);

			decimal patientPayment = CalculatePatientPayment(patient.Transactions);

			decimal treatmentPayment = CalculateTreatmentPayment(patient.Transactions);

			// Only insurance and patient payments make up the total; planned and completed
			// treatment amounts do not. With no insurance rows and 50 in patient payments, the
			// total is 50 and the insurance display is "na".
			decimal totalPayment = insurancePayment.GetValueOrDefault() + patientPayment;

			GroupKey referredBy = BuildReferredBy(patient.Referrals);

			// DateTime.MinValue serves as the "no date" marker for the last visit and the next
			// appointment, and both then display as empty strings.
			PatientData patientData = new()
			{
				Id = patient.Id,
				Provider = patient.Provider,
				FirstVisitDate = patient.FirstVisitDate.ToString("d"),
				Age = CalculatePatientAge(patient, DateTime.Today),
				IsPatientActive = patient.IsActive,
				LastVisitDate = patient.LastVisitDate == DateTime.MinValue ? string.Empty : patient.LastVisitDate.ToString("d"),
				PatientName = patient.ToString(),
				Zip = BuildPatientZip(patient),
				CompletedPaymentAmount = completedPayment,
				CompletedPaymentDisplay = completedPayment.ToString("C"),
				InsurancePaymentAmount = insurancePayment.GetValueOrDefault(),
				InsurancePaymentDisplay = insurancePayment is null ? NaString : insurancePayment.Value.ToString("C"),
				PatientPaymentAmount = patientPayment,
				PatientPaymentDisplay = patientPayment.ToString("C"),
				TreatmentPaymentAmount = treatmentPayment,
				TreatmentPaymentDisplay = treatmentPayment.ToString("C"),
				TotalPaymentAmount = totalPayment,
				TotalPaymentDisplay = totalPayment.ToString("C"),
				ReferredBy = (referredBy.IsActive ? string.Empty : ArchivedString) + referredBy.Name,
				IsSingleReferred = BuildIsSingleReferred(patient.Referrals),
				ContinuingCare = BuildContinuingCare(patient.Recalls),
				Insurance = !isInsurancePresent ? NoneString : insurance,
				NextAppointment = patient.NextAppointment.AppointmentDate == DateTime.MinValue ? string.Empty : patient.NextAppointment.AppointmentDate.ToString("d"),
				BillingType = patient.Aging.BillingType.ToString("D")

			};

			return patientData;
		}

		/// <summary>
		/// Sets UseCanadianDateFormat on the shared options as a side effect on every call, once
		/// per patient row and once per patient when grouping by postal code.
		/// </summary>
		private protected string BuildPatientZip(Patient patient)
		{
			_options.UseCanadianDateFormat = _regionalStringProviderService.CheckIfBusinessRegionIsCanada();
			var postalCodeLength = _regionalStringProviderService.GetFirstZipLength();

			if (!string.IsNullOrWhiteSpace(patient.Address.ZipCode))
			{
				// Keeps at most the configured prefix length. With a length of 3, "K1A0B1" gives
				// "K1A" and "12" stays "12"; a blank code gives NoneString.
				return patient.Address.ZipCode.Substring(0, postalCodeLength > patient.Address.ZipCode.Length ? patient.Address.ZipCode.Length : postalCodeLength);
			}

			return NoneString;
		}

		private protected bool BuildIsSingleReferred(IEnumerable<Referral> patientReferrals)
		{
			// Rows with ReferralActId 0 are ignored and repeated act ids count once. Zero or one
			// distinct referral act returns true.
			return patientReferrals.Where(p => p.ReferralActId != 0).DistinctBy(p => p.ReferralActId).Count() <= 1;
		}

		private protected string CalculatePatientAge(Patient patient, DateTime today)
		{
			if (patient.BirthDate == DateTime.MinValue)
			{
				return string.Empty;
			}

			// Starts from the difference in years and subtracts one if this year's birthday has
			// not come yet. For example, if the birthday falls the day after today in a year 24
			// years later, the subtraction gives 23.
			int age = today.Year - patient.BirthDate.Year;
			if (patient.BirthDate > today.AddYears(-age))
			{
				age--;
			}

			return age.ToString("D");
		}

		private protected decimal CalculatePatientPayment(IEnumerable<Transaction> patientData)
		{
			// Payment transactions carry negative amounts, so the sum is negated to display as
			// positive. Rows with Id 0 are skipped, and DistinctBy keeps a transaction repeated in
			// the data from being counted twice.
			return patientData
				.Where(p => p.Id != 0 && p.ChartStatus == EChartStatus.Financial && p.ProcLogClass == EProcLogClass.Payment)
				.DistinctBy(p => p.Id).Sum(p => p.Amount) * decimal.MinusOne;
		}

		private protected decimal? CalculateInsurancePayment(IEnumerable<Transaction> patientData)
		{
			var insurancePayment = patientData
				.Where(p => p.Id != 0 && p.ChartStatus == EChartStatus.Financial && p.ProcLogClass == EProcLogClass.Insurance)
				.DistinctBy(p => p.Id);
			var amount = insurancePayment
				.Sum(i => i.Amount) * decimal.MinusOne;

			// Returns null only when there are no insurance rows, so the row shows "na" rather
			// than a zero amount. Rows that sum to zero still return 0.
			if (!insurancePayment.Any())
			{
				return null;
			}

			return amount;
		}

		private protected decimal CalculateTreatmentPayment(IEnumerable<Transaction> patientData)
		{
			// Planned treatment is counted from TreatmentPlanA chart status. Unlike payments,
			// these amounts are summed without negation.
			return patientData.Where(p => p.Id != 0 && p.ChartStatus == EChartStatus.TreatmentPlanA)
				.DistinctBy(p => p.Id).Sum(t => t.Amount);
		}

		private protected decimal CalculateCompletedPayment(IEnumerable<Transaction> patientData)
		{
			return patientData.Where(p => p.Id != 0 && p.ChartStatus == EChartStatus.Completed)
				.DistinctBy(p => p.Id).Sum(c => c.Amount);
		}

		private protected string BuildInsurance(Patient patient)
		{
			if (patient.PrimaryInsuranceId == 0 && patient.PrimaryMedicalInsuranceId == 0)
			{
				return string.Empty;
			}
			else
			{
				// The D part comes from the dental ids and the M part from the medical ids.
				// Primary and secondary dental plus primary medical only gives "D2/M1". Dental
				// primary alone gives "D1/", which Trim turns into "D1". A secondary id counts
				// only when its primary id is set.
				return ((patient.PrimaryInsuranceId != 0 ? (patient.SecondaryInsuranceId != 0 ? "D2" : "D1") + "/" : string.Empty)
					+ (patient.PrimaryMedicalInsuranceId != 0 ? (patient.SecondaryMedicalInsuranceId != 0 ? "M2" : "M1") : string.Empty)).Trim('/');
			}
		}

		private protected List<string> BuildContinuingCare(IEnumerable<Recall> patientData)
		{
			// Keeps recalls with a real Id, orders them by due date and then by name, and drops
			// later repeats of the same Id.
			return patientData.Where(p => p.Id != 0)
				.OrderBy(p => p.DueDate).ThenBy(p => p.ContinuingCare, new NaturalComparer())
				.DistinctBy(p => p.Id).Select(c => c.ContinuingCare).ToList();
		}

		private protected GroupKey BuildReferredBy(IEnumerable<Referral> referrals)
		{
			GroupKey referredBy = new GroupKey();
			// Referrals are ordered by act date, with ties broken naturally by last name, so
			// FirstOrDefault on each type yields the earliest act of that type.
			var orderedReferrals = referrals.Where(p => p.ReferralActId != 0).OrderBy(p => p.ReferralActDate).ThenBy(p => p.LastName, new NaturalComparer());

			var referringDoctor = orderedReferrals.Where(p => p.ReferralType == EReferralType.ByOther)
				.DistinctBy(p => p.ReferralActId);
			var referringPatient = orderedReferrals.Where(p => p.ReferralType == EReferralType.ByPatient)
				.DistinctBy(p => p.ReferralActId);

			var doctorFirst = referringDoctor.FirstOrDefault();
			var patientFirst = referringPatient.FirstOrDefault();

			Referral? referredByRecord;

			if (doctorFirst != null && patientFirst != null)
			{
				// When both kinds exist, the earlier date wins, and a tie goes to the referral
				// from another doctor.
				referredByRecord = doctorFirst.ReferralActDate <= patientFirst.ReferralActDate ? doctorFirst : patientFirst;
			}
			else if (doctorFirst != null)
			{
				referredByRecord = doctorFirst;
			}
			else
			{
				referredByRecord = patientFirst;
			}

			// With no referral the name is NoneString and IsActive is true, so no archived marker
			// is prefixed.
			referredBy.Name = referredByRecord?.ToString() ?? NoneString;
			referredBy.IsActive = referredByRecord?.IsActive ?? true;

			return referredBy;
		}

		private protected TotalsData BuildGrandTotalsData(IEnumerable<GroupData> patientsData)
		{
			// DistinctBy on Id counts a patient only once even if the same patient appears in more
			// than one group.
			var patients = patientsData.SelectMany(g => g.Patients).DistinctBy(p => p.Id);

			return BuildTotalsData(patients);
		}

		private protected TotalsData BuildGroupTotalsData(GroupData patientsData)
		{
			return BuildTotalsData(patientsData.Patients);
		}

		private protected TotalsData BuildTotalsData(IEnumerable<PatientData> patients)
		{
			TotalsData data = new()
			{
				NewPatientsCountValue = patients.Count(),
				TxPalnedAmountValue = patients.Select(p => p.TreatmentPaymentAmount).Sum(),
				CompletedAmountValue = patients.Select(p => p.CompletedPaymentAmount).Sum(),
				PatientPaymentsAmountValue = patients.Select(p => p.PatientPaymentAmount).Sum(),
				InsurancePaymentsAmountValue = patients.Select(p => p.InsurancePaymentAmount).Sum(),
				TotalPaymentsAmountValue = patients.Select(p => p.TotalPaymentAmount).Sum()
			};

			// The numeric *Value fields feed the charts and sorting; the string fields are display
			// text in the current culture's format.
			data.NewPatientsCount = data.NewPatientsCountValue.ToString();
			data.TxPalnedAmount = data.TxPalnedAmountValue.ToString("C");
			data.CompletedAmount = data.CompletedAmountValue.ToString("C");
			data.PatientPaymentsAmount = data.PatientPaymentsAmountValue.ToString("C");
			data.InsurancePaymentsAmount = data.InsurancePaymentsAmountValue.ToString("C");
			data.TotalPaymentsAmount = data.TotalPaymentsAmountValue.ToString("C");

			return data;
		}

		private HeaderData BuildHeader()
		{
			if (_options.RangeStartDate == null)
			{
				throw new InvalidOperationException();
			}

			var startDate = _options.RangeStartDate.GetValueOrDefault();

			if (_options.RangeEndDate == null)
			{
				throw new InvalidOperationException();
			}

			var endDate = _options.RangeEndDate.GetValueOrDefault();

			return _headerDirector.Construct(new ReportHeaderBuilder()
				.WithTitle(Title)
				.WithSubTitle(BuildSubtitle())
				.WithDateString("Patients with a first visit date for", startDate, endDate)
				.WithSelectedProviders(_options.SelectedProviders)
				.WithSelectedBillingTypes(_options.SelectedBillingTypes));
		}

		/// <summary>
		/// Both referral kinds selected gives the all-or-modified clause plus the not-referred
		/// clause. Neither selected gives only the not-referred text. Exactly one selected is
		/// always reported as modified.
		/// </summary>
		private string BuildSubtitle()
		{
			StringBuilder builder = new();
			if (_options.IsReferredByPatientIncluded && _options.IsReferredByOtherIncluded)
			{
				builder.Append(CheckReferralsRangeModification() ? Resources.ModifiedReferredString : Resources.AllReferredPatientsString);
				builder.Append(" and ");
				builder.Append(_options.IsNotReferredSelected ? Resources.NotReferredIncludedString : Resources.OnlyReferredIncludedString);
			}
			else if (_options.IsReferredByPatientIncluded == false && _options.IsReferredByOtherIncluded == false)
			{
				builder.Append(Resources.NotReferredIncludedString);
			}
			else
			{
				builder.Append(Resources.ModifiedReferredString);
				builder.Append(" and ");
				builder.Append(_options.IsNotReferredSelected ? Resources.NotReferredIncludedString : Resources.OnlyReferredIncludedString);
			}

			return builder.ToString();
		}

		/// <summary>
		/// Returns true when any bound of the patient range or the referred-by range has been set.
		/// </summary>
		private bool CheckReferralsRangeModification()
		{
			bool patients = true;
			bool referrals = true;
			if (string.IsNullOrWhiteSpace(_options.StartPatient) && string.IsNullOrWhiteSpace(_options.EndPatient))
			{
				patients = false;
			}

			if (string.IsNullOrWhiteSpace(_options.StartReferredBy) && string.IsNullOrWhiteSpace(_options.EndReferredBy))
			{
				referrals = false;
			}

			return patients || referrals;
		}

		private protected List<ChartData> BuildCharts(TotalsData grandTotals, IEnumerable<GroupData> groups)
		{
			var charts = new List<ChartData>();
			// Charts are skipped entirely when disabled or when there are fewer than two new
			// patients. Per-group charts also need subtotals and more than one group, while the
			// grand-totals bar is added in every other case.
			if (!_options.AreChartsIncluded || grandTotals.NewPatientsCountValue < 2)
			{
				return charts;
			}

			if (_options.IsSubtotalIncluded && groups.Count() > 1)
			{
				switch (_options.PatientSortRange)
				{
					case PatientSortRange.ReferredBy:
						charts.AddRange(BuildReferredByCharts(grandTotals, groups));
						break;
					case PatientSortRange.PrimaryProvider:
						charts.AddRange(BuildProviderCharts(grandTotals, groups));
						break;
					case PatientSortRange.ZipCode:
						charts.AddRange(BuildZipCodeCharts(grandTotals, groups));
						break;
					default:
						Console.WriteLine($"{_options.PatientSortRange} chart is not implemented");
						break;
				}
			}

			// The legend order must match the order of the five values in charData, since each
			// label is paired with its value by position.
			List<ChartLegendData> chartLegends = new[] { "Tx Planned", "Completed", "Pat Pmt", "Ins Pmt", "Total Pmt" }
				.Select(l => new ChartLegendData(l)).ToList();
			var charData = new object[]
			{
				grandTotals.TxPalnedAmountValue, grandTotals.CompletedAmountValue, grandTotals.PatientPaymentsAmountValue, grandTotals.InsurancePaymentsAmountValue, grandTotals.TotalPaymentsAmountValue
			};
			ChartData grandchart = ChartDataBuilder.Bar().Build("Grand Totals", "Amount", chartLegends, charData);
			charts.Add(grandchart);

			return charts;
		}

		private protected List<ChartData> BuildReferredByCharts(TotalsData grandTotals, IEnumerable<GroupData> groups)
		{
			return BuildGroupsCharts(grandTotals, groups, ByReferralPieChartTitle, ByReferralBarChartTitle);
		}

		private protected List<ChartData> BuildProviderCharts(TotalsData grandTotals, IEnumerable<GroupData> groups)
		{
			return BuildGroupsCharts(grandTotals, groups, ByProviderPieChartTitle, ByProviderBarChartTitle);
		}

		private protected List<ChartData> BuildZipCodeCharts(TotalsData grandTotals, IEnumerable<GroupData> groups)
		{
			return BuildGroupsCharts(grandTotals, groups, string.Format(ByZipCodePieChartTitleTemplate, MailString), string.Format(ByZipCodeBarChartTitleTemplate, MailString));
		}

		private protected List<ChartData> BuildGroupsCharts(TotalsData grandTotals, IEnumerable<GroupData> groups, string pieName, string barName)
		{
			List<ChartData> charts = [];
			// Keeps the ten largest groups by patient count, with ties ordered by key. Groups
			// without Totals count as zero.
			var orderedGroups = groups.OrderByDescending(g => g.Totals?.NewPatientsCountValue ?? 0).ThenBy(g => g.Key)
				.Take(10);
			bool isOtherExist = groups.Count() > 10;
			var noneReplacementString = GetNoneReplacementString();
			string pieTitle = pieName;
			string barTitle = barName;
			// A group whose key is NoneString gets the readable replacement label, for example "No
			// Referral" when grouping by referral.
			List<ChartLegendData> pieLegend = [.. orderedGroups.Select(g =>
			string.Equals(g.Key, NoneString, StringComparison.OrdinalIgnoreCase)
				? noneReplacementString
				: (g.IsActive ? string.Empty : ArchivedString) + g.Key).Select(l => new ChartLegendData(l))];
			// Each slice is the group's share of all new patients, so 30 out of 120 gives 0.25.
			List<double> pieData = [.. orderedGroups.Select(g =>
			grandTotals.NewPatientsCountValue > 0 ? (g.Totals?.NewPatientsCountValue ?? 0) / (double)grandTotals.NewPatientsCountValue : 0)];

			if (isOtherExist)
			{
				pieTitle += " (Top 10)";
				barTitle += " (Top 10)";
				// The Others slice is whatever share the top ten do not cover. For example, with
				// 100 patients in 12 groups where the top ten hold 90, Others is 0.10 and shows as
				// "10%".
				double otherPatientCount = 1 - pieData.Sum();
				pieData.Add(otherPatientCount);
				pieLegend.Add(new ChartLegendData("Others") { Value = otherPatientCount.ToString("p0") });
			}

			// Each legend entry's Value becomes its slice as a whole percent, so a share of 0.25
			// shows "25%".
			for (int i = 0; i < pieLegend.Count; i++)
			{
				pieLegend[i].Value = pieData.ElementAtOrDefault(i).ToString("p0");
			}

			ChartData topCharts = ChartDataBuilder.Pie().Build(pieTitle, pieLegend, pieData);
			charts.Add(topCharts);

			var chartDataByPayment = new List<decimal[]>
			{
				orderedGroups.Select(g => g.Totals?.TxPalnedAmountValue ?? decimal.Zero).ToArray(),
				orderedGroups.Select(g => g.Totals?.CompletedAmountValue ?? decimal.Zero).ToArray(),
				orderedGroups.Select(g => g.Totals?.TotalPaymentsAmountValue ?? decimal.Zero).ToArray()
			};
			// Palette entries 0, 1 and 4 are used so these three series keep the colors that Tx
			// Planned, Completed and Total Pmt have at those positions in the five-series
			// grand-totals chart.
			var barChartOptions = BarChartOptions.Default;
			var oldColors = barChartOptions.Colors;
			barChartOptions.Colors = [oldColors[0], oldColors[1], oldColors[4]];
			// Take(10) drops the Others legend entry, because the bar data holds only the top-ten
			// groups.
			ChartData barCharts = ChartDataBuilder.Bar().Build(barTitle, "Amount", pieLegend.Take(10), chartDataByPayment, barChartOptions);
			barCharts.Colors =
			[
				new ChartLegendData("Tx Planned", 0u),
				new ChartLegendData("Completed", 1u),
				new ChartLegendData("Total Pmt", 4u)
			];
			charts.Add(barCharts);

			return charts;
		}

		private string GetNoneReplacementString()
		{
			// Provider groups have no replacement text, so a missing provider appears as an empty
			// legend label.
			var noneReplacementString = _options.PatientSortRange switch
			{
				PatientSortRange.ReferredBy => NoReferralString,
				PatientSortRange.ZipCode => NoMailString,
				PatientSortRange.PrimaryProvider => string.Empty,
				_ => string.Empty,
			};
			return noneReplacementString;
		}
	}
}
