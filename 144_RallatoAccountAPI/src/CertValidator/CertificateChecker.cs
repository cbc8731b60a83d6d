using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Web.Script.Serialization;

namespace CertValidator
{
    /// <summary>
    /// Authenticator class verifies the file has an associated certificate
    ///   1. Attempts to retrieve the certificate from the signed file
    ///   2. Verifies the certifiate against the known Rallato certificate array, which if matched will return as success
    ///   3. If not found in Rallato array, it can then compare the certificate to the calling executable which will then return as success
    /// </summary>
    internal static class CertificateChecker
    {
        private enum EPmsType { Rallato, Ezd };
        private const string rallatoG7ezd12 = @"5E33BC9FCBC1F61D54B31D69FDF32DF1C77BF042";
        private const string rallatoPreG7 = @"082F61A6099F2C3C79B13AE3D219EF3B6463DD76";
        private const string rallatoG74ezd123 = @"66C12948400F41FB6829BE0093F13EAA006A3D2A";
        private const string ezdPre12 = @"B2B96703FC895CD5D4FA4797F3EC4E520280A2B0";
        private const string rallatoCertExpires13Nov2025 = @"9F9603485F10ABB98EAA1E5646B54AB503BCA11D";

        private static Lazy<List<string>> rallatoCerts = new Lazy<List<string>>(() => GetCerts(EPmsType.Rallato));
        private static Lazy<List<string>> ezdCerts = new Lazy<List<string>>(() => GetCerts(EPmsType.Ezd));

        #region Get Certs
        /// <summary>
        /// The lists are built once per process through Lazy, so a Cert.db change only counts after
        /// a restart.
        /// </summary>
        private static List<string> GetCerts(EPmsType pmsType)
        {
            List<string> certs = new List<string>();


            // Both lists share the G7/12, G7.4/12.3 and expiring certificates; only the pre-G7 and
            // pre-12 fingerprints differ.
            if (pmsType == EPmsType.Rallato)
            {
                // for Rallato at runtime, add both Rallato Certs g7/z12 and the pre-G7 cert
                certs.AddRange(
                    new string[] { rallatoG7ezd12, rallatoPreG7, rallatoG74ezd123, rallatoCertExpires13Nov2025 }
                );
            }
            else if (pmsType == EPmsType.Ezd)
            {
                // for eDental at runtime, add both Rallato and eDs certs
                certs.AddRange(
                    new string[] { rallatoG7ezd12, ezdPre12, rallatoG74ezd123, rallatoCertExpires13Nov2025 }
                );
            }

            // Include certs added to Rallato Cert.db
            certs.AddRange(GetWhitelistCertificates(pmsType));

            return certs;
        }

        #endregion

        #region Whitelist Certificates
        /// <summary>
        /// One whitelist entry: a user and the certificate fingerprints they contributed.
        /// </summary>
        public class CertEntry
        {
            public string UserName { get; set; }
            public EUserType UserType { get; set; }
            public List<string> Certificates { get; set; }
        }

        /// <summary>
        /// Represents entire content of Cert.db at any time
        /// </summary>
        public class CertDb
        {
            public string CreatedDate { get; set; }
            /// <summary>
            /// Parsed once and cached; an unparsable or missing CreatedDate becomes
            /// DateTime.MinValue, so that copy always loses the newer-date comparison.
            /// </summary>
            public DateTime CreatedDateTime
            {
                get
                {
                    if (!createdDate.HasValue)
                    {
                        if (!DateTime.TryParse(CreatedDate, out DateTime parsed))
                            parsed = DateTime.MinValue;
                        createdDate = parsed;
                    }

                    return createdDate ?? DateTime.MinValue;
                }
            }

            private DateTime? createdDate = null;

            public List<CertEntry> Certificates { get; set; }
        }

        public class CertDbWrapper
        {
            public string Signature { get; set; }
            public string Content { get; set; }

            /// <summary>
            /// Content holds a JSON string that itself holds the CertDb JSON, hence the two
            /// deserialisations.
            /// </summary>
            public CertDb GetDb()
            {
                return CertJsonHelper.FromString<CertDb>(CertJsonHelper.FromString<string>(Content));
            }

