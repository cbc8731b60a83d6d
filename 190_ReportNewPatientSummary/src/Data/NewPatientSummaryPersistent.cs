using System;
using System.Collections;
using System.Linq;
using System.Text;
using Rallato.Common.Helpers;
using Rallato.Common.Patient;
using Rallato.Common.Referral;
using Rallato.Persist;
using Rallato.Persist.Attributes.TableLevelAttributes;
using Rallato.Persist.Common;
using Rallato.POAssist.Repository;
using Report.Common.Data;
using Report.NewPatientSummary.Models;
using Report.NewPatientSummary.Properties;

namespace Report.NewPatientSummary.Data
{
    /// <summary>
    /// Model representing patient persistent
    /// </summary>
    [DynamicQueryStatement(nameof(SelectPatientQuery))]
    public class NewPatientSummaryPersistent : Rallato.Persist.Persistent
    {
        #region Fields
        /// <summary>
        /// A key maintained by <see cref="NewPatientSummaryRepository"/> related
        /// to new patient query
        /// </summary>
        public const string NewPatientFilterKey = "NewPatientFilterKey";
        #endregion

        #region Properties

        /// <summary>
        /// Get or sets patient identifier
        /// </summary>
        [ColumnMapping("PatientId")]
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets an identifier of referral activity if , any
        /// </summary>
        [ColumnMapping("ReferralActId")]
        public int ReferralActId { get; set; }

        /// <summary>
        /// Patient's last name
        /// </summary>
        [ColumnMapping("PatientLastName")]
        public string LastName { get; set; }

        /// <summary>
        /// Patients first name
        /// </summary>
        [ColumnMapping("PatientFirstName")]
        public string FirstName { get; set; }

        /// <summary>
        /// Patient's middle name
        /// </summary>
        [ColumnMapping("PatientMiddleName")]
        public string MiddleName { get; set; }

        /// <summary>
        /// Patient's provider initials
        /// </summary>
        [ColumnMapping("Provider")]
        public string Provider { get; set; }

        /// <summary>
        /// Gets or sets birth date of the patient
        /// </summary>
        [ColumnMapping("BirthDate")]
        public DateTime BirthDate { get; set; }

        /// <summary>
        /// Gets or sets referral activity date
        /// </summary>
        [ColumnMapping("ReferralActDate")]
        public DateTime ReferralActDate { get; set; }

        /// <summary>
        /// Gets or sets first visit date
        /// </summary>
        [ColumnMapping("FirstVisitDate")]
        public DateTime FirstVisitDate { get; set; }

        /// <summary>
        /// Gets or sets last visit date
        /// </summary>
        [ColumnMapping("LastVisitDate")]
        public DateTime LastVisitDate { get; set; }

        /// <summary>
        /// Gets or sets identifier of the first primary insurance plan
        /// this patient has on file
        /// </summary>
        [ColumnMapping("PrimaryInsuranceId")]
        public int PrimaryInsuranceId { get; set; }

        /// <summary>
        /// Gets or sets identifier of the first secondary insurance plan
        /// this patient has on file
        /// </summary>
        [ColumnMapping("SecondaryInsuranceId")]
        public int SecondaryInsuranceId { get; set; }

        /// <summary>
        /// Gets or sets identifier of the first primary medical insurance plan
        /// this patient has on file
        /// </summary>
        [ColumnMapping("PrimaryMedicalInsuranceId")]
        public int PrimaryMedicalInsuranceId { get; set; }

        /// <summary>
        /// Gets or sets identifier of the first secondary medical insurance plan
        /// this patient has on file
        /// </summary>
        [ColumnMapping("SecondaryMedicalInsuranceId")]
        public int SecondaryMedicalInsuranceId { get; set; }

        /// <summary>
        /// Gets or sets a code of a patiens' status
        /// </summary>
        [ColumnMapping("PatientStatus")]
        public EPatientStatus PatientStatus { get; set; }

        /// <summary>
        /// Gets or sets a zip code
        /// </summary>
        [ColumnMapping("ZipCode")]
        public string ZipCode { get; set; }

