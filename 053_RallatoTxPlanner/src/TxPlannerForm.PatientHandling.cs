/*
 * Handles the patient-facing side of the treatment planner form: choosing the startup patient,
 * keeping toolbar items and icons in step with the selected patient, and reacting to window
 * messages and child processes that report patient changes. Most paths read the shared
 * _selectedPatient field and then refresh ultraToolbarsManager1 through
 * SetPatientRelatedMenuItemState and the Reset*Icons methods. GetSaveSettings and
 * ApplySavedSettings form a matched pair: both use the same keys and the same tag filter, so a
 * value written by one is read back by the other. The Closed handler saves settings and pane
 * options before it disposes the browser and deletes per-process temporary files.
 */
using CertValidator;
using Rallato.Common;
using Rallato.Controls.Tx;
using Rallato.Controls.TxPresenter;
using Rallato.POAssist;
using Rallato.PORep;
using Rallato.PORep.Finance;
using Rallato.PORep.Misc;
using Rallato.SettingsEngine;
using Rallato.Shared.VALDETIA;
using Rallato.Shared.Forms;
using Rallato.Shared.Legacy;
using Rallato.Shared.Nondb;
using Rallato.Shared.StartupInfo;
using HealthHistoryAlerts;
using Infragistics.Win.UltraWinToolbars;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Rallato.TxPlanner
{
  public partial class TxPlannerForm : Form, ISettingEngineAware
  {
    /// <summary>
    /// Opens an external verification web page in the default handler, built from the practice's
    /// customer ID option and the guarantor's identifier.
    /// </summary>
    private void LaunchDpVerifyWebsite()
    {
      // With no selected patient there is no guarantor to read, so nothing is launched.
      if (this._selectedPatient == null)
        return;
      // The option falls back to "0" when no customer ID is stored.
      string str1 = new OptionsRecord("CustomerInfo", "ID", "0").Optionvalue;
      // A null guarantor identifier becomes an empty string, so the query value is empty rather
      // than the text "null".
      string str2 = this._selectedPatient.Guarantor.PatientIdentifier ?? "";
      Process.Start("https://www.dpverify.com/practices/practice?id=" + str1 + "&customerid=" + str2 + "&utm_source=dx");
    }

    /// <summary>
    /// Picks the first patient to show, in priority order: a patient already set on the form, then
    /// an ID from the command line, then the select-patient dialog if the auto-launch setting
    /// allows it.
    /// </summary>
    private void TxPlannerForm_Shown(object sender, EventArgs e)
    {
      int idFromCommandLineArgs = this.GetPatIdFromCommandLineArgs(Environment.GetCommandLineArgs());
      // A non-null patient with ID 0 does not count as preset, so control falls through to the
      // command-line ID.
      if (this._selectedPatient != null && this._selectedPatient.PatientId != 0)
        this.SetStartupPatient(this._selectedPatient.PatientId);
      else if (idFromCommandLineArgs != 0)
        this.SetStartupPatient(idFromCommandLineArgs);
      else if (RegFuncs.GetAppSettingsInt("General", "AutoLaunchSelectPatient", 1U) == 1U)
        this.DoSelectPatient();
    }

    /// <summary>
    /// Shows the patient picker, which may replace _selectedPatient through the ref argument.
    /// </summary>
    private void DoSelectPatient()
    {
      bool didSelectNewPat = false;
      SelectPatientForm.Launch((IWin32Window) this, ref this._selectedPatient, ref didSelectNewPat, Password.GetLoggedUserId(), EPelneroModule.TxPlanner);
      // Cancelling or re-picking without a change leaves the picture module and the DDE link
      // untouched.
      if (!didSelectNewPat)
        return;
      this.UpdatePatientPicture();
      LegacyFuncs.UpdateDdePatient((Form) this, this._selectedPatient.PatientId, this._selectedPatient.Name_LFM);
    }

    /// <summary>
    /// Collects toolbar layout, window placement, both splitter positions and the checked state of
    /// tagged state buttons for the settings engine.
    /// </summary>
    public SettingsArray GetSaveSettings()
    {
      SettingsArray settings = new SettingsArray();
      settings.AddUtlraToolbarMananger(this.ultraToolbarsManager1);
      settings.AddFormInfo((Form) this, true, true);
      settings.AddItem("TXSP1", (object) this.splitter1.SplitPosition, false);
      settings.AddItem("TXSP2", (object) this.splitter2.SplitPosition, false);
      // Only tools tagged "SaveMenuItemButtonState" are stored, each under its own tool key;
      // ApplySavedSettings uses the same tag and key to restore them.
      foreach (ToolBase tool in this.ultraToolbarsManager1.Tools)
      {
        if (tool.Tag != null && tool.Tag.ToString() == "SaveMenuItemButtonState")
          settings.AddItem(tool.Key, (object) ((StateButtonTool) tool).Checked, false);
      }
      return settings;
    }

    /// <summary>
    /// Restores what GetSaveSettings wrote, in the same order: toolbar, form placement, splitters,
    /// then tagged state buttons.
    /// </summary>
    public void ApplySavedSettings(SettingInfo info, SettingsArray settings)
    {
      settings.ApplyUtlraToolbarMananger(info, this.ultraToolbarsManager1);
      settings.ApplyFormInfo((Form) this);
      this.splitter1.SplitPosition = settings.GetItem<int>("TXSP1");
      this.splitter2.SplitPosition = settings.GetItem<int>("TXSP2");
      foreach (ToolBase tool in this.ultraToolbarsManager1.Tools)
      {
        if (tool.Tag != null && tool.Tag.ToString() == "SaveMenuItemButtonState")
        {
          bool isChecked = false;
          // TryGetItem leaves a button's current state alone when its key is absent, e.g. a button
          // added after the settings file was written.
          if (settings.TryGetItem<bool>(tool.Key, ref isChecked))
            ((StateButtonTool) this.ultraToolbarsManager1.Tools[tool.Key]).Checked = isChecked;
        }
      }
    }

    private void LaunchViewVALDETIALabCaseList()
    {
      VALDETIALabCase.ViewLabCase(this._selectedPatient.PatientId, 0);
    }

    /// <summary>
    /// Opens a new lab case prescription, pre-dated to the patient's next appointment when one
    /// exists.
    /// </summary>
    private void LaunchNewVALDETIALabCasePrescription()
    {
      // DateTime.MinValue is passed when the patient is not valid or has no upcoming appointment.
      DateTime dateTime = DateTime.MinValue;
      if (this._selectedPatient.IsValid)
      {
        ApptRecord forPatient = ApptRecord.GetNextApptForPatient(this._selectedPatient.PatientId, DateTime.Now);
        // An appointment record with ID 0 is treated the same as no appointment.
        if (forPatient != null && forPatient.AppointmentId != 0)
          dateTime = forPatient.ApptDate;
      }
      VALDETIALabCase.NewLabCase(this._selectedPatient.PatientId, 0, (string) null, dateTime);
    }

    /// <summary>
    /// Shuts the planner down: it sets the closing flag, disables patient items, writes the startup
    /// setting file and saves pane options before releasing the browser.
    /// </summary>
    private void TxPlannerForm_Closed(object sender, EventArgs e)
    {
      // The closing flag is set first, so code that checks TxCaseHelper.IsTxPlannerClosing sees it
      // during the rest of the teardown.
      TxCaseHelper.IsTxPlannerClosing = true;
      this.SetPatientRelatedMenuItemState(false);
      Rallato.SettingsEngine.SettingsEngine.GenerateSettingFile((ISettingEngineAware) this, "TPPRSENT", ESettingFileType.Startup, "");
      TxCaseHelper.PaneBSettingOptions.SaveToCustFile();
      string pelneroExePath = RegFuncs.GetPelneroExePath();
      try
      {
        ((Component) this.webBrowser1).Dispose();
        // Temporary case files carry this process's ID, so only files from this instance are
        // targeted. For process 4120 the names run from 4120_txcd0.txp to 4120_txcd20.txp, 21
        // files in all.
        string str = Process.GetCurrentProcess().Id.ToString();
        for (int index = 0; index <= 20; ++index)
          File.Delete(pelneroExePath + str + "_txcd" + index.ToString() + ".txp");
      }
      catch (Exception ex)
      {
        // Errors while disposing or deleting are only written to the console and do not stop the
        // form from closing.
        Console.WriteLine(ex.Message);
      }
    }

    private void TxPlannerForm_Load(object sender, EventArgs e)
    {
      // Pushes the saved fee schedule ID back into the menu item and the browser before the form
      // is first activated.
      this.SetOtherFeeScheduleMenuItemData(TxCaseHelper.PaneBSettingOptions.FeeScheduleId);
      this.Activate();
    }

    /// <summary>
    /// Runs when patient data changes elsewhere. Only a payment change raises the ledger and
    /// fast-checkout alerts, but every reason refreshes menu state and icons.
    /// </summary>
    private void OnPatientInfoChanged(object changedObject, POAEventArgs e)
    {
      switch (e.Reason)
      {
        case EInfoChangedReason.PaymentChanged:
          PopupAlertForm.LaunchAlertDlg(this._selectedPatient.PatientId, HHALERTLOCATION.Ledger);
          LegacyFuncs.PopupPatientAlert(this.Handle, this._selectedPatient.PatientId, EPatientAlertDisplayAreas.FastCheckout);
          break;
      }
      this.SetPatientRelatedMenuItemState(this._selectedPatient.IsValid);
      this.SetPatientRelatedMenuIcons(this._selectedPatient);
    }

    /// <summary>
    /// Enables or disables every patient-dependent toolbar tool and sets the caption and window
    /// title from the selected patient.
    /// </summary>
    private void SetPatientRelatedMenuItemState(bool patientSelected)
    {
      this.ultraToolbarsManager1.Tools["SwitchToPatRefsMenuItem"].SharedProps.Enabled = patientSelected;
      this.ultraToolbarsManager1.Tools["SwitchToMoreInformation"].SharedProps.Enabled = patientSelected;
      this.ultraToolbarsManager1.Tools["SwitchToPatPictMenuItem"].SharedProps.Enabled = patientSelected;
      this.ultraToolbarsManager1.Tools["SwitchToPatAlertsMenuItem"].SharedProps.Enabled = patientSelected;
      this.ultraToolbarsManager1.Tools["MedAlertsMenuItem"].SharedProps.Enabled = patientSelected;
      this.ultraToolbarsManager1.Tools["SwitchToQuickLettersMenuItem"].SharedProps.Enabled = patientSelected;
      this.ultraToolbarsManager1.Tools["SwitchToCCMenuItem"].SharedProps.Enabled = patientSelected;
      this.ultraToolbarsManager1.Tools["SwitchToRxMenuItem"].SharedProps.Enabled = patientSelected;
      this.ultraToolbarsManager1.Tools["SwitchToQuickLabelsMenuItem"].SharedProps.Enabled = patientSelected;
      // The benefits view also needs primary dental insurance, so a selected patient without it
      // still sees this item disabled.
      this.ultraToolbarsManager1.Tools["View_Insurance Benefits"].SharedProps.Enabled = patientSelected && this._selectedPatient.HasPrimaryDentalIns;
      this.ultraToolbarsManager1.Tools["View_Use Dental Plan Maximums"].SharedProps.Enabled = patientSelected;
      this.ultraToolbarsManager1.Tools["View_View Treatment Plan Case Totals"].SharedProps.Enabled = patientSelected;
      this.ultraToolbarsManager1.Tools["View_View Treatment Plan Case Estimated Totals"].SharedProps.Enabled = patientSelected;
      this.ultraToolbarsManager1.Tools["View_Procedure Information"].SharedProps.Enabled = patientSelected;
      // The caption is reset to the placeholder first and replaced below only when a patient is
      // selected.
      this.ultraToolbarsManager1.Tools["PatientNameToolbarItem"].SharedProps.Caption = "Patient Name";
      this.ultraToolbarsManager1.Tools["CurrentCase"].SharedProps.Enabled = patientSelected;
      this.ultraToolbarsManager1.Tools["Patient Case"].SharedProps.Enabled = patientSelected;
      this.ultraToolbarsManager1.Tools["OtherAppointments"].SharedProps.Enabled = patientSelected;
      this.ultraToolbarsManager1.Tools["Copy Case Detail to Clipboard"].SharedProps.Enabled = patientSelected;
      // The insurance notes, Needed and Clear tools are set only in this branch, so when no
      // patient is selected they keep whatever state they had before.
      if (patientSelected)
      {
        this.ultraToolbarsManager1.Tools["View_Primary Dental Insurance Notes"].SharedProps.Enabled = patientSelected && this._selectedPatient.HasPrimaryDentalIns;
        this.ultraToolbarsManager1.Tools["View_Secondary Dental Insurance Notes"].SharedProps.Enabled = patientSelected && this._selectedPatient.HasSecondaryDentalIns;
        this.ultraToolbarsManager1.Tools["Needed"].SharedProps.Enabled = patientSelected && this._selectedPatient.HasPrimaryDentalIns;
        this.ultraToolbarsManager1.Tools["Clear"].SharedProps.Enabled = patientSelected && this._selectedPatient.HasPrimaryDentalIns;
        this.ultraToolbarsManager1.Tools["PatientNameToolbarItem"].SharedProps.Caption = this._selectedPatient.Name_LFMP;
      }
      // The title is the form's base text, plus " - " and the patient's privacy-formatted name
      // when a patient is selected.
      string text = FORM_DISPLAY_TEXT;
      if (patientSelected)
        text = text + " - " + this._selectedPatient.Name_LFMP_Chart_PRIVACY;
      this.Text = text;
    }

    /// <summary>
    /// Checks that the selected patient still exists before starting another module with that
    /// patient's ID.
    /// </summary>
    private void SwitchToModule(string moduleName)
    {
      Patient.EPatientValidStatus validStatus = this._selectedPatient.IsStillValidPatient;
      switch (validStatus)
      {
        case Patient.EPatientValidStatus.ValidPatient:
        // Both valid states launch the module; the head-of-house case then warns the user and
        // refreshes the patient after the launch.
        case Patient.EPatientValidStatus.HeadOfHouseValidNo:
          string aParamString = "/ID" + this._selectedPatient.PatientId.ToString();
          // If the appointment book module fails to launch under "apptbook.exe", a second attempt
          // is made under "Appt.exe" with the same arguments.
          if (!RallatoLauncherFuncs.LaunchPelneroApp(moduleName, aParamString) && moduleName == "apptbook.exe")
            RallatoLauncherFuncs.LaunchPelneroApp("Appt.exe", aParamString);
          if (validStatus != Patient.EPatientValidStatus.HeadOfHouseValidNo)
            break;
          int num = (int) MessageBox.Show("The current patient's head-of-house is no longer valid. A Family Edit may have taken place at another workstation.\n\nA Refresh will be performed. Please try again.", "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Hand);
          this._selectedPatient.Refresh();
          break;
        // A deleted patient is cleared instead of being passed to the module. Other status values
        // do nothing here.
        case Patient.EPatientValidStatus.NotValidPatient:
          int num1 = (int) MessageBox.Show("The current patient information is no longer valid. The patient or family may have been deleted at another workstation.\n\nThe patient will be cleared and the module may be closed.", "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Hand);
          this._selectedPatient.Clear(true);
          break;
      }
    }

    /// <summary>
    /// Refreshes all patient-dependent toolbar icons. Four of them come from single bits of one
    /// status word: 1 for Rx, 2 for referrals, 8 for the questionnaire and 32 for the document
    /// center. A status of 9, for example, turns on the Rx and questionnaire icons and leaves
    /// referrals and the document center off.
    /// </summary>
    private void SetPatientRelatedMenuIcons(Patient updateInfo)
    {
      this.ResetMedicalAlertIcons(updateInfo);
      this.ResetPatientAlertIcons(updateInfo);
      this.ResetPatientPictureIcons(updateInfo);
      long patientIconsStatus = updateInfo.GetPatientIconsStatus;
      this.ResetRxIcons((patientIconsStatus & 1L) != 0L);
      this.ResetReferralIcons((patientIconsStatus & 2L) != 0L);
      this.ResetQuestionaireIcons((patientIconsStatus & 8L) != 0L);
      this.ResetDocumentCenterIcons((patientIconsStatus & 32L) != 0L);
    }

    /// <summary>
    /// Uses image index 14 when the patient has critical health history items, 15 for other items
    /// and 1 when there are none.
    /// </summary>
    private void ResetMedicalAlertIcons(Patient updateInfo)
    {
      if (updateInfo.HasHealthHistoryItems)
      {
        if (updateInfo.HasCriticalHealthHistoryItems)
        {
          this.ultraToolbarsManager1.Tools["MedAlertsMenuItem"].SharedProps.AppearancesLarge.Appearance.Image = (Image) this.m_ImagesLarge[14];
          this.ultraToolbarsManager1.Tools["MedAlertsMenuItem"].SharedProps.AppearancesSmall.Appearance.Image = (Image) this.m_ImagesLarge[14];
        }
        else
        {
          this.ultraToolbarsManager1.Tools["MedAlertsMenuItem"].SharedProps.AppearancesLarge.Appearance.Image = (Image) this.m_ImagesLarge[15];
          this.ultraToolbarsManager1.Tools["MedAlertsMenuItem"].SharedProps.AppearancesSmall.Appearance.Image = (Image) this.m_ImagesLarge[15];
        }
      }
      else
      {
        this.ultraToolbarsManager1.Tools["MedAlertsMenuItem"].SharedProps.AppearancesLarge.Appearance.Image = (Image) this.m_ImagesLarge[1];
        this.ultraToolbarsManager1.Tools["MedAlertsMenuItem"].SharedProps.AppearancesSmall.Appearance.Image = (Image) this.m_ImagesSmall[1];
      }
    }

    private void ResetPatientAlertIcons(Patient updateInfo)
    {
      // Any alert value other than NoAlert selects image index 2; NoAlert selects index 3.
      if (updateInfo.PatientAlert != Rallato.Common.Patient.EPatientAlert.NoAlert)
      {
        this.ultraToolbarsManager1.Tools["SwitchToPatAlertsMenuItem"].SharedProps.AppearancesSmall.Appearance.Image = (Image) this.m_ImagesSmall[2];
        this.ultraToolbarsManager1.Tools["SwitchToPatAlertsMenuItem"].SharedProps.AppearancesLarge.Appearance.Image = (Image) this.m_ImagesLarge[2];
      }
      else
      {
        this.ultraToolbarsManager1.Tools["SwitchToPatAlertsMenuItem"].SharedProps.AppearancesSmall.Appearance.Image = (Image) this.m_ImagesSmall[3];
        this.ultraToolbarsManager1.Tools["SwitchToPatAlertsMenuItem"].SharedProps.AppearancesLarge.Appearance.Image = (Image) this.m_ImagesLarge[3];
      }
    }

    private void ResetPatientPictureIcons(Patient updateInfo)
    {
      // A 32x32 thumbnail of the patient replaces the default icon at index 4 whenever a picture
      // is returned.
      Image patientPicture = updateInfo.GetPatientPicture(32, 32, false);
      if (patientPicture != null)
      {
        this.ultraToolbarsManager1.Tools["SwitchToPatPictMenuItem"].SharedProps.AppearancesLarge.Appearance.Image = (Image) patientPicture;
        this.ultraToolbarsManager1.Tools["SwitchToPatPictMenuItem"].SharedProps.AppearancesSmall.Appearance.Image = (Image) patientPicture;
      }
      else
      {
        this.ultraToolbarsManager1.Tools["SwitchToPatPictMenuItem"].SharedProps.AppearancesLarge.Appearance.Image = (Image) this.m_ImagesLarge[4];
        this.ultraToolbarsManager1.Tools["SwitchToPatPictMenuItem"].SharedProps.AppearancesSmall.Appearance.Image = (Image) this.m_ImagesSmall[4];
      }
    }

    /// <summary>
    /// Each of these Reset*Icons methods swaps one tool's small and large images between a "has
    /// items" index and a "none" index: Rx uses 9 and 10, referrals 5 and 6, the questionnaire 7
    /// and 8 and the document center 12 and 13.
    /// </summary>
    private void ResetRxIcons(bool hasthem)
    {
      if (hasthem)
      {
        this.ultraToolbarsManager1.Tools["SwitchToRxMenuItem"].SharedProps.AppearancesSmall.Appearance.Image = (Image) this.m_ImagesSmall[9];
        this.ultraToolbarsManager1.Tools["SwitchToRxMenuItem"].SharedProps.AppearancesLarge.Appearance.Image = (Image) this.m_ImagesLarge[9];
      }
      else
      {
        this.ultraToolbarsManager1.Tools["SwitchToRxMenuItem"].SharedProps.AppearancesSmall.Appearance.Image = (Image) this.m_ImagesSmall[10];
        this.ultraToolbarsManager1.Tools["SwitchToRxMenuItem"].SharedProps.AppearancesLarge.Appearance.Image = (Image) this.m_ImagesLarge[10];
      }
    }

    private void ResetReferralIcons(bool hasthem)
    {
      if (hasthem)
      {
        this.ultraToolbarsManager1.Tools["SwitchToPatRefsMenuItem"].SharedProps.AppearancesSmall.Appearance.Image = (Image) this.m_ImagesSmall[5];
        this.ultraToolbarsManager1.Tools["SwitchToPatRefsMenuItem"].SharedProps.AppearancesLarge.Appearance.Image = (Image) this.m_ImagesLarge[5];
      }
      else
      {
        this.ultraToolbarsManager1.Tools["SwitchToPatRefsMenuItem"].SharedProps.AppearancesSmall.Appearance.Image = (Image) this.m_ImagesSmall[6];
        this.ultraToolbarsManager1.Tools["SwitchToPatRefsMenuItem"].SharedProps.AppearancesLarge.Appearance.Image = (Image) this.m_ImagesLarge[6];
      }
    }

    private void ResetQuestionaireIcons(bool hasthem)
    {
      if (hasthem)
      {
        this.ultraToolbarsManager1.Tools["SwitchToPatQuestMenuItem"].SharedProps.AppearancesSmall.Appearance.Image = (Image) this.m_ImagesSmall[7];
        this.ultraToolbarsManager1.Tools["SwitchToPatQuestMenuItem"].SharedProps.AppearancesLarge.Appearance.Image = (Image) this.m_ImagesLarge[7];
      }
      else
      {
        this.ultraToolbarsManager1.Tools["SwitchToPatQuestMenuItem"].SharedProps.AppearancesSmall.Appearance.Image = (Image) this.m_ImagesSmall[8];
        this.ultraToolbarsManager1.Tools["SwitchToPatQuestMenuItem"].SharedProps.AppearancesLarge.Appearance.Image = (Image) this.m_ImagesLarge[8];
      }
    }

    private void ResetDocumentCenterIcons(bool hasthem)
    {
      if (hasthem)
      {
        this.ultraToolbarsManager1.Tools["SwitchToDocCenterMenuItem"].SharedProps.AppearancesSmall.Appearance.Image = (Image) this.m_ImagesSmall[12];
        this.ultraToolbarsManager1.Tools["SwitchToDocCenterMenuItem"].SharedProps.AppearancesLarge.Appearance.Image = (Image) this.m_ImagesLarge[12];
      }
      else
      {
        this.ultraToolbarsManager1.Tools["SwitchToDocCenterMenuItem"].SharedProps.AppearancesSmall.Appearance.Image = (Image) this.m_ImagesSmall[13];
        this.ultraToolbarsManager1.Tools["SwitchToDocCenterMenuItem"].SharedProps.AppearancesLarge.Appearance.Image = (Image) this.m_ImagesLarge[13];
      }
    }

    [Obsolete("This is a poor way to accomplish this use Registered windows messages instead")]
    private void LaunchPelneroFlagExit(string exitEvent, string aApplication, string aParamString)
    {
      // The executable directory comes from the Exepath setting, with the same default used when
      // the read returns null.
      string aDir = RegFuncs.GetAppSettingsString("General", "Exepath", "C:\\Pelnero\\");
      if (aDir == null)
        aDir = "C:\\Pelnero\\";
      try
      {
        Process process = new Process();
        process.StartInfo.FileName = aDir + aApplication;
        process.StartInfo.Arguments = aParamString;
        process.StartInfo.WorkingDirectory = aDir;
        process.EnableRaisingEvents = true;
        // Setting SynchronizingObject to the form makes Exited run on the UI thread, so the
        // handlers can update toolbar images directly.
        process.SynchronizingObject = (ISynchronizeInvoke) this;
        // Only "Rx_Exited" and "Questionaire_Exited" attach a handler; any other value starts the
        // process without exit tracking.
        switch (exitEvent)
        {
          case "Rx_Exited":
            process.Exited += new EventHandler(Rx_Exited);
            break;
          case "Questionaire_Exited":
            process.Exited += new EventHandler(Questionaire_Exited);
            break;
        }
        // The process starts only when the signature check on the executable passes; otherwise the
        // call silently does nothing.
        if (CertificateChecker.EnsureFileIsProperlySigned(process.StartInfo.FileName, false))
          process.Start();
      }
      catch (Exception ex)
      {
        Console.WriteLine("[E]Error with LaunchPelneroFlagExit: " + ex.Message);
      }
    }

    /// <summary>
    /// When the child process exits, the Rx and questionnaire icons are recomputed from a fresh
    /// status read, so changes made in that module show up.
    /// </summary>
    private void Rx_Exited(object sender, EventArgs e) => this.ResetRxIcons((this._selectedPatient.GetPatientIconsStatus & 1L) != 0L);

    private void Questionaire_Exited(object sender, EventArgs e) => this.ResetQuestionaireIcons((this._selectedPatient.GetPatientIconsStatus & 8L) != 0L);

    /// <summary>
    /// Passes the newly selected patient to the picture module, but only when a process named
    /// PatPict is already running; it never starts one.
    /// </summary>
    private void UpdatePatientPicture()
    {
      if (Process.GetProcessesByName("PatPict").Length == 0)
        return;
      string aParamString = "/ID" + this._selectedPatient.PatientId.ToString();
      RallatoLauncherFuncs.LaunchPelneroApp(EPelneroModule.PatientPicture.GetApplicationString(), aParamString);
    }

    /// <summary>
    /// Handles registered broadcast messages: select-patient goes to the active window only,
    /// close-modules closes the form when the modal check returns true, and any other message is
    /// checked for patient updates. Every message still reaches the base handler.
    /// </summary>
    protected override void WndProc(ref System.Windows.Forms.Message msg)
    {
      if (msg.Msg == (long) StartupInfo.SelectPatRegisteredMsgId)
      {
        // Checking the active window keeps other open instances from all switching to the
        // broadcast patient ID carried in LParam.
        if (TxPlannerForm.GetActiveWindow() == this.Handle)
          this._selectedPatient.Select(msg.LParam.ToInt32());
      }
      else if (msg.Msg == (long) StartupInfo.RallatoCloseModulesRegisteredMsgId)
      {
        if (StartupInfo.DoesFormHaveModalFormUp((Form) this))
          this.Close();
      }
      else
        this.ConsumeRegisteredRALLATOMessages(ref msg);
      base.WndProc(ref msg);
    }

    /// <summary>
    /// WParam carries a patient ID, so messages about other patients are ignored. A picture message
    /// refreshes the picture icon; an alert message reloads the alert flag before it redraws the
    /// alert icon.
    /// </summary>
    private void ConsumeRegisteredRALLATOMessages(ref System.Windows.Forms.Message msg)
    {
      if ((int) msg.WParam != this._selectedPatient.PatientId)
        return;
      if (msg.Msg == (long) this._patientPictureMsg)
      {
        this.ResetPatientPictureIcons(this._selectedPatient);
      }
      else
      {
        if (msg.Msg != (long) this._patAlertMessage)
          return;
        this._selectedPatient.RefreshPatientAlertFlag(false);
        this.ResetPatientAlertIcons(this._selectedPatient);
      }
    }

    /// <summary>
    /// Records the chosen other-fee schedule in the pane options and labels the menu item and
    /// browser from the matching name record.
    /// </summary>
    private void SetOtherFeeScheduleMenuItemData(int feeId)
    {
      ButtonTool tool = (ButtonTool) this.ultraToolbarsManager1.Tools["View_Procedure Information_Other Fee"];
      // The ID is narrowed through byte before lookup, so only its low 8 bits reach the record
      // constructor.
      FeeScheduleNamesRecord scheduleNamesRecord = new FeeScheduleNamesRecord((short) (byte) feeId);
      TxCaseHelper.PaneBSettingOptions.FeeScheduleId = feeId;
      TxCaseHelper.PaneBSettingOptions.FeeScheduleName = scheduleNamesRecord.Name;
      // A record ID above zero stores the record on the tool and uses its name. A record ID of
      // exactly zero clears the tag and uses a generated label, so feeId 3 gives "FEE 3". A
      // negative ID changes neither the tool nor the browser, though the pane options were already
      // updated above.
      if ((int) scheduleNamesRecord.FeeScheduleId > 0)
      {
        tool.SharedProps.Tag = (object) scheduleNamesRecord;
        this.webBrowser1.OtherFeeScheduleName = scheduleNamesRecord.Name;
      }
      else
      {
        if (scheduleNamesRecord.FeeScheduleId != (short) 0)
          return;
        tool.SharedProps.Tag = (object) null;
        this.webBrowser1.OtherFeeScheduleName = "FEE " + feeId.ToString();
      }
    }

    /// <summary>
    /// Keeps the estimate tool, the browser's case and the case filter in step with the explorer
    /// bar selection.
    /// </summary>
    private void ExplorerBar1_AfterSelection_ChangedHandler(
      object sender,
      TxSelectionEventArgs e)
    {
      this.ultraToolbarsManager1.Tools["Dental Pre-Treatment Estimate"].SharedProps.Enabled = e.ProcedureSelected;
      // The browser reloads only when a different case node is chosen, but the filter is set to
      // the current case on every selection change.
      if (e.NewCaseNodeSelected)
        this.webBrowser1.SetTxCase(this.txExplorerBar1.CurrentCase);
      this._txCaseFilter.ViewByCase = this.txExplorerBar1.CurrentCase;
    }
  }
}
