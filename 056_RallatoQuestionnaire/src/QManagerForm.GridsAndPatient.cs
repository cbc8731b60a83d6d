/*
 * Drives the questionnaire manager's three list views (patient responses, provider responses and
 * new-response management), of which only the one matching RespondentState is live. It loads that
 * grid, restores or defaults its selection, turns the selected row into a ResponseSet, and keeps
 * the patient-related toolbar items and external module launches in step with m_selectedPatient.
 * The usual path is SetupPatientView or RefreshOurDialog, then LoadGrids, which selects id 0 so
 * the first row is chosen, then ShowQuestionnaire. ReloadGrids wraps a refresh so the previously
 * selected response set is selected again afterwards. Shared state is m_selectedPatient,
 * m_selectedProvider, the respondent state, QConnection and the small and large image lists
 * indexed by the icon methods.
 */
#region Namespace Using
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CertValidator;
using Rallato.Common;
using Rallato.Common.Patient;
using Rallato.Controls.Welvavel;
using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.PORep;
using Rallato.PORep.Questionaire;
using Rallato.POAssist;
using Rallato.Questionnaire.Properties;
using Rallato.SettingsEngine;
using Rallato.Shared;
using Rallato.Shared.Forms;
using Rallato.Shared.Legacy;
using Rallato.Shared.Nondb;
using HealthHistoryAlerts;
using Infragistics.Win.UltraWinToolbars;
#endregion Namespace Using
namespace Rallato.Questionnaire
{
    #region Class Summary
    /// <summary>
    /// This is the primary class for the Pelnero Questionnaire Manager form
    /// </summary>
    #endregion
    public partial class QManagerForm : Form, ISettingEngineAware
    {
        #region ListView Management

        #region Searching for ListView Selections

        /// <summary>
        /// Passes false so the search compares each row's FormUniqueId rather than its
        /// ResponseSetUniqueId.
        /// </summary>
        private void SelectListViewItemByFormId(int questionnaireUniqueId)
        {
            SelectListViewItem(questionnaireUniqueId, false);
        }

        /// <summary>
        /// Passes true so the search compares each row's ResponseSetUniqueId, for example the id of
        /// a response set just saved or signed.
        /// </summary>
        private void SelectListViewItemByResponseSetId(int responseSetUniqueId)
        {
            SelectListViewItem(responseSetUniqueId, true);
        }

        /// <summary>
        /// Searches only the list view that belongs to the current RespondentState; the other grids
        /// keep their selection. A uniqueId of 0 skips the search and goes straight to the
        /// fallback, which is how LoadGrids picks a default first row. When several rows carry the
        /// same id, the first one in Objects order is selected. Callers that omit the flag match by
        /// response set id.
        /// </summary>
        private void SelectListViewItem(int uniqueId, bool isResponseSetUniqueId = true)
        {
            bool found = false;

            switch (RespondentState)
            {
                case ERespondentState.ResponsesForPatient:
                    if (uniqueId != 0)
                    {
                        foreach (QPatientResponses patResponses in patientListView.Objects)
                        {
                            // The flag decides which id is compared. With uniqueId 42 and the flag
                            // true, a row with ResponseSetUniqueId 42 matches whatever its
                            // FormUniqueId is.
                            if (((isResponseSetUniqueId) && (patResponses.ResponseSetUniqueId == uniqueId)) ||
                                ((!isResponseSetUniqueId) && (patResponses.FormUniqueId == uniqueId)))
                            {
                                patientListView.SelectedObject = patResponses;
                                // Scrolls the grid so the newly selected row is on screen after a
                                // reload.
                                patientListView.EnsureModelVisible(patResponses);
                                found = true;
                                break;
                            }
                        }
                    }

                    // Fallback when nothing matched: the first item of the first group is
                    // selected. The item count and OLVGroups checks keep an empty or ungrouped
                    // grid from being indexed.
                    if (!found && patientListView.GetItemCount() > 0 && patientListView.OLVGroups != null)
                    {
                        patientListView.SelectedItem = patientListView.OLVGroups[0].Items[0];
                    }
                    break;
                case ERespondentState.ResponsesForProvider:
                    if (uniqueId != 0)
                    {
                        foreach (QProviderResponses prvResponses in providerListView.Objects)
                        {
                            if (((isResponseSetUniqueId) && (prvResponses.ResponseSetUniqueId == uniqueId)) ||
                                ((!isResponseSetUniqueId) && (prvResponses.FormUniqueId == uniqueId)))
                            {
                                providerListView.SelectedObject = prvResponses;
                                providerListView.EnsureModelVisible(prvResponses);
                                found = true;
                                break;
                            }
                        }
                    }

                    // Same fallback as the patient grid, through the first group of the provider
                    // grid.
                    if (!found && providerListView.GetItemCount() > 0 && providerListView.OLVGroups != null)
                    {
                        providerListView.SelectedItem = providerListView.OLVGroups[0].Items[0];
                    }
                    break;
                case ERespondentState.ManageNewResponses:
                    if (uniqueId != 0)
                    {
                        foreach (QManageResponses managedResponses in manageRespListView.Objects)
                        {
                            if (((isResponseSetUniqueId) && (managedResponses.ResponseSetUniqueId == uniqueId)) ||
                                ((!isResponseSetUniqueId) && (managedResponses.FormUniqueId == uniqueId)))
                            {
                                manageRespListView.SelectedObject = managedResponses;
                                manageRespListView.EnsureModelVisible(managedResponses);
                                found = true;
                                break;
                            }
                        }
                    }

                    //found == false if we have just deleted the only record in the grid
                    if (!found && manageRespListView.GetItemCount() > 0)
                    {
                        // Unlike the other two grids, this fallback selects by index 0 rather than
                        // through OLVGroups, so it does not depend on groups having been built.
                        manageRespListView.SelectedIndex = 0;
                    }
                    break;
            }
        }



