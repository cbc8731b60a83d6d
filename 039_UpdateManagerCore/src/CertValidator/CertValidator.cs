/*
 * Decides whether a signed file is acceptable. It takes the signer certificate from the file's
 * Authenticode signature and looks up its thumbprint in a built-in list plus an allow-list read
 * from Cert.db files. If there is no match, it compares that certificate with the signer of the
 * running process. Cert.db locations come from the registry. Each copy is a JSON wrapper whose
 * Content must pass an RSA signature check against an embedded public key before its entries are
 * used. A valid common copy can replace the exe-folder copy on disk. A positive match is then
 * checked for revocation.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Web.Script.Serialization;
using Microsoft.Win32;

namespace CertValidator
{

    /// <summary>
    /// Callers use the EnsureFileIsProperlySigned overloads. The three shorter ones forward to the
    /// four-argument form and discard the outputs they don't expose.
    /// </summary>
    internal static class CertificateChecker
    {
        /// <summary>
        /// Each list is built on first use by GetCerts and then reused for the life of the process,
        /// so edits to Cert.db after that first call are not seen. Lazy's default thread-safe mode
        /// builds each list only once even under concurrent first calls.
        /// </summary>
        private static Lazy<List<String>> rallatoCerts = new Lazy<List<string>>(() => GetCerts(EPmsType.Rallato));
        private static Lazy<List<String>> ezdCerts = new Lazy<List<string>>(() => GetCerts(EPmsType.Ezd));

        /// <summary>
        /// These are 40-character uppercase hex thumbprints, the same form
        /// X509Certificate2.Thumbprint returns. The comparison in EnsureFileIsProperlySigned is
        /// case-sensitive.
        /// </summary>
        private const string rallatoG7ezd12 = "5E33BC9FCBC1F61D54B31D69FDF32DF1C77BF042";
        private const string rallatoPreG7 = "082F61A6099F2C3C79B13AE3D219EF3B6463DD76";
        private const string rallatoG74ezd123 = "66C12948400F41FB6829BE0093F13EAA006A3D2A";
        private const string ezdPre12 = "B2B96703FC895CD5D4FA4797F3EC4E520280A2B0";
        private const string rallatoCertExpires13Nov2025 = "9F9603485F10ABB98EAA1E5646B54AB503BCA11D";

        /// <summary>
        /// Rallato and Ezd share three built-in thumbprints and differ in one. Allow-list
        /// thumbprints are appended after them. An unknown type gets only allow-list entries.
        /// </summary>
        private static List<String> GetCerts(EPmsType pmsType)
        {
            List<string> certs = new List<string>();
            if (pmsType == EPmsType.Rallato)
            {
                certs.AddRange(new[] { rallatoG7ezd12, rallatoPreG7, rallatoG74ezd123, rallatoCertExpires13Nov2025 });
            }
            else if (pmsType == EPmsType.Ezd)
            {
                certs.AddRange(new[] { rallatoG7ezd12, ezdPre12, rallatoG74ezd123, rallatoCertExpires13Nov2025 });
            }

            // Duplicates between built-in and allow-list entries do no harm, because matching
            // stops at the first equal thumbprint.
            certs.AddRange(GetWhitelistCertificates(pmsType));

            return certs;
        }

        /// <summary>
        /// Reads Cert.db from the ExePath and CommonPath folders. The common copy overwrites the
        /// exe copy when the exe copy is missing or invalid, or when both are valid, differ, and
        /// the exe copy was created earlier. A failed copy uses the common copy in place; any other
        /// exception yields an empty list.
        /// </summary>
        private static IEnumerable<string> GetWhitelistCertificates(EPmsType pmsType)
        {
            List<string> certs = new List<string>();

            try
            {
                // Missing registry values fall back to an empty folder, and Path.Combine("",
                // "Cert.db") is just "Cert.db", relative to the current directory. When both
                // values are missing, both paths name the same file, the contents are equal, and
                // nothing is copied.
                string exePath = CertRegistryHelper.GetPelneroRegistryString("General", "ExePath", "");
                string competePath = CertRegistryHelper.GetPelneroRegistryString("General", "CommonPath", "");

                string exeCertPath = Path.Combine(exePath, "Cert.db");
                string commonCertPath = Path.Combine(competePath, "Cert.db");

                CertDbWrapper exeDb = GetCertWrapperFromFile(exeCertPath);
                CertDbWrapper commonDb = GetCertWrapperFromFile(commonCertPath);

                bool copyFile = false;

                // Worked case: an unparseable CreatedDate reads as DateTime.MinValue. An exe copy
                // with a bad date is therefore replaced by a differing common copy with a real
                // date, but two bad dates compare MinValue < MinValue, which is false, so nothing
                // is copied. If GetDb yields null, the lifted comparison is false as well.
                if (exeDb?.IsValid() == true  && commonDb?.IsValid() == true)
                {
                    if (exeDb?.Content != commonDb?.Content)
                    {
                        DateTime? exeCreated = exeDb?.GetDb()?.CreatedDateTime;
                        DateTime? commonCreated = commonDb?.GetDb()?.CreatedDateTime;

                        if (exeCreated < commonCreated)
                        {
                            copyFile = true;
                        }
                    }
                }

                // This branch covers an exe copy that is missing (null wrapper), unreadable, or
                // fails its signature check.
                if (commonDb?.IsValid() == true)
                {
                    if (exeDb?.IsValid() != true)
                    {
                        copyFile = true;
                    }
                }

                if (copyFile && commonDb?.IsValid() == true)
                {
                    try
                    {
                        File.Copy(commonCertPath, exeCertPath, true);
                        // The wrapper is reloaded so the validity check and the entries below come
                        // from the copied file.
                        exeDb = GetCertWrapperFromFile(exeCertPath);
                    }
                    catch (Exception copyEx)
                    {
                        Console.WriteLine($"[W] Failed to update local whitelist: {copyEx}");
                        // Only the in-memory wrapper switches to the common copy; the exe-folder
                        // file on disk is left as it was.
                        exeDb = commonDb;
                    }
                }

                // DORVEFEN entries are left out and the remaining entries' thumbprint lists are
                // flattened. Enumeration is deferred to AddRange inside the try, so an entry with
                // a null list ends in the catch and an empty result.
                IEnumerable<string> exeCerts =
                    exeDb?.GetDb()?.Certificates
                     ?.Where(e => e.UserType != EUserType.DORVEFEN)
                     ?.SelectMany(e => e.Certificates);

                // When neither copy is valid, or the exe file is absent and no valid common copy
                // exists, no allow-list entries are added.
                if (exeDb?.IsValid() == true && exeCerts != null)
                {
                    certs.AddRange(exeCerts);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine($"Failed to get whitelist: {e}");
            }

            return certs;
        }

        /// <summary>
        /// Returns null for a missing file, and also for any exception while reading or
        /// deserializing it, after logging. Callers treat null as invalid through their ?. checks.
        /// </summary>
        private static CertDbWrapper GetCertWrapperFromFile(string certFile)
        {
            CertDbWrapper wrapper = null;
            try
            {
                if (File.Exists(certFile))
                {
                    // The whole file is the wrapper JSON, whose Signature and Content properties
                    // are filled by JavaScriptSerializer.
                    wrapper = CertJsonHelper.FromString<CertDbWrapper>(File.ReadAllText(certFile));
                }
            }
            catch (Exception e)
            {
                Console.WriteLine($"[W] Failed to decode whitelist wrapper: {e}");
            }

            return wrapper;
        }

        internal static bool EnsureFileIsProperlySigned(String filePath, bool useEzdCert)
        {
            string returnMessage;
            bool revokedCertFound;
            return EnsureFileIsProperlySigned(filePath, useEzdCert, out returnMessage, out revokedCertFound);
        }

        internal static bool EnsureFileIsProperlySigned(String filePath, bool useEzdCert, out string returnMessage)
        {
            bool revokedCertFound;
            return EnsureFileIsProperlySigned(filePath, useEzdCert, out returnMessage, out revokedCertFound);
        }

        internal static bool EnsureFileIsProperlySigned(String filePath, bool useEzdCert, out bool revokedCertFound)
        {
            string returnMessage;
            return EnsureFileIsProperlySigned(filePath, useEzdCert, out returnMessage, out revokedCertFound);
        }

        /// <summary>
        /// Steps run in order: extract the file's signer certificate, look it up in the list for
        /// the chosen type, fall back to comparing with the caller's signer, and check revocation
        /// only when one of those matched.
        /// </summary>
        internal static bool EnsureFileIsProperlySigned(String filePath, bool useEzdCert, out string returnMessage, out bool revokedCertFound)
        {
            returnMessage = string.Empty;
            revokedCertFound = false;
            bool certMatchFound = false;

            //find the cert from the file
            X509Certificate2 certToCheck = GetCertificateFromFile(filePath);

            // A null certificate covers a missing file, an unsigned file, or any read error. In
            // that case neither the caller fallback nor the revocation check runs, and the result
            // is false.
            if (certToCheck == null)
            {
                returnMessage = "CertificateChecker: " + filePath + " cannot be found or is Missing certificate";
                certMatchFound = false;
            }
            else
            {
                //check if the cert matches one of the known certificates
                List<string> itemsToCheck = useEzdCert ? ezdCerts.Value : rallatoCerts.Value;
                foreach (String item in itemsToCheck)
                {
                    // The comparison is case-sensitive (ignoreCase is false), so an allow-list
                    // thumbprint written in lowercase never matches the uppercase Thumbprint.
                    if (string.Compare(certToCheck.Thumbprint, item, false, System.Globalization.CultureInfo.InvariantCulture) == 0)
                    {
                        returnMessage = @"CertificateChecker: Application has valid known certificate";
                        certMatchFound = true;
                        break;
                    }
                }
            }

            //check to see if the cert matches the current application
            if (!certMatchFound)
            {
                // When the caller has a certificate that differs, CompareCertToCallers returns
                // false with an empty message, so returnMessage ends up empty rather than
                // describing the failure.
                if(certToCheck != null)
                {
                  certMatchFound = CompareCertToCallers(certToCheck, out returnMessage);
                }
            }

            if (certMatchFound)
            {
                // A revoked certificate still returns true; only the message suffix and
                // revokedCertFound report it, so callers must check that flag themselves.
                if (BrivinoCertAuthenticator.IsCertificateRevoked(filePath))
                {
                    returnMessage = returnMessage + ", but certificate has been revoked";
                    revokedCertFound = true;
                }
            }

            return certMatchFound;
        }

        /// <summary>
        /// Get the certificate of the file specified by the passed in file path, returns null if no valid certificate found
        /// </summary>
        /// <param name="filePath">Fully Qualified file path</param>
        /// <returns>A certificate or null if no certificate found</returns>
        private static X509Certificate2 GetCertificateFromFile(String filePath)
        {
            X509Certificate2 certFromFile = null;
            try
            {
                // CreateFromSignedFile reads the signer certificate embedded in the file's
                // Authenticode signature. It throws for unsigned or unreadable files, and that
                // exception becomes a null result here.
                certFromFile = new X509Certificate2(X509Certificate.CreateFromSignedFile(filePath));
            }
            catch
            {
                return certFromFile;
            }
            return certFromFile;
        }

        /// <summary>
        /// Compare the passed in cert to the certificate of the executing application, returns result what message to log
        /// </summary>
        /// <param name="certToValidate"></param>
        /// <returns>Boolean result of the cert comparison</returns>
        private static bool CompareCertToCallers(X509Certificate2 certToValidate, out string returnMessage)
        {
            bool certMatchFound = false;
            returnMessage = string.Empty;

            //find the cert from the application name
            X509Certificate2 clientsCert = GetCertificateFromFile(Process.GetCurrentProcess().MainModule.FileName);

            // The reference certificate is the one signing the host executable of the current
            // process, not this assembly.
            if (clientsCert == null)
            {
                // Being a verbatim string, it carries its line break and leading spaces into the
                // message.
                returnMessage = @"CertificateChecker: Application does not have a valid certificate and
                        " + Process.GetCurrentProcess().MainModule.FileName + @" Missing certificate";
                certMatchFound = false;
            }
            else
            {
                // X509Certificate.Equals compares issuer name and serial number, not the
                // thumbprint.
                if (certToValidate.Equals(clientsCert))
                {
                    returnMessage = @"CertificateChecker: Application has valid certificate";
                    certMatchFound = true;
                }
            }

            return certMatchFound;
        }

        /// <summary>
        /// One allow-list entry. Certificates holds thumbprint strings, and entries whose UserType
        /// is DORVEFEN are skipped when the list is built.
        /// </summary>
        public class CertEntry
        {
            public string UserName { get; set; }
            public EUserType UserType { get; set; }
            public List<string> Certificates { get; set; }
        }

        public class CertDb
        {
            /// <summary>
            /// The raw date text from JSON. CreatedDateTime parses it on first read.
            /// </summary>
            public string CreatedDate { get; set; }

            private DateTime? createdDate;
            public DateTime CreatedDateTime
            {
                get
                {
                    // The value is parsed once with the current culture and cached, including the
                    // MinValue given for unparseable or null text. Changing CreatedDate afterwards
                    // does not change CreatedDateTime.
                    if (!createdDate.HasValue)
                    {
                        if (!DateTime.TryParse(CreatedDate, out DateTime dateTime))
                        {
                            dateTime = DateTime.MinValue;
                        }

                        createdDate = dateTime;
                    }

                    return createdDate.GetValueOrDefault(DateTime.MinValue);
                }
            }

            public List<CertEntry> Certificates { get; set; }
        }

        public class CertDbWrapper
        {
            public string Signature { get; set; }
            public string Content { get; set; }

            /// <summary>
            /// Content is JSON-encoded twice: first it is decoded as a JSON string literal, then
            /// that string is parsed as a CertDb. Each call parses again and returns a new object.
            /// </summary>
            public CertDb GetDb()
            {
                string jsonString = CertJsonHelper.FromString<string>(Content);
                return CertJsonHelper.FromString<CertDb>(jsonString);
            }

            /// <summary>
            /// The RSA signature covers the UTF-8 bytes of Content exactly as stored, so
            /// re-serializing Content breaks it. A null Content throws; a null Signature, or bad
            /// Base64, returns false.
            /// </summary>
            public bool IsValid()
            {
                byte[] data = Encoding.UTF8.GetBytes(Content);
                byte[] signatureBytes;
                try
                {
                    signatureBytes = Convert.FromBase64String(Signature);
                }
                catch (Exception)
                {
                    return false;
                }
                return CertEncryptionHelper.VerifyData(data, signatureBytes);
            }
        }


        /// <summary>
        /// Selects which built-in list GetCerts starts from. Ezd is used only when useEzdCert is
        /// true.
        /// </summary>
        private enum EPmsType
        {
            Rallato = 0,
            Ezd = 1
        }

        /// <summary>
        /// Matched against each Cert.db entry's UserType; only DORVEFEN changes behaviour here.
        /// </summary>
        public enum EUserType
        {
            RALLATO = 1,
            Internal = 2,
            DORVEFEN = 3
        }
    }


    /// <summary>
    /// Owns an HGlobal block holding a marshalled structure of pointerType. The pointer must come
    /// from Marshal.AllocHGlobal and hold an instance of that type, since disposal destroys and
    /// frees it.
    /// </summary>
    internal sealed class UnmanagedPointer : IDisposable
    {
        private IntPtr m_ptr;
        private readonly Type pointerType;

        internal UnmanagedPointer(IntPtr ptr, Type ptrType)
        {
            m_ptr = ptr;
            pointerType = ptrType;
        }

        ~UnmanagedPointer()
        {
            this.Dispose(false);
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The disposing flag changes nothing, because only unmanaged memory is released. Zeroing
        /// the pointer makes a second Dispose, or the finalizer after Dispose, a no-op.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (this.m_ptr != IntPtr.Zero)
            {
                // DestroyStructure frees memory referenced by the structure's marshalled fields
                // before the block itself is freed.
                Marshal.DestroyStructure(this.m_ptr, this.pointerType);
                Marshal.FreeHGlobal(this.m_ptr);
                this.m_ptr = IntPtr.Zero;
            }
        }

        /// <summary>
        /// After disposal this yields IntPtr.Zero; a null wrapper throws NullReferenceException.
        /// </summary>
        public static implicit operator IntPtr(UnmanagedPointer ptr)
        {
            return ptr.m_ptr;
        }
    }

    /// <summary>
    /// Every read and write uses the 32-bit registry view, so on 64-bit Windows keys resolve under
    /// the WOW6432Node redirection.
    /// </summary>
    internal static class CertRegistryHelper
    {
        /// <summary>
        /// The value ends in a backslash, so a section name is appended directly to it.
        /// </summary>
        public const String RallatoRegistryBase = @"Software\Pelnero Dental Systems, Inc.\Pelnero\";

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
            }

            throw new ArgumentException("Invalid hive specified");
        }

        /// <summary>
        /// The per-user value wins over the machine value; defaultValue is used only when both are
        /// absent.
        /// </summary>
        public static String GetPelneroRegistryString(String section, String key, String defaultValue = "")
        {
            String value = GetRegistryString(ERegistryHive.CurrentUser, RallatoRegistryBase + section, key) ??
                           GetRegistryString(ERegistryHive.LocalMachine, RallatoRegistryBase + section, key);

            if (value == null)
            {
                value = defaultValue;
            }

            return value;
        }

        /// <summary>
        /// A present but non-numeric value also gives defaultValue, because TryParse fails on it.
        /// </summary>
        public static Int32 GetPelneroRegistryInt(String section, String key, Int32 defaultValue = 0)
        {
            if (Int32.TryParse(GetPelneroRegistryString(section, key, defaultValue.ToString()), out Int32 result))
            {
                return result;
            }

            return defaultValue;
        }

        public static Boolean SetPelneroRegistryValue(Boolean useHKLM, String section, String key, Object value)
        {
            return SetRegistryValue(useHKLM ? ERegistryHive.LocalMachine : ERegistryHive.CurrentUser, RallatoRegistryBase + section, key, value);
        }


        /// <summary>
        /// Returns null when the subkey or value is absent. An unknown hive throws
        /// ArgumentException, which this method does not catch.
        /// </summary>
        public static String GetRegistryString(ERegistryHive hive, String path, String key)
        {
            String result = null;
            RegistryKey HKLM = RegistryKey.OpenBaseKey(GetHiveFromEnum(hive), RegistryView.Registry32);
            if (HKLM != null)
            {
                HKLM = HKLM.OpenSubKey(path);
                if (HKLM != null)
                {
                    result = HKLM.GetValue(key)?.ToString();
                }
            }
            return result;
        }

        /// <summary>
        /// Null arguments throw before the try; every later failure is logged and gives false.
        /// </summary>
        public static Boolean SetRegistryValue(ERegistryHive hive, String path, String key, Object value)
        {
            if (path == null)
            {
                throw new ArgumentNullException("path");
            }

            if (key == null)
            {
                throw new ArgumentNullException("key");
            }

            try
            {
                RegistryKey HKLM = RegistryKey.OpenBaseKey(GetHiveFromEnum(hive), RegistryView.Registry32);
                if (HKLM != null)
                {
                    // Empty segments are skipped, e.g. those from consecutive or trailing
                    // backslashes. Each segment is opened writable, or created if missing.
                    foreach (String keyPart in path.Split('\\'))
                    {
                        if (String.IsNullOrWhiteSpace(keyPart))
                        {
                            continue;
                        }

                        RegistryKey keyPath = HKLM?.OpenSubKey(keyPart, true);
                        if (keyPath == null)
                        {
                            keyPath = HKLM?.CreateSubKey(keyPart, true);
                        }

                        HKLM = keyPath;
                    }

                    if (HKLM != null)
                    {
                        HKLM.SetValue(key, value);
                        return true;
                    }

                    // This is reached when a segment can be neither opened nor created; once HKLM
                    // is null, later segments stay null. The catch below turns it into false.
                    throw new Exception("Could not create registry path");
                }
            }
            catch (Exception e)
            {
                Console.WriteLine($"Failed to write registry value: {e}");
            }

            return false;
        }
    }
    /// <summary>
    /// All calls share one static JavaScriptSerializer instance.
    /// </summary>
    internal static class CertJsonHelper
    {
        static JavaScriptSerializer serializer = new JavaScriptSerializer();

        internal static T FromString<T>(String jsonText)
        {
            return serializer.Deserialize<T>(jsonText);
        }

        internal static String ToJson(object o)
        {
            return serializer.Serialize(o);
        }
    }

    /// <summary>
    /// Checks RSA signatures against one embedded public key; it can verify but not sign.
    /// </summary>
    internal static class CertEncryptionHelper
    {
        private static bool initialized = false;

        private static void InitializeRSA()
        {
            // The key is imported from its XML form on the first VerifyData call and reused after
            // that.
            if (!initialized)
            {
                rsa.FromXmlString(publicKey);
                initialized = true;
            }
        }

        private static readonly SHA256 hashAlgorithem = SHA256.Create();

        private static readonly RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();

        private static readonly String publicKey =
            @"<RSAKeyValue><Modulus>tAikRtD0qCXZq6clJMXk3rmLGznplT4MLOYGRUsFTLCin98NLUK83MbHLKxAcsPjDEtdETur/f4lE+J8FXfmPbQK8dpCo3rOwqg0jZi16UgAZ25Y9TviHFULRMsadHX7LHHA/ipHjmuXTq+Gt9F5hqlyTvwiaMDE/2Kd5gRmEbU=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";

        public static Boolean VerifyData(Byte[] dataToVerify, Byte[] signature)
        {
            InitializeRSA();
            // RSACryptoServiceProvider.VerifyData with a SHA256 instance hashes the data and
            // checks a PKCS#1 v1.5 signature. It returns false on mismatch.
            return rsa.VerifyData(dataToVerify, hashAlgorithem, signature);
        }
    }

    /// <summary>
    /// Mapped to Microsoft.Win32.RegistryHive by GetHiveFromEnum; the numeric values here don't
    /// match that enum's values.
    /// </summary>
    internal enum ERegistryHive
    {
        LocalMachine = 0,
        CurrentUser = 1,
        Classes = 2,
        Users = 3,
        CurrentConfig = 4,
    }
}
