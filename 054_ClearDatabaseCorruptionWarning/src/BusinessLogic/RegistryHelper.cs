namespace ClearDatabaseCorruptionWarning.BusinessLogic
{
    using System;
    using Microsoft.Win32;
    using Interfaces;

    /// <summary>
    /// Registry helper class
    /// </summary>
    public class RegistryHelper : IRegistryHelper
    {
        /// <summary>
        /// Gets the registry string value
        /// </summary>
        /// <param name="mainKey">Main Key</param>
        /// <param name="subKey">Sub key</param>
        /// <param name="valName">Value name</param>
        /// <returns>Value</returns>
        public string GetRegistryStringValue(RegistryKey mainKey, string subKey, string valName)
        {
            string val = null;
            try 
            {
                // The opened key is not disposed here; a missing subkey yields null and the method
                // returns null.
                RegistryKey regKey = mainKey.OpenSubKey(subKey);
                if (regKey != null) 
                {
                    object regVal = regKey.GetValue(valName);
                    if (regVal != null)
                    {
                        // Non-string registry values such as DWORDs come back through ToString
                        // rather than being rejected.
                        val = regVal.ToString();
                    }
                }   
            }
            catch (Exception) { }
            
            return val;
        }
    }
}
