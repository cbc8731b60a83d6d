/*
 * Sets up the container and opens a session; if the session is viable and the user holds the
 * clinical notes permission, it publishes an open-tracking event, then runs the controller with a
 * start-up date read from the launch arguments. Errors from that run are logged, and the
 * application shuts down afterwards.
 */
using System;
using System.Windows;
using Pelnero.Common;
using Pelnero.Common.Main;
using Pelnero.Tracing.EventTracking;
using Pelnero.Tracing.EventTracking.Pendo;
using Pelnero.Tracing.EventTracking.Pendo.Enums;
using Rallato.Common;
using Rallato.Common.Security;
using Rallato.Shared.Legacy;
using Rallato.Splash;
using Brivino.Logging;

namespace SignatureManager.UI
{
    public partial class App
    {
        private static readonly ILog log = Logging.MakeLogger(typeof(SignatureManagerWindow));

        private void Application_Startup(object sender, StartupEventArgs startupEventArgs)
        {
            IocContainer.Initialize();

            using (OpenDummySession session = new OpenDummySession())
            {
                // Shutdown only requests exit, so a non-viable session returns here before the
                // permission check.
                if (!session.IsViable) { Current.Shutdown(); return; }

                if (Password.CheckRights(EPermission.ClinicalNotes))
                {
                    try
                    {
                        // Because this is inside the try, a publishing failure is logged and the
                        // controller never runs.
                        PublishOpenTrackingEvent();

                        SignatureManagerController controller = SignatureManagerController.Factory.Make();
                        DateTime startUpDate = controller.GetStartUpDateArgument(startupEventArgs);
                        controller.Execute(startUpDate);
                    }
                    catch (Exception e)
                    {
                        // The exception is not rethrown, so control falls through to shutdown.
                        log.Error(e.Message, e);
                    }
                }
            }
            // Reached when the permission check fails or after the run, once the session has been
            // disposed.
            Current.Shutdown();
        }

        /// <summary>
        /// Sends one Pendo event, scoped to the SignatureManager module and named by the enum
        /// value's description.
        /// </summary>
        private void PublishOpenTrackingEvent()
        {
            TrackingEventServiceFactory factory = new TrackingEventServiceFactory();
            ITrackingEventService eventSvc = factory.CreatePendoTrackingEventService(EPelneroModule.SignatureManager);

            TrackingEvent eventOpen = eventSvc.GetEventBuilder()
                .SetEventName(PendoTrackingEventEnum.OpenSignatureManager.GetDescription())
                .Build();

            eventSvc.Publish(eventOpen);
        }
    }
}
