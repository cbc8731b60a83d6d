/*
 * Menu and toolbar actions for the chart form: choosing, clearing and changing the patient and
 * provider, showing docked panes, switching the chart view region, and opening or closing the
 * notation overlay, plus the form's Load handler. These methods share the selected patient, the
 * current notation object (m_chartNotation), the charting engine manager and three notation state
 * buttons that are looked up in the toolbar by key. Before the patient changes, any open notation
 * is closed, and it is saved first when editing is checked. Once the new patient is in place the
 * notations are opened again. Zooming into a single region closes notations, and only the
 * notations-only view reopens them.
 */
using Rallato.Chart.Controls.ChartAlerts;
using System;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;

using System.Security.Cryptography;
using System.Runtime.InteropServices;

using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinToolbars;

using Pelnero.Common.Helpers;
using Pelnero.Tracing;
using Rallato.Controls;
using Rallato.Common;
using Rallato.Common.Broker;
using Rallato.Common.Forms;
using Rallato.Common.Patient;
using Rallato.Common.Progress;
using Rallato.Common.Security;

using Rallato.POAssist;
using Rallato.POAssist.Progress;
using Rallato.PORep;
using Rallato.Shared;
using Rallato.Shared.VALDETIA;
using Rallato.Shared.Forms;
using Rallato.Shared.Forms.SelectProvider;
using Rallato.Shared.Legacy;
using Rallato.Shared.Nondb;
using Rallato.Shared.Nondb.MemoryMap;

using Rallato.Chart.Engine2D;
using Rallato.Chart.Properties;
using Rallato.SettingsEngine;
using Rallato.SettingsEngine.Layouts;
using Rallato.SettingsEngine.Helpers;
using Rallato.Controls.Notation;
using Rallato.Controls.ClinicalNotes;
using Infragistics.Win.Misc;
using HealthHistoryAlerts;
using System.Linq;
using System.Media;

namespace Rallato.Chart
{
   /// <summary>
   /// Summary description for ChartForm.
   /// </summary>
   public partial class ChartForm : Form, ILayoutMananger, ISettingEngineAware, I3rdPartyPluggable
   {
      private void LaunchViewVALDETIALabCaseList()
      {
         VALDETIALabCase.ViewLabCase(m_selectedPatient.PatientId, 0);
      }

      /// <summary>
      /// The date passed on is the patient's next appointment after now, or DateTime.MinValue when
      /// the patient is invalid or no appointment (null or id 0) is found.
      /// </summary>
      private void LaunchNewVALDETIALabCasePrescription()
      {
         DateTime apptDate = DateTime.MinValue;
         if (m_selectedPatient.IsValid)
         {
            ApptRecord apptRecord = ApptRecord.GetNextApptForPatient(m_selectedPatient.PatientId, DateTime.Now);
            if (null != apptRecord && apptRecord.AppointmentId != 0)
               apptDate = apptRecord.ApptDate;
         }
         VALDETIALabCase.NewLabCase(m_selectedPatient.PatientId, 0, m_chartUseProvider.ProviderId, apptDate);
      }

