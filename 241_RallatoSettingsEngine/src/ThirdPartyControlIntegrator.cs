/*
 * Static coordinator that loads the host's third-party plugin list once, then creates, attaches
 * and removes plugin instances for the current module through the I3rdPartyPluggable host.
 * ApplyComponents must run first: it records the host and module that the other public methods
 * read, and it walks the whole list, instantiating the plugins enabled for the module, docking the
 * dockable ones and removing the rest. AttachComponent, DisposePluginInstance and
 * ComponentAvailable then act on one plugin by GUID against the same cached list. An application
 * setting can switch plugins off, in which case an empty list is cached.
 */
using System;
using System.Collections.Generic;
using System.Linq;

// Brivino
using Brivino.Logging;

// Pelnero
using Rallato.Shared.Nondb;
using Rallato.Common;
using Rallato.Common.Forms;

namespace Rallato.SettingsEngine
{
	public static class ThirdPartyControlIntegrator
	{
		private static readonly ILog log = Logging.MakeLogger("ThirdPartyControlIntegrator");
		public static I3rdPartyPluggable PlugMe { get; set; } = null;
		public static EPelneroModule Module { get; set; } = EPelneroModule.InvalidModule;
		/// <summary>
		/// Loaded on first use and never cleared in this class, so the list and any instances it
		/// holds persist across calls.
		/// </summary>
		private static List<I3rdPartyPluginInfo> pluginList = null;

		public static void ApplyComponents(I3rdPartyPluggable guy, EPelneroModule dtxmodule)
		{
			PlugMe = guy;
			Module = dtxmodule;

			log.Debug($"Starting 3rd party component startup for {Module}");
			// Called after PlugMe is set, since GetPlugins does nothing without a host.
			GetPlugins();
			foreach (I3rdPartyPluginInfo tpc in pluginList)
			{
				// A plugin must be enabled and list this module; otherwise it is removed from the
				// host.
				if (tpc.ComponentState == Common.PartnerComponents.EPartnerComponentState.Enabled && tpc.Modules.Contains(Module))
				{
					// An existing instance is reused, so repeat calls do not create a second one.
					if (tpc.Instance == null)
					{
						log.Debug("Attempting to startup " + tpc.Title + " plugin");
						CreateAndAssignBroker(tpc, PlugMe);
					}
					// Enabled plugins that are not dockable are instantiated but not attached
					// here.
					if (tpc.Dockable)
					{
						if (tpc.Instance != null)
						{
							//hide plugin controls until they are attached
							if (tpc.Instance is System.Windows.Forms.Control)
								(tpc.Instance as System.Windows.Forms.Control).Visible = false;
						}

						// A failed dock creation, a missing instance or a failed attach each end
						// with the plugin removed from the host.
						if (PlugMe.CreatePluginDock(tpc.GUID))
						{
							PlugMe.CreatePluginPanelEntry(tpc);
							if (tpc.Instance != null)
							{
								if (!PlugMe.AttachPlugin(tpc.GUID, tpc.Instance as IBaseFormPlugIn))
									PlugMe.RemovePlugin(tpc.GUID);
							}
							else
								PlugMe.RemovePlugin(tpc.GUID);
						}
						else
							PlugMe.RemovePlugin(tpc.GUID);
					}
				}
				else
				{
					log.Debug("Plugin " + tpc.Title + " is disabled/uninstalled");
					PlugMe.RemovePlugin(tpc.GUID);
				}
			}
			// Finalization runs once, after every plugin has been handled.
			PlugMe.FinalizePlugins();
		}

		/// <summary>
		/// A plugin implementing IRallatoFormPlugin gets the host's OldBroker; only otherwise does
		/// an IStandardFormPlugIn get Broker.
		/// </summary>
		private static void CreateAndAssignBroker(I3rdPartyPluginInfo tpc, I3rdPartyPluggable parentPluggable)
		{
			try
			{
				if (tpc.Instantiate())
				{
					log.Debug(tpc.Title + " initialized successfully");
					//assign the appropriate broker to our plugin
					if (tpc.Instance is IRallatoFormPlugin)
						(tpc.Instance as IRallatoFormPlugin).Broker = parentPluggable.OldBroker;
					else if (tpc.Instance is IStandardFormPlugIn)
						(tpc.Instance as IStandardFormPlugIn).Broker = parentPluggable.Broker;
				}
				else//initialize failed
					tpc.KillInstance();
			}
			catch (Exception ex)
			{
				//in case of failure due to an exception
				log.Error("Failed to instantiate 3rd party component control(" + tpc.GUID + "):", ex);
				// The instance is killed both on a false return from Instantiate and on an
				// exception, so a half-built plugin is not kept.
				tpc.KillInstance();
			}
		}

