using Rallato.SettingsEngine;
using Rallato.Shared.Nondb;

namespace Rallato.TimeClock
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("RALLATOGenerateSettingsClasses.xsl", "1.0")]
	public static class TCReportPreferences
	{
		private const string TIMECLOCK_REPORT_SECTION = "Time Clock\\Reports";

		/// <summary>
		/// "SEL_EMPS"
		/// </summary>
		public static string ProviderIds
		{
			get
			{
				return RegFuncs.GetAppSettingsString(TIMECLOCK_REPORT_SECTION, "SEL_EMPS", "");
			}
			set
			{
				RegFuncs.WriteAppSettings(TIMECLOCK_REPORT_SECTION, "SEL_EMPS", value);
			}
		}

		/// <summary>
		/// "TP_ENABLED"
		/// </summary>
		public static bool TimePunchReportEnabled
		{
			get
			{
				return RegFuncs.GetAppSettingsBool(TIMECLOCK_REPORT_SECTION, "TP_ENABLED", true);
			}
			set
			{
				RegFuncs.WriteAppSettings(TIMECLOCK_REPORT_SECTION, "TP_ENABLED", value);
			}
		}

		/// <summary>
		/// "TP_INCNOTES"
		/// </summary>
		public static bool IncludeNotes
		{
			get
			{
				return RegFuncs.GetAppSettingsBool(TIMECLOCK_REPORT_SECTION, "TP_INCNOTES", true);
			}
			set
			{
				RegFuncs.WriteAppSettings(TIMECLOCK_REPORT_SECTION, "TP_INCNOTES", value);
			}
		}

		/// <summary>
		/// "TP_NEWPAGE4EACHEMP"
		/// </summary>
		public static bool NewPageForEachEmployee
		{
			get
			{
				return RegFuncs.GetAppSettingsBool(TIMECLOCK_REPORT_SECTION, "TP_NEWPAGE4EACHEMP", true);
			}
			set
			{
				RegFuncs.WriteAppSettings(TIMECLOCK_REPORT_SECTION, "TP_NEWPAGE4EACHEMP", value);
			}
		}

		/// <summary>
		/// "TP_EXCLUDEDAYS"
		/// </summary>
		public static bool ExcludeNoPunchDays
		{
			get
			{
				return RegFuncs.GetAppSettingsBool(TIMECLOCK_REPORT_SECTION, "TP_EXCLUDEDAYS", true);
			}
			set
			{
				RegFuncs.WriteAppSettings(TIMECLOCK_REPORT_SECTION, "TP_EXCLUDEDAYS", value);
			}
		}

		/// <summary>
		/// "PR_ENABLED"
		/// </summary>
		public static bool IncludePayroll
		{
			get
			{
				return RegFuncs.GetAppSettingsBool(TIMECLOCK_REPORT_SECTION, "PR_ENABLED", true);
			}
			set
			{
				RegFuncs.WriteAppSettings(TIMECLOCK_REPORT_SECTION, "PR_ENABLED", value);
			}
		}

		/// <summary>
		/// "PR_DETAILS"
		/// </summary>
		public static bool IncludePayrollDetails
		{
			get
			{
				return RegFuncs.GetAppSettingsBool(TIMECLOCK_REPORT_SECTION, "PR_DETAILS", true);
			}
			set
			{
				RegFuncs.WriteAppSettings(TIMECLOCK_REPORT_SECTION, "PR_DETAILS", value);
			}
		}

		/// <summary>
		/// "PR_EXPORT"
		/// </summary>
		public static bool ExportToFile
		{
			get
			{
				return RegFuncs.GetAppSettingsBool(TIMECLOCK_REPORT_SECTION, "PR_EXPORT", true);
			}
			set
			{
				RegFuncs.WriteAppSettings(TIMECLOCK_REPORT_SECTION, "PR_EXPORT", value);
			}
		}
	}
}
