using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;

namespace CertValidator
{
    /// <summary>
    /// Accepts a file only if its Authenticode signer thumbprint is on a built-in or signed
    /// allow-list, or equals this process's signer, and flags it when WinVerifyTrust does not
    /// succeed.
    /// </summary>
    internal static class CertificateChecker
    {

      

        #region cert defines
        private const string rallatoG7ezd12 = "5E33BC9FCBC1F61D54B31D69FDF32DF1C77BF042";//our Main certificate
        private const string rallatoPreG7 = "082F61A6099F2C3C79B13AE3D219EF3B6463DD76"; //pre g7
        private const string rallatoG74ezd123 = "66C12948400F41FB6829BE0093F13EAA006A3D2A"; //g7.4-ezd12-3
        //EZD certificate set
        private const string ezdPre12 = "B2B96703FC895CD5D4FA4797F3EC4E520280A2B0"; // pre-ezd 12
        
        private const string rallatoCertExpires13Nov2025 = "9F9603485F10ABB98EAA1E5646B54AB503BCA11D";

        #endregion

        // Lazy so we don't instantiate unless/until we need it
        static readonly Lazy<List<string>> rallatoCerts = new Lazy<List<string>>(()=>GetCerts(EPmsType.Rallato));
        /// <summary>
        /// Each list is built once per process, so whitelist file changes made after first use are
        /// not seen until restart.
        /// </summary>
        static readonly Lazy<List<string>> ezdCerts = new Lazy<List<string>>(() => GetCerts(EPmsType.Ezd));

        static private List<string> GetCerts(EPmsType pmsType)
        {
            var builtInCerts = new List<string>();

            if (pmsType == EPmsType.Rallato)
            {
                // only allow this certificate for us
                // add last as our default certificate
                builtInCerts.AddRange(new[] { rallatoG7ezd12, rallatoPreG7, rallatoG74ezd123, rallatoCertExpires13Nov2025});
            }
            else if (pmsType == EPmsType.Ezd)
            {
                // EZD version need to also trust this certificate
                builtInCerts.AddRange(new[] { rallatoG7ezd12, ezdPre12, rallatoG74ezd123, rallatoCertExpires13Nov2025 });
            }

            // Whitelist entries are appended after the built-in ones. Duplicates are harmless
            // because matching stops at the first hit.
            builtInCerts.AddRange(GetWhitelistCertificates(pmsType));

            return builtInCerts;
        }

        static private IEnumerable<string> GetWhitelistCertificates(EPmsType pmsType)
        {
            var whitelistCertificates = new List<string>();

            try
            {
                var exePath = CertRegistryHelper.GetPelneroRegistryString("General","ExePath");
                var commonPath =
                    CertRegistryHelper.GetPelneroRegistryString("General",
                        "CommonPath");
                // The same file name is looked up in both the ExePath and CommonPath registry
                // folders. An empty or missing registry value yields a relative path.
                var exeCertFile = Path.Combine(exePath, "Cert.db");
                var freeDiskCertFile = Path.Combine(commonPath, "Cert.db");

                var exeCertFileWrapper = GetCertWrapperFromFile(exeCertFile);
                var freeDiskCertFileWrapper = GetCertWrapperFromFile(freeDiskCertFile);


                //In case we did not find the certificate file in the whitelist folder
                //but we had found one in the free disk folder lets override
                //or in the case that we found both lets check what is the latest
                bool mustOverRideCertWithFreeDiskFile = false;

                //allready have cert files on both folders the free space and whitelist
                if (exeCertFileWrapper?.IsValid() == true && freeDiskCertFileWrapper?.IsValid() == true)
                {
                    //The cert files are not the same
                    if (exeCertFileWrapper?.Content != freeDiskCertFileWrapper?.Content)
                    {
                        //the free disk one is newer than the exe one, syncronize them
                        if (exeCertFileWrapper?.GetDb()?.CreatedDateTime < freeDiskCertFileWrapper?.GetDb()?.CreatedDateTime)
                        {
                            mustOverRideCertWithFreeDiskFile = true;
                        }
                    }
                }

                //only have a cert file in the free disk folder but not in the whitelist
                if (freeDiskCertFileWrapper?.IsValid() == true)
                {
                    // A valid common copy also replaces a missing or badly signed exe-folder copy.
                    if (exeCertFileWrapper?.IsValid() != true)
                    {
                        mustOverRideCertWithFreeDiskFile = true;
                    }
                }

                // The copy is only made from a file whose signature verified, and the result is
                // re-read so the later checks apply to what is now on disk.
                if (mustOverRideCertWithFreeDiskFile && freeDiskCertFileWrapper?.IsValid() == true)
                {
                    // File exists and has Valid signature. So go ahead and copy the file to the exe path
                    File.Copy(freeDiskCertFile, exeCertFile,true);

                    exeCertFileWrapper = GetCertWrapperFromFile(exeCertFile);
                }

                //here we will have the exe path cert file as the valid and latest
                var whiteListCerts = exeCertFileWrapper?.GetDb()?.Certificates?.Where(e => e.UserType != EUserType.DORVEFEN)?.SelectMany(e => e.Certificates);

                if (exeCertFileWrapper?.IsValid() == true && whiteListCerts != null)
                {
                    whitelistCertificates.AddRange(whiteListCerts);
                }
            }
            catch (Exception e)
            {
                // just swallow exceptions and continue with the built in certificates
                Console.WriteLine($"Failed to get whitelist: {e}");
            }

            return whitelistCertificates;
        }

