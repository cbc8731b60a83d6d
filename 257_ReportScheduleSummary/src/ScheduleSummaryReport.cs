/*
 * Builds the schedule summary report from providers, appointments, week schedules and production
 * transactions loaded through the unit of work. Generate assembles the header, the appointment
 * rows and the optional help text. BuildAppointmentsData computes one ProviderData per selected
 * provider through BuildProviderData and always ends with a grand total row from BuildGrandTotal.
 * BuildAppointmentProvider turns each ProviderData into display strings using the percent and
 * average helpers. The shared _options object supplies the date range, the selected providers, the
 * flags and the repository filter arguments.
 */
using Rallato.Common.Repository;
using Report.Common.Extentions;
using Report.Common.Models;
using Report.Common.ReportBase;
using Report.Common.Services;
using Report.ScheduleSummary.Models;
using Report.ScheduleSummary.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Rallato.Common;
using Rallato.Common.Appointment;
using Rallato.Common.Helpers;
using Options = Rallato.Common.OptionKey;

namespace Report.ScheduleSummary
{
    /// <summary>
    /// Builds its result only on demand through Generate, so nothing is loaded until the report is
    /// generated.
    /// </summary>
    public class ScheduleSummaryReport : IReport
    {
        #region Constants
        /// <summary>
        /// Shown as the provider name on the grand total row in place of a provider display name.
        /// </summary>
        private const string GrandTotalTitle = "ALL Report Providers";
        /// <summary>
        /// Schedule id that marks practice-level week schedules; it is always matched together with
        /// the Practice resource type and a week type.
        /// </summary>
        private const string PracticeScheduleId = "-PR-";
        #endregion
        #region Properties
        /// <summary>
        /// Passed whole to every ad hoc repository load as the filter argument and read for the
        /// date range, the provider list and every include flag.
        /// </summary>
        private readonly ReportOptionsData _options;
        private readonly IUnitOfWork _unitOfWork;
        private readonly IOptionsProviderService _optionsService;
        private readonly IDailyScheduleService _dailyScheduleService;
        private readonly IDateService _dateService;
        private readonly ReportHeaderDirector _headerDirector;
        #endregion

        #region Constructors
        /// <summary>
        /// Stores the dependencies as given without checking them, so a null one fails only when
        /// first used.
        /// </summary>
        public ScheduleSummaryReport(ReportOptionsData options, IUnitOfWork unitOfWork, IOptionsProviderService optionsService, IDailyScheduleService dailyScheduleService, IDateService dateService, ReportHeaderDirector headerDirector)
        {
            _options = options;
            _unitOfWork = unitOfWork;
            _optionsService = optionsService;
            _dailyScheduleService = dailyScheduleService;
            _dateService = dateService;
            _headerDirector = headerDirector;
        }
        #endregion

        #region IReport Members

        public string Title
        {
            get { return Resources.Title; }
        }

        public string GetTemplate()
        {
            return Resources.Template;
        }

        /// <summary>
        /// Loads every provider once so that BuildProviderData can look up display names and
        /// inactive state without querying again for each provider.
        /// </summary>
        public object Generate()
        {
            var providers = _unitOfWork.GetRepository<Provider>().LoadAll();
            return new ReportData
            {
                Options = _options,
                Header = _headerDirector.Construct(new ReportHeaderBuilder().WithTitle(Title)
                                                                            .WithSubTitle(BuildHeaderSubtitle(_options.IsProductionAdjustmentsIncluded, _options.UseProcedureDate))
                                                                            .WithDateString("Provider schedules and appointments for", _options.RangeStartDate, _options.RangeEndDate)
                                                                            .WithSelectedProviders(_options.Providers, true, true)),
                Appointments = BuildAppointmentsData(providers),
                HelpText = BuildHelpText()
            };
        }
        #endregion

