/*
 * Host side of third-party plugins: creates docks and menus by string key, attaches, removes and
 * lists plugins, shows panel entries and finalizes them.
 */
using Rallato.Common.Broker;
using Rallato.Common.PartnerComponents;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Rallato.Common.Forms
{
    public interface I3rdPartyPluggable
    {
        bool CreatePluginDock(string key);
        bool CreatePluginMenu(string key, List<ToolStripItem> items);
        bool RemovePlugin(string key);
        bool AttachPlugin(string key, IBaseFormPlugIn pluginObj);
        /// <summary>
        /// Two brokers are exposed, the older IRallatoIntegrationBroker and IStandardBroker,
        /// matching IRallatoFormPlugin and IStandardFormPlugIn.
        /// </summary>
        IRallatoIntegrationBroker OldBroker { get; }
        IStandardBroker Broker { get; }
        List<I3rdPartyPluginInfo> GetPlugins();
        void CreatePluginPanelEntry(I3rdPartyPluginInfo plugin);
        bool PanelVisible(string key);
        void FinalizePlugins();
    }
}
