/*
 * Handles the document center form's toolbar and menu clicks by dispatching on each tool's key
 * string, and keeps the enabled and checked states of related tools in step with the current
 * selection and filter. One ToolClick handler first checks whether the patient held by the shared
 * filter is still valid. It then routes to document actions (export, send, sign, delete), filter
 * mode changes, preview pane toggles, setup dialogs, help links and launches of other modules. The
 * filter (_filter), the document tree and the viewer control are the shared state the branches
 * read or change. Helper methods set tool Enabled flags from the selected attachments, while
 * KeepChecked and the Modify Image branch detach the handler before changing a tool's checked
 * state so the change does not re-enter it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

using FeatuerFlipperHelper;

using DocumentCenter.Controls;
using DocumentCenter.UI;

using Rallato.Common;
using Rallato.Common.Documents;
using Rallato.Document.CommonUtils;
using Rallato.Document.CommonUtils.Import;
using Rallato.Document.CommonUtils.Export;
using Rallato.Document.CommonUtils.HelperForms;
using Rallato.Document.CommonUtils.Unpacker;
using Rallato.Document.CommonUtils.HelperForms.SetupForms;
using Rallato.Document.CommonUtils.Controls;
using Rallato.Document.Viewer;
using Rallato.POAssist;
using Rallato.POAssist.Documents;
using Rallato.Shared.Forms;
using Rallato.SettingsEngine;
using Rallato.Shared.Nondb;
using Rallato.Shared.Legacy;

using Rx;

namespace DocumentCenter
{
    public partial class DocCtrForm : Form, Rallato.SettingsEngine.ISettingEngineAware
    {
        #region Toolbar Events

        /// <summary>
        /// Tool keys are matched as exact strings and the switch has no default case. A tool whose
        /// key is renamed in the designer without updating its case label therefore does nothing
        /// when clicked.
        /// </summary>
        private void ToolbarManager_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
        {
            // An exception thrown by any branch is written to the console and swallowed. The form
            // stays open and the user sees no message.
            try
            {
                // This guard runs before every tool. When the default entity is a Patient marked
                // NotValidPatient, only Select Patient, Refresh and Exit go through; any other
                // tool shows a warning and closes the form.
                if (_filter.DefaultEntity is Patient)
                {
                    if ((_filter.DefaultEntity as Patient).IsStillValidPatient == Patient.EPatientValidStatus.NotValidPatient)
                    {
                        if ((e.Tool.Key != "Select Patient...") && (e.Tool.Key != "Refresh") && (e.Tool.Key != "Exit"))
                        {
                            MessageBox.Show("The current patient information is no longer valid. The patient or family may have been deleted at another workstation.\n\nThe patient will be cleared and the module may be closed.", "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                            // Returning straight after Close keeps the switch below from acting on
                            // the invalid patient.
                            this.Close();

                            return;
                        }
                    }
                }

                switch (e.Tool.Key)
                {
                    #region File Toolbar

                    case "Refresh":
                        // After the filter re-queries, the output buttons and the Document(s)
                        // print item are reset from the tree's current selection.
                        _filter.Refresh();

                        // With one or more selected attachments, EnableOutputButtons(true) decides
                        // Delete, Send and Export per attachment. With none, all of them are
                        // disabled, along with printing Document(s).
                        if (this.documentTreeControl1.SelectedDocumentAttachments.Count > 0)
                        {
                            EnableOutputButtons(true);
                            (this.ultraToolbarsManager1.Tools["Document(s)..."] as Infragistics.Win.UltraWinToolbars.ButtonTool).SharedProps.Enabled = true;
                        }
                        else
                        {
                            EnableOutputButtons(false);
                            (this.ultraToolbarsManager1.Tools["Document(s)..."] as Infragistics.Win.UltraWinToolbars.ButtonTool).SharedProps.Enabled = false;
                        }
                        break;
                    case "Send Document(s)":
                        // Sending ends without any message when the filter's default entity is not
                        // valid.
                        if (!_filter.DefaultEntity.IsValid)
                        {
                            break;
                        }

                        // The emailer receives the whole selection as it stands. Unlike Export, it
                        // is not checked for non-attachment nodes.
                        object[] selectedObjects = this.documentTreeControl1.SelectedObjects;
                        Emailer.SendDocument(this.Handle, selectedObjects);
                        break;
                    case "Export Document(s)":
                        List<DCDocumentAttachment> selectedAttachments = this.documentTreeControl1.SelectedDocumentAttachments;

                        // With no attachment selected, there is nothing to export and the branch
                        // ends quietly.
                        if (selectedAttachments.Count <= 0)
                        {
                            break;
                        }

                        // Every selected tree object must be an attachment. For example, 3
                        // selected objects of which 2 are attachments gives 2 != 3, so the export
                        // is refused with a message.
                        if (selectedAttachments.Count != this.documentTreeControl1.SelectedObjects.Length)
                        {
                            MessageBox.Show("All selected items need to be attachments in order to export", "Pelnero");
                            break;
                        }

                        // Attachments that fail CanBeExported are dropped without notice. If every
                        // one is dropped, an empty list still goes to the exporter.
                        List<DCDocument> toExport = new List<DCDocument>();

                        foreach (DCDocumentAttachment attachment in selectedAttachments)
                        {
                            if (attachment.CanBeExported)
                            {
                                toExport.Add(attachment.Document);
                            }
                        }

                        // Files go to the user's Personal folder. The preview-visible flag, the
                        // viewer's current page and the capture device's acquire path are passed
                        // along as well, and a false return shows an error.
                        if (!Exporter.CopyFilesToDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Personal), toExport,
                         !splitContainer1.Panel2Collapsed, this.documentViewControl1.CurrentPage, _acquisitionManager.FileWatchCaptureDevice.AcquirePath))
                        {
                            MessageBox.Show("There was an error exporting the document", "Pelnero Dental Systems");
                        }
                        break;
                    case "Unpack ALL Documents":
                        Unpacker.Unpack();
                        break;

                    case "Exit":
                        this.Close();
                        break;

                    #endregion

                    #region Edit Toolbar

                    case "Document Information...":
                        List<DCDocumentAttachment> selectedAttachments2 = this.documentTreeControl1.SelectedDocumentAttachments;

                        // Only exactly one selected attachment is acted on. Zero or several
                        // selected attachments make the click do nothing.
                        if (selectedAttachments2.Count != 1)
                        {
                            break;
                        }

                        DocumentInfoForm.Launch(selectedAttachments2[0], _filter.Manager);
                        break;
                    case "Modify Document Attachments...":
                        List<DCDocumentAttachment> selectedAttachments3 = this.documentTreeControl1.SelectedDocumentAttachments;
                        // Same single-selection rule as Document Information: the attachment's
                        // document is handed to the modify form only when exactly one is selected.
                        if (selectedAttachments3.Count != 1)
                        {
                            break;
                        }

                        ModifyAttachmentForm.Launch(selectedAttachments3[0].Document, _filter.Manager);
                        break;
                    case "Sign Document...":
                        List<DCDocumentAttachment> selectedAttachments5 = this.documentTreeControl1.SelectedDocumentAttachments;

                        if (selectedAttachments5.Count != 1)
                        {
                            break;
                        }

                        // SignForm opens only when all of these hold: the attachment is unsigned,
                        // it is attached to a Patient or Provider, its type matches the filter's
                        // default entity type, and the filter is in single unit or family mode.
                        if (!selectedAttachments5[0].IsSigned)
                        {
                            if ((selectedAttachments5[0].DocumentAttachmentKey.Type == EAttachmentEntityType.Patient) || (selectedAttachments5[0].DocumentAttachmentKey.Type == EAttachmentEntityType.Provider))
                            {
                                if (selectedAttachments5[0].DocumentAttachmentKey.Type == _filter.DefaultEntity.AttachmentKey.Type)
                                {
                                    if ((_filter.Mode == EFilterMode.BySingleUnit) || (_filter.Mode == EFilterMode.ByFamily))
                                    {
                                        SignForm.Launch(selectedAttachments5[0]);
                                        break;
                                    }
                                }
                            }
                        }


                        // Reached when any signing condition fails, including an already signed
                        // attachment. A locked document then shows its signatures; an unlocked one
                        // does nothing.
                        if (selectedAttachments5[0].Document.IsLocked)
                        {
                            ViewSignaturesForm.Launch(selectedAttachments5[0].Document);
                        }
                        break;
                    case "Modify Image":
                        // The state button has already toggled when the click arrives. Checking it
                        // asks for edit mode, which is granted only if the user holds the
                        // DocCenterEditInfo permission.
                        if ((e.Tool as Infragistics.Win.UltraWinToolbars.StateButtonTool).Checked)
                        {
                            if (Password.CheckRights(Rallato.Common.Security.EPermission.DocCenterEditInfo))
                                this.documentViewControl1.EditModeEnabled = true;
                        }
                        else
                        {
                            this.documentViewControl1.EditModeEnabled = false;
                        }


                        // The handler is detached while the button is forced to match the viewer's
                        // real edit mode, so a refused permission leaves it unchecked. Reattaching
                        // afterwards keeps that Checked assignment from re-entering this handler.
                        ultraToolbarsManager1.ToolClick -= new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(ToolbarManager_ToolClick);
                        (e.Tool as Infragistics.Win.UltraWinToolbars.StateButtonTool).Checked = this.documentViewControl1.EditModeEnabled;
                        ultraToolbarsManager1.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(ToolbarManager_ToolClick);

                        break;


                    case "Delete Selected Document(s)":
                        // The note box is emptied before deletion so it does not keep showing the
                        // note of a document that was just removed.
                        this.documentNoteBox.Text = string.Empty;

                        this.documentTreeControl1.DeleteDocuments();
                        break;

                    #endregion

                    #region Options/View Toolbar

                    case "Expand List":
                        // ExpandAll and ColapseAll only change how the tree nodes are displayed;
                        // the filter is left as it is.
                        this.documentTreeControl1.ExpandAll();
                        break;

                    case "Collapse List":
                        this.documentTreeControl1.ColapseAll();
                        break;

                    case "Family":
                        // Family, All and View Single Unit behave as a group. KeepChecked
                        // re-checks the clicked tool if the click unchecked it, so clicking the
                        // active mode leaves it checked.
                        KeepChecked(e.Tool.Key);

                        // Family mode only applies when the filter lists patients. For other
                        // entity types the button ends up checked but the mode does not change.
                        if (_filter.FilterType == EAttachmentEntityType.Patient)
                        {
                            _filter.Mode = EFilterMode.ByFamily;
                        }
                        break;

                    case "All":
                        KeepChecked(e.Tool.Key);

                        // If the range dialog is accepted, the mode becomes ByRange and the status
                        // bar is refreshed. If it is cancelled, the check moves back to the tool
                        // for the current mode; for example, cancelling from Family mode re-checks
                        // Family.
                        if (RangeSetupForm.Launch(_filter))
                        {
                            _filter.Mode = EFilterMode.ByRange;

                            ultraStatusBar1.Text = GetStatusString();
                        }
                        else
                        {
                            switch (_filter.Mode)
                            {
                                case EFilterMode.ByRange:
                                    KeepChecked("All");
                                    break;

                                case EFilterMode.ByFamily:
                                    KeepChecked("Family");
                                    break;

                                case EFilterMode.BySingleUnit:
                                    KeepChecked("View Single Unit");
                                    break;

                            }
                        }
                        break;

                    case "View Single Unit":
                        KeepChecked(e.Tool.Key);

                        // Events are suspended across both assignments so listeners are not
                        // notified between them. ResumeEvents still runs after a failure, because
                        // the catch swallows the exception.
                        _filter.SuspendEvents();
                        try
                        {
                            // The tree's active entity, if there is one, becomes the single unit
                            // shown. Otherwise the current default entity is kept.
                            if (this.documentTreeControl1.ActiveEntity != null)
                            {
                                _filter.DefaultEntity = this.documentTreeControl1.ActiveEntity;
                            }
                            _filter.Mode = EFilterMode.BySingleUnit;
                        }
                        catch
                        {
                            Console.WriteLine("Problem changing Entities");
                        }
                        _filter.ResumeEvents();

                        // The print document list item depends on the mode, so it is re-evaluated
                        // after the switch.
                        EnablePrintDocumentListMenuItem();
                        break;

                    case "Filters":
                        FilterSetupForm.Launch(_filter);

                        // The status bar text is rebuilt after the filter dialog closes, whether
                        // or not any filter was changed.
                        ultraStatusBar1.Text = GetStatusString();
                        break;


                    case "Show Preview":
                        // Checked reflects the state after the click, so an unchecked button
                        // collapses the preview. Thumbnails can only be toggled while the preview
                        // is shown.
                        CollapseExpandPreviewPane(!((e.Tool as Infragistics.Win.UltraWinToolbars.StateButtonTool).Checked));

                        (this.ultraToolbarsManager1.Tools["Show Thumbnails in Preview"]).SharedProps.Enabled = (e.Tool as Infragistics.Win.UltraWinToolbars.StateButtonTool).Checked;

                        break;
                    case "Show Thumbnails in Preview":
                        // The viewer's pages bar simply follows the button's new checked state.
                        this.documentViewControl1.ShowPagesBar = (e.Tool as Infragistics.Win.UltraWinToolbars.StateButtonTool).Checked;
                        break;

                    #endregion

                    #region Patient/Provider Toolbar

                    case "Select Patient...":
                        // Select Patient runs the same flow as By Patient, then passes the new
                        // patient to any open patient picture module.
                        ClickByEntity(true, EAttachmentEntityType.Patient, "By Patient...");
                        UpdatePatientPicture();
                        break;

                    case "By Patient...":
                        ClickByEntity(true, EAttachmentEntityType.Patient, e.Tool.Key);
                        break;
                    // Each By... item passes its own entity type and tool key. Only the patient
                    // items pass true as the first argument.
                    case "By Provider":
                        ClickByEntity(false, EAttachmentEntityType.Provider, e.Tool.Key);
                        break;
                    case "By Employer":
                        ClickByEntity(false, EAttachmentEntityType.Employer, e.Tool.Key);
                        break;
                    case "By Referred To...":
                        ClickByEntity(false, EAttachmentEntityType.ToReferral, e.Tool.Key);
                        break;
                    case "By Referred By":
                        ClickByEntity(false, EAttachmentEntityType.ByReferral, e.Tool.Key);
                        break;
                    case "By Dental Insurance...":
                        ClickByEntity(false, EAttachmentEntityType.DentalCarrier, e.Tool.Key);
                        break;
                    case "By Medical Insurance":
                        ClickByEntity(false, EAttachmentEntityType.MedicalCarrier, e.Tool.Key);
                        break;

                    #endregion

                    #region Setup Toolbar

                    case "Pelnero Modules":
                        // Each item toggles a toolbar's visibility. The Document, Acquiretoolbar
                        // and Viewtoolbar keys map to toolbars with different names, so a tool key
                        // and its toolbar name must be changed together.
                        this.ultraToolbarsManager1.Toolbars["Pelnero Modules"].Visible = !this.ultraToolbarsManager1.Toolbars["Pelnero Modules"].Visible;
                        break;
                    case "Patient Information":
                        this.ultraToolbarsManager1.Toolbars["Patient Information"].Visible = !this.ultraToolbarsManager1.Toolbars["Patient Information"].Visible;
                        break;
                    case "Document":
                        this.ultraToolbarsManager1.Toolbars["DocumentsToolbar"].Visible = !this.ultraToolbarsManager1.Toolbars["DocumentsToolbar"].Visible;
                        break;
                    case "Acquiretoolbar":
                        this.ultraToolbarsManager1.Toolbars["AcquireToolbar"].Visible = !this.ultraToolbarsManager1.Toolbars["AcquireToolbar"].Visible;
                        break;
                    case "Viewtoolbar":
                        this.ultraToolbarsManager1.Toolbars["ViewToolbar"].Visible = !this.ultraToolbarsManager1.Toolbars["ViewToolbar"].Visible;
                        break;

                    case "Customize Toolbars...":
                        ultraToolbarsManager1.Customize();
                        break;

                    case "Acquisition Method Defaults...":
                        // The acquisition manager is passed with null for both other arguments.
                        DeviceDefaultSetupForm.Launch(null, _acquisitionManager,null);
                        break;

                    case "Printer...":
                        SetupPrinterForm.Launch();
                        break;

                    case "Document Center Display":
                        SetupDisplayForm.Launch();
                        break;

                    case "Document Types...":
                        DocCenterTypesSetup.Launch(_filter.Manager);
                        break;

                    case "Automantic Claim Attachment Settings...":
                        ClaimAttachmentSettingsForm.Launch(_filter.Manager);
                        break;


                    case "Document Center Preferences...":
                        PreferencesForm.Launch();
                        break;

                    #endregion

                    #region Help Toolbar

                    case "Support Knowledgebase...":

                        RallatoLauncherFuncs.LaunchHelpURL(RallatoLauncherFuncs.EHelpURLType.knowbase);
                        break;
                    case "Contents":
                        Rallato.Common.Helpers.ContextSensitiveHelpController.OpenHelp(Rallato.Common.Helpers.HelpTopic.Contents);

                        break;
					case "ChatWithSupportMenuItem":
                        // A feature flag decides between launching the external chat application
                        // and opening the remoteAssist help URL.
                        bool isFreaturEnabled = FeatuerFlipperHelper.FeatureFlipperHelper.IsFeatureEnabled("PelneroChatAvailable");
                        if (isFreaturEnabled == true)
                        {
                            RallatoLauncherFuncs.LaunchPelneroApp("CXOneChatBot.exe", "YOUR_CHAT_APP_ID HelpMenu DocumentCenter");
                        }
                        else
                        {
                            RallatoLauncherFuncs.LaunchHelpURL(RallatoLauncherFuncs.EHelpURLType.remoteAssist);
                        }
                        break;
                    case "Remote Assistance...":
                        // This item opens the onlineSupport URL type. The remoteAssist type is
                        // reached only from the chat item when its flag is off.
                        RallatoLauncherFuncs.LaunchHelpURL(RallatoLauncherFuncs.EHelpURLType.onlineSupport);
                        break;
                    case "Enhancement Request...":
                        RallatoLauncherFuncs.LaunchHelpURL(RallatoLauncherFuncs.EHelpURLType.enhanceRequest);
                        break;
                    case "About Pelnero":
                        HelpAboutForm.Launch(this);
                        break;

                    #endregion

                    #region Main Popup

                    case "Document(s)...":
                        // Prints the tree's selected attachments, with the filter passed along
                        // with them.
                        Printer.PrintSelectedDocuments(_filter, this.documentTreeControl1.SelectedDocumentAttachments);
                        break;

                    case "Document Center List...":
                        this.documentTreeControl1.PrintTree();
                        break;

                    case "List Items without Attachments":
                        // Whether entities without attachments are listed follows the button's
                        // checked state.
                        this.documentTreeControl1.ShowEmptyEntities = (e.Tool as Infragistics.Win.UltraWinToolbars.StateButtonTool).Checked;
                        break;

                    case "Medical Alerts":

                        // For a patient filter, the medical alerts dialog opens for the default
                        // entity's foreign key. A true return reloads the patient and resets the
                        // alert icons. Any other filter type switches to the health history module
                        // instead.
                        if (_filter.FilterType == EAttachmentEntityType.Patient)
                        {
                            if (LegacyFuncs.DisplayMedAlerts(this.Handle, _filter.DefaultEntity.AttachmentKey.ForiegnKey))
                            {
                                (_filter.DefaultEntity as Patient).Refresh();
                                ResetMedicalAlertIcons(_filter.DefaultEntity as Patient);
                            }
                        }
                        else
                        {
                            SwitchToModule("HealthHistory.exe");
                        }
                        break;

                    case "Patient Alerts":
                        if (_filter.FilterType == EAttachmentEntityType.Patient)
                        {
                            LegacyFuncs.SetupPatientAlert(this.Handle, _filter.DefaultEntity.AttachmentKey.ForiegnKey);
                        }
                        break;

                    case "PatientPicture":

                        // Launches tied to a patient only run when SinglePatientSelected holds.
                        // The argument is the switch constant directly followed by the patient id,
                        // with no space between them.
                        if (SinglePatientSelected)
                        {
                            string argList = string.Format("{0}{1}", PATID_CMD_LINE_ARG_SWITCH, (_filter.DefaultEntity as Patient).PatientId);


                            RallatoLauncherFuncs.LaunchPelneroApp(((Rallato.Common.EPelneroModule.PatientPicture)).GetApplicationString(), argList);
                        }
                        break;

                    case "PatientReferral":
                        if (SinglePatientSelected)
                        {
                            ReferralFuncs.LaunchPatientNameReferralDlg((_filter.DefaultEntity as Patient).PatientId);
                            (_filter.DefaultEntity as Patient).Kludge_RefreshPatientReferral();
                            ResetReferralIcons(_filter.DefaultEntity as Patient);
                        }
                        break;

                    case "MoreInfo":
                        LaunchMoreInfo();
                        break;

                    case "Chart":
                        SwitchToModule("Chart.exe");
                        break;

                    case "Family File":
                        SwitchToModule("FamFile.exe");
                        break;

                    case "Ledger":
                        SwitchToModule("Ledger.exe");
                        break;

                    case "Appointments":
                        SwitchToModule("apptbook.exe");
                        break;

                    case "Office Manager":
                        RallatoLauncherFuncs.LaunchPelneroApp("office.exe", "");
                        break;

                    case "SwitchToEDex":
                        // The id stays 0 unless the filter is in single unit mode on patients, so
                        // otherwise EDex is launched with 0.
                        int iPatID = 0;
                        if (_filter.Mode == EFilterMode.BySingleUnit)
                        {
                            if (_filter.FilterType == EAttachmentEntityType.Patient)
                            {
                                iPatID = _filter.DefaultEntity.AttachmentKey.ForiegnKey;
                            }
                        }

                        RallatoLauncherFuncs.LaunchPelneroAppWithPatient(EPelneroModule.EDex, iPatID);
                        break;

                    case "BridaTo":
                        SwitchToModule("BridaTo.exe");
                        break;

                    case "pelneRolink":
                        RallatoLauncherFuncs.LaunchPelneroLink();
                        break;

                    case "Quick Letters":

                        if (SinglePatientSelected)
                        {
                            SwitchToModule("query.exe");
                        }
                        break;

                    case "Quick Labels":

                        if (SinglePatientSelected)
                        {
                            LegacyFuncs.PrintQuickLabel(this.Handle, (_filter.DefaultEntity as Patient).PatientId, EPelneroModule.DocumentCenter);
                        }
                        break;

                    case "Continuing Care":
                        if (SinglePatientSelected)
                        {
                            // Continuing Care is given the guarantor id, not the patient id, when
                            // a single patient is selected, and 0 otherwise.
                            LegacyFuncs.CreateRecallDisplay(this.Handle, (_filter.DefaultEntity as Patient).GuarantorId);
                        }
                        else
                        {
                            LegacyFuncs.CreateRecallDisplay(this.Handle, 0);
                        }
                        break;

                    case "Send Messages":

                        if (_filter.FilterType == EAttachmentEntityType.Patient)
                        {
                            // For a patient filter, the recipient is taken first from the root
                            // entity of the first selected tree object, and then from the single
                            // selected patient. If neither yields a patient, nothing is sent.
                            Patient patient = null;

                            if (this.documentTreeControl1.SelectedObjects.Length != 0)
                            {
                                patient = (Patient)this.documentTreeControl1.GetRootEntityFromAttachment(this.documentTreeControl1.SelectedObjects[0]);
                            }
                            else if (SinglePatientSelected)
                            {
                                patient = _filter.DefaultEntity as Patient;
                            }

                            if (patient == null)
                            {
                                break;
                            }

                            Rallato.Shared.UIPOAssist.PatientSendEMail.SendPatientEMail(patient, EPelneroModule.DocumentCenter, false, 0);
                        }
                        else
                        {
                            // Outside a patient filter, the send dialog gets a newly constructed
                            // Patient rather than any selected entity.
                            Rallato.Shared.UIPOAssist.PatientSendEMail.SendPatientEMail(new Patient(), EPelneroModule.DocumentCenter, false, 0);
                        }
                        break;
                    case "Questionaires":
                        if (SinglePatientSelected)
                        {
                            string args = string.Format("{0}{1}", PATID_CMD_LINE_ARG_SWITCH, (_filter.DefaultEntity as Patient).PatientId);

                            // The questionnaire module is launched through LaunchPelneroFlagExit
                            // with a flag name, with or without the patient id argument.
                            LaunchPelneroFlagExit("Questionaire_Exited", "Questionnaire.exe", args);
                        }
                        else
                        {
                            LaunchPelneroFlagExit("Questionaire_Exited", "Questionnaire.exe", "");
                        }
                        break;

                    case "Prescriptions":
                        // Prescriptions need a single patient that is also valid. The Rx icons are
                        // reset after the view returns.
                        if (SinglePatientSelected && (_filter.DefaultEntity as Patient).IsValid)
                        {
                            Rallato.Rx.RxPatView.LaunchRxPatView((_filter.DefaultEntity as Patient).PatientId);
                            ResetRxIcons(_filter.DefaultEntity as Patient);
                        }
                        break;

                    case "Treatment Planner":
                        // The argument string is the switch and patient id, then " /CHND" with the
                        // form's window handle, then "/DATE0". For example, id 42 and handle 1234
                        // give the switch followed by "42 /CHND1234/DATE0".
                        string args2 = PATID_CMD_LINE_ARG_SWITCH + (_filter.DefaultEntity as Patient).PatientId.ToString() + " /CHND" + this.Handle.ToString() + "/DATE0";

                        RallatoLauncherFuncs.LaunchPelneroApp("TxPlanner.exe", args2);
                        break;

                    case "Office Journal":
                        // "/V=" plus the id is added only for a valid single patient. For example,
                        // id 42 gives "/K=DTXOJ/V=42".
                        string args3 = "/K=DTXOJ";

                        if (SinglePatientSelected)
                        {
                            if ((_filter.DefaultEntity as Patient).IsValid)
                            {
                                args3 += "/V=" + (_filter.DefaultEntity as Patient).PatientId.ToString();
                            }
                        }
                        RallatoLauncherFuncs.LaunchPelneroApp("Journal.exe", args3);
                        break;

                    case "Treatment Manager":
                        RallatoLauncherFuncs.LaunchPelneroApp("TPMan.exe", "/s");
                        break;

                    case "Lab Case Manager":
                        RallatoLauncherFuncs.LaunchPelneroApp("LabTrack.exe", "/s");
                        break;

                    #endregion
                }
            }
            catch (Exception err)
            {
                Console.WriteLine("Something unexpected happened :" + err.Message);
            }
        }

        /// <summary>
        /// Does nothing when the tool is already checked. Otherwise it checks the tool with
        /// InitializeChecked while the handler is detached, so no ToolClick re-enters
        /// ToolbarManager_ToolClick.
        /// </summary>
        private void KeepChecked(string toolname)
        {
            if (!(this.ultraToolbarsManager1.Tools[toolname] as Infragistics.Win.UltraWinToolbars.StateButtonTool).Checked)
            {
                ultraToolbarsManager1.ToolClick -= new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(ToolbarManager_ToolClick);
                (this.ultraToolbarsManager1.Tools[toolname] as Infragistics.Win.UltraWinToolbars.StateButtonTool).InitializeChecked(true);
                ultraToolbarsManager1.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(ToolbarManager_ToolClick);
            }


        }

        /// <summary>
        /// Nothing happens unless a process named PatPict is running and a single patient is
        /// selected. Selecting a patient therefore never starts the picture module on its own.
        /// </summary>
        private void UpdatePatientPicture()
        {
            // update any open PatientPicture modules with the new Patient ID
            if (System.Diagnostics.Process.GetProcessesByName("PatPict").Length > 0)
            {
                if (SinglePatientSelected)
                {
                    string argList = string.Format("{0}{1}", PATID_CMD_LINE_ARG_SWITCH, (_filter.DefaultEntity as Patient).PatientId);

                    RallatoLauncherFuncs.LaunchPelneroApp(((Rallato.Common.EPelneroModule.PatientPicture)).GetApplicationString(), argList);
                }
            }
        }

        /// <summary>
        /// Does nothing when the pane is already in the requested state. Collapsing clears the
        /// viewer's document. Expanding loads a document only when exactly one attachment is
        /// selected. Either change then recomputes Modify Image, which depends on the pane.
        /// </summary>
        private void CollapseExpandPreviewPane(bool collapse)
        {
            if (collapse != splitContainer1.Panel2Collapsed)
            {
                splitContainer1.Panel2Collapsed = collapse;

                if (collapse)
                {
                    this.documentViewControl1.Document = null;
                }
                else
                {
                    if (this.documentTreeControl1.SelectedDocumentAttachments.Count == 1)
                    {
                        this.documentViewControl1.Document = this.documentTreeControl1.SelectedDocumentAttachments[0].Document;
                    }
                }
                EnableModify();
            }
        }

        /// <summary>
        /// With enable true, Delete is on only if every selected attachment can be deleted, so an
        /// empty selection leaves Delete on. Send and Export are on if at least one attachment can
        /// be exported. For example, one deletable and exportable attachment plus one undeletable
        /// one gives Delete off and Send/Export on.
        /// </summary>
        private void EnableOutputButtons(bool enable)
        {
            bool enableExportAndSend = false;
            bool PrintMenuExportAndSend = false;

            if (enable)
            {
                bool enableDelete = true;

                foreach (DCDocumentAttachment att in this.documentTreeControl1.SelectedDocumentAttachments)
                {
                    if (!att.CanBeDeleted)
                    {
                        enableDelete = false;
                    }

                    if (att.CanBeExported)
                    {
                        enableExportAndSend = true;
                    }

                }

                (this.ultraToolbarsManager1.Tools["Delete Selected Document(s)"] as Infragistics.Win.UltraWinToolbars.ButtonTool).SharedProps.Enabled = enableDelete;

            }
            else
            {
                (this.ultraToolbarsManager1.Tools["Delete Selected Document(s)"] as Infragistics.Win.UltraWinToolbars.ButtonTool).SharedProps.Enabled = enable;
            }

            (this.ultraToolbarsManager1.Tools["Send Document(s)"] as Infragistics.Win.UltraWinToolbars.ButtonTool).SharedProps.Enabled = enableExportAndSend;
            (this.ultraToolbarsManager1.Tools["Export Document(s)"] as Infragistics.Win.UltraWinToolbars.ButtonTool).SharedProps.Enabled = enableExportAndSend;

            // The Document Center List print item depends only on the tree having nodes, whatever
            // the enable argument is.
            PrintMenuExportAndSend = (this.documentTreeControl1.NodeCount > 0);
            (this.ultraToolbarsManager1.Tools["Document Center List..."] as Infragistics.Win.UltraWinToolbars.ButtonTool).SharedProps.Enabled = PrintMenuExportAndSend;

        }

        /// <summary>
        /// Document Information and Modify Document Attachments are always enabled or disabled
        /// together.
        /// </summary>
        private void EnableEditMenu(bool enable)
        {
            (this.ultraToolbarsManager1.Tools["Document Information..."] as Infragistics.Win.UltraWinToolbars.ButtonTool).SharedProps.Enabled = enable;
            (this.ultraToolbarsManager1.Tools["Modify Document Attachments..."] as Infragistics.Win.UltraWinToolbars.ButtonTool).SharedProps.Enabled = enable;
        }

        /// <summary>
        /// Modify Image is on only while the preview pane is shown and exactly one selected
        /// attachment's document data can be edited.
        /// </summary>
        private void EnableModify()
        {
            bool enable = false;

            if (!splitContainer1.Panel2Collapsed)
            {
                List<DCDocumentAttachment> tagged = this.documentTreeControl1.SelectedDocumentAttachments;

                if ((tagged.Count == 1) && (tagged[0].Document.DocumentDataCanBeEdited))
                {
                    enable = true;
                }
            }

            (this.ultraToolbarsManager1.Tools["Modify Image"] as Infragistics.Win.UltraWinToolbars.ButtonTool).SharedProps.Enabled = enable;
        }

        private void EnableFamily(bool enable)
        {
            (this.ultraToolbarsManager1.Tools["Family"] as Infragistics.Win.UltraWinToolbars.StateButtonTool).SharedProps.Enabled = enable;

            // Disabling Family while the filter is in family mode checks View Single Unit. The
            // handler stays attached here, unlike in KeepChecked, so if setting Checked raises
            // ToolClick, the View Single Unit branch runs and changes the mode.
            if ((!enable) && (_filter.Mode == EFilterMode.ByFamily))
            {
                (this.ultraToolbarsManager1.Tools["View Single Unit"] as Infragistics.Win.UltraWinToolbars.StateButtonTool).Checked = true;
            }
        }

        #endregion

    }
}