      /// <summary>
      /// Something is stateful about SelectPatient, so we track it while we are there.  Lets us do certain things quickly if already out of notations, etc.
      /// </summary>
      public bool DoingPatientSelect => _doingPatientSelect;
      /// <summary>
      /// Runs the modal patient picker and brings the chart in line with the result. The picker
      /// receives m_selectedPatient by ref, so the object may be replaced. A valid pick resets
      /// tooth selection and the notation buttons, then reopens notations and refreshes the device,
      /// picture and alert. A cancelled pick keeps the current patient and reopens notations only
      /// if edit or always-view was checked.
      /// </summary>
      private void DoSelectPatMenuItem()
      {
         ClearNotationsBeforePatientSelection();

         int UiStartingPatientId = 0;

         if (m_selectedPatient != null)
         {
            UiStartingPatientId = m_selectedPatient.PatientId;
         }

         bool patSelected = false;

         // The flag is true only while Launch runs, and DoingPatientSelect exposes it.
         _doingPatientSelect = true;
         SelectPatientForm.Launch(this, ref m_selectedPatient, ref patSelected, Rallato.Shared.Legacy.Password.GetLoggedUserId(), EPelneroModule.Chart);
         _doingPatientSelect = false;

         // The last visit date is written for the patient being left, whether or not a new one was
         // chosen; 0 means there was no starting patient.
         if (UiStartingPatientId != 0)
         {
            Rallato.Shared.Legacy.LegacyFuncs.UpdateLastVisitDate(UiStartingPatientId);
         }

         // Glyphs are cleared only when the id actually changed, e.g. from 42 to 57, and not when
         // the same patient is picked again.
         if (UiStartingPatientId != m_selectedPatient.PatientId)
         {
            _chartingEngineManager.ClearOdontogramGlyphs();
         }

         var (viewNotationsToolbarItem, alwaysViewNotationsToolbarItem, editNotationsToolbarItem) = GetCurrentChartNotationsControls();

         if (patSelected && m_selectedPatient.IsValid)
         {

            // The NonPatient and Inactive warnings are informational only; the selection still
            // goes ahead.
            if (m_selectedPatient.PatientStatus == EPatientStatus.NonPatient)
            {
               RallatoMessageBox.Show(Rallato.Chart.Properties.Resources.NonPatientStatus, Rallato.Chart.Properties.Resources.Warning);
            }
            if (m_selectedPatient.PatientStatus == EPatientStatus.Inactive)
            {
               RallatoMessageBox.Show(Rallato.Chart.Properties.Resources.InactivePatientStatus, Rallato.Chart.Properties.Resources.Warning);
            }

            _chartingEngineManager.ClearControlToothSelections();
            // Edit and view are both unchecked before OpenNotations receives the three buttons.
            editNotationsToolbarItem.Checked = false;
            viewNotationsToolbarItem.Checked = false;
            clinicalNotesControl1.PatientProgressItems = m_selectedPatient.Progress.Items;
            OpenNotations(editNotationsToolbarItem, viewNotationsToolbarItem, alwaysViewNotationsToolbarItem);
            DisplayDigitalAcquisitionDevice();
            UpdatePatientPicture();
            ShowHealthHistoryAlert();
         }
         else
         {
            if (!patSelected && m_selectedPatient.IsValid)
            {
               //Keep the notations if they enter and leave a patient that actually has notations

               if (editNotationsToolbarItem.Checked || alwaysViewNotationsToolbarItem.Checked)
               {
                  // Tooth selection is turned off again because
                  // ClearNotationsBeforePatientSelection turned it on before the picker opened.
                  _chartingEngineManager.AllowToothSelection(false);
                  OpenNotations(editNotationsToolbarItem, viewNotationsToolbarItem, alwaysViewNotationsToolbarItem);
               }
            }
         }
      }


      /// <summary>
      /// Closes the notation overlay ahead of a patient change. This happens only when edit or
      /// always-view is checked, a notation exists and the patient is valid. Tooth selection is
      /// turned back on because showing the notation toolbar turns it off.
      /// </summary>
      private void ClearNotationsBeforePatientSelection()
      {
         var (_, alwaysViewChartNotationsToolbarItem, editChartNotationsMenuToolbarItem) = GetCurrentChartNotationsControls();
         if (editChartNotationsMenuToolbarItem.Checked || alwaysViewChartNotationsToolbarItem.Checked)
         {
            if (null != m_chartNotation && m_selectedPatient.IsValid)
            {
               _chartingEngineManager.AllowToothSelection(true);
               CloseNotations();
            }
         }
      }


      /// <summary>
      /// Looks up each notation state button by key on every call (IndexOf, then GetItem). Callers
      /// deconstruct the tuple by position in the order view, always-view, edit, so reordering it
      /// would swap the buttons.
      /// </summary>
      private (StateButtonTool viewChartNotationsToolbarItem, StateButtonTool alwaysViewChartNotationsToolbarItem, StateButtonTool editChartNotationsMenuToolbarItem) GetCurrentChartNotationsControls()
      {

         int tmpInx = ToolbarsManager.Tools.IndexOf(VIEW_CHART_NOTATIONS_MENU_ITEM);
         StateButtonTool viewChartNotationsToolbarItem = (StateButtonTool)ToolbarsManager.Tools.GetItem(tmpInx);

         tmpInx = ToolbarsManager.Tools.IndexOf(ALWAYS_VIEW_CHART_NOTATIONS_MENU_ITEM);
         StateButtonTool alwaysViewChartNotationsToolbarItem = (StateButtonTool)ToolbarsManager.Tools.GetItem(tmpInx);

         tmpInx = ToolbarsManager.Tools.IndexOf(EDIT_CHART_NOTATIONS_MENU_ITEM);
         StateButtonTool editChartNotationsMenuToolbarItem = (StateButtonTool)ToolbarsManager.Tools.GetItem(tmpInx);

         return (viewChartNotationsToolbarItem, alwaysViewChartNotationsToolbarItem, editChartNotationsMenuToolbarItem);
      }

