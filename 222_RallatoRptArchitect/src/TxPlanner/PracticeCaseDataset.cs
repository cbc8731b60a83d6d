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
			PatTreatmentCaseDataset.Columns(caseHistory, typeof(string), "Status", "Date", "Comment");
			DataTable procedureData = Tables.Add("ProcedureData");
			PatTreatmentCaseDataset.Columns(procedureData, typeof(string), "EntryDate", "ProcDate", "Visit", "Tooth", "Surface", "ProcCode", "Provider", "Description");
			PatTreatmentCaseDataset.Columns(procedureData, typeof(decimal), "Fee", "PrimIns", "SecIns", "PatPortion");
			PatTreatmentCaseDataset.Columns(procedureData, typeof(int), "PatId", "CaseId");
			DataTable cases = Tables.Add("RxCasesData");
			cases.Columns.Add("CaseId", typeof(int));
			PatTreatmentCaseDataset.Columns(cases, typeof(string), "CaseName", "Priority");
			cases.Columns.Add("PosAdjustment", typeof(bool));
			cases.Columns.Add("Adjustment", typeof(decimal));
			PatTreatmentCaseDataset.Columns(cases, typeof(string), "FinanceStatus", "Most_R_Status", "Most_R_Date", "Most_R_Comment");
			cases.Columns.Add("PatId", typeof(int));
			PatTreatmentCaseDataset.Columns(cases, typeof(decimal), "TotalFee", "TotalPatPortion", "TotalPrimIns", "TotalSecIns");
			cases.Columns.Add("TotalExpDate", typeof(string));
			cases.Columns.Add("BoldExpDate", typeof(bool));
			cases.Columns.Add("LinkedCases", typeof(string));
			DataTable patients = Tables.Add("PatientData");
			patients.Columns.Add("PatId", typeof(int));
			PatTreatmentCaseDataset.Columns(patients, typeof(string), "Name_LFM", "ProvId", "ChartNum", "SSNum", "Birthdate", "BillingType");
			PatTreatmentCaseDataset.Columns(Tables.Add("TitleData"), typeof(string), "Providers", "Patients", "BillingTypes", "ProcDateRange", "ExpirationRange", "ReportOptions");
			DataTable options = Tables.Add("ReportOptions");
			PatTreatmentCaseDataset.Columns(options, typeof(bool), "HideSSN", "HideChartNum", "HideBirthdate", "CondensedRpt", "SubtotalsByVisit", "ShowFinanceStatus", "ShowProcedures");
			options.Columns.Add("SSNtext", typeof(string));
			DataTable stats = Tables.Add("PracticeStats");
			PatTreatmentCaseDataset.Columns(stats, typeof(decimal), "Accepted", "PreAuth", "Scheduled", "Completed", "Referred");
			PatTreatmentCaseDataset.Columns(stats, typeof(int), "ApptSched", "ApptUnsched", "ApptTotal");
			stats.Columns.Add("TotalTxAmount", typeof(decimal));
		}
	}
}
