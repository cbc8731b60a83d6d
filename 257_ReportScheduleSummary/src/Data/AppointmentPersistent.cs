/*
 * Maps appointment rows, read by a query whose text comes from resources, onto typed properties,
 * and builds the provider and date filter for that query. The DynamicQueryStatement attribute
 * names SelectAppointmentQuery, which returns that text. The filter builder registered under
 * ProviderAppointmentsFilterKey takes the report options as its first argument. It returns a
 * condition with '?' placeholders together with the values for them, and the two must stay in the
 * same order.
 */
using Rallato.Common;
using Rallato.Persist;
using Rallato.Persist.Attributes.TableLevelAttributes;
using Rallato.POAssist.Repository;
using Report.ScheduleSummary.Models;
using Report.ScheduleSummary.Properties;
using System;
using System.Collections;
using System.Linq;
using System.Text;

namespace Report.ScheduleSummary.Data
{
	[DynamicQueryStatement("SelectAppointmentQuery")]
	public class AppointmentPersistent : Persistent
	{
		public const string ProviderAppointmentsFilterKey = "ProviderAppointmentsFilterKey";

		public static string SelectAppointmentQuery()
		{
			return Resources.SelectAppointment;
		}

		[ColumnMapping("AppointmentDate")]
		public DateTime AppointmentDate { get; set; }

		[ColumnMapping("BrokenDate")]
		public DateTime BrokenDate { get; set; }

		[ColumnMapping("ProviderId")]
		public string ProviderId { get; set; }

		[ColumnMapping("IsBroken")]
		public bool IsBroken { get; set; }

		[ColumnMapping("AppointmentStatus")]
		public Rallato.Common.Appointment.EAppointmentStatus AppointmentStatus { get; set; }

		[ColumnMapping("AppointmentLength")]
		public short AppointmentLength { get; set; }

		[ColumnMapping("StartHour")]
		public byte StartHour { get; set; }

		[ColumnMapping("StartMinute")]
		public byte StartMinute { get; set; }

		[ColumnMapping("PatientId")]
		public int PatientId { get; set; }

		[ColumnMapping("IsNewPatient")]
		public bool IsNewPatient { get; set; }

		[ColumnMapping("IsFirstVisitAppointment")]
		public bool IsFirstVisitAppointment { get; set; }

		[AdHocFilterBuilder(ProviderAppointmentsFilterKey)]
		public static Tuple<string, object[]> ProviderGoalsFilterBuilder(object[] @params)
		{
			// @params[0] must be a ReportOptionsData; any other value makes options null, and both
			// builders then throw on options.Providers.
			ReportOptionsData options = @params[0] as ReportOptionsData;

			return new Tuple<string, object[]>(BuildAppointmentFilter(options), BuildAppointmentParams(options));
		}

		private static string BuildAppointmentFilter(ReportOptionsData options)
		{
			var filter = new StringBuilder();
			// Emits one placeholder per provider, so three providers give "a.ProvId IN (?,?,?)".
			filter.Append("a.ProvId IN (" + string.Join(",", options.Providers.Select(p => "?")) + ") ");
			// A row matches when either its appointment date or its broken date lies in the
			// inclusive range. Each pair puts the upper bound first.
			filter.Append("AND ((a.ApptDate <= ? AND a.ApptDate >= ?) OR (a.BrokenDate <= ? AND a.BrokenDate >= ?)) ");
			return filter.ToString();
		}

		private static object[] BuildAppointmentParams(ReportOptionsData options)
		{
			// Values must follow the placeholder order: providers, then end, start, end, start.
			// Two providers give six values.
			var @params = new ArrayList();
			@params.AddRange(options.Providers);
			@params.Add(options.RangeEndDate);
			@params.Add(options.RangeStartDate);
			@params.Add(options.RangeEndDate);
			@params.Add(options.RangeStartDate);

			return @params.ToArray();
		}
	}
}
