/*
 * Presents contacts in a rolodex list on the left and a closeable tab viewer of preview pages on
 * the right, both fed by one shared Filter whose background load reports start and completion to
 * show and hide a loading overlay. A rolodex selection, a link clicked inside a preview, or a
 * later launch with an /ID argument all end in GotoTab, which reuses a tab already showing the
 * item or builds a page chosen by the item's category reserve type. An idle timer armed from
 * Application.Idle covers the form with a lock button after the configured delay until a password
 * check passes. The bottom module toolbar rebuilds each drop-down on opening from the selected
 * patient and the open patient or referral tabs, launching at once when only one entry exists. The
 * expanded state and window location are saved on close and restored on load.
 */
using Pelnero.Tracing.EventTracking;
using Pelnero.Tracing.EventTracking.Pendo;
using Pelnero.Tracing.EventTracking.Pendo.Enums;
using Rallato.Common;
using Rallato.Common.eDexEntities;
using Rallato.Common.Helpers;
using Rallato.Common.Patient;
using eDex.Common;
using eDex.Controls;
using eDex.DataRecords;
using eDex.HelperForms;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using POAssist = Rallato.POAssist.eDexEntities;

namespace eDex
{
    public partial class EDexForm : Form
    {
        /// <summary>
        /// Patient id from an /ID start-up argument. Filter_OnLoadCompleted uses it once to
        /// preselect that patient and then resets it to 0, so later reloads do not jump back to it.
        /// </summary>
        private int InitialPatientId { get; set; }

        /// <summary>
        /// Null until EDexForm_Load runs, which is why Application_Idle checks it before reading
        /// LockDelay. SettingsButton_Click replaces it with a fresh record after the settings
        /// dialog returns.
        /// </summary>
        private SettingsRecord _settings;
        /// <summary>
        /// Windows Forms timer, so Tick runs on the UI thread and can touch controls directly. It
        /// is armed by Application_Idle, and stopped by its own tick, by GotoTab and by a rolodex
        /// selection.
        /// </summary>
        private readonly Timer _idleTimer = new Timer();
        /// <summary>
        /// Starts true because the designer layout is the expanded width that includes the viewer;
        /// it is persisted as MoreInfoShowing on close.
        /// </summary>
        private bool _moreInfoExpanded = true;

        /// <summary>
        /// When true, start-up shows the list without asking for a password; unlocking after idle
        /// still always asks.
        /// </summary>
        private readonly bool _skipPasswordCheck;
        /// <summary>
        /// Set at the end of EDexForm_Load, so it is null before the form has loaded.
        /// </summary>
        public static EDexForm me;

        /// <summary>
        /// Single item source shared by the rolodex, every preview page and the helper dialogs; its
        /// load events drive the loading overlay.
        /// </summary>
        public Filter DataItemsFilter { get; } = new Filter();

        public EDexForm(bool skipPasswordCheck)
        {
            // Read before InitializeComponent so the id is ready when the first data load
            // completes.
            InitialPatientId = GetPatIdFromCommandLineArgs(Environment.GetCommandLineArgs());

            DataItemsFilter.OnLoadStarted += Filter_OnLoadStarted;
            DataItemsFilter.OnLoadCompleted += Filter_OnLoadCompleted;

            // Warns when the horizontal DPI is not 96; any failure creating the Graphics is
            // swallowed so the check can never stop start-up.
            try
            {
                Graphics temp = this.CreateGraphics();
                if (temp.DpiX != 96.0f)
                {
                    MessageBox.Show($"The recommended Windows DPI for this application is 96.  Your current setting is {temp.DpiX.ToString()} and may cause display issues of the data presented.", @"eDex");
                }
                temp.Dispose();
            }
            catch { }

            PelneroConnection.TestPelneroConnection();

            InitializeComponent();
            // Only the Tick handler is attached here; the timer does not run until
            // Application_Idle arms it.
            _idleTimer.Tick += IdleTimer_Tick;
            _skipPasswordCheck = skipPasswordCheck;
            // With KeyPreview on, the form's KeyUp sees F5 even when a child control such as the
            // rolodex has focus.
            KeyPreview = true;
        }

        /// <summary>
        /// Handles a later launch of the program: if its arguments carry an /ID that matches a
        /// patient among the items already loaded, that patient's tab is shown with a forced
        /// refresh; in every case the form is brought to the front. While items are still loading
        /// no match is found and only the front step happens.
        /// </summary>
        public void NextInstanceStarted(string[] args)
        {
            int patId = GetPatIdFromCommandLineArgs(args);
            if (patId != 0)
            {
                // Only patient items are compared, by PatID; other contact types never match.
                IRoloListDisplayable patient = DataItemsFilter.Items.FirstOrDefault(x => x is PelneroPatient patient && patient.PatID == patId);
                if (patient != null)
                {
                    GotoTab(patient, forceupdate: true);
                }
            }
            BringToFront();
        }

