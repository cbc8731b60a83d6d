/*
 * Handles the questionnaire manager form's events: loading and closing, the date filters, saving
 * and restoring settings, choosing and showing a response set, and window messages. On load the
 * form applies the user setting file, wires the date-filter handlers, selects a patient passed on
 * the command line and picks the respondent tab. On close it saves the setting file again.
 * GetSaveSettings and ApplySavedSettings must use the same keys. Selecting a list row calls
 * ShowQuestionnaire, which renders the current response set into the embedded browser and passes a
 * cache key back in on each call.
 */
using Rallato.POAssist;
using Rallato.PORep;
using Rallato.PORep.Logic;
using Rallato.Controls.Welvavel;
using Rallato.PORep.Questionaire;
using Rallato.PORep.Misc;
using Rallato.Persist.Core;
using Rallato.Persist.Common;
using Rallato.Shared.Legacy;
using Rallato.SettingsEngine;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Web;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Rallato.WidgetManager;
using Rallato.Controls.ClinicalNotes;
using System.Linq;
using Rallato.Shared.Nondb;
using Rallato.Shared.StartupInfo;
using Rallato.ServiceWrapper.Helpers.Msc;
using Rallato.POAssist.Helpers.Msc;
using Rallato.Controls.PatientHeaderControl;
using Rallato.Controls.PatientHeaderControl.Enums;


