/*
 * Reads and writes string values under a fixed base registry path, parses JSON with one shared
 * JavaScriptSerializer, and verifies RSA signatures against an embedded public key. Registry reads
 * try the current user hive first and fall back to the local machine hive, always through the
 * 32-bit registry view. Writes create any missing subkeys along the path. Signature checks hash
 * the data with SHA-256 and load the public key once, on first use.
 */
using System;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Web.Script.Serialization;
using Microsoft.Win32;

namespace CertValidator
{
    /// <summary>
    /// Windows registry hive enum.
    /// </summary>
    internal enum ERegistryHive
    {
        /// <summary>
        /// Local machine registry value (HKEY_LOCAL_MACHINE).
        /// </summary>
        LocalMachine,
        /// <summary>
        /// Current user registry value (HKEY_CURRENT_USER).
        /// </summary>
        CurrentUser,
        /// <summary>
        /// Classes registry value (HKEY_CLASSES_ROOT).
        /// </summary>
        Classes,
        /// <summary>
        /// Users registry value (HKEY_USERS).
        /// </summary>
        Users,
        /// <summary>
        /// Current config registry value (HKEY_CURRENT_CONFIG).
        /// </summary>
        CurrentConfig
    };

    /// <summary>
    /// Every path passed in by the Pelnero helpers is the base path followed by the section name,
    /// so a section such as "General" becomes a subkey under the base.
    /// </summary>
    internal static class CertRegistryHelper
    {
        public const string RallatoRegistryBase = @"Software\Pelnero Dental Systems, Inc.\Pelnero\";

        /// <summary>
        /// Maps the local hive enum onto the framework's RegistryHive; a value outside the five
        /// defined members throws ArgumentException.
        /// </summary>
        private static RegistryHive GetHiveFromEnum(ERegistryHive hive)
        {
            switch (hive)
            {
                case ERegistryHive.LocalMachine:
                    return RegistryHive.LocalMachine;
                case ERegistryHive.CurrentUser:
                    return RegistryHive.CurrentUser;
                case ERegistryHive.Users:
                    return RegistryHive.Users;
                case ERegistryHive.Classes:
                    return RegistryHive.ClassesRoot;
                case ERegistryHive.CurrentConfig:
                    return RegistryHive.CurrentConfig;
                default:
                    throw new ArgumentException("Invalid hive specified");
            }
        }

        /// <summary>
        /// The lookup order is current user, then local machine, then defaultValue. A missing key
        /// or value yields null and falls through to the next source, but a value that exists in
        /// the current user hive is returned even if it is empty.
        /// </summary>
        public static string GetPelneroRegistryString(string section, string key, string defaultValue = "")
        {
            string retVal = GetRegistryString(ERegistryHive.CurrentUser, RallatoRegistryBase + section, key);

            retVal = retVal ?? GetRegistryString(ERegistryHive.LocalMachine, RallatoRegistryBase + section, key);

            return retVal ?? defaultValue;
        }

        public static int GetPelneroRegistryInt(string section, string key, int defaultValue = 0)
        {
            // Passing the default as a string means a missing value parses back to defaultValue; a
            // stored "42" gives 42, and a stored "abc" fails TryParse and also gives defaultValue.
            string regValue = GetPelneroRegistryString(section, key, defaultValue.ToString());

            if (int.TryParse(regValue, out int retVal))
                return retVal;

            return defaultValue;
        }

        public static bool SetPelneroRegistryValue(bool useHKLM, string section, string key, object value)
        {
            // useHKLM picks the local machine hive; otherwise the value goes to the current user
            // hive.
            return SetRegistryValue(useHKLM ? ERegistryHive.LocalMachine : ERegistryHive.CurrentUser, RallatoRegistryBase + section, key, value);
        }

