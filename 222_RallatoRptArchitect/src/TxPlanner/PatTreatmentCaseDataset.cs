using System;
using System.Data;

namespace Rallato.RptArchitect.TxPlanner
{
	/// <summary>The patient case report's data (PatTxCaseRpt.rpt), as the report binds it: its tables and columns by name.</summary>
	public class PatTreatmentCaseDataset : DataSet
	{
		public PatTreatmentCaseDataset()
		{
			DataSetName = "PatTreatmentCaseDataset";
			DataTable reportData = Tables.Add("ReportData");
			reportData.Columns.Add("Date", typeof(string));
			reportData.Columns.Add("Provider", typeof(string));
			reportData.Columns.Add("Phone", typeof(string));
			reportData.Columns.Add("Address1", typeof(string));
			reportData.Columns.Add("Address2", typeof(string));
			reportData.Columns.Add("CityStateZip", typeof(string));
			reportData.Columns.Add("FeeSchedName", typeof(string));
			DataTable patientData = Tables.Add("PatientData");
			patientData.Columns.Add("PatName", typeof(string));
			patientData.Columns.Add("Birthday", typeof(string));
			patientData.Columns.Add("ChartNum", typeof(string));
			patientData.Columns.Add("SSNum", typeof(string));
			DataTable caseData = Tables.Add("CaseData");
			caseData.Columns.Add("CaseName", typeof(string));
			caseData.Columns.Add("Status", typeof(string));
			caseData.Columns.Add("LastUpdated", typeof(string));
			caseData.Columns.Add("Priority", typeof(string));
			caseData.Columns.Add("FinanceStatus", typeof(string));
			caseData.Columns.Add("AdjType", typeof(string));
			caseData.Columns.Add("AdjAmount", typeof(decimal));
			caseData.Columns.Add("Comment", typeof(string));
			caseData.Columns.Add("CaseNote", typeof(string));
			caseData.Columns.Add("LinkedNames", typeof(string));
			caseData.Columns.Add("CaseId", typeof(int));
			caseData.Columns.Add("FirstProcDate", typeof(DateTime));
			DataTable procedureData = Tables.Add("ProcedureData");
			procedureData.Columns.Add("Date", typeof(string));
			procedureData.Columns.Add("ProcDate", typeof(string));
			procedureData.Columns.Add("Visit", typeof(string));
			procedureData.Columns.Add("Tooth", typeof(string));
			procedureData.Columns.Add("Surface", typeof(string));
			procedureData.Columns.Add("ProcCode", typeof(string));
			procedureData.Columns.Add("Provider", typeof(string));
			procedureData.Columns.Add("Description", typeof(string));
			procedureData.Columns.Add("Fee", typeof(decimal));
			procedureData.Columns.Add("PatPortion", typeof(decimal));
			procedureData.Columns.Add("PrimIns", typeof(decimal));
			procedureData.Columns.Add("SecIns", typeof(decimal));
			procedureData.Columns.Add("FeeAmt", typeof(decimal));
			procedureData.Columns.Add("CaseId", typeof(int));
			procedureData.Columns.Add("ApptDate", typeof(string));
			DataTable displayColumnData = Tables.Add("DisplayColumnData");
			displayColumnData.Columns.Add("ShowDate", typeof(bool));
			displayColumnData.Columns.Add("ShowVisit", typeof(bool));
			displayColumnData.Columns.Add("ShowTooth", typeof(bool));
			displayColumnData.Columns.Add("ShowSurface", typeof(bool));
			displayColumnData.Columns.Add("ShowProcCode", typeof(bool));
			displayColumnData.Columns.Add("ShowProvider", typeof(bool));
			displayColumnData.Columns.Add("ShowDescription", typeof(bool));
			displayColumnData.Columns.Add("ShowApptDate", typeof(bool));
			displayColumnData.Columns.Add("ShowFee", typeof(bool));
			displayColumnData.Columns.Add("ShowPatPortion", typeof(bool));
			displayColumnData.Columns.Add("ShowPrimIns", typeof(bool));
			displayColumnData.Columns.Add("ShowSecIns", typeof(bool));
			displayColumnData.Columns.Add("ShowFeeSchedule", typeof(bool));
			DataTable totalsData = Tables.Add("TotalsData");
			totalsData.Columns.Add("TreatmentPlan", typeof(decimal));
			totalsData.Columns.Add("EstPatPay", typeof(decimal));
			totalsData.Columns.Add("Deductible", typeof(decimal));
			totalsData.Columns.Add("EstInsPay", typeof(decimal));
			totalsData.Columns.Add("Adjustments", typeof(decimal));
			totalsData.Columns.Add("PatBalance", typeof(decimal));
			totalsData.Columns.Add("FamBalance", typeof(decimal));
			DataTable primInsBenefits = Tables.Add("PrimInsBenefits");
			primInsBenefits.Columns.Add("AnnualPlanBenefits", typeof(decimal));
			primInsBenefits.Columns.Add("PaidBenefitsYTD", typeof(decimal));
			primInsBenefits.Columns.Add("PendingInsEstYTD", typeof(decimal));
			primInsBenefits.Columns.Add("EstBenefitsRemaining", typeof(decimal));
			primInsBenefits.Columns.Add("BenefitsExpire", typeof(string));
			primInsBenefits.Columns.Add("OwedYTD_Standard", typeof(decimal));
			primInsBenefits.Columns.Add("OwedYTD_Preventive", typeof(decimal));
			primInsBenefits.Columns.Add("OwedYTD_Other", typeof(decimal));
			primInsBenefits.Columns.Add("PrimaryIns", typeof(string));
			DataTable secInsBenefits = Tables.Add("SecInsBenefits");
			secInsBenefits.Columns.Add("SAnnualPlanBenefits", typeof(decimal));
			secInsBenefits.Columns.Add("SPaidBenefitsYTD", typeof(decimal));
			secInsBenefits.Columns.Add("SPendingInsEstYTD", typeof(decimal));
			secInsBenefits.Columns.Add("SEstBenefitsRemaining", typeof(decimal));
			secInsBenefits.Columns.Add("SBenefitsExpire", typeof(string));
			secInsBenefits.Columns.Add("SOwedYTD_Standard", typeof(decimal));
			secInsBenefits.Columns.Add("SOwedYTD_Preventive", typeof(decimal));
			secInsBenefits.Columns.Add("SOwedYTD_Other", typeof(decimal));
			secInsBenefits.Columns.Add("SecondaryIns", typeof(string));
			DataTable reportOptions = Tables.Add("ReportOptions");
			reportOptions.Columns.Add("SubtotalsByVisit", typeof(bool));
			reportOptions.Columns.Add("FinanceStatus", typeof(bool));
			reportOptions.Columns.Add("PatBalance", typeof(bool));
			reportOptions.Columns.Add("FamilyBalance", typeof(bool));
			reportOptions.Columns.Add("FeeSched", typeof(bool));
			reportOptions.Columns.Add("ShowSSN", typeof(bool));
			reportOptions.Columns.Add("ShowChartNum", typeof(bool));
			reportOptions.Columns.Add("ShowBirthday", typeof(bool));
			reportOptions.Columns.Add("SSNtext", typeof(string));
		}
	}
}
