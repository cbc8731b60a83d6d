using System;
using Microsoft.Win32;
using System.Management;
using System.Security.Principal;
using System.IO;
using System.Linq;
using System.Globalization;

namespace Rallato.AdminCore
{
    /// <summary>
    /// Provides mechanism to get settings from RallatoSettings registry file.
    /// </summary>
    public static class RallatoRegistry
    {
        private static readonly string PELNERO_SUBKEYPATH = @"Software\Pelnero Dental Systems, Inc.\Pelnero\";


        static bool bIsSetup = false;
        static string m_DBBasePath;
        static string m_CommonPath;
        static string m_exePath;


        /// <summary>
        /// This is checked because writing to the current-user hive is skipped when running as
        /// SYSTEM.
        /// </summary>
        public static bool RunningAsSYSTEM()
        {
            using (WindowsIdentity wi = WindowsIdentity.GetCurrent())
                return wi.IsSystem;
        }

        /// <summary>
        /// Gets a string from the IniFile. Method uses identity of
        /// current user, local machine or default value if unable to find key.
        /// </summary>
        /// <param name="strSection">String representing section to look in.</param>
        /// <param name="strValue">String representing key to look for.</param>
        /// <param name="strDefault">String representing default value to return if key not found.</param>
        /// <returns>String retrieved from INI file if found; default value otherwise.</returns>
        public static string GetAppSettingsString(string strSection, string strValue,
            string strDefault)
        {
            object obj = null;

            //first check the currentuser
            obj = GetRegistryObject(Registry.CurrentUser, strSection, strValue);
            if (obj != null) return obj.ToString();

            //then check the localmachine
            obj = GetRegistryObject(Registry.LocalMachine, strSection, strValue);
            if (obj != null) return obj.ToString();

            //else return the default
            return strDefault;
        }

        private static object GetRegistryObject(RegistryKey HiveKey, string strSection, string strValue)
        {
            object value = null;
            RegistryKey key = null;

            try
            {
                //then check the key
                key = HiveKey.OpenSubKey(PELNERO_SUBKEYPATH + strSection);
                if (key != null)
                {
                    value = key.GetValue(strValue);
                    if (value != null)
                    {
                        // The key is closed on both paths. An exception thrown between opening and
                        // closing leaves the key open.
                        key.Close();
                        return value;
                    }

                    key.Close();
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine("there was a problem getting a registry setting : " + ex.Message); 
                return null;
            }

            return null;
        }

