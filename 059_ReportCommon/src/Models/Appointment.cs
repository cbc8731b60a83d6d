/*
 * Maps appointment rows to a persistent model that report production code reads through
 * IProduction. It also supplies an ad hoc filter builder, registered under AppointmentFilterKey,
 * that turns a date range and a list of provider ids into a parameterized clause with positional
 * arguments in the matching order.
 */
using System;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using Rallato.Common.Helpers;
using Rallato.Persist;
using Rallato.POAssist.Repository;

namespace Report.Common.Models
{
    [TableMapping("Appt")]
    [ConstantColumnParameter("ApptBrokenClass", 0)]
    public class Appointment : Persistent, IProduction, IAppointment
    {
        public const string AppointmentFilterKey = "AppointmentFilterKey";

        [ColumnMapping("ApptDate")]
        public DateTime Date { get; set; }

        [ColumnMapping("ProvId")]
        public string Provider { get; set; }

        [ColumnMapping("ApptLen")]
        public short Length { get; set; }

        [ColumnMapping("Amt")]
        public decimal Amount { get; set; }

        [ColumnMapping("TimeHr")]
        public byte StartHour { get; set; }

        [ColumnMapping("TimeMin")]
        public byte StartMinute { get; set; }

        /// <summary>
        /// An appointment carries a single date, so the procedure-date flag is ignored and Date is
        /// returned.
        /// </summary>
        DateTime IProduction.GetDate(bool useProcedureDate)
        {
            return Date;
        }

        [AdHocFilterBuilder(AppointmentFilterKey)]
        public static Tuple<string, object[]> LinkedTransactionFilterBuilder(object[] @params)
        {
            // Parameters are positional: index 0 is the start, index 1 the end and index 2 the
            // provider ids. A null or non-DateTime value in either of the first two slots raises
            // ArgumentNullException.
            var start = @params[0] as DateTime? ?? throw new ArgumentNullException("start");
            var end = @params[1] as DateTime? ?? throw new ArgumentNullException("end");
            var providers = @params[2] as IEnumerable<string>;

            return new Tuple<string, object[]>(BuildPatientReferralsFilter(providers), BuildPatientReferralsParams(start, end, providers));
        }

        private static string BuildPatientReferralsFilter(IEnumerable<string> providers)
        {
            var builder = new StringBuilder();

            builder.Append($"ApptDate <= ? AND ApptDate >= ? ");
            // Each provider gets its own placeholder, so two providers give "ProvId IN (?,?)".
            builder.Append($"AND ProvId IN ({string.Join(",", providers.Select(p => "?"))})");

            return builder.ToString();
        }

        private static object[] BuildPatientReferralsParams(DateTime start, DateTime end, IEnumerable<string> providers)
        {
            // End comes first because the clause tests ApptDate <= ? before >= ?. With providers A
            // and B, the argument array is [end, start, A, B].
            var list = new ArrayList { end, start };
            list.AddRange(providers.ToArray());

            return list.ToArray();
        }
    }
}