        public static string GetRegistryString(ERegistryHive hive, string path, string key)
        {
            string retVal = null;

            // Registry32 reads the 32-bit view whatever the process bitness, so on 64-bit Windows
            // the WOW6432Node branch is read.
            RegistryKey rKey = RegistryKey.OpenBaseKey(GetHiveFromEnum(hive), RegistryView.Registry32);

            if (rKey != null)
            {
                // The subkey is opened read-only; a missing path leaves retVal null, as does a
                // missing value.
                rKey = rKey.OpenSubKey(path);

                if (rKey != null)
                {
                    retVal = rKey.GetValue(key)?.ToString();
                }
            }

            return retVal;
        }
		
        public static bool SetRegistryValue(ERegistryHive hive, string path, string key, object value)
        {
            // Null arguments throw here, before the try block, so they reach the caller instead of
            // being turned into a false result.
            if (path == null)
                throw new ArgumentNullException(nameof(path));

            if (key == null)
                throw new ArgumentNullException(nameof(key));

            try
            {
                RegistryKey rKey = RegistryKey.OpenBaseKey(GetHiveFromEnum(hive), RegistryView.Registry32);

                if (rKey != null)
                {
                    // Empty segments from doubled or trailing backslashes are skipped, so "A\\B\\"
                    // walks only A and then B.
                    string[] parts = path.Split('\\');

                    foreach (string keyPart in parts)
                    {
                        if (!string.IsNullOrWhiteSpace(keyPart))
                        {
                            // Each segment is opened writable, or created if it does not exist, so
                            // the whole path exists once the loop finishes.
                            RegistryKey nextKey = rKey?.OpenSubKey(keyPart, true);

                            if (nextKey == null)
                                nextKey = rKey?.CreateSubKey(keyPart, true);

                            rKey = nextKey;
                        }
                    }

                    if (rKey != null)
                    {
                        rKey.SetValue(key, value);
                        return true;
                    }

                    throw new Exception("Could not create registry path");
                }
            }
            catch (Exception ex)
            {
                // Any failure, including denied access, is written to the console and reported as
                // a false return.
                Console.WriteLine($"Failed to write registry value: {ex}");
            }

            return false;
        }
    }
    
    internal static class CertJsonHelper
    {
        internal static T FromString<T>(string jsonText)
        {
            return serializer.Deserialize<T>(jsonText);
        }

        internal static string ToJson(object o)
        {
            return serializer.Serialize(o);
        }

        /// <summary>
        /// One serializer instance is shared by every FromString and ToJson call.
        /// </summary>
        private static JavaScriptSerializer serializer = new JavaScriptSerializer();
    }

    /// <summary>
    /// Holds only a public key, so it can check signatures but cannot create them.
    /// </summary>
    internal static class CertEncryptionHelper
    {
        private static bool initialized = false;
        private static void InitializeRSA()
        {
            if (!initialized)
            {
                // Loads the key into the shared provider once; the flag stops later calls from
                // loading it again.
                rsa.FromXmlString(publicKey);
                initialized = true; // dont do it again
            }
        }
        /// <summary>
        /// The hash passed to VerifyData, so a signature only matches if it was made over SHA-256
        /// of exactly the same bytes.
        /// </summary>
        private static readonly System.Security.Cryptography.SHA256 hashAlgorithem = System.Security.Cryptography.SHA256.Create();

        private static readonly System.Security.Cryptography.RSACryptoServiceProvider rsa = new System.Security.Cryptography.RSACryptoServiceProvider();
        private static readonly string publicKey = @"<RSAKeyValue><Modulus>tAikRtD0qCXZq6clJMXk3rmLGznplT4MLOYGRUsFTLCin98NLUK83MbHLKxAcsPjDEtdETur/f4lE+J8FXfmPbQK8dpCo3rOwqg0jZi16UgAZ25Y9TviHFULRMsadHX7LHHA/ipHjmuXTq+Gt9F5hqlyTvwiaMDE/2Kd5gRmEbU=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";

        public static bool VerifyData(byte[] dataToVerify, byte[] signature)
        {
            InitializeRSA();
            // Returns true only when the signature matches the data under the embedded key.
            return rsa.VerifyData(dataToVerify, hashAlgorithem, signature);
        }
    }
}
