/*
 * Lets the chart form switch its tooth display between a 2D control, a 3D control and an arch
 * view, and keeps the form's view settings, dock panes and menus in step with that state.
 * SetChartingEngine detaches handlers from the outgoing engine and installs the new control
 * through _chartingEngineManager. It then reattaches the handlers, carries the tooth selection
 * across and records the mode in m_chartingEngineMode. GetSaveSettings and ApplySavedSettings
 * write and read the same keys; ApplySavedSettings applies the dock state before
 * EnsureDefaultPanelsPresent rebuilds any panes the restored layout lacks. The remaining handlers
 * mirror m_progressFilter, the selected patient and pane state into menu check marks and pane
 * contents.
 */
using Pelnero.Common.Helpers;
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Resources;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Printing;

using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinDock;

using Rallato.Editor;
using Rallato.Common;
using Rallato.Common.Forms;
using Rallato.Common.Mouth;
using Rallato.POAssist;
using Rallato.POAssist.Progress;
using Rallato.POAssist.Progress.Items;
using Rallato.Shared;
using Rallato.Shared.Export;
using Rallato.Shared.Legacy;
using Rallato.Shared.Nondb.Security;
using Rallato.Shared.Nondb.CCDX;
using Rallato.Shared.Nondb.ClaimFile;
using Rallato.Shared.Patient;
using Rallato.Shared.Forms;
using Rallato.Shared.Settings;
using Rallato.Shared.Permissions;
using Rallato.Shared.Settings.Chart;
using Rallato.XMLEngine;
using Rallato.Chart;
using Rallato.Chart.Engine2D;
using Rallato.Chart.Engine3D;
using Rallato.Controls;
using Rallato.Controls.Notation;
using Rallato.Controls.ProgressNotes;
using Rallato.Controls.Tx;
using Rallato.Controls.ClinicalNotes;
using Rallato.Reports;
using ProgressEntry;
using Rallato.AccessControl;
using Rallato.AccessControl.Criteria;
using Rallato.SettingsEngine;
using Rallato.SettingsEngine.Layouts;
using Rallato.Controls.ChangeList;
using ChangeListEO;
using Rx;
using Rx.Common.BusinessObjects;


using Guru;
using Brivino.NetPromoterScore;
using GrpHousehold = Rallato.POAssist.GroupHousehold.GroupHousehold;

