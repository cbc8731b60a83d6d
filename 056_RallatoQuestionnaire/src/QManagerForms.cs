/*
 * Routes every click on the questionnaire manager's toolbars and menus, by tool key, to one
 * action. The actions open other modules, run patient actions, create, edit, move, delete or print
 * questionnaire response sets, toggle toolbars and open help. Many branches first read the current
 * response set and show NewPatientMessage instead of acting when that set belongs to a new
 * patient. Branches that change data first pass a Password.CheckRights gate, then rebuild the view
 * with RefreshOurDialog, ShowQuestionnaire or ReloadGrids and reselect the affected set by its id.
 * All branches share the form's m_selectedPatient, m_selectedProvider, RespondentState and
 * m_HTTPManager.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Rallato.Common;
using Rallato.Common.Controls.Core;
using Rallato.Common.Controls.Frames;
using Rallato.Common.ExtensionMethods;
using Rallato.Common.Helpers;
using Rallato.Common.LandingPad;
using Rallato.Common.Logging;
using Rallato.Common.Logging.Helper;
using Rallato.Common.Progress;
using Rallato.Common.Questionaire;
using Rallato.Common.Security;
using Rallato.Common.Services;
using Rallato.Controls;
using Rallato.HealthHistoryAlerts;
using Rallato.HTTP;
using Rallato.InsuranceEstimator;
using Rallato.NewPatientSetup;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.POAssist;
using Rallato.PORep;
using Rallato.PORep.Questionaire;
using Rallato.Questionnaire.HTTP;
using Rallato.Questionnaire.Messaging;
using Rallato.Questionnaire.QManagerForms;
using Rallato.Questionnaire.QueryHandlers;
using Rallato.QuestionnaireSetup;
using Rallato.Rx;
using Rallato.Settings;
using Rallato.SettingsEngine;
using Rallato.Shared;
using Rallato.Shared.Forms;
using Rallato.Shared.Forms.SelectProvider;
using Rallato.Shared.Legacy;
using Rallato.Shared.Logging;
using Rallato.Shared.Messaging.Queries.Common;
using Rallato.Shared.Nondb;
using Rallato.Shared.SelectLists.ManageSelectLists;
using Rallato.Shared.UIPOAssist;
using Rallato.Splash;
using BRIVINO.DataLogging;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using PMTS.Interfaces.Signature;
using PORep.Internet;
using Questionnaire.CommandHandlers;
using Questionnaire.Models;
using Questionnaire.QueryHandlers.Mobile;
using Questionnaire.Services;
using Questionnaire.Suppressions;
using RptArchitect;
using Shared.Common;
using Shared.Common.ServiceRegistry;

namespace Rallato.Questionnaire
{
    public partial class QManagerForm : Form, ISettingEngineAware
    {
        #region Control Event Handlers

        /// <summary>
        /// Single handler for the whole toolbar manager; the case labels must match the tool keys
        /// set in the designer exactly, because a C# string switch compares ordinally and
        /// case-sensitively, and a key with no case is silently ignored. GetCurrentResponseSet is
        /// called with true in the print and edit branches and with false elsewhere; what the flag
        /// changes lives in that method.
        /// </summary>
        private void QuestionnaireTbManager_ToolClick(object sender, ToolClickEventArgs e)
        {
            // Cases are grouped by menu: module switching, patient, questionnaire, view and help.
            switch (e.Tool.Key)
            {
                #region Switch to other pelnero parts menus

                // Plain module switches pass only an executable name to SwitchToModule, while the
                // Office, Journal, Document Center and other launcher branches call
                // RallatoLauncherFuncs directly with their own argument strings.
                case "SwitchToChart":
                    SwitchToModule("Chart.exe");
                    break;
                case "SwitchToFamFile":
                    SwitchToModule("FamFile.exe");
                    break;
                case "SwitchToLedger":
                    SwitchToModule("Ledger.exe");
                    break;
                case "SwitchToAppt":
                    SwitchToModule("apptbook.exe");
                    break;
                case "SwitchToOffice":
                    // Launched with an empty argument string, so the office module gets no patient
                    // or provider context.
                    RallatoLauncherFuncs.LaunchPelneroApp("office.exe", string.Empty);
                    break;
                case "SwitchToQLetters":
                    {
                        // Letters are blocked only when the current set is for a new patient and
                        // already has responses; a null set, or a new-patient set with no
                        // responses, still switches modules.
                        ResponseSet currentResponseSet = GetCurrentResponseSet(false);
                        if (currentResponseSet != null && currentResponseSet.HasResponses && currentResponseSet.IsNewPatient)
                        {
                            // A new-patient set has no real patient record behind it yet, so
                            // patient-based modules are refused here.
                            NewPatientMessage();
                        }
                        else
                        {
                            SwitchToModule("query.exe");
                        }
                    }
                    break;
                case "SwitchToQLabels":
                    {
                        // Same new-patient gate as letters, including the HasResponses condition.
                        ResponseSet currentResponseSet = GetCurrentResponseSet(false);
                        if (currentResponseSet != null && currentResponseSet.HasResponses && currentResponseSet.IsNewPatient)
                        {
                            NewPatientMessage();
                        }
                        else if (m_selectedPatient.IsValid)
                        {
                            // The form's window handle is passed so the legacy label printer can
                            // parent its UI to this window.
                            LegacyFuncs.PrintQuickLabel(Handle, m_selectedPatient.PatientId, EPelneroModule.FamilyFile);
                        }
                    }
                    break;
                case "SwitchToMessages":
                    // Uses the selected patient as is, with no IsValid or new-patient check,
                    // unlike the branches around it.
                    PatientSendEMail.SendPatientEMail(m_selectedPatient, EPelneroModule.PatientQuestionnaire, false, 0);
                    break;
                case "SwitchToCC":
                    // The recall display is opened by the guarantor's id rather than the patient's
                    // own id.
                    LegacyFuncs.CreateRecallDisplay(Handle, m_selectedPatient.GuarantorId);
                    break;
                case "SwitchToRx":
                    {
                        ResponseSet currentResponseSet = GetCurrentResponseSet(false);
                        // Unlike letters and labels, this gate blocks any new-patient set, whether
                        // or not it has responses yet.
                        if (currentResponseSet != null && currentResponseSet.IsNewPatient)
                        {
                            NewPatientMessage();
                        }
                        else if (m_selectedPatient.IsValid)
                        {
                            RxPatView.LaunchRxPatView(m_selectedPatient.PatientId);
                            // After the Rx view closes or returns, the Rx icons are reset from the
                            // same patient so the toolbar reflects any prescription changes.
                            ResetRxIcons(m_selectedPatient);
                        }
                    }
                    break;
                case "SwitchToJournal":
                    {
                        // Sending the keep Journal window open param to Journal so that it pops to front
                        // and force keeps it open
                        string param = "/K=DTXOJ";

                        // A valid patient takes precedence over a provider, and the value is
                        // appended with no separator; with patient 1234 the argument becomes
                        // "/K=DTXOJ/V=1234", and with neither selection valid it stays "/K=DTXOJ".
                        if (m_selectedPatient.IsValid)
                        {
                            param += "/V=" + m_selectedPatient.PatientId;
                        }
                        else if (m_selectedProvider.IsValid)
                        {
                            param += "/P=" + m_selectedProvider.ProviderId;
                        }

                        RallatoLauncherFuncs.LaunchPelneroApp("Journal.exe", param);
                    }
                    break;
                case "SwitchToDocCenter":
                    {
                        string param = string.Empty;

                        // Provider mode passes "/PROV:" and the provider id; every other mode
                        // passes "/ID" glued to the patient id, e.g. "/ID1234". An invalid
                        // selection leaves the argument empty.
                        if (RespondentState == ERespondentState.ResponsesForProvider)
                        {
                            if (m_selectedProvider.IsValid)
                            {
                                param = "/PROV:" + m_selectedProvider.ProviderId;
                            }
                        }
                        else
                        {
                            // families handled by DC
                            if (m_selectedPatient.IsValid)
                            {
                                param = "/ID" + m_selectedPatient.PatientId;
                            }
                        }

                        RallatoLauncherFuncs.LaunchPelneroApp("Document.Center.exe", param);
                    }
                    break;
                case "SwitchToBridaTo":
                    SwitchToModule("BridaTo.exe");
                    break;
                case "SwitchToRALLATOLinks":
                    RallatoLauncherFuncs.LaunchPelneroLink();
                    break;
                case "SwitchToTreatMan":
                    // Treatment and lab modules both receive the "/s" switch and no patient
                    // context.
                    RallatoLauncherFuncs.LaunchPelneroApp("TPMan.exe", "/s");
                    break;
                case "SwitchToLabMan":
                    RallatoLauncherFuncs.LaunchPelneroApp("LabTrack.exe", "/s");
                    break;
                case "SwitchToEDex":
                    // The patient id is passed through the module enum overload without the
                    // IsValid check used by the Rx and label branches.
                    RallatoLauncherFuncs.LaunchPelneroAppWithPatient(EPelneroModule.EDex, m_selectedPatient.PatientId);
                    break;

                #endregion Switch to other pelnero parts menus

                #region Patient menu

                case "SelectPatMenuItem":
                    // Each gated action asks CheckRights for PatQuestionnaireOpen with the same
                    // second argument of 1; a failed check skips the action entirely.
                    if (Password.CheckRights(EPermission.PatQuestionnaireOpen, 1))
                    {
                        DoSelectPatMenuItem();
                    }
                    break;
                case "PatPictMenuItem":
                    {
                        ResponseSet currentResponseSet = GetCurrentResponseSet(false);
                        if (currentResponseSet != null && currentResponseSet.IsNewPatient)
                        {
                            NewPatientMessage();
                        }
                        else
                        {
                            // The target executable name comes from the module enum's
                            // GetApplicationString extension, so it follows the enum mapping
                            // rather than a literal string.
                            string param = "/ID" + m_selectedPatient.PatientId;
                            RallatoLauncherFuncs.LaunchPelneroApp(EPelneroModule.PatientInformation.GetApplicationString(), param);
                        }
                    }
                    break;
                case "MedAlertsMenuItem":
                    {
                        ResponseSet currentResponseSet = GetCurrentResponseSet(false);
                        if (currentResponseSet != null && currentResponseSet.IsNewPatient)
                        {
                            NewPatientMessage();
                        }
                        else if (m_selectedPatient != null && m_selectedPatient.IsValid)
                        {
                            string param = "/ID" + m_selectedPatient.PatientId;
                            // An exit name is passed with the launch, alongside the patient
                            // argument built in the same "/ID" form as the other branches; what
                            // that name triggers is defined in LaunchPelneroFlagExit.
                            LaunchPelneroFlagExit("HealthHistory_Exited", "HealthHistory.exe", param);
                        }
                        else
                        {
                            // Without a valid patient the module is still opened, but through
                            // SwitchToModule with no patient argument.
                            SwitchToModule("HealthHistory.exe");
                        }
                    }
                    break;
                case "PatAlertsMenuItem":
                    {
                        ResponseSet currentResponseSet = GetCurrentResponseSet(false);
                        if (currentResponseSet != null && currentResponseSet.IsNewPatient)
                        {
                            NewPatientMessage();
                        }
                        else
                        {
                            // No IsValid check here; the id is handed to the legacy alert setup as
                            // it stands.
                            LegacyFuncs.SetupPatientAlert(Handle, m_selectedPatient.PatientId);
                        }
                    }
                    break;
                case "MoreInfoMenuItem":
                    {
                        ResponseSet currentResponseSet = GetCurrentResponseSet(false);
                        if (currentResponseSet != null && currentResponseSet.IsNewPatient)
                        {
                            NewPatientMessage();
                        }
                        else
                        {
                            DoSwitchToMoreInformation();
                        }
                    }
                    break;
                case "PatRefMenuItem":
                    {
                        ResponseSet currentResponseSet = GetCurrentResponseSet(false);
                        if (currentResponseSet != null && currentResponseSet.IsNewPatient)
                        {
                            NewPatientMessage();
                        }
                        else
                        {
                            ReferralFuncs.LaunchPatientNameReferralDlg(m_selectedPatient.PatientId);
                            // The referral dialog may change the referral, so the cached referral
                            // on the selected patient is reloaded right after it returns.
                            m_selectedPatient.Kludge_RefreshPatientReferral();
                        }
                    }
                    break;
                case "RefreshMenuItem":
                    // Order matters: the patient is reloaded and the static HTTP data
                    // reinitialized before RefreshOurDialog, so the redraw reads fresh values
                    // rather than stale ones.
                    m_selectedPatient.Refresh();

                    // make sure to refresh static needed 
                    HTTPRequestHandler.ReInitializeStaticData();
                    RefreshOurDialog(false);
                    break;

                #endregion Patient menu

                #region Questionnaire menu

                case "PrintMenuItem":
                    {
                        ResponseSet currentResponseSet = GetCurrentResponseSet(true);
                        // With a current set its own responses are printed; otherwise the user
                        // picks a form and a blank set is built from it for printing.
                        if (currentResponseSet != null)
                        {
                            ViewPrintQuestionnaire.Launch(m_HTTPManager, currentResponseSet);
                        }
                        else
                        {
                            SelectQForm sForm = new SelectQForm();
                            if (sForm.ShowDialog() == DialogResult.OK && sForm.QFormRecord != null)
                            {
                                // The null second argument builds the blank set without any
                                // respondent attached.
                                ResponseSet rs = ResponseSet.CreateBlankResponseSet(sForm.QFormRecord, null);

                                ViewPrintQuestionnaire.Launch(m_HTTPManager, rs);
                            }
                        }
                    }
                    break;
                case "PrintSelectedForm":
                    {
                        ResponseSet currentResponseSet = GetCurrentResponseSet(true);
                        if (currentResponseSet != null)
                        {
                            ViewPrintQuestionnaire.Launch(m_HTTPManager, currentResponseSet);
                        }
                        else
                        {
                            // Unlike PrintMenuItem, this key never falls back to picking a form;
                            // it only reports that nothing is selected.
                            MessageBox.Show("No forms selected.", "Pelnero Dental Systems", MessageBoxButtons.OK);
                        }
                    }
                    break;
                case "PrintBlankForm":
                    {
                        ResponseSet currentREsponseSet = GetCurrentResponseSet(true);
                        SelectQForm sForm;

                        // With a current set, the picker is preselected with its questionnaire
                        // name and respondent type, cast to short as SelectQForm expects;
                        // otherwise it opens unfiltered.
                        if (currentREsponseSet != null)
                            sForm = new
                                SelectQForm(currentREsponseSet.QuestionnaireName,
                                            (short)currentREsponseSet.
                                                      RespondentType);
                        else
                            sForm = new SelectQForm();

                        // Cancel or a picker with no form record prints nothing.
                        if (sForm.ShowDialog() == DialogResult.OK && sForm.QFormRecord != null)
                        {
                            ResponseSet rs = ResponseSet.CreateBlankResponseSet(sForm.QFormRecord, null);

                            ViewPrintQuestionnaire.Launch(m_HTTPManager, rs);
                        }
                    }
                    break;
                case "SelProviderStaffMenuItem":
                    if (Password.CheckRights(EPermission.PatQuestionnaireOpen, 1))
                    {
                        // The previous provider id is kept so the mode change below can tell
                        // whether the selection really changed.
                        string previousProviderId = m_selectedProvider.ProviderId;
                        IProviderControlData selectedProvider =
                            SelectProviderStaffForm.LaunchReturnProvider(EUserFilter.PrimarySecondaryStaff, false, null, false);

                        if (selectedProvider != null)
                        {
                            // A Provider result is used as is; any other IProviderControlData
                            // implementation is resolved to a Provider through the system user
                            // cache by its id.
                            if (selectedProvider is Provider)
                                m_selectedProvider = (Provider)selectedProvider;
                            else
                                m_selectedProvider = RallatoSysCache.Users.FindById(selectedProvider.ProviderId);

                            // Moving from patient mode to provider mode clears the patient
                            // selection first, so the two respondent kinds are never both active.
                            if (RespondentState == ERespondentState.ResponsesForPatient)
                                DoClearPatMenuItem();

                            // RespondentState is assigned only when the provider changed or the
                            // mode differs; reselecting the same provider in provider mode skips
                            // the assignment.
                            if (previousProviderId != m_selectedProvider.ProviderId || RespondentState != ERespondentState.ResponsesForProvider)
                                RespondentState = ERespondentState.ResponsesForProvider;
                        }

                        // Runs even when the picker was cancelled and nothing changed.
                        ShowQuestionnaire(false);
                    }
                    break;
                case "ManNewRespMenuItem":
                    if (Password.CheckRights(EPermission.PatQuestionnaireOpen, 1))
                    {
                        // Both selections are cleared before the mode switch, because
                        // manage-new-responses mode lists responses that are not tied to the
                        // selected patient or provider.
                        DoClearPatMenuItem();
                        DoClearCurrentProvider();
                        RespondentState = ERespondentState.ManageNewResponses;

                        ShowQuestionnaire(false);
                    }
                    break;
                case "UpdPatInfoMenuItem":
                    if (Password.CheckRights(EPermission.EditPatientInformation, 1))
                    {
                        // Check if the current Questionnaire has any Patient Info Questions/Responses to update
                        ResponseSet patInfoSet = GetCurrentResponseSet(false);
                        // The break here leaves the switch before the wait cursor is set, so no
                        // cursor needs restoring on this path.
                        if (patInfoSet == null || !patInfoSet.HasPatientInfo)
                        {
                            MessageBox.Show("This Questionnaire does not have any questions/responses for updating the patient's information in the Family File.", "Questionnaires", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            break;
                        }

                        Patient openPatient = new Patient();
                        // The cursor is saved and restored after the patient search; every break
                        // inside the do loop below only leaves the loop, so the restore still
                        // runs.
                        m_SavedCursor = Cursor.Current;
                        Cursor.Current = Cursors.WaitCursor;

                        if (RespondentState == ERespondentState.ManageNewResponses)
                        {
                            // In this mode the patient comes from the row selected in the
                            // manage-responses list; with no selected row openPatient stays a new
                            // empty Patient.
                            QManageResponses currentPatientResponse = (QManageResponses)manageRespListView.SelectedObject;
                            if (currentPatientResponse != null)
                            {
                                // A new-patient row has no patient record yet, so the user must
                                // either create one or match an existing patient; other rows
                                // simply load the patient by RespondentPatientId.
                                if (currentPatientResponse.NewPatient)
                                {
                                    bool saved;

                                    // The names from the response prefill the picker; openPatient
                                    // is passed by ref, so the picker may replace or change it.
                                    openPatient.LastName = currentPatientResponse.PatientLastName;
                                    openPatient.FirstName = currentPatientResponse.PatientFirstName;

                                    // Loops until saved is true; Abandon, a No from the
                                    // appointment-name prompt and an unsupported new-patient type
                                    // leave the loop early with break.
                                    do
                                    {
                                        // Both values are reset on each pass so a retry never
                                        // reuses the previous attempt's guarantor or save flag.
                                        int guarantorId = 0;
                                        saved = false;
                                        SelectPatientForm.ReturnValueEnum ret = SelectPatientForm.Launch(this, ref openPatient,
                                                                                                         ref saved,
                                                                                                         Password.GetLoggedUserId(),
                                                                                                         EPelneroModule.PatientQuestionnaire,
                                                                                                         currentPatientResponse.ApptDate,
                                                                                                         SelectPatientForm.SelectPatientFormFlavor.FlavorPatient);

                                        // Both create choices build the patient from the
                                        // response's own names: the guarantor chosen in the picker
                                        // is kept in a local and cleared on the patient, and the
                                        // first, last and middle names are copied back from the
                                        // response in case the picker changed them.
                                        if (ret == SelectPatientForm.ReturnValueEnum.CreateNew ||
                                            ret == SelectPatientForm.ReturnValueEnum.AddNewPatient)
                                        {
                                            guarantorId = openPatient.GuarantorId;
                                            openPatient.GuarantorId = 0;
                                            openPatient.LastName = currentPatientResponse.PatientLastName;
                                            openPatient.FirstName = currentPatientResponse.PatientFirstName;
                                            openPatient.MiddleName = currentPatientResponse.PatientMiddleInitial;

                                            // A No from the appointment-name prompt abandons the
                                            // whole create loop.
                                            if (AssignPatientNameFromAppointment(openPatient, guarantorId, currentPatientResponse.RespondentProviderId) == DialogResult.No)
                                                break;

                                            var newPatForm = new NewPatientForm();
                                            newPatForm.ShowDialog();

                                            // Cancelling the new-patient dialog leaves saved
                                            // false, so the loop condition holds and the patient
                                            // picker opens again.
                                            if (newPatForm.DialogResult == DialogResult.Cancel)
                                                saved = false;
                                            else if ((newPatForm.Type == ENewPatientType.NewPatient) ||
                                                (newPatForm.Type == ENewPatientType.CreateNewFamily))
                                            {
                                                // Only the NewPatient and CreateNewFamily types
                                                // reach CreateNewPatient; the appointment date from
                                                // the response is passed along with the chosen type.
                                                saved = NewPatient.CreateNewPatient(ref openPatient, currentPatientResponse.ApptDate,
                                                                                    newPatForm.Type, openPatient.GuarantorId);

                                                if (!saved)
                                                {
                                                    MessageBox.Show("Unable to create new patient. Please try again.", "Pelnero Dental Systems", MessageBoxButtons.OK);
                                                    // continue in a do-while jumps to the condition;
                                                    // saved is false, so the picker reopens for another
                                                    // try.
                                                    continue;
                                                }
                                                else
                                                {
                                                    // Only a CreateNew choice with a guarantor picked
                                                    // goes on to link that guarantor's pending
                                                    // new-patient appointment and address to the patient
                                                    // just created.
                                                    if ((ret == SelectPatientForm.ReturnValueEnum.CreateNew) && (guarantorId != 0))
                                                    {
                                                        EntityCollection<ApptRecord> appts = ApptRecord.GetAppointmentForNewPatient(guarantorId);
                                                        if (appts.Count > 0)
                                                        {
                                                            // Only the first appointment returned for the
                                                            // guarantor is relinked; any others are left as they
                                                            // are.
                                                            ApptRecord appt = appts[0];
                                                            appt.PatientName = openPatient.Name_LFM;
                                                            if ((appt.Phone == null) || (appt.Phone.Length == 0))
                                                            {
                                                                appt.Phone = openPatient.HomePhone;
                                                            }
                                                            appt.Phone = openPatient.HomePhone;
                                                            appt.PatientId = openPatient.PatientId;
                                                            // The appointment now points to a real patient, so
                                                            // its new-patient address link is cleared before
                                                            // Update and the follow-up KS_WriteComm call.
                                                            appt.NewPatAddressId = 0;
                                                            appt.Update();
                                                            KS_WriteComm(appt.AppointmentId);
                                                        }

                                                        // The patient takes the guarantor's address and is
                                                        // written back with DbUpdate.
                                                        openPatient.Address = new Address(guarantorId);
                                                        openPatient.DbUpdate();
                                                    }

                                                    if (openPatient.PatientId != 0)
                                                    {
                                                        // Every response set record carrying this intake's
                                                        // new-patient GUID is moved to the new patient id
                                                        // and unflagged, not only the selected row, so the
                                                        // whole intake follows the patient.
                                                        foreach (
                                                            QResponseSetRecord respRec in QResponseSetRecord.LoadByNewPatGUID(QConnection, currentPatientResponse.NewPatientGUID))
                                                        {
                                                            respRec.RespondentPatientId = openPatient.PatientId;
                                                            respRec.NewPatient = false;
                                                            respRec.Update();
                                                        }
                                                    }

                                                    // The loop ends only when the created patient is
                                                    // valid.
                                                    saved = openPatient.IsValid;
                                                }
                                            }
                                            else
                                            {
                                                // Any other new-patient type reports failure and
                                                // leaves the loop.
                                                MessageBox.Show("Unable to create new patient.", "Pelnero Dental Systems", MessageBoxButtons.OK);
                                                break;
                                            }

                                        }
                                        else
                                            if (ret == SelectPatientForm.ReturnValueEnum.SelectExist)
                                            {
                                                // Matching an existing patient reloads the selected
                                                // set by its unique id, attaches it to that patient,
                                                // clears the new-patient flag and saves it.
                                                ResponseSet selSet = ResponseSet.LoadResponseSet(currentPatientResponse.ResponseSetUniqueId, QConnection);
                                                selSet.PatientId = openPatient.PatientId;
                                                selSet.IsNewPatient = false;
                                                // saved is not set in this branch; it holds whatever
                                                // SelectPatientForm.Launch left through its ref
                                                // argument, and the loop repeats while it is false.
                                                selSet.SaveResponseSetRecord(false, QConnection);
                                            }
                                            else
                                                if (ret == SelectPatientForm.ReturnValueEnum.Abandon)
                                                    break;
                                    } while (!saved);
                                }
                                else
                                    openPatient = new Patient(currentPatientResponse.RespondentPatientId);
                            }
                        }
                        else if (RespondentState == ERespondentState.ResponsesForPatient)
                            openPatient = m_selectedPatient;

                        Cursor.Current = m_SavedCursor;

                        if (openPatient.IsValid)
                        {
                            // The current set is fetched again for the update form, and the grids
                            // are reloaded afterwards because linking and patient updates may have
                            // changed what they list.
                            UpdatePatientInfoFormEx.ShowUpdatePatientInfoFormEx(openPatient, GetCurrentResponseSet(false));
                            ReloadGrids();
                        }
                    }
                    break;
                case "NewRespMenuItem":
                    if (Password.CheckRights(EPermission.PatQuestionnaireOpen, 1))
                    {
                        ResponseSet currentRS = GetCurrentResponseSet(false);
                        // The picker is preselected with the current questionnaire name and the
                        // respondent mode cast to short.
                        SelectQForm sForm = new SelectQForm(currentRS != null ? currentRS.QuestionnaireName : null, (short)RespondentState);

                        sForm.ShowDialog();

                        if (sForm.DialogResult == DialogResult.OK)
                        {
                            // The patient is reloaded before the latest set is loaded for them.
                            m_selectedPatient.Refresh();
                            int formId = 0;
                            if (sForm.QFormRecord != null)
                            {
                                formId = sForm.QFormRecord.FormUniqueId;
                            }
                            else
                            {
                                MessageBox.Show("You must select a valid questionniare.", "Pelnero Dental Systems", MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning);
                                // Leaves the whole case after the warning, skipping the set
                                // creation below.
                                break;
                            }

                            ResponseSet rs;
                            // Provider and patient modes start from the respondent's latest set
                            // for this form; any other mode starts from a blank set with no
                            // respondent.
                            if (RespondentState == ERespondentState.ResponsesForProvider)
                            {
                                rs = ResponseSet.LoadLatestResponseSet(formId, m_selectedProvider);
                            }
                            else if (RespondentState == ERespondentState.ResponsesForPatient)
                            {
                                rs = ResponseSet.LoadLatestResponseSet(formId, m_selectedPatient, false);
                            }
                            else
                            {
                                rs = ResponseSet.CreateBlankResponseSet(formId, null);
                            }

                            // Whatever set was loaded is stamped with the current time and marked
                            // as not from the web, so it is saved as a new local entry.
                            rs.ResponseDate = DateTime.Now;
                            rs.IsWebResponse = false;

                            // Only a successful LaunchQForm refreshes the view and selects the new
                            // set by its id.
                            if (LaunchQForm(EQUsabilityMode.New, rs))
                            {
                                RefreshOurDialog(false);
                                SelectListViewItemByResponseSetId(rs.UniqueId);
                            }
                        }

                        // A form shown with ShowDialog is not disposed when it closes, so it is
                        // disposed here.
                        sForm.Dispose();
                    }
                    break;
                case "EditRespMenuItem":
                    if (Password.CheckRights(EPermission.PatQuestionnaireOpen, 1))
                    {
                        ResponseSet rs = GetCurrentResponseSet(true);
                        if (rs != null)
                        {
                            // The checks run in order and the first match wins: new patient, newer
                            // responses, signatures, then the old-date prompt.
                            if (rs.IsNewPatient)
                                NewPatientMessage();
                            else if (rs.HasNewerResponses)
                                MessageBox.Show("There are more current responses for this Questionnaire. " +
                                    "The responses cannot be edited.", "Questionnaires", MessageBoxButtons.OK,
                                    MessageBoxIcon.Information);
                            else if (rs.HasSignatures)
                                MessageBox.Show("The Questionnaire has been signed. " +
                                    "The responses cannot be edited.", "Questionnaires", MessageBoxButtons.OK,
                                    MessageBoxIcon.Information);
                            else if (rs.ResponseDate <= DateTime.Today.AddDays(-1.0) &&
                                MessageBox.Show("The Questionnaire responses are for a previous date.  Continue to edit?", "Questionnaires", MessageBoxButtons.YesNo,
                                    MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) ==
                                        DialogResult.No)
                            {
                                break;
                            }
                            else if (LaunchQForm(EQUsabilityMode.Edit, rs))
                            {
                                RefreshOurDialog(false);
                                SelectListViewItemByResponseSetId(rs.UniqueId);
                            }
                        }
                        else
                            MessageBox.Show("Please select a valid Questionnaire to edit.", "Questionnaires", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    break;
                case "MoveRespMenuItem":
                    if (Password.CheckRights(EPermission.PatQuestionnaireOpen, 1))
                    {
                        ResponseSet rs = GetCurrentResponseSet(false);
                        if (rs != null)
                        {
                            // Signed sets also need the edit right; without it the move stops with
                            // no message from this code.
                            if (rs.HasSignatures && !Password.CheckRights(EPermission.PatQuestionnareEdit, 1))
                            {
                                //Rights to move signed forms 
                                break;
                            }

                            // Patient and provider/staff sets move along separate paths; other
                            // respondent types do nothing.
                            if (rs.RespondentType == EQFormRespondentTypes.Patient)
                            {
                                if (
                                    MessageBox.Show(
                                        "If you continue, the selected responses for this Questionnaire will be moved from the current patient to another patient that you select.\n\nClick Yes to select a different patient for the selected responses.  The selected responses will no longer be associated with the patient that is currently selected for the Questionnaires module.  Any signatures will be deleted.\n\nOR\n\nClick No to return to the Questionnaires module without moving the responses.\n\nContinue?",
                                        "Move Responses",
                                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                                {
                                    // Both are passed by ref; the picker fills moveTo with the
                                    // chosen patient.
                                    bool filterNewPatient = false;
                                    Patient moveTo = null;

                                    SelectPatientForm.ReturnValueEnum ret = SelectPatientForm.Launch(this, ref moveTo, ref filterNewPatient, Password.GetLoggedUserId(),
                                                                                                     EPelneroModule.PatientQuestionnaire);

                                    if (ret == SelectPatientForm.ReturnValueEnum.SelectExist)
                                    {
                                        // Choosing the patient the set already belongs to is
                                        // refused with a message and nothing is saved.
                                        if (moveTo.PatientId == m_selectedPatient.PatientId)
                                        {
                                            MessageBox.Show("You have selected the patient the Responses are currently saved for.  " +
                                                "The responses have not been moved.\r\n\r\nPlease select a different patient " +
                                                "in order to move responses.", "Move Responses for Questionnaire", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                        }
                                        else
                                        {
                                            // Moving clears signatures, as the prompt warns, and
                                            // resets the patient-info-updated flag so it does not
                                            // carry over to the new patient.
                                            rs.ClearSignatures();
                                            rs.PatientId = moveTo.PatientId;
                                            rs.PatientInfoHasUpdated = false;
                                            rs.IsNewPatient = false;
                                            rs.SaveResponseSetRecord(false, null);

                                            // The id is kept so the moved set can be reselected
                                            // after the view is rebuilt.
                                            int keepKey = rs.UniqueId;

                                            // In patient mode the module switches to the target
                                            // patient so the moved set stays visible; in other
                                            // modes only the dialog is refreshed.
                                            if (RespondentState == ERespondentState.ResponsesForPatient)
                                            {
                                                m_selectedPatient.Select(moveTo.PatientId);
                                                if (m_selectedPatient.IsValid)
                                                {
                                                    SetupPatientView();
                                                }

                                                SelectResponseSet(keepKey);
                                            }
                                            else
                                            {
                                                RefreshOurDialog(false);
                                                SelectResponseSet(keepKey);
                                            }
                                        }
                                    }
                                    else
                                        MessageBox.Show("You must select an existing patient to move responses.", "Pelnero Dental Systems", MessageBoxButtons.OK);
                                }
                            }
                            else if (rs.RespondentType == EQFormRespondentTypes.Provider_Staff)
                            {
                                if (
                                    MessageBox.Show(
                                        "If you continue, the selected responses for this Questionnaire will be moved from the current provider or staff member to another provider or staff member that you select.\n\nClick Yes to select a different provider or staff member for the selected responses.  The selected responses will no longer be associated with the provider or staff member that is currently selected for the Questionnaires module.  Any signatures will be deleted.\n\nOR\n\nClick No to return to the Questionnaires module without moving the responses.\n\nContinue?",
                                        "Move Responses",
                                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                                {
                                    // A cancelled provider picker returns null and nothing is
                                    // changed.
                                    IProviderControlData moveTo =
                                        SelectProviderStaffForm.LaunchReturnProvider(EUserFilter.PrimarySecondaryStaff, false, null, false);

                                    if (moveTo != null)
                                    {
                                        // Same reset as the patient move: signatures cleared,
                                        // provider reassigned, patient-info flag reset, then
                                        // saved.
                                        rs.ClearSignatures();
                                        rs.ProviderId = moveTo.ProviderId;
                                        rs.PatientInfoHasUpdated = false;
                                        rs.SaveResponseSetRecord(false, null);

                                        int keepKey = rs.UniqueId;

                                        // In provider mode the target provider is selected and
                                        // RespondentState is reassigned its current value instead
                                        // of calling RefreshOurDialog; other modes refresh the
                                        // dialog.
                                        if (RespondentState == ERespondentState.ResponsesForProvider)
                                        {
                                            m_selectedProvider.Select(RallatoSysCache.Users.FindById(moveTo.ProviderId));
                                            RespondentState = ERespondentState.ResponsesForProvider;
                                        }
                                        else
                                            RefreshOurDialog(false);
                                        SelectResponseSet(keepKey);
                                    }
                                }
                            }
                        }
                        else
                            MessageBox.Show("Please select a valid Questionnaire to move.", "Questionnaires", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    break;
                case "DelRespMenuItem":
                    if (Password.CheckRights(EPermission.PatQuestionnaireOpen, 1))
                    {
                        // The questionnaire pane is redrawn after deletion, whatever
                        // DeleteResponses did.
                        DeleteResponses();
                        ShowQuestionnaire(false);
                    }
                    break;
                case "QuestSigMenuItem":
                    if (Password.CheckRights(EPermission.PatQuestionnaireOpen, 1))
                    {
                        ResponseSet sigResponseSet = GetCurrentResponseSet(false);
                        // New-patient sets cannot be signed; a null set still goes on to the
                        // signature dialog.
                        if (sigResponseSet != null && sigResponseSet.IsNewPatient)
                        {
                            NewPatientMessage();
                        }
                        else
                        {
                            LaunchESignatureDialog();
                        }
                    }
                    break;
                case "ListAllMenuItem":
                    // The checked state of the state button picks the grid mode: checked lists
                    // every set, unchecked only the most recent.
                    if (((StateButtonTool)QuestionnaireTbManager.Tools["ListAllMenuItem"]).Checked)
                        ViewGridState = EViewState.All;
                    else
                        ViewGridState = EViewState.MostRecentOnly;
                    break;
                case "ViewModeMenuItem":
                    LaunchQCompareForm();
                    break;
                case "ViewQMenuItem":
                    // Showing the pane reloads the questionnaire into it; hiding it both collapses
                    // and hides Panel2 without reloading.
                    if (((StateButtonTool)QuestionnaireTbManager.Tools["ViewQMenuItem"]).Checked)
                    {
                        splitContainer1.Panel2Collapsed = false;
                        splitContainer1.Panel2.Show();
                        ShowQuestionnaire(false);
                    }
                    else
                    {
                        splitContainer1.Panel2Collapsed = true;
                        splitContainer1.Panel2.Hide();
                    }
                    break;
                case "ClearMenuItem":
                    DoClearAll();
                    break;
                case "ExitMenuItem":
                    Close();
                    break;

                #endregion Questionnaire menu

                #region View menu

                case "QuestionnaireSetupMenuItem":
                    // After setup closes, the view is rebuilt, except in manage-new-responses
                    // mode.
                    QSetupForm.Launch(Password.GetLoggedUserId(), m_HTTPManager);

                    if (RespondentState != ERespondentState.ManageNewResponses)
                    {
                        // The current set is captured before RefreshOurDialog(true) so it can be
                        // reselected: a saved set by its id, an unsaved one (UniqueId 0) by its
                        // form id.
                        ResponseSet rs = GetCurrentResponseSet(false);
                        RefreshOurDialog(true);
                        if (rs != null)
                        {
                            if (rs.UniqueId != 0)
                                SelectListViewItemByResponseSetId(rs.UniqueId);
                            else
                                SelectListViewItemByFormId(rs.QuestionnaireUniqueId);
                        }
                    }
                    break;
                case "RallatoModulesToolbarMenuItem":
                    // Toolbar visibility follows the checked state of the clicked tool, which must
                    // be a StateButtonTool or the cast throws.
                    QuestionnaireTbManager.Toolbars["MainModules"].Visible = ((StateButtonTool)e.Tool).Checked;
                    break;
                case "PatInfoToolbarMenuItem":
                    QuestionnaireTbManager.Toolbars["Patient Info"].Visible = ((StateButtonTool)e.Tool).Checked;
                    break;
                case "QuestModuleToolbarMenuItem":
                    QuestionnaireTbManager.Toolbars["Questionnaire"].Visible = ((StateButtonTool)e.Tool).Checked;
                    break;
                case "CustToolbarsMenuItem":
                    // Opens the toolbar manager's own customize dialog.
                    QuestionnaireTbManager.Customize();
                    break;

                #endregion View menu

                #region Help menu

                case "KnowledgebaseToolBarItem":
                    // The toolbar key and the menu key below open the same knowledge base URL.
                    RallatoLauncherFuncs.LaunchHelpURL(RallatoLauncherFuncs.EHelpURLType.knowbase);
                    break;
                case "ContentsMenuItem":
                    ContextSensitiveHelpController.OpenHelp(HelpTopic.Questionnaires);
                    break;
                case "KnowledgebaseMenuItem":
                    RallatoLauncherFuncs.LaunchHelpURL(RallatoLauncherFuncs.EHelpURLType.knowbase);
                    break;
                case "ChatWithSupportMenuItem":
                    // A feature flag decides between the chat launcher and the online-support URL.
                    if (FeatuerFlipperHelper.FeatureFlipperHelper.IsFeatureEnabled("PelneroChatAvailable"))
                    {
                        RallatoLauncherFuncs.LaunchPelneroApp("CXOneChatBot.exe", "00000000-0000-0000-0000-000000000000 HelpMenu PatientQuestionnaire");
                    }
                    else
                    {
                        RallatoLauncherFuncs.LaunchHelpURL(RallatoLauncherFuncs.EHelpURLType.onlineSupport);
                    }
                    break;
                case "EnhancementRequestMenuItem":
                    RallatoLauncherFuncs.LaunchHelpURL(RallatoLauncherFuncs.EHelpURLType.enhanceRequest);
                    break;
                // This key contains a space, unlike the other keys.
                case "Remote Assistance":
                    RallatoLauncherFuncs.LaunchHelpURL(RallatoLauncherFuncs.EHelpURLType.remoteAssist);
                    break;
                case "AboutMenuItem":
                    HelpAboutForm.Launch(this);
                    break;

                    #endregion Help menu
            }
        }

        #endregion
    }
}
