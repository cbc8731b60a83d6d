using Rallato.Shared.Nondb;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Principal;
using System.Text;
using System.Web.Script.Serialization;
using Rallato.Shared.Legacy;
using static System.Net.Mime.MediaTypeNames;

#pragma warning disable CS0169
#pragma warning disable CS0649

namespace CertValidator
{
    /// <summary>
    /// Certificate Compare Class for static methods.
    /// </summary>
    static class CertificateChecker
    {
        // It is fine to re-use the pre-production 7 public certificate for other 7.X applications, since we will always release at the same time
        // or possibly prior to the production 7 public certs
        // if we need to issue a new 7 cert after we release 7.4, the other components must be rebuilt.
        private const string rallatoG7ezd12 = "5E33BC9FCBC1F61D54B31D69FDF32DF1C77BF042";
        private const string rallatoPreG7 = "082F61A6099F2C3C79B13AE3D219EF3B6463DD76";
        private const string rallatoG74ezd123 = "66C12948400F41FB6829BE0093F13EAA006A3D2A";

        private const string telrorixPre12 = "B2B96703FC895CD5D4FA4797F3EC4E520280A2B0";

        private const string rallatoCertExpires13Nov2025 = "9F9603485F10ABB98EAA1E5646B54AB503BCA11D";

        private enum EPmsType
        {
            Rallato,
            Telrorix
        }

        /// <summary>
        /// Lazy, so the registry and Cert.db are read only on the first check of each type. The
        /// list is then kept for the life of the process, and later changes to Cert.db are not
        /// seen.
        /// </summary>
        private static readonly Lazy<List<string>> rallatoCerts = new Lazy<List<string>>(() => GetCerts(EPmsType.Rallato));
        private static readonly Lazy<List<string>> telrorixCerts = new Lazy<List<string>>(() => GetCerts(EPmsType.Telrorix));

        public enum EUserType
        {
            RALLATO = 1,
            Internal = 2,
            DORVEFEN = 3,
        }

        public class CertEntry
        {
            public string UserName { get; set; }
            public EUserType UserType { get; set; }
            public List<string> Certificates { get; set; }
        }

        /// <summary>
        /// Signed whitelist database.
        /// </summary>
        public class CertDb
        {
            private DateTime? createdDate;
            public string CreatedDate { get; set; }
            /// <summary>
            /// The date is parsed once and cached. An empty or unparsable CreatedDate becomes
            /// DateTime.MinValue, so that database always counts as older.
            /// </summary>
            public DateTime CreatedDateTime
            {
                get
                {
                    if (!createdDate.HasValue)
                    {
                        if (!DateTime.TryParse(this.CreatedDate, out var result))
                            result = DateTime.MinValue;

                        this.createdDate = result;
                    }

                    return this.createdDate.Value;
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
                // Content is a JSON-encoded string that holds the database JSON, so it is
                // deserialized twice: first to that inner string, then to CertDb.
                return CertJsonHelper.FromString<CertDb>(CertJsonHelper.FromString<string>(this.Content));
            }

            public bool IsValid()
            {
                // The signature covers the exact UTF-8 bytes of Content, so any reformatting of
                // Content invalidates it. A Signature that is not Base64 makes this return false.
                byte[] dataToVerify = Encoding.UTF8.GetBytes(this.Content);
                byte[] signature;
                try
                {
                    signature = Convert.FromBase64String(this.Signature);
                }
                catch (Exception)
                {
                    return false;
                }

                return CertEncryptionHelper.VerifyData(dataToVerify, signature);
            }
        }

        /// <summary>
        /// Built-in thumbprints come first and whitelist entries follow. The two types share three
        /// built-in thumbprints and differ in one.
        /// </summary>
        private static List<string> GetCerts(EPmsType pmsType)
        {
            var result = new List<string>();

            if (pmsType == EPmsType.Rallato)
                result.AddRange(new[] { rallatoG7ezd12, rallatoPreG7, rallatoG74ezd123, rallatoCertExpires13Nov2025 });
            else if (pmsType == EPmsType.Telrorix)
                result.AddRange(new[] { rallatoG7ezd12, telrorixPre12, rallatoG74ezd123, rallatoCertExpires13Nov2025 });

            result.AddRange(GetWhitelistCertificates(pmsType));

            return result;
        }

