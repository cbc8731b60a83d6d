/*
 * Keeps the list of commands to run at startup as one encrypted XML value in a settings file,
 * using a fixed file name when no path is given. Reads reload the file and never throw. Equals
 * compares against a plain list of commands, not against another settings object.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BRIVINO.eServices.DigitalHighway.Utilities;
using BRIVINO.eServices.DigitalHighway.Settings.Model;
using BRIVINO.eServices.DigitalHighway.Interfaces;

namespace BRIVINO.eServices.DigitalHighway.Settings
{
    public class StartupCommandSettings : SettingsBase, IStartupCommandSettings
    {

        #region Constructor

        /// <summary>
        /// Default contructor
        /// </summary>
        public StartupCommandSettings()
            : base("CommandBrokerStartupCommandSettings.xml", StorageType.Standard)
        {}

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="filePath">File path for the settings file</param>
        public StartupCommandSettings(string filePath)
            : base(filePath, StorageType.Standard)
        {}

        #endregion

        /// <summary>
        /// Gets and sets the list of commands to run at startup
        /// </summary>
        public List<StartUpCommand> ListOfCommandsToRun
        {
            get
            {
                LoadSettings();

                string commandList = string.Empty;

                try
                {
                    commandList = Security.Decrypt(settingsList.GetValue("CommandsToRun"), encryptionKey);

                    // An empty stored value gives an empty list, because Decrypt returns empty for
                    // empty input.
                    if (string.IsNullOrEmpty(commandList))
                        return new List<StartUpCommand>();

                    return Utilities.Serialization.XmlDeserialize<List<StartUpCommand>>(commandList);
                }
                catch (Exception)
                {
                    // Any failure, whether in decryption or deserialization, is swallowed and
                    // reported as no startup commands, so a corrupt value looks the same as an
                    // empty one.
                    return new List<StartUpCommand>();
                }
            }
            set
            {
                string encryptedCommand = Security.Encrypt(Utilities.Serialization.XmlSerialize<List<StartUpCommand>>(value), encryptionKey);
                settingsList.SetValue("CommandsToRun", encryptedCommand);
                // Each assignment saves immediately. Because the getter builds a new list on each
                // read, edits to a returned list are not saved until the list is assigned back.
                SaveSettings(); 
            }
        }

        /// <summary>
        /// Determines if two objects are equal
        /// </summary>
        /// <param name="obj">Right hand operand for the comparison</param>
        /// <returns>True if equal, false if not</returns>
        public override bool Equals(object obj)
        {
            try
            {
                // Equality is decided by serialized XML text, so two lists match only when their
                // items serialize identically and in the same order. An argument that is not a
                // List<StartUpCommand> fails the cast and returns false.
                List<StartUpCommand> startupCommand = (List<StartUpCommand>)obj;
                List<StartUpCommand> commandToRun = ListOfCommandsToRun;
                string theirCommandString = Utilities.Serialization.XmlSerialize<List<StartUpCommand>>(startupCommand);
                string myCommandString = Utilities.Serialization.XmlSerialize<List<StartUpCommand>>(commandToRun);
                return (theirCommandString == myCommandString);
            }
            catch
            {
                return false;
            }
        }
    }
}