        #endregion Searching for ListView Selections

        #region Dynamic Grid Methods


        /// <summary>
        /// Returns Abort when no appointment is found for newPatApptID or when the patient already
        /// has a last name. It returns No when the user declines the prompt and Yes once the user
        /// accepts. Only the first appointment returned is used. An exception during parsing or
        /// saving is caught, so Yes is still returned and the patient object is left as it was.
        /// respondentProviderId is not read here.
        /// </summary>
        private DialogResult AssignPatientNameFromAppointment(Patient ResponseSetPatient, int newPatApptID, string respondentProviderId)
        {
            //try and get the appointment and name, then ask if they want to save it and load the name into the temp patient
            ApptRecord apptRecord = ApptRecord.GetAppointmentForNewPatient(newPatApptID).FirstOrDefault();
            if (apptRecord != null)
            {
                // The prompt and the update happen only for a blank or whitespace last name; any
                // other name falls through to Abort.
                if (string.IsNullOrWhiteSpace(ResponseSetPatient.LastName)) //might not need this, but just in case the patient record requires lastname
                {
                    if (MessageBox.Show("The selected questionnaire form has a blank patient name.The patient name on the form will be updated to match the name on the selected appointment.\nDo you want to continue?", "Pelnero Dental Systems", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        try
                        {
                            //do some splitting to get patient name, first last middle into a list
                            List<string> patientNameList = GetInfoFromAppointment(apptRecord);
                            // The response set comes from whichever row is selected in the active
                            // grid, because the method takes no response set of its own.
                            ResponseSet responseSet = GetCurrentResponseSet(false);
                            // The in-memory Patient fields are copied only after the save reports
                            // success, so a failed save leaves ResponseSetPatient unchanged.
                            if (responseSet.SavePatientInfo(patientNameList[0], patientNameList[1], patientNameList[2]))
                            {
                                ResponseSetPatient.LastName = patientNameList[0];
                                ResponseSetPatient.FirstName = patientNameList[1];
                                ResponseSetPatient.MiddleName = patientNameList[2];

                                //refresh everything when we get done
                                RefreshOurDialog(false);
                                // RefreshOurDialog lets LoadGrids fall back to the first row, so
                                // the saved response set is selected again here.
                                SelectListViewItemByResponseSetId(responseSet.UniqueId);
                            }
                        }
                        catch (Exception)
                        {
                        }
                        return DialogResult.Yes;
                    }
                    return DialogResult.No;
                }
            }
            return DialogResult.Abort;
        }

        /// <summary>
        /// Splits a "last, first middle" name into a list of at least three entries. For example,
        /// "Smith, John Paul" splits on ", " into ["Smith","John Paul"]. The second entry split on
        /// spaces appends "John" and "Paul", and removing index 1 leaves ["Smith","John","Paul"].
        /// For "Smith, John" the result is ["Smith","John",""]. The name must contain ", " with
        /// text after it, or nameIndexList[1] throws ArgumentOutOfRangeException. Words beyond the
        /// middle name stay at index 3 and later, and the caller ignores them.
        /// </summary>
        private List<string> GetInfoFromAppointment(ApptRecord apptRec)
        {
            List<string> nameIndexList = apptRec.PatientName.Split(new string[] { ", " }, StringSplitOptions.RemoveEmptyEntries).ToList(); //"last, first middle|prefDent? "
            nameIndexList.AddRange(nameIndexList[1].Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries).ToList()); //"last, first middle[2] "
            nameIndexList.RemoveAt(1); //"last[0], first[1], middle[2]"
            // Pads with empty strings so the caller can always read indexes 0 to 2.
            while (nameIndexList.Count < 3)  //make sure we have at least 3 items in our list.
            {
                nameIndexList.Add("");
            }
            //nameIndexList[0] = lastname, nameIndexList[1] = FirstName, nameIndexList[2] = middle name
            return nameIndexList;
        }

