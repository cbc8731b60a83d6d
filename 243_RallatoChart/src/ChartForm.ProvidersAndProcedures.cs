/*
 * Keeps the chart window's toolbars, menus and provider picker in step with program state, and
 * turns a list of procedure codes into new procedures for the selected teeth. Procedure codes wait
 * in the "ChartingProcedureCodes" combo, which is their only store: PostProcedures fills it, and
 * SubmitCachedProcCodeRequest reads it, filters it, creates procedures and then empties it. The
 * charting status comes from the checked state buttons on the toolbar. The auto-charting on/off
 * flag is also read back from a toolbar checkmark rather than from a field. Provider changes and
 * new procedures are announced on whichever of the two brokers is set.
 */
using Pelnero.Common.Helpers;
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Rallato.Chart.Broker;
using Rallato.Chart.ControlManager;
using Rallato.Chart.SelectForms;
using Rallato.Common;
using Rallato.Common.Broker;
using Rallato.Common.Forms;
using Rallato.Common.Helpers;
using Rallato.Common.Mouth;
using Rallato.Common.Progress;
using Rallato.Common.Security;
using Rallato.Controls;
using Rallato.POAssist;
using Rallato.POAssist.Broker;
using Rallato.POAssist.Progress;
using Rallato.POAssist.Progress.Items;
using Rallato.POAssist.Progress.Mouth;
using Rallato.SettingsEngine;
using Rallato.SettingsEngine.Layouts;
using Rallato.Shared;
using Rallato.Shared.Forms;
using Rallato.Shared.Legacy;
using Rallato.Shared.Nondb;
using Img.GUI;
using Img.Settings.GUI;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using ThemeEO;
using TsRasterDLL;
using UltraTree.Forms;
using System.Collections.Generic;

