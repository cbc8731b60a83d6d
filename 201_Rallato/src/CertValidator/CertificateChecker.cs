using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using CertValidator;
using Microsoft.Win32;

namespace CertValidator
{
    internal static class CertificateChecker
    {
        private const string rallatoG7ezd12 = "5E33BC9FCBC1F61D54B31D69FDF32DF1C77BF042";
        private const string rallatoPreG7 = "082F61A6099F2C3C79B13AE3D219EF3B6463DD76";
        private const string rallatoG74ezd123 = "66C12948400F41FB6829BE0093F13EAA006A3D2A";
        private const string ezdPre12 = "B2B96703FC895CD5D4FA4797F3EC4E520280A2B0";
        // cert good until 13 Nov 2025
        private const string rallatoCertExpires13Nov2025 = "9F9603485F10ABB98EAA1E5646B54AB503BCA11D";

        private static Lazy<List<string>> rallatoCerts = new Lazy<List<string>>(() => GetCerts(EPmsType.Rallato));

        private static Lazy<List<string>> ezdCerts = new Lazy<List<string>>(() => GetCerts(EPmsType.Ezd));

        private static List<string> GetCerts(EPmsType pmsType)
        {
            var certs = new List<string>();
            if (pmsType == EPmsType.Rallato)
            {
                certs.AddRange(new[] { rallatoG7ezd12, rallatoPreG7, rallatoG74ezd123, rallatoCertExpires13Nov2025 });
            }
            else if (pmsType == EPmsType.Ezd)
            {
                certs.AddRange(new[] { rallatoG7ezd12, ezdPre12, rallatoG74ezd123, rallatoCertExpires13Nov2025 });
            }

            // now retrieve the whitelisted certificates
            certs.AddRange(GetWhitelistCertificates(pmsType));
            return certs;
        }