        /// <summary>
        /// Removes the link between a parsent ResponseSet info and a ResponseSet from Web
        /// </summary>
        /// <param name="webResponseSet">Our ony way of knowing what record we are changing</param>
        /// <param name="connection">A passed in connection for transactions</param>
        /// <returns></returns>
        private bool ClearResponseSetRecordWebStatus(ResponseSet webResponseSet, Connection connection = null)
        {
            // A null response set returns false without touching the database. The connection is
            // forwarded unchanged so the save can take part in a caller's transaction.
            if (webResponseSet != null)
            {
                webResponseSet.IsWebResponse = false;
                // The flag is cleared on the object before saving, so even when the save returns
                // false the in-memory object already reads IsWebResponse false.
                return webResponseSet.SaveResponseSetRecord(false, connection);
            }
            return false;
        }
        #endregion Dynamic Grid Methods

        #endregion ListView Management


        /// <summary>
        /// Builds "/ID" followed by a patient id, for example "/ID1234" for patient 1234. In the
        /// management view the id comes from the selected row's RespondentPatientId, and with no
        /// row selected the argument stays just "/ID" without falling back to m_selectedPatient. In
        /// the other views it comes from m_selectedPatient when that patient is valid.
        /// </summary>
        private void SwitchToModule(string ModuleName)
        {
            string param = "/ID";

            if (RespondentState == ERespondentState.ManageNewResponses)
            {
                // Launch to the patient for the currently selected Questionnaire
                if (manageRespListView.SelectedObject != null)
                {
                    QManageResponses currResponse = (QManageResponses)manageRespListView.SelectedObject;
                    param += currResponse.RespondentPatientId.ToString();
                }
            }
            else if (m_selectedPatient.IsValid)
            {
                param += m_selectedPatient.PatientId.ToString();
            }

            // When the launch reports failure and the module was "apptbook.exe", it is retried
            // once as "Appt.exe" with the same argument. The retry's result is not checked.
            if (!RallatoLauncherFuncs.LaunchPelneroApp(ModuleName, param))
            {
                if (ModuleName == "apptbook.exe")
                {
                    RallatoLauncherFuncs.LaunchPelneroApp("Appt.exe", param);
                }
            }
        }

        /// <summary>
        /// Starts an executable from the configured install directory and can attach an Exited
        /// handler that refreshes this form's icons. It returns true only if the file passes the
        /// signature check and Process.Start succeeds. A failed check or any exception returns
        /// false.
        /// </summary>
        [Obsolete("This is a poor way to accomplish this use Registered windows messages instead")]
        private bool LaunchPelneroFlagExit(string ExitEvent, string a_Application, string a_ParamString)
        {
            // The lookup supplies its own default, and the null check below also covers a null
            // return from the settings call.
            string workingDir = RegFuncs.GetAppSettingsString("General", "Exepath", "C:\\Pelnero\\");
            bool returnVal = false;

            if (workingDir == null)
                workingDir = @"C:\Pelnero\";
            try
            {
                System.Diagnostics.Process thisProc = new System.Diagnostics.Process();
                thisProc.StartInfo.FileName = workingDir + a_Application;
                thisProc.StartInfo.Arguments = a_ParamString;
                thisProc.StartInfo.WorkingDirectory = workingDir;
                // Exited is only raised when EnableRaisingEvents is true.
                thisProc.EnableRaisingEvents = true;
                // Marshals the Exited event onto this form's UI thread, so the handlers can update
                // the toolbar directly.
                thisProc.SynchronizingObject = this;

                // The handler is chosen by string name. Any other value launches the process with
                // no exit handler attached.
                switch (ExitEvent)
                {
                    case "HealthHistory_Exited":
                        thisProc.Exited += new EventHandler(HealthHistory_Exited);
                        break;
                    case "Rx_Exited":
                        thisProc.Exited += new EventHandler(Rx_Exited);
                        break;
                    default:
                        break;
                }

                //still launch the app, we'll know if it's invalid when the batchresult is analyzed
                if (CertificateChecker.EnsureFileIsProperlySigned(thisProc.StartInfo.FileName, false))
                {
                    // When the signature check returns false, Start is never called and returnVal
                    // stays false.
                    returnVal = thisProc.Start();
                }
            }
            catch
            {   
            
            }

            return returnVal;
        }