      /// <summary>
      /// this method cannot take much time, since it may take the UI thread out for a while
      /// </summary>
      private void ShowHealthHistoryAlert()
      {
         // Any earlier alert is closed first so at most one is open for this form.
         if (_alert != null)
         {
            _alert.Close();
         }

         if (PopupAlertForm.HasPatAlertsToShow())
         {
            _alert = new AlertForm(m_selectedPatient);

            // Example: form Left 100, teeth control Right 900, alert width 200 gives x = 100 + 900
            // - 400 - 10 = 590, which places the alert near the control's right edge.
            int x = this.Left + ((UserControl)m_teeth2dControl).Right - 2 * _alert.Width - 10;
            // The vertical offset is the control's top plus one alert height plus 5 pixels,
            // measured from the form's Top.
            int y = this.Top + ((UserControl)m_teeth2dControl).Location.Y + _alert.Height + 5;

            _alert.Location = new Point(x, y);
            _alert.Show(this);
         }
      }

      /// <summary>
      /// Clears the current patient. CloseNotations runs before m_selectedPatient.Clear because
      /// SaveNotations needs a valid patient id; clearing first would skip saving edited strokes.
      /// </summary>
      private void DoClearPatMenuItem()
      {
         //If we are currently on the 2d chart (as we should be), we will have a control tooth on, so clicking clear patient SHOULD always turn it off.
         _chartingEngineManager.ClearControlToothSelections();

         int tmpInx = ToolbarsManager.Tools.IndexOf(VIEW_CHART_NOTATIONS_MENU_ITEM);
         StateButtonTool viewChartNotationsToolbarItem = (StateButtonTool)ToolbarsManager.Tools.GetItem(tmpInx);

         tmpInx = ToolbarsManager.Tools.IndexOf(ALWAYS_VIEW_CHART_NOTATIONS_MENU_ITEM);
         StateButtonTool alwaysViewChartNotationsToolbarItem = (StateButtonTool)ToolbarsManager.Tools.GetItem(tmpInx);

         tmpInx = ToolbarsManager.Tools.IndexOf(EDIT_CHART_NOTATIONS_MENU_ITEM);
         StateButtonTool editChartNotationsMenuToolbarItem = (StateButtonTool)ToolbarsManager.Tools.GetItem(tmpInx);

         // Tooth selection is turned back on only when an edit-mode notation is open for a valid
         // patient.
         if (editChartNotationsMenuToolbarItem.Checked && null != m_chartNotation && m_selectedPatient.IsValid)
         {
            _chartingEngineManager.AllowToothSelection(true);
         }

         CloseNotations();
         ClosePatientPicture();

         // The last visit date is written for the departing patient unless no patient was loaded
         // (id 0).
         if (m_selectedPatient.PatientId != 0)
         {
            Rallato.Shared.Legacy.LegacyFuncs.UpdateLastVisitDate(m_selectedPatient.PatientId);
         }

         m_selectedPatient.Clear(true);

         ((ToolPropsBase)ToolbarsManager.Tools["PatientNameToolbarItem"].SharedProps).Caption = string.Empty;
         ToolbarsManager.Tools["PatientNameToolbarItem"].SharedProps.ToolTipText = "Patient Name";
      }

      private void DoChangeProvMenuItem()
      {
         // A null or empty result means the picker was cancelled, so the current provider is kept.
         string provname = SelectProviderStaffForm.Launch(EUserFilter.All, false, m_chartUseProvider.ProviderId, false);

         if (!string.IsNullOrEmpty(provname))
         {
            m_chartUseProvider.Select(provname);
         }
      }

      private void DoSwitchToMoreInformation()
      {
         // The form returns a patient id; only a positive id switches the chart to that patient.
         // Notations are closed and unchecked but not reopened here.
         int updatedPatientId = MoreInformationForm.Launch(m_selectedPatient.PatientId, true, true);

         if (updatedPatientId > 0)
         {
            ClearNotationsBeforePatientSelection();


            var (viewChartNotationsToolbarItem, _, editChartNotationsMenuToolbarItem) = GetCurrentChartNotationsControls();
            StateButtonTool viewNotationsToolbarItem = viewChartNotationsToolbarItem;
            StateButtonTool editNotationsToolbarItem = editChartNotationsMenuToolbarItem;

            _chartingEngineManager.ClearControlToothSelections();
            editNotationsToolbarItem.Checked = false;
            viewNotationsToolbarItem.Checked = false;
            m_selectedPatient.Select(updatedPatientId);
         }
      }
      private void DoViewProgNotesWindowMenuItem()
      {
         DoViewPane(PROGRESSNOTESPANE_KEY, true);
      }

