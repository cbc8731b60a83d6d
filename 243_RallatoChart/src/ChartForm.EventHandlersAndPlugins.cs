#region Using directives

using Rallato.Chart.Broker;
using Rallato.Chart.SelectForms;
using Rallato.Common;
using Rallato.Common.Broker;
using Rallato.Common.Forms;
using Rallato.Common.Mouth;
using Rallato.Common.WinInvoke;
using Rallato.Controls;
using Rallato.Controls.ClinicalNotes;
using Rallato.PORep.Partners;
using Rallato.POSelect;
using Rallato.POSelect.Dialogs;
using Rallato.POSelect.Legacy;
using Rallato.POSelect.Trackers.Progress.Modifications;
using Rallato.POSelect.TxPlan;
using Rallato.POSelect.TxPlan.DataViews;
using Rallato.POSelect.TxPlan.Items;
using Rallato.ProTouch.Common.Materials.Dental.Impression.V2;
using Rallato.ProTouch.Common.Restoratives;
using Rallato.Security.CredReporting;
using Rallato.Shared;
using Rallato.Shared.Legacy;
using Rallato.Shared.Nondb;
using Rallato.SystemPreferences;
using FeatuerFlipperHelper;
using FeatuerFlipperHelper.FlipperFeatures;
using Brivino.Logging;
using BRIVINO.Interfaces.Voice;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using NetPromoterScore.Implementation;
using PORep.Partners;
using Rx.SharedControls;
using SchedulingCore.Common.Test;
using SettingsEngine;
using SettingsEngine.Layouts;
using SettingsEngine.Sync;
using Splash;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Runtime.Remoting;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using static Rallato.ProTouch.Common.Materials.Dental.Impression.V2.RestorativeMaterials;
using Rallato.Chart;
using Rallato.POAssist;
using Rallato.Settings.Common.Legacy;
using Rallato.Shared.EaClaimsAssist;
using Rallato.Shared.Forms;
using Rallato.Shared.SnomedCtAssist;
using Rallato.XmlTools;
using Guru.Voice.Lib;
using CI.Management.AuditMgr;
using Rallato.Tx;
using Rallato.Tx.Lob;
using Rallato.ProgNotes;
using Rallato.POAssist.Progress.Items;
using Rallato.Shared.CareDecisions;
using Rallato.Shared.V2Procs;
using Rallato.SmartPlan.V2;
using Rallato.SmartPlan.V2.Logic;
using Rallato.POAssist.Progress.Items.V2;
using HealthHistoryAlerts;
using Pelnero.Common.Helpers;
using Pelnero.Common.Helpers.FileLocating;
using Pelnero.Common.Helpers.ImageMgmt.EventArgs;
using System.Windows.Input;
using Rallato.SettingsEngine;
using Rallato.SettingsEngine.Layouts;
using Rallato.SettingsEngine.Layouts.Controls;
using Rallato.SettingsEngine.AppValueProvider;
using CI.Image;
using Rallato.SmartPlan.V2.Common.Exceptions;
using Rallato.SmartPlan.V2.Logic.Logic;
using Rallato.SmartPlanUpdate.V1;
using Rallato.SmartPlanUpdate.V1.Common.Enum;
using Rallato.SmartPlanUpdate.V1.Common.ErrorHandling.General;
using Rallato.SmartPlanUpdate.V1.Common.ErrorHandling;
using Rallato.SmartPlanUpdate.V1.Common.Extensions;

#endregion Using directives

namespace Rallato.Chart
{
    public partial class ChartForm : Form, ILayoutMananger, ISettingEngineAware, I3rdPartyPluggable
    {
        /// <summary>
        /// This event fires the first time after a control pane is selected and brings it into view.
        /// </summary>
        private void DockManager_PaneDisplayed(object sender, PaneDisplayedEventArgs e)
        {
            if (e.Pane != null && e.Pane != null)
            {
                DockableControlPane ctrlPane = e.Pane; // Item clicked
                BindControlToPane(ctrlPane);
            }
        } // member

        /// <summary>
        /// This event fires when a pane is being about to be displayed.  It's needed to ensure that
        /// a control is attached when pane is displayed in a floating window.
        /// </summary>
        private void DockManager_BeforeShowFlyout(object sender, CancelableControlPaneEventArgs e)
        {
            if (e.Pane != null && e.Pane != null)
            {
                DockableControlPane ctrlPane = e.Pane; // Item clicked
                if (!BindControlToPane(ctrlPane))
                {
                    // Cancelling the flyout stops an empty floating window from opening after the
                    // failed attach has already closed and removed the pane.
                    e.Cancel = true;
                }
            }
        } // member

