using System;
using System.Data;
using System.IO;

using Rallato.BridaTo.BraroTix.WebDataClasses;

namespace Rallato.BridaTo.BraroTix.UploadFuncs
{
	/// <summary>
	/// Downloads what patients entered online: account requests (into webrequest), updated patient
	/// information (into webupdate) and online payments; each record of the service's XML is one row that
	/// the imported-data classes fill and save. The imports are then reviewed in the import dialogs.
	/// </summary>
	public class PatientDownload
	{
		private string m_errorString = string.Empty;
		private int m_numAccountRequests;
		private int m_numPatientInfo;
		private int m_numPayments;

		public string ErrorString { get { return m_errorString; } }
		public int NumberAccountRequests { get { return m_numAccountRequests; } }
		public int NumberPatientInfo { get { return m_numPatientInfo; } }
		public int NumberPayments { get { return m_numPayments; } }

		public bool DownloadPatientRequests(IdentServices.IdentServices a_identService, string a_username, string a_password)
		{
			WebSyncLogging.LogWebSync("Calling patient account request download web service", false);
			string xml = a_identService.downloadPatientRequestAccountInformation(a_username, a_password);
			return Import(xml, "family_id", row =>
			{
				var request = new ImportedRequest();
				bool ok = request.FillName(row) && request.FillAddress(row) && request.FillMisc(row) && request.Save();
				if (!ok) m_errorString = request.ErrorString;
				return ok;
			}, ref m_numAccountRequests);
		}

		public bool DownloadPatientImports(IdentServices.IdentServices a_identService, string a_username, string a_password)
		{
			WebSyncLogging.LogWebSync("Calling updated patient information download web service", false);
			string xml = a_identService.downloadUpdatedPatientInformation(a_username, a_password);
			return Import(xml, "patient_id", row =>
			{
				var patient = new ImportedPatient();
				bool ok = patient.FillName(row) && patient.FillAddress(row) && patient.FillEmployer(row) && patient.FillPhone(row)
					&& patient.FillInsurance(row) && patient.FillMisc(row) && patient.Save();
				if (!ok) m_errorString = patient.ErrorString;
				return ok;
			}, ref m_numPatientInfo);
		}

		public bool DownloadPayments(IdentServices.IdentServices a_identService, string a_username, string a_password)
		{
			WebSyncLogging.LogWebSync("Calling online payment download web service", false);
			string xml = a_identService.downloadPaymentInformation(a_username, a_password);
			return Import(xml, "payment_amount", row =>
			{
				var payment = new ImportedPayment();
				bool ok = payment.FillMisc(row) && payment.FillPaymentData(row) && payment.FillCheck(row) && payment.FillCredit(row)
					&& payment.Save();
				if (!ok) m_errorString = payment.ErrorString;
				return ok;
			}, ref m_numPayments);
		}

		/// <summary>
		/// Reads the service's reply as a data set and saves each row of the table that holds the record's
		/// key column. An empty reply is nothing to import; a reply that is not XML is the service's error text.
		/// </summary>
		private bool Import(string xml, string keyColumn, Func<DataRow, bool> save, ref int count)
		{
			count = 0;
			if (string.IsNullOrEmpty(xml))
				return true;
			var data = new DataSet();
			try
			{
				data.ReadXml(new StringReader(xml), XmlReadMode.InferSchema);
			}
			catch (Exception ex)
			{
				m_errorString = xml.TrimStart().StartsWith("<") ? ex.Message : xml;
				return false;
			}
			bool ok = true;
			foreach (DataTable table in data.Tables)
			{
				if (!table.Columns.Contains(keyColumn))
					continue;
				foreach (DataRow row in table.Rows)
				{
					if (save(row)) count++;
					else ok = false;
				}
			}
			return ok;
		}
	}
}
