using Microsoft.Win32;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Security.Permissions;
using System.Security.Policy;
using System.Text;
using System.Windows.Forms;

namespace WebSyncReminder
{
    public class WebSyncReminderContext : ApplicationContext
    {
        private IContainer components;               // necessary to store the designer listing
        private NotifyIcon webSyncNotifyIcon;        // tray icon
        private ContextMenu webSyncNotifyIconContextMenu;     // tray icon context menu
        private MenuItem exitContextMenuItem;        // tray icon context menu item - to close
        private MenuItem websyncContextMenuItem;     // tray icon context menu item - to run websync now
        private MenuItem toolbarContextMenuItem;     // tray icon context menu item - to spawn the BridaTo toolbar app
        /// <summary>
        /// The timer is static, so only one tray context per process is expected.
        /// </summary>
        private static System.Windows.Forms.Timer Tmr { get; set; }// timer used to post the reminder if it hasn't been done.
        private bool doubleClick;       // was the tray icon double-clicked? Determines whether to run websync on a double-click
        private readonly string _startingDBVersion;
        private bool alreadyRunning;

        [System.Runtime.InteropServices.DllImport("kernel32", SetLastError = true)]
        private static extern int GetPrivateProfileString(
        string pSection, // address of section name
        string pKey,     // address of key name
        string pDefault, // address of default string
        byte[] prReturn,     // address of destination buffer
        int pBufferLen,      // size of destination buffer
        string pFile         // address of initialization filename
        );

        public WebSyncReminderContext()
        {
            InitializeContext();

            // This is the data version at startup. If the inf value later differs, the tick
            // handler shuts the tray app down.
            _startingDBVersion = GetInfString("General", "Data_Version", "0");

            // Schedule checks run every 3 minutes.
            Tmr.Interval = 3 * 1 * 60 * 1000; // 3 minutes...
            Tmr.Start();
        }

        /// <summary>
        /// Initialize the ApplicationContext(bypass the Form)
        /// <see cref="System.Windows.Forms.ApplicationContext"/>
        /// </summary>
        private void InitializeContext()
        {
            this.components = new System.ComponentModel.Container();
            this.webSyncNotifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.webSyncNotifyIconContextMenu = new System.Windows.Forms.ContextMenu();
            this.websyncContextMenuItem = new System.Windows.Forms.MenuItem();
            this.toolbarContextMenuItem = new System.Windows.Forms.MenuItem();
            this.exitContextMenuItem = new System.Windows.Forms.MenuItem();

            webSyncNotifyIcon.ContextMenu = this.webSyncNotifyIconContextMenu;
            webSyncNotifyIcon.DoubleClick += WebSyncNotifyIcon_DoubleClick;

            Assembly currentAssembly = this.GetType().Assembly;
            System.Resources.ResourceManager rm = new System.Resources.ResourceManager("WebSyncReminder.ReminderForm", currentAssembly);
            webSyncNotifyIcon.Icon = (System.Drawing.Icon)(rm.GetObject("$this.Icon"));
            webSyncNotifyIcon.Text = "WebSync Reminder";
            webSyncNotifyIcon.Visible = true;

            webSyncNotifyIconContextMenu.MenuItems.AddRange(new MenuItem[] {
                websyncContextMenuItem,
                toolbarContextMenuItem,
                exitContextMenuItem});
            Tmr = new System.Windows.Forms.Timer();
            Tmr.Tick += TimerEventProcessor; // add event handler

            // context item #1
            this.websyncContextMenuItem.Index = 0;
            this.websyncContextMenuItem.Text = "&Perform WebSync";
            this.websyncContextMenuItem.Click += WebsyncContextMenuItem_Click;

            // context item #2
            this.toolbarContextMenuItem.Index = 1;
            this.toolbarContextMenuItem.Text = "&Open the BridaTo Toolbar";
            this.toolbarContextMenuItem.Click += ToolbarContextMenuItem_Click;

            // context item #3
            this.exitContextMenuItem.Index = 2;
            this.exitContextMenuItem.Text = "&Close";
            this.exitContextMenuItem.Click += ExitContextMenuItem_Click;
        }