        /// <summary>
        /// This method binds a third party control to a dock pane.
        /// </summary>
        private bool BindControlToPane(DockableControlPane pane)
        {
            bool controlAttached = true; // Assume true until proven otherwise.

            // Target pane needs to have a control
            if (pane != null && pane.Control == null)
            {
                // Only panes that have no control yet go through the plug-in integrator, so a pane
                // that already has its control is reported as attached without another attach
                // attempt.
                controlAttached =
                    ThirdPartyControlIntegrator.AttachComponent(
                        pane.Key);
                // When no control can be made for the key, the pane is closed and taken out of its
                // parent and out of DockManager.ControlPanes, so the empty pane does not stay
                // behind in the dock layout.
                if (!controlAttached)
                {
                    pane.Close();
                    var parent = pane.Parent;
                    // Check for NULL
                    if (parent != null && parent != null)
                    {
                        if (parent is DockAreaPane)
                        {
                            (parent as DockAreaPane).Panes.Remove(pane);
                        }
                        else if (parent is DockableGroupPane)
                        {
                            (parent as DockableGroupPane).Panes.Remove(pane);
                        }
                        // This removal sits inside the parent check, so a pane with no parent is
                        // closed but stays in ControlPanes.
                        DockManager.ControlPanes.Remove(pane);
                    }
                    Console.WriteLine(
                        "Pane(" + pane.Key +
                        ") open attempt failed because a control could not be created/found.");
                }
            } // target pane needs to have a control

            return controlAttached;
        } // BindControlToPane

        protected void ESPmenuItem_Click(object sender, EventArgs e)
        {
            ESPProcSelect.EditSurfaceRestoration(m_selectedPatient, m_RightClickedTooth);
        }

        /// <summary>
        /// Called when user clicks a tooth in Charting Control.
        /// </summary>
        /// <param name="e">Event Agrgs (x and y for tooth clicked)</param>
        private void ChartingControl_ToothRightClicked(ToothRightClickedEventArg e)
        {
            // Bring up the context menu (one menu item)
            if (m_selectedPatient.IsValid)
            {
                // The tooth number depends on the dentition state at this moment, so the same
                // position can give a different number after an eruption or extraction is charted.
                m_RightClickedTooth = e.ToothPosition.RallatoToothNumber(
                    m_selectedPatient.Progress.Dentition.GetDentitionState(e.ToothPosition,DateTime.Now));

                ContextMenu menu = new ContextMenu();
                // The menu item is always added and only disabled when there is nothing to edit,
                // so the menu always shows one entry.
                System.Windows.Forms.MenuItem miESP = menu.MenuItems.Add("&Edit Surface Painting", ESPmenuItem_Click);

                // If the tooth has no surface restoration, disable menu item
                if (!ESPProcSelect.DoesToothHaveSurfaceRestoration(m_selectedPatient, m_RightClickedTooth))
                {
                    miESP.Enabled = false;
                }

                // The menu is shown relative to the charting engine, because e.Point is in that
                // control's coordinates.
                menu.Show((Control)_chartingEngineManager.ChartingEngine, e.Point);
            }
        }

        /// <summary>
        /// This method enables/disables and makes invisible/visible menu items for
        /// the Graphic View based upon whether we are in a graphic view or not
        /// we do this since the View Graphic Chart menu item is only available
        /// for the detail view and should be disabled for all of the graphic views
        /// </summary>
        private void EnableGraphicViewMenuItems(bool Enabled)
        {
            // Every tool key used here has to exist in ToolbarsManager.Tools, because the key
            // lookup does not check whether it is there.
            ToolbarsManager.Tools[UPPER_ARCH_ZOOM_MENU_ITEM_KEY].SharedProps.Enabled = Enabled;
            ToolbarsManager.Tools[LOWER_ARCH_ZOOM_MENU_ITEM_KEY].SharedProps.Enabled = Enabled;

            ToolbarsManager.Tools[UL_QUAD_ZOOM_MENU_ITEM_KEY].SharedProps.Enabled = Enabled;
            ToolbarsManager.Tools[UR_QUAD_ZOOM_MENU_ITEM_KEY].SharedProps.Enabled = Enabled;
            ToolbarsManager.Tools[LL_QUAD_ZOOM_MENU_ITEM_KEY].SharedProps.Enabled = Enabled;
            ToolbarsManager.Tools[LR_QUAD_ZOOM_MENU_ITEM_KEY].SharedProps.Enabled = Enabled;
            ToolbarsManager.Tools[VIEW_GRAPHIC_CHART_LEFT_ZOOM_KEY].SharedProps.Enabled = Enabled;
            ToolbarsManager.Tools[VIEW_GRAPHIC_CHART_RIGHT_ZOOM_KEY].SharedProps.Enabled = Enabled;
            ToolbarsManager.Tools[ZOOM_ALL_MENU_ITEM_KEY].SharedProps.Enabled = Enabled;
        }