        #region Private Members
        /// <summary>
        /// Returns null when help text is excluded. Otherwise it reuses the AppointmentData shape
        /// so that each column carries its help string instead of a value. The scheduled-hours help
        /// depends on the same double-time flag that BuildProviderData passes to GetMinutes.
        /// </summary>
        private AppointmentData BuildHelpText()
        {
            if (!_options.IsHelpTextIncluded)
                return null;

            return new AppointmentData
            {
                TotalHoursForAppointments = Resources.TotalHoursForAppointmentsHelp,
                TotalScheduledHours = _options.IsDoubleTimeIncluded
                        ? Resources.TotalScheduledHoursIncludeDobuleHelp
                        : Resources.TotalScheduledHoursExcludeDoubleHelp,
                TotalUnscheduledHours = Resources.TotalUnscheduledHoursHelp,
                PercentOfScheduledHours = Resources.PercentOfScheduledHoursHelp,
                PercentOfUnscheduledHours = Resources.PercentOfUnscheduledHoursHelp,
                AverageProductionPerAppointment = Resources.AverageProductionPerAppointmentHelp,
                AverageProductionPerScheduledHour = Resources.AverageProductionPerScheduledHourHelp,
                TotalBrokenAppointments = Resources.TotalBrokenAppointmentsHelp,
                PercentOfBrokenAppointments = Resources.PercentOfBrokenAppointmentsHelp,
                PercentOfNewPatients = Resources.PercentOfNewPatientsHelp,
                AveragePatientsScheduledPerHourForAppointments = Resources.AveragePatientsScheduledPerHourForAppointmentsHelp,
                AveragePatientsScheduledPerScheduledHour = Resources.AveragePatientsScheduledPerScheduledHourHelp
            };
        }

        /// <summary>
        /// Returns the provider rows, if any are shown, followed by one grand total row, which is
        /// always last.
        /// </summary>
        private List<AppointmentData> BuildAppointmentsData(IEnumerable<Provider> providers)
        {
            var results = new List<AppointmentData>();
            var appointmentsRepository = _unitOfWork.GetRepository<Models.Appointment>();
            var schedulesRepository = _unitOfWork.GetRepository<WeekSchedule>();
            var transactionRepository = _unitOfWork.GetRepository<Transaction>();
            // Each load uses a named filter key with the options. Transactions also receive the
            // adjustment codes, which are empty unless production adjustments are included.
            var appointments = appointmentsRepository.LoadAdHocByKey("ProviderAppointmentsFilterKey", _options);
            var schedules = schedulesRepository.LoadAdHocByKey("ProviderSchedulesFilterKey", _options);
            var transactions = transactionRepository.LoadAdHocByKey("ProviderTransactionsFilterKey", _options, BuildAdjustmentsForSearch());

            // Picks the practice's default week schedule from the loaded schedules. The service
            // default at the next line replaces it only when none matches.
            var practiceDefault = schedules.FirstOrDefault(schedule => schedule.Id == PracticeScheduleId &&
                                                              schedule.Type == Rallato.Common.Progress.EResourceType.Practice &&
                                                              schedule.ScheduleType == WeekSchedule.WeekType.Default);
            practiceDefault = practiceDefault ?? _dailyScheduleService.GetDefaultSchedule();
            // Custom practice week schedules are passed on as holidays. The query is lazy, so it
            // is evaluated again for each provider's daily schedule build.
            var practiceCustomHolidays = schedules.Where(schedule => schedule.Id == PracticeScheduleId &&
                                                               schedule.Type == Rallato.Common.Progress.EResourceType.Practice &&
                                                               schedule.ScheduleType == WeekSchedule.WeekType.Custom);


            // ToList makes each provider's data computed once and reused for both the provider
            // rows and the grand total sums.
            var providersData = _options.Providers.Select(provider => BuildProviderData(provider, providers, appointments, schedules, transactions, practiceDefault, practiceCustomHolidays)).ToList();
            // Provider rows appear only when sections are enabled and at least one provider has a
            // non-zero value. When every provider is all zero, only the grand total row is
            // returned.
            if (_options.IsProviderSectionsIncluded && providersData.Any(p => p.NotAllDataIsZero))
            {
                results.AddRange(providersData.Select(BuildAppointmentProvider));
            }
            results.Add(BuildGrandTotal(providersData, appointments));
            return results;
        }