        // This function calls an exe using processes.  At times the websync app errors out because it isn't informed properly
        // on what args it should be receiving.  Also, it is good to provide WorkingDirectory so it doesn't bomb when trying to
        // load data.  The exe is only started if it is properly signed.
        private void RunExe(string sfilename, string sArgs)
        {
            // ExePath must end with a backslash, because the file name is appended directly.
            string sDirectory = GetAppSettingsString("General", "ExePath", @"C:\Program Files\Pelnero\");

            try
            {
                Process myProcess = new Process();
                myProcess.StartInfo.FileName = sDirectory + sfilename;
                myProcess.StartInfo.WorkingDirectory = sDirectory;
                myProcess.StartInfo.Arguments = sArgs;

                // The process is started only when the certificate check passes. A failed check or
                // any exception is ignored silently.
                if (CertValidator.CertificateChecker.EnsureFileIsProperlySigned(myProcess.StartInfo.FileName, false) == true)
                {
                    myProcess.Start();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// This is the schedule check, run on each timer tick and on a tray double-click. Each exit
        /// path except the data-version change turns the timer back on and clears alreadyRunning.
        /// </summary>
        private void TimerEventProcessor(Object myObject, EventArgs myEventArgs)
        {
            // If another sync may be in progress, return without stopping the timer, so the check
            // runs again on the next tick.
            if (IsWebSyncRunning())
            {
                return;
            }

            // The timer stops while the dialogs are up, so ticks cannot stack up behind
            // ShowDialog.
            Tmr.Stop();

            string currentDBVersion = GetInfString("General", "Data_Version", "0");

            if (currentDBVersion != _startingDBVersion)
            {
                ExitThread(); // the data version changed, so shut down this exe
                return;
            }

            alreadyRunning = true;

            DateTime dt = DateTime.Now;
            DateTime dtWork;
            int nCurrentTime;

            // The time is encoded as HHMM, so 4:35 PM becomes 1635. Compare it only with other
            // HHMM values.
            nCurrentTime = (dt.Hour * 100) + dt.Minute;

            bool bDoIt = false;
            bool bNeedToWait = false;

            RegistryKey Key = null;

            int nTime = 0;
            int nInterval = 0;

            //	bring in schedule
            string sLast = string.Empty;

            int nSuccess = 0;

            object objStartTime = null;
            object objInterval = null;
            object objLast = null;
            object objSuccess = null;
            RunExe("WebSyncReminderExe.exe", null);

            // Check if WS is enabled
            uint uEnabled = 0;

            try
            {
                // The sync counts as enabled only when the ValidAccount setting is nonzero. A
                // missing setting defaults to 0, which means disabled.
                uEnabled = GetAppSettingsInt(@"Ident\WebSync", "ValidAccount", 0);
            }
            catch
            {
                Tmr.Enabled = true;
                alreadyRunning = false;
                return;
            }

            if (uEnabled == 0)
            {
                Tmr.Enabled = true;
                alreadyRunning = false;
                return;
            }

            bool bReg = true;

            try
            {
                Key = Registry.CurrentUser.OpenSubKey("SOFTWARE\\Pelnero Dental Systems, Inc.\\Pelnero\\IDENT\\WebSync", true);

                if (Key == null)
                    bReg = false;

                if (bReg == true) objStartTime = Key.GetValue("StartTime");
                if (objStartTime == null)
                {
                    // With no StartTime stored, each workstation picks a time between 1620 and
                    // 1629. The upper bound 10 is excluded, which spreads workstations around 4:30
                    // PM.
                    int nRan = new Random().Next(-10, 10);
                    nTime = 1630 + nRan;
                }
                else
                    nTime = (int)objStartTime;

                if (bReg == true) objInterval = Key.GetValue("Interval");
                if (objInterval == null)
                    nInterval = 0; //  once a day
                else
                    nInterval = (int)objInterval;

                if (bReg == true)
                {
                    objLast = Key.GetValue("LastDone");
                    objSuccess = Key.GetValue("Success");
                }
                // With no LastDone stored, it is treated as two days ago, so the daily check sees
                // a new day.
                if (objLast == null)
                {
                    dtWork = DateTime.Now;
                    dtWork = dtWork.AddDays(-2);
                    sLast = dtWork.ToString(CultureInfo.InvariantCulture);
                }
                else
                    sLast = (string)objLast;
                // A missing Success counts as success, so the retry window below does not open.
                if (objSuccess == null)
                    nSuccess = 1;
                else
                    nSuccess = (int)objSuccess;
            }
            catch
            {
                Tmr.Enabled = true;
                alreadyRunning = false;
                return;
            }
            // Both values are zero once "don't sync from this workstation" is chosen, which turns
            // the reminder off.
            if (nTime == 0 && nInterval == 0)
            {
                Tmr.Enabled = true;
                alreadyRunning = false;
                return;
            }

            if (nInterval == 0) // once a day
            {
                try
                {
                    dtWork = DateTime.Now;

                    // Changed offset from 0-2 to 4-6 after reaching out to one of our users who was experiencing WebSync 
                    // Failed errors. It seems that when the workstation becomes idle mid day and then WebSync fires, the time
                    // is set to the exact behind the scenes reminder launch time. In these offsets, the time became aligned
                    // after the initial failed attempt. By setting the lower range to 4, they are now aligned immediately after the first run.
                    int nRanSec = (new Random((int) dtWork.Ticks)).Next(4,6);
                    dtWork = DateTime.Parse(sLast);
                    int nLastDone = (dtWork.Hour * 100);
                    dtWork = DateTime.Parse(sLast);
                    // This is the HHMM of the last try plus the offset. Example: a last try at
                    // 16:32 with an offset of 4 gives 1636. Minutes are not carried, so 16:58 plus
                    // 4 gives 1662.
                    int nLastTime = nLastDone + dtWork.Minute + nRanSec;

                    // Offset the WebSync runtime window to 30 minutes after the start time to prevent
                    // WebSync from running at the exact same time for each workstation, thus reducing failed WebSyncs
                    dtWork = new DateTime(2001, 1, 1, nTime / 100, nTime % 100, 0);
                    // Only the hour and minute are used, so the date 2001-01-01 has no effect.
                    // Example: 1630 gives a window end of 1700.
                    DateTime dt30Minutes = dtWork.AddMinutes(30);
                    int nStartTime30Minutes = dt30Minutes.Hour * 100 + dt30Minutes.Minute;

                    // Open WebSync is now:
                    // 1) Just run the first time it times out in the day (same behavior as 
                    //WebSync itself - this really works out 98% of the time)
                    // 2) Fire the first WebSync after workstation is idle or WebSync timeout

                    //If its not the same day as our last try, perform WebSync
                    if (nCurrentTime > nTime && dt.Date > (DateTime.Parse(sLast)).Date)
                    {
                        bDoIt = true;
                    }
                    // Otherwise if the last try failed and we are still within the 30 minute window, run websync
                    else if (nSuccess == 0 && nCurrentTime > nLastTime && nCurrentTime < nStartTime30Minutes)
                    {
                        bDoIt = true;
                        bNeedToWait = true;
                    }
                }
                catch
                {
                    // If parsing the stored time fails, the reminder is shown rather than skipped.
                    bDoIt = true;
                }
            }
            else
            {
                // For nonzero intervals, the value is in hours since LastDone.
                try
                {
                    if (dt > DateTime.Parse(sLast).AddHours(nInterval))
                        bDoIt = true; // we've passed the interval
                }
                catch
                {
                    // If parsing the stored time fails, the reminder is shown rather than skipped.
                    bDoIt = true;
                }
            }

            // A double-click always shows the reminder, whatever the schedule says.
            if (doubleClick) bDoIt = true;

            if (bDoIt)
            {
                ReminderForm frm = new ReminderForm();

                frm.Opacity = .01; // fade in

                int nx = SystemInformation.VirtualScreen.Right;
                int ny = SystemInformation.VirtualScreen.Bottom;

                // The form starts three quarters of the way across the screen and just below the
                // bottom edge. ReminderForm then slides it up.
                nx -= nx / 4;

                frm.Location = new System.Drawing.Point(nx, ny);
                frm.ShowDialog();

                if (frm.DoItNow())
                {
                    bool bDoWebSync = false;

                    DateTime lastRunTime = GetLastRunTime();

                    // No previous WebSync recorded
                    if (lastRunTime == DateTime.MinValue)
                    {
                        bDoWebSync = true;
                    }
                    else
                    {
                        // bDoIt2 means another workstation synced inside the current period, so
                        // the user is asked before syncing again.
                        bool bDoIt2 = true;

                        if (nInterval == 0)
                        {
                            if (dt.Date > lastRunTime.Date)
                            {
                                // Different day ... do it anyway
                                bDoIt2 = false;
                            }
                            else if (bNeedToWait)
                            {
                                // OK ... already tried, don't try again
                                bDoIt2 = false;
                            }
                        }
                        else if (dt > lastRunTime.AddHours(nInterval))
                        {
                            bDoIt2 = false;
                        }

                        if (bDoIt2)
                        {
                            WebSyncWarning frmSync = new WebSyncWarning();

                            frmSync.SetDate(lastRunTime.ToShortDateString());
                            frmSync.SetTime(lastRunTime.ToShortTimeString());
                            frmSync.SetMachine(GetMachineName());

                            frmSync.ShowDialog();

                            bDoWebSync = frmSync.DoWebSync();
                        }
                        else
                        {
                            bDoWebSync = true;
                        }
                    }
                    if (bDoWebSync)
                    {
                        // Launch UI
                        RunExe("WebSyncReminderExe.exe", "true");

                        // The first space-separated part of the invariant date/time string is the
                        // date part (MM/dd/yyyy). It is stored as LastAutoRun.
                        string[] sarray = dt.ToString(CultureInfo.InvariantCulture).Split(new char[] { ' ' });

                        WriteInfString("WebSync", "LastAutoRun", sarray[0]);
                    }
                }

                // The key was missing, so StartTime is saved through the shared settings library.
                // The chosen random time is then reused.
                if (bReg == false) // initialize reg values
                {
                    WriteAppSettings(@"IDENT\WebSync", "StartTime", nTime);
                }
                doubleClick = false;
            }

            if (bReg) Key.Close();

            // perform garbage collection, so that the dlls are unloaded, otherwise the app hangs around in the taskbar and causes problems with the single instance mutex
            GC.Collect();
            alreadyRunning = false;
            Tmr.Enabled = true;
        }

        /// <summary>
        /// LastRun has the form "&lt;date time&gt; &lt;machine&gt;", and the machine name is the
        /// text after the last space. A name that contains a space is cut short.
        /// </summary>
        private string GetMachineName()
        {
            string val = GetInfString("WebSync", "LastRun", "");

            if (string.IsNullOrWhiteSpace(val))
                return string.Empty;

            try
            {
                val = val.TrimEnd();
                int idx = val.LastIndexOf(' ');
                return val.Substring(idx).Trim();
            }
            catch
            { }

            return string.Empty;
        }

        /// <summary>
        /// Everything before the last space is parsed as the date and time. If the value has no
        /// space, Substring(0, -1) throws and MinValue is returned.
        /// </summary>
        private DateTime GetLastRunTime()
        {
            string val = GetInfString("WebSync", "LastRun", "");

            if (string.IsNullOrWhiteSpace(val))
                return DateTime.MinValue;
            try
            {
                val = val.TrimEnd();
                int idx = val.LastIndexOf(' ');
                // If parsing fails, dt is left at default(DateTime), which equals MinValue, so
                // callers treat it as "never ran".
                DateTime.TryParse(val.Substring(0, idx), out DateTime dt);
                return dt;
            }
            catch
            { }

            return DateTime.MinValue;
        }

        //lets us know if its possible WebSync is already running.  Not necessarily!
        private bool IsWebSyncRunning()
        {
            DateTime dtNow = DateTime.Now;
            bool retVal = true;
            DateTime dtLast = GetLastRunTime();

            // Is webSync possibly running? Don't start a new one
            if (dtLast == DateTime.MinValue)
                retVal = false;
            //If WS last ran 12 hours in the future or 1 hours ago, the lastrun time is from a different day.
            //We are just going to go the WebSync...
            else if (dtLast >= dtNow.AddHours(12) || dtLast <= dtNow.AddHours(-1))
                retVal = false;

            return retVal;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
        }

        /// <summary>
        /// When the context menu item is clicked, run a silent WebSync
        /// </summary>
        private void WebsyncContextMenuItem_Click(object sender, EventArgs e)
        {
            RunExe("WebSyncReminderExe.exe", "false");
        }

        /// <summary>
        /// When the context menu item is clicked, run BridaTo
        /// </summary>
        private void ToolbarContextMenuItem_Click(object sender, EventArgs e)
        {
            string sDirectory = GetPelneroDirectory();

            try
            {
                Process myProcess = new Process();

                myProcess.StartInfo.FileName = sDirectory + @"BridaTo.exe";
                myProcess.StartInfo.WorkingDirectory = sDirectory;

                if (CertValidator.CertificateChecker.EnsureFileIsProperlySigned(myProcess.StartInfo.FileName, false) == true)
                {
                    myProcess.Start();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// When the context menu item is clicked, get out of dodge
        /// </summary>
        private void ExitContextMenuItem_Click(object sender, EventArgs e)
        {
            Tmr.Stop();

            ExitThread(); // this will shut down this exe
            // ExitThread ends this context's message loop. Application.Exit then closes any other
            // windows still open.
            Application.Exit(); // the ExitThread just shuts down the form - a separate run of websync could still be going on, so Exit app afterwards (not a great solution, but its better)
        }

        private void WebSyncNotifyIcon_DoubleClick(object sender, EventArgs e)
        {
            // alreadyRunning is set while a reminder is being handled, so a double-click during a
            // dialog is ignored.
            if (!alreadyRunning)    // if a form is already up, don't act on this event again
            {
                doubleClick = true;
                TimerEventProcessor(sender, e);
            }
        }

        // return the directory of this exe, used to load the shared dll and launch BridaTo
        private string GetPelneroDirectory()
        {
            string path = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);

            // The directory path gets a trailing backslash so that file names can be appended
            // directly.
            if (path[path.Length - 1] != '\\')
                path += "\\";

            return path;
        }

        private string GetInfString(string pSection, string pKey, string pDefault)
        {
            string rallatoDataFile = GetAppSettingsString("General", "Path", @"C:\Pelnero\Common\PelneroSQL\");
            // The buffer holds 300 bytes. Longer values are cut short by GetPrivateProfileString.
            byte[] prReturn = new byte[300];
            rallatoDataFile += "RallatoData.inf";
            int nRetVal;

            nRetVal = GetPrivateProfileString(pSection, pKey, pDefault, prReturn, 300, rallatoDataFile);
            // The API returns the number of characters copied, not counting the terminator. With
            // this ANSI byte buffer, that count is also the byte length.
            return Encoding.GetEncoding("windows-1252").GetString(prReturn, 0, nRetVal).TrimEnd('\0');
        }

        private string GetAppSettingsString(string category, string key, string defaultValue)
        {
            return (string)DynamicLoadAndCallStaticMethod(@"Rallato.Shared.NonDB.dll", @"Rallato.Shared.Nondb.RegFuncs", "GetAppSettingsString",
                            new object[3] { category, key, defaultValue });
        }

        private uint GetAppSettingsInt(string category, string key, uint defaultValue)
        {
            // This throws if the call failed and returned null. The caller catches the exception
            // and skips the tick.
            return (uint)DynamicLoadAndCallStaticMethod(@"Rallato.Shared.NonDB.dll", @"Rallato.Shared.Nondb.RegFuncs", "GetAppSettingsInt",
                            new object[3] { category, key, defaultValue }, new Type[] { typeof(string), typeof(string), typeof(uint) });
        }

        private void WriteInfString(string category, string key, string value)
        {
            DynamicLoadAndCallStaticMethod(@"Rallato.Shared.NonDB.dll", @"Rallato.Shared.Nondb.RegFuncs", "WriteInfString",
                                      new object[3] { category, key, value });
        }

        private void WriteAppSettings(string category, string key, object value)
        {
            DynamicLoadAndCallStaticMethod(@"Rallato.Shared.NonDB.dll", @"Rallato.Shared.Nondb.RegFuncs", "WriteAppSettings",
                                                new object[3] { category, key, value }, new Type[] { typeof(string), typeof(string), typeof(object) });
        }

        //Creates a new AppDomain and dynamically loads an assembly.  It calls one of the methods in the assembly and returns the result.
        //I use this to load our data access assemblies so they can be updated on the fly & not lock up our int files in Pelnero directory
        //PARAMS:
        //loadAssemblyName:     Full path and name of the assembly being loaded
        //fullyQualifiedClassName:      full namespace and classname i.e. Pelnero.DataAccessLayer.PelneroConnection
        //functionName:     Function on da_layer you are calling
        //functionArgs:     Array of args sent to the function you are calling
        //Function should return an object
        private object DynamicLoadAndCallStaticMethod(string loadAssemblyName, string fullyQualifiedClassName,
                                string functionName, object[] functionArgs, Type[] functionTypes = null)
        {
            object obj = null;

            // Load our data access layer
            try
            {
                loadAssemblyName = GetPelneroDirectory() + loadAssemblyName;
                AppDomain loadDomain = LoadDomain(loadAssemblyName);

                if (loadDomain != null)
                {
                    try
                    {
                        object objtyp = loadDomain.CreateInstanceAndUnwrap(AssemblyName.GetAssemblyName(loadAssemblyName).Name,
                            fullyQualifiedClassName);

                        // Explicit parameter types are needed where GetMethod by name alone would
                        // be ambiguous.
                        MethodInfo mInfo = functionTypes == null ? objtyp.GetType().GetMethod(functionName)
                                                                : objtyp.GetType().GetMethod(functionName, functionTypes);
                        // ReturnType is typeof(void) for void methods, never null, so every call
                        // takes the first branch. A void method returns null.
                        if (mInfo.ReturnType != null)
                            obj = mInfo.Invoke(null, functionArgs);
                        else
                            mInfo.Invoke(null, functionArgs);
                    }
                    catch (Exception exc)
                    {
                        Console.WriteLine("Error implementing dynamic call : " + exc.Message);
                    }

                    // The domain is unloaded whether or not the invoke succeeded.
                    UnloadDomain(loadDomain);
                }
            }
            catch (Exception ex)
            {
                // Failures in loading or unloading are shown to the user. Failures inside the call
                // only go to the console.
                MessageBox.Show(ex.Message, "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return obj;
        }

        #region Wrap with AppDomain
        private AppDomain LoadDomain(string assemblyFileName)
        {
            AppDomain domain = null;

            try
            {
                AppDomainSetup setup = new AppDomainSetup();
                setup.ApplicationBase = GetPelneroDirectory();
                setup.PrivateBinPath = GetPelneroDirectory();
                // The new domain inherits the current domain's trust. Mono has no ApplicationTrust (it
                // throws NotImplementedException), so there the new domain keeps the default trust.
                try { setup.ApplicationTrust = AppDomain.CurrentDomain.ApplicationTrust; } catch (NotImplementedException) { }

                domain = AppDomain.CreateDomain(System.IO.Path.GetFileNameWithoutExtension(assemblyFileName), null, setup);

            }
            catch
            {
                UnloadDomain(domain);
            }

            return domain;
        }

        private void UnloadDomain(AppDomain domain)
        {
            if (domain != null)
            {
                AppDomain.Unload(domain);
            }
        }
        #endregion
    }
}
