using System;
using System.Data;

namespace Rallato.RptArchitect.Chart
{
	/// <summary>The progress notes report's data (ProgNotesReport.rpt), as the report binds it: its tables and columns by name.</summary>
	public class ProgNotesDataset : DataSet
	{
		public ProgNotesDataset()
		{
			DataSetName = "ProgNotesDataset";
			DataTable reportData = Tables.Add("ReportData");
			reportData.Columns.Add("Date", typeof(string));
			reportData.Columns.Add("Provider", typeof(string));
			reportData.Columns.Add("Phone", typeof(string));
			reportData.Columns.Add("Address1", typeof(string));
			reportData.Columns.Add("Address2", typeof(string));
			reportData.Columns.Add("CityStateZip", typeof(string));
			reportData.Columns.Add("Image", typeof(byte[]));
			reportData.Columns.Add("ShowImage", typeof(bool));
			reportData.Columns.Add("ShowLegend", typeof(bool));
			reportData.Columns.Add("HideSSN", typeof(bool));
			reportData.Columns.Add("HideChartNum", typeof(bool));
			reportData.Columns.Add("HideBirthdate", typeof(bool));
			reportData.Columns.Add("SSNtext", typeof(string));
			DataTable patientData = Tables.Add("PatientData");
			patientData.Columns.Add("PatName", typeof(string));
			patientData.Columns.Add("Birthday", typeof(string));
			patientData.Columns.Add("ChartNum", typeof(string));
			patientData.Columns.Add("SSNum", typeof(string));
			DataTable procedureData = Tables.Add("ProcedureData");
			procedureData.Columns.Add("Tooth", typeof(string));
			procedureData.Columns.Add("Description", typeof(string));
			procedureData.Columns.Add("Amount", typeof(decimal));
			procedureData.Columns.Add("Surface", typeof(string));
			procedureData.Columns.Add("ProcCode", typeof(string));
			procedureData.Columns.Add("Provider", typeof(string));
			procedureData.Columns.Add("Date", typeof(string));
			procedureData.Columns.Add("Stat", typeof(string));
			procedureData.Columns.Add("Note", typeof(string));
			procedureData.Columns.Add("SortString", typeof(string));
			DataTable displayColumnData = Tables.Add("DisplayColumnData");
			displayColumnData.Columns.Add("ShowDate", typeof(bool));
			displayColumnData.Columns.Add("ShowTooth", typeof(bool));
			displayColumnData.Columns.Add("ShowSurface", typeof(bool));
			displayColumnData.Columns.Add("ShowProcCode", typeof(bool));
			displayColumnData.Columns.Add("ShowProvider", typeof(bool));
			displayColumnData.Columns.Add("ShowStat", typeof(bool));
			displayColumnData.Columns.Add("ShowAmount", typeof(bool));
			DataTable colorLegend = Tables.Add("ColorLegend");
			colorLegend.Columns.Add("R_TxPlan", typeof(int));
			colorLegend.Columns.Add("G_TxPlan", typeof(int));
			colorLegend.Columns.Add("B_TxPlan", typeof(int));
			colorLegend.Columns.Add("R_Completed", typeof(int));
			colorLegend.Columns.Add("G_Completed", typeof(int));
			colorLegend.Columns.Add("B_Completed", typeof(int));
			colorLegend.Columns.Add("R_Condition", typeof(int));
			colorLegend.Columns.Add("G_Condition", typeof(int));
			colorLegend.Columns.Add("B_Condition", typeof(int));
			colorLegend.Columns.Add("R_ExistThisProv", typeof(int));
			colorLegend.Columns.Add("G_ExistThisProv", typeof(int));
			colorLegend.Columns.Add("B_ExistThisProv", typeof(int));
			colorLegend.Columns.Add("R_ExistOtherProv", typeof(int));
			colorLegend.Columns.Add("G_ExistOtherProv", typeof(int));
			colorLegend.Columns.Add("B_ExistOtherProv", typeof(int));
		}
	}
}