namespace Rallato.Questionnaire
{
	public partial class QManagerForm : Form, ISettingEngineAware
	{
		#region Delete Responses
		/// <summary>
		/// Refuses when no response set with responses is selected, or when the set is signed. The
		/// signed check comes before the confirmation, so a signed set never prompts. The dialog is
		/// refreshed only when Delete reports success.
		/// </summary>
		private void DeleteResponses()
		{
			ResponseSet rs = GetCurrentResponseSet(false);
			if (rs == null || !rs.HasResponses)
			{
				MessageBox.Show("Please select a Questionnaire to delete.", "Questionnaires", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
			else if (rs.HasSignatures)
			{
				MessageBox.Show("The Questionnaire has been signed. The responses cannot be deleted", "Questionnaires", MessageBoxButtons.OK);
				return;
			}
			else if (MessageBox.Show("Delete Questionnaire Responses?", "Questionnaires", MessageBoxButtons.YesNo, MessageBoxIcon.None, MessageBoxDefaultButton.Button1) == DialogResult.No)
				return;

			if (rs.Delete())
				RefreshOurDialog(false);
			else
				MessageBox.Show("Could not delete the response set.", "Questionnaires", MessageBoxButtons.OK);
		}
		#endregion

		#region Form Events
		/// <summary>
		/// The user setting file is applied before the date handlers are attached. Restoring the
		/// since-date combo index and setting the default date therefore trigger no refresh.
		/// </summary>
		private void QManagerForm_Load(object sender, EventArgs e)
		{
			manageRespListView.PrimarySortColumn = mrResponseDateColumn;
			manageRespListView.PrimarySortOrder = SortOrder.Descending;

			SettingsEngine.SettingsEngine.ApplySettingFile(this, "Questionnaire", ESettingFileType.User, "");

			// Defaults the specific-date filter to six months before now.
			specificDatePKR.Value = DateTime.Now.AddMonths(-6);

			sinceDateCMB.SelectedIndexChanged += sinceDateCMB_SelectedIndexChanged;
			specificDatePKR.ValueChanged += specificDatePKR_ValueChanged;
			provSinceDatePKR.ValueChanged += provSinceDatePKR_ValueChanged;

			// A result of 0 means no patient id was passed.
			int nPatId = GetPatIdFromCommandLineArgs(Environment.GetCommandLineArgs());

			if (nPatId != 0)
			{
				m_selectedPatient.Select(nPatId);
			}


			if (m_selectedPatient.IsValid)
			{
				// Signing stays disabled when the form opens on a patient.
				QuestionnaireTbManager.Tools["QuestSigMenuItem"].SharedProps.Enabled = false; //only enable if provider was signed in
				SetupPatientView();
			}
			//If no patient and no provider were passed on the command line then always
			//show the Managed (scope-all)  tab...
			if (m_selectedPatient.PatientId == 0 &&
						   m_selectedProvider.ProviderId == null)
			{
				RespondentState = ERespondentState.ManageNewResponses;
			}
			else if (m_selectedPatient.PatientId != 0)
				RespondentState = ERespondentState.ResponsesForPatient;
			else if (m_selectedProvider.ProviderId != null)
				RespondentState = ERespondentState.ResponsesForProvider;

			// A missing setting reads as false, which leaves the browser context menu disabled.
			if (!RegFuncs.GetAppSettingsBool("Questionnaires", "ShowContextMenu", false))
			{
				webBrowser.IsWebBrowserContextMenuEnabled = false;
			}
			else
			{
				webBrowser.IsWebBrowserContextMenuEnabled = true;
			}
		}

		private void provSinceDatePKR_ValueChanged(object sender, EventArgs e)
		{
			RefreshOurDialog(false);
		}

		/// <summary>
		/// The connection is closed only if it exists and is open; the settings are saved
		/// afterwards in either case.
		/// </summary>
		private void QManagerForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			if (_QConnection != null && _QConnection.IsConnectionOpen())
				_QConnection.Close();

			SettingsEngine.SettingsEngine.GenerateSettingFile(this, "Questionnaire", ESettingFileType.User, "");
		}

		/// <summary>
		/// While the calendar drop-down is open, value changes do not refresh. The dialog refreshes
		/// once, on close-up, after the flag is cleared.
		/// </summary>
		private void recentResponsesDateTimeEditor_BeforeDropDown(object sender, System.ComponentModel.CancelEventArgs e)
		{
			m_InDropDownState_RecentResponsesDate = true;
		}

		private void recentResponsesDateTimeEditor_ValueChanged(object sender, EventArgs e)
		{
			if (!m_InDropDownState_RecentResponsesDate)
			{
				RefreshOurDialog(false);
			}
		}

		private void recentResponsesDateTimeEditor_AfterCloseUp(object sender, EventArgs e)
		{
			m_InDropDownState_RecentResponsesDate = false;
			RefreshOurDialog(false);
		}
		#endregion

		#region ISettingEngineAware Members

		/// <summary>
		/// Each key written here is read back by ApplySavedSettings, so renaming a key on only one
		/// side loses that setting.
		/// </summary>
		public SettingsArray GetSaveSettings()
		{
			SettingsArray rv = new SettingsArray();

			rv.AddUtlraToolbarMananger(QuestionnaireTbManager);
			rv.AddFormInfo(this, true, true);

			rv.AddItem("SINCEDATECMB", sinceDateCMB.SelectedIndex);

			rv.AddItem("QMSD1", splitContainer1.SplitterDistance);

			rv.AddItem("QMVSTATE", ViewGridState);
			rv.AddItem("QMRSTATE", RespondentState);
			rv.AddItem("QMTABPAT", m_PrevTab_PatientState);
			rv.AddItem("QMTABPRO", m_PrevTab_ProviderState);
			rv.AddItem("QMTABMAN", m_PrevTab_ManagedState);

			// Only tools tagged "SaveMenuItemButtonState" are stored, each under its tool key. The
			// cast means every tagged tool must be a StateButtonTool.
			foreach (ToolBase b in QuestionnaireTbManager.Tools)
			{
				if (b.Tag != null)
				{
					if (b.Tag.ToString() == "SaveMenuItemButtonState")
					{
						rv.AddItem(b.Key, ((StateButtonTool)QuestionnaireTbManager.Tools[b.Key]).Checked);
					}
				}
			}

			return rv;
		}

		/// <summary>
		/// One try block covers the whole restore. If a call throws, for example GetItem on a
		/// missing key, every later item keeps its current value and only the message goes to the
		/// console.
		/// </summary>
		public void ApplySavedSettings(SettingInfo info, SettingsArray settings)
		{
			try
			{
				int nDateOffset = 0;

				settings.ApplyUtlraToolbarMananger(info, QuestionnaireTbManager);
				settings.ApplyFormInfo(this);

				specificDatePKR.Visible = false;
				// If the key is absent, nDateOffset stays 0 and index 0 is selected.
				settings.TryGetItem<int>("SINCEDATECMB", ref nDateOffset);
				sinceDateCMB.SelectedIndex = nDateOffset;

				// The specific-date picker is shown only when the restored index is SPECIFIC_DATE.
				if (nDateOffset != (int)EQDateOffsetIndices.SPECIFIC_DATE)
				{
					specificDatePKR.Visible = false;
				}
				else
				{
					specificDatePKR.Visible = true;
				}

				splitContainer1.SplitterDistance = settings.GetItem<int>("QMSD1");


				ViewGridState = (EViewState)settings.GetItem<int>("QMVSTATE");
				// Goes into m_LastRespondentState rather than RespondentState, so the load logic
				// still decides the active tab.
				m_LastRespondentState = (ERespondentState)settings.GetItem<int>("QMRSTATE");
				m_PrevTab_PatientState = settings.GetItem<int>("QMTABPAT");
				m_PrevTab_ProviderState = settings.GetItem<int>("QMTABPRO");
				m_PrevTab_ManagedState = settings.GetItem<int>("QMTABMAN");

				foreach (ToolBase b in QuestionnaireTbManager.Tools)
				{
					if (b.Tag != null)
					{
						if (b.Tag.ToString() == "SaveMenuItemButtonState")
						{
							((StateButtonTool)QuestionnaireTbManager.Tools[b.Key]).Checked = settings.GetItem<bool>(b.Key);
						}
					}
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
			}
		}
		#endregion

		#region Show Questionnaire
		/// <summary>
		/// Menu items are updated even when rs is null. The browser is shown only if a set exists
		/// and the lower panel is expanded; otherwise it is hidden.
		/// </summary>
		void ShowQuestionnaire(bool reloadResponseSet = false)
		{
			var rs = GetCurrentResponseSet(reloadResponseSet);

			SetMenuItemsOnGridChange(rs);
			if (rs != null && !splitContainer1.Panel2Collapsed)
			{
				webBrowser.Show();
				// ShowHTML receives the previous key and returns the one to keep for the next
				// call.
				cachedKey = m_HTTPManager.ShowHTML(rs, webBrowser, cachedKey);
			}
			else
			{
				webBrowser.Hide();
			}
		}

		#endregion

		#region Set ResponseSetIndex
		/// <summary>
		/// Finds the row with this id in the list for the current state, selects it and shows it.
		/// If no row matches, nothing changes. The managed state has no selection step.
		/// </summary>
		private void SelectResponseSet(int responseSetUniqueId)
		{
			switch (RespondentState)
			{
				case ERespondentState.ResponsesForPatient:
					foreach (QPatientResponses response in patientListView.Objects)
					{
						if (response.ResponseSetUniqueId == responseSetUniqueId)
						{
							patientListView.SelectedObject = response;
							ShowQuestionnaire();
							break;
						}
					}
					break;

				case ERespondentState.ResponsesForProvider:
					foreach (QProviderResponses response in providerListView.Objects)
					{
						if (response.ResponseSetUniqueId == responseSetUniqueId)
						{
							providerListView.SelectedObject = response;
							ShowQuestionnaire();
							break;
						}
					}
					break;

				case ERespondentState.ManageNewResponses:
					break;
				default:
					break;
			}
		}
		#endregion

		private void QManagerForm_Activated(object sender, EventArgs e)
		{
			// Only the patient view re-reads the patient on activation. If the patient is no
			// longer valid, the view is cleared and the questionnaire is shown again.
			if (m_RespondentState == ERespondentState.ResponsesForPatient)
			{
				m_selectedPatient.Refresh();
				if (!m_selectedPatient.IsValid)
				{
					DoClearAll();
					Refresh(true);
				}
			}
		}
		#region WndProc
		/// <summary>
		/// Overrides window processing routine and handles the WindowMessage
		/// we get when patient pictures have changed
		/// </summary>
		/// <param name="msg"></param>
		protected override void WndProc(ref System.Windows.Forms.Message msg)
		{
			// On the close-modules message the form closes only when DoesFormHaveModalFormUp
			// returns true. In both branches the message then reaches base.WndProc.
			if (msg.Msg == StartupInfo.RallatoCloseModulesRegisteredMsgId)
			{
				if (StartupInfo.DoesFormHaveModalFormUp(this))
				{
					Close();
				}
			}
			else
			{
				ConsumeRegisteredRALLATOMessages(ref msg);
			}

			base.WndProc(ref msg);
		}

		private void ConsumeRegisteredRALLATOMessages(ref System.Windows.Forms.Message msg)
		{
			// WParam carries a patient id, so picture and alert messages for any other patient are
			// ignored.
			if ((int)msg.WParam == m_selectedPatient.PatientId)
			{
				if (msg.Msg == this._patientPictureMsg)
				{
					ResetPatientPictureIcons(m_selectedPatient);
				}
				else if (msg.Msg == this._patAlertMessage)
				{
					m_selectedPatient.RefreshPatientAlertFlag(false);
					ResetPatientAlertIcons(m_selectedPatient);
				}
			}
		}
		#endregion

		#region Toolbar setting reflection with main menu
		/// <summary>
		/// Keeps the check state of each toolbar menu item equal to the visibility of its toolbar
		/// after the user changes the toolbars.
		/// </summary>
		private void QuestionnaireTbManager_ToolbarModified
			(object sender, ToolbarModifiedEventArgs e)
		{
			((StateButtonTool)QuestionnaireTbManager.Tools["RallatoModulesToolbarMenuItem"]).Checked
				= QuestionnaireTbManager.Toolbars["MainModules"].Visible;

			((StateButtonTool)QuestionnaireTbManager.Tools["PatInfoToolbarMenuItem"]).Checked
				= QuestionnaireTbManager.Toolbars["Patient Info"].Visible;

			((StateButtonTool)QuestionnaireTbManager.Tools["QuestModuleToolbarMenuItem"]).Checked
				= QuestionnaireTbManager.Toolbars["Questionnaire"].Visible;
		}
		#endregion

		#region Refresh Function
		/// <summary>
		/// A false argument does nothing.
		/// </summary>
		private void Refresh(bool refreshAfterWindowWasDeactivated)
		{
			if (refreshAfterWindowWasDeactivated)
			{
				ShowQuestionnaire();
			}
		}
		#endregion

		#region Category ID to String list
		/// <summary>
		/// Caches descriptions by id. The first request for an id loads its record and stores the
		/// description; later requests read the dictionary.
		/// </summary>
		private string GetCategoryString(byte id)
		{
			if (_CategoryList.ContainsKey(id))
			{
				return _CategoryList[id];
			}
			DefQuestCatRecord val = new DefQuestCatRecord(id);
			string desc = val.Description;
			_CategoryList.Add(id, desc);
			return desc;
		}
		#endregion
		#region  Events

		/// <summary>
		/// Shared by both list views, so any selection change re-renders the current response set.
		/// </summary>
		private void ListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			ShowQuestionnaire();
		}

		private void patientListView_FormatCell(object sender, Rallato.Controls.Welvavel.FormatCellEventArgs e)
		{
			// Every cell in the expiration column is drawn red, whatever its value.
			if (e.ColumnIndex == expirationColumn.Index)
			{
				e.SubItem.ForeColor = Color.Red;
			}
		}

		private void providerListView_FormatCell(object sender, Rallato.Controls.Welvavel.FormatCellEventArgs e)
		{
			if (e.ColumnIndex == prExpirationDateColumn.Index)
			{
				e.SubItem.ForeColor = Color.Red;
			}
		}
		#endregion
		#region Start Here

		#region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Disposes the designer components only when called from Dispose, not from a
			// finalizer.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);

        }
		#endregion
        #endregion
    }
}