        /// <summary>
        /// Cert.db may exist under both ExePath and CommonPath. The common copy replaces the exe
        /// copy when it is signed and either the exe copy is missing or unsigned, or both are
        /// signed, their contents differ, and the common copy is newer. A failed copy uses the
        /// common copy in place; any other exception yields an empty list, which leaves only the
        /// built-in thumbprints.
        /// </summary>
        private static IEnumerable<string> GetWhitelistCertificates(EPmsType pmsType)
        {
            var result = new List<string>();

            try
            {

                var pelneroExePath = CertRegistryHelper.GetPelneroRegistryString("General", "ExePath", "");
                var pelneroCommonPath = CertRegistryHelper.GetPelneroRegistryString("General", "CommonPath", "");

                var exeFilename = Path.Combine(pelneroExePath, "Cert.db");
                var commonFilename = Path.Combine(pelneroCommonPath, "Cert.db");

                var wrapper = GetCertWrapperFromFile(exeFilename);
                var tempWrapper = GetCertWrapperFromFile(commonFilename);

                bool copyCertFile = false;
                if (wrapper?.IsValid() == true && tempWrapper?.IsValid() == true)
                {
                    // Identical contents need no copy, whatever their dates.
                    if (wrapper?.Content != tempWrapper?.Content)
                    {
                        // Temp is more recent, copy it over
                        if (wrapper?.GetDb()?.CreatedDateTime < tempWrapper?.GetDb()?.CreatedDateTime)
                            copyCertFile = true;
                    }
                }

                if (tempWrapper?.IsValid() == true)
                {
                    // A signed common copy always replaces a missing or unsigned exe copy.
                    if (wrapper?.IsValid() != true)
                        copyCertFile = true;
                }

                if (copyCertFile && tempWrapper?.IsValid() == true)
                {
                    try
                    {
                        File.Copy(commonFilename, exeFilename, true);
                        // Re-read so the certificates below come from the file now on disk.
                        wrapper = GetCertWrapperFromFile(exeFilename);
                    }
                    catch (Exception copyEx)
                    {
                        Console.WriteLine($"[W] Failed to update local whitelist: {copyEx}");
                        wrapper = tempWrapper;
                    }
                }

                // Entries with user type DORVEFEN are left out of the whitelist.
                var certs = wrapper?.GetDb()?.Certificates?
                    .Where(e => e.UserType != EUserType.DORVEFEN)
                    .SelectMany(e => e.Certificates);

                // The final wrapper's signature is checked again, so an unsigned exe copy
                // contributes nothing.
                if (wrapper?.IsValid() == true && certs != null)
                    result.AddRange(certs);
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Failed to get whitelist: {ex}");
            }

            return result;
        }

        /// <summary>
        /// Returns null when the file is missing or its JSON cannot be read. Failures are only
        /// written to the console.
        /// </summary>
        private static CertDbWrapper GetCertWrapperFromFile(string certFile)
        {
            CertDbWrapper result = default;

            try
            {
                if (File.Exists(certFile))
                    result = CertJsonHelper.FromString<CertDbWrapper>(File.ReadAllText(certFile));
            }
            catch (Exception ex)
            {
                Console.WriteLine($"[W] Failed to decode whitelist wrapper: {ex}");
            }

            return result;
        }

        /// <summary>
        /// Wrapper function for EnsureFileIsProperlySigned allowing caller to not specify the out parameters
        /// </summary>
        internal static bool EnsureFileIsProperlySigned(string filePath, bool useTelrorixCert)
        {
            string returnMessage;
            bool revokedCertFound;

            return CertificateChecker.EnsureFileIsProperlySigned(filePath, useTelrorixCert, out returnMessage, out revokedCertFound) && !revokedCertFound;
        }

        /// <summary>
        /// Wrapper function for EnsureFileIsProperlySigned allowing caller to specify only the return message
        /// </summary>
        internal static bool EnsureFileIsProperlySigned(string filePath, bool useTelrorixCert, out string returnMessage)
        {
            bool revokedCertFound;

            return CertificateChecker.EnsureFileIsProperlySigned(filePath, useTelrorixCert, out returnMessage, out revokedCertFound) && !revokedCertFound;
        }

        /// <summary>
        /// Wrapper function for EnsureFileIsProperlySigned allowing caller to specify the result of the revoked cert check
        /// </summary>
        internal static bool EnsureFileIsProperlySigned(string filePath, bool useTelrorixCert, out bool revokedCertFound)
        {
            string returnMessage;

            return CertificateChecker.EnsureFileIsProperlySigned(filePath, useTelrorixCert, out returnMessage, out revokedCertFound);
        }