        /// <summary>
        /// Scans the arguments from last to first, so the last /ID wins, comparing the first three
        /// characters case-insensitively. It accepts the id as the next argument ("/ID", "42") or
        /// joined ("/ID42", read from Substring(3) as 42). Returns 0 when no /ID is present or the
        /// number cannot be parsed.
        /// </summary>
        private int GetPatIdFromCommandLineArgs(string[] args)
        {
            int patId = 0;
            int i = args.Length;
            while (i-- > 0)
            {
                string s = args[i].Trim();
                if (string.Compare("/ID", 0, s, 0, 3, true) == 0)
                {
                    try
                    {
                        if (s.Length == 3 && i + 1 <= args.Length)
                        {
                            patId = Convert.ToInt32(args[i + 1]);
                        }
                        else
                        {
                            patId = Convert.ToInt32(s.Substring(3));
                        }
                    }
                    catch
                    {
                        // A parse failure leaves 0, and the break below still ends the scan, so
                        // earlier /ID arguments are not tried.
                        Console.WriteLine(@"Unable to parse command line");
                    }
                    break;
                }
            }

            return patId;
        }

        /// <summary>
        /// Toggles the viewer panel by adding or removing the viewer's width from the form. A width
        /// smaller than the viewer means the panel is collapsed: with the 490-wide viewer, an
        /// 850-wide form collapses to about 360, and 360 &lt; 490 then expands it again. Used by
        /// both expand buttons, the thin side button and EDexForm_Load.
        /// </summary>
        private void ExpandCollapse_Click(object sender, EventArgs e)
        {
            if (Width < viewerTabControl.Width)
            {
                Width += viewerTabControl.Width;
                expandCollaspeButton.Text = "<";
                expandCollapseTBButton.Image = Properties.Resources.lessinfo;
                expandCollapseTBButton.Text = "Less Information";
                viewerTabControl.Enabled = true;
                _moreInfoExpanded = true;
                // Selections made while collapsed are not shown, so expanding reruns the selection
                // handler to bring the viewer up to date.
                RoloControl_SelectedIndexChanged(null, null);
            }
            else
            {
                Width -= viewerTabControl.Width;
                expandCollaspeButton.Text = ">";
                expandCollapseTBButton.Image = Properties.Resources.expandinfo;
                expandCollapseTBButton.Text = "More Information";
                // The viewer is disabled while hidden so it cannot take focus or input off-screen.
                viewerTabControl.Enabled = false;
                _moreInfoExpanded = false;
            }
        }


        private void EDexForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Application.Idle is a static event, so the handler must be removed or it would keep
            // firing for a closed form.
            Application.Idle -= Application_Idle;

            Console.WriteLine(@"-----eDex Application Close-----");

            // Saved state is read back in EDexForm_Load on the next start.
            Properties.Settings.Default.MoreInfoShowing = _moreInfoExpanded;
            Properties.Settings.Default.PreviousLocation = Location;
            Properties.Settings.Default.Save();
        }

        private void StopTimer()
        {
            if (_idleTimer.Enabled)
            {
                _idleTimer.Stop();
            }
        }

        /// <summary>
        /// Start-up sequence: settings are read, referral categories converted on the filter, the
        /// saved expanded state applied, the password checked, the list bound, idle locking enabled
        /// and the saved location restored.
        /// </summary>
        private void EDexForm_Load(object sender, EventArgs e)
        {
            Console.WriteLine(@"-----eDex Application Launch-----");

            _settings = new SettingsRecord();
            // Runs before the rolodex is given the filter, so the list is built from the converted
            // categories.
            HelperFunction.Convert_SplitReferralCategories(DataItemsFilter);
            
            // The designer starts expanded, so collapse is only needed when the saved state says
            // the panel was hidden.
            if (!Properties.Settings.Default.MoreInfoShowing)
            {
                ExpandCollapse_Click(null, null);
            }

            if (_skipPasswordCheck || RallatoApiWrapper.CheckPassword())
            {
                // Binding the filter fills the rolodex; GotoTab then shows whatever it selected
                // first.
                roloControl.SetFilter(DataItemsFilter);
                GotoTab(roloControl.SelectedItem);
            }
            else
            {
                Console.WriteLine(@"Failed password check");
                Close();
            }

            // Idle locking is enabled only after the password step.
            Application.Idle += Application_Idle;

            // A screen counts as not showing the form when the form's bounds miss it on either
            // axis; if every screen misses, the saved position is off all current monitors and the
            // form is centred on the primary screen.
            Location = Properties.Settings.Default.PreviousLocation;
            int screenCount = Screen.AllScreens.Length;
            int notShowing = 0;

            for (int i = 0; i < screenCount; i++)
            {
                Screen s = Screen.AllScreens[i];
                if (s.Bounds.Right < Bounds.Left || s.Bounds.Left > Bounds.Right ||
                    s.Bounds.Top > Bounds.Bottom || s.Bounds.Bottom < Bounds.Top)
                {
                    notShowing++;
                }
            }

            if (notShowing == screenCount)
            {
                // Example: a 1920x1080 primary screen and an 850x687 form give x = 960 - 425 = 535
                // and y = 540 - 343 = 197, using integer division.
                int x = ((Screen.PrimaryScreen.Bounds.Width / 2) - (Bounds.Width / 2));
                int y = ((Screen.PrimaryScreen.Bounds.Height / 2) - (Bounds.Height / 2));
                Location = new Point(x, y);
            }

            // A tracking event is published before the static reference is set.
            PublishOpenTrackingEvent();
            me = this;
        }