        /// <summary>
        /// MoreInformationForm.Launch returns a patient id, and only a positive id counts as a
        /// choice. The view is rebuilt when the id changed or when a different grid is showing.
        /// Choosing the same patient while the patient grid is already showing leaves everything as
        /// is.
        /// </summary>
        private void DoSwitchToMoreInformation()
        {
            int oldPatientId = m_selectedPatient.PatientId;
            int newPatientId = MoreInformationForm.Launch(m_selectedPatient.PatientId, true, true);

            if (newPatientId > 0)
            {
                if ((oldPatientId != newPatientId) || (RespondentState != ERespondentState.ResponsesForPatient))
                {
                    m_selectedPatient.Select(newPatientId);
                    SetupPatientView();
                }
            }
        }

        private void ClosePatientPicture()
        {
            // Matches running processes by name without the .exe extension.
            if (Process.GetProcessesByName("PatPict").Length > 0)       // PatPict.exe
            {
                Process[] processes = Process.GetProcessesByName("PatPict");

                foreach (Process process in processes)
                {
                    // CloseMainWindow asks each window to close rather than killing the process,
                    // so the program can still refuse or prompt.
                    process.CloseMainWindow();
                }
            }
        }

        private void UpdatePatientPicture()
        {
            // Relaunches the picture viewer with the new patient id only if it is already running,
            // so changing patients never opens it for the first time.
            if (Process.GetProcessesByName("PatPict").Length > 0)       // PatPict.exe
            {
                string param = "/ID" + m_selectedPatient.PatientId.ToString();
                RallatoLauncherFuncs.LaunchPelneroApp(EPelneroModule.PatientPicture.GetApplicationString(), param);
            }
        }

        /// <summary>
        /// Runs on the UI thread through SynchronizingObject and uses m_selectedPatient as it is
        /// when the process exits, which may differ from the patient selected at launch.
        /// </summary>
        private void HealthHistory_Exited(object sender, System.EventArgs e)
        {
            ResetMedicalAlertIcons(m_selectedPatient);
        }

        private void Rx_Exited(object sender, System.EventArgs e)
        {
            ResetRxIcons(m_selectedPatient);
        }

        /// <summary>
        /// Refreshes every patient-dependent toolbar image from one Patient object. updateInfo must
        /// not be null, and the image lists must hold the indexes each reset method uses.
        /// </summary>
        private void SetPatientRelatedMenuIcons(Patient updateInfo)
        {
            ResetMedicalAlertIcons(updateInfo);
            ResetPatientAlertIcons(updateInfo);
            ResetPatientPictureIcons(updateInfo);
            ResetRxIcons(updateInfo);
            ResetReferralIcons(updateInfo);
            ResetDocumentCenterIcons(updateInfo.HasDocumentCenterAttachments);
        }
        /// <summary>
        /// Takes only the attachment flag and switches both the small and large toolbar images
        /// between two stock images.
        /// </summary>
        private void ResetDocumentCenterIcons(bool hasthem)
        {
            if (hasthem)
            {
                QuestionnaireTbManager.Tools["SwitchToDocCenter"].SharedProps.AppearancesSmall.Appearance.Image = m_ImagesSmall[19];
                QuestionnaireTbManager.Tools["SwitchToDocCenter"].SharedProps.AppearancesLarge.Appearance.Image = m_ImagesLarge[19];
            }
            else
            {
                QuestionnaireTbManager.Tools["SwitchToDocCenter"].SharedProps.AppearancesSmall.Appearance.Image = m_ImagesSmall[18];
                QuestionnaireTbManager.Tools["SwitchToDocCenter"].SharedProps.AppearancesLarge.Appearance.Image = m_ImagesLarge[18];                
            }  
        }
        /// <summary>
        /// Three outcomes: critical items, non-critical items, or none. Criticality is read only
        /// when HasHealthHistoryItems is true.
        /// </summary>
        private void ResetMedicalAlertIcons(Patient updateInfo)
        {
            if (updateInfo.HasHealthHistoryItems)
            {
                if (updateInfo.HasCriticalHealthHistoryItems)
                {
                    QuestionnaireTbManager.Tools["MedAlertsMenuItem"].SharedProps.AppearancesLarge.Appearance.Image = m_ImagesLarge[20];
                    QuestionnaireTbManager.Tools["MedAlertsMenuItem"].SharedProps.AppearancesSmall.Appearance.Image = m_ImagesLarge[20];
                }
                else
                {
                    QuestionnaireTbManager.Tools["MedAlertsMenuItem"].SharedProps.AppearancesLarge.Appearance.Image = m_ImagesLarge[21];
                    QuestionnaireTbManager.Tools["MedAlertsMenuItem"].SharedProps.AppearancesSmall.Appearance.Image = m_ImagesLarge[21];
                }
            }
            else
            {
                QuestionnaireTbManager.Tools["MedAlertsMenuItem"].SharedProps.AppearancesLarge.Appearance.Image = m_ImagesLarge[1];
                QuestionnaireTbManager.Tools["MedAlertsMenuItem"].SharedProps.AppearancesSmall.Appearance.Image = m_ImagesSmall[1];
            }
        }