        /// <summary>
        /// Gets or sets a date of the next appointment for this patient
        /// </summary>
        [ColumnMapping("NextAppointmentDate")]
        public DateTime NextAppointmentDate { get; set; }

        /// <summary>
        /// Gets or sets a first name of the referral source
        /// </summary>
        [ColumnMapping("ReferralFirstName")]
        public string ReferralFirstName { get; set; }

        /// <summary>
        /// Gets or sets a last name of the referral source
        /// </summary>
        [ColumnMapping("ReferralLastName")]
        public string ReferralLastName { get; set; }

        /// <summary>
        /// Gets or sets a middle name of the referral source
        /// </summary>
        [ColumnMapping("ReferralMiddleName")]
        public string ReferralMiddleName { get; set; }

        /// <summary>
        /// Gets or sets a restoration code for this patient
        /// </summary>
        [ColumnMapping("BillingType")]
        public byte BillingType { get; set; }

        /// <summary>
        /// Gets or sets a referral type
        /// </summary>
        [ColumnMapping("ReferralType")]
        public EReferralType ReferralType { get; set; }

        /// <summary>
        /// Gets or sets a refereral title
        /// </summary>
        [ColumnMapping("ReferralTitle")]
        public string ReferralTitle { get; set; }

        /// <summary>
        /// Gets or sets a patient status of the referral source
        /// Note for a backend developer - this name mapping is a column alias
        /// for a request
        /// </summary>
        [ColumnMapping("PatientReferralStatus")]
        public EPatientStatus PatientReferralStatus { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Selects a query to load new patients
        /// </summary>
        /// <returns>A select query for new patients</returns>
        public static string SelectPatientQuery()
        {
            // The select text comes from a resource string that the DynamicQueryStatement
            // attribute points to; the ad hoc filter from NewPatientFilterBuilder is applied to
            // it.
            return Resources.SelectPatient;
        }

        #endregion

        #region Filter  building methods

        /// <summary>
        /// Builds a query which returns a list of patient ids for which this
        /// specific report will be ran
        /// </summary>
        /// <param name="params">Parameters to build query. Must be a <see cref="ReportOptionsData"/></param>
        /// <returns>A built query</returns>
        [AdHocFilterBuilder(NewPatientFilterKey)]
        public static Tuple<string, object[]> NewPatientFilterBuilder(object[] @params)
        {
            // The "as" cast turns a wrong argument type into null, which then fails with a
            // NullReferenceException inside the builders rather than an InvalidCastException.
            var options = @params[0] as ReportOptionsData;

            // The SQL and its parameter array are built by two separate methods, so the
            // placeholders in the first must line up one for one, in order, with the values in the
            // second.
            return new Tuple<string, object[]>(
                BuildNewPatientSummaryFilter(options),
                BuildNewPatientSummaryParams(options));
        }

        private static string BuildNewPatientSummaryFilter(ReportOptionsData options)
        {
            var sb = new StringBuilder();
            // One "?" per selected id; the parameter list supplies the providers in this same
            // order, then the billing types.
            sb.Append("p.ProvId1 IN (" + string.Join(",", options.SelectedProviders.Select(p => "?")) + ") AND ");
            sb.Append("ag.BillingType IN (" + string.Join(",", options.SelectedBillingTypes.Select(b => "?"))  + ") ");
            // The end date is bound before the start date here, which matches the order in
            // BuildNewPatientSummaryParams.
            sb.Append("AND p.FirstVisitDate <= ? AND p.FirstVisitDate >= ? AND (");
            // The clauses below are joined with OR inside one set of parentheses; if all three
            // flags are false, the group holds "1 = 0" and matches no patient.
            sb.AppendIf(!options.IsNotReferredSelected && !options.IsReferredByPatientIncluded &&
                        !options.IsReferredByOtherIncluded, "1 = 0 ");
            if (options.IsNotReferredSelected)
            {
                sb.Append("ra.RefActsId IS NULL ");
            }

            if (options.IsReferredByPatientIncluded)
            {
                sb.Append(BuildReferredByClause(options.IsNotReferredSelected, 
                    options.StartPatient, options.EndPatient));
            }

            if (options.IsReferredByOtherIncluded)
            {
                // The OR prefix is needed when any earlier branch was written: not-referred or
                // referred-by-patient.
                sb.Append(BuildReferredByClause(
                    options.IsNotReferredSelected || options.IsReferredByPatientIncluded,
                    options.StartReferredBy, options.EndReferredBy));
            }

            sb.Append(")");
            return sb.ToString();
        }

        /// <summary>
        /// Builds one referral-type branch; "previous" adds a leading OR when an earlier branch was
        /// written.
        /// </summary>
        private static string BuildReferredByClause(bool previous, string referredStart, string referredEnd)
        {
            var sb = new StringBuilder();
            sb.AppendIf(previous, "OR ");
            sb.Append("(ra.RefByType = ? ");

            // Each bound adds two placeholders, a LIKE prefix match and a comparison. The prefix
            // match keeps names that begin with the bound even when plain string order would
            // exclude them. For example, with the bound "Smith", the name "Smith, Ann B" matches
            // "Smith%".
            if (!string.IsNullOrWhiteSpace(referredStart))
            {
                // The name is built as "Last, First MI" with the outer commas and spaces trimmed,
                // so it can be compared with values typed in that same form.
                sb.Append(
                    "AND (TRIM(', ' FROM CONCAT(CONCAT(TRIM(r.LastName), ', '), CONCAT(CONCAT(TRIM(r.FirstName), ' '), r.MI))) LIKE ? ");
                sb.Append(
                    "OR TRIM(', ' FROM CONCAT(CONCAT(TRIM(r.LastName), ', '), CONCAT(CONCAT(TRIM(r.FirstName), ' '), r.MI))) >= ?) ");
            }

            if (!string.IsNullOrWhiteSpace(referredEnd))
            {
                sb.Append(
                    "AND (TRIM(', ' FROM CONCAT(CONCAT(TRIM(r.LastName), ', '), CONCAT(CONCAT(TRIM(r.FirstName), ' '), r.MI))) LIKE ? ");
                sb.Append(
                    "OR TRIM(', ' FROM CONCAT(CONCAT(TRIM(r.LastName), ', '), CONCAT(CONCAT(TRIM(r.FirstName), ' '), r.MI))) <= ?)");
            }

            sb.Append(") ");
            return sb.ToString();
        }

        private static object[] BuildNewPatientSummaryParams(ReportOptionsData options)
        {
            // The values are added in the same order as the placeholders in
            // BuildNewPatientSummaryFilter; the whitespace checks must stay identical to the ones
            // in BuildReferredByClause.
            var @params = new ArrayList();
            @params.AddRange(options.SelectedProviders);
            @params.AddRange(options.SelectedBillingTypes);
            // End before start, matching "FirstVisitDate <= ? AND FirstVisitDate >= ?".
            @params.Add(options.RangeEndDate);
            @params.Add(options.RangeStartDate);

            // add referred by patient stuff
            if (options.IsReferredByPatientIncluded)
            {
                @params.Add(EReferralType.ByPatient);
                
                if (!string.IsNullOrWhiteSpace(options.StartPatient))
                {
                    // The first value with "%" feeds the LIKE placeholder and the plain value
                    // feeds the comparison.
                    @params.Add(options.StartPatient + "%");
                    @params.Add(options.StartPatient);
                }

                if (!string.IsNullOrWhiteSpace(options.EndPatient))
                {
                    @params.Add(options.EndPatient + "%");
                    @params.Add(options.EndPatient);
                }
            }

            if (options.IsReferredByOtherIncluded)
            {
                @params.Add(EReferralType.ByOther);

                if (!string.IsNullOrWhiteSpace(options.StartReferredBy))
                {
                    @params.Add(options.StartReferredBy + "%");
                    @params.Add(options.StartReferredBy);
                }

                if (!string.IsNullOrWhiteSpace(options.EndReferredBy))
                {
                    @params.Add(options.EndReferredBy + "%");
                    @params.Add(options.EndReferredBy);
                }
            }

            return @params.ToArray();
        }
        #endregion
    }
}