        #region Code to remember the last combobox search string
        /// <summary>
        /// Because we do not store combobox search terms in the combobox itself but external to it (since the combobox is
        /// rebuilt every time we do a search) we capture the search string on tool exiting the edit mode
        /// We then reinitialize the search string when the user presses a key in the combobox
        /// </summary>
        private void ChartForm_AfterToolExitEditMode(object sender, AfterToolExitEditModeEventArgs e)
        {
            // The typed text is saved only when no search terms are cached yet. For example,
            // typing "D2" leaves CachedProcCodes as { "D2" } until the next first key press clears
            // it.
            if ((CachedProcCodes.Length == 0) && (((ComboBoxTool)ToolbarsManager.Tools["ChartingProcedureCodes"]).Text.Length > 0))
            {
                CachedProcCodes = new string[] { ((ComboBoxTool)ToolbarsManager.Tools["ChartingProcedureCodes"]).Text };
            }
            // Clearing this flag means the next key press in the combobox starts a new search and
            // throws away the cached terms.
            m_ProcedureCodeListingBox_FirstKeyPressed = false;
        }


        /// <summary>
        /// Because we do not store combobox search terms in the combobox itself but external to it (since the combobox is
        /// rebuilt every time we do a search) we capture the search string on tool exiting the edit mode and store it
        /// there
        /// We then reinitialize the search string here by pre-populating an array of strings with that string
        /// </summary>
        private void ChartForm_ToolKeyPress(object sender, ToolKeyPressEventArgs e)
        {
            if (!m_ProcedureCodeListingBox_FirstKeyPressed)
            {
                // This runs only on the first key press after edit mode ends, so the keys that
                // follow in the same edit session keep building on the same search.
                CachedProcCodes = new string[0];
                m_ProcedureCodeListingBox_FirstKeyPressed = true;
            }
        }
        #endregion Code to remember the last combobox search string


        /// <summary>
        /// Initializes the voice features for this form and all child components.
        /// </summary>
        private void InitializeVoice()
        {
            // Voice is set up only when the registry setting is present. When it is not, the Voice
            // Procedure Setup tool keeps its designer visibility and enabled state.
            if (VoiceDynLoad.IsVoiceRegistrySet())
            {
                _vp = new PassthroughVoiceProvider();
                _vp.InitializeVoice(@"Chart", this);

                // The same provider is injected into the dynamic loader and the message box
                // helper, so spoken answers work in dialogs as well as in the form.
                VoiceDynLoad.InjectVoiceProvider(_vp);
                RallatoMessageBox.InjectVoiceProvider(_vp); // Inject voice into helper's messagebox.

                ChartVoice vcel = new ChartVoice(_vp); // Where commands go when speaking.
                vcel.InjectChartForm(this, _vp);
                // Vocabulary is loaded when the form is activated and unloaded when it is
                // deactivated, so only the active chart window listens for its commands.
                this.Activated += new EventHandler(vcel.SendVocab);
                this.Deactivate += new EventHandler(vcel.UnloadVocab);

                this.DockManager.PaneActivate += new ControlPaneEventHandler(vcel.DockManager_PaneActivate);
                this.DockManager.PaneDeactivate += new ControlPaneEventHandler(vcel.DockManager_PaneDeactivate);
                this.m_selectedPatient.InfoChangedEvent += new Rallato.POAssist.InfoChanged(vcel.OnPatientInfoChanged);

                this.clinicalNotesControl1.InitializeVoice();
                // The image pane is given VoiceDynLoad.vp rather than _vp directly, so it depends
                // on the injection done just above.
                this.ImagePane.InitializeVoice(VoiceDynLoad.vp);
                this.ProgressNotes.InitializeVoice();

                // Show Voice Procedure Setup menu item
                this.ToolbarsManager.Tools["VoiceProcSetup"].SharedProps.Visible = true;
                // Enable Voice Procedure Setup menu item
                this.ToolbarsManager.Tools["VoiceProcSetup"].SharedProps.Enabled = true;
                // Allow toolbar customization to control visibility of the voice
                // procedure set up control.
                this.ToolbarsManager.Tools["VoiceProcSetup"].SharedProps.ShowInCustomizer = true;
            }
        }

