/*
 * Decides whether a file's signing certificate is acceptable by matching its thumbprint against
 * built-in constants plus thumbprints from a signed Cert.db whitelist, and failing that, against
 * the running executable's own certificate. GetCerts builds each product type's list once,
 * appending what GetWhitelistCertificates reads from the Cert.db copies in the install and common
 * folders. The three shorter EnsureFileIsProperlySigned overloads each call the four-argument
 * form, which also checks a matched file for revocation.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Rallato.Common.Checksums;
using Rallato.Common.Checksums.CertAuthentication;
using Rallato.Common.Checksums.Keys;

namespace CertValidator
{
    internal static class CertificateChecker 
    {
        #region certificates
        // g7 ez domains plus symantec cert
        private const string rallatoG7ezd12 = "5E33BC9FCBC1F61D54B31D69FDF32DF1C77BF042"; 

        // pre g7 rallato domains 
        private const string rallatoPreG7 = "082F61A6099F2C3C79B13AE3D219EF3B6463DD76";

        // g7.4+ pelnerotech domains
        private const string rallatoG74ezd123 = "66C12948400F41FB6829BE0093F13EAA006A3D2A";

        // ezd v12 domains
        private const string ezdPre12 = "B2B96703FC895CD5D4FA4797F3EC4E520280A2B0";

        private const string rallatoCertExpires13Nov2025 = "9F9603485F10ABB98EAA1E5646B54AB503BCA11D";

        /// <summary>
        /// Each product type gets four constants, three of them shared by both types, followed by
        /// the whitelist thumbprints; duplicates are kept and only add comparisons.
        /// </summary>
        private static List<string> GetCerts(EPmsType pmsType)
        {
            var certificates = new List<string>();

            if (pmsType == EPmsType.Rallato)
            {
                certificates.AddRange(new[] { rallatoG7ezd12, rallatoPreG7, rallatoG74ezd123, rallatoCertExpires13Nov2025 });
            }
            else if (pmsType == EPmsType.Ezd)
            {
                certificates.AddRange(new[] { rallatoG7ezd12, ezdPre12, rallatoG74ezd123, rallatoCertExpires13Nov2025 });
            }

            // The whitelist is not filtered by product type, so both lists get the same entries.
            certificates.AddRange(GetWhitelistCertificates(pmsType));

            return certificates;
        }

        /// <summary>
        /// RALLATO is 1, so Internal is 2 and DORVEFEN is 3; DORVEFEN entries are left out of the
        /// whitelist.
        /// </summary>
        public enum EUserType
        {
            RALLATO = 1,
            Internal,
            DORVEFEN
        }

        public class CertEntry
        {
            public string UserName { get; set; }
            public EUserType UserType { get; set; }
            public List<string> Certificates { get; set; }
        }

        public class CertDb
        {
            public string CreatedDate { get; set; }
            /// <summary>
            /// Filled on the first read of CreatedDateTime and never cleared, so later changes to
            /// CreatedDate are not seen.
            /// </summary>
            private DateTime? createdDate = null;
            public DateTime CreatedDateTime 
            {
                get 
                {
                    if (this.createdDate == null)
                    {
                        // TryParse uses the current culture; unparsable or null text becomes
                        // DateTime.MinValue, so that copy counts as older than any copy with a
                        // readable date.
                        if (!DateTime.TryParse(this.CreatedDate, out var parsed))
                        {
                            parsed = DateTime.MinValue;
                        }
                        this.createdDate = parsed;
                    }
                    return  createdDate ?? DateTime.MinValue;
                }
            }
            public List<CertEntry> Certificates { get; set; }

        }
        /// <summary>
        /// On-disk shape of Cert.db: Content holds the CertDb serialized inside a string, and
        /// Signature is Base64 over the UTF-8 bytes of Content.
        /// </summary>
        public class CertDbWrapper
        {
            public string Signature { get; set; }
            public string Content { get; set; }
            public CertDb GetDb()
            {
                var rawdata = CertJsonHelper.FromString<string>(this.Content);
                var result = CertJsonHelper.FromString<CertDb>(rawdata);
                return result;
            }

            /// <summary>
            /// The signature covers the raw Content text, not the decoded CertDb, so Content must
            /// be kept byte for byte; re-serializing it would change what is verified.
            /// </summary>
            public bool IsValid()
            {
                var signedData = Encoding.UTF8.GetBytes(this.Content);
                // A missing or malformed Base64 signature makes the check return false.
                byte[] signature;
                try
                {
                    signature = System.Convert.FromBase64String(this.Signature);
                }
                catch (Exception)
                {
                    return false;
                }
                var verified = CertEncryptionHelper.VerifyData(signedData, signature);
                return verified;
            }
        }

        private enum EPmsType
        {
            /// <summary>
            /// Pelnero and derivatives
            /// </summary>
            Rallato = 0,

            Ezd = 1
        }

        /// <summary>
        /// Built on first access and reused for the life of the process, so a Cert.db replaced
        /// later is seen only after restart; Lazy's default mode runs the factory once even under
        /// concurrent first access.
        /// </summary>
        private static System.Lazy<List<string>> rallatoCerts = new System.Lazy<List<string>>(() => GetCerts(EPmsType.Rallato));
        private static System.Lazy<List<string>> ezdCerts = new System.Lazy<List<string>>(() => GetCerts(EPmsType.Ezd));

        /// <summary>
        /// Any exception is written to the console and the entries gathered so far are returned, so
        /// a failure narrows acceptance to the built-in constants.
        /// </summary>
        private static IEnumerable<string> GetWhitelistCertificates(EPmsType pmsType)
        {
            var list = new List<string>();
            try
            {                
                var exeFolder = CertRegistryHelper.GetPelneroRegistryString("General", "ExePath", "");
                var commonFolder = CertRegistryHelper.GetPelneroRegistryString("General", "CommonPath", "");
                var certDb = Path.Combine(exeFolder, "Cert.db");
                var commonCertDb = Path.Combine(commonFolder, "Cert.db");
                var wrapper = GetCertWrapperFromFile(certDb);
                var commondWrapper = GetCertWrapperFromFile(commonCertDb);
                // Detect if the file in the install folder is out dated
                bool useCommonCertDb = false;
                // When both copies verify but differ, the common copy wins only if the install
                // copy's date is strictly earlier. Example: an install copy with an unparsable
                // CreatedDate gets MinValue, so a common copy with any readable date replaces it.
                if (wrapper?.IsValid() == true &&
                    commondWrapper?.IsValid() == true)
                {
                    if (wrapper?.Content != commondWrapper?.Content)
                    {
                        var wrapperCreatedOn = wrapper?.GetDb()?.CreatedDateTime;
                        var commonCreatedOn = commondWrapper?.GetDb()?.CreatedDateTime;

                        if (wrapperCreatedOn != null && commonCreatedOn != null)
                        {
                            // the one in program data is more recent so use it
                            if (wrapperCreatedOn.Value < commonCreatedOn.Value)
                            {
                                useCommonCertDb = true;
                            }
                        }                        
                    }
                }
                // if the cert file is missing or invalid in the app folder let's use the common one
                if (commondWrapper?.IsValid() == true)
                {
                    if (wrapper?.IsValid() != true)
                    {
                        useCommonCertDb = true;
                    }
                }
                // The install file is overwritten and reread so the entries come from what is now
                // on disk; a copy that throws, for example without write access, ends in the
                // catch.
                if (useCommonCertDb && commondWrapper?.IsValid() == true)
                {
                    File.Copy(commonCertDb, certDb, true);
                    wrapper = GetCertWrapperFromFile(certDb);
                }
                // DORVEFEN entries are dropped and the remaining entries' thumbprint lists are
                // flattened lazily, only when AddRange enumerates them.
                var certEntries = wrapper?.GetDb()?.Certificates?.Where(e => e.UserType != EUserType.DORVEFEN).SelectMany(e => e.Certificates);
                // Entries count only if the final install copy verifies, so a Cert.db failing its
                // signature contributes nothing.
                if (wrapper?.IsValid() ==  true && certEntries != null)
                {
                    list.AddRange(certEntries);
                }
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine($"Failed to get whitelist: {ex}");
            }
            return list;
        }
        
        /// <summary>
        /// Returns null when the file is absent or cannot be read or deserialized; callers treat
        /// null like an invalid copy.
        /// </summary>
        private static CertDbWrapper GetCertWrapperFromFile(string certFile)
        {
            CertDbWrapper wrapper = null;
            try
            {
                if (File.Exists(certFile))
                {
                    var rawdata = File.ReadAllText(certFile);
                    wrapper = CertJsonHelper.FromString<CertDbWrapper>(rawdata);
                }
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine($"[W] Failed to decode whitelist wrapper: {ex}");
            }
            return wrapper;
        }

        #endregion
        internal static bool EnsureFileIsProperlySigned(string filePath, bool useEzdCert)
        {
            return EnsureFileIsProperlySigned(filePath, useEzdCert, out _, out var revokedCertFound) && !revokedCertFound;
        }

        internal static bool EnsureFileIsProperlySigned(string filePath, bool useEzdCert, out string returnMessage)
        {
            return EnsureFileIsProperlySigned(filePath, useEzdCert, out returnMessage, out var revokedCertFound) && !revokedCertFound;
        }

        /// <summary>
        /// Unlike the two overloads above, this returns true for a matched but revoked certificate,
        /// leaving revokedCertFound to the caller.
        /// </summary>
        internal static bool EnsureFileIsProperlySigned(string filePath, bool useEzdCert, out bool revokedCertFound)
        {
            return EnsureFileIsProperlySigned(filePath, useEzdCert, out _, out revokedCertFound);
        }

        /// <summary>
        /// Tries the thumbprint list, then the current executable's certificate; a match is then
        /// checked for revocation, which sets revokedCertFound and extends the message while the
        /// return value stays true.
        /// </summary>
        internal static bool EnsureFileIsProperlySigned(string filePath, bool useEzdCert, out string returnMessage, out bool revokedCertFound)
        {
            returnMessage = string.Empty;
            revokedCertFound = false;
            bool result = false;
            var certFromFile = GetCertificateFromFile(filePath);

            if (certFromFile == null)
            {
                returnMessage = "CertificateChecker: " + filePath + " cannot be found or is Missing certificate";
                result = false;
            }
            else
            {
                // Reading Value builds that list, Cert.db handling included, on the first call for
                // the product.
                var certs = useEzdCert ? ezdCerts.Value : rallatoCerts.Value;
                foreach (var cert in certs)
                {
                    // ignoreCase is false, so list entries must be uppercase hex with no spaces,
                    // the form Thumbprint returns.
                    if (String.Compare(certFromFile.Thumbprint, cert, false, CultureInfo.InvariantCulture) == 0)
                    {
                        returnMessage = "CertificateChecker: Application has valid known certificate";
                        result = true;
                        break;
                    }
                }
            }
            // The certificate didnt match on a pelnero or partner thumbprint
            if (result == false && certFromFile != null)
            {
                // Accepts a file signed with the same certificate as the running executable even
                // if that certificate is on no list.
                result = CompareCertToCallers(certFromFile, out returnMessage);
            }

            // Only a match reaches the revocation check, so rejected files leave revokedCertFound
            // false.
            if (result == true && BrivinoCertAuthenticator.IsCertificateRevoked(filePath))
            {
                returnMessage += ", but certificate has been revoked";
                revokedCertFound = true;
            }

            return result;
        }

        /// <summary>
        /// Returns null when CreateFromSignedFile throws, as for an unsigned or missing file, or on
        /// the WinVerifyTrust result checked below.
        /// </summary>
        private static X509Certificate2 GetCertificateFromFile(string filePath)
        {
            X509Certificate2 certFromFile = null;

            try
            {
                var rawCertFromFile = X509Certificate.CreateFromSignedFile(filePath);
                certFromFile = new X509Certificate2(rawCertFromFile);
                // A file changed after it was signed (TRUST_E_BAD_DIGEST) has no certificate to trust
                if (BrivinoCertAuthenticator.WinVerifyTrust(filePath) == 0x80096010) return null;
            }
            catch 
            {
                return certFromFile;
            }

            return certFromFile;
        }

        /// <summary>
        /// X509Certificate.Equals compares issuer and serial number, not thumbprint; an unsigned
        /// current executable yields false with a message, and a different certificate yields false
        /// with an empty message.
        /// </summary>
        private static bool CompareCertToCallers(X509Certificate2 certToValidate, out string returnMessage)
        {
            var result = false;
            returnMessage = string.Empty;
            var currentProcessPath = Process.GetCurrentProcess().MainModule.FileName;
            var currentProcessCert = GetCertificateFromFile(currentProcessPath);

            if (currentProcessCert == null)
            {
                returnMessage =
                    $@"CertificateChecker: Application does not have a valid certificate and
                        {Process.GetCurrentProcess().MainModule.FileName} Missing certificate";
                result = false;
            }
            else if (certToValidate.Equals(currentProcessCert))
            {
                returnMessage =
                    "CertificateChecker: Application has valid certificate";
                result = true;
            }

            return result;
        }

    }
}
