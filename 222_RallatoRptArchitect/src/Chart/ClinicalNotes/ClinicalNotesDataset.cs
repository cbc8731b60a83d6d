using System;
using System.Data;

namespace Rallato.RptArchitect.Chart.ClinicalNotes
{
	/// <summary>The clinical notes report's data (ClinicalNotesReport.rpt): a header, the options, each patient and their notes (joined by PatientID), as the report binds it: its tables and columns by name.</summary>
	public class ClinicalNotesDataset : DataSet
	{
		public ClinicalNotesDataset()
		{
			DataSetName = "ClinicalNotesDataset";
			DataTable headerData = Tables.Add("HeaderData");
			headerData.Columns.Add("DateRange", typeof(string));
			headerData.Columns.Add("ProviderRange", typeof(string));
			headerData.Columns.Add("PatientRange", typeof(string));
			headerData.Columns.Add("PatientName", typeof(string));
			headerData.Columns.Add("SSN", typeof(string));
			headerData.Columns.Add("Birthdate", typeof(string));
			headerData.Columns.Add("ChartNum", typeof(string));
			headerData.Columns.Add("ReportDate", typeof(string));
			DataTable reportOptions = Tables.Add("ReportOptions");
			reportOptions.Columns.Add("ShowSSN", typeof(bool));
			reportOptions.Columns.Add("ShowBirthdate", typeof(bool));
			reportOptions.Columns.Add("ShowChartNum", typeof(bool));
			reportOptions.Columns.Add("SSNtext", typeof(string));
			DataTable patientData = Tables.Add("PatientData");
			patientData.Columns.Add("PatientID", typeof(int));
			patientData.Columns.Add("NameFML", typeof(string));
			patientData.Columns.Add("Birthdate", typeof(string));
			patientData.Columns.Add("SSNum", typeof(string));
			patientData.Columns.Add("ChartNum", typeof(string));
			DataTable notes = Tables.Add("Notes");
			notes.Columns.Add("NoteID", typeof(int));
			notes.Columns.Add("PatientID", typeof(int));
			notes.Columns.Add("Date", typeof(string));
			notes.Columns.Add("Provider", typeof(string));
			notes.Columns.Add("Note", typeof(string));
			notes.Columns.Add("CreatedOn", typeof(string));
		}
	}
}
