/*
 * Decides whether a signed file is acceptable by reading the Authenticode certificate embedded in
 * it and comparing its thumbprint with a per-product list. If no thumbprint matches, it falls back
 * to comparing the file's certificate with the one that signed the running executable. Each list
 * holds fixed thumbprints plus those read from a signed Cert.db whitelist, and is built lazily on
 * first use and kept for the life of the process. Building a list also syncs Cert.db: a validly
 * signed copy under the common path replaces the copy beside the executable when it is newer or
 * the only valid one. A file that passes is then checked for revocation, which is reported through
 * a separate flag.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace CertValidator
{
    internal static class CertificateChecker
    {
        #region Embedded Certificates

        private const String rallatoG7ezd12 = "5E33BC9FCBC1F61D54B31D69FDF32DF1C77BF042";

        private const String rallatoPreG7 = "082F61A6099F2C3C79B13AE3D219EF3B6463DD76";

        private const String rallatoG74ezd123 = "66C12948400F41FB6829BE0093F13EAA006A3D2A";

        private const String ezdPre12 = "B2B96703FC895CD5D4FA4797F3EC4E520280A2B0";

        private const string rallatoCertExpires13Nov2025 = "9F9603485F10ABB98EAA1E5646B54AB503BCA11D";

        #endregion

        #region Certificate Handling
        /// <summary>
        /// Each list is built once, on first use for its product type, so a Cert.db change made
        /// after that point is not seen until the process restarts; Lazy&lt;T&gt; in its default
        /// mode builds the value only once even when first calls run concurrently.
        /// </summary>
        static Lazy<List<String>> rallatoCerts = new Lazy<List<String>>(() => GetCerts(EPmsType.Rallato));
        static Lazy<List<String>> ezdCerts = new Lazy<List<String>>(() => GetCerts(EPmsType.Ezd));

        private enum EPmsType
        {
            Rallato,
            Ezd,
        }

        /// <summary>
        /// Both products share three of the four fixed thumbprints and differ in one; whitelist
        /// entries are appended after them, so duplicates can occur and only cost extra iterations
        /// in the linear search.
        /// </summary>
        private static List<String> GetCerts(EPmsType pmsType)
        {
            var retList = new List<String>();

            if (pmsType == EPmsType.Rallato)
            {
                retList.AddRange(new[] { rallatoG7ezd12, rallatoPreG7, rallatoG74ezd123, rallatoCertExpires13Nov2025 });
            }
            else if (pmsType == EPmsType.Ezd)
            {
                retList.AddRange(new[] { rallatoG7ezd12, ezdPre12, rallatoG74ezd123, rallatoCertExpires13Nov2025 });
            }

            // Get dynamic whitelisted certificates from Cert.db file
            retList.AddRange(GetWhitelistCertificates(pmsType));

            return retList;
        }

        /// <summary>
        /// Loads the certificates from the cert.db file, updates it to be the latest version if it is out of date,
        /// and returns the values
        /// </summary>
        /// <returns>Returns a collection of whitelistedd certificates from the currently loaded database</returns>
        private static IEnumerable<String> GetWhitelistCertificates(EPmsType pmsType)
        {
            var retList = new List<String>();

            try
            {
                // Missing registry values default to an empty string, so Path.Combine yields a
                // bare Cert.db resolved against the current working directory.
                var exePath = CertRegistryHelper.GetPelneroRegistryString("General", "ExePath", "");
                var commonPath = CertRegistryHelper.GetPelneroRegistryString("General", "CommonPath", "");

                var exeCertPath = Path.Combine(exePath, "Cert.db");
                var commonCertPath = Path.Combine(commonPath, "Cert.db");

                var exeWrapper = GetCertWrapperFromFile(exeCertPath);
                var commonWrapper = GetCertWrapperFromFile(commonCertPath);

                // Copy commons to exe path if it is newer, this is important and should happen
                // as soon as it can be resolved since it will dictate the certs.
                bool shouldUpadate = false;

                // First case: both copies verify but differ, and the common copy has a later
                // CreatedDate; an unparsable date counts as DateTime.MinValue, and equal dates
                // leave the exe copy in place.
                if (exeWrapper?.IsValid() == true && commonWrapper?.IsValid() == true)
                {
                    if (exeWrapper?.Content != commonWrapper?.Content)
                    {
                        // Check date
                        if (exeWrapper?.GetDb()?.CreatedDateTime < commonWrapper?.GetDb()?.CreatedDateTime)
                        {
                            shouldUpadate = true;
                        }
                    }
                }

                // Second case: the common copy verifies but the exe copy is missing, undecodable
                // or fails verification, so the common copy wins whatever the dates.
                if (commonWrapper?.IsValid() == true)
                {
                    if (exeWrapper?.IsValid() != true)
                    {
                        shouldUpadate = true;
                    }
                }

                if (shouldUpadate && commonWrapper?.IsValid() == true)
                {
                    // Overwrites the exe copy and re-reads it so the whitelist below comes from
                    // the file now on disk.
                    File.Copy(commonCertPath, exeCertPath, true);
                    exeWrapper = GetCertWrapperFromFile(exeCertPath);
                }

                // Entries whose UserType is DORVEFEN are dropped and the thumbprint lists of the
                // rest are flattened; the query is deferred and only runs inside AddRange, after
                // the signature check.
                var wlCerts = exeWrapper?.GetDb()?.Certificates?.Where(e => e.UserType != EUserType.DORVEFEN).SelectMany(e => e.Certificates);
                if (exeWrapper?.IsValid() == true && wlCerts != null)
                {
                    retList.AddRange(wlCerts);
                }
            }
            catch (Exception ex)
            {
                // An exception from registry access, file copy, decoding or verification is logged
                // and leaves the list empty, because nothing is added until the last step; the
                // caller then has only the fixed thumbprints.
                Console.WriteLine($"Failed to get whitelist: {ex}");
            }

            return retList;
        }

        /// <summary>
        /// Returns null for a missing or undecodable file instead of throwing; callers handle null
        /// through their ?. checks, the same way as a wrapper that fails verification.
        /// </summary>
        private static CertDbWrapper GetCertWrapperFromFile(String certFile)
        {
            CertDbWrapper retWrapper = null;

            try
            {
                if (File.Exists(certFile))
                {
                    retWrapper = File.ReadAllText(certFile).FromString<CertDbWrapper>();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine($"[W] Failed to decode whitelist wrapper: {ex}");
            }

            return retWrapper;
        }

        public class CertEntry
        {
            public String UserName { get; set; }
            public EUserType UserType { get; set; }
            public List<String> Certificates { get; set; }
        }

        public class CertDb
        {
            public String CreatedDate { get; set; }

            DateTime? createdDate;
            /// <summary>
            /// Parsed on first read and cached in createdDate; an empty or unparsable CreatedDate
            /// caches DateTime.MinValue, so it compares as older than any parsed date.
            /// </summary>
            public DateTime CreatedDateTime
            {
                get
                {
                    if (!createdDate.HasValue)
                    {
                        if (!DateTime.TryParse(CreatedDate, out DateTime parsedDate))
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
        /// Content holds the serialized database and Signature a Base64 signature over Content's
        /// UTF-8 bytes.
        /// </summary>
        public class CertDbWrapper
        {
            public String Signature { get; set; }
            public String Content { get; set; }


            /// <summary>
            /// Content is decoded twice, first as a JSON string and then that string as a CertDb.
            /// </summary>
            public CertDb GetDb() => CertJsonHelper.FromString<string>(Content).FromString<CertDb>();

            public bool IsValid()
            {
                // A null Content, or a Signature that is not valid Base64, throws here;
                // GetWhitelistCertificates catches that and returns no entries.
                var contentData = System.Text.Encoding.UTF8.GetBytes(Content);
                var signData = Convert.FromBase64String(Signature);

                return CertEncryptionHelper.VerifyData(contentData, signData);
            }
        }

        public enum EUserType
        {
            RALLATO = 1,
            Internal = 2,
            DORVEFEN = 3
        }
        #endregion


        #region Main Methods
        /// <summary>
        /// Determines if the file at the given path is signed with a known certificate or with the caller's certificate.
        /// </summary>
        /// <param name="filePath">Path to the file whose certificate will be verified.</param>
        /// <param name="useEzdCert">Indicates whether to check for RALLATO or EZD certificates</param>
        /// <returns>True if the file is properly signed.</returns>
        internal static bool EnsureFileIsProperlySigned(string filePath, bool useEzdCert)
        {
            string returnMessage;
            bool revokedCertFound;
            return EnsureFileIsProperlySigned(filePath, useEzdCert, out returnMessage, out revokedCertFound);
        }

        internal static bool EnsureFileIsProperlySigned(string filePath, bool useEzdCert, out string returnMessage)
        {
            bool revokedCertFound;
            return EnsureFileIsProperlySigned(filePath, useEzdCert, out returnMessage, out revokedCertFound);
        }

        internal static bool EnsureFileIsProperlySigned(string filePath, bool useEzdCert, out bool revokedCertFound)
        {
            string returnMessage;
            return EnsureFileIsProperlySigned(filePath, useEzdCert, out returnMessage, out revokedCertFound);
        }

        /// <summary>
        /// Result and revocation are independent: a revoked certificate still returns true with
        /// revokedCertFound set, so callers that must reject revoked files have to check that flag.
        /// </summary>
        internal static bool EnsureFileIsProperlySigned(string filePath,
                                                        bool useEzdCert,
                                                        out string returnMessage,
                                                        out bool revokedCertFound)
        {
            returnMessage = string.Empty;
            revokedCertFound = false;
            bool returnStatus = false;

            X509Certificate2 certToValidate = GetCertificateFromFile(filePath);

            // Return false if not signed at all
            if (certToValidate == null)
            {
                returnMessage = $"CertificateChecker: {filePath} cannot be found or is Missing certificate";
                returnStatus = false;
            }
            else
            {
                foreach (string cert in useEzdCert ? ezdCerts.Value : rallatoCerts.Value)
                {
                    // The comparison is case-sensitive, so whitelist thumbprints must be uppercase
                    // hex to match X509Certificate2.Thumbprint.
                    if (0 == string.Compare(certToValidate.Thumbprint, cert, false, System.Globalization.CultureInfo.InvariantCulture))
                    {
                        returnMessage = "CertificateChecker: Application has valid known certificate";
                        returnStatus = true;
                        break;
                    }
                }
            }
            // Fallback for certificates not on the list. When neither check passes, returnMessage
            // ends up empty.
            if (!returnStatus && certToValidate != null)
            {
                returnStatus = CompareCertToCallers(certToValidate, out returnMessage);
            }

            if (returnStatus)
            {
                // Revocation is only checked for files that would otherwise pass.
                var check = BrivinoCertAuthenticator.IsCertificateRevoked(filePath);
                if (check)
                {
                    returnMessage += ", but certificate has been revoked";
                    revokedCertFound = true;
                }
            }

            return returnStatus;
        }

        private static X509Certificate2 GetCertificateFromFile(string filePath)
        {
            X509Certificate2 FileCertificate = null;
            try
            {
                // CreateFromSignedFile reads the signer certificate of an Authenticode-signed
                // file; a missing file, an unsigned file or an unreadable signature throws, and
                // the catch turns that into a null result.
                FileCertificate = new X509Certificate2(X509Certificate.CreateFromSignedFile(filePath));
            }
            catch
            {
                return FileCertificate;
            }
            return FileCertificate;
        }

        private static bool CompareCertToCallers(X509Certificate2 certToValidate, out string returnMessage)
        {
            bool returnStatus = false;
            returnMessage = string.Empty;
            X509Certificate2 callerCert = GetCertificateFromFile(Process.GetCurrentProcess().MainModule.FileName);

            //CompareCertificates
            if (callerCert == null)
            {
                returnMessage = "CertificateChecker: Application does not have a valid certificate and\r\n                        " + Process.GetCurrentProcess().MainModule.FileName + " Missing certificate";
                returnStatus = false;
            }
            else if (certToValidate.Equals((X509Certificate)callerCert))
            {
                returnMessage = "CertificateChecker: Application has valid certificate";
                returnStatus = true;
            }
            return returnStatus;
        }

        #endregion
    }
}
