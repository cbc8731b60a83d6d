using System.Text.RegularExpressions;

namespace Rallato.Common
{
	/// <summary>
	/// A module's display name and the program file that runs it (the names that the suite's
	/// modules start each other with).
	/// </summary>
	public static class EPelneroModuleExtensions
	{
		/// <summary>The member's words: AppointmentBook gives "Appointment Book".</summary>
		public static string StringValue(this EPelneroModule module)
		{
			return Regex.Replace(module.ToString(), "(?<=[a-z])(?=[A-Z])", " ");
		}

		/// <summary>The module's program in the suite's folder, e.g. "Chart.exe"; a module without its own name gives "&lt;member&gt;.exe".</summary>
		public static string GetApplicationString(this EPelneroModule module)
		{
			switch (module)
			{
				case EPelneroModule.Ledger: return "Ledger.exe";
				case EPelneroModule.Office: return "Office.exe";
				case EPelneroModule.FamilyFile: return "FamFile.exe";
				case EPelneroModule.AppointmentBook: return "ApptBook.exe";
				case EPelneroModule.CollectionManager: return "colman.exe";
				case EPelneroModule.TxPlanManager: return "TPMan.exe";
				case EPelneroModule.DocumentCenter: return "Document.Center.exe";
				case EPelneroModule.PatientPicture: return "PatPict.exe";
				case EPelneroModule.PatientQuestionnaire: return "Questionnaire.exe";
				case EPelneroModule.OfficeJournal: return "Journal.exe";
				case EPelneroModule.LabCaseManager: return "LabTrack.exe";
				default: return module + ".exe";
			}
		}
	}
}
