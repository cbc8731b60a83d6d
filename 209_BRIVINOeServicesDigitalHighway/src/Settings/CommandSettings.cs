/*
 * Persists a command list and a version string as encrypted values in the settings file managed by
 * SettingsBase. Every read reloads the file and every write saves it. If decryption throws, a read
 * falls back to the raw stored text, so values stored without encryption still load.
 */
using System;
using BRIVINO.eServices.DigitalHighway.Model;
using System.IO;
using BRIVINO.eServices.DigitalHighway.Utilities;

namespace BRIVINO.eServices.DigitalHighway.Settings
{
    public class CommandSettings : SettingsBase {

        public CommandList Commands {
            get {
                LoadSettings();

                string cmdList = string.Empty;
                try
                {
                    cmdList = Security.Decrypt(settingsList.GetValue("Commands"), encryptionKey);
                }
                catch (Exception)
                {
                    cmdList = settingsList.GetValue("Commands");
                }

                CommandList commandList = new CommandList();
                // An empty value produces an empty CommandList and is not deserialized.
                if (cmdList != string.Empty) commandList.DeserializeFromXML(cmdList);

                return commandList;
            } 
            set {
                // Writes always encrypt, so after a set the fallback path no longer applies to
                // that value.
                string cmdList = Security.Encrypt(value.SerializeToXML(), encryptionKey);
                settingsList.SetValue("Commands", cmdList);
                SaveSettings();
            } 
        }
        
        public string Version {
            get {
                LoadSettings();

                string cmdList = string.Empty;
                try
                {
                    cmdList = Security.Decrypt(settingsList.GetValue("Version"), encryptionKey);
                }
                catch (Exception)
                {
                    cmdList = settingsList.GetValue("Version");
                }

                return cmdList;
            } 
            set {
                string cmdList = Security.Encrypt(value, encryptionKey);
                settingsList.SetValue("Version", cmdList);
                SaveSettings();
            } 
        }

        public CommandSettings(string filePath, StorageType storageType) : base(filePath, storageType) 
        {
            // Constructing the object writes an initial file when none exists at filePath, so
            // later loads have a file to read.
            if (!File.Exists(filePath))
            {
                SaveSettings();
            }
        }
    }
}