        private void ResetPatientAlertIcons(Patient updateInfo)
        {
            // Every alert value other than NoAlert shows the same image; the kind of alert does
            // not change the icon.
            if (updateInfo.PatientAlert != EPatientAlert.NoAlert)
            {
                QuestionnaireTbManager.Tools["PatAlertsMenuItem"].SharedProps.AppearancesSmall.Appearance.Image = m_ImagesSmall[2];
                QuestionnaireTbManager.Tools["PatAlertsMenuItem"].SharedProps.AppearancesLarge.Appearance.Image = m_ImagesLarge[2];
            }
            else
            {
                QuestionnaireTbManager.Tools["PatAlertsMenuItem"].SharedProps.AppearancesSmall.Appearance.Image = m_ImagesSmall[3];
                QuestionnaireTbManager.Tools["PatAlertsMenuItem"].SharedProps.AppearancesLarge.Appearance.Image = m_ImagesLarge[3];
            }
        }

        private void ResetPatientPictureIcons(Patient updateInfo)
        {
            // Requests a 32 by 32 picture and uses the same image for both toolbar sizes. A null
            // result falls back to the stock images at index 4.
            Image thisImage = updateInfo.GetPatientPicture(32, 32, false);
            if (thisImage != null)
            {
                QuestionnaireTbManager.Tools["PatPictMenuItem"].SharedProps.AppearancesLarge.Appearance.Image = thisImage;
                QuestionnaireTbManager.Tools["PatPictMenuItem"].SharedProps.AppearancesSmall.Appearance.Image = thisImage;
            }
            else
            {
                QuestionnaireTbManager.Tools["PatPictMenuItem"].SharedProps.AppearancesLarge.Appearance.Image = m_ImagesLarge[4];
                QuestionnaireTbManager.Tools["PatPictMenuItem"].SharedProps.AppearancesSmall.Appearance.Image = m_ImagesSmall[4];
            }
        }

        private void ResetRxIcons(Patient updateInfo)
        {
            // Two-state image choice driven only by HasRx.
            if (updateInfo.HasRx)
            {
                QuestionnaireTbManager.Tools["SwitchToRx"].SharedProps.AppearancesSmall.Appearance.Image = m_ImagesSmall[9];
                QuestionnaireTbManager.Tools["SwitchToRx"].SharedProps.AppearancesLarge.Appearance.Image = m_ImagesLarge[9];
            }
            else
            {
                QuestionnaireTbManager.Tools["SwitchToRx"].SharedProps.AppearancesSmall.Appearance.Image = m_ImagesSmall[10];
                QuestionnaireTbManager.Tools["SwitchToRx"].SharedProps.AppearancesLarge.Appearance.Image = m_ImagesLarge[10];
            }
        }

        private void ResetReferralIcons(Patient updateInfo)
        {
            // Two-state image choice driven only by HasReferral.
            if (updateInfo.HasReferral)
            {
                QuestionnaireTbManager.Tools["PatRefMenuItem"].SharedProps.AppearancesSmall.Appearance.Image = m_ImagesSmall[5];
                QuestionnaireTbManager.Tools["PatRefMenuItem"].SharedProps.AppearancesLarge.Appearance.Image = m_ImagesLarge[5];
            }
            else
            {
                QuestionnaireTbManager.Tools["PatRefMenuItem"].SharedProps.AppearancesSmall.Appearance.Image = m_ImagesSmall[6];
                QuestionnaireTbManager.Tools["PatRefMenuItem"].SharedProps.AppearancesLarge.Appearance.Image = m_ImagesLarge[6];
            }
        }

        private void DoSelectPatMenuItem()
        {
            bool patientSelected = false;
            // Captured before the dialog because m_selectedPatient is passed by ref and may be
            // changed by SelectPatientForm.
            int oldPatientId = m_selectedPatient.PatientId;

            SelectPatientForm.Launch(this, ref m_selectedPatient, ref patientSelected,
                Password.GetLoggedUserId(), EPelneroModule.PatientQuestionnaire);

            // The view is rebuilt only for a confirmed, valid selection that changes the patient
            // or leaves another grid. Cancelling the dialog leaves the current view unchanged.
            if (patientSelected && m_selectedPatient.IsValid)
            {
                if ((oldPatientId != m_selectedPatient.PatientId) || (RespondentState != ERespondentState.ResponsesForPatient))
                {
                    SetupPatientView();
                }
            }
        }

