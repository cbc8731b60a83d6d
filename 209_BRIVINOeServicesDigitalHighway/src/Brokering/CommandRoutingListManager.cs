using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using log4net;
using BRIVINO.eServices.DigitalHighway.Utilities;
using BRIVINO.eServices.DigitalHighway.Settings;
using BRIVINO.Common.Utilities;
using System.Configuration;
using BRIVINO.eServices.DigitalHighway.Logging;

namespace BRIVINO.eServices.DigitalHighway.Brokering
{
    /// <summary>
    /// This component provides a wrapper around the command routing list settings.  It 
    /// ensures routing is up to date by monitoring the watched folder for the command routing list
    /// file.  Anytime the command routing list files is changed, the settings are refreshed.
    /// </summary>
    public class CommandRoutingListManager
    {
        /// <summary>
        /// Command routing list dictionary
        /// </summary>
        private Dictionary<string, string> commandRoutingList;

        /// <summary>
        /// Settings of all available commands
        /// </summary>
        private BRIVINO.eServices.DigitalHighway.Settings.CommandRoutingSettings commandRoutingSettings;

        /// <summary>
        /// File watcher that ensures availabele commands are refreshed when file is changed.
        /// </summary>
        private IFileSystemWatcher fileWatcher;

        /// <summary>
        /// Event that gets fired when the CommandRoutingList is updated.
        /// </summary>
        public event EventHandler<FileSystemEventArgs> CommandRoutingListChanged;

        /// <summary>
        /// Get the count of commands in the routing list.
        /// </summary>
        public int Count 
        { 
            get 
            { 
                return this.commandRoutingList.Count; 
            } 
        }

        /// <summary>
        /// Initializes a new instance of the CommandRoutingListManager class.
        /// </summary>
        /// <param name="settings">Configuration settings for this components.</param>
        public CommandRoutingListManager(ISettings settings, IFileSystemWatcher fileSystemWatcher)
        {
            try
            {
                commandRoutingList = new Dictionary<string, string>();
                commandRoutingSettings = new CommandRoutingSettings(settings);

                fileWatcher = fileSystemWatcher;
                fileWatcher.Changed += new System.IO.FileSystemEventHandler(fileWatcher_Changed);
                fileWatcher.EnableRaisingEvents = true;

                Refresh();
            }
            catch (Exception ex)
            {
                Logger.Error("There was an error initializing the CommandRoutingListManager.", ex);
            }
        }

        /// <summary>
        /// Initializes a new instance of the CommandRoutingListManager class.
        /// </summary>
        /// <param name="commandRoutingListSettingsFile">Configuration settings for this components.</param>
        public CommandRoutingListManager(string commandRoutingListSettingsFile)
            : this(new Settings.Settings(commandRoutingListSettingsFile, StorageType.Standard), new BRIVINO.Common.Utilities.FileSystemWatcher(commandRoutingListSettingsFile))
        {
            
        }

        /// <summary>
        /// Force refresh of the command routing list from disk.
        /// </summary>
        public void Refresh()
        {
            try
            {
                commandRoutingList = commandRoutingSettings.CommandRoutingList;
            }
            catch (Exception ex)
            {
                Logger.Error("Unable to load the Command Routing List.", ex);
            }
        }

        /// <summary>
        /// Adds a new command routing entry
        /// </summary>
        /// <param name="commandType">Command type to add</param>
        /// <param name="brokerAddress">Broker address to add</param>
        public void AddCommandRouting(string commandType, string brokerAddress)
        {
            if (commandRoutingList.ContainsKey(commandType))
            {
                UpdateCommandRouting(commandType, brokerAddress);
            }
            else
            {
                commandRoutingList.Add(commandType, brokerAddress);

                // Update the serialized file
                commandRoutingSettings.CommandRoutingList = commandRoutingList;
            }
        }

        /// <summary>
        /// Deletes a command routing entry
        /// </summary>
        /// <param name="commandType">Command type to delete</param>
        public void DeleteCommandRouting(string commandType)
        {
            if (commandRoutingList.ContainsKey(commandType))
            {
                commandRoutingList.Remove(commandType);

                // Update the serialized file
                commandRoutingSettings.CommandRoutingList = commandRoutingList;
            }
        }

        /// <summary>
        /// Check for existance of a routing entry
        /// </summary>
        /// <param name="commandType">Command to find</param>
        /// <returns>True if an entry is found</returns>
        public bool CommandRoutingExists(string commandType)
        {
            return commandRoutingList.ContainsKey(commandType);
        }

        /// <summary>
        /// Gets a target broker address.
        /// </summary>
        /// <param name="commandType">Command type of which to retrieve the routing</param>
        /// <returns>Returns the target broker address if entry is found.  Otherwise, an empty string.</returns>
        public string GetCommandRoutingTargetBrokerAddress(string commandType)
        {
            string retVal = string.Empty;

            if (CommandRoutingExists(commandType))
            {
                retVal = commandRoutingList[commandType];
            }

            return retVal;
        }

        /// <summary>
        /// Update a routing entry.
        /// </summary>
        /// <param name="commandType">Command to update</param>
        /// <param name="brokerAddress">Address to update</param>
        private void UpdateCommandRouting(string commandType, string brokerAddress)
        {
            if (commandRoutingList.ContainsKey(commandType))
            {
                commandRoutingList[commandType] = brokerAddress;

                // Update the serialized file
                commandRoutingSettings.CommandRoutingList = commandRoutingList;
            }
        }

        /// <summary>
        /// Activated when the filewatcher detects a change.  It causes this component to refresh it's settings.
        /// </summary>
        /// <param name="sender">Not used.</param>
        /// <param name="e">Firing arguments</param>
        private void fileWatcher_Changed(object sender, FileSystemEventArgs e)
        {
            Refresh();

            if (CommandRoutingListChanged != null)
                CommandRoutingListChanged(this, e);
        }
    }
}
