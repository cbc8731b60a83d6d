/*
 * Shows a launcher window that hosts one ImageHighlighter control and turns each item the control
 * reports into an action. The constructor reads three integer app settings once and passes them to
 * the control as flags; InitializeComponent then docks the control and subscribes to its
 * CallCorrectApplication event. The handler starts a separate executable, opens Continuing Care
 * through a DLL call, or writes a setting back, so setting changes reach the control only when a
 * new Launcher is built. Program.Main runs a new form only when no other running instance is
 * found, and brings that instance forward otherwise.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;   // this will allow the app to see the registery when it launches on startup

namespace Launcher
{
    /// <summary>
    /// The form holds a panel that fills the client area, and the panel holds the highlighter,
    /// which also fills it, so the highlighter always covers the whole window.
    /// </summary>
    public class Launcher : System.Windows.Forms.Form
    {
        #region Properties
        #endregion

        #region Objects and Variables
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// Created in the constructor rather than in InitializeComponent, because it needs the
        /// setting values as constructor arguments.
        /// </summary>
        private ImageHighlighter imageHighlighter1;
        public bool IsResized { get; set; }
        #endregion
		
        #region Constructor / Dispose / InitializeComponent

        ///<summary>
        ///    Constructor
        ///</summary>
        public Launcher()
        {
            // Read from the app settings to see if Launcher should start on startup
            int startLaunchOnStartUp = DynamicLoad.GetAppSettingsInt("General", "Launcher", (uint)0);
            // Read from the app settings to see if Launcher should go to Reception or Operatory
            int startToOperatory = DynamicLoad.GetAppSettingsInt("General", "LauncherHomePage", (uint)0);
            // Read from the app settings to see if the Text Labels should be shown
            int showLabelText = DynamicLoad.GetAppSettingsInt("General", "LauncherShowText", (uint)0);

            // Only a stored value of exactly 1 turns the first and third flags on. The second flag
            // is inverted: a LauncherHomePage of 0, written by SetStartupToFrontOffice, gives
            // true, and 1 gives false.
            imageHighlighter1 = new ImageHighlighter(startLaunchOnStartUp == 1, (startToOperatory == 0), showLabelText == 1);

			// Must run after imageHighlighter1 is assigned, because InitializeComponent adds it to
			// panel1 and sets its properties; calling it first would dereference null.
			InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Managed components are released only on an explicit Dispose, not when called from
            // the finalizer.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            // The base Form disposes its child controls, so panel1 and the highlighter are
            // released here as well.
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Launcher));
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.imageHighlighter1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(804, 602);
            this.panel1.TabIndex = 0;
            // 
            // imageHighlighter1
            // 
            this.imageHighlighter1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.imageHighlighter1.Location = new System.Drawing.Point(0, 0);
            this.imageHighlighter1.Name = "imageHighlighter1";
            this.imageHighlighter1.Size = new System.Drawing.Size(804, 602);
            this.imageHighlighter1.TabIndex = 0;
            this.imageHighlighter1.CallCorrectApplication += new ImageHighlighter.RallatoModulesCaller(this.imageHighlighter1_LauncherButtonClick);
            // 
            // Launcher
            // 
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(804, 602);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(250, 200);
            this.Name = "Launcher";
            this.Text = "PELNERO Launcher";
            this.Resize += new System.EventHandler(this.Launcher_Resize);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
        #endregion

        #region Map buttons to applications
        /// <summary>
        /// ImageHighlighter1_LauncherButtonClick
        /// </summary>
        private void imageHighlighter1_LauncherButtonClick(ImageHighlighter.AppLauncherItems appLauncherItem)
        {
            string _pelneroPath = DynamicLoad.GetPelneroExePath();
			
            // Every case either starts one executable or writes one setting. An item value with no
            // case here falls through the switch and does nothing.
            switch (appLauncherItem)
            {
                #region Historical Cases
                case ImageHighlighter.AppLauncherItems.LabCases:
                    DynamicLoad.LaunchPelneroApp("LabTrack.exe", "/s");
                    break;
                #endregion

                #region Practice Advisor
                case ImageHighlighter.AppLauncherItems.PracticeAdvisor:
                    DynamicLoad.LaunchPelneroApp("PracticeAdvisor.exe", "run");
                    break;
                #endregion

                #region TimeClock
                case ImageHighlighter.AppLauncherItems.TimeClock:
                    DynamicLoad.LaunchPelneroApp("TimeClock.exe", "/RALLATOPunchInDialog");
                    break;
                #endregion

                #region PracticeAnalysis/Analysis
                case ImageHighlighter.AppLauncherItems.PracticeAnalysis:
                    DynamicLoad.LaunchPelneroApp("Totscr.exe");
                    break;
                #endregion

                #region CollectionsManager
                case ImageHighlighter.AppLauncherItems.CollectionsManager:
                    DynamicLoad.LaunchPelneroApp("colman.exe", "/k=RallatoCM");
                    break;
                #endregion

                #region Treatment Manager
                case ImageHighlighter.AppLauncherItems.TreatmentManager:
                    DynamicLoad.LaunchPelneroApp("TpMan.exe", "/s");
                    break;
                #endregion

                #region Doc Center
                case ImageHighlighter.AppLauncherItems.DocCenter:
                    DynamicLoad.LaunchPelneroApp("Document.Center.exe");
                    break;
                #endregion

                #region Office Book
                case ImageHighlighter.AppLauncherItems.OfficeJournal:
                    DynamicLoad.LaunchPelneroApp("Journal.exe", "/K=DTXOJ");
                    break;
                #endregion

                #region Family File / Patient Selection
                case ImageHighlighter.AppLauncherItems.FamilyFile:
                    DynamicLoad.LaunchPelneroApp("FamFile.exe");
                    break;
                #endregion

                #region Account / Ledger
                case ImageHighlighter.AppLauncherItems.Ledger:
                    DynamicLoad.LaunchPelneroApp("Ledger.exe");
                    break;
                #endregion ALEDGER

                #region Appointment Book
                case ImageHighlighter.AppLauncherItems.AppointmentBook:
                    DynamicLoad.LaunchPelneroApp("ApptBook.exe");
                    break;
                #endregion

                #region Office Manager
                case ImageHighlighter.AppLauncherItems.OfficeManager:
                    DynamicLoad.LaunchPelneroApp("Office.exe");
                    break;
                #endregion

                #region BridaTo
                case ImageHighlighter.AppLauncherItems.BridaTo:
                    DynamicLoad.LaunchPelneroApp("BridaTo.exe");
                    break;
                #endregion

                #region eDex
                case ImageHighlighter.AppLauncherItems.EDex:
                    DynamicLoad.LaunchPelneroApp("eDex.exe");
                    break;
                #endregion

                #region Continuing Care
                // Unlike the other items, Continuing Care runs through a DLL call using this
                // window's handle instead of a separate executable.
                case ImageHighlighter.AppLauncherItems.ContinuingCare:
                    try
                    {
                        // RunContinuingCare does nothing when DLL initialisation returns false, so
                        // only a thrown exception reaches the fallback below.
                        RunContinuingCare(this.Handle);
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("Error : " + e.Message);
                        // The dialog has only an OK button; choosing it starts ApptBook.exe so the
                        // user can reach Continuing Care from there.
                        if (MessageBox.Show("Launcher was unable to open the Continuing Care window.\r\nYou may open Continuing Care from the Appointment Book.\r\nClick the \"OK\" button to open the Appointment Book.", "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Information) == DialogResult.OK)
                        {
                            DynamicLoad.LaunchPelneroApp("ApptBook.exe");
                        }
                    }
                    break;
                #endregion

                #region Questionnaire
                case ImageHighlighter.AppLauncherItems.Questionnaire:
                    DynamicLoad.LaunchPelneroApp("Questionnaire.exe");
                    break;
                #endregion

                #region DxLink
                case ImageHighlighter.AppLauncherItems.PelneroLink:
                    DynamicLoad.LaunchPelneroApp("RallatoLink.exe");
                    break;
                #endregion

                #region Presenter
                case ImageHighlighter.AppLauncherItems.Presenter:
                    DynamicLoad.LaunchPelneroApp("Presenter.exe");
                    break;
                #endregion

                #region Patient Chart
                case ImageHighlighter.AppLauncherItems.PatientChart:
                    DynamicLoad.LaunchPelneroApp("Chart.exe");
                    break;
                #endregion

                #region Treatment Planner
                case ImageHighlighter.AppLauncherItems.TreatmentPlanner:
                    DynamicLoad.LaunchPelneroApp("TxPlanner.exe");
                    break;
                #endregion

                #region Start Launcher on Startup
                // This item passes false, so it writes Launcher = 0 and removes the Run entry.
                // DontStartLauncherOnStartup below passes true, writing 1 and adding the entry.
                case ImageHighlighter.AppLauncherItems.StartLauncherOnStartup:
                    LaunchOnStartup(false);
                    break;
                    #endregion

                #region Don't Start Launcher on Startup
                case ImageHighlighter.AppLauncherItems.DontStartLauncherOnStartup:
                    LaunchOnStartup(true);
                    break;
                    #endregion

                #region Show Text On
                // ShowText writes LauncherShowText = 0 and HideTextLabels writes 1. The
                // constructor shows labels only when the stored value is 1.
                case ImageHighlighter.AppLauncherItems.ShowText:
                    ShowTextOnStartup(false);
                    break;
                    #endregion

                #region Show Text Off
                case ImageHighlighter.AppLauncherItems.HideTextLabels:
                    ShowTextOnStartup(true);
                    break;
                    #endregion


                #region Start Launcher on Operatory
                // These two items store the home page that the constructor reads; the change takes
                // effect the next time a Launcher is built.
                case ImageHighlighter.AppLauncherItems.OperatoryDoor:
                    SetStartupToOperatory();
                    break;
                    #endregion

                #region Start Launcher in the Reception Area
                case ImageHighlighter.AppLauncherItems.ReceptionDoor:
                    SetStartupToFrontOffice();
                    break;
                #endregion
            }
        }

        ///<summary>
        ///	LaunchOnStartup
        ///	Write the choice to the app settings and add or remove the exe path in the
        ///	Registry Run key so that the computer will start it on startup.
        ///</summary>
        private void LaunchOnStartup(bool launch)
        {
            // The Run entry is built by joining strings, so the stored path needs a trailing
            // backslash; for example "C:\Rallato\" gives "C:\Rallato\AppLauncher.exe".
            string exePath = DynamicLoad.GetAppSettingsString("GENERAL", "EXEPATH", ".\\");
            // This string is used both as the Run value name and as the file name appended to
            // exePath.
            string exeProgram = "AppLauncher.exe";
            int toLaunchONstartUp;
            if (launch) 
            {
                toLaunchONstartUp = 1;
            }
            else
            {
                toLaunchONstartUp = 0;
            }
            // The setting is written before the registry is touched, so it stays stored even if
            // the registry step throws.
            DynamicLoad.WriteAppSettings("General", "Launcher", toLaunchONstartUp);

            // CreateSubKey opens the key for writing and creates it if it is missing. The key is
            // under the current user, so only this user's startup is affected.
            RegistryKey run = Registry.CurrentUser.CreateSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run\\");

            if (run != null)
            {
                if (launch) 
                {
                    // SetValue replaces any existing value of the same name, so repeated calls
                    // leave a single entry.
                    run.SetValue(exeProgram, exePath + exeProgram, RegistryValueKind.String);
                }
                else
                {
                    // The name is checked before deleting because DeleteValue(name) throws when
                    // the value does not exist; when it is absent, nothing is removed.
                    foreach (string valuename in run.GetValueNames())
                    {
                        if (valuename == exeProgram)
                            run.DeleteValue(exeProgram);
                    }
                }
                
            }
        }

        ///<summary>
        ///	ShowTextOnStartup
        ///	Write the value to the app settings to show or hide the text
        ///	when the Launcher is launched.
        ///</summary>
        private void ShowTextOnStartup(bool showText)
        {
            // Turns the flag into the 1 or 0 that the constructor compares against 1.
            int toShowText;
            if (showText) 
            {
                toShowText = 1;
            }
            else
            {
                toShowText = 0;
            }
            DynamicLoad.WriteAppSettings("General", "LauncherShowText", toShowText);
        }
        #endregion

        #region Change Startup Page
        ///<summary>
        ///	SetStartupToOperatory
        ///	Write the value of '1' to the app settings to start at the Operatory.
        ///</summary>
        private void SetStartupToOperatory()
        {
            // 1 makes the constructor's second flag false on the next start.
            DynamicLoad.WriteAppSettings("General", "LauncherHomePage", 1);
        }

        ///<summary>
        ///	SetStartupToFrontOffice
        ///	Write the value of '0' to the app settings to start in the Reception Area.
        ///</summary>
        private void SetStartupToFrontOffice()
        {
            // 0 makes the constructor's second flag true on the next start.
            DynamicLoad.WriteAppSettings("General", "LauncherHomePage", 0);
        }
        #endregion

        #region Launch Continuing Care

        ///<summary>
        ///	RunContinuingCare
        ///	Launch the Continuing Care module.
        ///</summary>
        private static void RunContinuingCare(System.IntPtr thisHandle)
        {
            // Use standard dll calling to get a connection to the dll.
           if (DynamicLoad.InitRallato32StandardCalling())
           {
               // Launch the Continuing care
               DynamicLoad.CreateRecallDisplay(thisHandle);
           }
        }
        #endregion


        /// <summary>
        /// Minimizing also raises Resize, with a near-zero client area.
        /// </summary>
        private void Launcher_Resize(object sender, EventArgs e)
        {
            // Rooms are recalculated only for a real size. While the window is minimized, the
            // control is only marked, and the next Resize in a non-minimized state, such as a
            // restore, calls ResizeAllRooms.
            if (WindowState != FormWindowState.Minimized)
            {
                imageHighlighter1.ResizeAllRooms();
            }
            else
            {
                imageHighlighter1.WasMinimized = true;
            }
        }
    }
}

namespace Launcher
{
    /// <summary>
    /// Summary description for Program.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// Main method
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Both calls must come before any window is created; SetCompatibleTextRenderingDefault
            // throws once a window exists.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            try
            {
                // Enforces a single instance. When another Launcher is running, this process exits
                // without creating a form.
                if (!SearchAndActivateAppLauncher())
                {
                    // Blocks until the form closes, which ends the program.
                    Application.Run(new Launcher());
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Error launching Launcher : " + e.Message);
                MessageBox.Show("Unable to launch Launcher.  \n If the problem persists please contact Pelnero Support.", "Pelnero Dental Systems, Inc.", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        /// <summary>
        /// SearchAndActivateAppLauncher looks for another program and if it finds one, sets focus on it.
        /// </summary>
        /// <returns>True if found another instance, False if not</returns>
        private static bool SearchAndActivateAppLauncher()
        {
            // A null result means no other instance was found.
            System.Diagnostics.Process p = Rallato.Common.Helpers.ProcessHelper.SearchForAnotherInstance();
            if (p != null)
                Rallato.Common.Helpers.ProcessHelper.MakeForeground(p);
            // Returns true whenever an instance was found, whether or not bringing it to the
            // foreground worked.
            return p != null;
        }
    }
}