      /// <summary>
      /// Shows a docked pane by key. When doAllUnhideOperations is false, the pane is only marked
      /// not closed and is neither activated nor shown.
      /// </summary>
      private void DoViewPane(string paneKey, bool doAllUnhideOperations = true)
      {
         DockManager.PaneFromKey(paneKey).Closed = false; // always need to call this, or ignore abling programmaticallly opening
         if (doAllUnhideOperations)
         {
            // The pane is activated first, and Show is called only if it is still not visible.
            DockManager.PaneFromKey(paneKey).Activate();
            if (!DockManager.PaneFromKey(paneKey).IsVisible)
            {
               DockManager.PaneFromKey(paneKey).Show();
            }
         }
      }

      private void DoPerioMenuItem()
      {
         // Example: patient 42 gives "/ID42 /CHND" + the window handle + "/DATE0". There is no
         // space before /DATE0.
         string cmd = @"/ID" + m_selectedPatient.PatientId.ToString() + @" /CHND" + this.Handle.ToString() + @"/DATE0";

         LaunchPelneroFlagExit("Perio_Exited", "Perio.exe", cmd);
      }

      private void DoViewImageWindowMenuItem()
      {
         // Without ImageOpen rights the menu item does nothing.
         if (Rallato.Shared.Legacy.Password.CheckRights(EPermission.ImageOpen))
         {
            DoShowImagePane();
         }
      }

      private void DoViewProcCodesMenuItem()
      {
         DoViewPane(PROCCODESPANE_KEY, true);
      }

      private void DoViewProcButtonsMenuItem()
      {
         DoViewPane(PROCBUTTONSPANE_KEY, true);
      }

      private void DoViewClinNotesWindowMenuItem()
      {
         // Without ClinicalNotes rights nothing happens. Otherwise the control gets the progress
         // items and provider before its pane is shown.
         if (Rallato.Shared.Legacy.Password.CheckRights(EPermission.ClinicalNotes))
         {
            clinicalNotesControl1.PatientProgressItems = m_selectedPatient.Progress.Items;
            clinicalNotesControl1.UseProvider = m_chartUseProvider;
            DoViewPane(CLINICALNOTESPANE_KEY, true);
         }
      }
      /// <summary>
      /// Each single-region zoom follows the same three steps: set the view flavor, close
      /// notations, and disable the notations submenu. Notations are only displayed in the
      /// NotationsOnly view (see DisplayNotationsOnly and DisplayNotationsToolbar), so they are
      /// closed rather than left attached to a view that cannot host them.
      /// </summary>
      private void DoUpperArchZoomMenuItem()
      {
         _chartingEngineManager.SetChartingViewFlavor(EChartViewFlavor.SingleUpperArch);

         CloseNotations();

         ToolbarsManager.Tools["ChartNotationsSubMenu"].SharedProps.Enabled = false;
      }

      private void DoLowerArchZoomMenuItem()
      {
         _chartingEngineManager.SetChartingViewFlavor(EChartViewFlavor.SingleLowerArch);
         CloseNotations();
         ToolbarsManager.Tools["ChartNotationsSubMenu"].SharedProps.Enabled = false;
      }

      private void DoULQuadZoomMenuItem()
      {
         _chartingEngineManager.SetChartingViewFlavor(EChartViewFlavor.SingleUpperLeft);

         CloseNotations();

         ToolbarsManager.Tools["ChartNotationsSubMenu"].SharedProps.Enabled = false;
      }

      private void DoURQuadZoomMenuItem()
      {
         _chartingEngineManager.SetChartingViewFlavor(EChartViewFlavor.SingleUpperRight);
         CloseNotations();
         ToolbarsManager.Tools["ChartNotationsSubMenu"].SharedProps.Enabled = false;
      }