        private static CertDbWrapper GetCertWrapperFromFile(string certFile)
        {
            CertDbWrapper exeCertFileWrapper = null;
            try
            {
                if (File.Exists(certFile))
                {

                    // A file that fails to parse gives null, which every caller treats the same as
                    // a missing file.
                    exeCertFileWrapper = CertJsonHelper.FromString<CertDbWrapper>(File.ReadAllText(certFile));
                }
            }
            catch (Exception e)
            {
                Console.WriteLine($"[W] Failed to decode whitelist wrapper: {e}");
                // keep going
            }

            return exeCertFileWrapper;
        }

        #region public methods

        internal static bool EnsureFileIsProperlySigned(string filePath, bool useEzdCert)
        {
            return EnsureFileIsProperlySigned(filePath, useEzdCert, out _);
        }

        internal static bool EnsureFileIsProperlySigned(string filePath, bool useEzdCert, out string returnMessage)
        {
            return EnsureFileIsProperlySigned(filePath, useEzdCert, out returnMessage, out _);
        }

        internal static bool EnsureFileIsProperlySigned(string filePath, bool useEzdCert, out bool revokedCertFound)
        {
            return EnsureFileIsProperlySigned(filePath, useEzdCert, out _, out revokedCertFound);
        }


        /// <summary>
        /// Returns true for a known signer even if it is revoked. Callers that need to reject
        /// revoked signers must read revokedCertFound as well.
        /// </summary>
        internal static bool EnsureFileIsProperlySigned(string filePath, bool useEzdCert, out string returnMessage, out bool revokedCertFound)
        {
            returnMessage = string.Empty;
            revokedCertFound = false;
            bool retVal = false;
            var fileCert = GetCertificateFromFile(filePath);
            if (fileCert == null)
            {
                returnMessage = "CertificateChecker: " + filePath + " cannot be found or is Missing certificate";

                return false;
            }

            var buildInCerts = new List<string>();
            buildInCerts.AddRange(useEzdCert ? ezdCerts.Value : rallatoCerts.Value);

            foreach (var cert in buildInCerts)
            {
                // The comparison is case-sensitive, so allow-list thumbprints must be upper-case
                // hex like the built-in ones.
                if (string.Compare(fileCert.Thumbprint, cert, false, CultureInfo.InvariantCulture) == 0)
                {
                    returnMessage = "CertificateChecker: Application has valid known certificate";

                    retVal = true;
                    break;
                }
            }

            if (retVal == false && fileCert != null)
            {
                // ok, try the check with our certificates as a caller
                retVal = CompareCertToCallers(fileCert, out returnMessage);
 
            }

            // If we have a valid certificate check whether it has been revoked.
            if (retVal && BrivinoCertAuthenticator.IsCertificateRevoked(filePath))
            {
                returnMessage += ", but certificate has been revoked";
                revokedCertFound = true;
            }
            return retVal;
        }

        #endregion public methods

        #region private methods

        static private X509Certificate2 GetCertificateFromFile(string filePath)
        {
            X509Certificate2 ret = null;
            try
            {
                // CreateFromSignedFile throws for unsigned or unreadable files, and that is mapped
                // to null.
                ret = new X509Certificate2(X509Certificate.CreateFromSignedFile(filePath));
            }
            catch
            {
                return ret;
            }
            return ret;
        }

        /// <summary>
        /// true if the applications Certificate matches the certificate of the running process
        /// </summary>
        /// <param name="certToValidate"></param>
        /// <param name="returnMessage"></param>
        /// <returns></returns>
        static private bool CompareCertToCallers(X509Certificate2 certToValidate, out string returnMessage)
        {
            bool retVal = false;
            returnMessage = string.Empty;
            var processCert = GetCertificateFromFile(Process.GetCurrentProcess().MainModule.FileName);

            if (processCert == null)
            {
                returnMessage = $"CertificateChecker: Application does not have a valid certificate and\r\n                        {Process.GetCurrentProcess().MainModule.FileName} Missing certificate";

            }
            else if (certToValidate.Equals(processCert))
            {
                returnMessage = "CertificateChecker: Application has valid certificate";

                retVal = true;
            }
            return retVal;
        }

        #endregion private methods

        private enum EPmsType
        {
            Rallato,
            Ezd
        }

        #region classes

        public class CertEntry
        {
            public string UserName { get; set; }
            public EUserType UserType { get; set; }
            public List<string> Certificates { get; set; }
        }
        public class CertDb
        {
            public string CreatedDate { get; set; }

            private DateTime? createdDate = null;

            // use CreatedDateTime instead of CreatedDate string
            public DateTime CreatedDateTime
            {
                get
                {
                    if (!createdDate.HasValue)
                    {
                        // Parsed with the current culture, so the same date string can read
                        // differently on machines with other regional settings.
                        if (!DateTime.TryParse(CreatedDate, out var date))
                        {
                            date = DateTime.MinValue;
                        }

                        createdDate = date;
                    }

                    return createdDate != null ? createdDate.Value : DateTime.MinValue;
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
                // Content is itself a JSON string literal that holds the database JSON, hence the
                // double decode.
                return CertJsonHelper.FromString<CertDb>(
                    CertJsonHelper.FromString<string>(this.Content));
            }

            /// <summary>
            /// The signature covers the UTF-8 bytes of Content exactly as stored. A null or
            /// non-Base64 Signature throws instead of returning false.
            /// </summary>
            public bool IsValid()
            {
                var data = System.Text.Encoding.UTF8.GetBytes(this.Content);
                var sig = Convert.FromBase64String(this.Signature);

                return CertEncryptionHelper.VerifyData(data, sig);
            }
        }

        public enum EUserType
        {
            RALLATO = 1,
            Internal = 2,
            DORVEFEN = 3
        }


        #endregion
    }
}
