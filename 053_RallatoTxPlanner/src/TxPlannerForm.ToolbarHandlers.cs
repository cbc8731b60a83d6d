/*
 * Handles every click from the Infragistics toolbars manager by matching the clicked tool's Key
 * string against fixed cases. The actions include closing the form, opening help pages, launching
 * other executables with command lines built from the selected patient's id, running reports
 * behind a permission check, rearranging the detail and chart panels, and toggling toolbars and
 * procedure columns. Most branches read the form's shared _selectedPatient, txExplorerBar1 and
 * webBrowser1. When a dialog reports a change, the branch refreshes the patient or the case
 * detail. Keys must match exactly, including spaces and trailing dots, and a key that matches no
 * case does nothing.
 */
using System.Windows.Forms;
using Rallato.Common;

namespace Rallato.TxPlanner {
	public partial class TxPlannerForm : System.Windows.Forms.Form, Rallato.SettingsEngine.ISettingEngineAware {
		/// <summary>
		/// Every case ends in return, so exactly one action runs per click.
		/// </summary>
		private void ultraToolbarsManager1_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e) {
			switch (e.Tool.Key) {
			case "Exit":
				{
					// Closing the form ends this handler's work, and no other state is touched
					// first.
					Close();
					return;
				}
			case "Contents":
				{
					Rallato.Common.Helpers.ContextSensitiveHelpController.OpenHelp(Rallato.Common.Helpers.HelpTopic.TXP_TopLevel);
					return;
				}
			case "Using Help":
				return;
			case "Pelnero Market Place":
				{
					// Several keys only open a help web page, and each key passes its own URL
					// type. The menu and toolbar versions of the knowledge base use the same type.
					Rallato.Shared.Nondb.RallatoLauncherFuncs.LaunchHelpURL(Rallato.Shared.Nondb.RallatoLauncherFuncs.EHelpURLType.marketplace);
					return;
				}
			case "KnowledgebaseMenuItem":
				{
					Rallato.Shared.Nondb.RallatoLauncherFuncs.LaunchHelpURL(Rallato.Shared.Nondb.RallatoLauncherFuncs.EHelpURLType.knowbase);
					return;
				}
			case "KnowledgebaseToolBarItem":
				{
					Rallato.Shared.Nondb.RallatoLauncherFuncs.LaunchHelpURL(Rallato.Shared.Nondb.RallatoLauncherFuncs.EHelpURLType.knowbase);
					return;
				}
			case "OnDemandTrainingMenuItem":
				{
					Rallato.Shared.Nondb.RallatoLauncherFuncs.LaunchHelpURL(Rallato.Shared.Nondb.RallatoLauncherFuncs.EHelpURLType.trainVideos);
					return;
				}
			case "EnhancementRequestMenuItem":
				{
					Rallato.Shared.Nondb.RallatoLauncherFuncs.LaunchHelpURL(Rallato.Shared.Nondb.RallatoLauncherFuncs.EHelpURLType.enhanceRequest);
					return;
				}
			case "ChatWithSupportMenuItem":
				{
					Rallato.Shared.Nondb.RallatoLauncherFuncs.LaunchHelpURL(Rallato.Shared.Nondb.RallatoLauncherFuncs.EHelpURLType.onlineSupport);
					return;
				}
			case "RemoteAssistMenuItem":
				{
					// A feature flag chooses the action. When the flag is on, a chat application
					// is started with fixed arguments. When it is off, the remote-assist help URL
					// opens instead.
					if (FeatuerFlipperHelper.FeatureFlipperHelper.IsFeatureEnabled("PelneroChatAvailable"))
					{
						Rallato.Shared.Nondb.RallatoLauncherFuncs.LaunchPelneroApp("CXOneChatBot.exe", "CHATBOT_APP_ID_PLACEHOLDER HelpMenu TxPlanner");
					}
					else
					{
						Rallato.Shared.Nondb.RallatoLauncherFuncs.LaunchHelpURL(Rallato.Shared.Nondb.RallatoLauncherFuncs.EHelpURLType.remoteAssist);
					}
					return;
				}
			case "HelpAboutMenuItem":
				{
					Rallato.Shared.Forms.HelpAboutForm.Launch(this);
					return;
				}
			case "Copy Case Detail to Clipboard":
				{
					// The browser window must have focus before the keystrokes are sent, otherwise
					// Ctrl+A and Ctrl+C would select and copy in whatever control has focus.
					webBrowser1.Document.Window.Focus();
					// SendWait blocks until the keystrokes are processed, so the copy finishes
					// before the case detail is refreshed.
					System.Windows.Forms.SendKeys.SendWait("^a^c");
					webBrowser1.RefreshCaseDetail();
					return;
				}
			case "Edit_Update Treatment Plan Fees. . .":
				{
					// The fees form sets valueDirty through the ref parameter. It starts false so
					// that the patient is reloaded only when the form reports that fees were
					// changed.
					bool valueDirty = false;
					Rallato.Shared.Forms.UpdateFeesForm.Launch(this, Rallato.Common.EPelneroModule.TxPlanner, _selectedPatient, ref valueDirty);
					if (valueDirty)
					{
						_selectedPatient.Refresh();
					}
					return;
				}
			case "Needed":
				{
					// Both keys apply one pre-authorization status to the cases selected in the
					// explorer bar: "Needed" applies Sent and "Clear" applies Unset.
					txExplorerBar1.SetSelectedPreAuthStatuses(Rallato.Common.Progress.EPreAuthStatus.Sent);
					return;
				}
			case "Clear":
				{
					txExplorerBar1.SetSelectedPreAuthStatuses(Rallato.Common.Progress.EPreAuthStatus.Unset);
					return;
				}
			case "View_Use Dental Plan Maximums":
				{
					// Only a patient reload happens here, so the change in plan maximums is picked
					// up by whatever reads the patient data during the refresh.
					_selectedPatient.Refresh();
					return;
				}
			case "View_Primary Dental Insurance Notes":
				{
					// Primary and secondary notes open the same form and differ only in the
					// insurance class passed.
					Rallato.Controls.TxPresenter.Helper_Forms.TxInsuranceNoteForm.Launch(Rallato.Controls.TxPresenter.InsClassEnum.Primary, _selectedPatient);
					return;
				}
			case "View_Secondary Dental Insurance Notes":
				{
					Rallato.Controls.TxPresenter.Helper_Forms.TxInsuranceNoteForm.Launch(Rallato.Controls.TxPresenter.InsClassEnum.Secondary, _selectedPatient);
					return;
				}
			case "View_Insurance Benefits":
				{
					Rallato.Controls.TxPresenter.Helper_Forms.TxInsuranceBenefitsDetailsForm.Launch(_selectedPatient);
					return;
				}
			case "View_View Treatment Plan Case Totals":
				return;
			case "View_View Treatment Plan Case Estimated Totals":
				return;
			case "View_Show Treatment Plan Insurance Help Text":
				return;
			case "View_Toolbars_Treatment Planner":
				{
					// The click has already flipped the state button, so its new Checked value is
					// copied straight to the named toolbar's visibility. The "as" cast yields null
					// if the tool under this key is not a StateButtonTool.
					ultraToolbarsManager1.Toolbars["TxPlannerToolbar"].Visible = (e.Tool as Infragistics.Win.UltraWinToolbars.StateButtonTool).Checked;
					return;
				}
			case "View_Toolbars_Patient Information":
				{
					ultraToolbarsManager1.Toolbars["TxPatientInfoToolbar"].Visible = (e.Tool as Infragistics.Win.UltraWinToolbars.StateButtonTool).Checked;
					return;
				}
			case "View_Toolbars_Pelnero Modules":
				{
					ultraToolbarsManager1.Toolbars["TxPelneroModulesToolbar"].Visible = (e.Tool as Infragistics.Win.UltraWinToolbars.StateButtonTool).Checked;
					return;
				}
			case "CurrentCase":
				{
					try
					{
						// Check rights
						if (Rallato.Shared.Legacy.Password.CheckRights(Rallato.Common.Security.EPermission.PrintTreatmentPlans))
						{
							// Launch Treatment Case Report
							Cursor crsr = Cursor.Current;
							// The previous cursor is saved so it can be put back after the report
							// has run.
							Cursor.Current = Cursors.WaitCursor;
							// This report covers only the case currently selected in the explorer
							// bar.
							new Rallato.RptArchitect.TxPlanner.TreatmentCaseBiz(Rallato.Common.EPelneroModule.TxPlanner).RunReport(_selectedPatient, txExplorerBar1.CurrentCase);
							Cursor.Current = crsr;
						}
					}
					catch (System.Exception exc)
					{
						// Any exception from the rights check or the report is shown to the user
						// as its message text and is not rethrown.
						System.Windows.Forms.MessageBox.Show(exc.Message);
					}
					return;
				}
			case "Patient Case":
				{
					try
					{
						// Check rights
						if (Rallato.Shared.Legacy.Password.CheckRights(Rallato.Common.Security.EPermission.PrintTreatmentPlans))
						{
							// Launch Patient Case Report
							Cursor crsr = Cursor.Current;
							Cursor.Current = Cursors.WaitCursor;
							// Unlike the current-case report, this one receives only the patient
							// and not a case.
							new Rallato.RptArchitect.TxPlanner.PatientCaseReportBiz().RunReport(_selectedPatient);
							Cursor.Current = crsr;
						}
					}
					catch (System.Exception exc)
					{
						System.Windows.Forms.MessageBox.Show(exc.Message);
					}
					return;
				}
			case "Practice Case":
				{
					try
					{
						// Check rights
						if (Rallato.Shared.Legacy.Password.CheckRights(Rallato.Common.Security.EPermission.PrintTreatmentPlans))
						{
							// Launch Practice Case Report
							Cursor crsr = Cursor.Current;
							Cursor.Current = Cursors.WaitCursor;
							// The practice report takes no patient or case.
							new Rallato.RptArchitect.TxPlanner.PracticeCaseReportBiz().RunReport();
							Cursor.Current = crsr;
						}
					}
					catch (System.Exception exc)
					{
						System.Windows.Forms.MessageBox.Show(exc.Message);
					}
					return;
				}
			case "View_Layout_View Case Detail Only":
				{
					// With detail only, panelB fills the form and panelC is hidden. Fill docking
					// must be set before the panel is shown so that it lays out at full size.
					panelB.Dock = System.Windows.Forms.DockStyle.Fill;
					panelC.Hide();
					if (!panelB.Visible)
					{
						panelB.Show();
					}
					// The View_Layout drop-down copies its small and large images from the chosen
					// layout tool, so its button shows the active layout.
					ultraToolbarsManager1.Tools["View_Layout"].SharedProps.AppearancesSmall.Appearance.Image = ultraToolbarsManager1.Tools["View_Layout_View Case Detail Only"].SharedProps.AppearancesSmall.Appearance.Image;
					ultraToolbarsManager1.Tools["View_Layout"].SharedProps.AppearancesLarge.Appearance.Image = ultraToolbarsManager1.Tools["View_Layout_View Case Detail Only"].SharedProps.AppearancesLarge.Appearance.Image;
					// Each layout branch ends by passing its own key to
					// SetChartingViewMenuItemsState, which keeps the related menu items in step
					// with the layout.
					SetChartingViewMenuItemsState(e.Tool.Key);
					return;
				}
			case "View_Layout_View Progress Notes Only":
				{
					// In the two "only" layouts, panelC holds either the progress notes or the
					// teeth chart. Exactly one of those two controls is shown.
					panelC.Dock = System.Windows.Forms.DockStyle.Fill;
					panelB.Hide();
					if (!panelC.Visible)
					{
						panelC.Show();
					}
					_rallato2DTeethControl1.Hide();
					progressNotes1.Show();
					ultraToolbarsManager1.Tools["View_Layout"].SharedProps.AppearancesSmall.Appearance.Image = ultraToolbarsManager1.Tools["View_Layout_View Progress Notes Only"].SharedProps.AppearancesSmall.Appearance.Image;
					ultraToolbarsManager1.Tools["View_Layout"].SharedProps.AppearancesLarge.Appearance.Image = ultraToolbarsManager1.Tools["View_Layout_View Progress Notes Only"].SharedProps.AppearancesLarge.Appearance.Image;
					SetChartingViewMenuItemsState(e.Tool.Key);
					return;
				}
			case "View_Layout_View Case Detail with Progress Notes":
				{
					if (!panelB.Visible)
					{
						panelB.Show();
					}
					// In the combined layouts, panelB is docked to the top and panelC stays
					// visible below it. panelC's dock style is not changed here and keeps whatever
					// it had before.
					panelB.Dock = System.Windows.Forms.DockStyle.Top;
					if (!panelC.Visible)
					{
						panelC.Show();
					}
					_rallato2DTeethControl1.Hide();
					progressNotes1.Show();
					ultraToolbarsManager1.Tools["View_Layout"].SharedProps.AppearancesSmall.Appearance.Image = ultraToolbarsManager1.Tools["View_Layout_View Case Detail with Progress Notes"].SharedProps.AppearancesSmall.Appearance.Image;
					ultraToolbarsManager1.Tools["View_Layout"].SharedProps.AppearancesLarge.Appearance.Image = ultraToolbarsManager1.Tools["View_Layout_View Case Detail with Progress Notes"].SharedProps.AppearancesLarge.Appearance.Image;
					SetChartingViewMenuItemsState(e.Tool.Key);
					return;
				}
			case "View_Layout_View Case Detail with Patient Chart":
				{
					if (!panelB.Visible)
					{
						panelB.Show();
					}
					panelB.Dock = System.Windows.Forms.DockStyle.Top;
					if (!panelC.Visible)
					{
						panelC.Show();
					}
					// The chart layouts reverse the progress-notes layouts: the teeth control is
					// shown and the notes are hidden.
					_rallato2DTeethControl1.Show();
					progressNotes1.Hide();
					ultraToolbarsManager1.Tools["View_Layout"].SharedProps.AppearancesSmall.Appearance.Image = ultraToolbarsManager1.Tools["View_Layout_View Case Detail with Patient Chart"].SharedProps.AppearancesSmall.Appearance.Image;
					ultraToolbarsManager1.Tools["View_Layout"].SharedProps.AppearancesLarge.Appearance.Image = ultraToolbarsManager1.Tools["View_Layout_View Case Detail with Patient Chart"].SharedProps.AppearancesLarge.Appearance.Image;
					SetChartingViewMenuItemsState(e.Tool.Key);
					return;
				}
			case "View_Layout_View Patient Chart Only":
				{
					panelC.Dock = System.Windows.Forms.DockStyle.Fill;
					panelB.Hide();
					if (!panelC.Visible)
					{
						panelC.Show();
					}
					_rallato2DTeethControl1.Show();
					progressNotes1.Hide();
					ultraToolbarsManager1.Tools["View_Layout"].SharedProps.AppearancesSmall.Appearance.Image = ultraToolbarsManager1.Tools["View_Layout_View Patient Chart Only"].SharedProps.AppearancesSmall.Appearance.Image;
					ultraToolbarsManager1.Tools["View_Layout"].SharedProps.AppearancesLarge.Appearance.Image = ultraToolbarsManager1.Tools["View_Layout_View Patient Chart Only"].SharedProps.AppearancesLarge.Appearance.Image;
					SetChartingViewMenuItemsState(e.Tool.Key);
					return;
				}
			case "View_Procedure Information":
				{
					ProcedureInfoDialog pid = new ProcedureInfoDialog();
					pid.ShowDialog();
					// The case detail is refreshed only after OK, only when a case is selected,
					// and only when the select-all-columns branch is not running. That branch sets
					// the flag and does one refresh of its own.
					if (pid.DialogResult == DialogResult.OK && txExplorerBar1.CurrentCase != null && !_selectAllColumnsPressed)
					{
						webBrowser1.RefreshCaseDetail();
					}
					return;
				}
			case "View_Procedure Information_Select Other Fee. . .":
				{
					Rallato.Shared.Forms.SelectFeeSchedule.SelectFeeScheduleForm sfsf = new Rallato.Shared.Forms.SelectFeeSchedule.SelectFeeScheduleForm();
					sfsf.ShowDialog();
					if (sfsf.DialogResult == DialogResult.OK)
					{
						// The chosen fee id is stored on the menu item first, so the refreshed
						// case detail can show the newly selected other-fee column.
						SetOtherFeeScheduleMenuItemData(sfsf.SelectedFeeID);
						webBrowser1.RefreshCaseDetail();
					}
					return;
				}
			case "View_Procedure Information_Arrange Columns. . .":
				return;
			case "View_Procedure Information_Select All Columns":
				{
					// Setting this flag makes the "View_Procedure Information" branch skip its
					// refresh while the columns below are checked. The branch then refreshes once
					// and clears the flag.
					_selectAllColumnsPressed = true;
					// Every tool is scanned, and only the fourteen listed column keys are checked.
					// Other tools are left as they are.
					foreach (Infragistics.Win.UltraWinToolbars.ToolBase tool in ultraToolbarsManager1.Tools)
					{
						switch (tool.Key)
						{
						case "View_Procedure Information_Date Entered":
						case "View_Procedure Information_Procedure Date":
						case "View_Procedure Information_Procedure Code":
						case "View_Procedure Information_Tooth":
						case "View_Procedure Information_Surface":
						case "View_Procedure Information_Description":
						case "View_Procedure Information_Procedure Notes":
						case "View_Procedure Information_Show Appointment Info":
						case "View_Procedure Information_Fee":
						case "View_Procedure Information_Other Fee":
						case "View_Procedure Information_Patient Portion":
						case "View_Procedure Information_Primary Dental Insurance Estimate":
						case "View_Procedure Information_Secondary Dental Insurance Estimate":
						case "View_Procedure Information_Pre-Est":
							{
								(ultraToolbarsManager1.Tools[tool.Key] as Infragistics.Win.UltraWinToolbars.StateButtonTool).Checked = true;
								break;
							}
						}
					}
					// Clearing the flag after the refresh lets later procedure-information clicks
					// refresh normally again.
					webBrowser1.RefreshCaseDetail();
					_selectAllColumnsPressed = false;
					return;
				}
			case "SwitchToPresenterMenuItem":
				{
					Rallato.POAssist.Progress.TxCases.TxCase tc = txExplorerBar1.CurrentCase;
					// -1 is sent as the case id when no case is selected, and in that case no
					// proposed status is created.
					int caseId = (tc != null) ? tc.CaseId : -1;
					if (tc != null)
					{
						Rallato.Controls.TxPresenter.TxCaseHelper.CreateProposedStatus(tc);
					}
					// Pane settings are saved to file before the other executable starts, which
					// leaves them on disk when it launches.
					Rallato.Controls.TxPresenter.TxCaseHelper.PaneBSettingOptions.SaveToCustFile();
					// For patient 42, form handle 1234 and no selected case, this builds "/ID42
					// /CHND1234/DATE0 /CASEID-1".
					string cmdLine = "/ID" + _selectedPatient.PatientId.ToString() + " " + "/CHND" + Handle.ToString() + "/DATE0" + " " + "/CASEID" + caseId.ToString();
					Rallato.Shared.Nondb.RallatoLauncherFuncs.LaunchPelneroApp("Presenter.exe", cmdLine);
					return;
				}
			case "MedAlertsMenuItem":
				{
					// The patient is reloaded only when the medical alerts display returns true.
					if (Rallato.Shared.Legacy.LegacyFuncs.DisplayMedAlerts(Handle, _selectedPatient.PatientId))
					{
						_selectedPatient.Refresh();
					}
					return;
				}
			case "SwitchToMoreInformation":
				{
					// The form returns a patient id. Only a positive id switches this form to that
					// patient; zero or less keeps the current patient.
					int newPatientId = Rallato.Shared.Forms.MoreInformationForm.Launch(_selectedPatient.PatientId, true, true);
					if (newPatientId > 0)
					{
						_selectedPatient.Select(newPatientId);
					}
					return;
				}
			case "SwitchToPatRefsMenuItem":
				{
					Rallato.Shared.Legacy.ReferralFuncs.LaunchPatientNameReferralDlg(_selectedPatient.PatientId);
					// The referral dialog does not report whether anything changed, so the
					// patient's referral data is reloaded unconditionally afterwards.
					_selectedPatient.Kludge_RefreshPatientReferral();
					return;
				}
			case "SwitchToPatPictMenuItem":
				{
					string cmdLine = "/ID" + _selectedPatient.PatientId.ToString();
					Rallato.Shared.Nondb.RallatoLauncherFuncs.LaunchPelneroApp(Rallato.Common.EPelneroModule.PatientPicture.GetApplicationString(), cmdLine);
					return;
				}
			case "SwitchToPatAlertsMenuItem":
				{
					Rallato.Shared.Legacy.LegacyFuncs.SetupPatientAlert(Handle, _selectedPatient.PatientId);
					return;
				}
			case "SwitchToLedgerMenuItem":
				{
					// These four modules are opened through SwitchToModule with only the
					// executable name. Other modules are launched directly with a command line
					// built here.
					SwitchToModule("Ledger.exe");
					return;
				}
			case "SwitchToFamFileMenuItem":
				{
					SwitchToModule("FamFile.exe");
					return;
				}
			case "SwitchToPelneroChartMenuItem":
				{
					SwitchToModule("Chart.exe");
					return;
				}
			case "SwitchToApptsMenuItem":
				{
					SwitchToModule("apptbook.exe");
					return;
				}
			case "SwitchToOfficeManagerMenuItem":
				{
					Rallato.Shared.Nondb.RallatoLauncherFuncs.LaunchPelneroApp("office.exe", "");
					return;
				}
			case "SwitchToEDex":
				{
					Rallato.Shared.Nondb.RallatoLauncherFuncs.LaunchPelneroAppWithPatient(Rallato.Common.EPelneroModule.EDex, _selectedPatient.PatientId);
					return;
				}
			case "Dental Plans":
				{
					LaunchDpVerifyWebsite();
					return;
				}
			case "SwitchToQuickLettersMenuItem":
				{
					// The quick letters, quick labels, Rx and other-appointments branches first
					// check IsPatStillValid and do nothing if it returns false.
					if (IsPatStillValid())
					{
						SwitchToModule("query.exe");
					}
					return;
				}
			case "SwitchToQuickLabelsMenuItem":
				{
					if (IsPatStillValid())
					{
						Rallato.Shared.Legacy.LegacyFuncs.PrintQuickLabel(Handle, _selectedPatient.PatientId, Rallato.Common.EPelneroModule.QuickLetter);
					}
					return;
				}
			case "SwitchToSendMsgMenuItem":
				{
					Rallato.Shared.UIPOAssist.PatientSendEMail.SendPatientEMail(_selectedPatient, Rallato.Common.EPelneroModule.TxPlanner, false, 0);
					return;
				}
			case "SwitchToCCMenuItem":
				{
					// This check uses the patient's IsValid property instead of IsPatStillValid.
					// The recall display is keyed by the guarantor id, not the patient id.
					if (_selectedPatient.IsValid)
					{
						Rallato.Shared.Legacy.LegacyFuncs.CreateRecallDisplay(Handle, _selectedPatient.GuarantorId);
					}
					return;
				}
			case "SwitchToPatQuestMenuItem":
				{
					string cmdLine = string.Format("/ID{0}", _selectedPatient.PatientId);
					// The launch goes through LaunchPelneroFlagExit with a flag name, so it
					// differs from the plain launches around it.
					LaunchPelneroFlagExit("Questionaire_Exited", "Questionnaire.exe", cmdLine);
					return;
				}
			case "SwitchToRxMenuItem":
				{
					// Patient must be valid to link to Rx module
					if (IsPatStillValid())
					{
						Rallato.Rx.RxPatView.LaunchRxPatView(_selectedPatient.PatientId);
						// The patient-related menu icons are updated after the Rx view closes, so
						// any change made there shows on the menu.
						SetPatientRelatedMenuIcons(_selectedPatient);
					}
					return;
				}
			case "SwitchToOfficeJournalMenuItem":
				{
					// The journal always starts with this key argument. The patient argument is
					// added only for a valid patient, so patient 42 gives "/K=DTXOJ/V=42" and an
					// invalid patient gives "/K=DTXOJ" alone.
					string cmdLine = "/K=DTXOJ";
					if (IsPatStillValid())
					{
						cmdLine += "/V=" + _selectedPatient.PatientId.ToString();
					}
					Rallato.Shared.Nondb.RallatoLauncherFuncs.LaunchPelneroApp("Journal.exe", cmdLine);
					return;
				}
			case "SwitchToDocCenterMenuItem":
				{
					string cmdLine = "/ID" + _selectedPatient.PatientId.ToString();
					Rallato.Shared.Nondb.RallatoLauncherFuncs.LaunchPelneroApp("Document.Center.exe", cmdLine);
					return;
				}
			case "SwitchToBridaToMenuItem":
				{
					SwitchToModule("BridaTo.exe");
					return;
				}
			case "SwitchTopelneRolinkMenuItem":
				{
					Rallato.Shared.Nondb.RallatoLauncherFuncs.LaunchPelneroLink();
					return;
				}
			case "SwitchToTreatmentMgrMenuItem":
				{
					Rallato.Shared.Nondb.RallatoLauncherFuncs.LaunchPelneroApp("TPMan.exe", "/s");
					return;
				}
			case "SwitchToLCMgrMenuItem":
				{
					// For patient 42 the lab tracking command line is "/s 42".
					string cmdLine = "/s " + _selectedPatient.PatientId.ToString();
					Rallato.Shared.Nondb.RallatoLauncherFuncs.LaunchPelneroApp("LabTrack.exe", cmdLine);
					return;
				}
			case "New VALDETIA Lab Case Prescription":
				{
					LaunchNewVALDETIALabCasePrescription();
					return;
				}
			case "View VALDETIA Lab Case List":
				{
					LaunchViewVALDETIALabCaseList();
					return;
				}
			case "SelectPatient":
				{
					DoSelectPatient();
					return;
				}
			case "Refresh":
				{
					// The insurance estimator is reset before the patient reload, with a wait
					// cursor shown for the duration. The previous cursor is restored afterwards.
					Cursor c = Cursor.Current;
					Cursor.Current = Cursors.WaitCursor;
					webBrowser1.ResetInsuranceEstimator();
					_selectedPatient.Refresh();
					Cursor.Current = c;
					return;
				}
			case "OtherAppointments":
				{
					if (IsPatStillValid())
					{
						Rallato.Shared.Legacy.LegacyFuncs.ShowOtherAppointmentsList(_selectedPatient.PatientId);
					}
					return;
				}
			}
		}
	}
}
