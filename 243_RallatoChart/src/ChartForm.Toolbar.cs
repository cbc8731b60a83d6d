using System;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using Pelnero.Common.Helpers;
using Rallato.Common;
using Rallato.Common.Security;
using Rallato.POAssist.Progress;
using Rallato.Shared;
using Rallato.Shared.Legacy;
using Rallato.Shared.Nondb;

namespace Rallato.Chart
{
	public partial class ChartForm
	{
		/// <summary>
		/// Carries out the tool clicked (a menu item or a toolbar button): the tool's key names the
		/// job. A state button has already changed its check when it gets here.
		/// </summary>
		private void HandleToolbarButtonClick(ToolBase tool)
		{
			bool isChecked = (tool as StateButtonTool)?.Checked ?? false;
			switch (tool.Key)
			{
				// Patient and provider
				case SELECT_PAT_MENU_ITEM_KEY: DoSelectPatMenuItem(); break;
				case CLEAR_PAT_MENU_ITEM_KEY: DoClearPatMenuItem(); break;
				case CHANGE_PROV_MENU_ITEM_KEY: DoChangeProvMenuItem(); break;
				case SWITCH_TO_MORE_INFORMATION_KEY: DoSwitchToMoreInformation(); break;
				case "RefreshMenuItem": m_selectedPatient.Refresh(); break;

				// Printing
				case PRINT_PROG_NOTES_WITH_CHART_MENU_ITEM_KEY:
					if (m_selectedPatient.IsValid && Password.CheckRights(EPermission.PrintCharts_ProgressNotes))
					{
						ForceClinicalNoteSave();
						new Rallato.RptArchitect.Chart.ChartBiz().RunReport(m_selectedPatient, m_chartNotation != null ? m_chartNotation.GetStrokes() : null);
					}
					break;
				case "PrintClinicalNotesMenuItem":
					if (m_selectedPatient.IsValid && Password.CheckRights(EPermission.PrintCharts_ProgressNotes))
					{
						ForceClinicalNoteSave();
						Rallato.RptArchitect.Chart.ClinicalNotes.ClinicalNotesBiz.RunClinicalNotesReport(m_selectedPatient);
					}
					break;

				// Charting: the state buttons post the procedure codes typed (or chosen) on the selected teeth
				case TREATMENT_PLAN_STATE_BUTTON_KEY:
				case COMPLETED_STATE_BUTTON_KEY:
				case EXISTING_STATE_BUTTON_KEY:
				case EXISTING_OTHER_STATE_BUTTON_KEY:
					if (isChecked)
					{
						m_elastState = tool.Key == COMPLETED_STATE_BUTTON_KEY ? EAutoStateButtons.Completed
							: tool.Key == EXISTING_STATE_BUTTON_KEY ? EAutoStateButtons.Existing
							: tool.Key == EXISTING_OTHER_STATE_BUTTON_KEY ? EAutoStateButtons.ExistingOther
							: EAutoStateButtons.TreatementPlan;
						SubmitCachedProcCodeRequest(GetCurrentlySelectedState());
					}
					break;
				case AUTO_STATE_BUTTON_KEY:
					ResetAutoStateButtons();
					break;
				case "SurfacePaintMenuItem":
					ESPmenuItem_Click(tool, EventArgs.Empty);
					break;

				// Chart engines and views
				case "View2DTeethMenuItem": if (isChecked) SetChartingEngine(EEngineFlavor.eRallatoWindowsEngine); break;
				case "View3DTeethMenuItem": if (isChecked) SetChartingEngine(EEngineFlavor.eRallato3DEngine); break;
				case "ViewFaceMenuItem": if (isChecked) SetChartingEngine(EEngineFlavor.Arch); break;
				case ZOOM_ALL_MENU_ITEM_KEY: DoZoomAllMenuItem(); break;
				case UPPER_ARCH_ZOOM_MENU_ITEM_KEY: DoUpperArchZoomMenuItem(); break;
				case LOWER_ARCH_ZOOM_MENU_ITEM_KEY: DoLowerArchZoomMenuItem(); break;
				case UL_QUAD_ZOOM_MENU_ITEM_KEY: DoULQuadZoomMenuItem(); break;
				case UR_QUAD_ZOOM_MENU_ITEM_KEY: DoURQuadZoomMenuItem(); break;
				case LL_QUAD_ZOOM_MENU_ITEM_KEY: DoLLQuadZoomMenuItem(); break;
				case LR_QUAD_ZOOM_MENU_ITEM_KEY: DoLRQuadZoomMenuItem(); break;
				case VIEW_GRAPHIC_CHART_LEFT_ZOOM_KEY: DoViewGraphicChartLeftZoom(); break;
				case VIEW_GRAPHIC_CHART_RIGHT_ZOOM_KEY: DoViewGraphicChartRightZoom(); break;
				case VIEW_CHART_NOTATIONS_MENU_ITEM:
				case ALWAYS_VIEW_CHART_NOTATIONS_MENU_ITEM:
				case EDIT_CHART_NOTATIONS_MENU_ITEM:
					OpenNotations((StateButtonTool)ToolbarsManager.Tools[EDIT_CHART_NOTATIONS_MENU_ITEM], (StateButtonTool)ToolbarsManager.Tools[VIEW_CHART_NOTATIONS_MENU_ITEM],
						(StateButtonTool)ToolbarsManager.Tools[ALWAYS_VIEW_CHART_NOTATIONS_MENU_ITEM]);
					break;

				// Docked windows
				case VIEW_PRESENTERPANE_KEY: DoViewPane(PRESENTERPANE_KEY); break;
				case VIEW_PROG_NOTES_WINDOW_MENU_ITEM_KEY: DoViewProgNotesWindowMenuItem(); break;
				case VIEW_CLIN_NOTES_WINDOW_MENU_ITEM_KEY: DoViewClinNotesWindowMenuItem(); break;
				case VIEW_IMAGE_WINDOW_MENU_ITEM_KEY: DoViewImageWindowMenuItem(); break;
				case VIEW_PROC_BTNS_WINDOW_MENU_ITEM_KEY: DoViewProcButtonsMenuItem(); break;
				case VIEW_PROC_CODES_WINDOW_MENU_ITEM_KEY: DoViewProcCodesMenuItem(); break;
				case "ImageToggleImagePaneMenuItem": DoToggleImagePane(); break;

				// What the progress notes show
				case "TreatmentPlanMenuItem": m_progressFilter.ViewTreatementPlan = isChecked; ProgressNotesFilterChanged(); break;
				case "CompletedMenuItem": m_progressFilter.ViewCompletedWork = isChecked; ProgressNotesFilterChanged(); break;
				case "ViewExistingMenuItem": m_progressFilter.ViewExistingWork = isChecked; ProgressNotesFilterChanged(); break;
				case "ViewConditionsMenuItem": m_progressFilter.ViewConditions = isChecked; ProgressNotesFilterChanged(); break;
				case "ExamsMenuItem": m_progressFilter.ViewExams = isChecked; ProgressNotesFilterChanged(); break;
				case "ViewClinicalNotesMenuItem": m_progressFilter.ViewClinicalNotes = isChecked; ProgressNotesFilterChanged(); break;
				case "ProcedureNotesMenuItem": m_progressFilter.ViewProgressNotes = isChecked; ProgressNotesFilterChanged(); break;
				case "ReferralsMenuItem": ProgressNotes.ShowReferrals = isChecked; break;
				case "ViewAllProgressNotesMenuItem":
					m_progressFilter.SetToDefaultChartingState();
					m_progressFilter.ToDate = DateTime.MaxValue;
					m_progressFilter.ViewProviders = null;
					m_progressFilter.ViewBySelectedTeeth = null;
					ProgressNotesFilterChanged();
					break;
				case "ViewProgNotesByDateMenuItem":
					// Checked asks for the days to show (Cancel keeps the filter); unchecked shows every day.
					if (!isChecked)
					{
						m_progressFilter.FromDate = DateTime.MinValue;
						m_progressFilter.ToDate = DateTime.MaxValue;
					}
					else if (ProgNotesDateRangeForm.AskDateRange(this, out DateTime from, out DateTime to))
					{
						m_progressFilter.FromDate = from;
						m_progressFilter.ToDate = to;
					}
					ProgressNotesFilterChanged();
					break;
				case "ViewProgNotesBySelectedTeethMenuItem":
					if (isChecked)
					{
						_chartingEngineManager.ChartingEngine.SelectionChanged += new SelectionChangedHandler(this.ChartingControl_SelectionChanged);
						m_progressFilter.ViewBySelectedTeeth = SelectedRallatoToothNumbers;
					}
					else
					{
						_chartingEngineManager.ChartingEngine.SelectionChanged -= new SelectionChangedHandler(this.ChartingControl_SelectionChanged);
						m_progressFilter.ViewBySelectedTeeth = null;
					}
					break;
				case "ViewProgNotesByProviderMenuItem":
					m_progressFilter.ViewProviders = isChecked && m_chartUseProvider.IsValid ? new[] { m_chartUseProvider.ProviderId } : null;
					break;
				case "PaintBySelectViewMenuItem":
					_chartingEngineManager.SetMouthFilter(isChecked ? m_progressFilter.MouthFilter : m_chartPaintFilter.MouthFilter);
					SetTitleBarText();
					break;
				case "SetupDoNotViewCondDiagMenuItem": if (isChecked) SetInvalidCondViewOption(EViewInvalidCondition.DoNotView); break;
				case "SetupViewWithConditionsMenuItem": if (isChecked) SetInvalidCondViewOption(EViewInvalidCondition.ViewWithConditions); break;
				case "SetupViewWithExistingMenuItem": if (isChecked) SetInvalidCondViewOption(EViewInvalidCondition.ViewExistingReplacement); break;

				// Toolbars shown
				case "ViewModulesToolbarMenuItem":
				case "ViewChartModuleToolbar":
				case "ViewLayoutsToolbarMenuItem":
				case "ViewChartingToolbarMenuItem":
				case "ViewPatInfoToolbarMenuItem":
				case "ViewImageToolbarMenuItem":
					if (tool.SharedProps.Tag is UltraToolbar toolbar)
						toolbar.Visible = isChecked;
					break;
				case "CustomizeToolbarsMenuItem": ToolbarsManager.Customize(); break;
				case "VoiceProcSetup": VoiceProcSetup.Show(ProcButtons, ref m_VerifyVoiceProcedurePost); break;

				// Other modules
				case PERIO_MENU_ITEM_KEY: DoPerioMenuItem(); break;
				case "TreatmentPlannerMenuItem": SwitchToModule("TxPlanner.exe"); break;
				case SWITCH_TO_DOC_CENTER_KEY: SwitchToModule(EPelneroModule.DocumentCenter.GetApplicationString()); break;
				case "SwitchToApptBookMenuItem": SwitchToModule("apptbook.exe"); break;
				case "SwitchToQuickLettersMenuItem": SwitchToModule(EPelneroModule.QuickLetter.GetApplicationString()); break;
				case "SwitchToQuickLabelsMenuItem": SwitchToModule(EPelneroModule.QuickLabels.GetApplicationString()); break;
				case "SwitchToBridaToMenuItem": SwitchToModule("BridaTo.exe"); break;
				case SWITCH_TO_SIGN_MANAGER_KEY: SwitchToModule(EPelneroModule.SignatureManager.GetApplicationString()); break;
				case "SwitchToPatPictMenuItem": SwitchToModule(EPelneroModule.PatientPicture.GetApplicationString()); break;
				case "SwitchToPatQuestMenuItem": SwitchToModule(EPelneroModule.PatientQuestionnaire.GetApplicationString()); break;
				case "SwitchToRxMenuItem": LaunchPelneroFlagExit("Rx_Exited", "Rx.exe", "/ID" + m_selectedPatient.PatientId); break;
				case "SwitchToPatAlertsMenuItem":
				case "MedAlertsMenuItem":
					HealthHistoryAlerts.PopupAlertForm.LaunchAlertDlg(m_selectedPatient.PatientId, HealthHistoryAlerts.HHALERTLOCATION.ShowEverywhere);
					break;
				case "SwitchToGuruMenuItem": LaunchGuruWithSelectedPatient(); break;
				case "NewVALDETIALabCaseMenuItem": LaunchNewVALDETIALabCasePrescription(); break;
				case "ViewVALDETIALabCasesMenuItem": LaunchViewVALDETIALabCaseList(); break;

				// Help
				case "HelpContentsMenuItem": LaunchHelp(EChartHelpType.Contents); break;
				case "DentalTermsMenuItem": LaunchHelp(EChartHelpType.DentalTerms); break;
				case "UsingHelpMenuItem": LaunchHelp(EChartHelpType.UsingHelp); break;
				case "AboutMenuItem": LaunchHelp(EChartHelpType.About); break;

				case "SaveCurrentLayoutMenuItem": m_layoutManager.SaveAsNewLayout(); break;

				default:
					// A layout saved by the user (the chart views' entries); partners' buttons have their own handler.
					if (tool.SharedProps.Tag as string == CUST_LAYOUT_TAGIDENTIFIER)
						m_layoutManager.ApplyUserLayout(tool.Key);
					break;
			}
		}

