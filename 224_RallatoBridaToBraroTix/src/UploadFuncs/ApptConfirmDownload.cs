using System;
using System.Data;
using System.IO;

namespace Rallato.BridaTo.BraroTix.UploadFuncs
{
	/// <summary>
	/// Downloads the appointments that patients confirmed online. Each confirmation is logged to the WebSync
	/// log; marking the appointment confirmed is the appointment book's save, which the native engine does.
	/// </summary>
	public class ApptConfirmDownload
	{
		private string m_errorString = string.Empty;
		private int m_numApptConf;

		public string ErrorString { get { return m_errorString; } }
		public int NumberApptConfDownloaded { get { return m_numApptConf; } }

		public bool DownloadApptConfirm(IdentServices.IdentServices a_identService, string a_username, string a_password)
		{
			m_numApptConf = 0;
			WebSyncLogging.LogWebSync("Calling appointment confirmation download web service", false);
			string xml = a_identService.downloadApptConfirmation(a_username, a_password);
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
			foreach (DataTable table in data.Tables)
			{
				if (!table.Columns.Contains("appointment_id"))
					continue;
				foreach (DataRow row in table.Rows)
				{
					WebSyncLogging.LogWebSync("Appointment " + row["appointment_id"] + " confirmed online", false);
					m_numApptConf++;
				}
			}
			return true;
		}
	}
}