        private void RefreshOurDialog(bool loadNewResposneSet = false)
        {
            // With no patient in the patient view there is nothing to load, so everything is
            // cleared and the form switches to management. The provider and management views
            // always reload.
            if ((m_selectedPatient.PatientId == 0 && m_RespondentState == ERespondentState.ResponsesForPatient) )
            {
                DoClearAll();
            }
            else
            {
                LoadGrids();
                // The flag is passed through to ShowQuestionnaire after the grid has been reloaded
                // and a row selected.
                ShowQuestionnaire(loadNewResposneSet);
            }
        }

        private void SetupPatientView()
        {
            // The status warnings are informational only; setup continues for non-patients and
            // inactive patients.
            if(m_selectedPatient.PatientStatus == EPatientStatus.NonPatient)
            {
                MessageBox.Show(Rallato.Questionnaire.Properties.Resources.NonPatientStatus, Rallato.Questionnaire.Properties.Resources.Warning);
            }

            if(m_selectedPatient.PatientStatus == EPatientStatus.Inactive)
            {
                MessageBox.Show(Rallato.Questionnaire.Properties.Resources.InactivePatientStatus, Rallato.Questionnaire.Properties.Resources.Warning);
            }

            SetPatientMenuItemEnabled(true);

            QuestionnaireTbManager.Tools["PatientNameToolbarItem"].SharedProps.Caption = m_selectedPatient.Name_LFMP;
            QuestionnaireTbManager.Tools["PatientNameToolbarItem"].SharedProps.ToolTipText = m_selectedPatient.Name_LFMP;

            SetPatientRelatedMenuIcons(m_selectedPatient);

            // Set after the toolbar is updated and before ShowQuestionnaire, so anything that
            // reads the state afterwards sees the patient view.
            RespondentState = ERespondentState.ResponsesForPatient;

            #region Launch DDE Items
            // Tells other running modules about the new patient, then refreshes the picture viewer
            // if it is open.
            LegacyFuncs.UpdateDdePatient(this, m_selectedPatient.PatientId, m_selectedPatient.Name_LFM);
            UpdatePatientPicture();
            #endregion Launch DDE Items

            ShowQuestionnaire(false);

            #region Alert Items
            uint param = (uint)HHALERTLOCATION.Questionnaires;

            // Alerts pop up last, after the view has been built for the patient.
            PopupAlertForm.LaunchAlertDlg(m_selectedPatient.PatientId, (HHALERTLOCATION)param);

            // Check for OLD ALERT SYSTEM for PATIENT ALERT POPUP
            LegacyFuncs.PopupPatientAlert(this.Handle, m_selectedPatient.PatientId, EPatientAlertDisplayAreas.Questionnaire);
            #endregion Alert Items
        }

        /// <summary>
        /// Shows a wait cursor, clears and refills only the grid for the current state, then
        /// selects id 0 so the first row becomes selected. ViewGridState chooses between all
        /// responses and recent ones for the patient and provider grids.
        /// </summary>
        private void LoadGrids()
        {
            m_SavedCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            switch (m_RespondentState)
            {
                case ERespondentState.ResponsesForPatient:
                    patientListView.ClearObjects();

                    EntityCollection<QPatientResponses> filteredPatientResponseForms =
                        (ViewGridState == EViewState.All)
                            ? QPatientResponses.LoadAllForPatient(m_selectedPatient.PatientId, QConnection)
                            : QPatientResponses.LoadRecentForPatient(m_selectedPatient.PatientId, QConnection);

                    patientListView.SetObjects(filteredPatientResponseForms);
                    patientListView.ShowGroups = true;

                    SelectListViewItemByResponseSetId(0);

                    break;
                case ERespondentState.ResponsesForProvider:
                    providerListView.ClearObjects();

                    var filteredProviderResponsesForms =
                        (ViewGridState == EViewState.All)
                            ? QProviderResponses.LoadAllForProvider(m_selectedProvider.ProviderId, QConnection)
                            : QProviderResponses.LoadRecentForProvider(m_selectedProvider.ProviderId, QConnection);

                    providerListView.SetObjects(filteredProviderResponsesForms);

                    // The provider grid holds two result sets: responses for the provider (all or
                    // recent), then responses the provider signed on or after the date in
                    // provSinceDatePKR, appended after the first set.
                    var signedFilteredProviderResponsesForms = QProviderResponses.LoadSignedByProvider(m_selectedProvider.ProviderId, provSinceDatePKR.Value, QConnection);

                    providerListView.AddObjects(signedFilteredProviderResponsesForms);
                    providerListView.ShowGroups = true;

                    SelectListViewItemByResponseSetId(0);
                    break;
                //Default to the management menu
                case ERespondentState.ManageNewResponses:
                    manageRespListView.ClearObjects();

                    EntityCollection<QManageResponses> managedPatientResponses;

                    // Defaults to seven days back. Any combo index not matched below, including no
                    // selection, keeps that default.
                    var since = DateTime.Today.AddDays(-7); // default (last week)

                    if (sinceDateCMB.SelectedIndex == (int)ESinceDateCriteria.TwoWeeks)
                        since = DateTime.Today.AddDays(-14);

                    else if (sinceDateCMB.SelectedIndex == (int)ESinceDateCriteria.ThreeWeeks)
                        since = DateTime.Today.AddDays(-21);

                    else if (sinceDateCMB.SelectedIndex == (int)ESinceDateCriteria.OneMonth)
                        since = DateTime.Today.AddMonths(-1);

                    else if (sinceDateCMB.SelectedIndex == (int)ESinceDateCriteria.TwoMonths)
                        since = DateTime.Today.AddMonths(-2);

                    else if (sinceDateCMB.SelectedIndex == (int)ESinceDateCriteria.ThreeMonths)
                        since = DateTime.Today.AddMonths(-3);

                    else if (sinceDateCMB.SelectedIndex == (int)ESinceDateCriteria.Date)
                        since = specificDatePKR.Value.Date;


                    // Responses for existing patients are loaded first and responses for new
                    // patients are appended, both using the same since date.
                    managedPatientResponses = QManageResponses.LoadSinceDateForPatients(QConnection, since);

                    manageRespListView.SetObjects(managedPatientResponses);

                    var managedNewPatientResponses = QManageResponses.LoadSinceDateForNewPatients(QConnection, since);

                    manageRespListView.AddObjects(managedNewPatientResponses);

                    SelectListViewItemByResponseSetId(0);

                    break;
                default:
                    break;
            }

            Cursor.Current = m_SavedCursor;
        }