            /// <summary>
            /// The signature covers the UTF-8 bytes of Content exactly as stored, so any
            /// reformatting of Content breaks verification. A null Content throws here; a null
            /// Signature, or one that is not base64, returns false.
            /// </summary>
            public bool IsValid()
            {
                byte[] content = Encoding.UTF8.GetBytes(Content);
                byte[] signature;
                try
                {
                    signature = Convert.FromBase64String(Signature);
                }
                catch (Exception)
                {
                    return false;
                }

                return CertEncryptionHelper.VerifyData(content, signature);
            }
        }

        public enum EUserType
        {
            RALLATO = 1,
            Internal,
            DORVEFEN
        }

        /// <summary>
        /// Two Cert.db copies are read, one under ExePath and one under CommonPath, and the program
        /// folder copy is the one used for the whitelist.
        /// </summary>
        private static IEnumerable<string> GetWhitelistCertificates(EPmsType pmsType)
        {
            List<string> whitelist = new List<string>();

            try
            {
                string rallatoPath = CertRegistryHelper.GetPelneroRegistryString("General", "ExePath");
                string rallatoCommonPath = CertRegistryHelper.GetPelneroRegistryString("General", "CommonPath");
                string rallatoCertPath = System.IO.Path.Combine(rallatoPath, @"Cert.db");
                string rallatoCommonCertPath = System.IO.Path.Combine(rallatoCommonPath, @"Cert.db");

                CertDbWrapper rallatoPathCertWrapper = GetCertWrapperFromFile(rallatoCertPath);
                CertDbWrapper commonPathCertWrapper = GetCertWrapperFromFile(rallatoCommonCertPath);
                bool useCommon = false;

                // When both copies verify but differ, the common copy wins only if its CreatedDate
                // is strictly later.
                if (rallatoPathCertWrapper?.IsValid() == true && commonPathCertWrapper?.IsValid() == true)
                {
                    // if both are valid, decide which one is newest
                    if (rallatoPathCertWrapper?.Content != commonPathCertWrapper?.Content)
                    {
                        if (rallatoPathCertWrapper?.GetDb()?.CreatedDateTime < commonPathCertWrapper?.GetDb()?.CreatedDateTime)
                            useCommon = true;
                    }
                }

                // A valid common copy also replaces a program folder copy that is missing or fails
                // verification.
                if (commonPathCertWrapper?.IsValid() == true) // if only common is valid use it
                {
                    if (rallatoPathCertWrapper?.IsValid() != true)
                        useCommon = true;
                }

                // The newer common copy overwrites the local file and is read back so the checks
                // below see the copied content.
                if (useCommon && commonPathCertWrapper?.IsValid() == true)
                {
                    try
                    {
                        System.IO.File.Copy(rallatoCommonCertPath, rallatoCertPath, true); // overwrite existing cert.db with newer one
                        rallatoPathCertWrapper = GetCertWrapperFromFile(rallatoCertPath);
                    }
                    catch (Exception copyEx)
                    {
                        Console.WriteLine($"[W] Failed to update local whitelist: {copyEx}");
                        rallatoPathCertWrapper = commonPathCertWrapper;
                    }
                }

                // Entries of user type DORVEFEN are never whitelisted.
                IEnumerable<string> whitelistCerts = rallatoPathCertWrapper?.GetDb()?.Certificates?
                                                                       .Where(e => e.UserType != EUserType.DORVEFEN)
                                                                       .SelectMany(e => e.Certificates);

                // The final copy is verified again; an unsigned or altered file contributes no
                // fingerprints.
                if (rallatoPathCertWrapper?.IsValid() == true && whitelistCerts != null)
                    whitelist.AddRange(whitelistCerts);
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Failed to get whitelist: {ex}");
            }

            return whitelist;
        }

        /// <summary>
        /// Returns null when the file is missing or cannot be read or parsed as a wrapper.
        /// </summary>
        private static CertDbWrapper GetCertWrapperFromFile(string certFile)
        {
            CertDbWrapper dbWrapper = null;

            try
            {
                if (System.IO.File.Exists(certFile))
                    dbWrapper = CertJsonHelper.FromString<CertDbWrapper>(System.IO.File.ReadAllText(certFile));
            }
            catch (Exception ex)
            {
                Console.WriteLine($"[W] Failed to decode whitelist wrapper: {ex}");
            }

            return dbWrapper; // may be null
        }

