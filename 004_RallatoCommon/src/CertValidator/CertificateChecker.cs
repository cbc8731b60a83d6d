using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace CertValidator
{
    /// <summary>
    /// Decides whether a file's Authenticode signer certificate is acceptable. A file passes if its
    /// thumbprint is in the built-in list for the chosen product or in the allow list from a signed
    /// Cert.db. Failing that, it passes if its certificate equals the running program's own.
    /// Accepted certificates are then checked for revocation, which is reported separately from the
    /// result. Each product's list, including Cert.db entries, is built lazily once per process, so
    /// Cert.db changes after the first check are not seen until restart.
    /// </summary>
    internal static class CertificateChecker
    {
        #region Initialization

        /// <summary>
        /// These are compared with case-sensitive matching against X509Certificate2.Thumbprint,
        /// which is upper-case hex, so entries must stay upper-case.
        /// </summary>
        private const string ProdRallatoCertificate = "5E33BC9FCBC1F61D54B31D69FDF32DF1C77BF042";
        private const string PreG7RallatoCertificate = "082F61A6099F2C3C79B13AE3D219EF3B6463DD76";
        private const string G7RallatoCertificate = "66C12948400F41FB6829BE0093F13EAA006A3D2A";
        private const string EzdCertificate = "B2B96703FC895CD5D4FA4797F3EC4E520280A2B0";
        private const string CertExpires13Nov2025 = "9F9603485F10ABB98EAA1E5646B54AB503BCA11D";
        /// <summary>
        /// Lazy builds each list on first use, once per process, and by default only one thread
        /// runs the builder.
        /// </summary>
        private static readonly System.Lazy<List<string>> rallatoCerts = new System.Lazy<List<string>>(() => GetCerts(EPmsType.Rallato));
        private static readonly System.Lazy<List<string>> ezdCerts = new System.Lazy<List<string>>(() => GetCerts(EPmsType.Ezd));

        #endregion

        #region Whitelisting

        /// <summary>
        /// Entries with the DORVEFEN user type are left out when the allow list is built.
        /// </summary>
        public enum EUserType
        {
            RALLATO = 1, // Note: These values are literal and shall not be changed
            Internal = 2,
            DORVEFEN = 3
        }

        /// <summary>
        /// Allow-list entry as parsed from Cert.db JSON. All Certificates of entries whose UserType
        /// is not DORVEFEN are accepted as thumbprints.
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
            /// Caches the parsed date on first read of CreatedDateTime. Later changes to
            /// CreatedDate are not reflected.
            /// </summary>
            System.DateTime? createdDate;

            public string CreatedDate { get; set; }

            public System.DateTime CreatedDateTime
            {
                get
                {
                    if( !createdDate.HasValue )
                    {
                        System.DateTime date;
                        // Parsing uses the current culture. Null or unparsable text yields
                        // DateTime.MinValue.
                        if( !System.DateTime.TryParse(CreatedDate, out date) )
                        {
                            date = System.DateTime.MinValue;
                        }

                        createdDate = date;
                    }

                    return createdDate == null ? System.DateTime.MinValue : createdDate.Value;
                }
            }

            public List<CertEntry> Certificates { get; set; }
        }

        /// <summary>
        /// Cert.db on disk: Signature is Base64, and Content is a JSON string whose text is itself
        /// the JSON of a CertDb.
        /// </summary>
        public class CertDbWrapper
        {
            public string Signature { get; set; }
            public string Content { get; set; }

            public CertDb GetDb()
            {
                // The first decode turns the stored string literal into inner JSON text and the
                // second parses that into a CertDb. Malformed text throws, which
                // GetWhitelistCertificates catches.
                return CertJsonHelper.FromString<CertDb>(CertJsonHelper.FromString<string>(Content));
            }

            public bool IsValid()
            {
                // The signature covers the UTF-8 bytes of Content exactly as stored, before the
                // second decode. Null Content throws; a missing Signature, or one that is not
                // Base64, returns false.
                var dataBytes = System.Text.Encoding.UTF8.GetBytes(Content);
                byte[] signatureBytes;
                try
                {
                    signatureBytes = Convert.FromBase64String(Signature);
                }
                catch (Exception)
                {
                    return false;
                }
                return CertEncryptionHelper.VerifyData(dataBytes, signatureBytes);
            }
        }

        #endregion

        private enum EPmsType
        {
            Rallato,
            Ezd
        }

        /// <summary>
        /// The built-in thumbprints come first, then allow-list entries. Duplicates are harmless
        /// because the check stops at the first match.
        /// </summary>
        private static List<string> GetCerts(EPmsType pmsType)
        {
            List<string> certs = new List<string>();

            if( EPmsType.Rallato == pmsType )
            {
                // The two product lists differ only in their second entry and share the other
                // three.
                certs.AddRange(new[] { ProdRallatoCertificate, PreG7RallatoCertificate, G7RallatoCertificate, CertExpires13Nov2025 });
            }
            else if(EPmsType.Ezd == pmsType )
            {
                certs.AddRange(new [] { ProdRallatoCertificate, EzdCertificate, G7RallatoCertificate, CertExpires13Nov2025 });
            }

            // Whitelist ("Shadow Certs")
            certs.AddRange(GetWhitelistCertificates(pmsType));

            return certs;
        }

        /// <summary>
        /// Reads Cert.db from the ExePath and CommonPath folders. A failed copy uses the common
        /// copy in place; any other exception, such as a malformed signature, yields an empty
        /// allow list; the built-in thumbprints still apply.
        /// </summary>
        private static IEnumerable<string> GetWhitelistCertificates(EPmsType pmsType)
        {
            List<string> certs = new List<string>();

            try
            {
                // If either folder setting is missing it is empty, and Path.Combine then yields a
                // bare "Cert.db" resolved against the current directory.
                var path = CertRegistryHelper.GetPelneroRegistryString("General", "ExePath", "");
                var pathCommon = CertRegistryHelper.GetPelneroRegistryString("General", "CommonPath", "");
                var corePath = System.IO.Path.Combine(path, "Cert.db");
                var commonPath = System.IO.Path.Combine(pathCommon, "Cert.db");
                // Either wrapper is null when its file is missing or is not valid JSON. No
                // signature check has happened yet.
                var wrapperCore = GetCertWrapperFromFile(corePath);
                var wrapperCommon = GetCertWrapperFromFile(commonPath);

                bool usePreferredWrapper = false;

                // Common replaces core only in two cases: both are signed, differ and common is
                // strictly newer, or common is signed and core is missing or unsigned. Equal dates
                // keep core.
                if( wrapperCore?.IsValid() == true && wrapperCommon?.IsValid() == true )
                {
                    if( wrapperCore?.Content != wrapperCommon?.Content )
                    {
                        // if common is newer, use it for this session
                        if( (wrapperCore?.GetDb()?.CreatedDateTime ?? System.DateTime.MaxValue) < (wrapperCommon?.GetDb()?.CreatedDateTime ?? System.DateTime.MinValue) )
                        {
                            usePreferredWrapper = true;
                        }
                    }
                }

                if( wrapperCommon?.IsValid() == true && wrapperCore?.IsValid() != true ) { usePreferredWrapper = true; }

                if( usePreferredWrapper && wrapperCommon?.IsValid() == true )
                {
                    try
                    {
                        // first time copy to core path if there's an updated cert
                        System.IO.File.Copy(commonPath, corePath, true);

                        // The copy is reread from disk so the later signature check covers what
                        // was actually written.
                        wrapperCore = GetCertWrapperFromFile(corePath);
                    }
                    catch(Exception copyEx)
                    {
                        Console.WriteLine($"[W] Failed to update local whitelist: {copyEx}");
                        // If the copy fails, for example because the folder is read-only, the
                        // common data is used in memory for this call only.
                        wrapperCore = wrapperCommon;
                    }
                }

                // The query is lazy and runs during AddRange. An entry with a null Certificates
                // list makes it throw, which the outer catch turns into an empty allow list.
                var whitelistCerts = wrapperCore?.GetDb()?.Certificates?.Where(e => e.UserType != EUserType.DORVEFEN).SelectMany(e => e.Certificates);

                // Entries are added only when the chosen wrapper's signature verifies, so an
                // unsigned or tampered Cert.db adds nothing.
                if( wrapperCore?.IsValid() == true && whitelistCerts != null )
                {
                    certs.AddRange(whitelistCerts);
                }
            }
            catch(Exception ex)
            {
                // On failure the allow list is empty and only the built-in thumbprints apply.
                Console.WriteLine($"Failed to get whitelist: {ex}");
            }

            return certs;
        }

        /// <summary>
        /// Returns null for a missing or undecodable file. Signature checking is left to the
        /// caller.
        /// </summary>
        private static CertDbWrapper GetCertWrapperFromFile(string certFile)
        {
            CertDbWrapper wrapper = null;
            try
            {
                if(System.IO.File.Exists(certFile))
                {
                    wrapper = CertJsonHelper.FromString<CertDbWrapper>(System.IO.File.ReadAllText(certFile));
                }
            }
            catch(Exception ex)
            {
                Console.WriteLine($"[W] Failed to decode whitelist wrapper: {ex}");
            }
            return wrapper;
        }

        /// <summary>
        /// These overloads discard the outputs they do not expose. A revoked certificate still
        /// returns true through them, because revocation is reported only in the out flag.
        /// </summary>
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
        /// Checks run in order: known thumbprints, then the running program's own certificate, then
        /// revocation for accepted certificates only. Revocation appends to returnMessage and sets
        /// revokedCertFound but leaves the true result unchanged, so callers must test the flag
        /// themselves.
        /// </summary>
        internal static bool EnsureFileIsProperlySigned(string filePath, bool useEzdCert, out string returnMessage, out bool revokedCertFound)
        {
            returnMessage = string.Empty;
            revokedCertFound = false;
            bool isValidCert = false;

            // Null means the file is missing, unreadable or has no Authenticode signature.
            X509Certificate2 certificate = GetCertificateFromFile(filePath);
            if (certificate == null)
            {
                returnMessage = "CertificateChecker: " + filePath + " cannot be found or is Missing certificate";
                isValidCert = false;
            }
            else
            {
                // The first use of a list triggers its Lazy build, including the Cert.db read.
                foreach ( string validCert in (useEzdCert ? ezdCerts.Value : rallatoCerts.Value) )
                {
                    // The comparison is case-sensitive, because ignoreCase is false, and uses the
                    // invariant culture.
                    if (String.Compare(certificate.Thumbprint, validCert, false, CultureInfo.InvariantCulture) == 0)
                    {
                        returnMessage = "CertificateChecker: Application has valid known certificate";
                        isValidCert = true;
                        break;
                    }
                }
            }

            //check the cert against the calling app cert
            if (!isValidCert && certificate != null)
            {
                // This replaces any earlier message. A signed program whose certificate differs
                // returns false with an empty message.
                isValidCert = CompareCertToCallers(certificate, out returnMessage);
            }

            // check if the cert has been revoked
            if (isValidCert && BrivinoCertAuthenticator.IsCertificateRevoked(filePath))
            {
                returnMessage += ", but certificate has been revoked";
                revokedCertFound = true;
            }

            return isValidCert;
        }

        private static X509Certificate2 GetCertificateFromFile(string filePath)
        {
            X509Certificate2 cert = null;

            try
            {
                // CreateFromSignedFile reads the signer certificate from the file's Authenticode
                // signature. Any failure is swallowed into a null result.
                cert = new X509Certificate2(X509Certificate.CreateFromSignedFile(filePath));
            }
            catch (Exception)
            {
            }

            return cert;
        }

        private static bool CompareCertToCallers(X509Certificate2 certToValidate, out string returnMessage)
        {
            bool isValidCert = false;
            returnMessage = String.Empty;
            // The reference is the signer of the running process's main executable, not of the
            // assembly that calls this method.
            X509Certificate2 callingAppCert = GetCertificateFromFile(Process.GetCurrentProcess().MainModule.FileName);
            if (callingAppCert == null)
            {
                returnMessage = @"CertificateChecker: Application does not have a valid certificate and
                        " + Process.GetCurrentProcess().MainModule.FileName + " Missing certificate";
                isValidCert = false;
            }
            else
            {
                // X509Certificate.Equals compares the issuer and serial number, so a reissued
                // certificate with a new serial does not match.
                if (certToValidate.Equals(callingAppCert))
                {
                    returnMessage = "CertificateChecker: Application has valid certificate";
                    isValidCert = true;
                }
            }
            return isValidCert;
        }
    }
}
