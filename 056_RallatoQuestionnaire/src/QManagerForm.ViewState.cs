/*
 * QManagerForm keeps its panels, toolbar tools and caption in step with the current respondent
 * state (patient, provider or managing new responses) and reacts when another instance of the
 * application is started. ShowAndHideGrids shows one panel for the state, SetMenuItemsOnGridChange
 * resets every response tool and then re-enables tools by state and by whether a saved response
 * set is selected, and SetTitleBarText builds the caption from the same state. When a next
 * instance starts, the form reads a patient id from that instance's arguments and switches to that
 * patient unless a modal dialog is open. It then restores itself and brings itself to the
 * foreground.
 */
namespace Rallato.Questionnaire {
  using System;
  using System.Windows.Forms;

  using Rallato.Common;
  using Rallato.Common.WinInvoke;
  using Rallato.POAssist;
  using Rallato.SettingsEngine;

  using Infragistics.Win.UltraWinToolbars;

  public partial class QManagerForm : Form, ISettingEngineAware {
    #region Viewer Management
    /// <summary>
    /// Each case hides the other two panels before docking the chosen one to Fill, so only one
    /// panel occupies the client area; a state not listed here leaves the panels as they were.
    /// </summary>
    private void ShowAndHideGrids() {
      // Hide or show qViewerPanels based on selection

      switch (m_RespondentState) {
        case ERespondentState.ResponsesForPatient:
          providerPanel.Hide();
          manageRespPanel.Hide();
          patientPanel.Dock = DockStyle.Fill;
          patientPanel.Show();
          break;

        case ERespondentState.ResponsesForProvider:
          patientPanel.Hide();
          manageRespPanel.Hide();
          providerPanel.Dock = DockStyle.Fill;
          providerPanel.Show();
          break;

        case ERespondentState.ManageNewResponses:
          providerPanel.Hide();
          patientPanel.Hide();
          manageRespPanel.Dock = DockStyle.Fill;
          manageRespPanel.Show();
          break;
      }
    }
    #endregion

