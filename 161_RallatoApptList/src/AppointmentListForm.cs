/*
 * Runs the appointment list window, which shows appointments from an ApptListBroker in a list
 * control and keeps the toolbars, menus and status labels in step with the current selection. The
 * constructor subscribes to the broker's appointment events: load complete, load error, delete and
 * change. The load handler starts the cache load. Each reload handler saves the selection,
 * rebuilds the list from the broker's AppointmentCache, then reselects the same appointments by
 * AppointId. The selection handler passes the single or multiple selection to the broker and
 * enables or disables the toolbar items to match.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Rallato.Controls.Welvavel;
using Rallato.Common.Broker;
using Rallato.SettingsEngine;
using System.Collections.Generic;
using Rallato.POAssist.Appointments;
using Rallato.Common;
using Rallato.Common.Appointment;
using Persist;
using Rallato.Shared.Legacy;
using Rx.Client;
using Rallato.PORep;
using System.Linq;

namespace Rallato.ApptList
{
    /// <summary>
    /// Summary description for AppointmentListForm.
    /// </summary>
    public partial class AppointmentListForm : System.Windows.Forms.Form, ISettingEngineAware
    {
        private const string CUSTFILENAME = "AppointmentList";
        /// <summary>
        /// Custom window message ID that WndProc answers with the selected appointment's ID instead
        /// of passing it to the base form.
        /// </summary>
        private const int SELECTEDAPPTWINDOWSMESSAGE = 0x0467; //must match Appt APIs RelatedForm.cs const

        /// <summary>
        /// Status items built by ResetStatusMenus; replaced with a new list on every cache load.
        /// </summary>
        private List<ToolStripMenuItem> _statusMenuItems;

        private ApptListBroker _broker;
        private List<ToolStripItem> _apptListdefaultToolStrip1Items;
        private List<ToolStripItem> _apptListcurrentToolStrip1Items;
        private List<ToolStripItem> _apptListdefaultToolStrip2Items;
        private List<ToolStripItem> _apptListcurrentToolStrip2Items;
        /// <summary>
        /// Held in a field so ResetStatusMenus can detach the same delegate instance from old menu
        /// items before clearing them.
        /// </summary>
        private EventHandler _statusClickEventHandler;
        /// <summary>
        /// Fires every 1000 ms once started; its Tick handler is attached in the constructor.
        /// </summary>
        private Timer editAppointmentCooldownTimer = new Timer { Interval = 1000 };
        /// <summary>
        /// Selection saved across a list reload; set by SetPrevSelectedAppointments and set back to
        /// null by ClearPrevSelectedAppointments, so it is only non-null during a reload.
        /// </summary>
        private List<object> _prevSelectedAppts;
        private bool _editingAppointment;
        private const int SEARCH_BAR_BUFFER = 17;

        public AppointmentListForm()
        {
            _broker = new ApptListBroker();

            InitializeComponent();

            // Canadian region: the SSN column is relabelled with the regional TIN string, and the
            // eligibility menu item and column are hidden.
            if (BussinessRegionGetter.BusinessRuleRegion == EBusinessRuleRegion.Canada)
            {
                olvColSSN.Text = RegionSpecificStringGetter.GetTINString(true);
                olvColSSN.ToolTipText = "Social Insurance Number";
                eligibilityToolStripMenuItem.Visible = false;
                _welvavelControl.AllColumns.Remove(olvColElig);
            }
            _MaxToolTip.SetToolTip(_MaxRecordsWarningLabel, _broker.GetMaxNumberRecordsToolTip());

            SetupDefaultToolStripButtons();
            SetupCurrentToolStripButtons();
            DisableToolStripItems();
            SetDateColumnFormatting();
            SetImageColumnsForGlyphDisplay();

            // Uses the form's width at construction time, so the second panel starts 350 px wide.
            _welvavelControl.SplitDistance = this.Width - 350; // fixed 350 px width for the child list
            _welvavelControl.SortGroupItemsByPrimaryColumn = false;

            _statusClickEventHandler = new EventHandler(StatusMenuItemClickHandler);

            _welvavelControl.CellEditActivation = ObjectListView.CellEditActivateMode.DoubleClick;
            editAppointmentCooldownTimer.Tick += new EventHandler(EditAppointmentCooldownTimer_Tick);

            _welvavelControl.PanelWidthChanged += new SplitterEventHandler(WelvavelControl_PreviewWidthChanged);
            
            // Reading Handle forces the list control's window handle to be created here, before
            // the form is shown.
            _broker.WelvavelControlHandle = _welvavelControl.Handle;

            // Load errors come through a key with an Unknown view operation type, kept apart from
            // the EntityOperation key used for a successful load.
            _broker.Subscribe(new SubscriptionKey(EViewOperationType.Unknown, EOperationType.CacheLoadComplete, EEntityType.Appointment), new RallatoSubscriptionEvent(OnLoadError));
            _broker.Subscribe(new SubscriptionKey(EViewOperationType.EntityOperation, EOperationType.CacheLoadComplete, EEntityType.Appointment), new RallatoSubscriptionEvent(OnCacheLoadComplete));
            _broker.Subscribe(new SubscriptionKey(EViewOperationType.EntityOperation, EOperationType.Deleted, EEntityType.Appointment), new RallatoSubscriptionEvent(OnApptsDeleted));
            _broker.Subscribe(new SubscriptionKey(EViewOperationType.EntityOperation, EOperationType.Changed, EEntityType.Appointment), new RallatoSubscriptionEvent(OnApptsChanged));

            // Must run after the toolbar buttons are set up, because it copies their current text,
            // image and Enabled state into the menu.
            BuildSwitchToBar(toolStrip1, switchToToolStripMenuItem);
            SetToolStripButtonImage();
            _prevSelectedAppts = null;
        }

        protected override void WndProc(ref Message m)
        {
            // The message is handled fully here and not passed to base.WndProc. m.Result is only
            // set when an appointment is selected and has no patient record; in any other case it
            // is left unchanged.
            if(m.Msg == SELECTEDAPPTWINDOWSMESSAGE)
            {
                // returns the currently selected appointment
                if (_broker.GetSelectedAppointment() != null && !_broker.GetSelectedAppointment().HasPatientRecord)
                {
                    m.Result = (IntPtr)_broker.GetSelectedAppointmentID();
                }
            }
            else
            {
                base.WndProc(ref m);
            }
        }

        /// <summary>
        /// Rebuilds populateMe as a menu copy of the toolbar. Items with empty Text are skipped. A
        /// drop-down button becomes a submenu holding copies of its own items, one level deep.
        /// </summary>
        private void BuildSwitchToBar(ToolStrip switchToBar, ToolStripMenuItem populateMe)
        {
            populateMe.DropDownItems.Clear();
            foreach (ToolStripItem toolBarItem in switchToBar.Items)
            {
                if (toolBarItem.Text.Length > 0)
                {
                    // The returned index finds the new menu item so that the drop-down's children
                    // can be added under it.
                    var newIndex = DynamicAddItemToMenu(populateMe, toolBarItem);

                    //check if the button is a dropdownbutton if it is then loop through the dropdown items and
                    //add a menu item for each
                    if (toolBarItem is ToolStripDropDownButton)
                    {
                        foreach (ToolStripItem dropDownItem in (toolBarItem as ToolStripDropDownButton).DropDownItems)
                        {
                            DynamicAddItemToMenu((ToolStripMenuItem)populateMe.DropDownItems[newIndex], dropDownItem);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Makes a menu item that looks like the toolbar item and reacts like it, and returns its
        /// index in populateMe's drop-down list.
        /// </summary>
        private static int DynamicAddItemToMenu(ToolStripMenuItem populateMe, ToolStripItem toolBarItem)
        {
            ToolStripMenuItem newItem = new System.Windows.Forms.ToolStripMenuItem();
            newItem.Name = toolBarItem.Name + "MI";
            newItem.Image = toolBarItem.Image;
            newItem.ToolTipText = toolBarItem.ToolTipText;
            newItem.Text = toolBarItem.Text;
            newItem.Enabled = toolBarItem.Enabled;

            // Component keeps its event handlers in the non-public "events" field. Giving the menu
            // item the same handler list as the toolbar item means clicking the menu item runs the
            // handlers attached to the button. Handlers attached to the button later also run for
            // the menu item, because the list is the same object.
            System.Reflection.FieldInfo f = typeof(System.ComponentModel.Component).GetField("events", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            object val = f.GetValue(toolBarItem);
            f.SetValue(newItem, val);
            return populateMe.DropDownItems.Add(newItem);
        }

        private void ApptList_Load(object sender, System.EventArgs e)
        {
            SettingsEngine.SettingsEngine.ApplySettingFile(this, CUSTFILENAME, ESettingFileType.Startup, "");
            PopulateThemesComboBox();
            // The handler is detached while the date is set from BaseDate, so that this first
            // assignment does not act as a user change; it is reattached straight after.
            _toDatePicker.ValueChanged -= ToDateControl_ValueChanged;
            _toDatePicker.Value = _broker.BaseDate;
            _toDatePicker.ValueChanged += ToDateControl_ValueChanged;
            // Starts loading the broker's cache; the list itself is filled in OnCacheLoadComplete.
            _broker.LoadCachedData();
        }

      private void PopulateThemesComboBox()
      {
         // The handler stays detached while the items are filled and a start-up theme is picked.
         // It is reattached after the try/catch, so it comes back even if filling the box throws.
         _themesComboBox.SelectedIndexChanged -= ThemesComboBox_SelectedIndexChanged;
         try
         {
            _themesComboBox.Items.Clear();

            if (_broker.ThemeMan.AvailableThemes.Count > 0)
            {
               _themesComboBox.Items.AddRange(_broker.ThemeMan.GetAvailableThemesForComboBox().ToArray());
               _themesComboBox.SelectedItem = _broker.ThemeMan.GetStartUpThemeToSelect();

               // SelectedIndex stays -1 when the start-up theme is not one of the items added.
               if (_themesComboBox.SelectedIndex == -1)
               {
                  //selected theme is not available so default to first one in the list
                  _themesComboBox.SelectedIndex = 0;
               }
            }
         }
         catch (Exception ex)
         {
            MessageBox.Show("Error populating theme combo box : " + ex.Message);
         }
         _themesComboBox.SelectedIndexChanged += ThemesComboBox_SelectedIndexChanged;
      }

        private void OnLoadError(SubscriptionKey key, object[] data)
        {
            progressBarMain.Visible = false;
            MessageBox.Show("Error loading the requested data.");
        }

        /// <summary>
        /// An empty or null data array means the delete did not come from this form. In that case
        /// the whole cache is reloaded. Otherwise only the given rows are removed.
        /// </summary>
        private void OnApptsDeleted(SubscriptionKey key, object[] data)
        {
            // If the delete call did not come from our manual delete we have to 
            // clear out the cache so it gets reloaded
            if (data == null || data.Length == 0)
            {
                RefreshCaches();
            }
            else
            {
                _welvavelControl.RemoveObjects(data);
                _welvavelControl.BuildList();
                //all work around to appease callback signature
                EventArgs ea = new EventArgs();
                // The selection handler is run by hand so the toolbar state matches a selection
                // that may have shrunk when the rows were removed.
                WelvavelControl_SelectionChanged(_welvavelControl, ea);
            }
        }

        private void OnApptsChanged(SubscriptionKey key, object[] data)
        {
            try
            {
                // The list is rebuilt from the broker's cache. The selection is saved first so
                // SetSelectedObjects can restore it afterwards. Any exception is only written to
                // the console, so the list may be left partly rebuilt.
                SetPrevSelectedAppointments();
                _welvavelControl.ClearObjects();
                _welvavelControl.SetObjects(_broker.AppointmentCache);
                DisplayStatusLabelValues();
                SetSelectedObjects();
                ClearPrevSelectedAppointments();
            }
            catch (Exception ex)
            {
                Console.WriteLine("An error occurred: " + ex.Message);
            }
        }

        private void SetSelectedObjects()
        {
            // Matches the saved rows to the new rows by AppointId and selects the new row objects,
            // since the saved references may no longer be in the list. For example, if the saved
            // rows were IDs 5 and 9 and only 9 is still loaded, just row 9 is selected. Needs
            // _prevSelectedAppts to be non-null, and every item here must be an
            // ApptListPreviewRecord or the cast throws.
            _welvavelControl.SelectedObjects = _prevSelectedAppts.Cast<ApptListPreviewRecord>().Join(_welvavelControl.Objects.Cast<ApptListPreviewRecord>(), apptRec => apptRec.AppointId, apptRec2 => apptRec2.AppointId, (apptRec, apptRec2) => apptRec2).ToList();
        }

        private void OnCacheLoadComplete(SubscriptionKey key, object[] data)
        {
            try
            {
                SetPrevSelectedAppointments();
                // The search text is cleared on every full load, before the new objects are set.
                searchBarMain.Text = string.Empty;
                _welvavelControl.ClearObjects();
                // Called before SetObjects, so the new rows are drawn with the current status and
                // provider colours.
                SetStatusAndProvColors();
                _welvavelControl.SetObjects(_broker.AppointmentCache);
                DisplayStatusLabelValues();
                ResetStatusMenus();

                if (_broker.IsAllDateTheme())
                {
                    DisableDatePicker();
                }
                else
                {
                    EnableDatePicker();
                }

                var columnSettings = _broker.LastTheme.ColumnSettings;

                if (columnSettings != null)
                {
                    // Applies the theme's saved column layout, then saves the control's resulting
                    // state back into the theme's ColumnBytes so the two match.
                    _welvavelControl.RestoreState(ApptViewSetupTheme.ConvertStringToColumnSettings(columnSettings));
                    //also update the theme bin with these
                    _broker.LastTheme.ColumnBytes = _welvavelControl.SaveState();
                }

                EventArgs ea = new EventArgs();
                // Updates the broker's selection and the toolbar state. This runs before the saved
                // selection is restored on the next line.
                WelvavelControl_SelectionChanged(_welvavelControl, ea);
                SetSelectedObjects();
                ClearPrevSelectedAppointments();

                progressBarMain.Visible = false;

                if(_broker.IsMaxNumberOfRecordsLoaded())
                {
                  _MaxRecordsWarningLabel.Visible = true;
                }
                else
                {
                  _MaxRecordsWarningLabel.Visible = false;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("An error occurred: " + ex.Message);
            }
        }

        private void StatusMenuItemClickHandler(object sender, EventArgs e)
        {
            // Nothing happens without a selection or without the EditAppointments right.
            if(_welvavelControl.SelectedObjects == null || _welvavelControl.SelectedObjects.Count < 1)
            {
                return;
            }

            if (Password.CheckRights(Rallato.Common.Security.EPermission.EditAppointments))
            {
                var clickedItem = sender as ToolStripMenuItem;

                List<IApptListViewRecord> selectedAppts = new List<IApptListViewRecord>();
                foreach (IApptListViewRecord apptRec in _welvavelControl.SelectedObjects)
                {
                    selectedAppts.Add(apptRec);
                }
                // The clicked menu item's text is the status description, which the broker uses to
                // pick the status for every selected appointment.
                _broker.SetAppointmentStatuses(selectedAppts, clickedItem.Text);
            }
        }

        private void ResetStatusMenus()
        {
            // Old items lose their click handler before the list is cleared, so a removed item
            // cannot still change a status.
            if (statusToolStripMenuItem.DropDownItems != null)
            {
                // Each drop-down item is cast to ToolStripMenuItem, so any other item type here
                // would throw.
                foreach (ToolStripMenuItem w in statusToolStripMenuItem.DropDownItems)
                {
                    w.Click -= _statusClickEventHandler;
                }
                statusToolStripMenuItem.DropDownItems.Clear();
            }

            if (statusToolStripMenuItemContext.DropDownItems != null)
            {
                foreach (ToolStripMenuItem contextMenuItem in statusToolStripMenuItemContext.DropDownItems)
                {
                    contextMenuItem.Click -= _statusClickEventHandler;
                }
                statusToolStripMenuItemContext.DropDownItems.Clear();
            }

            _statusMenuItems = new List<ToolStripMenuItem>();

            // Colours are indexed in parallel with the descriptions through i, so the colour list
            // needs at least as many entries as there are descriptions.
            List<Color> cols = _broker.GetStatusColorList();
            int i = 0;

            foreach (string s in _broker.GetStatusDescriptions())
            {
                ToolStripMenuItem mi = new ToolStripMenuItem(s);
                ToolStripMenuItem cmi = new ToolStripMenuItem(s);

                // One 10x10 swatch filled with the status colour; the main menu item and the
                // context menu item share the same bitmap.
                Bitmap bm = new Bitmap(10, 10);
                using (Graphics g = Graphics.FromImage(bm))
                {
                    using (SolidBrush b = new SolidBrush(cols[i]))
                    {
                        g.FillRectangle(b, 0, 0, 10, 10);
                    }
                }
                mi.Image = bm;
                cmi.Image = bm;
                i++;

                mi.Click += _statusClickEventHandler;
                cmi.Click += _statusClickEventHandler;

                statusToolStripMenuItem.DropDownItems.Add(mi);
                statusToolStripMenuItemContext.DropDownItems.Add(cmi);
            }
        }

        private void RefreshCaches()
        {
            // The progress bar is shown here and hidden again in OnCacheLoadComplete or
            // OnLoadError.
            progressBarMain.Visible = true;
            _broker.LoadCachedData();
        }

        private void SetPrevSelectedAppointments()
        {
            if (_prevSelectedAppts != null)
            {
                _prevSelectedAppts.Clear();
            }
            _prevSelectedAppts = new List<object>();

            // The code treats a SelectedIndex other than -1 as exactly one selected row; otherwise
            // it copies the whole selection, which may be empty.
            if (_welvavelControl.SelectedIndex != -1)
            {
                _prevSelectedAppts.Add(_welvavelControl.SelectedObject);
            }
            else
            {
                _prevSelectedAppts = _welvavelControl.SelectedObjects.Cast<object>().ToList();
            }
        }

        private void ClearPrevSelectedAppointments()
        {
            if (_prevSelectedAppts != null)
            {
                _prevSelectedAppts.Clear();
            }
            _prevSelectedAppts = null;
        }

        private void WelvavelControl_SelectionChanged(object sender, EventArgs e)
        {
            // Single selection: the broker gets the one appointment and its multi-selection is
            // cleared. With multiple or no rows selected it is the other way round, so only one of
            // the two is set at a time.
            if (_welvavelControl.SelectedIndex != -1)
            {
                _broker.SetSelectedAppointment(_welvavelControl.SelectedObject);
                _broker.SetSelectedAppointments(null);

                // If the patient is archived, the full toolbar is not enabled; the multi-selection
                // item set is used instead, or everything is disabled when nothing is selected.
                if (!_broker.GetSelectedAppointment().IsPatientArchived)
                {
                    EnableToolStripItems();
                }
                else
                {
                    if (_welvavelControl.SelectedObjects.Count == 0)
                        DisableToolStripItems();
                    else
                        SetToolStripItemsForMultiSelected();
                }
            }
            else
            {
                _broker.SetSelectedAppointments(_welvavelControl.SelectedObjects.Cast<object>().ToList());
                _broker.SetSelectedAppointment(null);
                if (_welvavelControl.SelectedObjects.Count == 0)
                    DisableToolStripItems();
                else
                    SetToolStripItemsForMultiSelected();
            }

            // The toolbar and menu are redrawn by hand after their items were enabled or disabled.
            toolStrip3.Refresh();
            menuStrip1.Refresh();

            SetToolStripButtonImage();
            DisplayStatusLabelValues();
        }

    }
}