		/// <summary>The progress notes, the chart's menus and the title (its date range) follow a change of the viewing filter.</summary>
		private void ProgressNotesFilterChanged()
		{
			SetProgressFilterMenuItems(m_progressFilter);
			if (MenuItemIsChecked("PaintBySelectViewMenuItem"))
				_chartingEngineManager.SetMouthFilter(m_progressFilter.MouthFilter);
			SetTitleBarText();
		}

		/// <summary>Hands the chart engine the mouth to paint: the viewing filter's when painting by it, else the chart's own.</summary>
		private void RepaintMouth()
		{
			if (_chartingEngineManager == null || _chartingEngineManager.ChartingEngine == null || m_chartPaintFilter == null)
				return;
			_chartingEngineManager.SetMouthFilter(MenuItemIsChecked("PaintBySelectViewMenuItem") ? m_progressFilter.MouthFilter : m_chartPaintFilter.MouthFilter);
		}

		/// <summary>
		/// Enables the imaging acquisition items for the patient: intraoral and x-ray acquisition as
		/// the imaging module offers them (none while imaging is not initialized or no patient is chosen).
		/// </summary>
		private void DisplayDigitalAcquisitionDevice()
		{
			bool ready = ImageIsInitialized && m_selectedPatient.IsValid;
			ToolbarsManager.Tools["ImageAquireIntraoralMenuItem"].SharedProps.Enabled = ready && Img.Image.RallatoImage.AcquireIntraOralEnabled();
			bool xray = ready && Img.Image.RallatoImage.AcquireXrayEnabled();
			ToolbarsManager.Tools["ImageAquireXrayBySensorMenuItem"].SharedProps.Enabled = xray;
			ToolbarsManager.Tools["ImageAquireXrayByScannerMenuItem"].SharedProps.Enabled = xray;
		}
	}
}