    #region QManagerForm Toolbar Events 
    /// <summary>
    /// A response set counts as selected only when it is non-null and has a nonzero UniqueId. Every
    /// tool is switched off first, so a change of state never leaves a tool enabled from the
    /// previous state.
    /// </summary>
    private void SetMenuItemsOnGridChange(ResponseSet responseSet) {
      // Turn off all functionality (require a response set)...
      QuestionnaireTbManager.Tools["NewRespMenuItem"].SharedProps.Enabled = false;
      QuestionnaireTbManager.Tools["EditRespMenuItem"].SharedProps.Enabled = false;
      QuestionnaireTbManager.Tools["MoveRespMenuItem"].SharedProps.Enabled = false;
      QuestionnaireTbManager.Tools["DelRespMenuItem"].SharedProps.Enabled = false;
      QuestionnaireTbManager.Tools["UpdPatInfoMenuItem"].SharedProps.Enabled = false;
      QuestionnaireTbManager.Tools["ViewModeMenuItem"].SharedProps.Enabled = false;
      QuestionnaireTbManager.Tools["QuestSigMenuItem"].SharedProps.Enabled = false;
      // The web-update tools are hidden, not just disabled, and become visible again only in the
      // manage-new-responses state for the Canada business-rule region.
      QuestionnaireTbManager.Tools["UpdateWebResponses"].SharedProps.Visible = false;
      QuestionnaireTbManager.Tools["UpdateAllWebResponses"].SharedProps.Visible = false;

      // ...then enable functionality based on active grid and response set
      switch (RespondentState) {
        case ERespondentState.ManageNewResponses:
          // While managing new responses, the state's own menu item and the list-all item are off,
          // and NewRespMenuItem stays disabled even when a set is selected.
          QuestionnaireTbManager.Tools["ManNewRespMenuItem"].SharedProps.Enabled = false;
          QuestionnaireTbManager.Tools["ListAllMenuItem"].SharedProps.Enabled = false;
          if (responseSet != null && responseSet.UniqueId != 0) {
            QuestionnaireTbManager.Tools["UpdPatInfoMenuItem"].SharedProps.Enabled = true;
            QuestionnaireTbManager.Tools["EditRespMenuItem"].SharedProps.Enabled = true;
            QuestionnaireTbManager.Tools["MoveRespMenuItem"].SharedProps.Enabled = true;
            QuestionnaireTbManager.Tools["DelRespMenuItem"].SharedProps.Enabled = true;
            QuestionnaireTbManager.Tools["ViewModeMenuItem"].SharedProps.Enabled = true;
            QuestionnaireTbManager.Tools["QuestSigMenuItem"].SharedProps.Enabled = true;

            if (BussinessRegionGetter.BusinessRuleRegion == EBusinessRuleRegion.Canada) {
              QuestionnaireTbManager.Tools["UpdateWebResponses"].SharedProps.Visible = true;
              QuestionnaireTbManager.Tools["UpdateWebResponses"].SharedProps.Enabled = true;
              QuestionnaireTbManager.Tools["UpdateAllWebResponses"].SharedProps.Visible = true;
              QuestionnaireTbManager.Tools["UpdateAllWebResponses"].SharedProps.Enabled = true;
            }
          }
          break;
        //For Patient
        case ERespondentState.ResponsesForPatient:
          QuestionnaireTbManager.Tools["ManNewRespMenuItem"].SharedProps.Enabled = true;
          QuestionnaireTbManager.Tools["ListAllMenuItem"].SharedProps.Enabled = true;

          if (responseSet != null && responseSet.UniqueId != 0) {
            QuestionnaireTbManager.Tools["NewRespMenuItem"].SharedProps.Enabled = true;
            QuestionnaireTbManager.Tools["EditRespMenuItem"].SharedProps.Enabled = true;
            QuestionnaireTbManager.Tools["MoveRespMenuItem"].SharedProps.Enabled = true;
            QuestionnaireTbManager.Tools["DelRespMenuItem"].SharedProps.Enabled = true;
            QuestionnaireTbManager.Tools["ViewModeMenuItem"].SharedProps.Enabled = true;
            QuestionnaireTbManager.Tools["UpdPatInfoMenuItem"].SharedProps.Enabled = true;
            QuestionnaireTbManager.Tools["QuestSigMenuItem"].SharedProps.Enabled = true;
          }
          else {
            // With no saved set selected, a new response can still be started for the patient, but
            // the view mode needs a selected set.
            QuestionnaireTbManager.Tools["NewRespMenuItem"].SharedProps.Enabled = true;
            QuestionnaireTbManager.Tools["ViewModeMenuItem"].SharedProps.Enabled = false;
          }
          break;
        //For Provider
        case ERespondentState.ResponsesForProvider:
          QuestionnaireTbManager.Tools["ManNewRespMenuItem"].SharedProps.Enabled = true;
          QuestionnaireTbManager.Tools["ListAllMenuItem"].SharedProps.Enabled = true;
          if (responseSet != null && responseSet.UniqueId != 0) {
            // For a provider, new responses are allowed only while the selected provider is not
            // inactive, so m_selectedProvider must be set whenever this state is active.
            QuestionnaireTbManager.Tools["NewRespMenuItem"].SharedProps.Enabled = !m_selectedProvider.Inactive;
            QuestionnaireTbManager.Tools["EditRespMenuItem"].SharedProps.Enabled = true;
            QuestionnaireTbManager.Tools["MoveRespMenuItem"].SharedProps.Enabled = true;
            QuestionnaireTbManager.Tools["DelRespMenuItem"].SharedProps.Enabled = true;
            QuestionnaireTbManager.Tools["ViewModeMenuItem"].SharedProps.Enabled = true;
            QuestionnaireTbManager.Tools["UpdPatInfoMenuItem"].SharedProps.Enabled = true;
            QuestionnaireTbManager.Tools["QuestSigMenuItem"].SharedProps.Enabled = true;
          }
          else {
            QuestionnaireTbManager.Tools["NewRespMenuItem"].SharedProps.Enabled = !m_selectedProvider.Inactive;
            QuestionnaireTbManager.Tools["ViewModeMenuItem"].SharedProps.Enabled = false;
          }
          break;
      }
    }
    #endregion

    #region Ultra Toolbar Manager