        /// <summary>
        /// Minutes, appointment counts, broken counts and production are summed from the provider
        /// data. Patient counts are recomputed from the whole appointment sequence, so a patient
        /// seen by two providers counts once per provider but only once here.
        /// </summary>
        private AppointmentData BuildGrandTotal(IEnumerable<ProviderData> providersData, IEnumerable<Models.Appointment> appointments)
        {
            var data = new ProviderData();
            // One group per distinct patient among non-broken appointments that have a patient.
            // For example, patient 5 booked twice gives one group.
            var todaySchedules = appointments.Where(a => !a.IsBroken && a.PatientId != 0).GroupBy(a => a.PatientId);
            // Non-broken appointments without a patient (PatientId 0) or flagged as new patients
            // count one by one, not per patient.
            var newPatientAppointments = appointments.Count(a => !a.IsBroken && (a.PatientId == 0 || a.IsNewPatient));

            data.Provider = GrandTotalTitle;
            data.TotalMinutes = providersData.Sum(p => p.TotalMinutes);
            data.ScheduledMinutes = providersData.Sum(p => p.ScheduledMinutes);
            // Can go negative when appointment minutes exceed scheduled minutes. CalculatePercent
            // then shows 0% for the unscheduled share.
            data.UnscheduledMinutes = data.TotalMinutes - data.ScheduledMinutes;
            data.AppointmentsCount = providersData.Sum(p => p.AppointmentsCount);
            data.BrokenAppointmentsCount = providersData.Sum(p => p.BrokenAppointmentsCount);
            data.TotalProduction = providersData.Sum(p => p.TotalProduction);
            // Example: patient 5 booked twice plus one appointment with PatientId 0 gives 1 + 1 =
            // 2 patients.
            data.PatientAppointmentsCount = newPatientAppointments + todaySchedules.Count();
            // Adds every distinct patient group in which any appointment is a first visit to the
            // count of no-patient and new-patient appointments.
            data.NewPatientAppointmentsCount = (newPatientAppointments + todaySchedules.Count(g => g.Any(a => a.IsFirstVisitAppointment)));

            var overallTotalTime = new TimeSpanString(data.TotalMinutes);
            data.TotalHoursDisplay = overallTotalTime.Hours;
            data.TotalMinutesDisplay = overallTotalTime.Minutes;
            var overallScheduledTime = new TimeSpanString(data.ScheduledMinutes);
            data.ScheduledHoursDisplay = overallScheduledTime.Hours;
            data.ScheduledMinutesDisplay = overallScheduledTime.Minutes;
            var overallUnscheduledTime = new TimeSpanString(data.UnscheduledMinutes);
            data.UnscheduledHoursDisplay = overallUnscheduledTime.Hours;
            data.UnscheduledMinutesDisplay = overallUnscheduledTime.Minutes;
            // Fractional hours are used as divisors for the per-hour averages. For example, 90
            // minutes gives 1.5.
            data.ScheduledHour = ToHours(data.ScheduledMinutes);
            data.TotalHour = ToHours(data.TotalMinutes);
            // Reported as non-zero when any provider has a non-zero raw value.
            data.NotAllDataIsZero = providersData.Any(p => p.NotAllDataIsZero);

            return BuildAppointmentProvider(data);
        }

