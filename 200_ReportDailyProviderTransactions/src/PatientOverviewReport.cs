/*
 * Builds the data for the patient overview report. It loads the appointments for the chosen date
 * and providers through a named ad hoc query, then groups them into one section per selected
 * provider and drops providers with no appointments. It sorts each provider's patients and adds
 * header strings for the chosen providers and billing types. Generate drives the flow,
 * BuildProviderSection does the grouping, and BuildPatientAppointment turns each appointment into
 * a row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rallato.Common.Helpers;
using Rallato.Common.Repository;
using Report.Common.ReportBase;
using Report.Common.ReportBase.Formatters;
using Report.DailyProviderTransactions.Models;
using Report.DailyProviderTransactions.Properties;

namespace Report.DailyProviderTransactions
{
    public class PatientOverviewReport : IReport
    {
        private readonly ReportOptionsData _options;
        private readonly IUnitOfWork _unitOfWork;

        public PatientOverviewReport(ReportOptionsData options, IUnitOfWork unitOfWork)
        {
            _options = options;
            _unitOfWork = unitOfWork;
        }


        public string Title =>
            Resources.PatientOverviewTitle;


        public string GetTemplate() =>
            Resources.PatientOverviewTemplate;


        public object Generate()
        {
            IEnumerable<Appointment> appointments = _unitOfWork
                .GetRepository<Appointment>()
                .LoadAdHocByKey("PatientOverviewAppointmentsFilterKey", _options.SelectedProviders,
                    _options.TransactionsDate);

            // Only providers whose Id appears among the selected providers get a section; the
            // selected Id list is projected again for each provider checked.
            var providers = _unitOfWork.GetRepository<Common.Models.Provider>().LoadAll()
                .Where(p => _options.SelectedProviders.Select(sp => sp.Id).Contains(p.Id));

            List<ProviderAppointment> providerAppointments = BuildProviderSection(appointments, providers);
            // Sorting runs per provider, so patients are ordered within each section and not
            // across sections.
            providerAppointments.ForEach(provider => provider.Patients.Sort());

            return new PatientOverviewReportData
            {
                Options = _options,
                Providers = providerAppointments,
                IsAnyAppointments = providerAppointments.Any(),
                DisplayDate = _options.TransactionsDate.ToString("d"),
                Header =
                {
                    SelectedProviders = BuildProviderHeaderString(),
                    SelectedBillingTypes = BuildBillingTypesHeaderString()
                }
            };
        }


        private string BuildProviderHeaderString()
        {
            var providers = _unitOfWork.GetRepository<Common.Models.Provider>().LoadAll();

            // The selected provider Ids are formatted against the Ids of all providers loaded on
            // the line above.
            return SelectedItemsStringFormatter.Providers(providers)
                .Format(
                    _options.SelectedProviders.Select(p => p.Id),
                    providers.Select(p => p.Id));
        }


        /// <summary>
        /// Billing type Ids are turned into strings for both the selected list and the full list
        /// before they reach the formatter.
        /// </summary>
        private string BuildBillingTypesHeaderString() =>
            SelectedItemsStringFormatter
                .BillingTypes()
                .Format(
                    _options.SelectedBillingTypes.Select(b => b.Id.ToString()),
                    _unitOfWork.GetRepository<Common.Models.BillingType>()
                        .LoadAll().Select(b => b.Id.ToString()));


        private protected List<ProviderAppointment> BuildProviderSection(
            IEnumerable<Appointment> appointments,
            IEnumerable<Common.Models.Provider> providers)
        {
            var appointmentsProvider = new List<ProviderAppointment>();

            // Every provider starts with an empty patient list so that appointments can be
            // appended by provider Id.
            providers.ForEach(provider => appointmentsProvider.Add(new ProviderAppointment
            {
                ProviderId = provider.Id,
                IsInactive = provider.IsInactive,
                Patients = new List<PatientAppointment>()
            }));

            // Each appointment goes to the first section with a matching ProviderId; when no
            // section matches, the null-conditional operator skips the Add.
            appointments.ForEach(appointment =>
                appointmentsProvider.FirstOrDefault(p => p.ProviderId == appointment.ProviderId)?.Patients
                    .Add(BuildPatientAppointment(appointment)));

            // ToList copies the empty sections first, because removing items from a List while the
            // Where query is still enumerating it would throw.
            appointmentsProvider.Where(p => !p.Patients.Any()).ToList()
                .ForEach(provider => appointmentsProvider.Remove(provider));

            return appointmentsProvider;
        }


        private protected PatientAppointment BuildPatientAppointment(Appointment appointment)
        {
            // The fixed date of 1 Jan year 1 carries only the hour and minute, for example
            // TimeHour 14 and TimeMinute 5 give 14:05; DateTime throws if the hour is outside 0–23
            // or the minute outside 0–59.
            var time = new DateTime(1, 1, 1,
                appointment.TimeHour,
                appointment.TimeMinute,
                0);

            return new PatientAppointment
            {
                IsPayment = _options.UseProcedureDate
                    ? appointment.IsAnyProcedureDatePayment
                    : appointment.IsAnyEntryDatePayment,
                IsClaim = appointment.IsAnyClaimForDate,
                IsProcedure = _options.UseProcedureDate
                    ? appointment.IsAnyProcedureDateProcedure
                    : appointment.IsAnyEntryDateProcedure,
                NextContinuingCare = appointment.Recall.DueDate == DateTime.MinValue
                    ? ""
                    : appointment.Recall.DueDate.ToString("d"),
                NextAppointment = appointment.NextAppointment == DateTime.MinValue
                    ? ""
                    : appointment.NextAppointment.ToString("d"),
                AnyInsurance = appointment.Patient.PrimaryMedicalInsuranceId != 0 ||
                               appointment.Patient.PrimaryInsuranceId != 0,
                PatientFullName = appointment.IsNewPatient
                    ? appointment.AppointmentPatientName + " - NP"
                    : appointment.Patient.ToString(appointment.AppointmentDate),
                IsAppointmentPatient = appointment.IsNewPatient,
                IsActive = appointment.Patient.Status != Rallato.Common.Patient.EPatientStatus.Inactive,
                DisplayTime = time.ToString("t"),
                AppointmentTime = time
            };
        }
    }
}
