/*
 * Runs a hidden form whose tray icon opens a toolbar-manager popup menu for launching sibling
 * executables from the running assembly's directory. The constructor hides menu entries whose
 * executables are missing. Before the menu drops down, a named mutex is probed to enable or
 * disable the two time clock entries. Each click maps its tool key to an executable name and
 * argument string, which LaunchPelneroApp passes into a new AppDomain. That domain loads
 * Rallato.Shared.NonDB.dll, calls its LaunchPelneroApp through reflection, and is then unloaded.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;

using Infragistics.Win.UltraWinToolbars;
using Pelnero.Common.Helpers;

namespace Rallato.QuickLaunch
{
	public partial class MainForm: Form
    {
        public MainForm()
        {
            // InitializeComponent must run first, because the lookups below index TBMgr.Tools by
            // key and each key must already be registered. The ApptBook.exe check leaves exactly
            // one appointment entry visible: Appointment Book when the file exists, Appointment
            // List otherwise.
            InitializeComponent();

            // See if appointment book is used
            if (DoesPelneroFileExist("ApptBook.exe"))
            {
                // Hide the Appointment List
                TBMgr.Tools["AppointmentListBtn"].SharedProps.Visible = false;
            }
            else
            {
                // Hide Appointment Book
                TBMgr.Tools["AppointmentBookBtn"].SharedProps.Visible = false;
            }
            
            // Hide chart if the user doesn't have it
            if (!DoesPelneroFileExist("Chart.exe"))
            {
                TBMgr.Tools["ChartBtn"].SharedProps.Visible = false;
            }

            // The as cast yields null if "PelneroToolsMenu" is not a PopupMenuTool, and the next
            // line would then throw.
            PopupMenuTool popupTool = TBMgr.Tools["PelneroToolsMenu"] as PopupMenuTool;
			// The handler is attached to the popup tool, so the time clock state is recomputed
			// each time the tray menu opens rather than once at startup.
			popupTool.BeforeToolDropdown += new Infragistics.Win.UltraWinToolbars.BeforeToolDropdownEventHandler( this.MainForm_BeforeToolDropdown );
            
            ToolStripPendoHelper.InitToolbarManager(TBMgr);
        }

        /// <summary>
        /// Acquiring the mutex and releasing it at once leaves it free again. If another holder
        /// keeps it, WaitOne times out after 500 ms and both time clock entries are disabled.
        /// </summary>
        void MainForm_BeforeToolDropdown(object sender, Infragistics.Win.UltraWinToolbars.BeforeToolDropdownEventArgs e)
        {
            bool bTimeClockIsFree = false;

            System.Threading.Mutex timeClockMutex = new System.Threading.Mutex(false, @"RallatoTimeClockMutex");

            if(timeClockMutex.WaitOne(500, false) == true)
            {
                bTimeClockIsFree = true; // TimeClock is not running
                timeClockMutex.ReleaseMutex();
            }         

            TBMgr.Tools["ClockInOutBtn"].SharedProps.Enabled = bTimeClockIsFree;
            TBMgr.Tools["SetupTimeClockBtn"].SharedProps.Enabled = bTimeClockIsFree;
        }

        /// <summary>
        /// Keys without a case, such as the popup keys "TimeClockMenu" and "UpdatesMenu", fall
        /// through and do nothing.
        /// </summary>
        private void ultraToolbarsManager1_ToolClick(object sender, ToolClickEventArgs e)
        {
            string strKey = e.Tool.Key;

            switch (strKey)
            {
                case "AppointmentBookBtn":
                    LaunchPelneroApp("apptbook.exe", "");
                    break;
                case "AppointmentListBtn":
                    LaunchPelneroApp("Appt.exe", "");
                    break;
                case "FamilyFileBtn":
                    LaunchPelneroApp("FamFile.exe", "");
                    break;
                case "LedgerBtn":
                    LaunchPelneroApp("Ledger.exe", "");
                    break;
                case "ChartBtn":
                    LaunchPelneroApp("Chart.exe", "");
                    break;
                case "QuestionnairesBtn":
                    LaunchPelneroApp("Questionnaire.exe", "");
                    break;
                case "OfficeJournalBtn":
                    LaunchPelneroApp("Journal.exe", "/K=DTXOJ");
                    break;
                case "DocumentCenterBtn":
                    LaunchPelneroApp( "Document.Center.exe", "" );
                    break;
                case "OfficeManagerBtn":
                    LaunchPelneroApp( "Office.exe", "" );
                    break;
                case "ExitBtn":
                    Close();
                    // Hiding the notify icon removes it from the notification area, so the tray
                    // entry does not stay behind after the form closes.
                    MenuNotifyIcon.Visible = false;
                    break;
                case "CheckUpdatesBtn":
                    LaunchPelneroApp("UpdateManager.exe", "");
                    break;
                case "InstallUpdatesBtn":
                    // This entry opens UpdateManager.exe with /settings, which matches its caption
                    // "Automatic Updates Settings..." rather than its key.
                    LaunchPelneroApp("UpdateManager.exe", "/settings");
                    break;
                case "UpdatesInfoBtn":
                    System.Diagnostics.Process.Start("http://www.vendor.example/support/updates/index.asp");
                    break;
                case "ClockInOutBtn":
                    LaunchPelneroApp("TimeClock.exe", "/RALLATOPunchInDialog");
                    break;
                case "SetupTimeClockBtn":
                    LaunchPelneroApp("TimeClock.exe", "/RALLATOSetupDialog");
                    break;
            }
        }

        private string GetPelneroDirectory()
        {
            // Directory of the running assembly, ending with '\'
            Assembly assembly = Assembly.GetExecutingAssembly();
            string appPath = Path.GetDirectoryName(assembly.Location);
            // The backslash is appended only when missing, so callers can concatenate a file name
            // directly. For example, "C:\App" becomes "C:\App\", while "C:\" stays as it is.
            if( appPath[appPath.Length-1] != '\\' )
                appPath += @"\";
            return appPath;
        }

        /// <summary>
        /// Both arguments go unchanged to the launcher's LaunchPelneroApp; use "" for no command
        /// line.
        /// </summary>
        private void LaunchPelneroApp(string executable, string commandLine)
        {
            object[] functionArgs = new object[] { executable, commandLine };

            DynamicLoadAndCallStaticMethod(functionArgs);
        }

        /// <summary>
        /// The instance only supplies the type to search. The first public method named
        /// LaunchPelneroApp whose first parameter is a string is chosen and invoked with a null
        /// target, so it must be static. If the instance or the method is null, nothing is
        /// launched, but the domain is still unloaded.
        /// </summary>
        private void DynamicLoadAndCallStaticMethod(object[] functionArgs)
        {
            // Construct path to Rallato.Shared.NonDB.dll
            string pathToFileDll = GetPelneroDirectory() + "Rallato.Shared.NonDB.dll";

            AppDomain domain = LoadDomain(pathToFileDll);
            if (domain != null)
            {
                // GetAssemblyName reads the identity from the file. Its simple name is what
                // CreateInstanceAndUnwrap loads inside the new domain, which resolves it from the
                // same directory through ApplicationBase.
                AssemblyName name = AssemblyName.GetAssemblyName(pathToFileDll);
                var instance = domain.CreateInstanceAndUnwrap(
                                name.Name,
                                "Rallato.Shared.Nondb.RallatoLauncherFuncs");

                var method = instance?
                    .GetType()
                    .GetMethods()
                    .FirstOrDefault(x => x.Name == "LaunchPelneroApp"
                        && x.GetParameters().Length > 0
                        && x.GetParameters()[0].ParameterType == typeof(string));

                method?.Invoke(null, functionArgs);

                UnloadDomain(domain);
            }
        }

        /// <summary>
        /// ApplicationBase and PrivateBinPath both point at the launcher's own directory, so
        /// dependencies of the loaded DLL resolve there. Any failure yields null, and
        /// DynamicLoadAndCallStaticMethod then does nothing.
        /// </summary>
        private AppDomain LoadDomain(string assemblyFileName)
        {
            AppDomain domain = null;
            try
            {
                AppDomainSetup domainSetup = new AppDomainSetup();
                domainSetup.ApplicationBase = GetPelneroDirectory();
                domainSetup.PrivateBinPath = GetPelneroDirectory();
                // Mono does not implement reading ApplicationTrust; the domain then keeps its default trust.
                try { domainSetup.ApplicationTrust = AppDomain.CurrentDomain.ApplicationTrust; } catch (NotImplementedException) { }
                // The domain is named after the DLL, e.g. "Rallato.Shared.NonDB".
                domain = AppDomain.CreateDomain(Path.GetFileNameWithoutExtension(assemblyFileName), null, domainSetup);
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
                domain = null;
            }
        }

        /// <summary>
        /// Any exception from the directory lookup or the file check leaves the result false, so a
        /// failure here only hides a menu entry. For example, passing "Chart.exe" tests the
        /// launcher directory plus "Chart.exe".
        /// </summary>
        private bool DoesPelneroFileExist(string FileName)
        {
            bool bExist = false;
            try
            {
                string pelneroDir = GetPelneroDirectory();
                if (!string.IsNullOrWhiteSpace(pelneroDir))
                {
                    pelneroDir = Path.Combine(pelneroDir, FileName);

                    if (File.Exists(pelneroDir))
                    {
                        bExist = true;
                    }
                }
            }
            catch { }

            return bExist;
        }

        private void MenuNotifyIcon_DoubleClick(object sender, EventArgs e)
        {
            // This opens the same punch-in dialog as the Employee Clock In/Out entry, but without
            // the mutex check that guards that menu entry.
            LaunchPelneroApp("TimeClock.exe", "/RALLATOPunchInDialog");
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            // Keep the form hidden; only the notify icon is shown
            this.Visible = false;
        }
    }
}