		/// <summary>
		/// Does nothing when no host is set, and loads the list only once.
		/// </summary>
		private static void GetPlugins()
		{
			if (PlugMe != null)
			{
				if (pluginList == null)
				{
					// When plugins are disabled, an empty list is cached and the setting is not
					// read again.
					if (IsPluginsDisabled())
					{
						pluginList = new List<I3rdPartyPluginInfo>();
						return;
					}
					pluginList = PlugMe.GetPlugins();
				}
			}
		}

		/// <summary>
		/// Returns true only when attaching succeeds; the loop keeps going past a match, so every
		/// entry with this GUID is processed.
		/// </summary>
		public static bool AttachComponent(string key)
		{
			bool found = false;
			if (PlugMe != null)
			{
				GetPlugins();
				foreach (I3rdPartyPluginInfo tpc in pluginList)
				{
					if (tpc.GUID == key)
					{
						if (tpc.ComponentState == Common.PartnerComponents.EPartnerComponentState.Enabled && tpc.Modules.Contains(Module))
						{
							PlugMe.CreatePluginPanelEntry(tpc);
							if (tpc.Instance == null)
							{
								try
								{
									if (tpc.Instantiate())
									{
										//assign the appropriate broker to our plugin based on the container
										if (tpc.Instance is IRallatoFormPlugin)
											(tpc.Instance as IRallatoFormPlugin).Broker = PlugMe.OldBroker;
										else if (tpc.Instance is IStandardFormPlugIn)
											(tpc.Instance as IStandardFormPlugIn).Broker = PlugMe.Broker;
									}
								}
								catch (Exception ex)
								{
									// The log entry carries the outer and inner exception messages
									// only.
									string error = string.Format("Failed to instantiate 3rd party component({0}): ", tpc.Title) + ex.Message;
									if (ex.InnerException != null)
										error += "\n" + ex.InnerException.Message;
									log.Error(error);
								}
								// When instantiation failed or threw, the missing instance leads
								// to removal from the host.
								if (tpc.Instance != null)
								{
									if (PlugMe.AttachPlugin(key, tpc.Instance as IBaseFormPlugIn))
										found = true;
									else
										PlugMe.RemovePlugin(key);
								}
								else
									PlugMe.RemovePlugin(key);
							}
							else
							{
								if (PlugMe.AttachPlugin(key, tpc.Instance as IBaseFormPlugIn))
									found = true;
								else
									PlugMe.RemovePlugin(key);
							}
						}
						else
							PlugMe.RemovePlugin(key);
					}
				}
			}
			return found;
		}

		/// <summary>
		/// Stops at the first matching GUID; found stays false if KillInstance throws.
		/// </summary>
		public static bool DisposePluginInstance(string key)
		{
			bool found = false;
			if (PlugMe != null)
			{
				GetPlugins();
				foreach (I3rdPartyPluginInfo tpc in pluginList)
				{
					if (tpc.GUID == key)
					{
						try
						{
							tpc.KillInstance();
							found = true;
							break;
						}
						catch (Exception ex)
						{
							log.Error("An error occurred trying to destroy Plugin(" + key + ") instance: ", ex);
							break;
						}
					}
				}
			}
			return found;
		}

		internal static bool ComponentAvailable(string key)
		{ // to be considered available, the plugin must be installed, enabled, and provide capability for attachment to this pelnero module
			bool found = false;
			if (PlugMe != null)
			{
				GetPlugins();
				foreach (I3rdPartyPluginInfo tpc in pluginList)
				{
					// Only reads the list; unlike AttachComponent it changes nothing on the host.
					if (tpc.ComponentState == Common.PartnerComponents.EPartnerComponentState.Enabled && tpc.Modules.Contains(Module) && tpc.GUID == key)
					{
						found = true;
					}
				}
			}
			return found;
		}

		private static bool IsPluginsDisabled()
		{
			bool isDisabled = false;
			uint value = RegFuncs.GetAppSettingsInt("General", "DisablePlugins", 0); // 0 enabled 1 disabled
			// Any nonzero value disables plugins, not only 1.
			if (value != 0)
			{
				isDisabled = true;
			}
			return isDisabled;
		}
	}
}
