/*
 * Hooks the tools of an Infragistics toolbar manager so that clicks on button tools publish a
 * Pendo tracking event carrying the tool's tooltip text. InitToolbarManager subscribes the click
 * handler, the handler filters senders, and ToolBarEventTracker builds and publishes the event.
 */
using Pelnero.Tracing.EventTracking;
using Pelnero.Tracing.EventTracking.Pendo;
using Pelnero.Tracing.EventTracking.Pendo.Enums;
using Rallato.Common;
using Infragistics.Win.UltraWinToolbars;
using System;

namespace Pelnero.Common.Helpers
{
    public static class ToolStripPendoHelper
    {
        #region Public Functions
        public static void InitToolbarManager(UltraToolbarsManager ultraToolbarsManager)
        {
            foreach (ToolBase toolBase in ultraToolbarsManager.Tools)
            {
                // A null Tag marks a tool as not yet hooked. Setting the Tag afterwards stops
                // repeat calls from subscribing twice, but tools that already carry any Tag are
                // never hooked.
                if (toolBase.Tag == null)
                {
                    toolBase.ToolClick += new ToolClickEventHandler(ToolStripClickPendoTracking);
                    toolBase.Tag = "Registered With Pendo";
                }
            }
        }
        #endregion

        #region Private Functions
        private static void ToolStripClickPendoTracking(object sender, EventArgs e)
        {
            // Non-button tools and blank tooltips are ignored.
            ButtonTool buttonTool = sender as ButtonTool;
            if (buttonTool != null && !String.IsNullOrWhiteSpace(buttonTool.ToolTipTextResolved))
            {
                ToolBarEventTracker(buttonTool.ToolTipTextResolved);
            }
        }

        private static void ToolBarEventTracker(string tooltip)
        {
            // A new factory and service are created for each click.
            var trackingEventServiceFactory = new TrackingEventServiceFactory();
            var pendoTrackingEventService = trackingEventServiceFactory.CreatePendoTrackingEventService(EPelneroModule.FrontEnd);
            TrackingEvent trackingEvent = pendoTrackingEventService.GetEventBuilder()
              .SetEventName(PendoTrackingEventEnum.ToolBarItem_ItemClicked_Executed.GetDescription())
              .AddProperty(PendoTrackingEventPropertyEnum.ToolBarItem_ToolTip.GetDescription(), tooltip)
              .Build();

            pendoTrackingEventService.Publish(trackingEvent);
        }
        #endregion
    }

}