      private void DoLLQuadZoomMenuItem()
      {
         _chartingEngineManager.SetChartingViewFlavor(EChartViewFlavor.SingleLowerLeft);
         CloseNotations();
         ToolbarsManager.Tools["ChartNotationsSubMenu"].SharedProps.Enabled = false;
      }
      private void DoLRQuadZoomMenuItem()
      {
         _chartingEngineManager.SetChartingViewFlavor(EChartViewFlavor.SingleLowerRight);
         CloseNotations();
         ToolbarsManager.Tools["ChartNotationsSubMenu"].SharedProps.Enabled = false;
      }
      /// <summary>
      /// Returns to the full view used for notations. The submenu is enabled only with a valid
      /// patient, and the view flavor is set before OpenNotations receives the three buttons.
      /// </summary>
      private void DoZoomAllMenuItem()
      {
         ToolbarsManager.Tools["ChartNotationsSubMenu"].SharedProps.Enabled = m_selectedPatient.IsValid;

         int tmpInx = ToolbarsManager.Tools.IndexOf(VIEW_CHART_NOTATIONS_MENU_ITEM);
         StateButtonTool viewChartNotationsToolbarItem = (StateButtonTool)ToolbarsManager.Tools.GetItem(tmpInx);

         tmpInx = ToolbarsManager.Tools.IndexOf(ALWAYS_VIEW_CHART_NOTATIONS_MENU_ITEM);
         StateButtonTool alwaysViewChartNotationsToolbarItem = (StateButtonTool)ToolbarsManager.Tools.GetItem(tmpInx);

         tmpInx = ToolbarsManager.Tools.IndexOf(EDIT_CHART_NOTATIONS_MENU_ITEM);
         StateButtonTool editChartNotationsMenuToolbarItem = (StateButtonTool)ToolbarsManager.Tools.GetItem(tmpInx);

         ToolbarsManager.Tools["ChartNotationsSubMenu"].SharedProps.Enabled = m_selectedPatient.IsValid;

         _chartingEngineManager.SetChartingViewFlavor(EChartViewFlavor.NotationsOnly);


         OpenNotations(editChartNotationsMenuToolbarItem, viewChartNotationsToolbarItem, alwaysViewChartNotationsToolbarItem);

      }

      /// <summary>
      /// The left and right quadrant zooms follow the same pattern as the arch and quadrant zooms
      /// above.
      /// </summary>
      private void DoViewGraphicChartLeftZoom()
      {
         _chartingEngineManager.SetChartingViewFlavor(EChartViewFlavor.SingleLeftQuad);
         CloseNotations();

         ToolbarsManager.Tools["ChartNotationsSubMenu"].SharedProps.Enabled = false;
      }

      private void DoViewGraphicChartRightZoom()
      {
         _chartingEngineManager.SetChartingViewFlavor(EChartViewFlavor.SingleRightQuad);
         CloseNotations();

         ToolbarsManager.Tools["ChartNotationsSubMenu"].SharedProps.Enabled = false;
      }

      private void SetInvalidCondViewOption(EViewInvalidCondition eViewOption)
      {
         // Without ConditionsEdit rights the filter is left unchanged, with no message.
         if (Rallato.Shared.Legacy.Password.CheckRights(EPermission.ConditionsEdit))
         {
            m_progressFilter.ViewInvalidCondition = eViewOption;
         }
      }

      private void DisplayNotationsOnly()
      { //Only display a notation window if we are in notations only mode..

         // This returns early in every view except NotationsOnly, leaving any existing notation
         // untouched.
         if (_chartingEngineManager.ChartingEngine.ChartView != EChartViewFlavor.NotationsOnly)
            return;

         // Any previous notation has its strokes unloaded and toolbar closed before it is
         // replaced, so two never share the chart control.
         if (null != m_chartNotation)
         {
            m_chartNotation.UnloadStrokes();
            m_chartNotation.CloseToolbar(false);
            m_chartNotation = null;
         }

         // The same 0.65f value is used in DisplayNotationsToolbar; the last argument is false
         // here and true there.
         m_chartNotation = new Notation(this, (Control)_chartingEngineManager.ChartingEngine, 0.65f, m_selectedPatient.PatientId, false);
      }