namespace Rallato.Chart
{
	public partial class ChartForm : System.Windows.Forms.Form, ILayoutMananger, ISettingEngineAware, I3rdPartyPluggable
	{
       /// <summary>
       /// Returns true when the requested engine is already active or the switch worked. Returns
       /// false when the 3D control can't be obtained, in which case the 2D control is installed
       /// instead, or when an exception is caught. The wait cursor is restored on every path:
       /// before the early return, and after the try/catch for the rest.
       /// </summary>
       private bool SetChartingEngine(EEngineFlavor eengine)
		{
            bool success = true;

            System.Windows.Forms.Cursor save = System.Windows.Forms.Cursor.Current;
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            try
            {
                // Nothing is rewired when the mode doesn't change, so repeated calls with the same
                // flavor leave the handlers attached once.
                if (m_chartingEngineMode == eengine)
                {
                    System.Windows.Forms.Cursor.Current = save;
                    return success;
                }

                // The outgoing engine is kept so its selected teeth can be copied to the new
                // control, and so DockChartingControl can be given the engine being replaced.
                IChartEngine currEngine = _chartingEngineManager.ChartingEngine;

                if (null != _chartingEngineManager.ChartingEngine)
                {
                    // Handlers come off the old engine before they are added again at the end. The
                    // 2D control is reused across switches, so without this step switching 2D to
                    // 3D and back would leave each handler attached twice and firing twice.
                    _chartingEngineManager.ChartingEngine.ToothRightClicked -= this.ChartingControl_ToothRightClicked;
                    _chartingEngineManager.ChartingEngine.SelectionChanged -= EditSurfacePaintingHandlerForChartingControl_SelectionChanged;

                    // The teeth-filter handler is only attached while this menu item is checked,
                    // so it is removed under the same condition it is added under below.
                    if ( MenuItemIsChecked("ViewProgNotesBySelectedTeethMenuItem") == true )
                    {
                        _chartingEngineManager.ChartingEngine.SelectionChanged -= new SelectionChangedHandler(this.ChartingControl_SelectionChanged);
                    }

                    // Image integration is disconnected here and reconnected by ConnectImage once
                    // the new engine is docked.
                    DisconnectImage();
                }

                IChartEngine teethToUse;

                // Stays null for the arch view, which never copies it, so the arch view starts
                // with no teeth selected.
                Rallato.Common.Mouth.EToothPosition[] selTeeth = null;

                switch (eengine)
                {
                    // Any flavor not listed is treated as 2D. The 2D control is created on first
                    // use and the same instance is reused afterwards.
                    case EEngineFlavor.eRallatoWindowsEngine:
                    default:
                        if (m_teeth2dControl == null)
                        {
                            m_teeth2dControl = new Rallato2DTeethControl();
                        }

                        _chartingEngineManager.SetChartingControl(m_teeth2dControl);

                        if (currEngine != null)
                        {
                            selTeeth = currEngine.SelectedToothPositions;
                        }

                        // Teeth can only be selected while a valid patient is loaded; with no
                        // patient or an invalid one, selection is turned off.
                        if ((m_selectedPatient != null) && (m_selectedPatient.IsValid))
                        {
                            _chartingEngineManager.AllowToothSelection(true);
                        }
                        else
                        {
                            _chartingEngineManager.AllowToothSelection(false);
                        }

                        EnableGraphicViewMenuItems(true);
                        break;
                    case EEngineFlavor.eRallato3DEngine:
                        // Notation state is saved only when leaving the 2D engine, before the 3D
                        // control replaces it.
                        if (m_chartingEngineMode == EEngineFlavor.eRallatoWindowsEngine)
                        {
                            SaveNotationState();
                        }
                        teethToUse = GetTeeth3dControl(EEngineFlavor.eRallato3DEngine);
                        if (teethToUse != null)
                        {
                            _chartingEngineManager.SetChartingControl(teethToUse);
                            EnableGraphicViewMenuItems(false);
                        }
                        else
                        {
                            RallatoMessageBox.Show("Unable to switch to 3D mode");
                            _chartingEngineManager.SetChartingControl(m_teeth2dControl);
                            EnableGraphicViewMenuItems(true);
                            eengine = EEngineFlavor.eRallatoWindowsEngine;
                            InitializeCheckMenuItem("View2DTeethMenuItem", true);
                            
                            ToolbarsManager.Tools["ChartNotationsSubMenu"].SharedProps.Enabled = true;
                            
                            success = false;
                        }

                        if (currEngine != null)
                        {
                            selTeeth = currEngine.SelectedToothPositions;
                        }

                        if ((m_selectedPatient != null) && (m_selectedPatient.IsValid))
                        {
                            _chartingEngineManager.AllowToothSelection(true);
                        }
                        else
                        {
                            _chartingEngineManager.AllowToothSelection(false);
                        }

                        break;
                    // The arch view uses the same 3D control, requested with the 3D flavor. It
                    // turns tooth selection off and closes notations, but the mode stored below is
                    // still Arch.
                    case EEngineFlavor.Arch:
                        if (m_chartingEngineMode == EEngineFlavor.eRallatoWindowsEngine)
                        {
                            SaveNotationState();
                        }

                        teethToUse = GetTeeth3dControl(EEngineFlavor.eRallato3DEngine);
                        if (teethToUse != null)
                        {
                            _chartingEngineManager.SetChartingControl(teethToUse);
                            _chartingEngineManager.AllowToothSelection(false);
                            EnableGraphicViewMenuItems(false);
                            CloseNotations();
                        }
                        else
                        {
                            RallatoMessageBox.Show("Unable to switch to 3D mode");
                            _chartingEngineManager.SetChartingControl(m_teeth2dControl);

                            if ((m_selectedPatient != null) && (m_selectedPatient.IsValid))
                            {
                                _chartingEngineManager.AllowToothSelection(true);
                            }
                            else
                            {
                                _chartingEngineManager.AllowToothSelection(false);
                            }
                            EnableGraphicViewMenuItems(true);
                            eengine = EEngineFlavor.eRallatoWindowsEngine;
                            InitializeCheckMenuItem("View2DTeethMenuItem", true);
                            
                            ToolbarsManager.Tools["ChartNotationsSubMenu"].SharedProps.Enabled = true;

                            success = false;
                        }

                        break;
                }

                // On every switch with this item checked, the teeth filter is cleared. It is
                // filled again by ChartingControl_SelectionChanged the next time the selection
                // changes on the new engine.
                if (MenuItemIsChecked("ViewProgNotesBySelectedTeethMenuItem") == true)
                {
                    _chartingEngineManager.ChartingEngine.SelectionChanged += new SelectionChangedHandler(this.ChartingControl_SelectionChanged);
                    m_progressFilter.ViewBySelectedTeeth = null;
                }

                // These two handlers are attached unconditionally, matching the unconditional
                // removals at the top.
                _chartingEngineManager.ChartingEngine.SelectionChanged += EditSurfacePaintingHandlerForChartingControl_SelectionChanged;
                _chartingEngineManager.ChartingEngine.ToothRightClicked += new ToothRightClickHandler(ChartingControl_ToothRightClicked);

                // Set only after any fallback, so both the form and the engine agree on the mode
                // that is really showing.
                m_chartingEngineMode = eengine;
                _chartingEngineManager.ChartingEngine.EngineMode = m_chartingEngineMode;

                // When paint-by-select is checked the mouth is painted with the progress-note
                // filter; otherwise the separate chart paint filter is used.
                if (MenuItemIsChecked("PaintBySelectViewMenuItem") == true)
                {
                    _chartingEngineManager.SetMouthFilter(m_progressFilter.MouthFilter);
                }
                else
                {
                    _chartingEngineManager.SetMouthFilter(m_chartPaintFilter.MouthFilter);
                }

                // Example: switching from 2D with two teeth selected to 3D carries the same two
                // positions over; switching to Arch assigns null.
                _chartingEngineManager.ChartingEngine.SelectedToothPositions = selTeeth;
                _chartingEngineManager.DockChartingControl(this, currEngine);

                // Runs after the mode and selection are set, because enabling surface painting
                // depends on both.
                SetSurfacePaintMenuItemEnabledState();

                ConnectImage();
            }
            catch (Exception ex)
            {
                // The exception is only written to the console; the method then reports false
                // through its return value.
                System.Console.WriteLine("Error switching engines", ex.Message);
                success = false;
            }
            System.Windows.Forms.Cursor.Current = save;

            return success;
		}

