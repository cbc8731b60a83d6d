/*
 * Stores a map from command type to target broker address as one encrypted, XML-serialized setting
 * inside an injected ISettings store. The public dictionary property converts to and from a
 * private list of routing nodes. Every read reloads the store and every write saves it, so this
 * object caches no routing state. CreateDefaultSettings supplies a store whose file sits next to
 * the executing assembly.
 */
using System;
using System.Collections.Generic;
using BRIVINO.eServices.DigitalHighway.Utilities;
using BRIVINO.eServices.DigitalHighway.Settings.Model;
using System.Reflection;
using System.IO;

namespace BRIVINO.eServices.DigitalHighway.Settings
{
    public class CommandRoutingSettings
    {
        private readonly ISettings settings;
        private const string COMMAND_ROUTING_NODES = "CommandRoutingNodes";

        /// <summary>
        /// Gets the routing list - Enumerated by command type
        /// </summary>
        public Dictionary<string, string> CommandRoutingList
        {
            get
            {
                Dictionary<string, string> commandRouteList = new Dictionary<string, string>();
                List<CommandRoutingNode> nodes = CommandRoutingNodes;
                foreach (CommandRoutingNode node in nodes)
                {
                    // Dictionary.Add throws on a duplicate key, so if two stored nodes share a
                    // command type, this getter fails rather than choosing one.
                    commandRouteList.Add(node.CommandType, node.TargetBrokerAddress);
                }

                return commandRouteList;
            }
            set
            {
                List<CommandRoutingNode> commandRoutingList = new List<CommandRoutingNode>();
                foreach (KeyValuePair<string, string> entry in value)
                {
                    commandRoutingList.Add(new CommandRoutingNode() { CommandType = entry.Key, TargetBrokerAddress = entry.Value });
                }

                // Assigning replaces the whole stored list; there is no way to update a single
                // entry.
                CommandRoutingNodes = commandRoutingList;
            }
        }

        /// <summary>
        /// Gets all of the command routing nodes stored
        /// </summary>
        private List<CommandRoutingNode> CommandRoutingNodes
        {
            get
            {
                settings.LoadSettings();
                // The stored value is decrypted before the empty check. Decrypt returns empty for
                // empty input, and that case produces an empty list.
                string commandRoutingNodes = Security.Decrypt(settings.GetSetting(COMMAND_ROUTING_NODES), Settings.SettingsEncryptionKey);
                if (commandRoutingNodes.CompareTo(string.Empty) == 0) return new List<CommandRoutingNode>();
                return Serialization.XmlDeserialize<List<CommandRoutingNode>>(commandRoutingNodes);
            }
            set
            {
                // The order is serialize, encrypt, then save, which is the reverse of the getter.
                settings.SetSetting(COMMAND_ROUTING_NODES, Security.Encrypt(Serialization.XmlSerialize<List<CommandRoutingNode>>(value), Settings.SettingsEncryptionKey));
                settings.SaveSettings();
            }
        }

        /// <summary>
        /// Gets the number of stored settings
        /// </summary>
        public int Count
        {
            get
            {
                // This counts settings in the underlying store, not routes; every route held by
                // this class lives in the single CommandRoutingNodes setting.
                return settings.SettingCount;
            }
        }

        /// <summary>
        /// Gets the file name for this setting object
        /// </summary>
        public static readonly string SettingsFileName = "CommandRoutingSettings.xml";

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="settings"></param>
        public CommandRoutingSettings(ISettings settings)
        {
            this.settings = settings;
        }

        /// <summary>
        /// Creates the default settings to be used when storing the object
        /// </summary>
        /// <returns>Default settings</returns>
        internal static ISettings CreateDefaultSettings()
        {
            return new Settings(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), SettingsFileName), StorageType.Standard);
        }
    }
}
