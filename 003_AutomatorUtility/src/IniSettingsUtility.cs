/*
 * Stores settings-class properties as INI keys and protects strings with the Windows data
 * protection API. ReadPropertyValue and WritePropertyValue find the property by name and take its
 * section from SettingSectionAttribute. They use the per-user or machine-wide application data
 * folder depending on UserScopedSettingAttribute. Values travel as invariant-culture strings
 * through the property type's TypeConverter. Reading a missing key returns the
 * DefaultSettingValueAttribute value and writes it to the file. Both folder paths are computed and
 * created on first use and cached in static fields.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace Automator.Utility
{
    public static class IniSettingsUtility
    {
        public static string UserAppDataPath
        {
            get
            {
                // The folder is resolved and created on first access only; later calls return the
                // cached path.
                if (string.IsNullOrEmpty(_userAppDataPath))
                {
                    _userAppDataPath = GetUserAppDataPath();
                }
                return _userAppDataPath;
            }
        }

        public static string CommonAppDataPath
        {
            get
            {
                if (string.IsNullOrEmpty(_commonAppDataPath))
                {
                    _commonAppDataPath = GetCommonAppDataPath();
                }
                return _commonAppDataPath;
            }
        }

        /// <summary>
        /// Reads a property's value from the settings file. If no property is found, it returns the property's default value.
        /// </summary>
        public static object ReadPropertyValue(Type settingsType, string iniFilename, string propertyName)
        {
            PropertyInfo property = settingsType.GetProperty(propertyName);
            if (property == null)
            {
                throw new Exception(string.Format("{0} doesn't contain the specified property.", settingsType));
            }

            TypeConverter converter = TypeDescriptor.GetConverter(property.PropertyType);
            if (converter == null)
            {
                throw new Exception("A TypeConverter does not exist for this property type: " + propertyName);
            }

            string section = null;
            string defaultValue = string.Empty;
            bool isUserScoped = false;
            // Attributes are read without inheritance; a missing DefaultSettingValueAttribute
            // leaves the default as an empty string.
            foreach (var attribute in property.GetCustomAttributes(false))
            {
                if (attribute is SettingSectionAttribute)
                {
                    section = ((SettingSectionAttribute) attribute).Section;
                }
                if (attribute is DefaultSettingValueAttribute)
                {
                    defaultValue = ((DefaultSettingValueAttribute) attribute).Value;
                }
                if (attribute is UserScopedSettingAttribute)
                {
                    isUserScoped = true;
                }
            }
            if (string.IsNullOrEmpty(section))
            {
                throw new Exception("The property " + propertyName + " does not have a settings section defined.");
            }

            var sb = new StringBuilder(512);
            string path = isUserScoped ? Path.Combine(UserAppDataPath, iniFilename) : Path.Combine(CommonAppDataPath, iniFilename);
            // The sentinel passed as the default lets the code below tell a missing key from a
            // stored value.
            Kernel32.GetPrivateProfileString(section, propertyName, "DefaultTestValue", sb, (uint) sb.Capacity, path);

            object result;
            try
            {
                // A missing key uses the attribute default, and stored text that fails to convert
                // also falls back to it. If the default itself fails to convert, the exception
                // from the catch block reaches the caller.
                result = converter.ConvertFromInvariantString(sb.ToString() == "DefaultTestValue" ? defaultValue : sb.ToString());
            }
            catch (Exception)
            {
                result = converter.ConvertFromInvariantString(defaultValue);
            }
            // A null from the converter is treated as a failed read rather than returned.
            if (result == null)
            {
                throw new Exception("Could not read settings value. Possible invalid default value.");
            }

            //Check to see if the value was empty and out of convenience write the default
            if (sb.ToString() == "DefaultTestValue")
            {
                // path is already absolute, and Path.Combine returns a rooted second argument
                // unchanged, so the write targets the same file that was read.
                WritePropertyValue(settingsType, path, propertyName, defaultValue);
            }

            return result;
        }

        public static void WritePropertyValue(Type settingsType, string iniFilename, string propertyName, object value)
        {
            PropertyInfo property = settingsType.GetProperty(propertyName);
            if (property == null)
            {
                throw new Exception(string.Format("{0} doesn't contain the specified property.", settingsType));
            }

            TypeConverter converter = TypeDescriptor.GetConverter(property.PropertyType);
            if (converter == null)
            {
                throw new Exception("A TypeConverter does not exist for this property type: " + propertyName);
            }

            // The value is converted with the invariant culture, matching
            // ConvertFromInvariantString on read.
            string rawValue = converter.ConvertToInvariantString(value);

            string section = null;
            bool isUserScoped = false;
            foreach (var attribute in property.GetCustomAttributes(false))
            {
                var settingAttrib = attribute as SettingSectionAttribute;
                if (settingAttrib != null)
                {
                    section = settingAttrib.Section;
                }
                if (attribute is UserScopedSettingAttribute)
                {
                    isUserScoped = true;
                }
            }
            if (string.IsNullOrEmpty(section))
            {
                throw new Exception("The property " + propertyName + " does not have a settings section defined.");
            }

            string path = isUserScoped ? Path.Combine(UserAppDataPath, iniFilename) : Path.Combine(CommonAppDataPath, iniFilename);
            // Scope and section are found the same way as in ReadPropertyValue, so a write lands
            // where a read will look.
            Kernel32.WritePrivateProfileString(section, propertyName, rawValue, path);
        }

        public static string ProtectString(string unprotectedString, DataProtectionScope scope)
        {
            // Null or empty input is returned as an empty string without calling the protection
            // API.
            if (string.IsNullOrEmpty(unprotectedString))
            {
                return string.Empty;
            }

            byte[] encoded = Encoding.UTF8.GetBytes(unprotectedString);
            // The UTF-8 bytes are protected with the fixed entropy and the given scope, then
            // Base64 encoded; UnprotectString needs the same scope to reverse it.
            return Convert.ToBase64String(ProtectedData.Protect(encoded, GenerateEntropy(), scope));
        }

        public static string UnprotectString(string protectedString, DataProtectionScope scope)
        {
            if (string.IsNullOrEmpty(protectedString))
            {
                return string.Empty;
            }

            // Any failure, such as bad Base64 or data protected under another scope or user,
            // yields an empty string, the same as empty input.
            string result = string.Empty;
            try
            {
                byte[] decoded = Convert.FromBase64String(protectedString);
                decoded = ProtectedData.Unprotect(decoded, GenerateEntropy(), scope);
                result = Encoding.UTF8.GetString(decoded);
            }
            catch
            {
                // just return an empty string if the decryption process fails
            }

            return result;
        }

        private static byte[] GenerateEntropy()
        {
            // can't do anything special here. need to shift the letters by 13 (get it? rot13)
            var chars = "ENTROPY_PLACEHOLDER".ToCharArray();
            // Each ASCII letter is rotated 13 places within its own case, wrapping around the
            // alphabet, and any other character is kept. The result is the same on every call,
            // which both protection and unprotection rely on.
            for (var i = 0; i < chars.Length; i++)
            {
                var c = (int)chars[i];
                // 97 to 122 are 'a' to 'z'. Letters past 'm' (109) move back 13 and the rest move
                // forward 13, so 'a' becomes 'n' and 'n' becomes 'a'.
                if (c >= 97 && c <= 122)
                {
                    if (c > 109)
                    {
                        c = c - 13;
                    }
                    else
                    {
                        c = c + 13;
                    }
                }
                else if (c >= 65 && c <= 90)
                {
                    if (c > 77)
                    {
                        c = c - 13;
                    }
                    else
                    {
                        c = c + 13;
                    }
                }
                chars[i] = (char)c;
            }
            var entropy = new string(chars);
            return Encoding.UTF8.GetBytes(entropy);
        }

        private static string GetUserAppDataPath()
        {
            string ret = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            if (string.IsNullOrEmpty(ret))
            {
                throw new Exception("Could not retrieve the UserAppDataPath.");
            }

            // Uses a fixed three-level subfolder under the user's roaming application data;
            // CreateDirectory also creates any missing parent folders.
            ret = Path.Combine(ret, "Garvedex Cyterio, Inc", "Chart", "Automator");
            if (!Directory.Exists(ret))
            {
                Directory.CreateDirectory(ret);
            }

            return ret;
        }

        private static string GetCommonAppDataPath()
        {
            string ret = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            if (string.IsNullOrEmpty(ret))
            {
                throw new Exception("Could not retrieve the CommonAppDataPath.");
            }

            // Uses the same subfolder under the machine-wide application data folder, which all
            // users share.
            ret = Path.Combine(ret, "Garvedex Cyterio, Inc", "Chart", "Automator");
            if (!Directory.Exists(ret))
            {
                Directory.CreateDirectory(ret);
            }

            return ret;
        }

        /// <summary>
        /// Null until the matching property is first read.
        /// </summary>
        private static string _userAppDataPath;
        private static string _commonAppDataPath;
    }
}