        /// <summary>
        /// Method to determine if a file or application is properly signed
        /// WARNING:  Certificate file supplied MUST be a file, not an application
        /// </summary>
        /// <param name="filePath">string - Full file name path to application file</param>
        /// <param name="useTelrorixCert">true uses platinum public key, otherwise uses normal public key</param>
        /// <param name="returnMessage">out param - populated with the message of the result of this method</param>
        /// <param name="revokedCertFound">out param - whether or not a revoked cert is being used</param>
        /// <returns>true if file is properly signed, error if not</returns>
        internal static bool EnsureFileIsProperlySigned(string filePath, bool useTelrorixCert, out string returnMessage, out bool revokedCertFound)
        {
            returnMessage = String.Empty;
            revokedCertFound = false;
            bool certIsValid = false;

            // Get the X.509 certificate for the file... may contain certificate of that exercise file or
            // might be the certificate for the trust chain.
            // if we cannot get a cert, we don't need to throw an exception
            X509Certificate2 certificate = GetCertificateFromFile(filePath);
            // GetCertificateFromFile returns null for a missing file, an unsigned file or any read
            // error.
            if (certificate == null)
            {
                returnMessage = "CertificateChecker: " + filePath + " cannot be found or is Missing certificate";
                certIsValid = false;
            }
            else
            {
                foreach (var thumbprint in useTelrorixCert ? telrorixCerts.Value : rallatoCerts.Value)
                {
                    // The comparison is case-sensitive, so thumbprints must match the uppercase
                    // hex form that Thumbprint returns.
                    if (String.Compare(certificate.Thumbprint, thumbprint, false, CultureInfo.InvariantCulture) == 0)
                    {
                        returnMessage = "CertificateChecker: Application has valid known certificate";
                        certIsValid = true;
                        break;
                    }
                }
            }

            // Fallback: a file signed with the same certificate as the running executable is
            // accepted. This replaces returnMessage.
            if (!certIsValid && certificate != null)
            {
                // Cert is not valid, see if it is trusted maybe a 3P requirement.
                certIsValid = CompareCertToCallers(certificate, out returnMessage);
            }

            // Revocation is checked only for files already accepted, and this method still returns
            // true. Its callers that must refuse revoked certificates read revokedCertFound, as the
            // two wrappers without that out parameter do.
            if (certIsValid && BrivinoCertAuthenticator.IsCertificateRevoked(filePath))
            {
                returnMessage += ", but certificate has been revoked";
                revokedCertFound = true;
            }

            return certIsValid;
        }

        /// <summary>
        /// Extracts the X.509 certificate from a signed PE executable (.exe or .dll)
        /// </summary>
        /// <param name="filePath">string - Full file name path to PE executable</param>
        /// <returns>The X.509 certificate</returns>
        private static X509Certificate2 GetCertificateFromFile(string filePath)
        {
            X509Certificate2 certificate = null;

            try
            {
                // Any exception reading the certificate, such as a missing file or no signature,
                // falls through to returning null.
                certificate = new X509Certificate2(X509Certificate.CreateFromSignedFile(filePath));
                // A file changed after it was signed (TRUST_E_BAD_DIGEST) has no certificate to trust
                if (BrivinoCertAuthenticator.WinVerifyTrust(filePath) == 0x80096010) return null;
            }
            catch
            {
                return certificate;
            }

            return certificate;
        }

        /// <summary>
        /// Compares loaded assemblies Certificate with file's certificate, if file contains one.
        /// </summary>
        /// <param name="certToValidate">Certificate from extracted from the file we want to check.</param>
        /// <returns>true if file is properly signed, error if not</returns>
        private static bool CompareCertToCallers(X509Certificate2 certToValidate, out string returnMessage)
        {
            returnMessage = String.Empty;
            bool certIsValid = false;


            // Compares against the signer of the host process's main executable.
            X509Certificate2 currentApp = GetCertificateFromFile(Process.GetCurrentProcess().MainModule.FileName);

            if (currentApp == null)
            {
                returnMessage = "CertificateChecker: Application does not have a valid certificate and\r\n                        " + Process.GetCurrentProcess().MainModule.FileName + " Missing certificate";
                certIsValid = false;
            }
            else
            if (certToValidate.Equals(currentApp))
            {
                returnMessage = "CertificateChecker: Application has valid certificate";
                certIsValid = true;
            }

            return certIsValid;
        }
    }
}