    /// <summary>
    /// Scans the arguments from last to first and stops at the first match, so the last /ID switch
    /// wins. The prefix check ignores case, so "/id" also matches. For example, {"/ID", "42"} and
    /// {"/ID42"} both return 42. The method returns 0 when no switch is found or its value cannot
    /// be parsed.
    /// </summary>
    private int GetPatIdFromCommandLineArgs(string[] args) {

      int patId = 0;

      int i = args.Length;
      while (i-- > 0) {
        string parm = args[i].Trim();
        if (String.Compare("/ID", 0, parm, 0, 3, true) == 0) {
          try {
            // A bare "/ID" takes its number from the next argument; any longer form has its digits
            // directly after the first three characters.
            if (parm.Length == 3 && i + 1 <= args.Length) {  // /ID xxxx
              patId = Convert.ToInt32(args[i + 1]);
            }
            else {
              patId = Convert.ToInt32(parm.Substring(3)); // /IDxxxx
            }
          }
          catch {
            // On a parse failure patId stays 0, which callers treat as no patient.
            Console.WriteLine("Unable to parse command line");
          }
          // Stops at the matched switch even when its value failed to parse, so an earlier /ID is
          // never tried.
          break;
        }
      }
      return patId;
    }

    /// <summary>
    /// delegate method that handles the processing when another application using 
    /// the same instance.
    /// </summary>
    /// <param name="e"></param>
    private void Enforcer_OnNextInstanceStarted(Pelnero.SingleInstance.NextInstanceStartedEventArgs e) {
      int patId = 0;

      // Get the window handle of the active popup window owned by the 
      // current instance. If there is no active popup dialog, then this 
      // returns the handle of this form instance (this).
      IntPtr hwndPopup = Win32.GetLastActivePopup(this.Handle);

      // If a window handle is returned, then check that there are no
      // open modal popups.
      if (hwndPopup != IntPtr.Zero) {
        // Get a reference to the popup window
        Form popup = Control.FromHandle(hwndPopup) as Form;
        // If the handle does not map to a Form of this process, no patient switch happens, but the
        // window is still restored below.
        if (popup != null) {
          // Check forms in hierarchy for one that's modal
          bool modalPopupFound = false;
          // Walks up the Parent chain from the active popup; the first modal form found blocks the
          // patient switch so an open dialog is not disturbed.
          while (popup != null) {
            if (popup.Modal) {
              modalPopupFound = true;
              break;
            }

            // Move to the parent form
            popup = popup.Parent as Form;
          }

          // Only switch to the patient given on the command line when no
          // modal popup is open.
          if (!modalPopupFound) {
            patId = GetPatIdFromCommandLineArgs(e.args);
            if (patId != 0) {
              // The view is rebuilt only when the selection turns out valid. The signature tool is
              // disabled before SetupPatientView runs.
              this.m_selectedPatient.Select(patId);
              if (m_selectedPatient.IsValid) {
                QuestionnaireTbManager.Tools["QuestSigMenuItem"].SharedProps.Enabled = false;
                SetupPatientView();
              }
            }
          }
        }
      }

      // Restore and activate this instance
      Win32.ShowWindowAsync(this.Handle, Win32.SW_RESTORE);
      // Runs on every path, including when a modal popup blocked the switch, so the existing
      // window is always restored and brought to the front.
      Win32.SetForegroundWindow(this.Handle);
    }

    /// <summary>
    /// delegate method that handles user requested activation.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Enforcer_OnActivationRequest(object sender, EventArgs e) {
      // Same restore-and-activate step as for a next instance, without reading arguments or
      // changing the patient.
      Win32.ShowWindowAsync(this.Handle, Win32.SW_RESTORE);
      Win32.SetForegroundWindow(this.Handle);
    }

    private void SelectedPatient_InfoChangedEvent(object changedObject, POAEventArgs e) {
      // Refreshes the patient-related toolbar icons each time the selected patient's information
      // changes.
      SetPatientRelatedMenuIcons(m_selectedPatient);
    }

    private void SetTitleBarText() {
      // The caption is "Questionnaires" plus a suffix chosen by state. For a valid patient it
      // becomes "Questionnaires - " followed by the patient name. An invalid patient or provider
      // selection leaves the plain "Questionnaires".
      string newTitle = "Questionnaires";
      switch (m_RespondentState) {
        case ERespondentState.ResponsesForPatient:
          if (m_selectedPatient.IsValid) {
            newTitle = newTitle + " - " + m_selectedPatient.Name_LFMP_Chart_PRIVACY;
          }
          break;
        case ERespondentState.ResponsesForProvider:
          if (m_selectedProvider.IsValid) {
            newTitle = newTitle + " - " + m_selectedProvider.Name_FMLT;
          }
          break;
        case ERespondentState.ManageNewResponses:
          newTitle = newTitle + " - Manage New Responses";
          break;
      }
      this.Text = newTitle;
    }
    #endregion
  } // class
} // namespace
