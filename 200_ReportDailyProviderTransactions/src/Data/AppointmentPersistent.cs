namespace Report.DailyProviderTransactions.Data
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    using Rallato.Common.Patient;
    using Rallato.Persist;
    using Rallato.Persist.Attributes;
    using Rallato.Persist.Attributes.TableLevelAttributes;
    using Rallato.POAssist.Repository;

    using Report.Common.Models;
    using Report.DailyProviderTransactions.Properties;

    /// <summary>
    /// Represents Appointment record in DB.
    /// </summary>
    [DynamicQueryStatement(nameof(SelectAppointmentQuery))]
    public class AppointmentPersistent : Rallato.Persist.Persistent
    {
        /// <summary>
        /// The key used to find this filter in xml.
        /// </summary>
        public const string PatientOverviewAppointmentsFilterKey = nameof(PatientOverviewAppointmentsFilterKey);

        /// <summary>
        /// The select appointment query.
        /// </summary>
        /// <returns>
        /// The query.
        /// </returns>
        // ReSharper disable once InconsistentNaming
        public static string SelectAppointmentQuery()
        {
            // The SQL text is kept in the module resources; the filter built below is attached to
            // this query.
            return global::Report.DailyProviderTransactions.Properties.Resources.SelectAppointment;
        }

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        [ColumnMapping("Id")]
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the appointment date.
        /// </summary>
        [ColumnMapping("AppointmentDate")]
        public DateTime AppointmentDate { get; set; }

        /// <summary>
        /// Gets or sets the appointment provider id.
        /// </summary>
        [ColumnMapping("ProvId")]
        public string ProvId { get; set; }

        /// <summary>
        /// Gets or sets the appointment patient name.
        /// </summary>
        [ColumnMapping("AppointmentPatientName")]
        public string AppointmentPatientName { get; set; }

        /// <summary>
        /// Gets or sets the hour value of the appointment time.
        /// </summary>
        [ColumnMapping("TimeHour")]
        public byte TimeHour { get; set; }

        /// <summary>
        /// Gets or sets the minute value of the appointment time.
        /// </summary>
        [ColumnMapping("TimeMinute")]
        public byte TimeMinute { get; set; }

        /// <summary>
        /// Gets or sets the next appointment date.
        /// </summary>
        [ColumnMapping("NextAppointmentDate")]
        public DateTime NextAppointmentDate { get; set; }

        /// <summary>
        /// Gets or sets the first name.
        /// </summary>
        [ColumnMapping("FirstName")]
        public string FirstName { get; set; }

        /// <summary>
        /// Gets or sets the last name.
        /// </summary>
        [ColumnMapping("LastName")]
        public string LastName { get; set; }

        /// <summary>
        /// Gets or sets the middle name.
        /// </summary>
        [ColumnMapping("MiddleName")]
        public string MiddleName { get; set; }

        /// <summary>
        /// Gets or sets the id of the primary patient's insurance.
        /// </summary>
        [ColumnMapping("PrimaryInsuranceId")]
        public int PrimaryInsuranceId { get; set; }

        /// <summary>
        /// Gets or sets the id of the medical insurance.
        /// </summary>
        [ColumnMapping("PrimaryMedicalInsuranceId")]
        public int PrimaryMedicalInsuranceId { get; set; }

        /// <summary>
        /// Gets or sets the patient status.
        /// </summary>
        [ColumnMapping("PatientStatus")]
        public EPatientStatus PatientStatus { get; set; }

        /// <summary>
        /// Gets or sets the first visit date.
        /// </summary>
        [ColumnMapping("FirstVisitDate")]
        public DateTime FirstVisitDate { get; set; }

        /// <summary>
        /// Gets or sets the id of the patient.
        /// </summary>
        [ColumnMapping("PatientId")]
        public int PatientId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether there's a payment with entry date.
        /// </summary>
        [ColumnMapping("IsEntryDatePayment")]
        public bool IsEntryDatePayment { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether there's a payment with procedure date.
        /// </summary>
        [ColumnMapping("IsProcedureDatePayment")]
        public bool IsProcedureDatePayment { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether there's a claim.
        /// </summary>
        [ColumnMapping("IsClaim")]
        public bool IsClaim { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the payment belongs to the date.
        /// </summary>
        [ColumnMapping("IsEntryDateProcedure")]
        public bool IsEntryDateProcedure { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the payment belongs to the date.
        /// </summary>
        [ColumnMapping("IsProcedureDateProcedure")]
        public bool IsProcedureDateProcedure { get; set; }

        /// <summary>
        /// Gets or sets the next date of teh recall type for the current patient.
        /// </summary>
        [ColumnMapping("NextContinuingCare")]
        public DateTime NextContinuingCare { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the new patent added in that date.
        /// </summary>
        [ColumnMapping("IsNewPatient")]
        public bool IsNewPatient { get; set; }

        /// <summary>
        /// Creates a filter for the appointments query.
        /// </summary>
        /// <param name="params">Params to build the filter.</param>
        /// <returns>Returns a tuple with the filter and params.</returns>
        [AdHocFilterBuilder(PatientOverviewAppointmentsFilterKey)]
        public static Tuple<string, object[]> AppointmentsFilterBuilder(object[] @params)
        {
            // The filter key relies on the order of @params: index 0 holds the providers and index
            // 1 holds the date.
            var providers = (IEnumerable<Provider>)@params[0];
            // If @params[1] is not a DateTime, date becomes null and is still passed as the first
            // parameter.
            var date = @params[1] as DateTime?;
            // Each provider gets one "?" placeholder. An empty provider list produces "IN ()",
            // which many SQL dialects reject.
            var filter = "apt1.ApptDate = ? AND apt1.ApptBrokenClass != ? AND apt1.ProvId IN ("
                         + string.Join(
                             ",", providers.Select(p => "?"))
                         + ") ";
            // Parameters go in the same order as the placeholders: date, broken class, then one
            // provider Id each. For example, two providers give 4 parameters.
            var parameters = new ArrayList { date, EApptBrokenClass.NonAppt };
            parameters.AddRange(providers.Select(p => p.Id).ToList());
            return new Tuple<string, object[]>(filter, parameters.ToArray());
        }
    }
}
