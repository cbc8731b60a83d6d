/*
 * Runs the main window of a server administration tool, with tabs for server information,
 * maintenance, export scheduling and restore. The constructor calls a native helper, publishes a
 * launch tracking event, builds the service proxies, loads the server's current export schedule
 * into the controls and picks the starting tab from command-line switches. The first activation
 * runs RefreshData for drive, status and folder details, then starts a background worker that asks
 * the folder-info service for the database and common folder sizes; progress comes back through
 * OnFolderSizeProgressEvent. Maintenance-tab updates run on a second worker and send every control
 * or collection change back through the dispatcher. Schedule edits set exportSettingsChanged,
 * which Window_Closing uses to compare the controls with the server schedule and offer to save.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.IO;
using System.ComponentModel;
using System.Text;
using System.Runtime.InteropServices;

using Rallato.Common;
using Rallato.AdminCore.Interface;
using Rallato.Shared.Forms;

using Rallato.PORep.Practice;
using Rallato.PORep.Misc;

using Rallato.Shared.Legacy;
using Rallato.Shared.Nondb;

using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Security.Principal;
using System.Net.Sockets;
using Pelnero.Tracing.EventTracking.Pendo;
using Pelnero.Tracing.EventTracking.Pendo.Enums;


namespace ServerAdmin
{
    /// <summary>
    /// Bit values that UpdateMaintTab combines with | and UpdateMaintTabWorker tests with &amp;, so
    /// one request can ask for the status, the client list or both (1 | 2 = 3).
    /// </summary>
    enum MaintTabUpdateOptions
    {
        None = 0,
        ServerStatus = 1,
        ClientList = 2
    }
    
    /// <summary>
    /// Tells ModifyClientListSourceCollection whether to empty the client list or append one entry,
    /// so a single delegate type can carry either change onto the UI thread.
    /// </summary>
    enum CollectionOperation
    {
        Clear = 0,
        Add = 1
    }

    public partial class MainWindow : Window, IFolderSizeCallback
    {
        /// <summary>
        /// Duplex proxy whose callback target is this window, so folder-size progress from the
        /// service arrives in OnFolderSizeProgressEvent. It is opened and closed around each use.
        /// </summary>
        private RallatoTCPDuplexProxy<IGetServerFolderInfo> serverFolderInfoProxy;
        /// <summary>
        /// Opened for each schedule read or write and closed right after. Used by the constructor,
        /// Window_Closing and UpdateExportSchedule.
        /// </summary>
        private RallatoTCPProxy<IBackupScheduler> backupSchedProxy;

        /// <summary>
        /// Keeps RefreshFolderSizes from starting a second size request while one is still waiting.
        /// </summary>
        private bool isFolderSizeUpdateRunning = false;
        private string commonFolderPath;

        private BackgroundWorker bgworker = new System.ComponentModel.BackgroundWorker();

        /// <summary>
        /// Set to false just before the size requests start and back to true by the progress
        /// callback once the matching folder reports Finished; the wait loop in RefreshFolderSizes
        /// ends only when both are true.
        /// </summary>
        private bool isDbSizeDone = true;
        private bool isCommonSizeDone = true;

        /// <summary>
        /// Set by any change to the schedule controls and by an install launch with no schedule;
        /// cleared only after a successful save. Window_Closing checks it before comparing with the
        /// server.
        /// </summary>
        private bool exportSettingsChanged = false;
        /// <summary>
        /// Set by the /INSTALL switch; decides whether an empty server schedule is shown as all
        /// days enabled instead of disabled.
        /// </summary>
        private bool installLaunched = false;

        /// <summary>
        /// Buffer passed to the native helper with info id 1 during construction; the helper writes
        /// into it.
        /// </summary>
        private StringBuilder initString = new StringBuilder("ööö¯åäïõóèù¯âîìÞ\u00A0Á¢¥¥¤ß¡Éäïóø¡Òâéäèï");

        /// <summary>
        /// Database name read from the General/DatabaseName setting, with a fixed fallback. It is
        /// sent to the service for the size request and used to build the restore copy path.
        /// </summary>
        string dbname = RegFuncs.GetAppSettingsString("General","DatabaseName","PelneroSQL");

        /// <summary>
        /// Bound as the ConnectionsListView ItemsSource, so it must only be changed on the UI
        /// thread; ModifyClientListSourceCollection enforces that.
        /// </summary>
        private ObservableCollection<ConnectionInfo> connectionInfoCollection = new ObservableCollection<ConnectionInfo>();
        /// <summary>
        /// Buffer with a capacity of 200 characters that the native helper fills for info id 11.
        /// </summary>
        StringBuilder superUserName = new StringBuilder(200);

        /// <summary>
        /// Activated fires every time the window gains focus; this flag limits the startup refresh
        /// to the first activation.
        /// </summary>
        bool firstTime = true;

        /// <summary>
        /// Runs UpdateMaintTabWorker off the UI thread. It is not cancellable, and a request made
        /// while it is busy is dropped by UpdateMaintTab.
        /// </summary>
        BackgroundWorker maintTabUpdateWorker = new BackgroundWorker();

        /// <summary>
        /// The native side writes an ANSI string into the caller's StringBuilder, so the buffer's
        /// capacity sets how much it can hold.
        /// </summary>
        [DllImport("dtxhelp.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        static extern void RallatoHelp_GetInfo(int infoId, StringBuilder info);

        [DllImport("dtxhelp.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        static extern int RallatoHelp_UsingTLS();

        /// <summary>
        /// The schedule controls are filled after the command-line pass, because whether
        /// installLaunched is set decides how an empty server schedule is shown.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();

            // Must run before the other startup steps that use native helper data; the result
            // lands in initString.
            RallatoHelp_GetInfo(1, this.initString);            
 
            Rallato.Shared.Legacy.LegacyFuncs.GetSerialNumber();
            
            StartPendoTracker();
            
            // Set the default Export schedule
            BackupTimePicker.Value = System.DateTime.Now.TimeOfDay; // default to system time for convenience of checking immediately after install

            // Proxies are only constructed here; no connection is made until CreateProxy is
            // called.
            try
            {
                this.serverFolderInfoProxy = new RallatoTCPDuplexProxy<IGetServerFolderInfo>(App.serverIpAddress, 6605, "ServerFolderInfo", this);
                this.backupSchedProxy = new RallatoTCPProxy<IBackupScheduler>(App.serverIpAddress, 6606, "BackupSchedulerInfo");
            }
            catch{} // Constructors only parse input arguments

            // Set superUserName
            RallatoHelp_GetInfo(11, this.superUserName);

            // Connections ListView initialization
            ConnectionsListView.ItemsSource = connectionInfoCollection;
            ((ConnectionsListView.View as GridView).Columns[0]).DisplayMemberBinding = new System.Windows.Data.Binding("ComputerName");
            ((ConnectionsListView.View as GridView).Columns[1]).DisplayMemberBinding = new System.Windows.Data.Binding("ApplicationName");

            // Export / Restore tab inits
            this.backupSchedProxy.CreateProxy();

            // When the scheduler proxy cannot be created, an empty schedule is used, so the
            // controls fall into the no-schedule branch below.
            BackupTaskSchedule orgSchedule;
            if (this.backupSchedProxy.Proxy != null)
            {
                orgSchedule = this.backupSchedProxy.Proxy.GetCurrentBackupSchedule();
                this.backupSchedProxy.CloseProxy();
            }
            else
                orgSchedule = new BackupTaskSchedule();

            // Handler is attached once here; each RunWorkerAsync call from UpdateMaintTab reuses
            // it.
            maintTabUpdateWorker.WorkerSupportsCancellation = false;
            maintTabUpdateWorker.DoWork += new DoWorkEventHandler(maintTabUpdateWorker_DoWork);

            // Switches are handled in order, so a later /TAB= or /INSTALL overrides the tab chosen
            // by an earlier one.
            if (App.CommandArgs != null && App.CommandArgs.Length > 0)
            {
                foreach (string arg in App.CommandArgs)
                {
                    if (arg.StartsWith("/TAB=", StringComparison.CurrentCultureIgnoreCase))
                    {
                        // Everything after the five characters of "/TAB=" is upper-cased, so
                        // "/tab=maint" picks the Maintenance tab; unknown names leave the current
                        // tab alone.
                        switch (arg.Substring(5).ToUpperInvariant())
                        {
                            case "EXPORT":
                                MainTabControl.SelectedItem = this.ExportRestoreTab;
                                break;
                            case "MAINT":
                                MainTabControl.SelectedItem = this.MaintenanceTab;
                                break;
                            case "INFO":
                                MainTabControl.SelectedItem = this.InfoTab;
                                break;
                            case "HELP":
                                MainTabControl.SelectedItem = this.BackupHelpTab;
                                break;
                        }
                    }
                    else if (arg.Equals("/INSTALL", StringComparison.CurrentCultureIgnoreCase))
                    {
                        // An install launch opens the help tab and also changes how an empty
                        // schedule is shown below.
                        MainTabControl.SelectedItem = this.BackupHelpTab;
                        this.installLaunched = true;
                    }
                }
            }

            // A schedule with no days counts as no schedule at all.
            if (orgSchedule.Days.DayCount == 0) 
            {
                // After an install, an empty schedule is shown as every day at 02:00 and marked
                // changed, so closing the window prompts the user to save it to the server.
                if (this.installLaunched)
                {
                    this.BackupEnableRadioButton.IsChecked = true;
                    this.SunCheckBox.IsChecked = true;
                    this.MonCheckBox.IsChecked = true;
                    this.TueCheckBox.IsChecked = true;
                    this.WedCheckBox.IsChecked = true;
                    this.ThuCheckBox.IsChecked = true;
                    this.FriCheckBox.IsChecked = true;
                    this.SatCheckBox.IsChecked = true;
                    this.BackupTimePicker.Value = TimeSpan.FromHours(2);
                    this.exportSettingsChanged = true;
                }
                else
                {
                    // Without an install launch, an empty schedule is shown as disabled, with the
                    // days cleared and 02:00 filled in as the time.
                    this.BackupDisableRadioButton.IsChecked = true;
                    this.SunCheckBox.IsChecked = false;
                    this.MonCheckBox.IsChecked = false;
                    this.TueCheckBox.IsChecked = false;
                    this.WedCheckBox.IsChecked = false;
                    this.ThuCheckBox.IsChecked = false;
                    this.FriCheckBox.IsChecked = false;
                    this.SatCheckBox.IsChecked = false;
                    this.BackupTimePicker.Value = TimeSpan.FromHours(2);
                }
            }
            else 
            {
                // An existing schedule is copied day by day, along with its time, so the controls
                // match the server exactly and Window_Closing sees no difference until the user
                // edits them.
                this.BackupEnableRadioButton.IsChecked = true;
                this.SunCheckBox.IsChecked = orgSchedule.Days.Sunday;
                this.MonCheckBox.IsChecked = orgSchedule.Days.Monday;
                this.TueCheckBox.IsChecked = orgSchedule.Days.Tuesday;
                this.WedCheckBox.IsChecked = orgSchedule.Days.Wednesday;
                this.ThuCheckBox.IsChecked = orgSchedule.Days.Thursday;
                this.FriCheckBox.IsChecked = orgSchedule.Days.Friday;
                this.SatCheckBox.IsChecked = orgSchedule.Days.Saturday;
                this.BackupTimePicker.Value = orgSchedule.TimeOfDay;
            }
        }

        /// <summary>
        /// Uses the default factory; the overload below takes any factory, so the event source can
        /// be replaced.
        /// </summary>
        public static void StartPendoTracker()
        {
            StartPendoTracker(new TrackingEventServiceFactory());
        }

        /// <summary>
        /// Builds one launch event for the server-manager module and publishes it.
        /// </summary>
        public static void StartPendoTracker(ITrackingEventServiceFactory trackingServiceFactory)
        {
            var trackingEventService = trackingServiceFactory
               .CreatePendoTrackingEventService(EPelneroModule.SSMANAGER);

            var trackingEvent = trackingEventService.GetEventBuilder()
                .SetEventName(PendoTrackingEventEnum.ServerAdminLaunched.GetDescription())
                .Build();

            // Publishing runs on the thread pool and is not awaited, so the window's construction
            // does not wait on the tracking service.
            System.Threading.Tasks.Task.Run(() => trackingEventService.PublishAsync(trackingEvent));
        }

        /// <summary>
        /// Fills the info tab from three services in turn, opening and closing each proxy around
        /// its calls. Returns false after showing an error, which makes Window_Activated close the
        /// window.
        /// </summary>
        private bool RefreshData()
        {
            ACEServerStatus serverStatus = ACEServerStatus.Unknown;

            try
            {
                // Setup a background worker for updating
                // the HD Info and folder sizes at startup up
                bgworker.WorkerSupportsCancellation = true;
                // Attached here instead of in the constructor; RefreshData runs only once because
                // of the firstTime guard, so the handler is attached once.
                bgworker.DoWork += new System.ComponentModel.DoWorkEventHandler(m_worker_DoWork);

                // HD Info refresh

                App.ServerHDinfoProxy.CreateProxy();

                // Capacity and free space are byte counts shown through FormatMemoryValue; the
                // server time is converted to local time before display.
                if (App.ServerHDinfoProxy.ProxyIsValid)
                {
                    long driveSize = App.ServerHDinfoProxy.Proxy.GetHDCapacity();
                    this.ServerHDSize.Text = this.FormatMemoryValue(driveSize);

                    long freeSpace = App.ServerHDinfoProxy.Proxy.GetHDFreeSpace();
                    this.ServerHDSpace.Text = this.FormatMemoryValue(freeSpace);

                    DateTime serverDateTime = App.ServerHDinfoProxy.Proxy.GetServerDateTime();
                    this.ServerDateTime.Text = serverDateTime.ToLocalTime().ToString();
                    App.ServerHDinfoProxy.CloseProxy();
                }

                // Server Status

                App.ServerInfoProxy.CreateProxy();

                // serverStatus stays Unknown when this proxy is invalid, which later forces the
                // UNAVAILABLE placeholders.
                if (App.ServerInfoProxy.ProxyIsValid)
                {
                    serverStatus = App.ServerInfoProxy.Proxy.GetServerStatus();
                    this.ServerStatus.Text = serverStatus.ToString();
                    this.ServerName.Text = App.server;
                    App.ServerInfoProxy.CloseProxy();
                }

                this.serverFolderInfoProxy.CreateProxy();

                if (this.serverFolderInfoProxy.ProxyIsValid)
                {
                    this.commonFolderPath = this.serverFolderInfoProxy.Proxy.GetCommonPathUNC();
                    LettersFolder.Text = this.serverFolderInfoProxy.Proxy.GetLettersPathUNC();
                    this.serverFolderInfoProxy.CloseProxy(); 
                } 

                // A null path from the service, or an invalid proxy, leaves empty text, which
                // disables the matching open button below.
                CommonFolder.Text = this.commonFolderPath == null ? string.Empty : this.commonFolderPath;
                
                if (CommonFolder.Text.Length == 0)                
                {
                    this.OpenCommonFolderBtn.IsEnabled = false;
                }

                if (LettersFolder.Text.Length == 0)
                {
                    this.OpenLettersFolder.IsEnabled = false;
                }

                // Serial number and data version are read through PracticeRecord and OptionsRecord
                // only when the server reports Running; otherwise placeholder text is shown.
                if (serverStatus != ACEServerStatus.Running)
                {
                    this.SerialNumber.Text = "(UNAVAILABLE)";
                    this.DBVersion.Text = "(UNAVAILABLE)";
                }
                else
                {
                    PracticeRecord practRec = new PracticeRecord();
                    this.SerialNumber.Text = practRec.SerialNumber;

                    OptionsRecord option = new OptionsRecord("General", "Data_Version");                    
                    this.DBVersion.Text = option.Optionvalue;
                }
            }
            catch (System.ServiceModel.EndpointNotFoundException)
            {
                // Raised when the server cannot be reached at all; it is caught before the general
                // handler, so the user gets a more specific message.
                MessageBox.Show("Cannot establish connection with Server.", App.AppTitle, MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }
            catch (System.Exception)
            {
                MessageBox.Show("Unknown error trying to communicate with Server.", App.AppTitle, MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }

            return true;
        }

        string FormatMemoryValue(long memorySize)
        {
            // Picks the largest unit the value reaches and divides by it. For example, 1,572,864
            // bytes is under 1 GB but at least 1 MB, so 1,572,864 / 1,048,576 shows "1.50 MB"; 512
            // bytes shows "0.50 KB".
            string units;
            long divisor;

            // keep 2 decimal's precision
            if (memorySize < (1024 * 1024))
            {
                units = "KB";
                divisor = 1024;
            }
            else if (memorySize < (1024 * 1024 * 1024))
            {
                units = "MB";
                divisor = 1024 * 1024;
            }
            else
            {
                units = "GB";
                divisor = 1024 * 1024 * 1024;
            }

            // Converting to double before dividing keeps the fraction that the two-decimal format
            // needs; dividing as long values would truncate it.
            double s = Convert.ToDouble(memorySize) / Convert.ToDouble(divisor);

            return string.Format("{0:F2} {1}", s, units);
        }

        /// <summary>
        /// Opens a folder using the default machine settings.
        /// </summary>
        /// <param name="folder">Fully qualified network path for the folder to open.</param>
        void OpenFolder(string folder)
        {
            // The existence check lets an unreachable network path get its own message instead of
            // failing in Process.Start; launch failures are caught separately.
            if (Directory.Exists(folder))
            {
                try
                {
                    Process p = new Process();
                    p.StartInfo.FileName = folder;
                    p.Start();
                }
                catch
                {
                    MessageBox.Show("Error launching Windows Explorer.", App.AppTitle);
                }
            }
            else
            {
                MessageBox.Show("Folder doesn't exist or is not accessible.", App.AppTitle);
            }
        }
    #region events
        /// <summary>
        /// Both open buttons ignore an empty path; RefreshData also disables them in that case.
        /// </summary>
        private void OpenCommonFolderBtn_Click(object sender, RoutedEventArgs e)
        {
            if (CommonFolder.Text.Length > 0)
            {
                OpenFolder(CommonFolder.Text);
            }
        }

        private void OpenLettersFolder_Click(object sender, RoutedEventArgs e)
        {
            if (LettersFolder.Text.Length > 0)
            {
                OpenFolder(LettersFolder.Text);
            }
        }

        private void ExitButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// The startup refresh waits for activation, so the window is already showing while the
        /// services are queried and any error box has an owner to appear over.
        /// </summary>
        private void Window_Activated(object sender, EventArgs e)
        {
            if (this.firstTime)
            {
                this.firstTime = false;

                // If the refresh fails, Close is requested, but the folder-size worker is still
                // started below.
                if (this.RefreshData() == false)
                {
                    this.Close();
                }

                // The IsBusy check keeps RunWorkerAsync from throwing if a size refresh is somehow
                // still running.
                if (this.bgworker.IsBusy == false)
                {
                    this.bgworker.RunWorkerAsync();
                }
            }
        }

        // Background thread to refresh the folder sizes
        private void m_worker_DoWork(object sender, DoWorkEventArgs e)
        {
            this.RefreshFolderSizes(sender as BackgroundWorker);
        }

        /// <summary>
        /// Runs on the worker thread, where it blocks until the service reports both sizes through
        /// the duplex callback.
        /// </summary>
        private void RefreshFolderSizes(BackgroundWorker bw)
        {
            // The flag makes an overlapping call return at once instead of subscribing twice.
            if (!this.isFolderSizeUpdateRunning)
            {
                this.isFolderSizeUpdateRunning = true;

                this.serverFolderInfoProxy.CreateProxy();

                if (this.serverFolderInfoProxy.ProxyIsValid)
                {
                    // Subscribes before starting the requests so that no progress callback is sent
                    // before this window is registered.
                    this.serverFolderInfoProxy.Proxy.Subscribe();
                    // The flags are reset before the requests start, so a true value left from an
                    // earlier run cannot end the wait early.
                    this.isDbSizeDone = false;
                    this.isCommonSizeDone = false;

                    this.serverFolderInfoProxy.Proxy.StartGetDbSize(dbname);
                    this.serverFolderInfoProxy.Proxy.StartGetCommonSize();

                    // Spins until both done flags are true and cancellation is pending;
                    // OnFolderSizeProgressEvent calls CancelAsync once both folders finish, which
                    // is what sets CancellationPending.
                    do
                    { /* wait for operation to complete*/ }
                    while (!this.isDbSizeDone || !this.isCommonSizeDone || !bw.CancellationPending);

                    this.serverFolderInfoProxy.Proxy.Unsubscribe();
                }

                // Cleared on both paths, including an invalid proxy, so a later call can run
                // again.
                this.isFolderSizeUpdateRunning = false;

                this.serverFolderInfoProxy.CloseProxy();
            }
        }

        /// <summary>
        /// Callback from the folder-info service. Each report updates the matching size box and
        /// records whether that folder has finished.
        /// </summary>
        public void OnFolderSizeProgressEvent(FolderSizeProgressEventArgs args)
        {
            string size = FormatMemoryValue(args.CurrentSize);

            // Folder types other than the database and common paths are ignored and do not affect
            // either done flag.
            switch (args.FsType)
            {
                case PelneroFolderType.DatabasePath:
                    this.DataSize.Text = size;
                    isDbSizeDone = args.Finished;
                    break;

                case PelneroFolderType.CommonPath:
                    this.CommonSize.Text = size;
                    isCommonSizeDone = args.Finished;
                    break;
            }

            // Stop the thread if done
            if (this.isCommonSizeDone && this.isDbSizeDone)
            {
                // This cancellation is the signal the wait loop in RefreshFolderSizes needs before
                // it can exit.
                bgworker.CancelAsync();
            }
        }

        // Check export settings before closing
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // The server schedule is fetched again so the comparison uses its current state; an
            // invalid proxy compares against an empty schedule.
            if (this.exportSettingsChanged)
            {
                this.backupSchedProxy.CreateProxy();

                BackupTaskSchedule orgSchedule;
                if (this.backupSchedProxy.ProxyIsValid)
                {
                    orgSchedule = this.backupSchedProxy.Proxy.GetCurrentBackupSchedule();
                    this.backupSchedProxy.CloseProxy();
                }
                else
                    orgSchedule = new BackupTaskSchedule();

                // Values are compared rather than trusting the flag alone, so edits that end where
                // they began close without a prompt.
                DaysOfTheWeek orgDays = orgSchedule.Days;
                TimeSpan orgTime = orgSchedule.TimeOfDay;
                DaysOfTheWeek uiDays = new DaysOfTheWeek();
                TimeSpan uiTime;

                // A disabled selection yields no days and a zero time, which is what gets compared
                // with the server's values.
                this.GetExportScheduleFromControls(ref uiDays, out uiTime);

                // A difference in any day or in the time triggers the prompt.
                if (!uiDays.Equals(orgDays) || !uiTime.Equals(orgTime))
                {
                    MessageBoxResult result = MessageBox.Show("Changes have been made to the scheduled database export settings."
                        + " Would you like to save those changes before exiting?", App.AppTitle, MessageBoxButton.YesNoCancel, MessageBoxImage.Question);

                    // Yes tries to save; if the save fails, the user can still keep the window
                    // open. No closes without saving.
                    if (result == MessageBoxResult.Yes)
                    {
                        if (!this.UpdateExportSchedule())
                        {
                            if (MessageBox.Show("Export settings were not updated.  Do you still want to exit?", App.AppTitle, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                            {
                                e.Cancel = true;
                                return;
                            }
                        }
                    }
                    else if (result == MessageBoxResult.Cancel)
                    {
                        // Cancel stops the close and keeps the edits.
                        e.Cancel = true;
                        return;
                    }
                }
            }            
        }

        /// <summary>
        /// The buttons are swapped only when the server confirms the start; an invalid proxy or a
        /// false result leaves them unchanged.
        /// </summary>
        private void StartServerButton_Click(object sender, RoutedEventArgs e)
        {
            App.ServerInfoProxy.CreateProxy();

            if (App.ServerInfoProxy.ProxyIsValid)
            {
                if (App.ServerInfoProxy.Proxy.StartServer())
                {
                    StopServerButton.IsEnabled = true;
                    StartServerButton.IsEnabled = false;
                }

                App.ServerInfoProxy.CloseProxy();
            }
        }

        /// <summary>
        /// Mirrors the start handler: the buttons are swapped only after the server confirms the
        /// stop.
        /// </summary>
        private void StopServerButton_Click(object sender, RoutedEventArgs e)
        {
            App.ServerInfoProxy.CreateProxy();

            if (App.ServerInfoProxy.ProxyIsValid)
            {
                if (App.ServerInfoProxy.Proxy.StopServer())
                {
                    StopServerButton.IsEnabled = false;
                    StartServerButton.IsEnabled = true;
                }

                App.ServerInfoProxy.CloseProxy();
            }
        }

        void maintTabUpdateWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            this.UpdateMaintTabWorker(e.Argument as UpdateArgs);
        }
        /// <summary>
        /// Carries the requested options through DoWorkEventArgs.Argument to the worker; defaults
        /// to None, which updates nothing.
        /// </summary>
        private class UpdateArgs
        {
            public MaintTabUpdateOptions UpdateOptions { get; set; }

            public UpdateArgs()
            {
                this.UpdateOptions = MaintTabUpdateOptions.None;
            }
        }

        /// <summary>
        /// Requests arriving while the worker is busy are dropped rather than queued.
        /// </summary>
        private void UpdateMaintTab(MaintTabUpdateOptions options)
        {
            if (!this.maintTabUpdateWorker.IsBusy)
            {
                UpdateArgs args = new UpdateArgs();
                args.UpdateOptions = options;
                this.maintTabUpdateWorker.RunWorkerAsync(args);
            }
        }

        /// <summary>
        /// Matches UpdateMaintTabControls so the call can be queued on the dispatcher with the same
        /// arguments.
        /// </summary>
        private delegate void UpdateMaintTabControlsCallback(bool? StartServerButtonEnabled, bool? StopServerButtonEnabled, bool? RefreshButtonEnabled, string serverStatus);

        /// <summary>
        /// A null argument leaves that control unchanged, so callers can update one item at a time.
        /// Off the UI thread, the call is posted back to the dispatcher.
        /// </summary>
        private void UpdateMaintTabControls(bool? startServerButtonEnabled, bool? stopServerButtonEnabled, bool? refreshButtonEnabled, string serverStatus)
        {
            if (this.CheckAccess())
            {
                if (startServerButtonEnabled.HasValue)
                {
                    StartServerButton.IsEnabled = startServerButtonEnabled.Value;
                }

                if (stopServerButtonEnabled.HasValue)
                {
                    StopServerButton.IsEnabled = stopServerButtonEnabled.Value;
                }

                if (refreshButtonEnabled.HasValue)
                {
                    ConnectionsRefreshBtn.IsEnabled = refreshButtonEnabled.Value;
                }

                if (serverStatus != null)
                {
                    ServerStatus.Text = serverStatus;
                }
            }
            else
            {
                // BeginInvoke queues the call and returns at once; the worker does not wait for
                // the controls to change.
                UpdateMaintTabControlsCallback d = new UpdateMaintTabControlsCallback(this.UpdateMaintTabControls);
                this.Dispatcher.BeginInvoke(d, startServerButtonEnabled, stopServerButtonEnabled, refreshButtonEnabled, serverStatus);
            }
        }

        /// <summary>
        /// Runs on the worker thread. Refresh is disabled first and enabled again at the end, so
        /// the user cannot start an overlapping update.
        /// </summary>
        void UpdateMaintTabWorker(UpdateArgs args)
        {
            //disable the buttons and Refresh button while we update
            UpdateMaintTabControls(null, null, false, null);

            // The raw status value decides the buttons: 1 enables only Start, 4 enables only Stop,
            // and any other value disables both. The text shows the value's enum name.
            if ((args.UpdateOptions & MaintTabUpdateOptions.ServerStatus) != 0) 
            {
                // Update the server status
                int runningVal = -1;

                App.ServerInfoProxy.CreateProxy();
                runningVal = (int)App.ServerInfoProxy.Proxy.GetServerStatus();
                switch (runningVal)
                {
                    case 1:
                        UpdateMaintTabControls(true, false, null, ((ACEServerStatus)runningVal).ToString());
                        break;

                    case 4:
                        UpdateMaintTabControls(false, true, null, ((ACEServerStatus)runningVal).ToString());
                        break;

                    default:
                        UpdateMaintTabControls(false, false, null, ((ACEServerStatus)runningVal).ToString());
                        break;
                }
                App.ServerInfoProxy.CloseProxy();
            }

            // Client-list changes are marshalled to the UI thread by
            // ModifyClientListSourceCollection.
            if ((args.UpdateOptions & MaintTabUpdateOptions.ClientList) != 0)
            {
                //Update the list of clients
                GetClients();
            }

            //enable the Refresh button now that we are done updating
            UpdateMaintTabControls(null, null, true, null);
        }

        /// <summary>
        /// The sender check matters because SelectionChanged is a routed event that bubbles up from
        /// selectors inside the tabs, such as the connections list.
        /// </summary>
        private void MainTabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Each time the Maintenance tab is selected, both the status and the client list are
            // reloaded.
            if (sender == this.MainTabControl)
            {
                if (MainTabControl.SelectedItem == MaintenanceTab)
                {
                    // Update entire maintenance tab
                    UpdateMaintTab(MaintTabUpdateOptions.ClientList | MaintTabUpdateOptions.ServerStatus);
                }
                else if (MainTabControl.SelectedItem == ExportRestoreTab)
                {
                    // A non-empty AutoDbCopy/Started value is shown as FAILED and enables the
                    // clear button; an empty value clears both.
                    if (RegFuncs.GetInfString("AutoDbCopy", "Started", string.Empty).Length == 0)
                    {
                        this.DbExportFlagTextbox.Text = string.Empty;
                        this.ClearDBExportFlag.IsEnabled = false;
                    }
                    else
                    {
                        this.DbExportFlagTextbox.Text = "FAILED";
                        this.ClearDBExportFlag.IsEnabled = true;
                    }

                    // A stored 1 unchecks the warning box; any other value, including a missing
                    // one that reads as 0, leaves it checked.
                    if (RegFuncs.ReadInfInt("AutoDbCopy", "DisableWarning", 0) == 1)
                    {
                        ExportWarnCB.IsChecked = false;
                    }
                    else
                    {
                        ExportWarnCB.IsChecked = true;
                    }
                }
            }
        }

        /// <summary>
        /// days is passed by ref and filled in place; exportTime is always assigned on both paths,
        /// as out requires.
        /// </summary>
        private void GetExportScheduleFromControls(ref DaysOfTheWeek days, out TimeSpan exportTime)
        {
            // Disabled means no days and a zero time, whatever the day boxes show.
            if (this.BackupDisableRadioButton.IsChecked == true)
            {
                days.Sunday = false;
                days.Monday = false;
                days.Tuesday = false;
                days.Wednesday = false;
                days.Thursday = false;
                days.Friday = false;
                days.Saturday = false;
                exportTime = TimeSpan.FromHours(0);
            }
            else
            {
                days.Sunday = this.SunCheckBox.IsChecked == true;
                days.Monday = this.MonCheckBox.IsChecked == true;
                days.Tuesday = this.TueCheckBox.IsChecked == true;
                days.Wednesday = this.WedCheckBox.IsChecked == true;
                days.Thursday = this.ThuCheckBox.IsChecked == true;
                days.Friday = this.FriCheckBox.IsChecked == true;
                days.Saturday = this.SatCheckBox.IsChecked == true;
                exportTime = this.BackupTimePicker.Value;
            }
        }

        /// <summary>
        /// Returns true only when the server accepts the change, and only then clears
        /// exportSettingsChanged; every other path shows a message and returns false.
        /// </summary>
        private bool UpdateExportSchedule()
        {
            bool retVal = false;

            try
            {
                // Disabling the schedule asks the server to remove it, without sending days or a
                // time.
                if (this.BackupDisableRadioButton.IsChecked == true)
                {
                    this.backupSchedProxy.CreateProxy();
                    if (this.backupSchedProxy.Proxy.UnscheduleBackup())
                    {
                        MessageBox.Show("Export schedule updated.", App.AppTitle, MessageBoxButton.OK, MessageBoxImage.Information);
                        this.exportSettingsChanged = false;
                        retVal = true;
                    }
                    else
                    {
                        MessageBox.Show("Error attempting to update export schedule.", App.AppTitle, MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    this.backupSchedProxy.CloseProxy();
                }
                else
                {

                    DaysOfTheWeek scheduleDays = new DaysOfTheWeek();
                    scheduleDays.Sunday = SunCheckBox.IsChecked == true;
                    scheduleDays.Monday = MonCheckBox.IsChecked == true;
                    scheduleDays.Tuesday = TueCheckBox.IsChecked == true;
                    scheduleDays.Wednesday = WedCheckBox.IsChecked == true;
                    scheduleDays.Thursday = ThuCheckBox.IsChecked == true;
                    scheduleDays.Friday = FriCheckBox.IsChecked == true;
                    scheduleDays.Saturday = SatCheckBox.IsChecked == true;

                    // An enabled schedule with no days is refused locally, without calling the
                    // server.
                    if (scheduleDays.DayCount != 0)
                    {
                        this.backupSchedProxy.CreateProxy();
                        if (this.backupSchedProxy.Proxy.ScheduleBackup(this.BackupTimePicker.Value, scheduleDays))
                        {
                            MessageBox.Show("Export schedule updated.", App.AppTitle, MessageBoxButton.OK, MessageBoxImage.Information);
                            this.exportSettingsChanged = false;
                            retVal = true;
                        }
                        else
                        {
                            MessageBox.Show("Error attempting to update backup schedule.", App.AppTitle, MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                        this.backupSchedProxy.CloseProxy();
                    }
                    else
                    {
                        MessageBox.Show("A day must be selected.", App.AppTitle, MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Error attempting to update export schedule.", App.AppTitle, MessageBoxButton.OK, MessageBoxImage.Error);
            }

            return retVal;
        }

        /// <summary>
        /// The save result is ignored here, since UpdateExportSchedule already shows the outcome.
        /// </summary>
        private void UpdateButton_Click(object sender, RoutedEventArgs e)
        {
            this.UpdateExportSchedule();
        }

        /// <summary>
        /// Export runs in a modal progress dialog owned by this window, so the handler blocks until
        /// the dialog closes.
        /// </summary>
        private void BackupButton_Click(object sender, RoutedEventArgs e)
        {
            DbOperationProgress opDlgBox = new DbOperationProgress(DbOperationProgress.ProgressType.Export);
            opDlgBox.Owner = this;
            opDlgBox.ShowDialog();
        }

        /// <summary>
        /// Disabling greys out the whole grid of day and time controls; the values stay in place
        /// but are ignored while saving.
        /// </summary>
        private void BackupDisableRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            this.ScheduleControlsGrid.IsEnabled = false;
        }

        private void BackupEnableRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            this.ScheduleControlsGrid.IsEnabled = true;
        }

        /// <summary>
        /// Clearing the stored marker makes the Export tab show no failure the next time it is
        /// selected.
        /// </summary>
        private void ClearDBExportFlag_Click(object sender, RoutedEventArgs e)
        {
            RegFuncs.WriteInfString("AutoDbCopy", "Started", null);
            this.DbExportFlagTextbox.Text = string.Empty;
            this.ClearDBExportFlag.IsEnabled = false;
        }

        /// <summary>
        /// Any result other than an explicit true from the dialog, including a null result, counts
        /// as No.
        /// </summary>
        private MessageBoxResult ShowRestoreWarning(string lastUsedDate)
        {
            ConfirmRestore confirm = new ConfirmRestore(commonFolderPath, lastUsedDate);
            if(confirm.ShowDialog() ?? false)
                return MessageBoxResult.Yes;
            return MessageBoxResult.No;
        }

        private MessageBoxResult ShowFinalRestoreWarning(string lastUsedDate)
        {
            // The second confirmation defaults to No, so pressing Enter does not overwrite the
            // database.
            return MessageBox.Show(   "Selecting the \"Yes\" button below will overwrite the"
                                    + "\rcurrent database with the database located at:"
                                    + "\r\r" + commonFolderPath + "\\DBCopyForBackup"
                                    + "\r\rThis database copy was last used on " + lastUsedDate
                                    + "\r\rAre you sure you want to restore and overwrite the"
                                    + "\rPelnero database?"
                                    + "\r\rWARNING: This change cannot be undone."
                                  , App.AppTitle
                                  , MessageBoxButton.YesNo
                                  , MessageBoxImage.Warning
                                  , MessageBoxResult.No);
        }

        /// <summary>
        /// The last-used date shown in both warnings comes from the copy's data file.
        /// </summary>
        private void RestoreButton_Click(object sender, RoutedEventArgs e)
        {
            String lastUsedDate;
            // Builds the path commonFolderPath\DBCopyForBackup\<dbname>.DBS\comm_dat.dat and uses
            // its last write time as the date. A missing file or any I/O error shows {Unknown}.
            string commDatPath = this.commonFolderPath + "\\DBCopyForBackup\\" + this.dbname + ".DBS\\comm_dat.dat";
            try
            {
                FileInfo fi = new FileInfo(commDatPath);
                if (fi.Exists)
                    lastUsedDate = fi.LastWriteTime.ToShortDateString();
                else
                    lastUsedDate = "{Unknown}";
            }
            catch
            {
                lastUsedDate = "{Unknown}";
            }
            // The && short-circuits, so the final warning appears only after the first is
            // accepted, and the restore dialog opens only after both.
            if (  ShowRestoreWarning(lastUsedDate) == MessageBoxResult.Yes
                && ShowFinalRestoreWarning(lastUsedDate) == MessageBoxResult.Yes)
            {
                DbOperationProgress opDlgBox = new DbOperationProgress(DbOperationProgress.ProgressType.Restore);
                opDlgBox.Owner = this;
                opDlgBox.ShowDialog();
            }
        }

        public ObservableCollection<ConnectionInfo> Connections
        {
            get
            {
                return connectionInfoCollection;
            }
        }

        /// <summary>
        /// Matches ModifyClientListSourceCollection so that it can be posted to the dispatcher with
        /// the same arguments.
        /// </summary>
        private delegate void ModifyClientListSourceCollectionCallback(CollectionOperation op, ConnectionInfo connInfo);
        /// <summary>
        /// The collection is bound to the list view, so changes from the worker thread are queued
        /// on the list view's dispatcher. Calls queued at the same priority run in order, which
        /// keeps the Clear ahead of the Adds that follow it.
        /// </summary>
        private void ModifyClientListSourceCollection(CollectionOperation op, ConnectionInfo connInfo)
        {
            if (ConnectionsListView.CheckAccess())
            {
                switch (op)
                {
                    case CollectionOperation.Clear:
                        connectionInfoCollection.Clear();
                        break;
                    case CollectionOperation.Add:
                        connectionInfoCollection.Add(connInfo);
                        break;
                    default:
                        break;
                }
            }
            else
            {
                ModifyClientListSourceCollectionCallback callback = new ModifyClientListSourceCollectionCallback(this.ModifyClientListSourceCollection);
                ConnectionsListView.Dispatcher.BeginInvoke(callback, op, connInfo);
            }
        }

        /// <summary>
        /// Empties the list first, so a failed query leaves only the error row.
        /// </summary>
        public void GetClients()
        {
            // Clear the list
            ModifyClientListSourceCollection(CollectionOperation.Clear, null);

            try
            {
                TryToGetActiveClients();
            }
            catch
            {
                // Any failure while fetching clients becomes a single row whose computer name
                // holds the error text.
                ConnectionInfo connInfo = new ConnectionInfo() { ComputerName = "Error retrieving list." };
                ModifyClientListSourceCollection(CollectionOperation.Add, connInfo);
            }
        }

        /// <summary>
        /// Adds rows one at a time as the service enumerates them; an exception partway through
        /// leaves the rows already added, followed by the error row from GetClients.
        /// </summary>
        private void TryToGetActiveClients()
        {
            ActiveClientsService activeClientsService = new ActiveClientsService();

            foreach (ActiveClientsService.AppInfo appInfo in activeClientsService.GetActiveClients())
            {
                // Argument order is application, IP address, computer name, task id, matching the
                // ConnectionInfo constructor.
                var connInfo = new ConnectionInfo(
                      appInfo.ConnectedApplication,
                      appInfo.ConnectedComputerIpAddress,
                      appInfo.ConnectedComputerName,
                      appInfo.TaskId
                );
                ModifyClientListSourceCollection(CollectionOperation.Add, connInfo);
            }
        }

        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            // Update the client list
            UpdateMaintTab(MaintTabUpdateOptions.ClientList);
        }

        /// <summary>
        /// These handlers only mark the schedule as changed; the actual comparison happens in
        /// Window_Closing.
        /// </summary>
        void DayCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            this.exportSettingsChanged = true;
        }

        void BackupTimePicker_ValueChanged(object sender, RoutedEventArgs e)
        {
            this.exportSettingsChanged = true;
        }

        void BackupOnOffRadioButton_Click(object sender, RoutedEventArgs e)
        {
            this.exportSettingsChanged = true;
        }

        void RecalcTotalsCB_Checked(object sender, RoutedEventArgs e)
        {
            this.exportSettingsChanged = true;
        }

        /// <summary>
        /// Opens the link through the shell; setting Handled stops the hyperlink from trying to
        /// navigate inside the window.
        /// </summary>
        private void Hyperlink_RequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            Process.Start(new ProcessStartInfo(e.Uri.ToString()));
            e.Handled = true;
        }

        /// <summary>
        /// Re-checking the box stores 0, which turns the warning back on.
        /// </summary>
        private void ExportWarnCB_Checked(object sender, RoutedEventArgs e)
        {
            RegFuncs.WriteInfString("AutoDbCopy", "DisableWarning", "0");
        }

        /// <summary>
        /// The warning is turned off only after the user confirms in the dialog.
        /// </summary>
        private void ExportWarnCB_Unchecked(object sender, RoutedEventArgs e)
        {
            if (DisableExportWarning.ShowDisableExportWarningDialog() == System.Windows.Forms.DialogResult.Yes)
            {
                RegFuncs.WriteInfString("AutoDbCopy", "DisableWarning", "1");
            }
            else
            {
                // Declining puts the check back, which fires ExportWarnCB_Checked and stores 0
                // again.
                ExportWarnCB.IsChecked = true;
            }
        }
    #endregion events
    }
}
