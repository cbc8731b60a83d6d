namespace CertValidator
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Security.Cryptography.X509Certificates;
    using static BrivinoCertAuthenticator;
    using System.Diagnostics;
    using System.Text;

    /// <summary>
    /// Decides whether a file's signing certificate is one to accept, by thumbprint list first and
    /// then by matching the running program's own certificate.
    /// </summary>
    static class CertificateChecker
    {
        private enum EPmsType
        {
            Rallato,
            Ezd
        }

        public enum EUserType
        {
            RALLATO = 1,
            Internal = 2,
            DORVEFEN = 3
        }

        /// <summary>
        /// Built-in SHA-1 thumbprints in uppercase hex, matched exactly against
        /// X509Certificate2.Thumbprint.
        /// </summary>
        private const string rallatoG7ezd12 = "5E33BC9FCBC1F61D54B31D69FDF32DF1C77BF042";
        private const string rallatoPreG7 = "082F61A6099F2C3C79B13AE3D219EF3B6463DD76";
        private const string rallatoG74ezd123 = "66C12948400F41FB6829BE0093F13EAA006A3D2A";
        private const string ezdPre12 = "B2B96703FC895CD5D4FA4797F3EC4E520280A2B0";
        private const string rallatoCertExpires13Nov2025 = "9F9603485F10ABB98EAA1E5646B54AB503BCA11D";

        /// <summary>
        /// Builds the accepted thumbprint list for a product: fixed entries first, then entries
        /// from the whitelist file, which may add duplicates.
        /// </summary>
        private static List<string> GetCerts(EPmsType pmsType)
        {
            var certs = new List<string>();

            if (pmsType == EPmsType.Rallato)
            {
                certs.AddRange(new string[] { rallatoG7ezd12, rallatoPreG7, rallatoG74ezd123, rallatoCertExpires13Nov2025 });
            }
            else if (pmsType == EPmsType.Ezd)
            {
                certs.AddRange(new string[]
                {
                    rallatoG7ezd12,
                    ezdPre12,
                    rallatoG74ezd123,
                    rallatoCertExpires13Nov2025
                });
            }

            // Whitelist read failures give an empty list, so the built-in thumbprints always stay
            // in effect.
            certs.AddRange(GetWhitelistCertificates(pmsType));

            return certs;
        }

        public class CertEntry
        {
            public string UserName { get; set; }
            public EUserType UserType { get; set; }
            public List<string> Certificates { get; set; }
        }

        public class CertDb
        {
            private DateTime? createdDate;

            public string CreatedDate { get; set; }
            /// <summary>
            /// Parsed once and cached; an empty or unreadable date becomes DateTime.MinValue, so
            /// such a file always counts as older.
            /// </summary>
            public DateTime CreatedDateTime
            {
                get
                {
                    if (!createdDate.HasValue)
                    {
                        if (!DateTime.TryParse(CreatedDate, out var parsedDate))
                        {
                            parsedDate = DateTime.MinValue;
                        }
                        createdDate = parsedDate;
                    }
                    return createdDate ?? DateTime.MinValue;
                }
            }
            public List<CertEntry> Certificates { get; set; }
        }

        /// <summary>
        /// Content is a JSON string that holds the JSON database text, so it is deserialized twice;
        /// the signature covers the UTF-8 bytes of that string.
        /// </summary>
        public class CertDbWrapper
        {
            public string Signature { get; set; }
            public string Content { get; set; }
            public CertDb GetDb()
            {
                var jsonDb = CertJsonHelper.FromString<string>(Content);

                return CertJsonHelper.FromString<CertDb>(jsonDb);
            }

            public bool IsValid()
            {
                var dataToVerify = Encoding.UTF8.GetBytes(Content);
                // A bad Base64 or null signature returns false.
                byte[] signature;
                try
                {
                    signature = Convert.FromBase64String(Signature);
                }
                catch (Exception)
                {
                    return false;
                }

                return CertEncryptionHelper.VerifyData(dataToVerify, signature);
            }
        }

        /// <summary>
        /// Reads Cert.db from the program folder and the common folder, refreshes the program copy
        /// from the common copy when that one is valid and either newer or the only valid one, then
        /// returns the thumbprints of all non-DORVEFEN entries.
        /// </summary>
        private static IEnumerable<string> GetWhitelistCertificates(EPmsType pmsType)
        {
            var certs = new List<string>();

            try
            {
                // Empty registry values give bare relative paths, so Cert.db is then looked up in
                // the working folder.
                var basePath = CertRegistryHelper.GetPelneroRegistryString("General", "ExePath", "");
                var baseCommonPath = CertRegistryHelper.GetPelneroRegistryString("General", "CommonPath", "");
                var certPath = Path.Combine(basePath, "Cert.db");
                var certCommonPath = Path.Combine(baseCommonPath, "Cert.db");

                var certWrapper = GetCertWrapperFromFile(certPath);
                var tmpCertWrapper = GetCertWrapperFromFile(certCommonPath);

                var certsLinkedEmpty = false;
                if (certWrapper?.IsValid() == true
                    && tmpCertWrapper?.IsValid() == true)
                {
                    if (certWrapper?.Content != tmpCertWrapper?.Content)
                    {
                        // Only when both files are valid but differ does the newer creation date
                        // decide the copy.
                        if (certWrapper?.GetDb()?.CreatedDateTime < tmpCertWrapper?.GetDb()?.CreatedDateTime)
                        {
                            certsLinkedEmpty = true;
                        }
                    }
                }

                // A valid common copy also replaces a missing or invalid program copy.
                if (tmpCertWrapper?.IsValid() == true
                    && certWrapper?.IsValid() != true)
                {
                    certsLinkedEmpty = true;
                }

                if (certsLinkedEmpty
                    && tmpCertWrapper?.IsValid() == true)
                {
                    try
                    {
                        // Overwrites the program copy, then reloads it so the signature check below
                        // runs on what is now on disk.
                        File.Copy(certCommonPath, certPath, true);
                        certWrapper = GetCertWrapperFromFile(certPath);
                    }
                    catch (Exception copyEx)
                    {
                        Console.WriteLine(string.Format("[W] Failed to update local whitelist: {0}", copyEx));
                        certWrapper = tmpCertWrapper;
                    }
                }

                var linkedCerts = certWrapper?.GetDb()?.Certificates?.Where(e => e.UserType != EUserType.DORVEFEN).SelectMany(e => e.Certificates);

                // Thumbprints are only taken from a file whose signature checks out.
                if (certWrapper?.IsValid() == true
                    && linkedCerts != null)
                {
                    certs.AddRange(linkedCerts);
                }
            }
            catch (Exception ex)
            {
                // Any other failure yields an empty list rather than stopping the check.
                Console.WriteLine(string.Format("Failed to get whitelist: {0}", ex));
            }

            return certs;
        }

        /// <summary>
        /// Returns null when the file is missing or not valid JSON.
        /// </summary>
        private static CertDbWrapper GetCertWrapperFromFile(string certFile)
        {
            CertDbWrapper returnValue = null;

            try
            {
                if (File.Exists(certFile))
                {
                    returnValue = CertJsonHelper.FromString<CertDbWrapper>(File.ReadAllText(certFile));
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(string.Format("[W] Failed to decode whitelist wrapper: {0}", ex));
            }

            return returnValue;
        }

        /// <summary>
        /// Ensures the file is properly signed.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <param name="useEzdCert">use dental cert</param>
        /// <returns>
        ///   <c>true</c> if [is file properly signed] [the specified file path]; otherwise, <c>false</c>.
        /// </returns>
        internal static bool EnsureFileIsProperlySigned(string filePath, bool useEzdCert)
        {
            string ignoreMsg;
            bool revokedCertFound;
            return EnsureFileIsProperlySigned(filePath, useEzdCert, out ignoreMsg, out revokedCertFound) && !revokedCertFound;
        }

        /// <summary>
        /// Ensures the file is properly signed.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <param name="useEzdCert">use dental cert</param>
        /// <param name="returnMessage">The return message.</param>
        /// <returns>
        ///   <c>true</c> if [is file properly signed] [the specified file path]; otherwise, <c>false</c>.
        /// </returns>
        internal static bool EnsureFileIsProperlySigned(string filePath, bool useEzdCert, out string returnMessage)
        {
            bool revokedCertFound;
            return EnsureFileIsProperlySigned(filePath, useEzdCert, out returnMessage, out revokedCertFound) && !revokedCertFound;
        }

        /// <summary>
        /// Ensures the file is properly signed.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <param name="useEzdCert">use dental cert</param>
        /// <param name="revokedCertFound">out value is true if cert revoked</param>
        /// <returns>
        ///   <c>true</c> if [is file properly signed] [the specified file path]; otherwise, <c>false</c>.
        /// </returns>
        internal static bool EnsureFileIsProperlySigned(string filePath, bool useEzdCert, out bool revokedCertFound)
        {
            string ignoreMsg;
            return EnsureFileIsProperlySigned(filePath, useEzdCert, out ignoreMsg, out revokedCertFound);
        }

        /// <summary>
        /// Ensures the file is properly signed.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <param name="useEzdCert">use dental cert</param>
        /// <param name="returnMessage">The return message.</param>
        /// <param name="revokedCertFound">out value is true if cert revoked</param>
        /// <returns>
        ///   <c>true</c> if [is file properly signed] [the specified file path]; otherwise, <c>false</c>.
        /// </returns>
        internal static bool EnsureFileIsProperlySigned(string filePath, bool useEzdCert, out string returnMessage, out bool revokedCertFound)
        {
            // Outputs start as empty and false so every path leaves them set.
            returnMessage = String.Empty;
            revokedCertFound = false;

            bool properlySigned = false;

            X509Certificate2 certToValidate = GetCertificateFromFile(filePath);

            if (certToValidate == null)
            {
                returnMessage = "CertificateChecker: " + filePath + " cannot be found or is Missing certificate";
                properlySigned = false;
            }
            else
            {
                // ... if the hash of the cert matches known certificate by thumbprint, then assume valid
                var thumbPrintList = useEzdCert ? ezdCerts.Value : rallatoCerts.Value;
                foreach (var thumbprint in thumbPrintList)
                {
                    // Case-sensitive ordinal-like compare; thumbprints in the list must be
                    // uppercase to match.
                    if (String.Compare(certToValidate.Thumbprint, thumbprint, false, CultureInfo.InvariantCulture) == 0)
                    {
                        returnMessage = "CertificateChecker: Application has valid known certificate";
                        properlySigned = true;

                        break;
                    }
                }
            }

            // ... if still not properly signed, then cmp cert of file against callers cert
            if (!properlySigned && certToValidate != null)
            {
                // Falls back to accepting a file signed with the same certificate as the running
                // executable.
                properlySigned = CompareCertToCallers(certToValidate, out returnMessage);
            }

            // Only test for revocation if the cert is valid
            if (properlySigned && IsCertificateRevoked(filePath))
            {
                returnMessage += ", but certificate has been revoked";
                revokedCertFound = true;
            }

            return properlySigned;
        }

        /// <summary>
        /// Returns null for an unsigned, missing or unreadable file instead of throwing.
        /// </summary>
        private static X509Certificate2 GetCertificateFromFile(string filePath)
        {
            X509Certificate2 certToValidate = null;
            try
            {
                certToValidate =
                    new X509Certificate2(X509Certificate.CreateFromSignedFile(filePath));
                // A file changed after it was signed (TRUST_E_BAD_DIGEST) has no certificate to trust.
                if (WinVerifyTrust(filePath) == 0x80096010) return null;
            }
            catch
            {
                return certToValidate;
            }

            return certToValidate;
        }

        private static bool CompareCertToCallers(X509Certificate2 certToValidate, out string returnMessage)
        {
            bool properlySigned = false;
            returnMessage = string.Empty;
            X509Certificate2 certToCompareWith =
               GetCertificateFromFile(Process.GetCurrentProcess().MainModule.FileName);

            if (certToCompareWith == null)
            {
                returnMessage = "CertificateChecker: Application does not have a valid certificate and\r\n                        " + Process.GetCurrentProcess().MainModule.FileName + " Missing certificate";
                properlySigned = false;
            }
            else
            {
                // Equals on X509Certificate compares issuer and serial number.
                if (certToValidate.Equals(certToCompareWith))
                {
                    returnMessage = "CertificateChecker: Application has valid certificate";
                    properlySigned = true;
                }
            }

            return properlySigned;
        }

        /// <summary>
        /// Lazy so the registry and file reads happen only when a check first needs that list.
        /// </summary>
        private static readonly Lazy<List<string>> rallatoCerts = new Lazy<List<string>>(() => GetCerts(EPmsType.Rallato));
        private static readonly Lazy<List<string>> ezdCerts = new Lazy<List<string>>(() => GetCerts(EPmsType.Ezd));
    }
}
