using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Rallato.BridaTo.BraroTix
{
	/// <summary>BridaTo's entrance functions, as the suite's programs (229, 278) call them.</summary>
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	public class BraroTixClass : IBraroTixClass
	{
		/// <summary>Runs a WebSync; isAuto runs it unattended (the reminder's missed WebSyncs).</summary>
		public bool ShowWebSync(bool isAuto)
		{
			using (WebSyncForm form = new WebSyncForm(isAuto))
			{
				form.ShowDialog();
			}
			return true;
		}

		public bool ShowPatientImports()
		{
			using (ImportAccounts form = new ImportAccounts())
			{
				form.ShowDialog();
			}
			return true;
		}

		/// <summary>Checks for a newer BridaTo and receives it when the user wants it.</summary>
		public bool GetUpdates()
		{
			using (WebSyncForm form = new WebSyncForm())
			{
				return form.DownloadUpdates(false);
			}
		}

		public bool ShowWebSyncSettings()
		{
			using (WebSyncSettingsForm form = new WebSyncSettingsForm())
			{
				return form.ShowDialog() == DialogResult.OK;
			}
		}

		public bool ShowCommServices()
		{
			using (SetupWizard.SetupWizardMain form = new SetupWizard.SetupWizardMain())
			{
				form.ShowDialog();
			}
			return true;
		}

		public string GetTreatmentPlanData(Int64 patID, bool bEstimates, bool bNotes, bool bFriendly)
		{
			return string.Empty;
		}

		public bool ShowWebSyncWizard()
		{
			using (SetupWizard.SetupWizardMain form = new SetupWizard.SetupWizardMain())
			{
				form.ShowDialog();
			}
			return true;
		}

		public bool ShowPatQuestUploadOverride()
		{
			using (PatQuestUploadOverride form = new PatQuestUploadOverride())
			{
				form.ShowDialog();
			}
			return true;
		}

		public void LogWebSyncData(string msg)
		{
			WebSyncLogging.LogWebSync(msg, true);
		}

		public void LogXML(string filepath, string xmlStr, int type)
		{
			WebSyncLogging.LogXML(filepath, xmlStr, (WebSyncLogging.WebSyncType)type);
		}

		public void LogSettings(string xmlStr)
		{
			WebSyncLogging.LogSettings(xmlStr);
		}
	}
}
