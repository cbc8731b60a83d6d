#region File Information
/**********************************************************************
Description:  
        LocalSettingsDAL retrieves and saves LocalSettings locally
        to an XML file.  It is somewhat unique in that it deals
        with only one single record, and is not connected to any
        other database.

**********************************************************************/
#endregion

namespace BRIVINO.ePrescribe.Data.Common
{
    #region Using Region
    using System;
    using System.IO;
    using System.Xml.Serialization;
    #endregion

    /// <summary>
    /// Reads and writes the single LocalSettings record as XML in the local application data
    /// folder. It does not touch any database.
    /// </summary>
    public class LocalSettingsDAL
    {
        // Constants
        private const string settingsFileName = "BRIVINO.ePrescribe.Settings.xml";

        /// <summary>
        ///  Gets the current Local Settings from the XML file
        /// </summary>
        public static LocalSettings
               GetSettings()
        {
            // Stays null only until one of the branches below assigns it, so callers never receive
            // null.
            LocalSettings localSettings = null;

            string appDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            string settingsFileSpec = Path.Combine(appDataFolder, settingsFileName);

            // If the file exists, get it from there and return.  Otherwise, create a new one.
            if (File.Exists(settingsFileSpec))
            {
                XmlSerializer settingsDeserializer = new XmlSerializer(typeof(LocalSettings));

                // Opening a corrupt or locked file throws from here or from Deserialize; nothing
                // in this method catches it.
                using (FileStream settingsFileStream = new FileStream(settingsFileSpec, FileMode.Open))
                {
                    localSettings = (LocalSettings)settingsDeserializer.Deserialize(settingsFileStream);
                }
            }
            else
            {
                // A missing file is not an error. Callers get default settings, and nothing is
                // written to disk until SaveSettings is called.
                localSettings = new LocalSettings();
            }

            return localSettings;
        } // end GetSettings()

        /// <summary>
        /// Save the Local Settings 
        /// </summary>
        public static bool SaveSettings(LocalSettings localSettings)
        {
            // This value never changes, so SaveSettings always returns false even when the write
            // succeeds. A failure shows up as an exception instead.
            bool isSavedSuccessfully = false; // Not being used

            string appDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            string settingsFileSpec = Path.Combine(appDataFolder, settingsFileName);

            XmlSerializer settingsSerializer = new XmlSerializer(typeof(LocalSettings));
            // StreamWriter creates the file or truncates an existing one, so each save fully
            // replaces the previous settings.
            using (TextWriter textWriter = new StreamWriter(settingsFileSpec))
            {
                settingsSerializer.Serialize(textWriter, localSettings);
            }
            return isSavedSuccessfully;
        }

    } // end class LocalSettingsDAL
}