        /// <summary>
        /// Computes raw minutes, counts and production for one provider id and pre-splits the three
        /// durations into hour and minute display parts.
        /// </summary>
        private ProviderData BuildProviderData(string provider, IEnumerable<Provider> providers, IEnumerable<Models.Appointment> appointments, IEnumerable<WeekSchedule> schedules, IEnumerable<Transaction> transactions, WeekSchedule practiceDefault, IEnumerable<WeekSchedule> practiceCustomHolidays)
        {
            var data = new ProviderData();
            // An id with no matching provider leaves the display name null and treats the provider
            // as active.
            var providerObj = providers.FirstOrDefault(p => p.Id == provider);
            var isInactiveProvider = providerObj?.IsInactive ?? false;
            var todaySchedules = appointments.Where(a => !a.IsBroken && a.PatientId != 0 && a.ProviderId == provider).GroupBy(a => a.PatientId);
            var newPatientAppointments = appointments.Count(a => !a.IsBroken && (a.PatientId == 0 || a.IsNewPatient) && a.ProviderId == provider);

            data.Provider = providerObj?.ToString("id<I>");
            // Available minutes come from the provider's daily schedules over the report range,
            // clipped to today for inactive providers.
            data.TotalMinutes = CalculateTotalScheduleMinutes(provider, isInactiveProvider, schedules, practiceDefault, practiceCustomHolidays);
            // Sums the minutes of non-broken appointments, counting double-booked time only when
            // the double-time option is set.
            data.ScheduledMinutes = appointments.Where(a => !a.IsBroken && a.ProviderId == provider).GetMinutes(_options.IsDoubleTimeIncluded);
            data.UnscheduledMinutes = data.TotalMinutes - data.ScheduledMinutes;
            data.AppointmentsCount = appointments.Count(a => !a.IsBroken && a.ProviderId == provider);
            // Broken appointments are counted by their status value, a separate predicate from the
            // IsBroken flag used in the other counts.
            data.BrokenAppointmentsCount = appointments.Count(a => a.AppointmentStatus == EAppointmentStatus.Broken && a.ProviderId == provider);
            // Production is the sum of this provider's amounts from the transactions that were
            // already filtered when loaded.
            data.TotalProduction = transactions.Where(t => t.Provider == provider).Sum(t => t.Amount);
            data.PatientAppointmentsCount = newPatientAppointments + todaySchedules.Count();
            data.NewPatientAppointmentsCount = (newPatientAppointments + todaySchedules.Count(g => g.Any(a => a.IsFirstVisitAppointment)));
            var providerTotalTime = new TimeSpanString(data.TotalMinutes);
            data.TotalHoursDisplay = providerTotalTime.Hours;
            data.TotalMinutesDisplay = providerTotalTime.Minutes;
            var providerScheduledTime = new TimeSpanString(data.ScheduledMinutes);
            data.ScheduledHoursDisplay = providerScheduledTime.Hours;
            data.ScheduledMinutesDisplay = providerScheduledTime.Minutes;
            var providerUnscheduledTime = new TimeSpanString(data.UnscheduledMinutes);
            data.UnscheduledHoursDisplay = providerUnscheduledTime.Hours;
            data.UnscheduledMinutesDisplay = providerUnscheduledTime.Minutes;
            data.ScheduledHour = ToHours(data.ScheduledMinutes);
            data.TotalHour = ToHours(data.TotalMinutes);
            // Set true when any of the raw values checked below is non-zero. It decides whether
            // this provider counts toward showing provider sections.
            data.NotAllDataIsZero = IsAnyNonCalculableFieldIsZero(data);

            return data;
        }

        /// <summary>
        /// UnscheduledMinutes is not checked, since it is derived from the two minute totals that
        /// are checked.
        /// </summary>
        private bool IsAnyNonCalculableFieldIsZero(ProviderData data)
        {
            return data.TotalMinutes != 0 ||
                   data.ScheduledMinutes != 0 ||
                   data.AppointmentsCount != 0 ||
                   data.TotalProduction != decimal.Zero ||
                   data.BrokenAppointmentsCount != 0||
                   data.PatientAppointmentsCount != 0 ||
                   data.NewPatientAppointmentsCount != 0;
        }

