/*
 * Decides whether a signed file is acceptable by the thumbprint of its Authenticode certificate.
 * The accepted thumbprints are a fixed list per product, chosen by a flag, plus entries from a
 * signed JSON whitelist; each list is built once, lazily. The whitelist sits in a local and a
 * common folder named in the registry, and the common copy replaces the local one when the local
 * is missing, invalid or older. A file that matches no thumbprint can still pass if its
 * certificate equals the running executable's, and any pass is voided if WinVerifyTrust on the
 * file returns nonzero.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace CertValidator
{
    internal static class CertificateChecker
    {
        /// <summary>
        /// The RALLATO Certificate thumbprint
        /// </summary>
        private const string rallatoG7ezd12 = "5E33BC9FCBC1F61D54B31D69FDF32DF1C77BF042";

        /// <summary>
        /// The RALLATO Certificate thumbprint
        /// </summary>
        private const string rallatoPreG7 = "082F61A6099F2C3C79B13AE3D219EF3B6463DD76";

        private const string rallatoG74ezd123 = "66C12948400F41FB6829BE0093F13EAA006A3D2A";

        /// <summary>
        /// The TELRORIX Certificate thumbprint
        /// </summary>
        private const string telrorixPre12 = "B2B96703FC895CD5D4FA4797F3EC4E520280A2B0";

        /// <summary>
        /// The RALLATO Certificate thumbprint
        /// </summary>
        private const string rallatoCertExpires13Nov2025 = "9F9603485F10ABB98EAA1E5646B54AB503BCA11D";

        /// <summary>
        /// Lazy runs GetCerts once, on first use, including its registry and file reads; a
        /// whitelist changed on disk later is not seen until the process restarts.
        /// </summary>
        private static Lazy<List<string>> rallatoCerts = new Lazy<List<string>>(() => GetCerts(EPmsType.Rallato));

        private static Lazy<List<string>> telrorixCerts = new Lazy<List<string>>(() => GetCerts(EPmsType.Telrorix));

        public enum EUserType
        {
            RALLATO = 1,
            Internal = 2,
            DORVEFEN = 3
        }

        /// <summary>
        /// One whitelist user; entries typed DORVEFEN are left out when thumbprints are gathered,
        /// while entries of the other types contribute all their Certificates strings.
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
            /// Caches the parse of CreatedDate on first read; a missing or unparsable string caches
            /// DateTime.MinValue, so such a db is never treated as newer than another.
            /// </summary>
            private DateTime? createdDate = default;

            public string CreatedDate { get; set; }
            public DateTime CreatedDateTime
            {
                get
                {
                    if (!createdDate.HasValue)
                    {
                        if (!DateTime.TryParse(CreatedDate, out DateTime restult))
                        {
                            restult = DateTime.MinValue;
                        }

                        createdDate = restult;
                    }

                    return createdDate ?? DateTime.MinValue;
                }
            }
            public List<CertEntry> Certificates { get; set; }
        }

        public class CertDbWrapper
        {
            public string Signature { get; set; }
            public string Content { get; set; }

            public CertDb GetDb()
            {
                // Content is a JSON string literal whose value is itself the JSON of a CertDb, so
                // the first FromString unwraps the literal and the second builds the object.
                string certDbJson = CertJsonHelper.FromString<string>(Content);
                return CertJsonHelper.FromString<CertDb>(certDbJson);
            }

            public bool IsValid()
            {
                // The signature covers the UTF-8 bytes of Content as read, before GetDb decodes
                // it, so any change to that text fails verification.
                var data = Encoding.UTF8.GetBytes(Content);
                byte[] binarySig;
                try
                {
                    // A malformed or null Signature makes this conversion throw, and the catch
                    // turns that into an invalid result instead of an exception.
                    binarySig = Convert.FromBase64String(Signature);
                }
                catch (Exception)
                {
                    return false;
                }
                var valid = CertEncryptionHelper.VerifyData(data, binarySig);
                return valid;
            }
        }

        private enum EPmsType
        {
            Rallato,
            Telrorix
        }

        /// <summary>
        /// Both products share three built-in thumbprints and differ in one; whitelist entries are
        /// appended after them, so a duplicate thumbprint is possible and does not change the
        /// result of the matching loop.
        /// </summary>
        private static List<string> GetCerts(EPmsType pmsType)
        {
            // This is called only one time due to the preceding lazy instantiation
            // using a static member

            List<string> certs = new List<string>();
            if (pmsType == EPmsType.Rallato)
            {
                certs.AddRange(
                  new string[]
                  {
                      rallatoG7ezd12,
                      rallatoPreG7,
                      rallatoG74ezd123,
                      rallatoCertExpires13Nov2025
                  });
            }
            else if (pmsType == EPmsType.Telrorix)
            {
                certs.AddRange(
                  new string[]
                  {
                      rallatoG7ezd12,
                      telrorixPre12,
                      rallatoG74ezd123,
                      rallatoCertExpires13Nov2025
                  });
            }
            
            certs.AddRange(GetWhitelistCertificates(pmsType));

            return certs;
        }

        private static IEnumerable<string> GetWhitelistCertificates(EPmsType pmsType)
        {
            List<string> addedCerts = new List<string>();
            try
            {
                // A missing registry value gives an empty folder, and Path.Combine then yields the
                // bare name "Cert.db", resolved against the current directory, so both paths can
                // name the same file.
                var exePath = CertRegistryHelper.GetPelneroRegistryString("General", "ExePath", "");
                var commonPath = CertRegistryHelper.GetPelneroRegistryString("General", "CommonPath", "");

                string localCertFile = Path.Combine(exePath, "Cert.db");
                string commonCertFile = Path.Combine(commonPath, "Cert.db");

                var localCertDbWrapper = GetCertWrapperFromFile(localCertFile);
                var commonCertDbWrapper = GetCertWrapperFromFile(commonCertFile);

                var copyCert = false;

                // Dates are compared only when both copies verify and their signed text differs; a
                // valid local copy whose date is equal or newer is kept.
                if ((localCertDbWrapper?.IsValid() == true) && (commonCertDbWrapper?.IsValid() == true))
                {
                    var localCertString = localCertDbWrapper?.Content;
                    var commonCertString = commonCertDbWrapper?.Content;

                    if (localCertString != commonCertString)
                    {
                        var localCreatedDate = localCertDbWrapper?.GetDb()?.CreatedDateTime;
                        var commonCreatedDate = commonCertDbWrapper?.GetDb()?.CreatedDateTime;

                        // Copy the common one to local, because common is newer.
                        if ((localCreatedDate != null) && (commonCreatedDate != null) && (localCreatedDate < commonCreatedDate))
                        {
                            copyCert = true;
                        }
                    }
                }

                // Copy from common to local if local is invalid or missing
                if (commonCertDbWrapper?.IsValid() == true)
                {
                    if (!(localCertDbWrapper?.IsValid() == true))
                    {
                        copyCert = true;
                    }
                }

                if (copyCert && (commonCertDbWrapper?.IsValid() == true))
                {
                    try
                    {
                        // overwrite replaces a stale or corrupt local file, and the wrapper is
                        // read again from disk so the code below works on the copied file.
                        File.Copy(commonCertFile, localCertFile, overwrite: true);
                        localCertDbWrapper = GetCertWrapperFromFile(localCertFile);
                    }
                    catch (Exception copyEx)
                    {
                        Console.WriteLine($"[W] Failed to update local whitelist: {copyEx}");
                        // If the copy fails, for example in a read-only folder, the verified
                        // common wrapper is used in memory for this run only.
                        localCertDbWrapper = commonCertDbWrapper;
                    }
                }

                // A null wrapper, db or list leaves toAdd null; Where and SelectMany are deferred,
                // so entries are enumerated only by AddRange below, and an entry with a null
                // Certificates list throws there and is caught below.
                var toAdd = localCertDbWrapper?.GetDb()?.Certificates?
                                             .Where(e => e.UserType != EUserType.DORVEFEN).SelectMany(e => e.Certificates);

                // Validity is checked again because localCertDbWrapper can still be an unverified
                // local file when the common copy is missing or invalid; such a file adds nothing.
                if (localCertDbWrapper?.IsValid() == true && toAdd != null)
                {
                    addedCerts.AddRange(toAdd);
                }
            }
            catch (Exception e)
            {
                // A registry, file or parsing failure is logged and whatever was gathered is
                // returned, so GetCerts still keeps its built-in thumbprints.
                Console.WriteLine($"Failed to get whitelist: {e}");
            }

            return addedCerts;
        }

        /// <summary>
        /// Returns null for a missing or unreadable file or bad JSON, and callers treat that like
        /// an invalid whitelist through their ?. checks.
        /// </summary>
        private static CertDbWrapper GetCertWrapperFromFile(string certFile)
        {
            CertDbWrapper result = null;
            try
            {
                if (File.Exists(certFile))
                {
                    var certString = File.ReadAllText(certFile);
                    result = CertJsonHelper.FromString<CertDbWrapper>(certString);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine($"[W] Failed to decode whitelist wrapper: {e}");
            }
            return result;
        }

        /// <summary>
        /// Checks to see if the file passed in is signed and if the certificate is
        /// the same as the one that signed the calling executable
        /// </summary>
        /// <param name="filePath">file to verify</param>
        /// <returns>true/false</returns>
        internal static bool EnsureFileIsProperlySigned(string filePath, bool useTelrorixCert)
        {
            string returnValue;
            return EnsureFileIsProperlySigned(filePath, useTelrorixCert, out returnValue);
        }

        /// <summary>
        /// Checks to see if the file passed in is signed and if the certificate is
        /// the same as the one that signed the calling executable
        /// </summary>
        /// <param name="filePath">file to verify</param>
        /// <param name="returnMessage">used to return message of how verification passed/failed</param>
        /// <returns>true/false</returns>
        internal static bool EnsureFileIsProperlySigned(string filePath, bool useTelrorixCert, out string returnMessage)
        {
            bool revokedCertFound;
            return EnsureFileIsProperlySigned(filePath, useTelrorixCert, out returnMessage, out revokedCertFound);
        }

        /// <summary>
        /// Checks to see if the file passed in is signed and if the certificate is
        /// the same as the one that signed the calling executable
        /// </summary>
        /// <param name="filePath">file to verify</param>
        /// <param name="revokedCertFound">used to alert if cert is revoked</param>
        /// <returns>true/false</returns>
        internal static bool EnsureFileIsProperlySigned(string filePath, bool useTelrorixCert, out bool revokedCertFound)
        {
            string returnMessage;
            return EnsureFileIsProperlySigned(filePath, useTelrorixCert, out returnMessage, out revokedCertFound);
        }

        /// <summary>
        /// Checks to see if the file passed in is signed and if the certificate is
        /// the same as the one that signed the calling executable
        /// </summary>
        /// <param name="filePath">file to verify</param>
        /// <param name="returnMessage">used to return message of how verification passed/failed</param>
        /// <param name="revokedCertFound">used to alert if cert is revoked</param>
        /// <returns>true/false</returns>
        internal static bool EnsureFileIsProperlySigned(string filePath, bool useTelrorixCert, out string returnMessage, out bool revokedCertFound)
        {
            returnMessage = string.Empty;
            revokedCertFound = false;
            var isCertValid = false;

            var certificate = GetCertificateFromFile(filePath);
            if (certificate == null)
            {
                returnMessage = "CertificateChecker: " + filePath + " cannot be found or is Missing certificate";
                isCertValid = false;
            }
            else
            {
                // Thumbprint is uppercase hex, like the constants, and the compare is
                // case-sensitive under the invariant culture, so whitelist entries must also be
                // uppercase hex to match.
                foreach (var certThumbprint in useTelrorixCert ? telrorixCerts.Value : rallatoCerts.Value)
                {
                    if (string.Compare(certificate.Thumbprint, certThumbprint, false, System.Globalization.CultureInfo.InvariantCulture) == 0)
                    {
                        returnMessage = "CertificateChecker: Application has valid known certificate";
                        isCertValid = true;
                        break;
                    }
                }
            }

            // Falls back to the running executable's certificate, so a file signed with that same
            // certificate passes even when its thumbprint is not listed; this call also replaces
            // returnMessage.
            if (isCertValid == false && certificate != null)
            {
                isCertValid = CompareCertToCallers(certificate, out returnMessage);
            }

            // The trust check runs only after a match and is the only step that calls
            // WinVerifyTrust; any nonzero result there, not only revocation, clears the pass and
            // sets revokedCertFound.
            if(isCertValid && BrivinoCertAuthenticator.IsCertificateRevoked(filePath))
            {
                // Appended so the message still states why the certificate first matched.
                returnMessage += ", but certificate has been revoked";
                revokedCertFound = true;
                isCertValid = false;
            }

            return isCertValid;
        }

        /// <summary>
        /// CreateFromSignedFile throws for an unsigned or unreadable file; the catch turns every
        /// such failure into null, which callers report as a missing certificate.
        /// </summary>
        private static X509Certificate2 GetCertificateFromFile(string filePath)
        {
            X509Certificate2 returnCertificate = null;
            try
            {
                returnCertificate = new X509Certificate2(X509Certificate.CreateFromSignedFile(filePath));
            }
            catch
            {
                // Something went wrong or there is no certificate so just leave this
                // returnCertificate as null, we'll return false for validation
                return returnCertificate;
            }

            return returnCertificate;
        }

        private static bool CompareCertToCallers(X509Certificate2 certToValidate, out string returnMessage)
        {
            var isCertValid = false;
            returnMessage = string.Empty;
            // Compares against the certificate on the current process's main module, so the
            // outcome depends on which executable hosts this code.
            var certOfApp = GetCertificateFromFile((Process.GetCurrentProcess()).MainModule.FileName);
            if (certOfApp == null)
            {
                returnMessage = "CertificateChecker: Application does not have a valid certificate and\r\n                        " +
                                (Process.GetCurrentProcess()).MainModule.FileName + " Missing certificate";
                isCertValid = false;
            }
            else
            {
                // X509Certificate.Equals compares issuer and serial number, not thumbprint.
                if (certToValidate.Equals(certOfApp))
                {
                    returnMessage = "CertificateChecker: Application has valid certificate";
                    isCertValid = true;
                }
            }

            return isCertValid;
        }
    }
}
