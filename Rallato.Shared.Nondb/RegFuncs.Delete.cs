using System;
using Microsoft.Win32;

namespace Rallato.Shared.Nondb
{
    public partial class RegFuncs
    {
        /// <summary>
        /// Removes an app setting from the current user's section (where WriteAppSettings puts it);
        /// a setting that is not there is left alone.
        /// </summary>
        public static void DeleteRegistryObject(string section, string valueName)
        {
            try
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(PELNERO_SUBKEYPATH + section, true))
                {
                    key?.DeleteValue(valueName, false);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("there was a problem deleting a registry setting : " + ex.Message);
            }
        }
    }
}