namespace Rallato.Chart
{
    public partial class ChartForm : Form, ILayoutMananger, ISettingEngineAware, I3rdPartyPluggable
    {
        /// <summary>
        /// Sets the menu and customizer visibility of every image-related tool from IsVisible. The
        /// image toolbar and image pane are then set by ImageIsInstalled rather than by IsVisible.
        /// </summary>
        private void ShowImageItems(bool IsVisible)
        {
            this.ToolbarsManager.Toolbars["Chart Main Menu"].Tools["ImageSubMenu"].SharedProps.Visible = IsVisible;

            this.ToolbarsManager.Tools["ImageAquireIntraoralMenuItem"].SharedProps.ShowInCustomizer = IsVisible;
            this.ToolbarsManager.Tools["ImageAquireXrayBySensorMenuItem"].SharedProps.ShowInCustomizer = IsVisible;
            this.ToolbarsManager.Tools["ImageAquireXrayBySensorMenuItem"].SharedProps.Visible = IsVisible;
            this.ToolbarsManager.Tools["ImageAquireXrayByScannerMenuItem"].SharedProps.ShowInCustomizer = IsVisible;
            this.ToolbarsManager.Tools["ImageViewBySelectTeethMenuItem"].SharedProps.ShowInCustomizer = IsVisible;
            this.ToolbarsManager.Tools["ImageAssignTeethToImagesMenuItem"].SharedProps.ShowInCustomizer = IsVisible;
            this.ToolbarsManager.Tools["ImageToggleImagePaneMenuItem"].SharedProps.ShowInCustomizer = IsVisible;

            this.ToolbarsManager.Tools["ImageSwitchToSubMenuItem"].SharedProps.Visible = IsVisible;
            this.ToolbarsManager.Tools["ImageSwitchToSubMenuItem"].SharedProps.ShowInCustomizer = IsVisible;
            this.ToolbarsManager.Tools["ImageSwitchEasyIntraoralMenuItem"].SharedProps.ShowInCustomizer = IsVisible;
            this.ToolbarsManager.Tools["ImageSwitchAdvIntraoralMenuItem"].SharedProps.ShowInCustomizer = IsVisible;
            this.ToolbarsManager.Tools["ImageSwitchCosmeticMenuItem"].SharedProps.ShowInCustomizer = IsVisible;
            this.ToolbarsManager.Tools["ImageSwitchVideoConfMenuItem"].SharedProps.ShowInCustomizer = IsVisible;
            this.ToolbarsManager.Tools["ImageSwitchMoviesMenuItem"].SharedProps.ShowInCustomizer = IsVisible;
            this.ToolbarsManager.Tools["ImageSwitchPatEdMenuItem"].SharedProps.ShowInCustomizer = IsVisible;
            this.ToolbarsManager.Tools["ImageSwitchSlideShowMenuItem"].SharedProps.ShowInCustomizer = IsVisible;
            this.ToolbarsManager.Tools["ImageSwitchDigitalXrayMenuItem"].SharedProps.ShowInCustomizer = IsVisible;

            this.ToolbarsManager.Tools[VIEW_IMAGE_WINDOW_MENU_ITEM_KEY].SharedProps.Visible = IsVisible;


            this.ToolbarsManager.Tools["SetupImageMenuItem"].SharedProps.Visible = IsVisible;
            this.ToolbarsManager.Tools["SetupImageMenuItem"].SharedProps.ShowInCustomizer = IsVisible;

            this.ToolbarsManager.Tools["ViewImageToolbarMenuItem"].SharedProps.Visible = IsVisible;

            // When IsVisible is false, the image toolbar can no longer be customized or picked
            // from the toolbar list.
            this.ToolbarsManager.Toolbars["Image"].Settings.AllowCustomize = IsVisible ? DefaultableBoolean.True : DefaultableBoolean.False;
            this.ToolbarsManager.Toolbars["Image"].ShowInToolbarList = IsVisible;
            if (ImageIsInstalled)
            {
                // This branch shows the toolbar only when the saved layout was made without
                // imaging. It docks the toolbar at the top and brings back a hidden pane; a layout
                // saved with imaging keeps its own toolbar state.
                if (!ImagePane.ImageInstalledWhenSaved)
                {
                    ToolbarsManager.Toolbars["Image"].Visible = true;
                    ToolbarsManager.Toolbars["Image"].ShowInToolbarList = true;
                    ToolbarsManager.Toolbars["Image"].DockedPosition = DockedPosition.Top;
                    if (ImagePaneHidden)
                    {
                        UnhideImagePane(true);
                    }
                }
            }
            else
            {
                // Without imaging, the toolbar is made visible, floated and then hidden, and it is
                // left out of the toolbar list. The image pane is hidden if it is showing.
                ToolbarsManager.Toolbars["Image"].Visible = true;
                ToolbarsManager.Toolbars["Image"].ShowInToolbarList = false;
                ToolbarsManager.Toolbars["Image"].DockedPosition = DockedPosition.Floating;
                ToolbarsManager.Toolbars["Image"].Visible = false;

                if (!ImagePaneHidden)
                {
                    HideImagePane();
                }
            }
        }

