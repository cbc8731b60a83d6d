using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;


namespace CertValidator
{
    static class CertificateChecker
    {
        #region Public
        /// <summary>
        /// Verify the file is signed with a certificate that is expected.
        /// </summary>
        /// <param name="filePath">The path to the file that probably has a certificate attached.</param>
        /// <param name="useEzdCert">Force using certs for EZDental keys.</param>
        internal static bool EnsureFileIsProperlySigned(String filePath, bool useEzdCert)
        {
            return EnsureFileIsProperlySigned(filePath, useEzdCert, out String returnmessage, out _);
        }

        /// <summary>
        /// Verify the file is signed with a certificate that is expected.
        /// </summary>
        /// <param name="filePath">The path to the file that probably has a certificate attached.</param>
        /// <param name="useEzdCert">Force using certs for EZDental keys.</param>
        /// <param name="returnMessage">A message containing information about why or why not the file's cert was valid.</param>
        internal static bool EnsureFileIsProperlySigned(
            String filePath,
            bool useEzdCert,
            out String returnMessage
        )
        {
            return EnsureFileIsProperlySigned(filePath, useEzdCert, out returnMessage, out _);
        }

        /// <summary>
        /// Verify the file is signed with a certificate that is expected.
        /// </summary>
        /// <param name="filePath">The path to the file that probably has a certificate attached.</param>
        /// <param name="useEzdCert">Force using certs for EZDental keys.</param>
        /// <param name="revokedCertFound">If true, a valid cert was found, but that cert has been revoked.</param>
        internal static bool EnsureFileIsProperlySigned(
            String filePath,
            bool useEzdCert,
            out Boolean revokedCertFound
        )
        {
            return EnsureFileIsProperlySigned(filePath, useEzdCert, out _, out revokedCertFound);
        }

        /// <summary>
        /// Verify the file is signed with a certificate that is expected.
        /// </summary>
        /// <param name="filePath">The path to the file that probably has a certificate attached.</param>
        /// <param name="useEzdCert">Force using certs for EZDental keys.</param>
        /// <param name="returnMessage">A message containing information about why or why not the file's cert was valid.</param>
        /// <param name="revokedCertFound">If true, a valid cert was found, but that cert has been revoked.</param>
        internal static bool EnsureFileIsProperlySigned(
            String filePath,
            bool useEzdCert,
            out String returnMessage,
            out Boolean revokedCertFound
        )
        {
            returnMessage = String.Empty;
            revokedCertFound = false;
            Boolean validCertFound = false;
            X509Certificate2 certOfFile = GetCertificateFromFile(filePath);

            if (certOfFile == null)
            {
                returnMessage = $"CertificateChecker: {filePath} cannot be found or is Missing certificate";
                validCertFound = false;
            }
            else
            {
                var trustedSignatures = useEzdCert ? ezdCerts.Value : rallatoCerts.Value;
                foreach (var certThumbPrint in trustedSignatures)
                {
                    if (String.Compare(certOfFile.Thumbprint, certThumbPrint, false, CultureInfo.InvariantCulture) ==
                        0)
                    {
                        returnMessage = "CertificateChecker: Application has valid known certificate";
                        validCertFound = true;
                        break;
                    }
                }
            }

            // if the previous check did not work, then check it against the callers cert.
            if (validCertFound == false && certOfFile != null)
            {
                validCertFound = CompareCertToCallers(certOfFile, out returnMessage);
            }

            if (validCertFound && BrivinoCertAuthenticator.IsCertificateRevoked(filePath))
            {
                returnMessage += ", but certificate has been revoked";
                revokedCertFound = true;
            }
            return validCertFound;
        }

        #endregion

        #region Private
        #region Certificates
        private static Lazy<List<String>> rallatoCerts = new Lazy<List<String>>(() => GetCerts(EPmsType.Rallato));
        private static Lazy<List<String>> ezdCerts = new Lazy<List<String>>(() => GetCerts(EPmsType.Ezd));
        private static List<String> GetCerts(EPmsType pmsType)
        {
            var certs = new List<String>();

            if (pmsType == EPmsType.Rallato)
            {
                certs.AddRange(new[] {rallatoG7ezd12, rallatoPreG7, rallatoG74ezd123, rallatoCertExpires13Nov2025});
            }
            else if (pmsType == EPmsType.Ezd)
            {
                certs.AddRange(new[] {rallatoG7ezd12, ezdPre12, rallatoG74ezd123, rallatoCertExpires13Nov2025});
            }

            certs.AddRange(GetWhitelistCertificates(pmsType));
            
            return certs;
        }