        private void UpdatePerioPatient()
        {
            if ((new IntPtr(0)) != (new IntPtr(0)))
            {
                DoPerioMenuItem();
            }
        }


        #region -- Cleanup forms


        /// <summary>
        /// Tears down notations, image integration and voice when the form closes, and clears
        /// patient-related menu items.
        /// </summary>
        private void ChartForm_Closed(object sender, System.EventArgs e)
        {
            CloseNotations();
            SetPatientRelatedMenuItemState(false);

            CloseImage();

            // In performance-enhancing mode the current layout is not saved as the startup layout.
            if (!_inPerformanceEnchaningMode)
            {
                m_layoutManager.SaveAsStartupLayout();
            }
            
            if ( _vp != null )
            {
            	_vp.CloseVoice();
            }
        }

        #endregion

        #region - Forms settings persistence

        /*
         * Settings type session, need to return Settings Array class
         * that contains all custom saved settings
         *
         */
        public SettingsArray GetSaveSettings()
        {
            // Each custom value is saved with the user-restricted flag set to false;
            // ApplySavedSettings reads the same keys back.
            SettingsArray settings = new SettingsArray();
            settings.AddUtlraToolbarMananger(ToolbarsManager);
            settings.AddDockManagerState(DockManager);
            settings.AddFormInfo(this, true /* include size */, true /* include location */);

            // The enum is stored as an int and cast back to EViewInvalidCondition when applied.
            settings.AddItem(
                CUST_VIEWINVALIDCON_KEY, (int)m_progressFilter.ViewInvalidCondition,
                false /* not user restricted*/);
            settings.AddItem(CUST_VIEWBYPNFILTER_KEY, MenuItemIsChecked("PaintBySelectViewMenuItem"), false);	// CQ #14120
            settings.AddItem(CUST_LASTAUTOSTATE_KEY, (int)m_elastState, false);
            settings.AddItem(CUST_AUTOSTATE_KEY, MenuItemIsChecked(AUTO_STATE_BUTTON_KEY), false);
            settings.AddItem(CUST_ALLWAYS_VIEW_NOTATION, MenuItemIsChecked(ALWAYS_VIEW_CHART_NOTATIONS_MENU_ITEM), false);
            settings.AddItem(CUST_VOICEVERIFY_KEY, m_VerifyVoiceProcedurePost, false);
            // The theme is stored as an XML string; ApplySavedSettings deserializes it and assigns
            // it to _displayThemeProvider.CurrentTheme.
            string dspThemeXML = new XLMGenerator().ToXML(ChartAppearance.TheInstance.CurrentTheme);
            settings.AddItem(CUST_CHARTDISPLAY_KEY, dspThemeXML, false);
            return settings;
        }