      /// <summary>
      /// Displays the Notation Toolbars situated on the right 
      /// </summary>
      private void DisplayNotationsToolbar()
      {
         if (_chartingEngineManager.ChartingEngine.ChartView != EChartViewFlavor.NotationsOnly)
            return;

         // The toolbar notation is built only for the eRallatoWindowsEngine engine when its client
         // area is over 100 pixels both wide and high. A 100x500 area fails because the test is
         // strictly greater than.
         if (m_chartingEngineMode == EEngineFlavor.eRallatoWindowsEngine)
         {
            if (((Rallato2DTeethControl)_chartingEngineManager.ChartingEngine).ClientSize.Height > 100)
            {
               if (((Rallato2DTeethControl)_chartingEngineManager.ChartingEngine).ClientSize.Width > 100)
               {
                  // Tooth selection is turned off while the notation is up; closing paths such as
                  // ClearNotationsBeforePatientSelection turn it back on.
                  _chartingEngineManager.AllowToothSelection(false);

                  if (null != m_chartNotation)
                  {
                     m_chartNotation.UnloadStrokes();
                     m_chartNotation.CloseToolbar(false);
                     m_chartNotation = null;
                  }

                  m_chartNotation = new Notation(this, (Control)_chartingEngineManager.ChartingEngine, 0.65f, m_selectedPatient.PatientId, true);

                  m_chartNotation.Show();
                  m_chartNotation.Owner = this;
                  m_chartNotation.SetFromNotation(false);
                  m_chartNotation.SetFocusToBoundControl();
                  return;
               }
            }
         }

         //We only get down here if there is a problem with the default notations.
         int tmpInx = ToolbarsManager.Tools.IndexOf(EDIT_CHART_NOTATIONS_MENU_ITEM);
         StateButtonTool editChartNotationsMenuToolbarItem = (StateButtonTool)ToolbarsManager.Tools.GetItem(tmpInx);

         // Edit is unchecked so the menu does not show edit mode while no notation is open.
         if (editChartNotationsMenuToolbarItem.Checked)
            editChartNotationsMenuToolbarItem.Checked = false;

         RallatoMessageBox.Show(Rallato.Chart.Properties.Resources.NotationsNotAvailable,
             Rallato.Chart.Properties.Resources.PelneroDentalSystems,
             MessageBoxButtons.OK, MessageBoxIcon.Information);

      }

      private void SwitchToModule(string ModuleName)
      {
         // A pending clinical note is saved before another module starts.
         ForceClinicalNoteSave();
         string cmd = @"/ID" + m_selectedPatient.PatientId.ToString();

         // If launching fails and the module is apptbook.exe, Appt.exe is tried with the same
         // "/ID<id>" command. Other failures are ignored.
         if (!RallatoLauncherFuncs.LaunchPelneroApp(ModuleName, cmd))
         {
            if (ModuleName == "apptbook.exe")
            {
               RallatoLauncherFuncs.LaunchPelneroApp("Appt.exe", cmd);
            }
         }
      }

      /// <summary>
      /// Does Start Up Stuff Quickly
      /// </summary>
      public void SetStartupPatient(int patientId)
      {
         // Loads a patient at startup or on request. When the id differs, notations are saved and
         // closed first. The same id only refreshes the patient. A different nonzero id updates
         // the last visit date, clears glyphs, selects the patient, publishes the change, shows
         // alerts and reopens notations. An id of 0 closes notations but leaves the patient as is.
         ZennoNo.StartTimer("SetStartupPatient");

         EOperationType eOT = EOperationType.SelectionChanged;

         int tmpInx = ToolbarsManager.Tools.IndexOf(VIEW_CHART_NOTATIONS_MENU_ITEM);
         StateButtonTool viewChartNotationsToolbarItem = (StateButtonTool)ToolbarsManager.Tools.GetItem(tmpInx);

         tmpInx = ToolbarsManager.Tools.IndexOf(ALWAYS_VIEW_CHART_NOTATIONS_MENU_ITEM);
         StateButtonTool alwaysViewChartNotationsToolbarItem = (StateButtonTool)ToolbarsManager.Tools.GetItem(tmpInx);

         tmpInx = ToolbarsManager.Tools.IndexOf(EDIT_CHART_NOTATIONS_MENU_ITEM);
         StateButtonTool editChartNotationsMenuToolbarItem = (StateButtonTool)ToolbarsManager.Tools.GetItem(tmpInx);

         if (null != m_selectedPatient && m_selectedPatient.PatientId != patientId)
         {
            if (null != editChartNotationsMenuToolbarItem)
            {
               // Saving happens before closing, which matches the order CloseNotations itself uses
               // when editing is checked.
               SaveNotations();
            }

            if (null != editChartNotationsMenuToolbarItem ||
                null != viewChartNotationsToolbarItem ||
                null != alwaysViewChartNotationsToolbarItem)
            {
               CloseNotations();
            }

            eOT = EOperationType.SelectionChanged;
         }

         if (m_selectedPatient.PatientId == patientId)
         {
            m_selectedPatient.Refresh();
         }
         else if (patientId != 0)
         {
            if (m_selectedPatient.PatientId != 0)
            {
               Rallato.Shared.Legacy.LegacyFuncs.UpdateLastVisitDate(m_selectedPatient.PatientId);
            }

            if (m_selectedPatient.PatientId != patientId)
               _chartingEngineManager.ClearOdontogramGlyphs();

            m_selectedPatient.Select(patientId);

            // The SelectionChanged patient event is sent only when _oldBroker is set, carrying the
            // newly selected patient's identifier.
            if (_oldBroker != null)
            {
               _oldBroker.Execute(new SubscriptionKey(EViewOperationType.EntityOperation, eOT, EEntityType.Patient), new object[] { m_selectedPatient.PatientIdentifier });

            }

            ShowHealthHistoryAlert();

            OpenNotations(
                editChartNotationsMenuToolbarItem,
                viewChartNotationsToolbarItem,
                alwaysViewChartNotationsToolbarItem);
         }

         ZennoNo.StopTimer($"Time Spent in SetStartupPatient");
      }

