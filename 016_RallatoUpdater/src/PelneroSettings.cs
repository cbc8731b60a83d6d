using Rallato.Updater.Interfaces;

namespace Rallato.Updater
{
    /// <summary>
    /// The Pelnero product's settings for the updater: names, the product's registry key (ending with a
    /// backslash, so sections are appended directly), and the folder and file names of an install.
    /// </summary>
    public class PelneroSettings : IProductSpecificSettings
    {
        public string Caption => "Pelnero Dental Systems";
        public string PMName => "Pelnero";
        public string ProductID => "RALLATO";
        public string ProductName => "Pelnero Update Manager";
        public string RegistrySubKey => "Software\\Pelnero Dental Systems, Inc.\\Pelnero\\";
        public string DataFolder => "Data";
        public string ShareName => "PelneroCommon";
        public string DataVersionSection => "Data_Version";
        public string CommonLocalFolder => "Pelnero\\Common";
        // The suite's start, installed in the program files folder.
        public string ExeExpectedFile => "AppLauncher.exe";
    }
}
