using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Web.Script.Serialization;
using System.ServiceModel;
using System.ServiceProcess;


namespace CertValidator
{
    /// <summary>Used for validating the cert file or application</summary>
    internal static class CertificateChecker
    {
        #region Definition Classes
        public class CertEntry
        {
            public string UserName { get; set; }
            public EUserType UserType { get; set; }
            public List<string> Certificates { get; set; }
        }

        /// <summary>
        /// JSON payload of the whitelist; the date stays a string so that a date that fails to
        /// parse cannot break deserialization.
        /// </summary>
        public class CertDb
        {
            public string CreatedDate { get; set; }

            private DateTime? createdDate;

            public DateTime CreatedDateTime
            {
                get
                {
                    // The parse runs once and is cached; an unparseable or missing date becomes
                    // MinValue, so such a database loses every newer-than comparison.
                    if (!createdDate.HasValue)
                    {
                        DateTime parsedDate;
                        if (!DateTime.TryParse(CreatedDate, out parsedDate))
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

        public class CertDbWrapper
        {
            public string Signature { get; set; }
            public string Content { get; set; }

            /// <summary>
            /// Content holds a JSON string that itself contains JSON, so it is deserialized twice:
            /// first to a string, then to CertDb.
            /// </summary>
            public CertDb GetDb() { return CertJsonHelper.FromString<CertDb>(CertJsonHelper.FromString<string>(Content)); }

            /// <summary>Verify signature matches the content</summary>
            public bool IsValid()
            {
                // The signature covers the UTF-8 bytes of Content exactly as stored, before any
                // JSON decoding.
                byte[] data = Encoding.UTF8.GetBytes(Content);
                // A missing or malformed Base64 signature makes the check return false.
                byte[] signature;
                try
                {
                    signature = Convert.FromBase64String(Signature);
                }
                catch (Exception)
                {
                    return false;
                }

                return CertEncryptionHelper.VerifyData(data, signature);
            }
        }

        public enum EUserType
        {
            RALLATO = 1,
            Internal,
            DORVEFEN
        }
        #endregion Definition Classes

        #region Certiciates
        /// <summary>
        /// Lists are built on first use, which reads the registry and may copy Cert.db; later
        /// changes to the files are not seen until the process restarts.
        /// </summary>
        private static Lazy<List<string>> rallatoCerts = new Lazy<List<string>>(() => GetCerts(EPmsType.Rallato));
        private static Lazy<List<string>> ezdCerts = new Lazy<List<string>>(() => GetCerts(EPmsType.Ezd));

        #region Constants
        private enum EPmsType
        {
            Rallato,
            Ezd
        }

        /// <summary>
        /// SHA-1 thumbprints in hexadecimal; the comparison below is case-sensitive, so they must
        /// stay uppercase like X509Certificate2.Thumbprint.
        /// </summary>
        private const string rallatoG7ezd12 = "5E33BC9FCBC1F61D54B31D69FDF32DF1C77BF042";
        private const string rallatoPreG7 = "082F61A6099F2C3C79B13AE3D219EF3B6463DD76";
        private const string rallatoG74ezd123 = "66C12948400F41FB6829BE0093F13EAA006A3D2A";
        private const string ezdPre12 = "B2B96703FC895CD5D4FA4797F3EC4E520280A2B0";
        private const string rallatoCertExpires13Nov2025 = "9F9603485F10ABB98EAA1E5646B54AB503BCA11D";
        #endregion Constants

        #region Class logic
        private static List<string> GetCerts(EPmsType pmsType)
        {
            List<string> resultCerts = new List<string>();

            // Both product lists share three built-in thumbprints and differ in one; the whitelist
            // from Cert.db is then appended.
            if (pmsType == EPmsType.Rallato)
            {
                resultCerts.AddRange(new[] { rallatoG7ezd12, rallatoPreG7, rallatoG74ezd123, rallatoCertExpires13Nov2025 });
            }
            else if (pmsType == EPmsType.Ezd)
            {
                resultCerts.AddRange(new[] { rallatoG7ezd12, ezdPre12, rallatoG74ezd123, rallatoCertExpires13Nov2025 });
            }

            resultCerts.AddRange(GetWhitelistCertificates(pmsType));

            return resultCerts;
        }

        /// <summary>
        /// Reconciles the Cert.db beside the executable with the one in the common folder, then
        /// returns the thumbprints from the executable copy (the common copy if the copy fails).
        /// Returns an empty list on any other failure.
        /// </summary>
        private static IEnumerable<string> GetWhitelistCertificates(EPmsType pmsType)
        {
            List<string> outList = new List<string>();
            try
            {
                string exeDir = CertRegistryHelper.GetPelneroRegistryString("General", "ExePath");
                string commonDir = CertRegistryHelper.GetPelneroRegistryString("General", "CommonPath");

                string exeCertFile = Path.Combine(exeDir, "Cert.db");
                string commonCertFile = Path.Combine(commonDir, "Cert.db");

                var exeCertDb = GetCertWrapperFromFile(exeCertFile);
                var commonCertWrapper = GetCertWrapperFromFile(commonCertFile);

                bool overwriteExe = false;
                // When both copies are valid but differ, the common copy wins only if its created
                // date is strictly later.
                if (exeCertDb?.IsValid() == true && commonCertWrapper?.IsValid() == true)
                {
                    if (exeCertDb?.Content != commonCertWrapper?.Content)
                    {
                        if (exeCertDb?.GetDb()?.CreatedDateTime < commonCertWrapper?.GetDb()?.CreatedDateTime)
                        {
                            overwriteExe = true;
                        }
                    }
                }

                // A valid common copy also replaces an executable copy that is missing or fails
                // signature checking.
                if (commonCertWrapper?.IsValid() == true)
                {
                    if (exeCertDb?.IsValid() != true)
                    {
                        overwriteExe = true;
                    }
                }

                if (overwriteExe && commonCertWrapper?.IsValid() == true)
                {
                    try
                    {
                        // Re-read after the copy so the list below comes from the file now on disk.
                        File.Copy(commonCertFile, exeCertFile, true);
                        exeCertDb = GetCertWrapperFromFile(exeCertFile);
                    }
                    catch (Exception copyEx)
                    {
                        Console.WriteLine($"[W] Failed to update local whitelist: {copyEx}");
                        exeCertDb = commonCertWrapper;
                    }
                }

                // Entries for DORVEFEN users are excluded from the whitelist.
                var whitelistCerts = exeCertDb?.GetDb()?.Certificates?.Where(e => e.UserType != EUserType.DORVEFEN)?.SelectMany(e => e.Certificates);

                // Thumbprints are used only when the executable copy passes its signature check.
                if (exeCertDb?.IsValid() == true && whitelistCerts != null)
                {
                    outList.AddRange(whitelistCerts);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Failed to get whitelist: {ex}");
            }

            return outList;
        }

        private static CertDbWrapper GetCertWrapperFromFile(string certFile)
        {
            CertDbWrapper certWrapper = null;
            try
            {
                if (File.Exists(certFile))
                {
                    var fileContent = File.ReadAllText(certFile);
                    certWrapper = CertJsonHelper.FromString<CertDbWrapper>(fileContent);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine($"[W] Failed to decode whitelist wrapper: {ex}");
            }

            return certWrapper;
        }

        /// <summary>Checks the file certificate and compares it to all known Pelnero and EZDent5 certificates</summary>
        /// <param name="filePath">The path to the file to check</param>
        /// <param name="useEzdCert">
        /// If True it will compare the certificate to the list of known
        /// Pelnero and EZDent5 certificates. If False it will compare the
        /// certificate to all known Pelnero certificates
        /// </param>
        /// <returns>
        /// True
        ///     If certificate exists in known list or certificate matches the
        ///     certificate that signed the calling application
        /// False
        ///     Certificate does not exist in known list, does not match the
        ///     certificate that signed the calling application or there is not
        ///     a certificate
        /// </returns>
        internal static bool EnsureFileIsProperlySigned(string filePath, bool useEzdCert)
        {
            string returnMessage;
            bool revokedCertFound;
            return EnsureFileIsProperlySigned(filePath, useEzdCert, out returnMessage, out revokedCertFound) && !revokedCertFound;
        }

        /// <summary>Checks the file certificate and compares it to all known Pelnero and EZDent5 certificates</summary>
        /// <param name="filePath">The path to the file to check</param>
        /// <param name="useEzdCert">
        /// If True it will compare the certificate to the list of known
        /// Pelnero and EZDent5 certificates. If False it will compare the
        /// certificate to all known Pelnero certificates
        /// </param>
        /// <param name="returnMessage">
        /// An out string which will contain any error, warning or information
        /// messages returned from this call.
        /// </param>
        /// <returns>
        /// True
        ///     If certificate exists in known list or certificate matches the
        ///     certificate that signed the calling application
        /// False
        ///     Certificate does not exist in known list, does not match the
        ///     certificate that signed the calling application or there is not
        ///     a certificate
        /// </returns>
        internal static bool EnsureFileIsProperlySigned(string filePath, bool useEzdCert, out string returnMessage)
        {
            bool revokedCertFound;
            return EnsureFileIsProperlySigned(filePath, useEzdCert, out returnMessage, out revokedCertFound) && !revokedCertFound;
        }

        /// <summary>Checks the file certificate and compares it to all known Pelnero and EZDent5 certificates</summary>
        /// <param name="filePath">The path to the file to check</param>
        /// <param name="useEzdCert">
        /// If True it will compare the certificate to the list of known
        /// Pelnero and EZDent5 certificates. If False it will compare the
        /// certificate to all known Pelnero certificates
        /// </param>
        /// <param name="revokedCertFound">
        /// An out bool indicating if the certificate was determined to be
        /// revoked.
        /// </param>
        /// <returns>
        /// True
        ///     If certificate exists in known list or certificate matches the
        ///     certificate that signed the calling application
        /// False
        ///     Certificate does not exist in known list, does not match the
        ///     certificate that signed the calling application or there is not
        ///     a certificate
        /// </returns>
        internal static bool EnsureFileIsProperlySigned(string filePath, bool useEzdCert, out bool revokedCertFound)
        {
            string returnMessage;
            return EnsureFileIsProperlySigned(filePath, useEzdCert, out returnMessage, out revokedCertFound);
        }

        /// <summary>Checks the file certificate and compares it to all known Pelnero and EZDent5 certificates</summary>
        /// <param name="filePath">The path to the file to check</param>
        /// <param name="useEzdCert">
        /// If True it will compare the certificate to the list of known
        /// Pelnero and EZDent5 certificates. If False it will compare the
        /// certificate to all known Pelnero certificates
        /// </param>
        /// <param name="returnMessage">
        /// An out string which will contain any error, warning or information
        /// messages returned from this call.
        /// </param>
        /// <param name="revokedCertFound">
        /// An out bool indicating if the certificate was determined to be
        /// revoked.
        /// </param>
        /// <returns>
        /// True
        ///     If certificate exists in known list or certificate matches the
        ///     certificate that signed the calling application
        /// False
        ///     Certificate does not exist in known list, does not match the
        ///     certificate that signed the calling application or there is not
        ///     a certificate
        /// </returns>
        internal static bool EnsureFileIsProperlySigned(string filePath, bool useEzdCert, out string returnMessage, out bool revokedCertFound)
        {
            //the out message values need initialized
            returnMessage = string.Empty;
            revokedCertFound = false;

            //init
            bool fileIsProperlySigned = false; //Should fail by default

            // Null means the file is missing or has no Authenticode signature.
            X509Certificate2 certToValidate = GetCertificateFromFile(filePath);

            //Deny files that do not have a certificate
            if (certToValidate == null)
            {
                returnMessage = "CertificateChecker: " + filePath + " cannot be found or is Missing certificate";
                fileIsProperlySigned = false;
            }
            else
            {
                //Compare the files certificate to known certificates
                foreach (string thumbprint in useEzdCert ? ezdCerts.Value : rallatoCerts.Value)
                {
                    if (string.Compare(certToValidate.Thumbprint, thumbprint, false, System.Globalization.CultureInfo.InvariantCulture) == 0)
                    {
                        returnMessage = "CertificateChecker: Application has valid known certificate";
                        fileIsProperlySigned = true;
                        break;
                    }
                }
            }

            //The known certificates did not match so compare the files
            //certificate to that of the caller.
            if (!fileIsProperlySigned && certToValidate != null)
            {
                // Fallback: accept a file signed with the same certificate as the running process.
                // This overwrites the earlier message.
                fileIsProperlySigned = CompareCertToCallers(certToValidate, out returnMessage);
            }

            // see if the certificate on the calling file has been revoked
            if (fileIsProperlySigned && BrivinoCertAuthenticator.IsCertificateRevoked(filePath))
            {
                returnMessage += ", but certificate has been revoked";
                revokedCertFound = true;
            }

            return fileIsProperlySigned;
        }
        #endregion Class logic

        #region Helpers
        /// <summary>Attempts to extract the certificate, if any, from the passed file</summary>
        /// <param name="fileToCheck">The file path and name to check</param>
        /// <returns>
        /// The certificate if found, if no certificate is found or an error
        /// occures null is returned
        /// </returns>
        private static X509Certificate2 GetCertificateFromFile(string fileToCheck)
        {
            X509Certificate2 certificate = null;

            try
            {
                //Create a certificate object from the files first certificate
                certificate = new X509Certificate2(X509Certificate.CreateFromSignedFile(fileToCheck));
                //A file changed after it was signed (TRUST_E_BAD_DIGEST) has no certificate to trust
                if (BrivinoCertAuthenticator.WinVerifyTrust(fileToCheck) == 0x80096010) return null;
            }
            catch
            {
                //When file has not certificate or file does not exist a 
                //CryptographicException is thrown.  For the purpose of the function
                //just return null
                return certificate;
            }

            return certificate;
        }

        /// <summary>Compares the certificate of calling application to the specified certificate</summary>
        /// <param name="certToValidate">The certificate to compare to the calling process</param>
        /// <param name="returnMessage">
        /// An out string which will contain any error, warning or information
        /// messages returned from this call.
        /// </param>
        private static bool CompareCertToCallers(X509Certificate2 certToValidate, out string returnMessage)
        {
            bool certMatches = false;
            returnMessage = string.Empty;

            // The certificate of the running executable is compared, not that of a remote WCF
            // caller.
            X509Certificate2 callingApplicationCert = GetCertificateFromFile(Process.GetCurrentProcess().MainModule.FileName);

            //This class does not have a certificate so return fail
            if (callingApplicationCert == null)
            {
                returnMessage = @"CertificateChecker: Application does not have a valid certificate and
                        " + Process.GetCurrentProcess().MainModule.FileName + " Missing certificate";
                certMatches = false;
            }
            else if (certToValidate.Equals(callingApplicationCert))
            {
                returnMessage = "CertificateChecker: Application has valid certificate";
                certMatches = true;
            }

            return certMatches;
        }

        #endregion Helpers
        #endregion Certiciates
    }
}