        /// <summary>
        /// Converts raw provider data into the formatted strings of one report row. Counts use N0,
        /// money uses C and ratios use the percent helpers.
        /// </summary>
        private AppointmentData BuildAppointmentProvider(ProviderData providerData)
        {

            // The denominator for the broken percentage is broken plus non-broken appointments,
            // but only when both are non-zero. Example: 2 broken and 8 kept gives 2/10, shown as
            // 20.00%. With 3 broken and 0 kept the total is 0 and the row shows 0%.
            var brokenAppointmentsTotal = providerData.BrokenAppointmentsCount == 0 || providerData.AppointmentsCount == 0 ?
                0 : providerData.BrokenAppointmentsCount + providerData.AppointmentsCount;
            return new AppointmentData
            {
                ProviderId = providerData.Provider,
                TotalHoursForAppointments = providerData.TotalHoursDisplay,
                TotalScheduledHours = providerData.ScheduledHoursDisplay,
                TotalUnscheduledHours = providerData.UnscheduledHoursDisplay,
                TotalMinutesForAppointments = providerData.TotalMinutesDisplay,
                TotalScheduledMinutes = providerData.ScheduledMinutesDisplay,
                TotalUnscheduledMinutes = providerData.UnscheduledMinutesDisplay,
                PercentOfScheduledHours = CalculatePercent(providerData.ScheduledMinutes, providerData.TotalMinutes, true),
                PercentOfUnscheduledHours = CalculatePercent(providerData.UnscheduledMinutes, providerData.TotalMinutes),
                TotalNumberOfAppointments = providerData.AppointmentsCount.ToString("N0"),
                TotalProductionAmount = providerData.TotalProduction.ToString("C"),
                AverageProductionPerAppointment = CalculateAverageProduction(providerData.TotalProduction, providerData.AppointmentsCount),
                AverageProductionPerScheduledHour = CalculateAverageProduction(providerData.TotalProduction, providerData.ScheduledHour),
                TotalBrokenAppointments = providerData.BrokenAppointmentsCount.ToString("N0"),
                PercentOfBrokenAppointments = CalculatePercent(brokenAppointmentsTotal == 0 ? 0 : providerData.BrokenAppointmentsCount, brokenAppointmentsTotal, true),
                TotalPatientsScheduled = providerData.PatientAppointmentsCount.ToString("N0"),
                TotalNewPatientsScheduled = providerData.NewPatientAppointmentsCount.ToString("N0"),
                PercentOfNewPatients = CalculatePercent(providerData.NewPatientAppointmentsCount, providerData.PatientAppointmentsCount, true),
                AveragePatientsScheduledPerHourForAppointments = CalculateAverage(providerData.PatientAppointmentsCount, providerData.TotalHour),
                AveragePatientsScheduledPerScheduledHour = CalculateAverage(providerData.PatientAppointmentsCount, providerData.ScheduledHour),
                NotAllDataIsZero = providerData.NotAllDataIsZero
            };
        }

        /// <summary>
        /// Divides in floating point and shows 0 instead of dividing by a zero count. The result is
        /// formatted with N, the culture's number format.
        /// </summary>
        private string CalculateAverage(double total, double count)
        {
            return count.IsZero() ? 0.ToString("N") : (total / count).ToString("N");
        }

        /// <summary>
        /// Hours are converted to decimal so that they can divide the decimal production. A zero
        /// divisor yields a zero currency amount.
        /// </summary>
        private string CalculateAverageProduction(decimal total, double count)
        {
            return count.IsZero() ? 0.ToString("C") : (total / Convert.ToDecimal(count)).ToString("C");
        }

