/*
 * Decides whether a signed file's certificate is acceptable. EnsureFileIsProperlySigned reads the
 * signer certificate with X509Certificate.CreateFromSignedFile and looks up its thumbprint in a
 * per-PMS-type list of built-in thumbprints plus a whitelist from a signed Cert.db file. If there
 * is no match, it accepts the certificate that signs the running process, and for an accepted
 * certificate it then asks BrivinoCertAuthenticator whether the file's certificate is revoked.
 * Each list is built once through a Lazy field, and building it may first copy the Cert.db in the
 * CommonPath folder over the one in the ExePath folder when that copy is newer or is the only one
 * that verifies. Whitelist entries of user type DORVEFEN are left out, and read or copy failures
 * are written to the console instead of thrown.
 */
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
        /// <summary>
        /// These are matched case-sensitively against X509Certificate2.Thumbprint, which is
        /// upper-case hex. Both PMS types share three of them; ezdPre12 is used only for Ezd, and
        /// rallatoPreG7 only for the other type.
        /// </summary>
        private const string rallatoG7ezd12 = "5E33BC9FCBC1F61D54B31D69FDF32DF1C77BF042";
        private const string rallatoPreG7 = "082F61A6099F2C3C79B13AE3D219EF3B6463DD76";
        private const string rallatoG74ezd123 = "66C12948400F41FB6829BE0093F13EAA006A3D2A";
        private const string ezdPre12 = "B2B96703FC895CD5D4FA4797F3EC4E520280A2B0";
        private const string rallatoCertExpires13Nov2025 = "9F9603485F10ABB98EAA1E5646B54AB503BCA11D";

        public enum EUserType{ RALLATO = 1, Internal = 2, DORVEFEN = 3 }
        private enum EPmsType { Rallato, Ezd}
        private static List<string> GetCerts(EPmsType pmsType)
        {
            List<string> certs = new List<string>();
            if (pmsType == EPmsType.Rallato)
            {
                certs.AddRange(new[] { rallatoG7ezd12, rallatoPreG7, rallatoG74ezd123,rallatoCertExpires13Nov2025, });
            }
            else if (pmsType == EPmsType.Ezd)
            {
                certs.AddRange(new[] { rallatoG7ezd12, ezdPre12, rallatoG74ezd123, rallatoCertExpires13Nov2025, });
            }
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
            public string CreatedDate { get; set; }
            /// <summary>
            /// Caches the parse of CreatedDate. A null or unparseable value becomes
            /// DateTime.MinValue and stays so, so such a db counts as older than any db whose date
            /// parsed.
            /// </summary>
            private DateTime? createdDate;

            public DateTime CreatedDateTime
            {
                get
                {
                    if (!createdDate.HasValue)
                    {
                        if (!DateTime.TryParse(CreatedDate, out var dt))
                        {
                            dt = DateTime.MinValue;
                        }
                        createdDate = dt;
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
            /// Content is decoded twice, first as a string and then that string as a CertDb, so the
            /// db is stored as an encoded string inside the wrapper; each call decodes it again.
            /// </summary>
            public CertDb GetDb() => CertJsonHelper.FromString<CertDb>(
                CertJsonHelper.FromString<string>(Content));

            public bool IsValid()
            {
                // The signature covers the UTF-8 bytes of Content exactly as stored, so any edit
                // to Content, even to whitespace, changes the bytes VerifyData checks.
                var byteContent = System.Text.Encoding.UTF8.GetBytes(Content);
                // A missing or malformed Base64 signature makes the check return false.
                byte[] byteSignature;
                try
                {
                    byteSignature = Convert.FromBase64String(Signature);
                }
                catch (Exception)
                {
                    return false;
                }

                return CertEncryptionHelper.VerifyData(byteContent, byteSignature);
            }
        }

        private static IEnumerable<string> GetWhitelistCertificates(EPmsType pmsType)
        {
            List<string> outList = new List<string>();
            try
            {
                // Missing registry values fall back to an empty string, and Path.Combine("",
                // "Cert.db") is just "Cert.db", which resolves against the current directory.
                var rallatoPath = CertRegistryHelper.GetPelneroRegistryString("General", "ExePath", "");
                var commonPath = CertRegistryHelper.GetPelneroRegistryString("General", "CommonPath", "");

                var rallatoCertDb = Path.Combine(rallatoPath, "Cert.db");
                var commonCertDb = Path.Combine(commonPath, "Cert.db");

                var rallatoDbWrapper = GetCertWrapperFromFile(rallatoCertDb);
                var commonDbWrapper = GetCertWrapperFromFile(commonCertDb);

                var shouldCopyOverRallatoWithCommon = false;

                // When both files verify but differ, the common copy wins only if its
                // CreatedDateTime is strictly later. Equal dates, or a null db on either side,
                // make the lifted comparison false, so nothing is copied.
                if (rallatoDbWrapper?.IsValid() == true && commonDbWrapper?.IsValid() == true)
                {
                    if(rallatoDbWrapper?.Content != commonDbWrapper?.Content)
                    {
                        if(rallatoDbWrapper?.GetDb()?.CreatedDateTime < commonDbWrapper?.GetDb()?.CreatedDateTime)
                            shouldCopyOverRallatoWithCommon = true;
                    }
                }

                // A common file that verifies also replaces an executable-path file that is
                // missing or fails to verify, whatever the dates.
                if (commonDbWrapper?.IsValid() == true)
                {
                    if (rallatoDbWrapper?.IsValid() != true)
                    {
                        shouldCopyOverRallatoWithCommon = true;
                    }
                }

                if (shouldCopyOverRallatoWithCommon && commonDbWrapper?.IsValid() == true)
                {
                    // Overwrites the executable-path Cert.db and then rereads it, so the checks
                    // below see the copied content. A failure here lands in the catch before
                    // anything is added, leaving the whitelist empty.
                    File.Copy(commonCertDb, rallatoCertDb, true);
                    rallatoDbWrapper = GetCertWrapperFromFile(rallatoCertDb);
                }

                var certificates = rallatoDbWrapper?.GetDb()?.Certificates
                    ?.Where(e => e.UserType != EUserType.DORVEFEN) //Currently we are not going to allow DORVEFEN certs to be whitelisted, as there is no ezd/pms check
                    .SelectMany(e=>e.Certificates);
                // Only a db that still verifies contributes. An exception while enumerating, such
                // as from an entry whose Certificates list is null, is caught below and leaves
                // outList with whatever was already added.
                if (rallatoDbWrapper?.IsValid() == true && certificates is not null)
                {
                    outList.AddRange(certificates);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine($"Failed to get whitelist: {e}");
            }

            return outList;
        }

        /// <summary>
        /// Returns null when the file does not exist or cannot be read or decoded; callers treat
        /// null as not valid through their ?. checks.
        /// </summary>
        private static CertDbWrapper GetCertWrapperFromFile(string certFile)
        {
            CertDbWrapper rallatoDbWrapper = null;
            try
            {
                if (File.Exists(certFile))
                {
                    rallatoDbWrapper = CertJsonHelper.FromString<CertDbWrapper>(File.ReadAllText(certFile));
                }
            }
            catch (Exception e)
            {
                Console.WriteLine($"[W] Failed to decode whitelist wrapper: {e}");
            }

            return rallatoDbWrapper;
        }

        /// <summary>
        /// Ensures that the calling assembly has been signed with a valid certificate
        /// </summary>
        /// <param name="filePath">The path to the file. If you want to check if the calling assembly has been signed
        /// then pass in Assembly.GetExecutingAssembly().Location</param>
        /// <param name="useEzdCert">Pass in true if the application should use the EZD valid certificates, otherwise pass false to
        /// use the certificates for Pelnero/Dental Desktop</param>
        internal static bool EnsureFileIsProperlySigned(string filePath, bool useEzdCert) => EnsureFileIsProperlySigned(filePath,useEzdCert, out _, out var revokedCertFound) && !revokedCertFound;
        internal static bool EnsureFileIsProperlySigned(string filePath, bool useEzdCert, out string returnMessage) => EnsureFileIsProperlySigned(filePath,useEzdCert, out returnMessage, out var revokedCertFound) && !revokedCertFound;
        /// <summary>
        /// Unlike the overloads above, this one returns true for a revoked but otherwise accepted
        /// certificate and reports the revocation only through revokedCertFound.
        /// </summary>
        internal static bool EnsureFileIsProperlySigned(string filePath, bool useEzdCert, out bool revokedCertFound) => EnsureFileIsProperlySigned(filePath,useEzdCert, out _, out revokedCertFound);
        /// <summary>
        /// The steps run in order: thumbprint match, then the same-signer fallback, then the
        /// revocation check for an accepted certificate only. returnMessage holds the last step's
        /// text; a listed but revoked certificate gives "...valid known certificate, but
        /// certificate has been revoked".
        /// </summary>
        internal static bool EnsureFileIsProperlySigned(string filePath, bool useEzdCert, out string returnMessage, out bool revokedCertFound)
        {
            returnMessage = string.Empty;
            revokedCertFound = false;
            bool certIsValid = false;

            var certToValidate = GetCertificateFromFile(filePath);

            if (certToValidate == null)
            {
                returnMessage = "CertificateChecker: " + filePath + " cannot be found or is Missing certificate";
                certIsValid = false;
                //Don't bother checking revokedCert cause process won't run anyway
            }
            else
            {
                // The first read of Value builds the list once per process, reading the registry
                // and Cert.db and possibly copying a file; later changes to Cert.db are not seen
                // until the process restarts.
                var validCerts = useEzdCert ? ezdCerts.Value : rallatoCerts.Value;

                foreach (string validCert in validCerts)
                {
                    if (string.Compare(certToValidate.Thumbprint, validCert, false, CultureInfo.InvariantCulture) == 0)
                    {
                        returnMessage = "CertificateChecker: Application has valid known certificate";
                        certIsValid = true;
                        break;
                    }
                }
            }

            if (!certIsValid && certToValidate is not null)
            {
                // This call replaces returnMessage. When the host's certificate exists but
                // differs, the message ends up empty and the result is false.
                certIsValid = CompareCertToCallers(certToValidate, out returnMessage);
            }
            if (certIsValid && BrivinoCertAuthenticator.IsCertificateRevoked(filePath))
            {
                returnMessage += ", but certificate has been revoked";
                revokedCertFound = true;
            }

            return certIsValid;
        }

        static Lazy<List<string>> rallatoCerts = new Lazy<List<string>>(() => GetCerts(EPmsType.Rallato));
        static Lazy<List<string>> ezdCerts = new Lazy<List<string>>(() => GetCerts(EPmsType.Ezd));

        private static X509Certificate2 GetCertificateFromFile(string filePath)
        {
            X509Certificate2 certToValidate = null;

            try
            {
                // CreateFromSignedFile throws for a missing or unsigned file, and the catch turns
                // that into null.
                certToValidate = new X509Certificate2(X509Certificate.CreateFromSignedFile(filePath));
                // A file changed after it was signed (TRUST_E_BAD_DIGEST) has no certificate to trust
                if (BrivinoCertAuthenticator.WinVerifyTrust(filePath) == 0x80096010) return null;
            }
            catch
            {
                return certToValidate;
            }

            return certToValidate;
        }

        private static bool CompareCertToCallers(X509Certificate2 certToValidate, out string returnMessage)
        {
            bool certIsValid = false;
            returnMessage = string.Empty;

            // The host is the running process's main module, so a file signed with the same
            // certificate as the host is accepted without being listed.
            var callerFile = Process.GetCurrentProcess().MainModule.FileName;
            X509Certificate2 callerCert = GetCertificateFromFile(callerFile);

            if (callerCert == null)
            {
                returnMessage = @"CertificateChecker: Application does not have a valid certificate and
                        " + Process.GetCurrentProcess().MainModule.FileName + " Missing certificate";
                certIsValid = false;
            }
            //Check if the certs match and consider it valid
            else if (certToValidate.Equals(callerCert))
            {
                // X509Certificate.Equals, used above, compares issuer name and serial number
                // rather than the thumbprint.
                returnMessage = "CertificateChecker: Application has valid certificate";
                certIsValid = true;
            }

            return certIsValid;
        }        
    }
}