        /// <summary>
        /// Keeps one checkmark item per toolbar in the View &gt; Toolbars submenu. The item is
        /// created when a toolbar is added, kept in step when the toolbar changes, and dropped when
        /// the toolbar is removed.
        /// </summary>
        private void ToolbarsManager_ToolbarModified(object sender, ToolbarModifiedEventArgs e)
        {
            switch (e.ToolbarChangeType)
            {
                case ToolbarChangeType.ToolbarVisibilityChanged:
                case ToolbarChangeType.ToolbarPositionChanged:
                    // Only toolbars whose Tag is the state button created at ToolbarAdded keep
                    // their menu check in step. The button is checked to match whether the
                    // toolbar is visible.
                    if (null != e.Toolbar.Tag && e.Toolbar.Tag is StateButtonTool)
                    {
                        if (e.ToolbarChangeType == ToolbarChangeType.ToolbarVisibilityChanged)
                        {
                            (e.Toolbar.Tag as StateButtonTool).InitializeChecked(e.Toolbar.Visible);
                        }
                        else
                        {
                            (e.Toolbar.Tag as StateButtonTool).InitializeChecked(e.Toolbar.Visible);
                        }
                    }
                    break;
                case ToolbarChangeType.ToolbarAdded:
                    // The button key is the toolbar text plus a fixed suffix, so a toolbar titled
                    // "Image" gets the key "Image_TBSTATEBUTTON". The toolbar and the button point
                    // at each other through their Tags, so later events can find the button from
                    // the toolbar.
                    StateButtonTool btnState = new StateButtonTool(e.Toolbar.Text + "_TBSTATEBUTTON");
                    btnState.SharedProps.Caption = e.Toolbar.Text;
                    btnState.Checked = true;
                    btnState.MenuDisplayStyle = StateButtonMenuDisplayStyle.DisplayCheckmark;
                    btnState.SharedProps.ShowInCustomizer = false;
                    btnState.SharedProps.Tag = e.Toolbar;
                    btnState.SharedProps.Category = "Toolbars";
                    ToolbarsManager.Tools.Add(btnState);
                    e.Toolbar.Tag = btnState;
                    // New entries go just above the Customize item, so it stays last in the
                    // submenu. If that item is not in the submenu, the entry is appended at the
                    // end.
                    int index = (ToolbarsManager.Tools["ViewToolbarsSubMenu"] as PopupMenuTool).Tools.IndexOf("CustomizeToolbarsMenuItem");
                    if (index == -1)
                    {
                        (ToolbarsManager.Tools["ViewToolbarsSubMenu"] as PopupMenuTool).Tools.AddTool(e.Toolbar.Text + "_TBSTATEBUTTON");
                    }
                    else
                    {
                        (ToolbarsManager.Tools["ViewToolbarsSubMenu"] as PopupMenuTool).Tools.InsertTool(index, e.Toolbar.Text + "_TBSTATEBUTTON");
                    }
                    break;
                case ToolbarChangeType.ToolbarRemoved:
                    // The button is removed from the submenu first and then from the manager's
                    // tool collection, so no menu entry is left pointing at a removed tool.
                    if (null != e.Toolbar.Tag && e.Toolbar.Tag is StateButtonTool)
                    {
                        StateButtonTool btnState2 = e.Toolbar.Tag as StateButtonTool;
                        (ToolbarsManager.Tools["ViewToolbarsSubMenu"] as PopupMenuTool).Tools.Remove(btnState2);
                        ToolbarsManager.Tools.Remove(btnState2);
                    }
                    break;
            }
        }

        /// <summary>
        /// Rebuilds the provider combo from the primary and secondary users, sorted ascending.
        /// Items are added by provider id alone, and later lookups match that id against each
        /// item's DisplayText.
        /// </summary>
        private void PopulateChartingProviderCombo()
        {
            ComboBoxTool comboui = (ComboBoxTool)this.ToolbarsManager.Tools["ProviderComboToolbarItem"];
            comboui.ValueList.ValueListItems.Clear();
            comboui.ValueList.SortStyle = ValueListSortStyle.Ascending;
            foreach (Provider p in RallatoSysCache.Users.LoadByFilter(EUserFilter.PrimaryAndSecondary))
            {
                comboui.ValueList.ValueListItems.Add(p.ProviderId);
            }
        }
        /// <summary>
        /// The setter does not write m_chartUseProvider itself. It only moves the combo's
        /// selection, and a null value is ignored.
        /// </summary>
        private Provider ChartUseProvider
        {
            get
            {
                return m_chartUseProvider;
            }
            set
            {
                if (value != null)
                    SelectProviderInToolBar(value);
            }
        }

        /// <summary>
        /// Announces the current provider on each broker that is set: as a Changed/Provider key
        /// with the id in an array on the old broker, and as a "Provider"/"Selection" message on
        /// the new one. For id "DR1" the message body is "&lt;Provider&gt;DR1&lt;/Provider&gt;".
        /// </summary>
        private void ExecuteProviderChangedNotification()
        {
            if (_oldBroker != null)
                _oldBroker.Execute(new SubscriptionKey(EViewOperationType.Unknown, EOperationType.Changed, EEntityType.Provider), new object[] { m_chartUseProvider.ProviderId });

            if (_broker != null)
                _broker.Execute("Provider", "Selection", "<Provider>" + m_chartUseProvider.ProviderId + "</Provider>");
        }

        /// <summary>
        /// The provider list is filled again first if the provider is missing from it. The matching
        /// item is then selected, and an item that is already selected is left alone so the
        /// selection is not set a second time.
        /// </summary>
        private void SelectProviderInToolBar(Provider value)
        {
            ComboBoxTool comboui = (ComboBoxTool)this.ToolbarsManager.Tools["ProviderComboToolbarItem"];
            AddMissingProviders(value, comboui);
            foreach (ValueListItem vli in comboui.ValueList.ValueListItems)
            {
                if (vli.DisplayText == value.ProviderId)
                {
                    if (object.ReferenceEquals(comboui.SelectedItem, vli))
                        break;
                    comboui.SelectedItem = vli;
                    break;
                }
            }
        }