        /// <summary>
        /// CreateSubKey creates the path if it is missing. Failures are only written to the
        /// console, and the returned flag is ignored by WriteAppSettings.
        /// </summary>
        private static bool SetRegistryObject(RegistryKey hiveKey, string section, string valueKey, object valueItem)
        {
            bool bRet = true;
            try
            {
                RegistryKey key = null;


                // The key returned here is never closed.
                key = hiveKey.CreateSubKey(PELNERO_SUBKEYPATH + section); 

                if (key != null)
                {
                    key.SetValue(valueKey, valueItem);
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine("there was a problem getting a registry setting : " + ex.Message);
                bRet = false;
            }

            return bRet;
        }


        /// <summary>
        /// Writes the app settings.
        /// </summary>
        /// <param name="section">The section.</param>
        /// <param name="valueKey">The value key.</param>
        /// <param name="valueItem">The value item.</param>
        /// <param name="useLocalMachine">If true it will use the Registry.LocalMachine Hive else it will use the Registry.CurrentUser hive.</param>
        public static void WriteAppSettings(string section, string valueKey, object valueItem, bool useLocalMachine)
        {
            if (useLocalMachine)
            {
                SetRegistryObject(Registry.LocalMachine, section, valueKey, valueItem);
            }
            else
            {
                if(!RunningAsSYSTEM())
                 SetRegistryObject(Registry.CurrentUser, section, valueKey, valueItem);
            }
        }

        /// <summary>
        /// Runs once. bIsSetup is set even when CommonPath is empty, so a value stored later is not
        /// picked up.
        /// </summary>
        private static void SetupVariables()
        {
            if (!bIsSetup)
            {
                if (m_CommonPath == null)
                {
                    m_CommonPath = GetAppSettingsString("General", "CommonPath", String.Empty);
                    if (m_CommonPath != null)
                    {
                        // A UNC common path is replaced with the local path of the share named
                        // COMMON, when one is found.
                        if (m_CommonPath.StartsWith("\\\\"))
                        {
                            //
                            // Dtxregistry.CommonPath() are \\server\Common when NOT using 
                            // not mapped to a drive letter. This causes an ACE unauthorized
                            // exception if this base deployment drive has a symlink directory
                            // to other subdirectories. The symlink directories use drive letters.
                            // This is standard practice for scale out and distributing server load
                            // via symbolic link structures.
                            //
                            // So even if you are not mapped to a real drive letter, use the size
                            // of this UNC \\<share>\<name> structure (like \\Scale1\C$\Common)
                            // to derive the drive letter of the this scale scale out volume,
                            // namely 'common'.
                            //
                            // Everybody benefits when the 'scale out volume' drive letter is split
                            // off and recomposed wth the deployment drive 'common' directory path.
                            // A serious bug in the ACE protocol is circumvented and your software
                            // can easily scalable out in volume size and spindle (server disk IO speed)
                            //
                            // DTXPOST-1184 'Server Administrator': Add ability to disable symlinks used in stock screen
                            // 
                            string shareLocalName = GetCommonShareLocalPath();
                            if (shareLocalName.Length > 0)
                                m_CommonPath = shareLocalName;
                        }
                        // Ensure we have a trailing "\"
                        if (!m_CommonPath.EndsWith(@"\") && !m_CommonPath.Equals(""))
                            m_CommonPath += @"\";
                    }
                }
                if (m_DBBasePath == null && m_CommonPath != null && m_CommonPath.Length != 0)
                {
                    // The DB path sits next to "Common". For example, C:\Data\Common\ becomes
                    // C:\Data\DB\. A path without "Common" leaves the DB path unset.
                    int commonIndex = m_CommonPath.IndexOf("Common", StringComparison.CurrentCultureIgnoreCase);
                    if (commonIndex >= 0)
                        m_DBBasePath = m_CommonPath.Substring(0, commonIndex) + @"DB\";
                }

                if (m_exePath == null)
                {
                    // Used when ExePath is not set in either hive.
                    m_exePath = GetAppSettingsString("General", "ExePath", @"C:\Program Files(x86)\Pelnero\");
                }

                bIsSetup = true;
            }
        }

        /// <summary>
        /// Queries WMI Win32_Share for the share named COMMON, ignoring case. Returns an empty
        /// string when it is not found or when an error occurs.
        /// </summary>
        private static string GetCommonShareLocalPath()
        {
            try
            {
                ManagementPath path = new ManagementPath();
                path.Server = "localhost";
                path.NamespacePath = @"root\cimv2";

                ConnectionOptions op = new ConnectionOptions();
                ManagementScope scope = new ManagementScope(path, op);

                path.RelativePath = "Win32_Share";

                // and get a class to talk to..
                ManagementClass classMgmt;
                using (classMgmt = new ManagementClass(scope, path, null))
                {
                    // find the share named COMMON
                    foreach (ManagementObject obj in classMgmt.GetInstances().OfType<ManagementObject>())
                    {
                        if (string.Compare(obj["Name"].ToString(), "COMMON", true, CultureInfo.InvariantCulture) == 0)
                        {
                            return obj["Path"].ToString();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("there was a problem getting the common path : " + e.Message);
            }

            return String.Empty;
        }

        /// <summary>
        /// Returns the path of the common directory.
        /// </summary>
        public static string CommonPath
        {
            get { SetupVariables();  return m_CommonPath; }
        }

        /// <summary>
        /// Returns the path of the database directory for a given 
        /// database.
        /// </summary>
        /// <param name="DbName"></param> 
        /// <returns></returns>
        public static string DbPath(string DbName)
        {
            SetupVariables();
            return m_DBBasePath + DbName + @".DBS\";
        }

        /// <summary>
        /// Returns the path of the document directory.
        /// </summary>
        public static string DocPath
        {
            get
            {
                SetupVariables();
                return m_CommonPath + @"DOC\";
            }
        }

        /// <summary>
        /// Returns full path and name of database information filename.
        /// </summary>
        /// <param name="DbName"></param>
        /// <returns></returns>
        public static string InfFile(string DbName)
        {
            SetupVariables();
            return m_CommonPath + DbName + @"\RallatoData.inf";
        }


        /// <summary>
        /// Returns the current executable location
        /// </summary>
        public static string ExePath
        {
            get
            {
                SetupVariables();
                return m_exePath;
            }
        }
    }
}