      /*
       * HARD EVIL ARCHITECTURE SHIT
       * if docking manager events are happening on chartform, we get crashes
       */

      private void ChartForm_Load(
         object sender,
         EventArgs e)
      {

         ZennoNo.StartTimer("Load");


         // SetupDockHand creates the dock helper only once, so running it again on a later load
         // does nothing.
         SetupDockHand();

         // HARD EVIL ARCHITECTURE SHIT
         DockManager.BeforePaneButtonClick -= DockManager_BeforePaneButtonClick;
         // The two handlers stay detached from here until the layout and third-party components
         // have been applied; they are reattached below.
         DockManager.PaneDisplayed -= DockManager_PaneDisplayed;

         if (!_inPerformanceEnchaningMode)
         {
            // The stored startup layout is skipped in performance mode.
            m_layoutManager.ApplyStartupLayout();
         }

         _pluginButtonMan.HideEmptyToolBars();

         ThirdPartyControlIntegrator.ApplyComponents(this, EPelneroModule.Chart);

         //HARD EVIL ARCHITECTURE SHIT
         DockManager.BeforePaneButtonClick += DockManager_BeforePaneButtonClick;
         DockManager.PaneDisplayed += DockManager_PaneDisplayed;

         // The cached procedure codes start as an empty array, not null.
         CachedProcCodes = new string[0];

         ((ToolPropsBase)ToolbarsManager.Tools["PatientNameToolbarItem"].SharedProps).Caption = string.Empty;
         ToolbarsManager.Tools["PatientNameToolbarItem"].SharedProps.ToolTipText = "Patient Name";

         ((ComboBoxTool)ToolbarsManager.Tools["ProviderComboToolbarItem"]).Text = string.Empty;

         // The presenter bar and clinical notes control receive patient data only when their panes
         // are open.
         if (DockManager.PaneFromKey(PRESENTERPANE_KEY).Closed == false)
         {
            ChartTxExplorerBar.SelectedPatient = m_selectedPatient;
         }

         if(DockManager.PaneFromKey(CLINICALNOTESPANE_KEY).Closed == false)
         {
            clinicalNotesControl1.UseProvider = ChartUseProvider;
				clinicalNotesControl1.PatientProgressItems = m_selectedPatient.Progress.Items;
         }

			OpenImage();

         int tmpInx = ToolbarsManager.Tools.IndexOf(EDIT_CHART_NOTATIONS_MENU_ITEM);
         StateButtonTool editChartNotationsMenuToolbarItem = (StateButtonTool)ToolbarsManager.Tools.GetItem(tmpInx);
         // Notation editing always starts unchecked after load.
         editChartNotationsMenuToolbarItem.Checked = false;

         ShowImageItems(ImageIsInstalled);
         // The form's window handle is registered with MMFactory under the "3dcharthandle" key.
         MMFactory.Instance.AddObject("3dcharthandle", Handle);
         Activate();

		   ZennoNo.StopTimer("Time Spent in ChartForm.Load");


		   // In performance mode the application exits once load timing has stopped, so the Office
		   // Journal step below is not reached in a normal run.
		   if (_inPerformanceEnchaningMode)
		   {
			   Application.Exit();
		   }

		   // This step runs only when the General/OfficeJournal setting equals 1.
		   if (RegFuncs.GetAppSettingsInt("General", "OfficeJournal", 0u) == 1u)
		   {
			   bool officeJournalModuleRunning = false;

			   // The scan stops at the first process named Apptbook, Famfile, Office or Ledger.
			   Process[] myProcesses = System.Diagnostics.Process.GetProcesses();
			   for (int i = 0; i < myProcesses.Length; i++)
			   {
				   String ProcessName = myProcesses[i].ProcessName;

				   if (ProcessName == "Apptbook" || ProcessName == "Famfile" || ProcessName == "Office" || ProcessName == "Ledger")
				   {
					   officeJournalModuleRunning = true;
				   }

				   if (officeJournalModuleRunning == true)
					   break;
			   }

			   if (LegacyFuncs.ShouldOfficeJournalBeLaunched())
			   {
				   // With a valid patient 42, the command becomes "/K=DTXOJ/V=42"; without one,
				   // the fixed part is sent alone.
				   string cmd = "/K=DTXOJ";
				   if (m_selectedPatient.IsValid)
				   {
					   cmd += "/V=" + (m_selectedPatient.PatientId).ToString();
				   }
				   RallatoLauncherFuncs.LaunchPelneroApp("Journal.exe", cmd);
			   }
		   }
      }