        /*
         * Settings type session, need to apply saved settings
         * to all custom settings logic, will only applies if
         * saved settings is the current layout
         */
        public void ApplySavedSettings(
            SettingInfo si,
            SettingsArray settings)
        {
            // Layout stays suspended while settings are applied. ResumeLayout sits after the
            // try/catch, so layout resumes even when applying fails.
            SuspendLayout();
            try
            {
                Pelnero.Tracing.ZennoNo.StartTimer("ApplyResourceSetting");

                settings.ApplyFormInfo(this);

                // intValue and boolValue are reused across keys. Each value is only used when
                // TryGetItem returns true, so a missing key leaves the matching state as it was.
                int intValue = 0;

                if (settings.TryGetItem<int>(CUST_VIEWINVALIDCON_KEY, ref intValue))
                {
                    EViewInvalidCondition viewCondOpt = (EViewInvalidCondition)intValue;
                    m_progressFilter.ViewInvalidCondition = viewCondOpt;

                    // A stored value that matches neither of the first two cases checks the "do
                    // not view" menu item.
                    switch (viewCondOpt)
                    {
                        case EViewInvalidCondition.ViewWithConditions:
                            InitializeCheckMenuItem("SetupViewWithConditionsMenuItem", true);
                            break;
                        case EViewInvalidCondition.ViewExistingReplacement:
                            InitializeCheckMenuItem("SetupViewWithExistingMenuItem", true);
                            break;
                        case EViewInvalidCondition.DoNotView:
                        default:
                            InitializeCheckMenuItem("SetupDoNotViewCondDiagMenuItem", true);
                            break;
                    }
                }

                bool boolValue = false;
                if (settings.TryGetItem<bool>(CUST_VIEWBYPNFILTER_KEY, ref boolValue))
                {
                    CheckMenuItem("PaintBySelectViewMenuItem", boolValue);
                }
                else
                {
                    CheckMenuItem("PaintBySelectViewMenuItem", false);
                }

                if (settings.TryGetItem<int>(CUST_LASTAUTOSTATE_KEY, ref intValue))
                {
                    m_elastState = (EAutoStateButtons)intValue;
                }

                if (settings.TryGetItem<bool>(CUST_AUTOSTATE_KEY, ref boolValue))
                {
                    CheckMenuItem(AUTO_STATE_BUTTON_KEY, boolValue);
                }

                if (settings.TryGetItem<bool>(CUST_ALLWAYS_VIEW_NOTATION, ref boolValue))
                {
                    CheckMenuItem(ALWAYS_VIEW_CHART_NOTATIONS_MENU_ITEM, boolValue);
                }

                // A null string means no theme was saved. The theme is only replaced when the XML
                // deserializes to an XMLDisplayTheme.
                string dspThemeXML = settings.GetItem<string>(CUST_CHARTDISPLAY_KEY);
                if (dspThemeXML != null)
                {
                    XLMGenerator xlmgen = new XLMGenerator();
                    XMLDisplayTheme theme = xlmgen.ToClass(typeof(XMLDisplayTheme), dspThemeXML) as XMLDisplayTheme;
                    if (theme != null)
                    {
                        _displayThemeProvider.CurrentTheme = theme;
                    }
                }

                if (settings.TryGetItem<bool>(CUST_VOICEVERIFY_KEY, ref boolValue))
                {
                    m_VerifyVoiceProcedurePost = boolValue;
                }

                // Toolbar and dock state are applied after the custom values.
                // EnsureDefaultPanelsPresent must follow the dock state, because a restored dock
                // layout can lack some panes.
                settings.ApplyUtlraToolbarMananger(si, ToolbarsManager);
                settings.ApplyDockManagerState(DockManager, " ");

                EnsureDefaultPanelsPresent();
                // The timer is stopped only on success; an exception skips this call.
                Pelnero.Tracing.ZennoNo.StopTimer("Time Spent in ChartForm.ApplyResourceSetting");
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error applying settings : " + ex.Message);
            }

            this.ResumeLayout(true);
        }