        /// <summary>
        /// Turns the selected row of the active grid into a ResponseSet. A nonzero
        /// ResponseSetUniqueId loads the saved set. Zero means no responses exist yet, so a blank
        /// set is created from the row's form id. It returns null when no row is selected or the
        /// state matches none of the cases.
        /// </summary>
        private ResponseSet GetCurrentResponseSet(bool reload = false)
        {
            ResponseSet currResponseSet = null;

            switch (RespondentState)
            {
                case ERespondentState.ManageNewResponses:
                    if (manageRespListView.SelectedObject != null)
                    {
                        QManageResponses management = (QManageResponses)manageRespListView.SelectedObject;

                        if (management.ResponseSetUniqueId != 0)
                        {
                            currResponseSet = ResponseSet.LoadResponseSet(management.ResponseSetUniqueId, QConnection);
                        }
                        else
                        {
                            currResponseSet = ResponseSet.CreateBlankResponseSet(management.FormUniqueId, QConnection);
                        }
                    }
                    break;
                case ERespondentState.ResponsesForPatient:
                    if (patientListView.SelectedObject != null)
                    {
                        QPatientResponses patient = (QPatientResponses)patientListView.SelectedObject;

                        if (patient.ResponseSetUniqueId != 0)
                        {
                            currResponseSet = ResponseSet.LoadResponseSet(patient.ResponseSetUniqueId, QConnection);
                        }
                        else
                        {
                            currResponseSet = ResponseSet.CreateBlankResponseSet(patient.FormUniqueId, QConnection);
                        }
                    }
                    break;
                case ERespondentState.ResponsesForProvider:
                    if (providerListView.SelectedObject != null)
                    {
                        QProviderResponses prov = (QProviderResponses)providerListView.SelectedObject;

                        if (prov.ResponseSetUniqueId != 0)
                        {
                            currResponseSet = ResponseSet.LoadResponseSet(prov.ResponseSetUniqueId, QConnection);
                        }
                        else
                        {
                            currResponseSet = ResponseSet.CreateBlankResponseSet(prov.FormUniqueId, QConnection);
                        }
                    }
                    break;
                default:
                    break;
            }

            return currResponseSet;
        }

        /// <summary>
        /// Clears the patient and then the provider, and finally switches to the management view.
        /// </summary>
        private void DoClearAll()
        {
            DoClearPatMenuItem();
            DoClearCurrentProvider();
            RespondentState = ERespondentState.ManageNewResponses;
        }

        private void DoClearPatMenuItem()
        {
            // The external picture window is closed before the patient is cleared so it does not
            // keep showing the old patient.
            ClosePatientPicture();
            m_selectedPatient.Clear(true);
            QuestionnaireTbManager.Tools["PatientNameToolbarItem"].SharedProps.Caption = string.Empty;
            // The caption goes blank while the tooltip falls back to a placeholder label.
            QuestionnaireTbManager.Tools["PatientNameToolbarItem"].SharedProps.ToolTipText = "Patient Name";
            
            SetPatientMenuItemEnabled(false);
        }

