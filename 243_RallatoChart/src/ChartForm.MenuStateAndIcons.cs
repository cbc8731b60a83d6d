/*
 * Keeps the chart form's toolbar in step with the selected patient and the imaging state, and
 * launches or closes companion programs. SetPatientRelatedMenuItemState enables or disables menu
 * tools and calls SetImageRelatedMenuItemState, which also refreshes the image-pane icon.
 * SetPatientRelatedMenuIcons splits the patient's icon-status bit mask into one flag per tool and
 * passes each to a Reset method that swaps in one of two images. Programs started through
 * LaunchPelneroFlagExit report their exit back to the form, and the matching handler re-reads that
 * mask to refresh one icon. OpenNotations picks the notation display from three toggle buttons,
 * and only in the Windows engine mode.
 */
using Pelnero.Common.Helpers;
using System;
using System.Data;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinDock;

using Rallato.Shared;
using Rallato.SettingsEngine;
using Rallato.SettingsEngine.Layouts;
using Rallato.SettingsEngine.Events;

using Rallato.Shared.Nondb;
using Rallato.Shared.Interfaces;
using Rallato.Shared.Forms;
using Rallato.Shared.Legacy;
using Rallato.Shared.Features;

using Rallato.Controls;
using Rallato.Controls.Chart;
using Rallato.Controls.Chart.Events;

using Rallato.Common;
using Rallato.Common.Forms;
using Rallato.Common.Converters;
using Rallato.Common.DataSource;
using Rallato.Common.DataSource.Json;
using Rallato.Common.DataSource.Json.DistributedService.Chart.Base;

using Rallato.Controls.Tx;
using Rallato.Controls.ProgressNotes.Base;

using Rallato.POAssist;

namespace Rallato.Chart
{
    public partial class ChartForm : Form, ILayoutMananger, ISettingEngineAware, I3rdPartyPluggable
    {
        #region Private and Internal Methods

        private void OpenNotations(StateButtonTool sbEdit, StateButtonTool sbView, StateButtonTool sbAlways)
        {
            // Any open notation view is closed first, so each call starts from the same state
            // before a mode is chosen.
            this.CloseNotations();

            // In any other engine mode the method only closes the notations and shows nothing.
            if (m_chartingEngineMode == EEngineFlavor.eRallatoWindowsEngine)
            {
                // The buttons are checked in a fixed priority: edit, then view, then always. For
                // example, with edit and view both checked, only the edit branch runs.
                if (sbEdit != null && sbEdit.Checked)
                {
                    // Editing notations turns off tooth selection and clears any teeth already
                    // picked on the chart control.
                    _chartingEngineManager.AllowToothSelection(false);
                    _chartingEngineManager.ClearControlToothSelections();
                    //Toggling the Notations off Calls the chart. resetting the members that 
                    //were changed
                    CachedProcCodes = new string[0];

                    // Once its mode is active, the toggled button shows only its image in the
                    // menu.
                    sbEdit.MenuDisplayStyle = StateButtonMenuDisplayStyle.DisplayToolImage;
                    this.DisplayNotationsToolbar();

                }
                else if (sbView != null && sbView.Checked)
                {
                    // The view-only and always modes allow tooth selection, unlike edit.
                    _chartingEngineManager.AllowToothSelection(true);
                    sbView.MenuDisplayStyle = StateButtonMenuDisplayStyle.DisplayToolImage;
                    this.DisplayNotationsOnly();
                }
                else if (sbAlways != null && sbAlways.Checked && sbEdit != null && !sbEdit.Checked)
                {
                    // The always mode shows notations only when a notation record loads for the
                    // selected patient. If the load fails, nothing is displayed, apart from the
                    // CloseNotations call above.
                    PORep.Notation.ChartNotationRecord theNotations = new Rallato.PORep.Notation.ChartNotationRecord();

                    if (theNotations.Load<Rallato.PORep.Notation.ChartNotationRecord>(m_selectedPatient.PatientId))
                    {
                        _chartingEngineManager.AllowToothSelection(true);
                        sbAlways.MenuDisplayStyle = StateButtonMenuDisplayStyle.DisplayToolImage;

                        this.DisplayNotationsOnly();
                    }
                }	
            }
        }