        /// <summary>
        /// The overlay stays in place unless the password check succeeds; once hidden,
        /// Application_Idle can arm the timer again.
        /// </summary>
        private void LockedButton_Click(object sender, EventArgs e)
        {
            if (RallatoApiWrapper.CheckPassword())
            {
                lockedButton.SendToBack();
                lockedButton.Enabled = false;
                lockedButton.Visible = false;
            }
        }

        /// <summary>
        /// Idle fires each time the message queue empties, so the timer is armed only when a
        /// non-zero delay is set, it is not already running and the form is not locked. Because a
        /// running timer is never restarted here, ordinary input does not push the deadline back;
        /// only GotoTab or a rolodex selection stops it. LockDelay is used directly as the interval
        /// in milliseconds, and the zero check keeps an invalid interval of 0 from being set.
        /// </summary>
        private void Application_Idle(object sender, EventArgs e)
        {
            if (_settings != null && _settings.LockDelay != 0 && !_idleTimer.Enabled && !lockedButton.Visible)
            {
                _idleTimer.Interval = (int)_settings.LockDelay;
                _idleTimer.Stop();
                _idleTimer.Start();
            }
        }

        /// <summary>
        /// Stopping first makes each arming fire once. Locking happens only when this form is the
        /// only open form, so an open dialog prevents it; the next idle re-arms the timer.
        /// </summary>
        private void IdleTimer_Tick(object sender, EventArgs e)
        {
            _idleTimer.Stop();

            if (Application.OpenForms.Count == 1)
            {
                // When minimized, the client rectangle does not reflect the normal size, so the
                // restore bounds size the overlay instead.
                Rectangle ourBounds = DisplayRectangle;
                if (WindowState == FormWindowState.Minimized)
                {
                    ourBounds = RestoreBounds;
                }

                // The disabled, hidden designer button is stretched over the whole form and
                // enabled, blocking every other control until it is clicked.
                lockedButton.BringToFront();
                lockedButton.Size = new Size(ourBounds.Width, ourBounds.Height);
                lockedButton.Location = new Point(0, 0);
                lockedButton.Enabled = true;
                lockedButton.Visible = true;
            }
        }

        private void EDexForm_KeyUp(object sender, KeyEventArgs e)
        {
            // F5 is ignored while a load is in progress so a second reload cannot start on top of
            // it.
            if (e.KeyCode == Keys.F5 && !DataItemsFilter.Refreshing)
            {
                RefreshClick(null, null);
            }
        }

        private void RoloControl_RequestingClear(object sender, EventArgs e)
        {
            ClearCurrentTabs();
        }

        private void LoadingControl_AbortRequested(object sender, EventArgs e)
        {
            DataItemsFilter.ForceDataLoadAbort();
        }

        /// <summary>
        /// Runs when the filter finishes loading. Disabling the overlay also clears the flag that
        /// RoloControl_SelectedIndexChanged reads to ignore selections during a load.
        /// </summary>
        private void Filter_OnLoadCompleted(List<IRoloListDisplayable> data)
        {
            loadingControl1.Enabled = false;
            loadingControl1.SendToBack();
            roloControl.ResetSearchText();

            // The start-up patient is handed to the rolodex for selection on its next data load,
            // then cleared so the request happens only once, even when no patient matched.
            if (InitialPatientId != 0)
            {
                IRoloListDisplayable patient = data.FirstOrDefault(x => x is PelneroPatient patient && patient.PatID == InitialPatientId);
                if (patient != null)
                {
                    roloControl.SelectEntityOnNextDataLoad(patient);
                }
                
                InitialPatientId = 0;
            }
        }

        private void Filter_OnLoadStarted(object sender, EventArgs e)
        {
            loadingControl1.Enabled = true;
            loadingControl1.BringToFront();
            loadingControl1.Visible = true;
            // The overlay is enabled here, and that Enabled state is what suppresses selection
            // handling until the load completes.
            loadingControl1.Location = new Point(2, 2);
        }

        /// <summary>
        /// Fills a page and makes it the selected tab. Every page holds one IPreviewControl as its
        /// first child, and the code treats the second child of viewerTabControl as the TabControl
        /// that holds the pages. The page is added only when it is not already in that control, so
        /// reused tabs are not duplicated.
        /// </summary>
        private void SetupTab(TabPage tab, IRoloListDisplayable item, bool forceupdate)
        {
            IPreviewControl page = (IPreviewControl)tab.Controls[0];
            page.initPreview();
            page.SetDataObject(item, DataItemsFilter, forceupdate);
            tab.Text = item.Name;
            if (((TabControl)viewerTabControl.Controls[1]).Controls.IndexOf(tab) == -1)
                ((TabControl)viewerTabControl.Controls[1]).Controls.Add(tab);
            ((TabControl)viewerTabControl.Controls[1]).SelectedTab = tab;
        }