        private void SetPatientMenuItemEnabled(bool bEnable)
        {
            //Health icon is always enabled
            QuestionnaireTbManager.Tools["MedAlertsMenuItem"].SharedProps.Enabled = true;
            // The four patient-specific tools follow the flag together.
            QuestionnaireTbManager.Tools["PatAlertsMenuItem"].SharedProps.Enabled = bEnable;
            QuestionnaireTbManager.Tools["PatPictMenuItem"].SharedProps.Enabled = bEnable;
            QuestionnaireTbManager.Tools["PatRefMenuItem"].SharedProps.Enabled = bEnable;
            QuestionnaireTbManager.Tools["MoreInfoMenuItem"].SharedProps.Enabled = bEnable;
        }

        /// <summary>
        /// Clears the selected provider and nothing else. DoClearAll calls this after clearing the
        /// patient and before switching to the management view.
        /// </summary>
        private void DoClearCurrentProvider()
        {
            m_selectedProvider.Clear(true);
        }

        private void NewPatientMessage()
        {
            MessageBox.Show("The Questionnaire is for a new patient.  Update Patient Information " +
                "must first be used to update the Questionnaire.", "Questionnaires", MessageBoxButtons.OK);
        }

        private void LaunchESignatureDialog()
        {
            // Called with the default argument, so the set is resolved from the currently selected
            // row.
            var responseSet = GetCurrentResponseSet();

            // Signing needs a selected response set that has responses, and its form must require
            // signatures; each failed check shows its own message.
            if ((responseSet != null) && responseSet.HasResponses)
            {
                if (responseSet.SignaturesRequired)
                {
                    QESignForm.ShowQESignForm(responseSet);
                    // Reloads after the signing dialog closes so the grids reflect any new
                    // signature while keeping the same row selected.
                    ReloadGrids();
                }
                else
                {
                    MessageBox.Show("This Questionnaire form is not set up to have signatures and cannot be signed.", "Questionnaires", MessageBoxButtons.OK);
                }
            }
            else
            {
                MessageBox.Show("Please select a valid Questionnaire to sign.", "Questionnaires", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void ReloadGrids()
        {
            // The selected response set id is captured before the refresh, because LoadGrids
            // resets the selection to the first row.
            int responseSetUniqueId = 0;

            switch (RespondentState)
            {
                case ERespondentState.ResponsesForPatient:
                    if (patientListView.SelectedObject != null)
                        responseSetUniqueId = ((QPatientResponses)patientListView.SelectedObject).ResponseSetUniqueId;
                    break;
                case ERespondentState.ResponsesForProvider:
                    if (providerListView.SelectedObject != null)
                        responseSetUniqueId = ((QProviderResponses)providerListView.SelectedObject).ResponseSetUniqueId;
                    break;
                case ERespondentState.ManageNewResponses:
                    if (manageRespListView.SelectedObject != null)
                        responseSetUniqueId = ((QManageResponses)manageRespListView.SelectedObject).ResponseSetUniqueId;
                    break;
                default:
                    responseSetUniqueId = 0;
                    break;
            }

            RefreshOurDialog(false);
            // When nothing was selected, or the row had no saved response set (id 0), this falls
            // back to the first row. If the refresh cleared everything, the search runs against
            // the management grid.
            SelectListViewItemByResponseSetId(responseSetUniqueId);
        }
        #region QForm related items

        private bool LaunchQForm(EQUsabilityMode mode, ResponseSet responseSet)
        {
            bool launched = false;
            string identifierString = "";
            ResponseSet resultResponseSet;
            // The identifier shown on the form depends on the view: patient name with chart, or
            // provider name. The management view leaves it empty.
            if (RespondentState == ERespondentState.ResponsesForPatient)
            {
                identifierString = m_selectedPatient.Name_LFMP_Chart_PRIVACY;
            }
            else if (RespondentState == ERespondentState.ResponsesForProvider)
            {
                identifierString = m_selectedProvider.Name_FMLT;
            }

            // Returns true only when the dialog closes with OK. The resulting response set from
            // the out parameter is not used here.
            if (QForm.ShowQForm(mode, responseSet, identifierString, m_HTTPManager, out resultResponseSet) == DialogResult.OK)
            {
                launched = true;
            }

            return launched;
        }

        private void LaunchQCompareForm()
        {
            // Passes whatever GetCurrentResponseSet returns for the selected row and shows the
            // comparison form modally.
            QCompareForm frm = new QCompareForm(GetCurrentResponseSet(), m_HTTPManager);
            frm.ShowDialog();
        }
        #endregion QForm related items
    }
}
