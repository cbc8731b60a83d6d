/*
 * Runs as the Chart module's process entry point. It first offers to kill any same-named copy of
 * the process that has stopped responding. It then sets up error logging, tracing and the IoC
 * container, and builds the main form through the shared startup launcher. If a form comes back,
 * it publishes an "open chart" tracking event and runs the message loop until that form closes. A
 * failure inside the try block is logged, written to the console and shown to the user. After the
 * try/catch, the timer is stopped, tracing is closed and the error log is disposed, whether the
 * run succeeded or failed.
 */
using Rallato.TcDiagnostics;
using System;
using System.Windows.Forms;
using System.Diagnostics;
using Rallato.Controls;
using Rallato.Splash;
using Rallato.Common;
using Rallato.Common.Security;
using Rallato.Shared.Nondb;
using Brivino.Logging;
using Pelnero.Tracing;
using Pelnero.Common.Main;
using Pelnero.Tracing.EventTracking;
using Pelnero.Tracing.EventTracking.Pendo;
using Pelnero.Tracing.EventTracking.Pendo.Enums;
using NetPromoterScore;

namespace Rallato.Chart
{
    public class ChartMain
    {
        private static readonly ILog log = Logging.MakeLogger(typeof(ChartMain));
        private const string ChartLogFile = "Chart.log";

        #region Function
        //-------------------------------------------------------------------------------
        // Start of Application
        [STAThread]
        static void Main(string[] args)
        {
            // This must run before any window exists, and CommitFraticide can show a MessageBox,
            // so it comes first. Called after a window is created, Application throws
            // InvalidOperationException.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.EnableVisualStyles();
            CommitFraticide();

            GenericErrorLog LogObj = new GenericErrorLog("Patient Chart", false);

            // The exe path is used as a plain prefix with no separator inserted, so the log ends
            // up beside the executable only if the returned path ends with one.
            ZennoNo.InitializeTracing(RegFuncs.GetPelneroExePath() + ChartLogFile);
            ZennoNo.StartTimer("Starting Chart");

            IocContainer.Initialize();
            try
            {
                // A null result means the launcher produced no form; the code then skips the
                // tracking event and the message loop and goes straight to cleanup.
                Form frm = Startup.LaunchForm(EPelneroModule.Chart, EPermission.ChartModule, typeof(ChartForm), args);
                // Runs after the form is built and before the message loop starts, whether or not
                // a form was returned.
                LaunchStartupServicesController.Factory.Make().Execute();
                if (frm != null)
                {
                    PublishOpenTrackingEvent();
                    // Blocks until the form closes, so the cleanup below runs only after the chart
                    // exits.
                    Application.Run(frm);
                }
            }
            catch (Exception E)
            {
                log.Error(E.Message, E);
                if (GenericErrorLog.ErrorLoggingEnabled == EErrorLogEnableStates.None)
                {
                    // Replaces the log object with one constructed with true when error logging is
                    // reported as fully off. The bottom of Main disposes whichever object is
                    // current.
                    LogObj = new GenericErrorLog("Patient Chart", true);
                }
                Console.WriteLine("Error launching chart module : " + E.Message);
                Console.WriteLine("------Stack Trace ------ ");
                Console.WriteLine(E.StackTrace);
                Console.WriteLine("------------------------ ");
                MessageBox.Show("Unable to launch Pelnero Chart.\nIf the problem persists please contact Pelnero Support.", "Pelnero Dental Systems, Inc.", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            ZennoNo.StopTimer("Ending Chart");
            ZennoNo.Close();
            LogObj.Dispose();
        }

        /// <summary>
        /// Builds a fresh Pendo service for the Chart module on each call. It publishes one event
        /// whose name is the description text of OpenChart.
        /// </summary>
        private static void PublishOpenTrackingEvent()
        {
            ITrackingEventService trackingEventService = new TrackingEventServiceFactory().CreatePendoTrackingEventService(EPelneroModule.Chart);
            TrackingEvent trackingEvent = trackingEventService.GetEventBuilder().SetEventName(PendoTrackingEventEnum.OpenChart.GetDescription()).Build();

            trackingEventService.Publish(trackingEvent);
        }

        private static void CommitFraticide()
        {
            // Matches on process name only, so any process sharing this executable's name counts
            // as another Chart instance; the current process is excluded by Id.
            Process currentProcess = Process.GetCurrentProcess();
            Process[] processes = Process.GetProcessesByName(currentProcess.ProcessName);
            if (processes == null)
            {
                return;
            }
            foreach (Process p in processes)
            {
                if (p.Id != currentProcess.Id)
                {
                    if (!p.Responding)
                    {
                        // Gives a process that is not responding one second to recover before the
                        // user is asked. Each unresponsive process adds its own second, and
                        // responding processes are left alone.
                        System.Threading.Thread.Sleep(1000);
                        if (!p.Responding)
                        {
                            if (MessageBox.Show("Chart is already running but it appears to be unresponsive.  Would you like to restart it now?", "Pelnero Dental Systems",
                                 MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                                p.Kill();
                        }
                    }
                }
            }
        }
        #endregion
    }
}