        /// <summary>
        /// A missing provider triggers a reload of the whole list, not an insert of one item. If
        /// the reload still lacks the id, the caller finds no match and the selection stays as it
        /// was.
        /// </summary>
        private void AddMissingProviders(Provider value, ComboBoxTool tool)
        {
            bool found = false;
            foreach (ValueListItem vli in tool.ValueList.ValueListItems)
            {
                // This compares the requested provider with each list item. When the list is
                // empty the loop never runs, so the list is always filled again.
                if (vli.DisplayText == value.ProviderId)
                {
                    found = true;
                    break;
                }
            }
            if (!found)
                PopulateChartingProviderCombo();
        }
        /// <summary>
        /// Returns false when the key does not name a state button, so a wrong key reads as
        /// "unchecked".
        /// </summary>
        private bool MenuItemIsChecked(string key)
        {
            bool StateButtonValueChecked = false;
            if (ToolbarsManager.Tools[key] is StateButtonTool)
            {
                StateButtonValueChecked = (ToolbarsManager.Tools[key] as StateButtonTool).Checked;
            }
            return StateButtonValueChecked;
        }

        /// <summary>
        /// Sets the checked state through Checked, so the toolbar's normal click handling for that
        /// button runs.
        /// </summary>
        private void CheckMenuItem(string key, bool checkState)
        {
            if (ToolbarsManager.Tools[key] is StateButtonTool)
            {
                (ToolbarsManager.Tools[key] as StateButtonTool).Checked = checkState;
            }
        }

