using System;
using System.Data;

namespace Rallato.RptArchitect.SignedConsent
{
	/// <summary>The signed consent report's data (ConsentReport.rpt), as the report binds it: its tables and columns by name.</summary>
	public class SignedConsentDataset : DataSet
	{
		public SignedConsentDataset()
		{
			DataSetName = "SignedConsentDataset";
			DataTable reportData = Tables.Add("ReportData");
			reportData.Columns.Add("ReportTitle", typeof(string));
			reportData.Columns.Add("ProcedureText", typeof(string));
			reportData.Columns.Add("PatientName", typeof(string));
			reportData.Columns.Add("PatSignature", typeof(byte[]));
			reportData.Columns.Add("ShowPatSig", typeof(bool));
			reportData.Columns.Add("PatDate", typeof(string));
			reportData.Columns.Add("ProvName", typeof(string));
			reportData.Columns.Add("ProvSignature", typeof(byte[]));
			reportData.Columns.Add("ShowProvSig", typeof(bool));
			reportData.Columns.Add("provDate", typeof(string));
			reportData.Columns.Add("BlankSignature", typeof(bool));
		}
	}
}
