using System.Data;

namespace Rallato.RptArchitect.TxPlanner
{
	/// <summary>The practice case report's data (PracticeCaseRpt.rpt), as the report binds it: its tables and columns by name.</summary>
	public class PracticeCaseDataset : DataSet
	{
		public PracticeCaseDataset()
		{
			DataSetName = "PracticeCaseDataset";
			DataTable caseHistory = Tables.Add("CaseHistory");
			caseHistory.Columns.Add("CaseId", typeof(int));
			caseHistory.Columns.Add("Status", typeof(string));
			caseHistory.Columns.Add("Date", typeof(string));
			caseHistory.Columns.Add("Comment", typeof(string));
			DataTable procedureData = Tables.Add("ProcedureData");
			procedureData.Columns.Add("EntryDate", typeof(string));
			procedureData.Columns.Add("ProcDate", typeof(string));
			procedureData.Columns.Add("Visit", typeof(string));
			procedureData.Columns.Add("Tooth", typeof(string));
			procedureData.Columns.Add("Surface", typeof(string));
			procedureData.Columns.Add("ProcCode", typeof(string));
			procedureData.Columns.Add("Provider", typeof(string));
			procedureData.Columns.Add("Description", typeof(string));
			procedureData.Columns.Add("Fee", typeof(decimal));
			procedureData.Columns.Add("PrimIns", typeof(decimal));
			procedureData.Columns.Add("SecIns", typeof(decimal));
			procedureData.Columns.Add("PatPortion", typeof(decimal));
			procedureData.Columns.Add("PatId", typeof(int));
			procedureData.Columns.Add("CaseId", typeof(int));
			DataTable cases = Tables.Add("RxCasesData");
			cases.Columns.Add("CaseId", typeof(int));
			cases.Columns.Add("CaseName", typeof(string));
			cases.Columns.Add("Priority", typeof(string));
			cases.Columns.Add("PosAdjustment", typeof(bool));
			cases.Columns.Add("Adjustment", typeof(decimal));
			cases.Columns.Add("FinanceStatus", typeof(string));
			cases.Columns.Add("Most_R_Status", typeof(string));
			cases.Columns.Add("Most_R_Date", typeof(string));
			cases.Columns.Add("Most_R_Comment", typeof(string));
			cases.Columns.Add("PatId", typeof(int));
			cases.Columns.Add("TotalFee", typeof(decimal));
			cases.Columns.Add("TotalPatPortion", typeof(decimal));
			cases.Columns.Add("TotalPrimIns", typeof(decimal));
			cases.Columns.Add("TotalSecIns", typeof(decimal));
			cases.Columns.Add("TotalExpDate", typeof(string));
			cases.Columns.Add("BoldExpDate", typeof(bool));
			cases.Columns.Add("LinkedCases", typeof(string));
			DataTable patients = Tables.Add("PatientData");
			patients.Columns.Add("PatId", typeof(int));
			patients.Columns.Add("Name_LFM", typeof(string));
			patients.Columns.Add("ProvId", typeof(string));
			patients.Columns.Add("ChartNum", typeof(string));
			patients.Columns.Add("SSNum", typeof(string));
			patients.Columns.Add("Birthdate", typeof(string));
			patients.Columns.Add("BillingType", typeof(string));
			DataTable titleData = Tables.Add("TitleData");
			titleData.Columns.Add("Providers", typeof(string));
			titleData.Columns.Add("Patients", typeof(string));
			titleData.Columns.Add("BillingTypes", typeof(string));
			titleData.Columns.Add("ProcDateRange", typeof(string));
			titleData.Columns.Add("ExpirationRange", typeof(string));
			titleData.Columns.Add("ReportOptions", typeof(string));
			DataTable options = Tables.Add("ReportOptions");
			options.Columns.Add("HideSSN", typeof(bool));
			options.Columns.Add("HideChartNum", typeof(bool));
			options.Columns.Add("HideBirthdate", typeof(bool));
			options.Columns.Add("CondensedRpt", typeof(bool));
			options.Columns.Add("SubtotalsByVisit", typeof(bool));
			options.Columns.Add("ShowFinanceStatus", typeof(bool));
			options.Columns.Add("ShowProcedures", typeof(bool));
			options.Columns.Add("SSNtext", typeof(string));
			DataTable stats = Tables.Add("PracticeStats");
			stats.Columns.Add("Accepted", typeof(decimal));
			stats.Columns.Add("PreAuth", typeof(decimal));
			stats.Columns.Add("Scheduled", typeof(decimal));
			stats.Columns.Add("Completed", typeof(decimal));
			stats.Columns.Add("Referred", typeof(decimal));
			stats.Columns.Add("ApptSched", typeof(int));
			stats.Columns.Add("ApptUnsched", typeof(int));
			stats.Columns.Add("ApptTotal", typeof(int));
			stats.Columns.Add("TotalTxAmount", typeof(decimal));
		}
	}
}
