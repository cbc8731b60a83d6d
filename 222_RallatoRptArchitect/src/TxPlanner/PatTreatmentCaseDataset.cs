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
			Table("ReportData", typeof(string), "Date", "Provider", "Phone", "Address1", "Address2", "CityStateZip", "FeeSchedName");
			Table("PatientData", typeof(string), "PatName", "Birthday", "ChartNum", "SSNum");
			DataTable caseData = Table("CaseData", typeof(string), "CaseName", "Status", "LastUpdated", "Priority", "FinanceStatus", "AdjType");
			caseData.Columns.Add("AdjAmount", typeof(decimal));
			Columns(caseData, typeof(string), "Comment", "CaseNote", "LinkedNames");
			caseData.Columns.Add("CaseId", typeof(int));
			caseData.Columns.Add("FirstProcDate", typeof(DateTime));
			DataTable procedureData = Table("ProcedureData", typeof(string), "Date", "ProcDate", "Visit", "Tooth", "Surface", "ProcCode", "Provider", "Description");
			Columns(procedureData, typeof(decimal), "Fee", "PatPortion", "PrimIns", "SecIns", "FeeAmt");
			procedureData.Columns.Add("CaseId", typeof(int));
			procedureData.Columns.Add("ApptDate", typeof(string));
			Table("DisplayColumnData", typeof(bool), "ShowDate", "ShowVisit", "ShowTooth", "ShowSurface", "ShowProcCode", "ShowProvider", "ShowDescription",
				"ShowApptDate", "ShowFee", "ShowPatPortion", "ShowPrimIns", "ShowSecIns", "ShowFeeSchedule");
			Table("TotalsData", typeof(decimal), "TreatmentPlan", "EstPatPay", "Deductible", "EstInsPay", "Adjustments", "PatBalance", "FamBalance");
			Benefits("PrimInsBenefits", "", "PrimaryIns");
			Benefits("SecInsBenefits", "S", "SecondaryIns");
			DataTable reportOptions = Table("ReportOptions", typeof(bool), "SubtotalsByVisit", "FinanceStatus", "PatBalance", "FamilyBalance", "FeeSched", "ShowSSN", "ShowChartNum", "ShowBirthday");
			reportOptions.Columns.Add("SSNtext", typeof(string));
		}

		private void Benefits(string name, string prefix, string carrierColumn)
		{
			DataTable table = Table(name, typeof(decimal), prefix + "AnnualPlanBenefits", prefix + "PaidBenefitsYTD", prefix + "PendingInsEstYTD", prefix + "EstBenefitsRemaining");
			table.Columns.Add(prefix + "BenefitsExpire", typeof(string));
			Columns(table, typeof(decimal), prefix + "OwedYTD_Standard", prefix + "OwedYTD_Preventive", prefix + "OwedYTD_Other");
			table.Columns.Add(carrierColumn, typeof(string));
		}

		private DataTable Table(string name, Type type, params string[] columns)
		{
			DataTable table = Tables.Add(name);
			Columns(table, type, columns);
			return table;
		}

		internal static void Columns(DataTable table, Type type, params string[] columns)
		{
			foreach (string column in columns)
				table.Columns.Add(column, type);
		}
	}
}