        // We have to distinguish between a rightclick popup and a toolbarbutton click
        // to know wether to process the toolbar state of the first arg in the event click
        // or to use the Checked Property
        // HowCalled is internal so the voice module can simulate the keyboard or toolbar button
        // entries.
        internal int DoToolbarButton(string toolKey, CalledContext howCalled)
        {

            // Return codes: -2 means the call was skipped because another one is running, -1 means
            // a plain tool click was sent to the ToolClick handler, 0 means a state button is now
            // off and 1 means it is now on.
            int retVal = -2; // Does not exist or not a stateButton
            // HowCalled acts as a re-entry guard. While one call is running, a nested call returns
            // -2 and does nothing. It is set back to Undefined at the end, so the next call can
            // run.
            if (HowCalled == CalledContext.Undefined)
            {
                HowCalled = howCalled;
                retVal = -1; // See broadcast
                if (ToolbarsManager.Tools[toolKey] is StateButtonTool)
                {
                    StateButtonTool sTool = ToolbarsManager.Tools[toolKey] as StateButtonTool;
                    // Flipping Checked here on a state button is what drives its state. The
                    // ToolClick handler is called directly only for tools that are not state
                    // buttons.
                    sTool.Checked = !sTool.Checked;
                    retVal = 0; // off
                    if (sTool.Checked)
                    {
                        retVal = 1; // on
                    }
                }
                else
                {
                    // A ToolClickEventArgs is built by hand so the voice module can run the same
                    // path as a real toolbar click.
                    ToolClickEventArgs state = new ToolClickEventArgs(ToolbarsManager.Tools[toolKey], null);
                    UltraToolbarsManager_ToolClick(this, state);
                }
                // This reset is not in a finally block. If the click handler throws, HowCalled
                // stays set and every later call returns -2.
                HowCalled = CalledContext.Undefined;
            }
            return retVal;
        } // member

        private void SetNotationsToolbarOnBackground(object sender, BeforeToolDropdownEventArgs e)
        {
            int result = ToolbarsManager.Tools.IndexOf(ChartForm.EDIT_CHART_NOTATIONS_MENU_ITEM);
            StateButtonTool s = (StateButtonTool)ToolbarsManager.Tools.GetItem(result);
        } // member

        private void ChartForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Record visit date
            if (!e.Cancel && m_selectedPatient != null && m_selectedPatient.PatientId != 0)
            {
                Rallato.Shared.Legacy.LegacyFuncs.UpdateLastVisitDate(m_selectedPatient.PatientId);
            }
        }

        #region I3rdPartyPluggable Members

        public bool CreatePluginDock(string key)
        {
            return _dockHand.CreatePanel(key);
        }

        public bool PanelVisible(string key)
        {
            return _dockHand.PanelVisible(key);
        }

        public bool CreatePluginMenu(string key, List<ToolStripItem> items)
        {
            bool retVal = true;

            // This always reports success whatever CreateMenu does.
            _dockHand.CreateMenu(key, items);

            return retVal;
        }

        public bool RemovePlugin(string key)
        {
            return _dockHand.RemovePanel(key);
        }

        public bool AttachPlugin(string key, IBaseFormPlugIn pluginObj)
        {
            return _dockHand.AssignControlToPanel(key, pluginObj);
        }

        public EPelneroModule ApplicationModule
        {
            get
            {
                return EPelneroModule.Chart;
            }
        }

        public Common.Broker.IRallatoIntegrationBroker OldBroker
        {
            get { return _oldBroker; }
        }

        public Common.Broker.IStandardBroker Broker
        {
            get { return _broker; }
        }