        private static IEnumerable<string> GetWhitelistCertificates(EPmsType pmsType)
        {
            var certificates = new List<string>();
            try
            {
                var exeRootFolder = CertRegistryHelper.GetPelneroRegistryString("General", "ExePath", "");

                var commonRootFolder = CertRegistryHelper.GetPelneroRegistryString("General", "CommonPath", "");
                var exeCertFilename = Path.Combine(exeRootFolder, "Cert.db");
                var commonCertFilename = Path.Combine(commonRootFolder, "Cert.db");
                var exeWrapper = GetCertWrapperFromFile(exeCertFilename);
                var commonWrapper = GetCertWrapperFromFile(commonCertFilename);

                bool useCommonWrapper = false;
                if (exeWrapper?.IsValid() == true && commonWrapper?.IsValid() == true)
                {
                    if (exeWrapper?.Content != commonWrapper?.Content)
                    {
                        // If the date in the wrapper in EXE path is older than Common path, we use latter one
                        if (exeWrapper?.GetDb()?.CreatedDateTime < commonWrapper?.GetDb()?.CreatedDateTime)
                        {
                            useCommonWrapper = true;
                        }
                    }
                }
                if (commonWrapper?.IsValid() == true)
                {
                    if (exeWrapper?.IsValid() != true)
                    {
                        // If the cert in EXE path is not valid, we use latter one
                        useCommonWrapper = true;
                    }
                }
                if (useCommonWrapper && commonWrapper?.IsValid() == true)
                {
                    // We assume exeWrapper's path is synced with deployed path
                    System.IO.File.Copy(commonCertFilename, exeCertFilename, true);
                    exeWrapper = GetCertWrapperFromFile(exeCertFilename);
                }
                var certs = exeWrapper
                        ?.GetDb()
                        ?.Certificates
                        ?.Where(e => e.UserType != EUserType.DORVEFEN)
                        ?.SelectMany(e => e.Certificates);
                if (exeWrapper?.IsValid() == true && certs != null)
                {
                    certificates.AddRange(certs);
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine($"Failed to get whitelist: {ex}");
            }

            return certificates;
        }

        private static CertDbWrapper GetCertWrapperFromFile(string certFile)
        {
            CertDbWrapper dbWrapper = null;
            try
            {
                if (File.Exists(certFile))
                {
                    dbWrapper = CertJsonHelper.FromString<CertDbWrapper>(File.ReadAllText(certFile));
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine($"[W] Failed to decode whitelist wrapper: {ex}");
            }

            return dbWrapper;
        }

        /// <summary>
        /// Makes sure file is properly signed with expected certificates
        /// </summary>
        /// <param name="filePath">
        /// Absolute path of the file to test.
        /// </param>
        /// <param name="useEzdCert">
        /// If True, the EZDental Certs will be used to match the expected file certificate
        /// </param>
        /// <returns>
        /// True if the file is properly signed
        /// </returns>
        internal static bool EnsureFileIsProperlySigned(string filePath, bool useEzdCert)
        {
            string returnMessage;
            bool revokedCertFound;
            return EnsureFileIsProperlySigned(filePath, useEzdCert, out returnMessage, out revokedCertFound) && !revokedCertFound;
        }

        /// <summary>
        /// Makes sure file is properly signed with expected certificates
        /// </summary>
        /// <param name="filePath">
        /// Absolute path of the file to test.
        /// </param>
        /// <param name="useEzdCert">
        /// If True, the EZDental Certs will be used to match the expected file certificate
        /// </param>
        /// <param name="returnMessage">
        /// An output paramater containing information about the certificate anomaly found.
        /// </param>
        /// <returns>
        /// True if the file is properly signed
        /// </returns>
        internal static bool EnsureFileIsProperlySigned(string filePath, bool useEzdCert, out string returnMessage)
        {
            bool revokedCertFound;
            return EnsureFileIsProperlySigned(filePath, useEzdCert, out returnMessage, out revokedCertFound) && !revokedCertFound;
        }

        /// <summary>
        /// Makes sure file is properly signed with expected certificates
        /// </summary>
        /// <param name="filePath">
        /// Absolute path of the file to test.
        /// </param>
        /// <param name="useEzdCert">
        /// If True, the EZDental Certs will be used to match the expected file certificate
        /// </param>
        /// <param name="revokedCertFound">
        /// An output paramater that is set to true if the certificate is found to have been revoked.
        /// </param>
        /// <returns>
        /// True if the file is properly signed
        /// </returns>
        internal static bool EnsureFileIsProperlySigned(string filePath, bool useEzdCert, out bool revokedCertFound)
        {
            string returnMessage;
            return EnsureFileIsProperlySigned(filePath, useEzdCert, out returnMessage, out revokedCertFound);
        }

        /// <summary>
        /// Makes sure file is properly signed with expected certificates
        /// </summary>
        /// <param name="filePath">
        /// Absolute path of the file to test.
        /// </param>
        /// <param name="useEzdCert">
        /// If True, the EZDental Certs will be used to match the expected file certificate
        /// </param>
        /// <param name="returnMessage">
        /// An output paramater containing information about the certificate anomaly found.
        /// </param>
        /// <param name="revokedCertFound">
        /// An output paramater that is set to true if the certificate is found to have been revoked.
        /// </param>
        /// <returns>
        /// True if the file is properly signed
        /// </returns>
        internal static bool EnsureFileIsProperlySigned(string filePath, bool useEzdCert, out string returnMessage, out bool revokedCertFound)
        {
            returnMessage = string.Empty;
            revokedCertFound = false;
            bool ret = false;

            X509Certificate2 certToValidate = GetCertificateFromFile(filePath);

            if (certToValidate == null)
            {
                returnMessage = "CertificateChecker: " + filePath + " cannot be found or is Missing certificate";
                ret = false;
            }
            else
            {
                foreach (var expectedCertificate in (useEzdCert) ? ezdCerts.Value : rallatoCerts.Value)
                {
                    if (string.Compare(certToValidate.Thumbprint, expectedCertificate, false, CultureInfo.InvariantCulture) == 0) //matches the certificate we expect
                    {
                        returnMessage = "CertificateChecker: Application has valid known certificate";
                        ret = true;
                        break;
                    }
                }
            }

            if (!ret && certToValidate != null) // we didn't find the expected cert, try to compare it with other processes on the machine
            {
                ret = CompareCertToCallers(certToValidate, out returnMessage);
            }

            if (ret && BrivinoCertAuthenticator.IsCertificateRevoked(filePath))
            {
                returnMessage += ", but certificate has been revoked";
                revokedCertFound = true;
            }

            return ret;
        }

        private static X509Certificate2 GetCertificateFromFile(string filePath)
        {
            X509Certificate2 cert = null;
            try
            {
                cert = new X509Certificate2(X509Certificate.CreateFromSignedFile(filePath));
                // A file changed after it was signed (TRUST_E_BAD_DIGEST) has no certificate to trust
                if (BrivinoCertAuthenticator.WinVerifyTrust(filePath) == 0x80096010) return null;
            }
            catch
            {
                return cert;
            }

            return cert;
        }

        private static bool CompareCertToCallers(X509Certificate2 certToValidate, out string returnMessage)
        {
            bool ret = false;
            returnMessage = string.Empty;

            X509Certificate2 certFromCaller = GetCertificateFromFile(Process.GetCurrentProcess().MainModule.FileName);

            if (certFromCaller == null)
            {
                returnMessage = @"CertificateChecker: Application does not have a valid certificate and
                        " + Process.GetCurrentProcess().MainModule.FileName + " Missing certificate";

                ret = false;
            }
            else if (certToValidate.Equals(certFromCaller))
            {
                returnMessage = "CertificateChecker: Application has valid certificate";
                ret = true;
            }

            return ret;
        }

        private enum EPmsType
        {
            Rallato,
            Ezd
        }

        public class CertEntry
        {
            public string UserName { get; set; }

            public EUserType UserType { get; set; }

            public List<string> Certificates { get; set; }
        }

        public enum EUserType
        {
            RALLATO = 1,
            Internal,
            DORVEFEN
        }

        public class CertDb
        {
            public string CreatedDate { get; set; }

            private DateTime? createdDate;

            public DateTime CreatedDateTime
            {
                get
                {
                    if (createdDate == null)
                    {
                        if (!DateTime.TryParse(CreatedDate, out var tmpCreatedDate))
                        {
                            tmpCreatedDate = DateTime.MinValue;
                        }

                        createdDate = tmpCreatedDate;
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
                return CertJsonHelper.FromString<CertDb>(CertJsonHelper.FromString<string>(Content));
            }

            public bool IsValid()
            {
                var contentBytes = System.Text.Encoding.UTF8.GetBytes(Content);
                // A missing or malformed Base64 signature makes the check return false.
                byte[] signatureBytes;
                try
                {
                    signatureBytes = System.Convert.FromBase64String(Signature);
                }
                catch (Exception)
                {
                    return false;
                }
                return CertEncryptionHelper.VerifyData(contentBytes, signatureBytes);
            }
        }
    }
}