      /// <summary>
      /// Creates the plugin dock helper once, against the default dock area and toolbar manager,
      /// and registers this form and the Chart module with ThirdPartyControlIntegrator.
      /// </summary>
      private void SetupDockHand()
      {
         if (_dockHand == null)
         {
            _dockHand = new FormPluginHelperInfragistics(DockManager, GetDefaultDockArea(), ToolbarsManager);
            ThirdPartyControlIntegrator.PlugMe = this;
            ThirdPartyControlIntegrator.Module = EPelneroModule.Chart;
         }
      }

      /// <summary>
      /// Picks the area that plugged-in panes dock into. The first root-level area docked at the
      /// top is chosen; failing that, the first root-level area with no child panes. If neither
      /// exists the result is null.
      /// </summary>
      private DockAreaPane GetDefaultDockArea()
      {
         DockAreaPane retPane = null;
         DockAreaPane openPane = null; //sometimes there is an open pane.  that means not closed, but also not hidden.  it can return I has a size of 0.right.0.  That is a pretty big problem for the presenter

         foreach (DockAreaPane pane in DockManager.DockAreas)
         {
            if (pane.DockedLocation == DockedLocation.DockedTop && pane.Parent == null)
            {
               retPane = pane;
               break;
            }


            if (pane.Parent == null && pane.Panes.Count == 0)
            {
               if (openPane == null)
               {
                  openPane = pane;
               }
               else
               {
                  if (pane.DockedLocation == DockedLocation.DockedTop)
                  {
                     openPane = pane;
                  }
               }
            }
         }

         //at this point we could conceivably have a problem, since at this point we don't have an open pane.  Probably 'silently' fix it there
         if (retPane == null)
         {
            retPane = openPane;
         }
         return retPane;
      }

      /// <summary>
      /// Does nothing when no notation is open. With editing checked, strokes are saved before
      /// unloading; otherwise the toolbar is only hidden. The notation is then released and the
      /// form and its children invalidated so the overlay disappears.
      /// </summary>
      private void CloseNotations()
      {
         if (null != m_chartNotation)
         {
            int tmpInx = ToolbarsManager.Tools.IndexOf(EDIT_CHART_NOTATIONS_MENU_ITEM);
            StateButtonTool editChartNotationsToolbarItem = (StateButtonTool)ToolbarsManager.Tools.GetItem(tmpInx);

            if (editChartNotationsToolbarItem.Checked)
            {
               SaveNotations();
               m_chartNotation.UnloadStrokes();
               m_chartNotation.CloseToolbar(false);
            }
            else
            {
               m_chartNotation.UnloadStrokes();
               m_chartNotation.SetToolBarDisplayedStatus(false);
            }

            m_chartNotation.UnloadStrokes();
            m_chartNotation.CloseToolbar(false);
            m_chartNotation = null;

            this.Invalidate(true);
         }
      }

      /// <summary>
      /// Saves strokes under the current patient id, and only when the patient is non-null and
      /// valid and a notation exists; in every other case it does nothing.
      /// </summary>
      public void SaveNotations()
      {
         if (m_selectedPatient != null && m_selectedPatient.IsValid == true)
         {
            if (null != m_chartNotation)
            {
               m_chartNotation.SaveStrokes(m_selectedPatient.PatientId);
            }
         }
      }
   }
}
