/*
 * Maps rows of the patient-referral query onto properties, and builds the WHERE clause and
 * positional parameters for that query from the report options. The select text comes from the
 * SelectPatient resource through SelectPatientQuery, which the class attribute names.
 * ReferralAnalysisRepository looks up the filter builder registered under
 * PatientReferralsFilterKey and runs it. BuildPatientReferralsFilter and
 * BuildPatientReferralsParams must stay in step, because each ? is bound by position to the value
 * added at the same point in the array.
 */
using Report.ReferralAnalysis.Models;
using System;
using System.Linq;
using System.Text;
using Rallato.Persist.Attributes.TableLevelAttributes;
using Rallato.Persist;
using Report.Common.Properties;
using Rallato.Common.Helpers;
using Rallato.POAssist.Repository;

namespace Report.ReferralAnalysis.Data
{
    [DynamicQueryStatement("SelectPatientQuery")]
    public class PatientReferralsPersistent : Persistent
    {
        public const string PatientReferralsFilterKey = "PatientReferralsFilterKey";

        public static string SelectPatientQuery()
        {
            return Properties.Resources.SelectPatient;
        }

        [ColumnMapping("LastName")]
        public string LastName { get; set; }
        [ColumnMapping("FirstName")]
        public string FirstName { get; set; }
        [ColumnMapping("MiddleName")]
        public string MiddleName { get; set; }
        [ColumnMapping("Title")]
        public string Title { get; set; }
        [ColumnMapping("Id")]
        public int Id { get; set; }
        [ColumnMapping("PatientId")]
        public int PatientId { get; set; }

        [ColumnMapping("ReferralType")]
        public Rallato.Common.Referral.EReferralType ReferralType { get; set; }
        [ColumnMapping("PatientReferralStatus")]
        public Rallato.Common.Patient.EPatientStatus PatientReferralStatus { get; set; }

        [AdHocFilterBuilder(PatientReferralsFilterKey)]
        public static Tuple<string, Object[]> LinkedTransactionFilterBuilder(object[] @params)
        {
            var options = @params[0] as ReportOptionsData;
            return Tuple.Create(BuildPatientReferralsFilter(options), BuildPatientReferralsParams(options));
        }

        private static string BuildPatientReferralsFilter(ReportOptionsData options)
        {
            var filter = new StringBuilder();
            // The three leading placeholders take ReferralStartTime, ReferralEndTime and the By
            // provider-referral type, so both date bounds are inclusive. The source conditions
            // that follow sit inside one pair of parentheses, which the final Append closes.
            filter.Append("ra.RefActDate >= ? AND ra.RefActDate <= ? AND ra.RefActsType = ? AND (");

            // Determine filters
            filter.AppendIf(options.IsByReferralPatientIncluded, "ra.RefByType = ? ");
            // With patient and non-person sources chosen but not person, the text becomes
            // (ra.RefByType = ? OR (ra.RefByType = ? AND (r.NonPersonFlag = ? ) ) ). The parameter
            // builder fills it with ByPatient, ByOther and true.
            if (options.IsByReferralNonPersonIncluded)
            {
                filter.AppendIf(options.IsByReferralPatientIncluded, "OR (");
                filter.Append("ra.RefByType = ? AND (r.NonPersonFlag = ? ");
                filter.AppendIf(!options.IsByReferralPersonIncluded, ") ");
                filter.AppendIf(!options.IsByReferralPersonIncluded && options.IsByReferralPatientIncluded, ") ");
            }

            // Each of the four branches matches one combination of the other two flags and closes
            // the groups opened above. With all three sources chosen, the text ends AND
            // (r.NonPersonFlag = ? OR r.NonPersonFlag = ?)) ), bound to true then false.
            if (options.IsByReferralPersonIncluded)
            {
                filter.AppendIf(options.IsByReferralPatientIncluded && options.IsByReferralNonPersonIncluded,
                    "OR r.NonPersonFlag = ?)) ");
                filter.AppendIf(!options.IsByReferralPatientIncluded && !options.IsByReferralNonPersonIncluded,
                    "ra.RefByType = ? AND (r.NonPersonFlag = ?) ");
                filter.AppendIf(!options.IsByReferralPatientIncluded && options.IsByReferralNonPersonIncluded,
                    "OR r.NonPersonFlag = ?) ");
                filter.AppendIf(options.IsByReferralPatientIncluded && !options.IsByReferralNonPersonIncluded,
                    "OR (ra.RefByType = ? AND (r.NonPersonFlag = ?)) ");
            }

            filter.Append(")");

            return filter.ToString();
        }

        /// <summary>
        /// Values go in placeholder order: the dates and By, then ByPatient, then one ByOther
        /// shared by both person kinds, then true for non-person and false for person. The
        /// ArrayList holds dates, enums and booleans side by side.
        /// </summary>
        private static object[] BuildPatientReferralsParams(ReportOptionsData options)
        {
            var values = new System.Collections.ArrayList
            {
                options.ReferralStartTime, options.ReferralEndTime, Rallato.Common.Referral.EProviderReferralType.By
            };

            if (options.IsByReferralPatientIncluded)
                values.Add(Rallato.Common.Referral.EReferralType.ByPatient);

            if (options.IsByReferralNonPersonIncluded || options.IsByReferralPersonIncluded)
            {
                values.Add(Rallato.Common.Referral.EReferralType.ByOther);
                if (options.IsByReferralNonPersonIncluded)
                    values.Add(true);

                if (options.IsByReferralPersonIncluded)
                    values.Add(false);
            }

            return values.ToArray();
        }
    }
}