        public List<I3rdPartyPluginInfo> GetPlugins()
        {
            List<I3rdPartyPluginInfo> retVal = new List<I3rdPartyPluginInfo>();

            // The plug-in list is filtered by the local machine name, so each workstation sees
            // only the partner components recorded for it.
            retVal.AddRange(PartnerComponentRecord.GetPluginList(System.Environment.MachineName));

            return retVal;
        }

        public void CreatePluginPanelEntry(I3rdPartyPluginInfo pluginInfo)
        {
            _dockHand.CreatePanelShortcut(pluginInfo, "ViewWindowsSubMenu");
        }

        public void FinalizePlugins()
        {
            _dockHand.CleanupPanels();
        }
        #endregion

        #region Clinical Notes Event Handlers

        private void ClinicalNotesControl1_AfterNoteSelectionChanged(object sender, Rallato.POAssist.Progress.Items.ClinicalNoteContainer selectedObject, Rallato.POAssist.Progress.Items.ClinicalNoteContainer previouslySelectedNote)
        {
            try
            {
                // The selection is sent through both the old broker and the standard broker, so
                // listeners on either one get it.
                _oldBroker.MakeRequest(this, new SubscriptionKey(EViewOperationType.ControlOperation, EOperationType.SelectionChanged, EEntityType.ClinicalNote), new object[] { selectedObject.Key.ToString() });
                _broker.Execute("ClinicalNotesControl", "Selection", new object[] { @"<Selection>" + selectedObject.Key.ToString() + @"</Selection>" });
            }
            catch (Exception ex)
            {
                // A failure in either broadcast is written to the console and swallowed, so a
                // failing subscriber cannot break note selection.
                Console.WriteLine("exception caught in AfterTreeSelectionChanged : " + ex.Message);
            }
        }

        private void OnClinicalNotesAfterSpellingCheck(object sender, EventArgs e)
        {
            User32.LockWindowUpdate(IntPtr.Zero);
        }

        private void OnClinicalNotesBeforeSpellingCheck(object sender, EventArgs e)
        {
            Control ctrl = _chartingEngineManager.ChartingEngine as Control;
            if (ctrl != null)
            {
                // Screen updates to the charting engine are frozen while the spelling check runs.
                // Passing IntPtr.Zero after the check unlocks them, so the two handlers have to
                // stay paired.
                User32.LockWindowUpdate(ctrl.Handle);
            }
        }


        #endregion Clinical Notes Event Handlers

        #region ProgressNotes Event Handlers

        private void ProgressNotes_SelectionChanged(object sender, Infragistics.Win.UltraWinGrid.AfterSelectChangeEventArgs e)
        {
            try
            {

                string selectedItems = string.Empty;
                foreach (Rallato.POAssist.Progress.Items.ProgressNotesDisplayItem items in ProgressNotes.GetTheSelectedProcedures(false))
                {

                    // Each selected row adds one element tagged by its container type. Rows of any
                    // other type are skipped.
                    if ((items.ContainerClass as ProcedureContainer) != null)
                    {
                        selectedItems += string.Format("<Procedure>{0}</Procedure>", ((ProcedureContainer)items.ContainerClass).ProcedureId);
                    }
                    else if ((items.ContainerClass as ClinicalNoteContainer) != null)
                    {
                        selectedItems += string.Format("<ClinicalNote>{0}</ClinicalNote>", ((ClinicalNoteContainer)items.ContainerClass).Key);
                    }
                    else if ((items.ContainerClass as ReferralContainer) != null)
                    {
                        selectedItems += string.Format("<Referral>{0}</Referral>", ((ReferralContainer)items.ContainerClass).ReferralActsId);
                    }
                    else if ((items.ContainerClass as PerioExamContainer) != null)
                    {
                        // Perio exams have no id here, so the exam date in yyyy/MM/dd format is
                        // what identifies them, for example <PerioExam>2020/03/05</PerioExam>.
                        selectedItems += string.Concat("<PerioExam>", ((PerioExamContainer)items.ContainerClass).Date.ToString("yyyy/MM/dd"), @"</PerioExam>");
                    }
                }

                // Nothing is broadcast when none of the selected rows is of a known type.
                if (selectedItems != string.Empty)
                {
                    _broker.Execute("ProgressNotes", "Selection", new object[] { @"<SelectedItems>" + selectedItems + @"</SelectedItems>" });
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("exception caught in AfterTreeSelectionChanged : " + ex.Message);
            }
        }

        #endregion ProgressNotes Event Handlers
    }
}
