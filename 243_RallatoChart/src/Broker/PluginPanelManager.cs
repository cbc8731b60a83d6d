/*
 * Exposes the docking helper to broker subscribers under the "DockManager" key. It answers one
 * request that lists panel names and one that shows a named panel, and registers both handlers on
 * the given broker.
 */
using System;
using Rallato.Common.Broker;
using Rallato.Common.Forms;

namespace Rallato.Chart.Broker
{
    internal class PluginPanelManager
    {
        private readonly ChartBroker _broker;
        readonly IDockingPluginHelper dockHand;

        public PluginPanelManager(IDockingPluginHelper dockHand, ChartBroker broker)
        {
            _broker = broker;
            this.dockHand = dockHand;

            // Registration happens in the constructor, so both handlers exist as soon as an
            // instance is created.
            _broker.RegisterNewSubscription("DockManager", "ShowDock", ShowDock);
            _broker.RegisterNewSubscription("DockManager", "ListDocks", ListDocks);
        }

        private IBrokerRequestResult ListDocks(string key, string operation, object[] items)
        {
            BrokerRequestResult result = new BrokerRequestResult(EBrokerRequestResult.Success);

            // Each panel name becomes its own Success entry; an empty panel list gives Success
            // with no entries.
            string[] panels = dockHand.GetPanelList().ToArray();
            foreach (string panel in panels)
            {
                result.AddResult(EBrokerRequestResult.Success, panel);
            }

            return result;
        }

        private IBrokerRequestResult ShowDock(string key, string operation, object[] items)
        {
            BrokerRequestResult result = new BrokerRequestResult(EBrokerRequestResult.Success);

            // Only items[0] is read, and it must be a string naming an existing panel. Otherwise
            // the result is Success with no entries, so callers must check for an entry. A failure
            // while showing the panel is logged and reported as a Failure entry.
            if (items != null && items.Length > 0)
            {
                string panelName = items[0] as string;
                if (panelName != null)
                {
                    if (dockHand.PanelExist(panelName))
                    {
                        try
                        {
                            dockHand.ShowPanel(panelName);
                            result.AddResult(EBrokerRequestResult.Success);
                        }
                        catch (Exception problem)
                        {
                            string error = "Failed to activate panel: " + problem.Message;
                            Console.WriteLine("[E]" + error);
                            result.AddResult(EBrokerRequestResult.Failure, null, error);
                        }
                    }
                }
            }

            return result;
        }

    }
}
