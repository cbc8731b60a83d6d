/*
 * Reads one registry value as text and turns every failure into a null result.
 */
using System;
using Microsoft.Win32;
using DBConnectionProtocol.Interfaces;

namespace DBConnectionProtocol.BusinessLogic
{
    public class RegistryHelper : IRegistryHelper
    {
        /// <summary>
        /// Gets the registry string value.
        /// </summary>
        public string GetRegistryStringValue(RegistryKey mainKey, string subKey, string valName)
        {
            string value = null;

            try
            {
                // OpenSubKey opens the key read-only and returns null when the subkey is missing.
                RegistryKey key = mainKey.OpenSubKey(subKey);
                if (key != null)
                {
                    object val = key.GetValue(valName);

                    if (val != null)
                        value = val.ToString();
                }
            }
            catch (Exception)
            {
            }

            return value;
        }
    }
}
