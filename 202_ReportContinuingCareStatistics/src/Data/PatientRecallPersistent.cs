/*
 * Maps each row of a patient/recall query onto typed properties and builds the filter applied to
 * that query. The attribute at the class points to the static method that returns the base SQL
 * from resources. The ad-hoc filter builder receives the report options and returns a WHERE
 * fragment together with its positional parameters. The fragment and the parameter array are built
 * by separate methods but must stay in the same order: status first, then providers, then
 * continuing-care types.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Rallato.Common.Patient;
using Rallato.Common.Recall;
using Rallato.Persist;
using Rallato.Persist.Attributes.TableLevelAttributes;
using Rallato.POAssist.Repository;
using Report.ContinuingCareStatistics.Models;
using Report.ContinuingCareStatistics.Properties;

namespace Report.ContinuingCareStatistics.Data
{
    /// <summary>
    /// The attribute argument matches the name of the static method below, which supplies the query
    /// text from the project resources.
    /// </summary>
    [DynamicQueryStatement("SelectPatientQuery")]
    public class PatientRecallPersistent : Persistent
    {
        /// <summary>
        /// Key that links the filter builder method below to the repository that requests it; both
        /// sides must use this same string.
        /// </summary>
        public const string PatientRecallFilterKey = "PatientRecallFilterKey";
        public static string SelectPatientQuery()
        {
            return Resources.SelectPatient;
        }
        #region Fields

        [ColumnMapping("PatientId")]
        public int PatientId { get; set; }

        [ColumnMapping("DueDate")]
        public DateTime DueDate { get; set; }

        [ColumnMapping("RecallProviderType")]
        public RecallProviderType RecallProviderType { get; set; }

        [ColumnMapping("RecallName")]
        public string RecallName { get; set; }

        [ColumnMapping("RecallDescription")]
        public string RecallDescription { get; set; }

        [ColumnMapping("AppointmentDate")]
        public DateTime AppointmentDate { get; set; }

        [ColumnMapping("Provider1Id")]
        public string Provider1Id { get; set; }

        [ColumnMapping("Provider1FirstName")]
        public string Provider1FirstName { get; set; }

        [ColumnMapping("Provider1LastName")]
        public string Provider1LastName { get; set; }

        [ColumnMapping("Provider1MiddleName")]
        public string Provider1MiddleName { get; set; }

        [ColumnMapping("Provider2Id")]
        public string Provider2Id { get; set; }

        [ColumnMapping("Provider2FirstName")]
        public string Provider2FirstName { get; set; }

        [ColumnMapping("Provider2LastName")]
        public string Provider2LastName { get; set; }

        [ColumnMapping("Provider2MiddleName")]
        public string Provider2MiddleName { get; set; }

        [ColumnMapping("SpecialProviderId")]
        public string SpecialProviderId { get; set; }

        [ColumnMapping("SpecialProviderFirstName")]
        public string SpecialProviderFirstName { get; set; }

        [ColumnMapping("SpecialProviderLastName")]
        public string SpecialProviderLastName { get; set; }

        [ColumnMapping("SpecialProviderMiddleName")]
        public string SpecialProviderMiddleName { get; set; }

        [ColumnMapping("RecallId")]
        public short RecallId { get; set; }
        #endregion

        /// <summary>
        /// Pairs the SQL fragment with its parameter values. The number of "?" marks in the
        /// fragment always equals the length of the parameter array.
        /// </summary>
        [AdHocFilterBuilder(PatientRecallFilterKey)]
        public static Tuple<string, object[]> ContinuingCareStatisticFilterBuilder(object[] @params)
        {
            // The first parameter is expected to be the report options. If it is something else,
            // the `as` cast gives null and both builders throw when they read options.Providers.
            var options = @params[0] as ReportOptionsData;
            return new Tuple<string, object[]>(BuildPatientRecallFilter(options), BuildPatientRecallParams(options));
        }

        private static string BuildPatientRecallFilter(ReportOptionsData options)
        {
            StringBuilder builder = new StringBuilder();
            // The CASE picks which provider column a row is matched on. Type 1 uses p.ProvId1.
            // Type 2 uses p.ProvId2, or falls back to p.ProvId1 when ProvId2 has zero length. Type
            // 3 uses rp.ProvId. Any other type uses p.ProvId1.
            builder.Append("p.Status = ? AND CASE ");
            builder.Append("WHEN rp.ProvType = 1 THEN p.ProvId1 ");
            builder.Append("WHEN rp.ProvType = 2 AND Len(p.ProvId2) = 0 THEN p.ProvId1 ");
            builder.Append("WHEN rp.ProvType = 2 AND Len(p.ProvId2) != 0 THEN p.ProvId2 ");
            builder.Append("WHEN rp.ProvType = 3 THEN rp.ProvId ");
            builder.Append("ELSE p.ProvId1 ");
            // Emits one "?" per selected provider. For example, two providers give "IN (?,?)".
            builder.Append("END IN (" + string.Join(",", options.Providers.Select(p => "?")) + ") ");
            // Rows whose recall id is null pass regardless of the type list, so patients without a
            // matching recall stay in the result. Rows with a recall id must be in the selected
            // types; three types give "IN (?,?,?)".
            builder.Append("AND ((rt.RecallId IS NOT NULL AND rt.RecallId IN (" + string.Join(",", options.CCTypes.Select(r => "?")) + ")) ");
            builder.Append("OR rt.RecallId IS NULL)");
            return builder.ToString();
        }

        /// <summary>
        /// Order must mirror the placeholders. With 2 providers and 3 types the array is [Patient
        /// status, p1, p2, t1, t2, t3], six values in total.
        /// </summary>
        private static object[] BuildPatientRecallParams(ReportOptionsData options)
        {
            // Fills the leading "p.Status = ?" placeholder.
            ArrayList paramsList = new ArrayList { EPatientStatus.Patient };
            paramsList.AddRange(options.Providers);
            paramsList.AddRange(options.CCTypes);
            return paramsList.ToArray();
        }
    }
}