        /// <summary>
        /// Attempts to restore panes that have gone missing, this is
        /// normally the result of a setting restore from another module
        /// using a different/incomplete layout structure
        /// </summary>
        private void EnsureDefaultPanelsPresent()
        {
            // Each entry is an untyped list read by position in the loop below: key, dock
            // location, control, initially visible, child pane style, minimum area size. A new
            // pane must be listed in exactly that order, or the casts in the loop throw.
            var paneFormatInfo = new List<object>();
            
            paneFormatInfo.Add( new List<object>
                {
                    PRESENTERPANE_KEY,
                    DockedLocation.DockedLeft,
                    ChartTxExplorerBar,
                    false,
                    ChildPaneStyle.TabGroup,
                    new Size(400, 397)
                } );
            
            paneFormatInfo.Add( new List<object>
                {
                    CLINICALNOTESPANE_KEY,
                    DockedLocation.DockedBottom,
                    clinicalNotesControl1,
                    true,
                    ChildPaneStyle.TabGroup,
                    new Size(445, 302)
                } );

            paneFormatInfo.Add( new List<object>
                {
                    PROGRESSNOTESPANE_KEY,
                    DockedLocation.DockedBottom,
                    ProgressNotes,
                    true,
                    ChildPaneStyle.TabGroup,
                    new Size(665, 217)
                } );

            paneFormatInfo.Add( new List<object>
                {
                    IMAGEPANE_KEY,
                    DockedLocation.DockedBottom,
                    ImagePane,
                    false,
                    ChildPaneStyle.TabGroup,
                    new Size(432, 300)
                } );

            paneFormatInfo.Add( new List<object>
                {
                    PROCBUTTONSPANE_KEY,
                    DockedLocation.DockedRight,
                    ProcButtons,
                    true,
                    ChildPaneStyle.HorizontalSplit,
                    new Size(246, 333)
                } );

            paneFormatInfo.Add( new List<object>
                {
                    PROCCODESPANE_KEY,
                    DockedLocation.DockedRight,
                    ProcCodeList,
                    true,
                    ChildPaneStyle.HorizontalSplit,
                    new Size(217, 578)
                } );
            
            try
            {
                foreach (List<object> entry in paneFormatInfo)
                {
                    string paneKey = entry[0].ToString();
                    DockedLocation zone = (DockedLocation)entry[1];
                    Control child = (Control)entry[2];
                    bool visible = (bool)entry[3];
                    ChildPaneStyle stackStyle = (ChildPaneStyle)entry[4];
                    Size defaultSize = (Size)entry[5];
                    
                    // Null when the restored layout has no pane with this key.
                    var pane = (DockableControlPane)DockManager.PaneFromKey(paneKey);
                    
                    DockAreaPane dockArea = null;
                    // The first dock area at the matching location is used, even if there are
                    // several there.
                    using (var areas = DockManager.DockAreas.GetEnumerator())
                    {
                        while (areas.MoveNext())
                        {
                            DockAreaPane dap = areas.Current;

                            if (dap.DockedLocation == zone)
                            {
                                dockArea = dap;
                                break;
                            }
                        }
                    }

                    // if there isn't a pane of the passed type at the location, create one
                    if (null == dockArea)
                    {
                        dockArea = new DockAreaPane(zone);
                        DockManager.DockAreas.Add(dockArea);
                    }

                    // if we have a dockarea, and a pane, add  or change size to make it work
                    if (null != dockArea)
                    {
                        // Missing pane: a new pane is built around the control and closed before
                        // it is added when its default is hidden. Example: with no image pane,
                        // ImagePane is wrapped, closed and added to the bottom area.
                        if (pane == null)
                        {
                            DockableControlPane dcp = new DockableControlPane(child);
                            dcp.Key = paneKey;
                            dockArea.ChildPaneStyle = stackStyle;

                            if (!visible) { dcp.Close(); }

                            dockArea.Panes.Add(dcp);
                            // The area is set to the whole default size if either dimension is
                            // smaller. Example: a 500x200 bottom area checked against 445x302
                            // becomes 445x302, so its width shrinks.
                            if ((dockArea.Size.Width < defaultSize.Width) || (dockArea.Size.Height < defaultSize.Height))
                            {
                                dockArea.Size = defaultSize;
                            }
                        }
                        else if (null == pane.Parent)
                        {
                            // A pane that exists but has no parent is reattached to the area.
                            // Panes that already have a parent are left as they are.
                            dockArea.Panes.Add(pane);
                            dockArea.ChildPaneStyle = stackStyle;

                            if ((dockArea.Size.Width < defaultSize.Width) || (dockArea.Size.Height < defaultSize.Height))
                            {
                                dockArea.Size = defaultSize;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // An exception stops the loop, so entries after the failing one are not restored.
                Console.WriteLine("Failure to restore missing panels : {0}\n{1}", e.Message, e.StackTrace);
            }
        }


        /// <summary>
        /// Whether to verify before voice post
        /// </summary>
        public bool VerifyBeforeVoicePost
        {
            get
            {
                // Holds the value restored by ApplySavedSettings or its initial value, and is
                // saved by GetSaveSettings.
                return m_VerifyVoiceProcedurePost;
            }
        }


        #endregion


        #region - Layout Manager





        /// <summary>
        /// Makes the custom layout buttons in the chart views submenu match layoutNames: stale
        /// tagged buttons are removed, and names not yet present are added before the save-layout
        /// item. A duplicate name makes Dictionary.Add throw before anything is removed, so the
        /// menu is left unchanged and the error is only logged.
        /// </summary>
        public void RefreshMenuItems(string[] layoutNames)
        {

            Dictionary<string, string> addItems = new Dictionary<string, string>();
            ArrayList delItems = new ArrayList();
            try
            {
                PopupMenuTool menu = ToolbarsManager.Tools["ViewChartViewsSubMenu"] as PopupMenuTool;

                foreach (string entry in layoutNames)
                {
                    addItems.Add(entry, entry);
                }

                // find custom items to remove
                foreach (ToolBase t in menu.Tools)
                {
                    // Only buttons carrying the custom layout tag are considered, so built-in menu
                    // items are never removed here.
                    if ((t.SharedProps.Tag as string) == CUST_LAYOUT_TAGIDENTIFIER)
                    {
                        if (!addItems.ContainsKey(t.Key))
                        {
                            delItems.Add(t.Key);
                        }
                        else //entry is already in the menu, bot needed to add it again.
                        {
                            // Names already in the menu are dropped from addItems, so only new
                            // names are created below.
                            addItems.Remove(t.Key);
                        }
                    }
                }

                // remove items
                foreach (string del in delItems)
                {
                    ToolbarsManager.Tools.Remove(menu.Tools[del]);
                }


                // ad new items to the end of the dynamic list (before save current layout)
                int pos = menu.Tools["SaveCurrentLayoutMenuItem"].Index;

                foreach (string add in addItems.Values)
                {
                    // The layout name serves as both the tool key and the caption. The root tool
                    // is added to ToolbarsManager.Tools before InsertTool refers to it by key.
                    ButtonTool newItem = new ButtonTool(add);
                    newItem.SharedProps.Caption = add;
                    newItem.SharedProps.Enabled = true;
                    newItem.SharedProps.Visible = true;
                    newItem.SharedProps.Tag = CUST_LAYOUT_TAGIDENTIFIER;   // assign addin tag identifier

                    ToolbarsManager.Tools.Add(newItem);
                    menu.Tools.InsertTool(pos, add);


                }

            }
            catch (Exception e)
            {

                Console.WriteLine("Error rebuilding custom layout menus : " + e.Message);
            }


        }



        /// <summary>
        /// Pushes the selected patient into panes that exist and are open, and clears the patient
        /// from those that don't. It also updates image items, dock data and third-party components
        /// for the chart module.
        /// </summary>
        public void FinalizeLayout()
        {
            //restore patient, if patient is being used and pane is active
            DockablePaneBase activePane = DockManager.PaneFromKey(PRESENTERPANE_KEY);
            if ((activePane != null) && (activePane.Closed == false))
            {
                ChartTxExplorerBar.SelectedPatient = m_selectedPatient;
            }
            else
            {
                ChartTxExplorerBar.SelectedPatient = null;
            }

            activePane = DockManager.PaneFromKey(CLINICALNOTESPANE_KEY);
            // m_selectedPatient is dereferenced here without a null check, so this method expects
            // a patient object to be set.
            if ((activePane != null) && (activePane.Closed == false) && (m_selectedPatient.IsValid))
            {
                clinicalNotesControl1.PatientProgressItems = m_selectedPatient.Progress.Items;
                clinicalNotesControl1.UseProvider = m_chartUseProvider;
            }
            else //don't want to show it.
            {
                clinicalNotesControl1.PatientProgressItems = null;
                clinicalNotesControl1.UseProvider = null;
            }

        
            // The image service gets the patient only when image support is installed; the image
            // menu items are shown or hidden to match.
            if (ImageIsInstalled)
            {
                Img.Image.RallatoImage.Service.Patient = m_selectedPatient;
            }
            ShowImageItems(ImageIsInstalled);

            // Dock data is handed to the plugin helper only when a default dock area is found.
            DockAreaPane dap = GetDefaultDockArea();
            if (dap != null)
            {
                ((_dockHand as Rallato.SettingsEngine.Helpers.FormPluginHelperInfragistics)).SetDockData(DockManager, ToolbarsManager, dap);
            }

            ThirdPartyControlIntegrator.ApplyComponents(this, Rallato.Common.EPelneroModule.Chart);


        }

        #endregion


        #region - Event handlers


        private void Filter_FilterModifiedEvent(Rallato.POAssist.Progress.ProgressFilter filter, Rallato.POAssist.POAEventArgs e)
        {
            // Only menu check states are refreshed from the filter; the filter itself is not
            // changed.
            SetProgressFilterMenuItems(filter); // in some cases this filter firees when drop downs are closed. Just update menu states
        }
        private void ShowReferralStateEvent(bool show, Rallato.Controls.ProgressNotes.ProgressNotes sender)
        {
            InitializeCheckMenuItem("ReferralsMenuItem", show);
        }
        private void CheckForTPProcedureEvent(bool procedureChanged, Rallato.Controls.ProgressNotes.ProgressNotes sender)
        {
            // Treatment plan icons are refreshed only when a procedure changed, using the result
            // of testing bit 4 of the patient's icon status.
            if (procedureChanged)
            {
                // only update Treatment Plan icons.
                ResetTreatmentPlanIcons(((m_selectedPatient.GetPatientIconsStatus & 4L) != 0));
            }
        }


        /// <summary>
        /// Copies every filter flag into its menu check mark. The date item counts as filtered
        /// unless both bounds are at DateTime's extremes, and the provider and teeth items are
        /// checked whenever their lists are non-null.
        /// </summary>
        private void SetProgressFilterMenuItems(Rallato.POAssist.Progress.ProgressFilter filter)
        {
            InitializeCheckMenuItem("TreatmentPlanMenuItem", filter.ViewTreatementPlan);
            InitializeCheckMenuItem("ViewConditionsMenuItem", filter.ViewConditions);
            InitializeCheckMenuItem("CompletedMenuItem", filter.ViewCompletedWork);
            InitializeCheckMenuItem("ViewExistingMenuItem", filter.ViewExistingWork);
            InitializeCheckMenuItem("ExamsMenuItem", filter.ViewExams);
            InitializeCheckMenuItem("ProcedureNotesMenuItem", filter.ViewProgressNotes);
            InitializeCheckMenuItem("ViewClinicalNotesMenuItem", filter.ViewClinicalNotes);

            if ((filter.ToDate == DateTime.MaxValue) && (filter.FromDate == DateTime.MinValue))
            {
                InitializeCheckMenuItem("ViewProgNotesByDateMenuItem", false);
            }
            else
            {
                InitializeCheckMenuItem("ViewProgNotesByDateMenuItem", true);
            }

            if (filter.ViewProviders != null)
            {
                InitializeCheckMenuItem("ViewProgNotesByProviderMenuItem", true);
            }
            else
            {
                InitializeCheckMenuItem("ViewProgNotesByProviderMenuItem", false);
            }

            if (filter.ViewBySelectedTeeth != null)
            {
                InitializeCheckMenuItem("ViewProgNotesBySelectedTeethMenuItem", true);
            }
            else
            {
                InitializeCheckMenuItem("ViewProgNotesBySelectedTeethMenuItem", false);
            }

            // No default case, so any other value leaves the condition menu items unchanged.
            switch (filter.ViewInvalidCondition)
            {
                case EViewInvalidCondition.DoNotView:
                    InitializeCheckMenuItem("SetupDoNotViewCondDiagMenuItem", true);
                    break;
                case EViewInvalidCondition.ViewWithConditions:
                    InitializeCheckMenuItem("SetupViewWithConditionsMenuItem", true);
                    break;
                case EViewInvalidCondition.ViewExistingReplacement:
                    InitializeCheckMenuItem("SetupViewWithExistingMenuItem", true);
                    break;
            }

            // Reads back the three states set just above. "View all" is checked only when no date,
            // provider or teeth filter is active.
            if (!MenuItemIsChecked("ViewProgNotesByDateMenuItem")
                && !MenuItemIsChecked("ViewProgNotesByProviderMenuItem")
                && !MenuItemIsChecked("ViewProgNotesBySelectedTeethMenuItem"))
            {
                InitializeCheckMenuItem("ViewAllProgressNotesMenuItem", true);
            }
            else
            {
                InitializeCheckMenuItem("ViewAllProgressNotesMenuItem", false);
            }
        }
        private void ChartProcs_AfterToolCloseup(object sender, Infragistics.Win.UltraWinToolbars.ToolDropdownEventArgs e)
        {
            // Focus returns to the charting control after a dropdown closes.
            _chartingEngineManager.FocusControl();
        }

        private void ChartForm_AfterToolCloseup(object sender, Infragistics.Win.UltraWinToolbars.ToolDropdownEventArgs e)
        {
            _chartingEngineManager.FocusControl();
        }

        /// <summary>
        /// The handler unhooks itself while it selects the provider and hooks itself back on
        /// afterwards, so a value change raised during selection does not re-enter it.
        /// </summary>
        private void ChartForm_ToolValueChanged(object sender, Infragistics.Win.UltraWinToolbars.ToolEventArgs e)
        {
            ((Infragistics.Win.UltraWinToolbars.ComboBoxTool)ToolbarsManager.Tools["ProviderComboToolbarItem"])
                .ToolValueChanged -= new ToolEventHandler(ChartForm_ToolValueChanged);

            string selectedId = (string)((Infragistics.Win.UltraWinToolbars.ComboBoxTool)sender).Value;

            // The provider is reselected only when the combo value differs from the current
            // provider id.
            if (selectedId != m_chartUseProvider.ProviderId)
            {
                m_chartUseProvider.Select(RallatoSysCache.Users.FindById(selectedId));
            }

            ((Infragistics.Win.UltraWinToolbars.ComboBoxTool)ToolbarsManager.Tools["ProviderComboToolbarItem"])
                .ToolValueChanged += new ToolEventHandler(ChartForm_ToolValueChanged);
        }

        private void ChartingControl_SelectionChanged(Rallato.Common.Mouth.EToothPosition[] selection)
        {
            // The selection argument is ignored; the filter takes the form's
            // SelectedRallatoToothNumbers instead.
            m_progressFilter.ViewBySelectedTeeth = SelectedRallatoToothNumbers;
        }

        private void ImageToothSelectionChanged(Rallato.Common.Mouth.EToothPosition[] selection)
        {
            // update imageing related parts of the UI
            SetImageRelatedMenuItemState();
        }

        private void SetSurfacePaintMenuItemEnabledState()
        {
            // Enabled only with a valid patient, exactly one tooth selected and a mode other than
            // the arch view. Example: selecting two teeth disables it.
            if (m_selectedPatient.IsValid
                && _chartingEngineManager.SelectedToothPositions.Length == 1
                && m_chartingEngineMode != EEngineFlavor.Arch)
            {
                ToolbarsManager.Tools["SurfacePaintMenuItem"].SharedProps.Enabled = true;
            }
            else
            {
                ToolbarsManager.Tools["SurfacePaintMenuItem"].SharedProps.Enabled = false;
            }
        }

        private void EditSurfacePaintingHandlerForChartingControl_SelectionChanged(Rallato.Common.Mouth.EToothPosition[] selection)
        {
            // Attached to every engine in SetChartingEngine, so the surface-paint item follows
            // each selection change.
            SetSurfacePaintMenuItemEnabledState();
        }

        #region - Pane Event Handling

        private void DockManager_PaneDeactivate(object sender, Infragistics.Win.UltraWinDock.ControlPaneEventArgs e)
        {
            // When a pane is closed, its control drops the patient data so it stops showing the
            // patient.
            if (e.Pane.Closed)
            {
                if (e.Pane.Control is TxExplorerBar)
                {
                    (e.Pane.Control as TxExplorerBar).SelectedPatient = null;
                }
                else if (e.Pane.Control is ClinicalNotesControl)
                {
                    (e.Pane.Control as ClinicalNotesControl).PatientProgressItems = null;
                    (e.Pane.Control as ClinicalNotesControl).UseProvider = null;
                }
            }

            // The image toggle is unchecked on any deactivation of the image pane, closed or not,
            // and rechecked when it is activated.
            if (e.Pane.Control is Img.Control.ImagePane)
            {
                InitializeCheckMenuItem("ImageToggleImagePaneMenuItem", false);
            }
        }

        private void DockManager_PaneActivate(object sender, Infragistics.Win.UltraWinDock.ControlPaneEventArgs e)
        {
            if (e.Pane.Control is Img.Control.ImagePane)
            {
                InitializeCheckMenuItem("ImageToggleImagePaneMenuItem", true);
            }
        }

        private void DockManager_PaneHidden(object sender, Infragistics.Win.UltraWinDock.PaneHiddenEventArgs e)
        {
            // If the hidden pane was active, focus moves to the 2D control. The "as" cast yields
            // null if that control is not a UserControl.
            if (e.Pane.IsActive)
            {
                ActiveControl = m_teeth2dControl as UserControl;
            }
        }
        #endregion
        private void DockManager_BeforePaneButtonClick(object sender, Infragistics.Win.UltraWinDock.CancelablePaneButtonEventArgs e)
        {
            // Close is not cancelled. For panes whose key is not reserved, the control is hidden
            // and detached from the pane while dock layout is suspended; reserved panes keep their
            // control.
            if (e.Button == PaneButton.Close && e.Pane is DockableControlPane)
            {
                DockableControlPane pane = e.Pane as DockableControlPane;

                DockManager.SuspendLayout();

                if (!_reservedPaneKeys.Contains(pane.Key) && pane.Control != null)
                {
                    pane.Control.Visible = false;
                    pane.Control = null;
                }

                DockManager.ResumeLayout();
            }
        }

        #endregion
    }
}
