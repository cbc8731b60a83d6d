/*
 * Starts the Health History desktop module. Main asks Startup.LaunchForm for the main form under
 * the module's open permission. Only if a form comes back is an open event published to Pendo and
 * the message loop run. All of this happens inside the error log's using block, so the log is
 * disposed when the application exits.
 */
using System;
using System.Windows.Forms;
using System.Security.Principal;
using Rallato.Common;
using Rallato.POAssist;
using Rallato.Persist.Common;
using Rallato.TcDiagnostics;
using Rallato.Splash;
using Rallato.Common.Security;
using Pelnero.Tracing.EventTracking.Pendo.Enums;
using Pelnero.Tracing.EventTracking.Pendo;
using Pelnero.Tracing.EventTracking;
using Rallato.Shared.Nondb;

namespace HealthHistory
{
    /// <summary>
    /// Exception type that carries only a message.
    /// </summary>
    public class PageFinishedException : Exception
    {
        public PageFinishedException(string message) : base(message)
        {
        }

    }

    static class Program
    {

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // The log lives for the whole run of the form and is disposed once Application.Run
            // returns or when no form was returned.
            using (GenericErrorLog errors = new GenericErrorLog("Health History", false))
            { 
                HealthHistoryForm mainForm = (HealthHistoryForm)Startup.LaunchForm(EPelneroModule.HealthHistory, Rallato.Common.Security.EPermission.HealthHistoryOpen, typeof(HealthHistoryForm), args);
                if (mainForm != null) 
                {
                    PublishOpenTrackingEvent();
                    Application.Run(mainForm);
                }
            }
        }

        /// <summary>
        /// Sends usage metrics to Pendo.
        /// </summary>
        private static void PublishOpenTrackingEvent()
        {
            // Builds a Pendo service for this module, creates an event named from the
            // OpenHealthHistory description and publishes it once per launch.
            ITrackingEventService trackingEventService = new TrackingEventServiceFactory().CreatePendoTrackingEventService(EPelneroModule.HealthHistory);
            TrackingEvent trackingEvent = trackingEventService.GetEventBuilder().SetEventName(PendoTrackingEventEnum.OpenHealthHistory.GetDescription()).Build();
            trackingEventService.Publish(trackingEvent);
        }
    }
}
