/*
 * Starts another program module as a separate executable, chosen by EModules value, optionally
 * opened on a patient or appointment. The patient GUID is resolved through HelperStuff and a
 * command-line argument is built from its id. RallatoLauncherFuncs then does the launch.
 * Exceptions are logged and give false.
 */
using Rallato.Common.Patient;
using Rallato.PORep.FamilyFile;
using Rallato.Shared.Nondb;
using System;
using System.Runtime.InteropServices;

namespace ValtaNix
{
	public class Launcher
	{
		private Launcher()
		{
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool LaunchPelneroApp(EModules startupModule, string startupPatientGuid)
		{
			string szExeName = null;
			string patientArgument = null;
			bool result = false;
			try
			{
				SmallPatientRecord patient = HelperStuff.ConvertGuidToPat(startupPatientGuid);
				// Patient id 1234 gives "/ID1234"; id 0 gives no argument.
				patientArgument = ((patient.PatientId != 0) ? ("/ID" + patient.PatientId) : string.Empty);
				// For an archived (status D) patient the last error is set to 51002, and the patient argument
				// is kept only for the family file module.
				if (patient.Status == EPatientStatus.Archived)
				{
					Module1.SetLastError(51002u);
					if (startupModule != EModules.FAM_FILE_MODULE)
					{
						patientArgument = string.Empty;
					}
				}
				szExeName = string.Empty;
				// Modules with no executable, such as billing or user notes, leave the name empty.
				// Nothing is launched and the result stays false.
				switch (startupModule)
				{
				case EModules.LEDGER_MODULE:
					szExeName = "Ledger.exe";
					break;
				case EModules.OFFICE_SETTINGS_MODULE:
					szExeName = "Office.exe";
					break;
				case EModules.FAM_FILE_MODULE:
					szExeName = "famfile.exe";
					break;
				case EModules.APPTS_MODULE:
					// This runs after the archived check, so the appointments module gets "/OAID"
					// plus the id, e.g. "/OAID1234", even for an archived patient.
					patientArgument = ((patient.PatientId != 0) ? ("/OAID" + patient.PatientId) : string.Empty);
					szExeName = "apptbook.exe";
					break;
				case EModules.CHARTING_MODULE:
					szExeName = "Chart.exe";
					break;
				case EModules.BILLING_MODULE:
				case EModules.USER_NOTES_MODULE:
				case EModules.CONDITION_ALERT_MODULE:
				case EModules.RX_MODULE:
				case EModules.LAB_TRACK_MODULE:
					break;
				case EModules.TREATMENT_PLANNER_MODULE:
					szExeName = "txPlanner.exe";
					break;
				case EModules.PERIO_CHART_MODULE:
					szExeName = "Perio.exe";
					break;
				case EModules.PATIENT_CONVERSATION_MODULE:
					szExeName = "presenter.exe";
					break;
				case EModules.DOCUMENTCENTER_MODULE:
					szExeName = "Document.Center.exe";
					break;
				case EModules.T4C_ANALYTICS_MODULE:
					break;
				case EModules.QUESTIONNAIRE_MODULE:
					szExeName = "Questionnaire.exe";
					break;
				}
				if (szExeName != "")
				{
					result = RallatoLauncherFuncs.LaunchPelneroApp(szExeName, patientArgument);
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine("Error launching module : " + ex.Message);
			}
			return result;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool LaunchApptBookForApptId(int AppointmentId)
		{
			bool result = false;
			try
			{
				// Appointment id 77 gives "/APPTID77"; the id is passed as is, without a lookup.
				result = RallatoLauncherFuncs.LaunchPelneroApp("apptbook.exe", "/APPTID" + AppointmentId);
			}
			catch (Exception ex)
			{
				Console.WriteLine("Error launching appointment book : " + ex.Message);
			}
			return result;
		}
	}
}
