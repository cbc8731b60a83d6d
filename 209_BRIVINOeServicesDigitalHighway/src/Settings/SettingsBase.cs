/*
 * Backs a key-value SettingsList with an XML file kept either on disk or in per-user isolated
 * storage. The constructor writes the file when it is missing. LoadSettings pulls the file's
 * contents into the in-memory list, and SaveSettings serializes the whole list back over the file.
 * The storage type chosen at construction selects the code path for each of these. Derived classes
 * supply the file name and read or write through settingsList.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;
using BRIVINO.eServices.DigitalHighway.Utilities;
using System.Deployment.Application;

namespace BRIVINO.eServices.DigitalHighway.Settings
{
    public class SettingsBase
    {
        protected string encryptionKey = Settings.SettingsEncryptionKey;
        protected SettingsList settingsList = null;
        protected string filePath = string.Empty;
        protected StorageType storageType;

        /// <summary>
        /// Static, so reads and writes from every SettingsBase instance in the process are
        /// serialized, whatever their file; it does not guard against other processes.
        /// </summary>
        private static Object fileMutex = new Object();

        public string FilePath
        {
            get { return filePath; }
            set { filePath = value; }
        }

        /// <summary>
        /// Counts the in-memory list, which reflects only the last load or change, not the file.
        /// </summary>
        public int Count
        {
            get { return settingsList.Count; }
        }

        public SettingsBase(string filePath, StorageType storageType)
        {
            this.filePath = filePath;
            settingsList = new SettingsList();
            this.storageType = storageType;

            // If it does not already exist, save the settings file
            switch (this.storageType)
            {
                // GetFileNames is given the path as a search pattern; an empty result means the
                // file does not exist yet.
                case StorageType.Isolated:
                    IsolatedStorageFile isolatedStorage = GetIsolatedStorageFile();
                    if (isolatedStorage.GetFileNames(filePath).Length == 0) SaveSettings();
                    break;
                case StorageType.Standard:
                default:
                    // SaveSettings is virtual, so an override runs here before the derived
                    // constructor body.
                    if (!File.Exists(filePath)) SaveSettings();
                    break;
            }
        }

        public virtual void LoadSettings()
        {
            switch (storageType)
            {
                case StorageType.Isolated:
                    IsolatedStorageLoadSettings();
                    break;
                case StorageType.Standard:
                default:
                    StandardStorageLoadSettings();
                    break;
            }
        }

        public virtual void SaveSettings()
        {
            switch (storageType)
            {
                case StorageType.Isolated:
                    IsolatedStorageSaveSettings();
                    break;
                case StorageType.Standard:
                default:
                    StandardStorageSaveSettings();
                    break;
            }
        }

        public bool ValueExists(string Key)
        {
            return settingsList.ContainsValue(Key);
        }

        /// <summary>
        /// Deleting leaves settingsList untouched; a later SaveSettings recreates the file from
        /// memory.
        /// </summary>
        public void DeleteSettingFile()
        {
            switch (storageType)
            {
                case StorageType.Isolated:
                    IsolatedStorageFile isolatedStorage = GetIsolatedStorageFile();
                    if (isolatedStorage.GetFileNames(filePath).Length != 0) isolatedStorage.DeleteFile(filePath);
                    break;
                case StorageType.Standard:
                default:
                    if (File.Exists(filePath)) File.Delete(filePath);
                    break;
            }
        }

        private void IsolatedStorageLoadSettings()
        {
            lock (fileMutex)
            {
                IsolatedStorageFile isolatedStorage = GetIsolatedStorageFile();
                // FileMode.Open relies on the file created by the constructor; an empty file
                // leaves the list unchanged.
                IsolatedStorageFileStream isolatedStream = new IsolatedStorageFileStream(filePath, FileMode.Open, isolatedStorage);
                TextReader textReader = new StreamReader(isolatedStream);
                string serializedSettingsValue = textReader.ReadToEnd();
                textReader.Close();

                if (serializedSettingsValue != String.Empty) settingsList.DeserializeFromXML(serializedSettingsValue);
            }
        }

        /// <summary>
        /// ClickOnce network-deployed applications use the application-scoped user store and
        /// everything else the domain-scoped user store, so the same file name resolves to
        /// different stores in the two cases.
        /// </summary>
        private IsolatedStorageFile GetIsolatedStorageFile()
        {
            IsolatedStorageFile isolatedStorage = null;

            if (ApplicationDeployment.IsNetworkDeployed)
                isolatedStorage = IsolatedStorageFile.GetUserStoreForApplication();
            else
                isolatedStorage = IsolatedStorageFile.GetUserStoreForDomain();

            return isolatedStorage;
        }

        /// <summary>
        /// A missing or empty file leaves the in-memory settings as they are, so values set before
        /// loading survive.
        /// </summary>
        private void StandardStorageLoadSettings()
        {
            // Load from File

            if (File.Exists(filePath))
            {
                lock (SettingsBase.fileMutex)
                {
                    TextReader textReader = new StreamReader(filePath);
                    string serializedSettingsValue = textReader.ReadToEnd();
                    textReader.Close();

                    if (serializedSettingsValue.Length > 0)
                    {
                        settingsList.DeserializeFromXML(serializedSettingsValue);
                    }
                }
            }
        }

        private void IsolatedStorageSaveSettings()
        {
            lock (fileMutex)
            {
                string serializedSettingsValue = settingsList.SerializeToXML();
                IsolatedStorageFile isolatedStorage = GetIsolatedStorageFile();
                // FileMode.Create truncates any existing file, so each save replaces the whole
                // content.
                IsolatedStorageFileStream isolatedStream = new IsolatedStorageFileStream(filePath, FileMode.Create, isolatedStorage);
                TextWriter textWriter = new StreamWriter(isolatedStream);
                textWriter.Write(serializedSettingsValue);
                textWriter.Close();
            }
        }

        private void StandardStorageSaveSettings()
        {
            lock (fileMutex)
            {
                string serializedSettingsValue = settingsList.SerializeToXML();
                // This StreamWriter constructor overwrites an existing file rather than appending.
                TextWriter textWriter = new StreamWriter(filePath);
                textWriter.Write(serializedSettingsValue);
                textWriter.Close();
            }
        }
    }
}