        /// <summary>
        /// Reads the local machine registry to test for an installation.
        /// </summary>
        private bool IsGuruRegInstalled()
        {
            // The result is true only when the key exists and holds a MajorVersion value. A
            // missing key or a missing value both give false.
            bool bInstalled = false;

            // Check the registry for install
            Microsoft.Win32.RegistryKey guruKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\DradaVia, Inc.\Guru");
            if (guruKey == null)
            {
                bInstalled = false;
            }
            else if (guruKey.GetValue("MajorVersion") == null)
            {
                bInstalled = false;
            }
            else
            {
                bInstalled = true;
            }
            return bInstalled;
        }

        /// <summary>
        /// Starts the external program through GuruInterface and, when a patient is selected, sends
        /// that patient's name, id and a temp folder under the exe path.
        /// </summary>
        private void LaunchGuruWithSelectedPatient()
        {
            // The data object is built before the try, so it exists even when the library is
            // missing.
            Guru.GuruInterface.MVPatientData patData = new Guru.GuruInterface.MVPatientData();

            try
            {
                // A missing Guru.dll in the exe folder shows the same install prompt as a failed
                // install check.
                if (System.IO.File.Exists(RegFuncs.GetPelneroExePath() + "Guru.dll"))
                {
                    // MVIsInstalled must return exactly 1; any other value shows the install
                    // prompt.
                    if (Guru.GuruInterface.MVIsInstalled() != 1)
                    {
                        RallatoMessageBox.Show("Please install Guru", Rallato.Chart.Properties.Resources.PelneroDentalSystems, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else
                    {
                        // A return of 0 from MVStart is taken as success. Patient data is sent
                        // only then, and only for a patient id above zero.
                        if (Guru.GuruInterface.MVStart(System.IntPtr.Zero, null, 0) == 0)
                        {
                            if (m_selectedPatient != null && m_selectedPatient.PatientId > 0)
                            {
                                patData.LastName = m_selectedPatient.LastName;
                                patData.FirstName = m_selectedPatient.FirstName;
                                patData.MiddleName = m_selectedPatient.MiddleName;
                                patData.ID = m_selectedPatient.PatientId.ToString();
                                // The directory path always ends in a backslash.
                                patData.Directory = RegFuncs.GetPelneroExePath() + @"Show\Temp\PATED\";

                                Guru.GuruInterface.MVSendPatient(patData);

                            }
                        }
                        // MVRestore runs after a start attempt whether MVStart returned 0 or not.
                        Guru.GuruInterface.MVRestore();
                    }
                }
                else
                {
                    RallatoMessageBox.Show("Please install Guru", Rallato.Chart.Properties.Resources.PelneroDentalSystems,MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception ex)
            {
                // Every exception ends in the same install prompt. The message is also written to
                // the console.
                Console.WriteLine("Error guru is not installed: " + ex.Message);
                RallatoMessageBox.Show("Please install Guru", Rallato.Chart.Properties.Resources.PelneroDentalSystems,MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Sets the enabled state of the imaging tools from the imaging flags, the patient's
        /// validity, the selected image count and the selected teeth.
        /// </summary>
        private void SetImageRelatedMenuItemState()
        {
            // Imaging counts as ready when either flag is set: the service reports the image as
            // uninitialized, or the form reports it as initialized.
            bool imagingReady = Img.Image.RallatoImage.Service.ImageIsUninitialized || this.ImageIsInitialized;

            // Patient-specific image tools need both ready imaging and a valid selected patient.
            // Window, pane and setup tools need ready imaging alone.
            bool enableImageMenu = (imagingReady) && m_selectedPatient.IsValid;
            bool moreThanZeroImagesSelected = m_ImagesSelected > 0;
            bool atLeastOneTeethSelected = SelectedTeeth.Length > 0;

            // Icons are refreshed before the enabled states are set.
            this.SetImageRelatedMenuIcons();
            ToolbarsManager.Tools[VIEW_IMAGE_WINDOW_MENU_ITEM_KEY].SharedProps.Enabled = imagingReady;
            ToolbarsManager.Tools["ImageSubMenu"].SharedProps.Enabled = enableImageMenu;
            ToolbarsManager.Tools["ImageAquireIntraoralMenuItem"].SharedProps.Enabled = enableImageMenu;
            ToolbarsManager.Tools["ImageAquireXrayBySensorMenuItem"].SharedProps.Enabled = enableImageMenu;
            ToolbarsManager.Tools["ImageAquireXrayByScannerMenuItem"].SharedProps.Enabled = enableImageMenu;
            ToolbarsManager.Tools["ImageViewBySelectTeethMenuItem"].SharedProps.Enabled = enableImageMenu;
            // Assigning teeth to images needs all three conditions. For example, a valid patient
            // with 2 images selected but no teeth selected leaves this item disabled.
            ToolbarsManager.Tools["ImageAssignTeethToImagesMenuItem"].SharedProps.Enabled = enableImageMenu & atLeastOneTeethSelected & moreThanZeroImagesSelected;
            ToolbarsManager.Tools["ImageToggleImagePaneMenuItem"].SharedProps.Enabled = imagingReady;
            ToolbarsManager.Tools["ImageSwitchToSubMenuItem"].SharedProps.Enabled = enableImageMenu;
            ToolbarsManager.Tools["ImageSwitchEasyIntraoralMenuItem"].SharedProps.Enabled = enableImageMenu;
            ToolbarsManager.Tools["ImageSwitchAdvIntraoralMenuItem"].SharedProps.Enabled = enableImageMenu;
            ToolbarsManager.Tools["ImageSwitchCosmeticMenuItem"].SharedProps.Enabled = enableImageMenu;
            ToolbarsManager.Tools["ImageSwitchVideoConfMenuItem"].SharedProps.Enabled = enableImageMenu;
            ToolbarsManager.Tools["ImageSwitchMoviesMenuItem"].SharedProps.Enabled = enableImageMenu;
            ToolbarsManager.Tools["ImageSwitchPatEdMenuItem"].SharedProps.Enabled = enableImageMenu;
            ToolbarsManager.Tools["ImageSwitchSlideShowMenuItem"].SharedProps.Enabled = enableImageMenu;
            ToolbarsManager.Tools["ImageSwitchDigitalXrayMenuItem"].SharedProps.Enabled = enableImageMenu;
            ToolbarsManager.Tools["SetupImageMenuItem"].SharedProps.Enabled = imagingReady;
        }

        /// <summary>
        /// Enables or disables patient-specific menu items.
        /// </summary>
        /// <param name="patientSelected">Flag indicating if patient has been selected.</param>
        private void SetPatientRelatedMenuItemState(bool patientSelected)
        {
            // The image tools get their state from their own checks, not from patientSelected, so
            // they can differ from the tools set below.
            SetImageRelatedMenuItemState();

            ToolbarsManager.Tools["TreatmentPlannerMenuItem"].SharedProps.Enabled = patientSelected;
            ToolbarsManager.Tools["FilePrintSubMenu"].SharedProps.Enabled = patientSelected;
            ToolbarsManager.Tools["CopyMenuItem"].SharedProps.Enabled = patientSelected;
            ToolbarsManager.Tools["CopyGraphicChartMenuItem"].SharedProps.Enabled = patientSelected;
            ToolbarsManager.Tools[CLEAR_PAT_MENU_ITEM_KEY].SharedProps.Enabled = patientSelected;
            ToolbarsManager.Tools["RefreshMenuItem"].SharedProps.Enabled = patientSelected;
            ToolbarsManager.Tools[CHANGE_PROV_MENU_ITEM_KEY].SharedProps.Enabled = patientSelected;
            ToolbarsManager.Tools["SetRelatedRefMenuItem"].SharedProps.Enabled = patientSelected;
            ToolbarsManager.Tools["SendRefByWebMenuItem"].SharedProps.Enabled = patientSelected;
            ToolbarsManager.Tools[PRINT_PROG_NOTES_WITH_CHART_MENU_ITEM_KEY].SharedProps.Enabled = patientSelected;
            ToolbarsManager.Tools["RefRecapMenuItem"].SharedProps.Enabled = patientSelected;
            ToolbarsManager.Tools["RefSlipMenuItem"].SharedProps.Enabled = patientSelected;
            ToolbarsManager.Tools["SwitchToQuickLettersMenuItem"].SharedProps.Enabled = patientSelected;
            ToolbarsManager.Tools["SwitchToQuickLabelsMenuItem"].SharedProps.Enabled = patientSelected;
            ToolbarsManager.Tools["SwitchToRxMenuItem"].SharedProps.Enabled = patientSelected;
            ToolbarsManager.Tools["SwitchToPatAlertsMenuItem"].SharedProps.Enabled = patientSelected;
            ToolbarsManager.Tools["SwitchToPatPictMenuItem"].SharedProps.Enabled = patientSelected;
            ToolbarsManager.Tools["SwitchToPatRefsMenuItem"].SharedProps.Enabled = patientSelected;
            ToolbarsManager.Tools[SWITCH_TO_MORE_INFORMATION_KEY].SharedProps.Enabled = patientSelected;
            ToolbarsManager.Tools[PERIO_MENU_ITEM_KEY].SharedProps.Enabled = patientSelected;
            ToolbarsManager.Tools["OptionsSubMenu"].SharedProps.Enabled = patientSelected;
            ToolbarsManager.Tools["PrimPermMenuItem"].SharedProps.Enabled = patientSelected;
            ToolbarsManager.Tools["ViewProgNotesBySelectedTeethMenuItem"].SharedProps.Enabled = patientSelected;
            // Surface paint tools get their enabled state from their own method, not from this
            // flag.
            SetSurfacePaintMenuItemEnabledState();
            // The notations submenu can be enabled only in the Windows engine mode. In other modes
            // it stays disabled even with a patient selected.
            if (m_chartingEngineMode == EEngineFlavor.eRallatoWindowsEngine)
            {
                ToolbarsManager.Tools["ChartNotationsSubMenu"].SharedProps.Enabled = patientSelected;
            }
            else
            {
                ToolbarsManager.Tools["ChartNotationsSubMenu"].SharedProps.Enabled = false;
            }
            // Tooth selection follows patientSelected here. This overrides any AllowToothSelection
            // setting made earlier, for example by OpenNotations.
            _chartingEngineManager.AllowToothSelection(patientSelected);
            // The procedure buttons and code list are controls, not toolbar tools, so they are
            // enabled directly alongside the ChartingProcedureCodes tool.
            ProcButtons.Enabled = patientSelected;
            ProcCodeList.Enabled = patientSelected;
            ToolbarsManager.Tools["ChartingProcedureCodes"].SharedProps.Enabled = patientSelected;
        }

    

        [Obsolete("This is a poor way to accomplish this use Registered windows messages instead")]
        private bool LaunchPelneroFlagExit(string ExitEvent, string a_Application, string a_ParamString)
        {
            // The exe folder comes from the General/Exepath app setting, with a built-in default
            // when that setting is absent.
            string exepath = RegFuncs.GetAppSettingsString("General", "Exepath", @"C:\Program Files(x86)\Pelnero\");
            // Stays false unless the process actually starts. This covers a failed signature check
            // and any exception, because the catch block discards the exception.
            bool bRetVal = false;
            try
            {
                System.Diagnostics.Process process = new System.Diagnostics.Process();

                process.StartInfo.FileName = System.IO.Path.Combine(exepath,a_Application);
                process.StartInfo.Arguments = a_ParamString;
                process.StartInfo.WorkingDirectory = exepath;
                // EnableRaisingEvents is needed for Exited to fire. SynchronizingObject set to the
                // form makes the handler run on the form's UI thread, so it can update toolbar
                // icons.
                process.EnableRaisingEvents = true;
                process.SynchronizingObject = this;
                // Only three event names attach a handler. Any other name still launches the
                // program, but its exit goes unreported.
                switch (ExitEvent)
                {
                    case "Rx_Exited":
                        process.Exited += new System.EventHandler(Rx_Exited);
                        break;
                    case "Questionaire_Exited":
                        process.Exited += new System.EventHandler(Questionaire_Exited);
                        break;
                    case "Perio_Exited":
                        process.Exited += new System.EventHandler(Perio_Exited);
                        break;
                }
                // The program starts only if its file passes the signature check.
                if(CertValidator.CertificateChecker.EnsureFileIsProperlySigned(process.StartInfo.FileName, false))
                {
                    bRetVal = process.Start();
                }

            }
            catch
            {
            }
            return bRetVal;
        }

        /// <summary>
        /// Runs when a program launched with "Rx_Exited" closes. It re-reads bit 1 of the icon
        /// status, the same bit SetPatientRelatedMenuIcons uses for Rx.
        /// </summary>
        private void Rx_Exited(object sender, System.EventArgs e)
        {
            this.ResetRxIcons((m_selectedPatient.GetPatientIconsStatus & 1L) > 0);
        }
        /// <summary>
        /// Re-reads bit 8 of the icon status, the questionnaire bit in SetPatientRelatedMenuIcons.
        /// </summary>
        private void Questionaire_Exited(object sender, System.EventArgs e)
        {
            this.ResetQuestionaireIcons((m_selectedPatient.GetPatientIconsStatus & 8L) > 0);
        }

        /// <summary>
        /// Re-reads bit 16 of the icon status, the perio bit in SetPatientRelatedMenuIcons.
        /// </summary>
        private void Perio_Exited(object sender, System.EventArgs e)
        {
            this.ResetPerioIcons((m_selectedPatient.GetPatientIconsStatus & 16L) > 0);
        }

        /// <summary>
        /// Changes the image-pane toggle icon only when imaging is initialized. Otherwise the
        /// current icon is left as it is.
        /// </summary>
        private void SetImageRelatedMenuIcons()
        {
            if (this.ImageIsInitialized)
            {
                // A positive image count uses entry 15 of each image list and zero uses entry 16.
                // The same index is set in both the small and large lists.
                if (this.ImageCount > 0)
                {
                    ((ToolPropsBase)this.ToolbarsManager.Tools["ImageToggleImagePaneMenuItem"].SharedProps).AppearancesSmall.Appearance.Image = this.m_ImagesSmall[15];
                    ((ToolPropsBase)this.ToolbarsManager.Tools["ImageToggleImagePaneMenuItem"].SharedProps).AppearancesLarge.Appearance.Image = this.m_ImagesLarge[15];
                }
                else
                {
                    ((ToolPropsBase)this.ToolbarsManager.Tools["ImageToggleImagePaneMenuItem"].SharedProps).AppearancesSmall.Appearance.Image = this.m_ImagesSmall[16];
                    ((ToolPropsBase)this.ToolbarsManager.Tools["ImageToggleImagePaneMenuItem"].SharedProps).AppearancesLarge.Appearance.Image = this.m_ImagesLarge[16];
                }
            }
        }


        /// <summary>
        /// Asks every running process named PatPict to close its main window. This is a request;
        /// the method does not wait for the process to exit or force it.
        /// </summary>
        private void ClosePatientPicture()
        {
            foreach (Process myProcess in Process.GetProcessesByName("PatPict"))
            {
                myProcess.CloseMainWindow();
            }
        }

        private void UpdatePatientPicture()
        {
            // The picture program is relaunched only if it is already running, so a closed program
            // stays closed.
            if (Process.GetProcessesByName("PatPict").Length > 0)
            {
                // The argument is "/ID" followed by the id with no space. For example, patient 42
                // gives "/ID42".
                string args = "/ID"+m_selectedPatient.PatientId.ToString();
                RallatoLauncherFuncs.LaunchPelneroApp(EPelneroModuleExtensions.GetApplicationString(EPelneroModule.PatientPicture),args);
            }
        }

        /// <summary>
        /// Each Reset call below sets both the large and small icon of one tool, so the two sizes
        /// stay in step.
        /// </summary>
        private void SetPatientRelatedMenuIcons(Rallato.POAssist.Patient updateInfo)
        {
            this.ResetMedicalAlertIcons(updateInfo);
            this.ResetPatientAlertIcons(updateInfo);
            this.ResetPatientPictureIcons(updateInfo);
            // Each bit of the status picks one tool's icon. For example, a status of 9 (1 + 8)
            // sets the Rx and questionnaire icons to their first images and the other four to
            // their second.
            long iconsStatus = updateInfo.GetPatientIconsStatus;
            this.ResetRxIcons((iconsStatus & 1L) > 0);
            this.ResetReferralIcons((iconsStatus & 2L) > 0);
            this.ResetTreatmentPlanIcons((iconsStatus & 4L) > 0);
            this.ResetQuestionaireIcons((iconsStatus & 8L) > 0);
            this.ResetPerioIcons((iconsStatus & 16L) > 0);
            this.ResetDocumentCenterIcons((iconsStatus & 32L) > 0);
        }

        /// <summary>
        /// Three states: critical health history items use entry 23, other history items use entry
        /// 24, and none use entry 1.
        /// </summary>
        private void ResetMedicalAlertIcons(Rallato.POAssist.Patient updateInfo)
        {
            if (updateInfo.HasHealthHistoryItems)
            {
                if (updateInfo.HasCriticalHealthHistoryItems)
                {
                    ((ToolPropsBase)this.ToolbarsManager.Tools["MedAlertsMenuItem"].SharedProps).AppearancesLarge.Appearance.Image = this.m_ImagesLarge[23];
                    ((ToolPropsBase)this.ToolbarsManager.Tools["MedAlertsMenuItem"].SharedProps).AppearancesSmall.Appearance.Image = this.m_ImagesSmall[23];
                }
                else
                {
                    ((ToolPropsBase)this.ToolbarsManager.Tools["MedAlertsMenuItem"].SharedProps).AppearancesLarge.Appearance.Image = this.m_ImagesLarge[24];
                    ((ToolPropsBase)this.ToolbarsManager.Tools["MedAlertsMenuItem"].SharedProps).AppearancesSmall.Appearance.Image = this.m_ImagesSmall[24];
                }
            }
            else
            {
                ((ToolPropsBase)this.ToolbarsManager.Tools["MedAlertsMenuItem"].SharedProps).AppearancesLarge.Appearance.Image = this.m_ImagesLarge[1];
                ((ToolPropsBase)this.ToolbarsManager.Tools["MedAlertsMenuItem"].SharedProps).AppearancesSmall.Appearance.Image = this.m_ImagesSmall[1];
            }
        }

        private void ResetPatientAlertIcons(Rallato.POAssist.Patient updateInfo)
        {
            // Any alert value other than NoAlert uses entry 2; NoAlert uses entry 3.
            if (updateInfo.PatientAlert != Common.Patient.EPatientAlert.NoAlert)
            {
                ((ToolPropsBase)this.ToolbarsManager.Tools["SwitchToPatAlertsMenuItem"].SharedProps).AppearancesSmall.Appearance.Image = this.m_ImagesSmall[2];
                ((ToolPropsBase)this.ToolbarsManager.Tools["SwitchToPatAlertsMenuItem"].SharedProps).AppearancesLarge.Appearance.Image = this.m_ImagesLarge[2];
            }
            else
            {
                ((ToolPropsBase)this.ToolbarsManager.Tools["SwitchToPatAlertsMenuItem"].SharedProps).AppearancesSmall.Appearance.Image = this.m_ImagesSmall[3];
                ((ToolPropsBase)this.ToolbarsManager.Tools["SwitchToPatAlertsMenuItem"].SharedProps).AppearancesLarge.Appearance.Image = this.m_ImagesLarge[3];
            }
        }

        private void ResetPatientPictureIcons(Rallato.POAssist.Patient updateInfo)
        {
            // The patient's own picture is requested at 32 by 32 and used for both sizes of the
            // tool. When no picture comes back, entry 4 is used.
            Image image = updateInfo.GetPatientPicture(32, 32, false);
            if (image != null)
            {
                ((ToolPropsBase)this.ToolbarsManager.Tools["SwitchToPatPictMenuItem"].SharedProps).AppearancesLarge.Appearance.Image = image;
                ((ToolPropsBase)this.ToolbarsManager.Tools["SwitchToPatPictMenuItem"].SharedProps).AppearancesSmall.Appearance.Image = image;
            }
            else
            {
                ((ToolPropsBase)this.ToolbarsManager.Tools["SwitchToPatPictMenuItem"].SharedProps).AppearancesLarge.Appearance.Image = this.m_ImagesLarge[4];
                ((ToolPropsBase)this.ToolbarsManager.Tools["SwitchToPatPictMenuItem"].SharedProps).AppearancesSmall.Appearance.Image = this.m_ImagesSmall[4];
            }
        }

        /// <summary>
        /// When hasthem is true the Rx tool uses entry 9, otherwise entry 10. The exit handler and
        /// SetPatientRelatedMenuIcons both call this.
        /// </summary>
        private void ResetRxIcons(bool hasthem)
        {
            if (hasthem)
            {
                ((ToolPropsBase)this.ToolbarsManager.Tools["SwitchToRxMenuItem"].SharedProps).AppearancesSmall.Appearance.Image = this.m_ImagesSmall[9];
                ((ToolPropsBase)this.ToolbarsManager.Tools["SwitchToRxMenuItem"].SharedProps).AppearancesLarge.Appearance.Image = this.m_ImagesLarge[9];
            }
            else
            {
                ((ToolPropsBase)this.ToolbarsManager.Tools["SwitchToRxMenuItem"].SharedProps).AppearancesSmall.Appearance.Image = this.m_ImagesSmall[10];
                ((ToolPropsBase)this.ToolbarsManager.Tools["SwitchToRxMenuItem"].SharedProps).AppearancesLarge.Appearance.Image = this.m_ImagesLarge[10];
            }
        }

        /// <summary>
        /// When hasthem is true the referrals tool uses entry 5, otherwise entry 6.
        /// </summary>
        private void ResetReferralIcons(bool hasthem)
        {
            if (hasthem)
            {
                ((ToolPropsBase)this.ToolbarsManager.Tools["SwitchToPatRefsMenuItem"].SharedProps).AppearancesSmall.Appearance.Image = this.m_ImagesSmall[5];
                ((ToolPropsBase)this.ToolbarsManager.Tools["SwitchToPatRefsMenuItem"].SharedProps).AppearancesLarge.Appearance.Image = this.m_ImagesLarge[5];
            }
            else
            {
                ((ToolPropsBase)this.ToolbarsManager.Tools["SwitchToPatRefsMenuItem"].SharedProps).AppearancesSmall.Appearance.Image = this.m_ImagesSmall[6];
                ((ToolPropsBase)this.ToolbarsManager.Tools["SwitchToPatRefsMenuItem"].SharedProps).AppearancesLarge.Appearance.Image = this.m_ImagesLarge[6];
            }
        }

        /// <summary>
        /// The treatment planner tool uses entry 11 when hasthem is true, otherwise entry 12.
        /// </summary>
        private void ResetTreatmentPlanIcons(bool hasthem)
        {
            if (hasthem)
            {
                ((ToolPropsBase)this.ToolbarsManager.Tools["TreatmentPlannerMenuItem"].SharedProps).AppearancesSmall.Appearance.Image = this.m_ImagesSmall[11];
                ((ToolPropsBase)this.ToolbarsManager.Tools["TreatmentPlannerMenuItem"].SharedProps).AppearancesLarge.Appearance.Image = this.m_ImagesLarge[11];
            }
            else
            {
                ((ToolPropsBase)this.ToolbarsManager.Tools["TreatmentPlannerMenuItem"].SharedProps).AppearancesSmall.Appearance.Image = this.m_ImagesSmall[12];
                ((ToolPropsBase)this.ToolbarsManager.Tools["TreatmentPlannerMenuItem"].SharedProps).AppearancesLarge.Appearance.Image = this.m_ImagesLarge[12];
            }
        }

        /// <summary>
        /// The questionnaire tool uses entry 7 when hasthem is true, otherwise entry 8. The exit
        /// handler and SetPatientRelatedMenuIcons both call this.
        /// </summary>
        private void ResetQuestionaireIcons(bool hasthem)
        {
            if (hasthem)
            {
                ((ToolPropsBase)this.ToolbarsManager.Tools["SwitchToPatQuestMenuItem"].SharedProps).AppearancesSmall.Appearance.Image = this.m_ImagesSmall[7];
                ((ToolPropsBase)this.ToolbarsManager.Tools["SwitchToPatQuestMenuItem"].SharedProps).AppearancesLarge.Appearance.Image = this.m_ImagesLarge[7];
            }
            else
            {
                ((ToolPropsBase)this.ToolbarsManager.Tools["SwitchToPatQuestMenuItem"].SharedProps).AppearancesSmall.Appearance.Image = this.m_ImagesSmall[8];
                ((ToolPropsBase)this.ToolbarsManager.Tools["SwitchToPatQuestMenuItem"].SharedProps).AppearancesLarge.Appearance.Image = this.m_ImagesLarge[8];
            }
        }

        /// <summary>
        /// The perio tool uses entry 13 when hasthem is true, otherwise entry 14.
        /// </summary>
        private void ResetPerioIcons(bool hasthem)
        {
            if (hasthem)
            {
                ((ToolPropsBase)this.ToolbarsManager.Tools[PERIO_MENU_ITEM_KEY].SharedProps).AppearancesSmall.Appearance.Image = this.m_ImagesSmall[13];
                ((ToolPropsBase)this.ToolbarsManager.Tools[PERIO_MENU_ITEM_KEY].SharedProps).AppearancesLarge.Appearance.Image = this.m_ImagesLarge[13];
            }
            else
            {
                ((ToolPropsBase)this.ToolbarsManager.Tools[PERIO_MENU_ITEM_KEY].SharedProps).AppearancesSmall.Appearance.Image = this.m_ImagesSmall[14];
                ((ToolPropsBase)this.ToolbarsManager.Tools[PERIO_MENU_ITEM_KEY].SharedProps).AppearancesLarge.Appearance.Image = this.m_ImagesLarge[14];
            }
        }

        /// <summary>
        /// Here the true case uses the higher index, 22, and false uses 21.
        /// </summary>
        private void ResetDocumentCenterIcons(bool hasthem)
        {
            if (hasthem)
            {
                ((ToolPropsBase)this.ToolbarsManager.Tools[SWITCH_TO_DOC_CENTER_KEY].SharedProps).AppearancesSmall.Appearance.Image = this.m_ImagesSmall[22];
                ((ToolPropsBase)this.ToolbarsManager.Tools[SWITCH_TO_DOC_CENTER_KEY].SharedProps).AppearancesLarge.Appearance.Image = this.m_ImagesLarge[22];
            }
            else
            {
                ((ToolPropsBase)this.ToolbarsManager.Tools[SWITCH_TO_DOC_CENTER_KEY].SharedProps).AppearancesSmall.Appearance.Image = this.m_ImagesSmall[21];
                ((ToolPropsBase)this.ToolbarsManager.Tools[SWITCH_TO_DOC_CENTER_KEY].SharedProps).AppearancesLarge.Appearance.Image = this.m_ImagesLarge[21];
            }
        }
        #endregion
    }
}