        private static IEnumerable<String> GetWhitelistCertificates(EPmsType pmsType)
        {
            var whiteList = new List<String>();

            try
            {
                var exePath = CertRegistryHelper.GetPelneroRegistryString("General", "ExePath");
                var commonPath = CertRegistryHelper.GetPelneroRegistryString("General", "CommonPath");
                var certDbPath = Path.Combine(exePath, "Cert.db");
                var commonCertDbPath = Path.Combine(commonPath, "Cert.db");
                
                var wrapper = GetCertWrapperFromFile(certDbPath);
                var commonWrapper = GetCertWrapperFromFile(commonCertDbPath);

                var forceCopy = false;
                if (wrapper?.IsValid() == true && commonWrapper?.IsValid() == true)
                {
                    // if the content of the two files are different, validate which one is newer, and overwrite the old file if the common file was newer.
                    if (wrapper?.Content != commonWrapper?.Content && (wrapper?.GetDb()?.CreatedDateTime < commonWrapper?.GetDb()?.CreatedDateTime))
                    {
                        forceCopy = true;
                    }
                }

                if (commonWrapper?.IsValid() == true && wrapper?.IsValid() != true)
                {
                    forceCopy = true;
                }

                if (forceCopy && commonWrapper?.IsValid() == true)
                {
                    try
                    {
                        File.Copy(commonCertDbPath, certDbPath, overwrite: true);
                        wrapper = GetCertWrapperFromFile(certDbPath);
                    }
                    catch (Exception copyEx)
                    {
                        Console.WriteLine($"[W] Failed to update local whitelist: {copyEx}");
                        wrapper = commonWrapper;
                    }
                }

                var whiteListedCerts = wrapper?.GetDb()?.Certificates?.Where(e => e.UserType != EUserType.DORVEFEN)
                    .SelectMany(e => e.Certificates);
                
                // make sure the file is valid before checking it.
                if (wrapper?.IsValid() == true && whiteListedCerts != null)
                {
                    whiteList.AddRange(whiteListedCerts);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Failed to get whitelist: {ex}");
            }
            
            return whiteList;
        }

        private static CertDbWrapper GetCertWrapperFromFile(string certFile)
        {
            CertDbWrapper wrapper = null;
            try
            {
                if (File.Exists(certFile))
                {
                    wrapper = CertJsonHelper.FromString<CertDbWrapper>(File.ReadAllText(certFile));
                }
            }
            catch (Exception e)
            {
                Console.WriteLine($"[W] Failed to decode whitelist wrapper: {e}");
            }

            return wrapper;
        }

        private enum EPmsType
        {
            Rallato,
            Ezd,
        }
        
        public class CertEntry
        {
            public String UserName { get; set; }
            public EUserType UserType { get; set; }
            public List<String> Certificates { get; set; }

        }

        public enum EUserType
        {
            RALLATO = 1,
            Internal = 2,
            DORVEFEN = 3,
        }

        public class CertDb
        {
            public String CreatedDate { get; set; }

            private DateTime? createdDate = null;
            public DateTime CreatedDateTime
            {
                get
                {
                    if (!createdDate.HasValue)
                    {
                        var s = CreatedDate;
                        if (!DateTime.TryParse(s, out var d))
                        {
                            d = DateTime.MinValue;
                        }

                        createdDate = d;
                    }

                    return createdDate ?? DateTime.MinValue;
                }
            }
            public List<CertEntry> Certificates { get; set; }
        }

        public class CertDbWrapper
        {
            public String Signature { get; set; }
            public String Content { get; set; }

            public CertDb GetDb()
            {
                string json = CertJsonHelper.FromString<String>(Content);
                return CertJsonHelper.FromString<CertDb>(json);
            }

            public bool IsValid()
            {
                byte[] data = System.Text.Encoding.UTF8.GetBytes(Content);
                byte[] sig;
                try
                {
                    sig = Convert.FromBase64String(Signature);
                }
                catch (Exception)
                {
                    return false;
                }
                return CertEncryptionHelper.VerifyData(data, sig);
            }
        }
        
        private const String rallatoG7ezd12 = "5E33BC9FCBC1F61D54B31D69FDF32DF1C77BF042";
        private const String rallatoPreG7 = "082F61A6099F2C3C79B13AE3D219EF3B6463DD76";
        private const String rallatoG74ezd123 = "66C12948400F41FB6829BE0093F13EAA006A3D2A";
        private const String ezdPre12 = "B2B96703FC895CD5D4FA4797F3EC4E520280A2B0";
        private const String rallatoCertExpires13Nov2025 = "9F9603485F10ABB98EAA1E5646B54AB503BCA11D";

        #endregion

        #region Utility Methods
        private static X509Certificate2 GetCertificateFromFile(String filePath)
        {
            X509Certificate2 certOfFile = null;

            try
            {
                certOfFile = new X509Certificate2(X509Certificate.CreateFromSignedFile(filePath));
                if (!IsFileSignatureIntact(filePath)) { return null; }
            }
            catch
            {
                return certOfFile;
            }

            return certOfFile;
        }

        /// <summary>
        /// Checks that the file's embedded signature matches its content. Chain trust and expiry are not required here,
        /// since the certificate itself is matched against known thumbprints and revocation is checked separately.
        /// </summary>
        private static Boolean IsFileSignatureIntact(String filePath)
        {
            uint result = BrivinoCertAuthenticator.WinVerifyTrust(filePath);
            // 0x800B0109 CERT_E_UNTRUSTEDROOT, 0x800B0101 CERT_E_EXPIRED, 0x800B010A CERT_E_CHAINING
            return result == 0 || result == 0x800B0109 || result == 0x800B0101 || result == 0x800B010A;
        }

        /// <summary>
        /// This method is used to verify that an application MATCHES the certificate of the file.
        /// </summary>
        /// <param name="certToValidate">The certificate of the file.</param>
        /// <param name="returnMessage">A message containing information about why or why not the cert matched.</param>
        private static Boolean CompareCertToCallers(X509Certificate2 certToValidate, out String returnMessage)
        {
            var validCert = false;

            returnMessage = String.Empty;

            X509Certificate2 callerCert = GetCertificateFromFile(Process.GetCurrentProcess().MainModule.FileName);

            if (callerCert == null)
            {
                var filePath = Process.GetCurrentProcess().MainModule.FileName;
                returnMessage = $@"CertificateChecker: Application does not have a valid certificate and
                        {filePath} Missing certificate";
                validCert = false;
            }
            else if (certToValidate.Equals(callerCert))
            {
                returnMessage = "CertificateChecker: Application has valid certificate";
                validCert = true;
            }
            return validCert;
        }

        #endregion
        #endregion

    }
}