        #endregion
        /// <summary>
        /// Ensures that the entity being loaded/executed has a valid certificate
        /// </summary>
        internal static bool EnsureFileIsProperlySigned(string filePath, bool useEzdCert) => EnsureFileIsProperlySigned(filePath, useEzdCert, out string returnMessage, out bool revokedCertFound) && !revokedCertFound;

        /// <summary>
        /// Ensures that the entity being loaded/executed has a valid certificate
        /// </summary>
        internal static bool EnsureFileIsProperlySigned(string filePath, bool useEzdCert, out string returnMessage) => EnsureFileIsProperlySigned(filePath, useEzdCert, out returnMessage, out bool revokedCertFound) && !revokedCertFound;

        /// <summary>
        /// Ensures that the entity being loaded/executed has a valid certificate
        /// </summary>
        internal static bool EnsureFileIsProperlySigned(string filePath, bool useEzdCert, out bool revokedCertFound) => EnsureFileIsProperlySigned(filePath, useEzdCert, out string returnMessage, out revokedCertFound);

        /// <summary>
        /// Ensures that the entity being loaded/executed has a valid certificate
        /// </summary>
        internal static bool EnsureFileIsProperlySigned(string filePath, bool useEzdCert, out string returnMessage, out bool revokedCertFound)
        {
            returnMessage = string.Empty;
            revokedCertFound = false;

            bool verified = false;

            X509Certificate2 certificate = GetCertificateFromFile(filePath);

            if (certificate == null)
            {
                returnMessage = "CertificateChecker: " + filePath + " cannot be found or is Missing certificate";
                verified = false;
            }
            else
            {
                // verify filePath authenticity          
                foreach (string currentCert in useEzdCert ? ezdCerts.Value : rallatoCerts.Value)
                {
                    // Case-sensitive comparison: the constants are uppercase, and the whitelist
                    // fingerprints must be too to match.
                    if (string.Compare(certificate.Thumbprint, currentCert, false, System.Globalization.CultureInfo.InvariantCulture) == 0)
                    {
                        returnMessage = "CertificateChecker: Application has valid known certificate";
                        verified = true;
                        break;
                    }
                }
            }

            // Fallback used only when a certificate exists but matched no known thumbprint.
            if (!verified && certificate != null)
            {
                // verify the calling executable is the same as the filePath being loaded
                verified = CompareCertToCallers(certificate, out returnMessage);
            }

            // The name aside, this is true whenever WinVerifyTrust does not return zero, for any
            // reason.
            if (verified && BrivinoCertAuthenticator.IsCertificateRevoked(filePath))
            {
                returnMessage = returnMessage + ", but certificate has been revoked";
                revokedCertFound = true;
            }

            return verified;
        }

        /// <summary>
        /// Returns null for an unsigned file, a missing file or any read error.
        /// </summary>
        private static X509Certificate2 GetCertificateFromFile(string filePath)
        {
            X509Certificate2 certificate = null;

            try
            {
                certificate = new X509Certificate2(X509Certificate.CreateFromSignedFile(filePath));
                // A file changed after it was signed (TRUST_E_BAD_DIGEST) has no certificate to trust.
                if (BrivinoCertAuthenticator.WinVerifyTrust(filePath) == 0x80096010) return null;
            }
            catch
            {
                return certificate;
            }

            return certificate;
        }

        /// <summary>
        /// Trusts a file signed with the same certificate as the host process's main module.
        /// </summary>
        private static bool CompareCertToCallers(X509Certificate2 certToValidate, out string returnMessage)
        {
            bool verified = false;
            returnMessage = string.Empty;

            X509Certificate2 executableCert = GetCertificateFromFile(Process.GetCurrentProcess().MainModule.FileName);
            if (executableCert == null)
            {
                returnMessage = "CertificateChecker: Application does not have a valid certificate and\r\n" +
                                        "                        " + Process.GetCurrentProcess().MainModule.FileName + " Missing certificate";

                verified = false;
            }
            else if (certToValidate.Equals(executableCert))
            {
                returnMessage = "CertificateChecker: Application has valid certificate";
                verified = true;
            }

            return verified;
        }
    }
}