        /// <summary>
        /// With the flag false, a 0/0 case yields 100%. That is why unscheduled hours read 100%
        /// when the schedule and the appointments are both empty.
        /// </summary>
        private string CalculatePercent(int recordTotal, int total)
        {
            return CalculatePercent(recordTotal, total, false);
        }

        /// <summary>
        /// Example traces: -30/120 gives 0 %, formatted with P0 and no decimals. 0/0 gives 100%
        /// when the flag is false and 0% when it is true. 90/120 gives 75.00%. 120/120 gives 100%.
        /// </summary>
        private string CalculatePercent(int recordTotal, int total, bool nonLogical100Percent)
        {
            if (recordTotal < 0)
                return 0.ToString("P0");

            //this is for the corner case where the total and recordTotal are 0 (division by 0)
            if (recordTotal == 0 && total == 0)
                return !nonLogical100Percent ? 1.ToString("P") : 0.ToString("P");
            // Any case that reaches the final return, equal non-zero values or a positive record
            // over a zero total such as 30/0, is shown as 100%.
            if (recordTotal != total && total != 0)
                return ((double)recordTotal / (double)total).ToString("P");
            
            return 1.ToString("P");
        }

        /// <summary>
        /// Sums the per-day minutes that the daily schedule service builds from the provider's own
        /// week schedules, the practice default and the practice custom schedules.
        /// </summary>
        private int CalculateTotalScheduleMinutes(string provider, bool isInactiveProvider, IEnumerable<WeekSchedule> schedules, WeekSchedule practiceDefault, IEnumerable<WeekSchedule> practiceCustomHolidays)
        {
            var daymap = _dailyScheduleService
                            .BuildDailySchedules(_options.RangeStartDate, _options.RangeEndDate,
                                                 schedules.Where(s => s.Id == provider && s.Type == Rallato.Common.Progress.EResourceType.Provider),
                                                 practiceDefault,
                                                 practiceCustomHolidays);
            // Inactive providers have the range end clipped to today, so future scheduled days are
            // not counted. Example: for a range ending next month, an inactive provider's sum
            // stops at today. Active providers use the full range.
            var today = _dateService.GetToday();
            var endRange = isInactiveProvider ? (_options.RangeEndDate > today ? today : _options.RangeEndDate)  
                                                : _options.RangeEndDate;

            // Keeps only the days from the start date to the chosen end date, both inclusive, and
            // adds their minute values.
            return daymap.Where(s => s.Key >= _options.RangeStartDate && s.Key <= endRange).Sum(s => s.Value);
        }

        private double ToHours(double minutes)
        {
            return minutes / 60.0;
        }

        /// <summary>
        /// Concatenates the adjustments text, when adjustments are included, with either the
        /// procedure-date or the entry-date text, with no separator added.
        /// </summary>
        private string BuildHeaderSubtitle(bool isProductionAdjustmentsIncluded, bool isProcedureDate)
        {
            var builder = new StringBuilder();
            builder.Append(isProductionAdjustmentsIncluded ? Resources.SubTitleIncludeProductionAdjustmentsString : string.Empty);
            builder.Append(isProcedureDate ? Resources.SubTitleProcedureDateString : Resources.SubTitleEntryDateString);
            return builder.ToString();
        }

        /// <summary>
        /// Reads the adjustment production option as comma-separated integers. The list is empty
        /// when adjustments are excluded or the option is blank. An empty piece such as "1,,2"
        /// makes int.Parse throw a FormatException.
        /// </summary>
        private IEnumerable<int> BuildAdjustmentsForSearch()
        {
            if (_options.IsProductionAdjustmentsIncluded)
            {
                var adjustmentsOption = _optionsService.GetOptionValue(Options.AdjustmentProduction, string.Empty);
                return string.IsNullOrWhiteSpace(adjustmentsOption) ? new List<int>() : adjustmentsOption.Split(',').Select(int.Parse).ToList();
            }
            return new List<int>();
        }
        #endregion
    }
}