        /// <summary>
        /// Ignored while collapsed or while a load is running; otherwise the item is shown with a
        /// forced refresh, and unrelated tabs are cleared.
        /// </summary>
        private void RoloControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            StopTimer();

            if (_moreInfoExpanded)
            {
                IRoloListDisplayable item = roloControl.SelectedItem;
                if (!loadingControl1.Enabled)
                {
                    GotoTab(item, true, true);
                }
            }
        }

        /// <summary>
        /// Chooses the tab for an item. A tab whose preview already has the item selected is
        /// reused. Failing that, when clearTabs is set, a single remaining tab of the same type is
        /// reused and anything else is cleared. Without clearTabs a new tab is added beside the
        /// existing ones, which is how linked records open in extra tabs. A null item or one
        /// without a category clears all tabs. Exceptions are logged and the previous cursor is
        /// restored afterwards.
        /// </summary>
        private void GotoTab(IRoloListDisplayable item, bool forceupdate = false, bool clearTabs = false)
        {
            StopTimer();

            Cursor previousCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                if (item?.CType != null)
                {
                    TabPage selTab = null;

                    foreach (TabPage page in ((TabControl)viewerTabControl.Controls[1]).TabPages)
                    {
                        if (((IPreviewControl)page.Controls[0]).HasSelection(item))
                        {
                            selTab = page;
                            break;
                        }
                    }

                    if (selTab == null && clearTabs)
                    {
                        if (((TabControl)viewerTabControl.Controls[1]).TabCount == 1)
                        {
                            TabPage onlyPage = ((TabControl)viewerTabControl.Controls[1]).TabPages[0];
                            if (((IPreviewControl)onlyPage.Controls[0]).isType(item))
                            {
                                selTab = onlyPage;
                            }
                            else
                            {
                                ClearCurrentTabs();
                            }
                        }
                        else
                        {
                            ClearCurrentTabs();
                        }
                    }

                    // A new page is built only when no existing tab was chosen above.
                    selTab ??= ConstructNewPage(item);

                    // Hide the tab control while we add the new tab
                    ((TabControl)viewerTabControl.Controls[1]).Visible = false;
                    ((TabControl)viewerTabControl.Controls[1]).SuspendLayout();
                    // The tab control is hidden with layout suspended while the page is filled,
                    // and shown again afterwards.
                    selTab.SuspendLayout();

                    SetupTab(selTab, item, forceupdate);

                    // Show it again.
                    selTab.ResumeLayout();
                    ((TabControl)viewerTabControl.Controls[1]).ResumeLayout();
                    ((TabControl)viewerTabControl.Controls[1]).Visible = true;
                }
                else
                {
                    ClearCurrentTabs();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(@"There was an error selecting the tab: " + ex.Message + "\n" + ex.StackTrace);
            }

            Cursor.Current = previousCursor;
        }

        /// <summary>
        /// Each page is detached and disposed before the collection is emptied.
        /// </summary>
        private void ClearCurrentTabs()
        {
            foreach (TabPage tabPage in ((TabControl)viewerTabControl.Controls[1]).TabPages)
            {
                DecouplePageControlEvents(tabPage);
            }

            ((TabControl)viewerTabControl.Controls[1]).TabPages.Clear();
        }

        /// <summary>
        /// Unsubscribing stops a discarded preview from routing link requests to this form; its
        /// data is cleared before the page is disposed.
        /// </summary>
        private void DecouplePageControlEvents(TabPage page)
        {
            foreach (Control control in page.Controls)
            {
                if (control is IPreviewControl previewControl)
                {
                    previewControl.OnRequestNewPreview -= OnRequestNewPreview;
                    previewControl.ClearData();
                }
            }

            page.Dispose();
        }

        /// <summary>
        /// Closes one tab and selects the one to its left. Example: closing index 2 of 4 selects
        /// index 1; closing index 0 keeps the default selection.
        /// </summary>
        private void CloseIndividualTab(int index)
        {
            TabControl tabControl = (TabControl)viewerTabControl.Controls[1];
            TabPage page = tabControl.TabPages[index];

            DecouplePageControlEvents(page);

            tabControl.TabPages.Remove(page);

            if (tabControl.TabCount > 0 && index != 0)
            {
                tabControl.SelectedIndex = index - 1;
            }
        }

        /// <summary>
        /// Maps the item's category reserve type to a preview control, with every unlisted type
        /// falling back to the custom contact control. The item's CType must be a ContactCategory;
        /// any other type throws here and the exception is caught and logged by GotoTab. The page
        /// is subscribed to link requests here, and its title is set later in SetupTab.
        /// </summary>
        private TabPage ConstructNewPage(IRoloListDisplayable item)
        {
            IPreviewControl page = null;
            ECategoryReservedType resCat = ((POAssist.ContactCategory)item.CType).ReserveType;
            switch (resCat)
            {
                case ECategoryReservedType.NonPatientPatient:
                case ECategoryReservedType.ActivePatient:
                case ECategoryReservedType.ArchivedPatient:
                case ECategoryReservedType.InactivePatient:
                    page = new PatientInfoControl();
                    break;

                case ECategoryReservedType.Employers:
                    page = new EmployerInfoControl();
                    break;

                case ECategoryReservedType.InsuranceCarriers:
                    page = new InsuranceInfoControl();
                    break;

                case ECategoryReservedType.Lab:
                    page = new LabInfoControl();
                    break;

                case ECategoryReservedType.ReferredTo:
                case ECategoryReservedType.ReferredByPatient:
                case ECategoryReservedType.ReferredFrom:
                    page = new ReferralInfoControl();
                    break;

                case ECategoryReservedType.Staff:
                case ECategoryReservedType.Provider:
                    page = new StaffInfoControl();
                    break;

                case ECategoryReservedType.Pharmacies:
                    page = new PharmacyControl();
                    break;

                case ECategoryReservedType.PrimaryCarePhysicians:
                    page = new PrimaryCarePhysControl();
                    break;

                default:
                    page = new CustomContactInfoControl();
                    break;
            }

            TabPage newPage = new TabPage();

            page.OnRequestNewPreview += OnRequestNewPreview;
            newPage.Controls.Add((Control)page);

            return newPage;
        }

        /// <summary>
        /// Opens a linked record that a preview asked for by id and category; null arguments are
        /// ignored. Patient records load from the trimmed string id and take their category from
        /// the loaded patient's status instead of the passed one. Other types need DBID to be a
        /// boxed int and keep the passed category. When a load fails nothing opens. GotoTab is
        /// called without clearing, so the record opens in an additional tab.
        /// </summary>
        private void OnRequestNewPreview(object DBID, POAssist.ContactCategory cat)
        {
            if (cat != null && DBID != null)
            {
                ECategoryReservedType resCat = cat.ReserveType;

                if (resCat == ECategoryReservedType.NonPatientPatient ||
                    resCat == ECategoryReservedType.ActivePatient ||
                    resCat == ECategoryReservedType.ArchivedPatient ||
                    resCat == ECategoryReservedType.InactivePatient)
                {
                    PelneroPatient newDent = new PelneroPatient();
                    if (newDent.Load(DBID.ToString().TrimEnd()))
                    {
                        newDent.CType = DataItemsFilter.CategoryById((long)POAssist.ContactCategory.PatientStatusToCategory(newDent.Status));
                        GotoTab(newDent);
                        return;
                    }
                }
                else if (resCat == ECategoryReservedType.Pharmacies ||
                    resCat == ECategoryReservedType.PrimaryCarePhysicians)
                {
                    var contact = new POAssist.eDexContact((int)DBID);
                    if (contact != null)
                    {
                        contact.CType = cat;
                        GotoTab(contact);
                        return;
                    }
                }
                else if (resCat == ECategoryReservedType.InsuranceCarriers)
                {
                    PelneroInsCarrier newDent = new PelneroInsCarrier();
                    if (newDent.Load((int)DBID))
                    {
                        newDent.CType = cat;
                        GotoTab(newDent);
                        return;
                    }
                }
                else if (resCat == ECategoryReservedType.Employers)
                {
                    PelneroEmployer newEmp = new PelneroEmployer();
                    if (newEmp.Load((int)DBID))
                    {
                        newEmp.CType = cat;
                        GotoTab(newEmp);
                    }
                }
                else
                {
                    PelneroEDexContact newContact = new PelneroEDexContact();
                    if (newContact.Load((int)DBID))
                    {
                        newContact.CType = cat;
                        GotoTab(newContact);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Closing is refused when only one tab is left, so the viewer always keeps a page.
        /// </summary>
        private void viewerTabControl_NewCloseTabRequest(int index)
        {
            // don't close last page, no pun intended...
            if (((TabControl)viewerTabControl.Controls[1]).TabCount > 1)
            {
                CloseIndividualTab(index);
            }
        }

        /// <summary>
        /// Only the right button closes; the tab under the pointer is found by testing each tab's
        /// rectangle, and the last remaining tab is kept.
        /// </summary>
        private void viewerTabControl_DblClickRequest(object sender, MouseEventArgs e)
        {
            // make sure we aren't closing the last tab
            if (e.Button == MouseButtons.Right)
            {
                if (((TabControl)viewerTabControl.Controls[1]).TabCount == 1)
                {
                    return;
                }
                
                for (int i = 0; i < ((TabControl)viewerTabControl.Controls[1]).TabCount; i++)
                {
                    if (((TabControl)viewerTabControl.Controls[1]).GetTabRect(i).Contains(e.Location))
                    {
                        CloseIndividualTab(i);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Filter events are suspended around the dialog call so changes made in it do not fire
        /// list updates midway; they resume afterwards.
        /// </summary>
        private void LaunchSetupCategory(object sender, EventArgs e)
        {
            DataItemsFilter.SuspendEvents();

            CategorySetupForm.Launch(DataItemsFilter);

            DataItemsFilter.ResumeEvents();
        }

        private void LaunchNewContact(object sender, EventArgs e)
        {
            DataItemsFilter.SuspendEvents();

            AddNewCustomContact.Launch(-1, DataItemsFilter);

            DataItemsFilter.ResumeEvents();
        }

        /// <summary>
        /// Tabs are cleared before the reload starts so no page keeps showing data from the old
        /// load; the filter's start and complete events handle the overlay.
        /// </summary>
        private void RefreshClick(object sender, EventArgs e)
        {
            ClearCurrentTabs();
            DataItemsFilter.ThreadLoadItems(true);
        }

        /// <summary>
        /// The settings are reloaded after the dialog returns so a new lock delay takes effect. A
        /// running timer is restarted with the new interval; a stopped one picks it up on the next
        /// idle.
        /// </summary>
        private void SettingsButton_Click(object sender, EventArgs e)
        {
            SettingsForm.Launch(_settings);
            _settings = new SettingsRecord();
            if (_idleTimer.Enabled)
            {
                _idleTimer.Stop();
                _idleTimer.Interval = (int)_settings.LockDelay;
                _idleTimer.Start();
            }
        }

        private void LaunchFilterSelect(object sender, EventArgs e)
        {
            DataItemsFilter.SuspendEvents();

            FilterForm.Launch(DataItemsFilter);

            // The rolodex filter text is cleared before events resume, and the current selection
            // is then shown in the viewer.
            roloControl.FilterText = string.Empty;

            DataItemsFilter.ResumeEvents();

            GotoTab(roloControl.SelectedItem);
        }

        /// <summary>
        /// Launches Family File for the clicked menu entry, whose Tag holds the key built by
        /// FillSelectablePatients. Any failure shows a message and is logged with the entry's text.
        /// </summary>
        public void LaunchFamFileRequest_click(object sender, EventArgs e)
        {
            try
            {
                foreach (ToolStripDropDownItem dItem in FamFileDrop.DropDownItems)
                {
                    if (dItem == sender)
                    {
                        RallatoApiWrapper.LaunchApp(EPelneroModule.FamilyFile, dItem.Tag.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(@"Unable to launch Family File", @"eDex", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Console.WriteLine(@"Unable to launch Family File from Toolstrip item: "
                    + (sender as ToolStripDropDownItem).Text + @", " + ex.Message);
            }
        }

        /// <summary>
        /// Same pattern as the Family File handler, launching the Ledger with the entry's Tag.
        /// </summary>
        public void LaunchLedgerRequest_click(object sender, EventArgs e)
        {
            try
            {
                foreach (var dItem in LedgerDropBtn.DropDownItems)
                {
                    if (dItem == sender)
                    {
                        RallatoApiWrapper.LaunchApp(EPelneroModule.Ledger, (string)((ToolStripDropDownItem)dItem).Tag);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(@"Unable to launch Ledger", @"eDex", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Console.WriteLine(@"Unable to launch Ledger from Toolstrip item: "
                    + (sender as ToolStripDropDownItem).Text + @", " + ex.Message);
            }
        }

        /// <summary>
        /// Here the Tag holds an appointment id, converted to an int before the appointment book is
        /// opened for it.
        /// </summary>
        public void LaunchApptBookRequest_click(object sender, EventArgs e)
        {
            try
            {
                foreach (var dItem in ApptBookDropBtn.DropDownItems)
                {
                    if (dItem == sender)
                    {
                        RallatoApiWrapper.LaunchAppointBookForAppt(Convert.ToInt32(((ToolStripDropDownItem)dItem).Tag));
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(@"Unable to launch Appointment Book", @"eDex", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Console.WriteLine(@"Unable to launch Appointment Book from Toolstrip item: "
                    + (sender as ToolStripDropDownItem).Text + @", " + ex.Message);
            }
        }

        /// <summary>
        /// Same pattern, launching the patient chart with the entry's Tag.
        /// </summary>
        public void LaunchChartRequest_click(object sender, EventArgs e)
        {
            try
            {
                foreach (var dItem in ChartDropBtn.DropDownItems)
                {
                    if (dItem == sender)
                    {
                        RallatoApiWrapper.LaunchApp(EPelneroModule.Chart, (string)((ToolStripDropDownItem)dItem).Tag);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(@"Unable to launch Chart", @"eDex", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Console.WriteLine(@"Unable to launch Ledger from Toolstrip item: "
                    + (sender as ToolStripDropDownItem).Text + @", " + ex.Message);
            }
        }

        /// <summary>
        /// Same pattern, launching the Document Center with the entry's Tag.
        /// </summary>
        public void LaunchDocCenterRequest_click(object sender, EventArgs e)
        {
            try
            {
                foreach (var dItem in DocCenterDropBtn.DropDownItems)
                {
                    if (dItem == sender)
                    {
                        RallatoApiWrapper.LaunchApp(EPelneroModule.DocumentCenter, (string)((ToolStripDropDownItem)dItem).Tag);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(@"Unable to Launch Document Center", @"eDex", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Console.WriteLine(@"Unable to launch Ledger from Toolstrip item: "
                    + (sender as ToolStripDropDownItem).Text + @", " + ex.Message);
            }
        }

        /// <summary>
        /// Help opens as soon as the drop-down starts to open; the button has no menu items of its
        /// own.
        /// </summary>
        private void helpBtn_DropDownOpening(object sender, EventArgs e)
        {
            ContextSensitiveHelpController.OpenHelp(HelpTopic.eDex);
        }

        /// <summary>
        /// Builds key-to-name entries for the module menus. By default: the selected rolodex
        /// patient unless its status is Undefined, then every patient tab whose status is neither
        /// Undefined nor NonPatient, plus the key each referral tab supplies. Duplicate keys keep
        /// their first entry. Example: selected patient 17 with tabs for 17 and 22 gives two
        /// entries, 17 under the rolodex name and 22 under its tab text. With getNextAppt, a
        /// collapsed form returns only the selected patient's parseable appointment id; an expanded
        /// form adds only the selected patient tab's next appointment id.
        /// </summary>
        private Dictionary<string, string> FillSelectablePatients(bool getNextAppt = false)
        {
            Dictionary<string, string> patDict = new Dictionary<string, string>();

            // Anything that's not an actual patient (active, inactive, new)
            List<EPatientStatus> nonPatients = new List<EPatientStatus>()
            {
                EPatientStatus.Undefined,
                EPatientStatus.NonPatient
            };

            // The selected-patient step applies only to patient items; any other selection goes
            // straight to the tab scan.
            if (roloControl.SelectedItem != null && roloControl.SelectedItem is PelneroPatient)
            {
                if (!getNextAppt)
                {
                    PelneroPatient selected = (PelneroPatient)roloControl.SelectedItem;
                    if (selected.Status != EPatientStatus.Undefined)
                    {
                        patDict.Add(selected.DBID.ToString(), selected.Name);
                    }
                }
                else
                {
                    if (!_moreInfoExpanded)
                    {
                        if (int.TryParse((roloControl.SelectedItem as PelneroPatient).ApptID(),
                            out int apptID))
                        {
                            patDict.Add(apptID.ToString(), roloControl.SelectedItem.Name);
                        }

                        return patDict;
                    }
                }
            }

            foreach (TabPage tabPage in ((TabControl)viewerTabControl.Controls[1]).TabPages)
            {
                string pageID = null;
                Control c = tabPage.Controls[0];
                if (c is PatientInfoControl)
                {
                    if (getNextAppt &&
                        tabPage == ((TabControl)viewerTabControl.Controls[1]).SelectedTab)
                    {
                        // Only the selected tab contributes in appointment mode; a null id from it
                        // adds nothing.
                        pageID = ((PatientInfoControl)tabPage.Controls[0]).GetNextApptID();
                    }
                    else
                    {
                        if (!getNextAppt)
                        {
                            PatientInfoControl pageCntl = (PatientInfoControl)tabPage.Controls[0];
                            if (!nonPatients.Contains(pageCntl.Status))
                            {
                                pageID = pageCntl.GetDBID().ToString();
                            }
                        }
                    }
                }
                else if (c is ReferralInfoControl)
                {
                    if (!getNextAppt)
                    {
                        pageID = ((ReferralInfoControl)c).PopulatePatientSelectKey();
                    }
                }

                if (pageID != null)
                {
                    if (!patDict.TryGetValue(pageID, out _))
                    {
                        patDict.Add(pageID, tabPage.Text);
                    }
                }
            }

            return patDict;
        }

        /// <summary>
        /// Rebuilds a drop-down from the dictionary: the handler is detached from the old items
        /// before they are cleared, then each entry becomes a menu item with the display name as
        /// Text and the key as Tag.
        /// </summary>
        private void ConstructDropButtonContents(object dropmenubutton,
            EventHandler evhandler,
            Dictionary<string, string> dict)
        {
            foreach (var item in ((ToolStripDropDownButton)dropmenubutton).DropDownItems)
            {
                ((ToolStripItem)item).Click -= evhandler;
            }
            ((ToolStripDropDownButton)dropmenubutton).DropDownItems.Clear();

            foreach (var name in dict)
            {
                ToolStripDropDownItem dropitem = new ToolStripMenuItem();

                dropitem.Text = name.Value;
                dropitem.Tag = name.Key;
                dropitem.Click += evhandler;

                ((ToolStripDropDownButton)dropmenubutton).DropDownItems.Add(dropitem);
            }
        }

        /// <summary>
        /// Rebuilt on every opening so it reflects the current selection and tabs. With one entry
        /// the module launches at once and the menu is closed instead of shown; with none the
        /// module launches with an empty id.
        /// </summary>
        private void FamFileDrop_DropDownOpening(object sender, EventArgs e)
        {
            var patDict = FillSelectablePatients();
            EventHandler handler = new EventHandler(LaunchFamFileRequest_click);
            ConstructDropButtonContents(FamFileDrop, handler, patDict);

            if (FamFileDrop.DropDownItems.Count == 1)
            {
                FamFileDrop.DropDownItems[0].PerformClick();
                FamFileDrop.DropDown = null;
                FamFileDrop.HideDropDown();
            }
            else if (FamFileDrop.DropDownItems.Count == 0)
            {
                RallatoApiWrapper.LaunchApp(EPelneroModule.FamilyFile, "");
            }
        }

        /// <summary>
        /// Same pattern as the Family File drop-down, for the Ledger.
        /// </summary>
        private void LedgerDropBtn_DropDownOpening(object sender, EventArgs e)
        {
            var patDict = FillSelectablePatients();
            EventHandler handler = new EventHandler(LaunchLedgerRequest_click);
            ConstructDropButtonContents(LedgerDropBtn, handler, patDict);

            if (LedgerDropBtn.DropDownItems.Count == 1)
            {
                LedgerDropBtn.DropDownItems[0].PerformClick();
                LedgerDropBtn.DropDown = null;
                LedgerDropBtn.HideDropDown();
            }
            else if (LedgerDropBtn.DropDownItems.Count == 0)
            {
                RallatoApiWrapper.LaunchApp(EPelneroModule.Ledger, "");
            }
        }

        /// <summary>
        /// Same pattern, for the patient chart.
        /// </summary>
        private void ChartDropBtn_DropDownOpening(object sender, EventArgs e)
        {
            var patDict = FillSelectablePatients();
            EventHandler handler = new EventHandler(LaunchChartRequest_click);
            ConstructDropButtonContents(ChartDropBtn, handler, patDict);

            if (ChartDropBtn.DropDownItems.Count == 1)
            {
                ChartDropBtn.DropDownItems[0].PerformClick();
                ChartDropBtn.DropDown = null;
                ChartDropBtn.HideDropDown();
            }
            else if (ChartDropBtn.DropDownItems.Count == 0)
            {
                RallatoApiWrapper.LaunchApp(EPelneroModule.Chart, "");
            }
        }

        /// <summary>
        /// Same pattern, for the Document Center.
        /// </summary>
        private void DocCenterDropBtn_DropDownOpening(object sender, EventArgs e)
        {
            var patDict = FillSelectablePatients();
            EventHandler handler = new EventHandler(LaunchDocCenterRequest_click);
            ConstructDropButtonContents(DocCenterDropBtn, handler, patDict);

            if (DocCenterDropBtn.DropDownItems.Count == 1)
            {
                DocCenterDropBtn.DropDownItems[0].PerformClick();
                DocCenterDropBtn.DropDown = null;
                DocCenterDropBtn.HideDropDown();
            }
            else if (DocCenterDropBtn.DropDownItems.Count == 0)
            {
                RallatoApiWrapper.LaunchApp(EPelneroModule.DocumentCenter, "");
            }
        }

        /// <summary>
        /// Uses the appointment mode of FillSelectablePatients, so the keys are appointment ids
        /// instead of patient ids.
        /// </summary>
        private void ApptBookDropBtn_DropDownOpening(object sender, EventArgs e)
        {
            var patDict = FillSelectablePatients(true);
            EventHandler handler = new EventHandler(LaunchApptBookRequest_click);
            ConstructDropButtonContents(ApptBookDropBtn, handler, patDict);

            if (ApptBookDropBtn.DropDownItems.Count == 1)
            {
                ApptBookDropBtn.DropDownItems[0].PerformClick();
                ApptBookDropBtn.DropDown = null;
                ApptBookDropBtn.HideDropDown();
            }
            else if (ApptBookDropBtn.DropDownItems.Count == 0)
            {
                RallatoApiWrapper.LaunchApp(EPelneroModule.AppointmentBook, "");
            }
        }

        /// <summary>
        /// The form's closing handler is attached here, when the viewer control raises Load.
        /// </summary>
        private void ViewerTabControl_Load(object sender, EventArgs e)
        {
            FormClosing += new FormClosingEventHandler(EDexForm_FormClosing);
        }

        /// <summary>
        /// Tabs are cleared and the filter's workers stopped while the form closes, before
        /// FormClosed saves the window state.
        /// </summary>
        public void EDexForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            ClearCurrentTabs();
            DataItemsFilter.StopWorkers();
        }

        /// <summary>
        /// Builds an open event for this module, named from the enum's description, and publishes
        /// it through the tracking service.
        /// </summary>
        private void PublishOpenTrackingEvent()
        {
            ITrackingEventService eventService = new TrackingEventServiceFactory().CreatePendoTrackingEventService(EPelneroModule.EDex);
            TrackingEvent trackingEvent = eventService.GetEventBuilder().SetEventName(EnumExtentions.GetDescription(PendoTrackingEventEnum.OpenEDex)).Build();
            eventService.Publish(trackingEvent);
        }
    }
}
