/*
 * Starts the report manager desktop application. It sets up WinForms rendering and logging, then
 * asks the shared startup routine for the main form. When a form comes back, it records an open
 * event with the Pendo tracking service and runs the form's message loop. Any exception during
 * launch is written to the console, shown to the user in an error box and logged, so no exception
 * leaves Main.
 */
using Rallato.ReportManager.Core;
using Rallato.Common;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Rallato.Shared.Legacy;
using Rallato.Common.Tracker;
using Rallato.Splash;
using Rallato.Common.Security;
using Brivino.Logging;
using System.Collections;
using Rallato.ReportManager.Core.Data;
using Pelnero.Common.Main;
using Pelnero.Tracing.EventTracking.Pendo.Enums;
using Pelnero.Tracing.EventTracking;
using Pelnero.Tracing.EventTracking.Pendo;

namespace Rallato.ReportManager
{
    static class Program
    {
        /// <summary>
        /// This logger is used only by the catch block in Main.
        /// </summary>
        private static readonly ILog log = Logging.MakeLogger(typeof(ReportManagerForm));
        [STAThread]
        static void Main()
        {
            try
            {
                // Both rendering calls come first because WinForms requires them before any window
                // is created.
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                IocContainer.InitializeLogging();

                ReportManagerForm form = (ReportManagerForm)Startup.LaunchForm(EPelneroModule.ReportManager, EPermission.NoPasswordRequired, typeof(ReportManagerForm), null);
                //If there is no form returned, the user needs to log in; so the startup class 
                //will send us back through Main.
                if (form != null)
                {
                    // The open event is published only once a form exists, so a launch that is
                    // routed to login records nothing. It runs before Application.Run because Run
                    // blocks until the form closes.
                    PublishOpenTrackingEvent();
                    Application.Run(form);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error launching report manager : " + ex.Message + "\r\n" + ex.StackTrace);
                Console.WriteLine("------Stack Trace ------ ");
                Console.WriteLine(ex.StackTrace);
                Console.WriteLine("------------------------ ");
                MessageBox.Show("Unable to launch Report Manager.  \n If the problem persists please contact Pelnero Support.", "Pelnero Dental Systems, Inc.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                log.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Method that publishes the Open report manager Pendo Publish Event
        /// </summary>
        private static void PublishOpenTrackingEvent()
        {
            // Builds a Pendo-backed service for the ReportManager module and an event named by the
            // description text of OpenPelneroReports, then publishes it. A failure here reaches
            // Main's catch, so Application.Run is then skipped.
            ITrackingEventService pendoTrackingService = new TrackingEventServiceFactory().CreatePendoTrackingEventService(EPelneroModule.ReportManager);
            var pendoPublishEvent = pendoTrackingService.GetEventBuilder().SetEventName(PendoTrackingEventEnum.OpenPelneroReports.GetDescription()).Build();
            pendoTrackingService.Publish(pendoPublishEvent);
        }
    }
}