        /// <summary>
        /// The form's ToolClick handler is detached while the state is set and attached again
        /// afterwards. This keeps the form's handler from reacting to the change as if the user had
        /// clicked the button.
        /// </summary>
        private void InitializeCheckMenuItem(string key, bool checkState)
        {
            if (ToolbarsManager.Tools[key] is StateButtonTool)
            {
                this.ToolbarsManager.ToolClick -= new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.UltraToolbarsManager_ToolClick);
                (ToolbarsManager.Tools[key] as StateButtonTool).InitializeChecked(checkState);
                this.ToolbarsManager.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.UltraToolbarsManager_ToolClick);
            }
        }

        /// <summary>
        /// The flag lives only in the auto state button's checkmark. Setting it checks or clears
        /// that button without running click handling, and then restores the last chosen status
        /// button.
        /// </summary>
        internal bool AutoChartingStateOn
        {
            get
            {
                return MenuItemIsChecked(AUTO_STATE_BUTTON_KEY);
            }
            set
            {
                InitializeCheckMenuItem(AUTO_STATE_BUTTON_KEY, value);
                ResetAutoStateButtons();
            }
        }
        /// <summary>
        /// When auto charting is on, this checks again the status button recorded in m_elastState.
        /// Any other value, or auto charting being off, leaves the buttons as they are.
        /// </summary>
        private void ResetAutoStateButtons()
        {
            if (AutoChartingStateOn)
            {
                switch (m_elastState)
                {
                    case EAutoStateButtons.Completed:
                        (ToolbarsManager.Tools[COMPLETED_STATE_BUTTON_KEY] as StateButtonTool).InitializeChecked(true);
                        break;
                    case EAutoStateButtons.Existing:
                        (ToolbarsManager.Tools[EXISTING_STATE_BUTTON_KEY] as StateButtonTool).InitializeChecked(true);
                        break;
                    case EAutoStateButtons.TreatementPlan:
                        (ToolbarsManager.Tools[TREATMENT_PLAN_STATE_BUTTON_KEY] as StateButtonTool).InitializeChecked(true);
                        break;
                    case EAutoStateButtons.ExistingOther:
                        (ToolbarsManager.Tools[EXISTING_OTHER_STATE_BUTTON_KEY] as StateButtonTool).InitializeChecked(true);
                        break;
                    default:
                        break;
                }
            }
        }

        void ProcessProceduresEvent(object sender, string[] adaCodes)
        {
            PostProcedures(adaCodes);
        }

        /// <summary>
        /// Codes for an invalid patient are dropped. Otherwise they replace whatever codes were
        /// waiting, and they are submitted at once only when auto charting is on. When it is off,
        /// the codes stay in the combo until a later submit.
        /// </summary>
        public void PostProcedures(string[] adaCodes)
        {
            if (m_selectedPatient.IsValid)
            {
                CachedProcCodes = adaCodes;
                if (AutoChartingStateOn)
                {
                    SubmitCachedProcCodeRequest(GetCurrentlySelectedState());
                }
            }
        }

        /// <summary>
        /// The buttons are checked in a fixed order: treatment plan, completed, existing, then
        /// existing-other, so the first checked one wins. The treatment plan button always yields
        /// TreatmentPlanA. Undefined means none is checked, and SubmitCachedProcCodeRequest then
        /// does nothing.
        /// </summary>
        private EChartStatus GetCurrentlySelectedState()
        {
            EChartStatus state = EChartStatus.Undefined;
            if ((ToolbarsManager.Tools[TREATMENT_PLAN_STATE_BUTTON_KEY] as StateButtonTool).Checked)
            {
                state = EChartStatus.TreatmentPlanA;
            }
            else if ((ToolbarsManager.Tools[COMPLETED_STATE_BUTTON_KEY] as StateButtonTool).Checked)
            {
                state = EChartStatus.Completed;
            }
            else if ((ToolbarsManager.Tools[EXISTING_STATE_BUTTON_KEY] as StateButtonTool).Checked)
            {
                state = EChartStatus.Existing;
            }
            else if ((ToolbarsManager.Tools[EXISTING_OTHER_STATE_BUTTON_KEY] as StateButtonTool).Checked)
            {
                state = EChartStatus.ExistingOther;
            }
            return state;
        }

        /// <summary>
        /// The getter rebuilds the array from the combo items on every read, so each read sees the
        /// latest setter call.
        /// </summary>
        private string[] CachedProcCodes
        {
            get
            {
                ArrayList procCodes = new ArrayList();
                ComboBoxTool procCodeCombo = (ToolbarsManager.Tools["ChartingProcedureCodes"] as ComboBoxTool);
                foreach (ValueListItem item in procCodeCombo.ValueList.ValueListItems)
                {
                    procCodes.Add(item.DisplayText);
                }
                
                return (string[])procCodes.ToArray(typeof(string));
            }
            set
            {
                ComboBoxTool procCodeCombo = (ToolbarsManager.Tools["ChartingProcedureCodes"] as ComboBoxTool);
                // The setter installs a fresh ValueList instead of clearing the old one. With
                // codes it selects the first; with an empty array it also clears the shown text,
                // so the combo appears empty.
                procCodeCombo.ValueList = new ValueList();
                foreach (string procCode in value)
                {
                    procCodeCombo.ValueList.ValueListItems.Add(procCode, procCode);
                }
                if (value.Length > 0)
                {
                    procCodeCombo.SelectedIndex = 0;
                }
                else
                {
                    ((TextBoxTool)procCodeCombo).Text = string.Empty;
                }
            }
        }

        /// <summary>
        /// Saves the note being edited, if there is one, before procedures are added.
        /// </summary>
        private void ForceClinicalNoteSave()
        {
            if (this.clinicalNotesControl1 != null)
            {
                if (this.clinicalNotesControl1.SelectedNote != null)
                {
                    this.clinicalNotesControl1.SaveCurrentNote();
                }
            }
        }


        /// <summary>
        /// Posts the waiting codes only when the patient is valid, at least one code is waiting and
        /// the status is defined. The status decides which right is needed: treatment plan statuses
        /// need TreatmentPlansAdd, existing statuses need ExistingProcsAdd, and every other status
        /// needs CompletedProcsAdd. If the right is denied, the codes stay waiting.
        /// </summary>
        private void SubmitCachedProcCodeRequest(EChartStatus esubmitStatus)
        {
            if (m_selectedPatient.IsValid)
            {
                if (CachedProcCodes.Length != 0)
                {
                    if (esubmitStatus != EChartStatus.Undefined)
                    {
                        ForceClinicalNoteSave();
                        EPermission eRequiredRight = 0;
                        switch (esubmitStatus)
                        {
                            case EChartStatus.TreatmentPlanA:
                            case EChartStatus.TreatmentPlanB:
                            case EChartStatus.TreatmentPlanC:
                                eRequiredRight = EPermission.TreatmentPlansAdd;
                                break;
                            case EChartStatus.ExistingOther:
                            case EChartStatus.Existing:
                                eRequiredRight = EPermission.ExistingProcsAdd;
                                break;
                            default:
                                eRequiredRight = EPermission.CompletedProcsAdd;
                                break;
                        }
                        if (Password.CheckRights(eRequiredRight))
                        {
                            // Filters the codes. Unknown codes are reported and dropped, and codes
                            // whose record has RemoveTooth equal to 2 are dropped but flip
                            // removeCanon. For waiting codes X, Y, Z where Y is unknown and Z has
                            // RemoveTooth 2: Y shows an error, removeCanon ends true, and only X
                            // is kept. Two such codes would flip removeCanon back to false.
                            ProgressNotes.ClearSelections();
                            //remove invalid codes and set the remove teeth if there
                            ArrayList newCodes = new ArrayList();
                            bool removeCanon = false;
                            foreach (string code in CachedProcCodes)
                            {
                                Rallato.PORep.ProcedureCodeRecord record = RallatoSysCache.ProcedureCodes.LookUpByADACode(code);
                                if (record != null)
                                {
                                    if (record.RemoveTooth == 2)
                                    {
                                        removeCanon = !(removeCanon);
                                    }
                                    else
                                    {
                                        newCodes.Add(code);
                                    }
                                }
                                else
                                {
                                    RallatoMessageBox.Show(string.Format("\"{0}\" is not a valid procedure code.\nPlease enter a valid procedure code.", code),
                                        Properties.Resources.PelneroDentalSystems, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                            }
                            // Every selected tooth position gets the remove-prefix dentition
                            // change. A failure shows a message for that tooth, and the loop goes
                            // on with the rest.
                            if (removeCanon)
                            {
                                foreach (EToothPosition etp in _chartingEngineManager.SelectedToothPositions)
                                {
                                    // convert to new type
                                    short nNewToothType = (short)etp; 
                                    // do remove canine
                                    if (!(m_selectedPatient.Progress.Dentition.SetDentition((EToothPosition)nNewToothType, EDentitionChangeRequest.RemoveToothPrefix)))
                                    {
                                        RallatoMessageBox.Show(Properties.Resources.UnableToChangeDentition);
                                    }
                                }

                            }
                            // The filtered codes are written back to the combo before procedures
                            // are made from them. This way the second Length check and the
                            // ProcedureAdder call see only the valid codes.
                            CachedProcCodes = (string[])newCodes.ToArray(typeof(string));
                            if (CachedProcCodes.Length > 0)
                            {
                                IProgressItemContainer[] procedures = ProcedureAdder.CreateNewProcedures(
                                    CachedProcCodes,
                                    m_selectedPatient,
                                    m_chartUseProvider.ProviderId,
                                    this.SelectedRallatoToothNumbers,
                                    esubmitStatus);
                                List<string> uniqueIDs = new List<string>();
                                foreach (IProgressItemContainer proc in procedures)
                                {
                                    // The mask keeps only the low 32 bits as a non-negative
                                    // number. A value whose low 32 bits are all ones is sent as
                                    // "4294967295", not "-1".
                                    uniqueIDs.Add((proc.UniqueIdentifier & 0xffffffff).ToString());
                                }
                                if (_oldBroker != null)
                                    _oldBroker.Execute(new SubscriptionKey(Rallato.Common.Broker.EViewOperationType.Unknown, EOperationType.Added, EEntityType.ProgressItem), uniqueIDs.ToArray());
                            }

                            // After a permitted submit, the tooth selection and the waiting codes
                            // are cleared, even when every code was filtered out.
                            this._chartingEngineManager.ClearControlToothSelections();
                            CachedProcCodes = new string[0];
                        }
                    }
                }
            }
            // This runs whatever the earlier checks decided. With auto charting off, the
            // "ToggleStateButton" is checked through Checked, so the button's click handling runs.
            // The treatment plan icons are then reset from the patient's icon status.
            if (!AutoChartingStateOn)
            {
                (ToolbarsManager.Tools["ToggleStateButton"] as StateButtonTool).Checked = true;
            }
            ResetTreatmentPlanIcons((m_selectedPatient.GetPatientIconsStatus & 4L) != 0);
        }

        /// <summary>
        /// Unlike the direct IsValid checks used elsewhere in this class, this also returns false
        /// when no patient object is set.
        /// </summary>
        private bool ValidPatient
        {
            get
            {
                return (m_selectedPatient != null && m_selectedPatient.IsValid);
            }
        }

        /// <summary>
        /// Turns each selected tooth position into a tooth number, using the patient's dentition as
        /// of the paint filter's ToDate, and then into its display string. Empty strings are
        /// skipped, and an invalid patient or an empty selection gives an empty array.
        /// </summary>
        private string[] SelectedTeeth
        {
            get
            {
                ArrayList al = new ArrayList();
                if (ValidPatient)
                {
                    if (_chartingEngineManager.AreAnyToothPositionsSelected())
                    {
                        foreach (EToothPosition etp in _chartingEngineManager.SelectedToothPositions)
                        {
                            short stp = (short)etp;

                            string temp = MouthFilter.GetToothString(((EToothPosition)stp).RallatoToothNumber(m_selectedPatient.Progress.Dentition.GetDentitionState((EToothPosition)stp, m_chartPaintFilter.ToDate)));
                            if (temp.Length > 0)
                                al.Add(temp);
                        }
                    }
                }
                return (string[])al.ToArray(typeof(string));
            }
        }

        /// <summary>
        /// Gives the same tooth numbers as SelectedTeeth, but as enum values, with no patient check
        /// and no skipping. SubmitCachedProcCodeRequest passes these to the new procedures.
        /// </summary>
        private ERallatoToothNumber[] SelectedRallatoToothNumbers
        {
            get
            {
                List<ERallatoToothNumber> al = new List<ERallatoToothNumber>();
                if (_chartingEngineManager.AreAnyToothPositionsSelected())
                {
                    foreach (EToothPosition etp in _chartingEngineManager.SelectedToothPositions)
                    {
                        ERallatoToothNumber dtn = etp.RallatoToothNumber(m_selectedPatient.Progress.Dentition.GetDentitionState(etp, m_chartPaintFilter.ToDate));
                        al.Add(dtn);
                    }
                }

                return al.ToArray();
            }
        }

        /// <summary>
        /// Opens the help chosen by eType. Contents opens the chart's help file and UsingHelp opens
        /// "WINHELP.HLP", both through WinHelp with the same command value. DentalTerms opens a
        /// topic by name. The PelneroProfessor case only writes a console line, and values with no
        /// case do nothing.
        /// </summary>
        private void LaunchHelp(EChartHelpType eType)
        {
            switch (eType)
            {
                case EChartHelpType.About:
                    Rallato.Shared.Forms.HelpAboutForm.Launch(this);
                    break;
                case EChartHelpType.Contents:
                    ChartForm.WinHelp(this.Handle, m_helpProvider.HelpNamespace, 3, 0);
                    break;
                case EChartHelpType.DentalTerms:
                    ContextSensitiveHelpController.OpenHelp(HelpTopic.DTXDD02_VaryingConceptsAndValues_DentalTerm);
                    break;
                case EChartHelpType.PelneroProfessor:
                    Console.WriteLine("The replacement professor isn't written yet. The Pelnero Professor is dead.");
                    break;
                case EChartHelpType.UsingHelp:
                    WinHelp(this.Handle, "WINHELP.HLP", 3, 0);
                    break;
            }
        }

        /// <summary>
        /// Creates the 3D chart engine on the first call and returns the same instance after that.
        /// Because of this, eFlavor only matters on the first call. The DLL name is appended
        /// straight to the EXEPATH setting, so that setting has to end with a path separator. When
        /// the setting is missing, the default is an empty string and the bare DLL name is used.
        /// </summary>
        private IChartEngine GetTeeth3dControl(EEngineFlavor eFlavor)
        {
            if (m_teeth3dControl == null)
            {
                string exePath = RegFuncs.GetAppSettingsString("General", "EXEPATH", "");
                exePath += "Rallato.Chart.Engine3D.dll";
                object[] args = new object[] { this, eFlavor };
                m_teeth3dControl = (IChartEngine)InstanceCreator.CreateObjectInstance(typeof(IChartEngine).ToString(), exePath, args);
            }

            return m_teeth3dControl;
        }
    }
}
