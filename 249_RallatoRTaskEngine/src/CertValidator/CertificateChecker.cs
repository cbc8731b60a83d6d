/*
 * Decides whether a signed file passes by reading the certificate it was signed with and comparing
 * its thumbprint against a built-in list for the product type, plus thumbprints from a signed
 * Cert.db. Before reading Cert.db, GetWhitelistCertificates may copy the CommonPath file over the
 * ExePath file when the CommonPath file is newer, or when the ExePath file is missing or fails its
 * signature check. If no thumbprint matches, the file passes only when its certificate equals the
 * one that signed the running process. Any pass is then checked for revocation. Each list is built
 * once, on first use, and kept for the process.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Globalization;
using Rallato.Common.RecurringTasks;

namespace CertValidator
{
    static class CertificateChecker
    {
        private const string rallatoG7ezd12 = "5E33BC9FCBC1F61D54B31D69FDF32DF1C77BF042";
        private const string rallatoPreG7 = "082F61A6099F2C3C79B13AE3D219EF3B6463DD76";
        private const string rallatoG74ezd123 = "66C12948400F41FB6829BE0093F13EAA006A3D2A";
        private const string ezdPre12 = "B2B96703FC895CD5D4FA4797F3EC4E520280A2B0";
        private const string rallatoCertExpires13Nov2025 = "9F9603485F10ABB98EAA1E5646B54AB503BCA11D"; // Expires Nov 13, 2025

        /// <summary>
        /// Built on the first lookup for Rallato files and then reused, so changes made to Cert.db
        /// later in the process do not reach this list.
        /// </summary>
        static Lazy<List<string>> rallatoCerts = new Lazy<List<string>>(() =>
        {
            return GetCerts(EPmsType.Rallato);
        });

        static Lazy<List<string>> ezdCerts = new Lazy<List<string>>(() =>
        {
            return GetCerts(EPmsType.Ezd);
        });

        /// <summary>
        /// Both types share three built-in thumbprints and differ in one. Cert.db entries are
        /// appended after them, and duplicates do no harm because lookup stops at the first match.
        /// </summary>
        static List<string> GetCerts(EPmsType pmsType)
        {
            var retVal = new List<string>();
            if (pmsType == EPmsType.Rallato)
            {
                retVal.AddRange(new[] {
                    rallatoG7ezd12, // G7, ezDental 12.4, rhino
                    rallatoPreG7, // pre-G7, G7 30 day rollback
                    rallatoG74ezd123, // G7.4, ezDental 12.3
                    rallatoCertExpires13Nov2025 // Certificate that expires Nov 13, 2025
				});
            }
            else if (pmsType == EPmsType.Ezd)
            {
                retVal.AddRange(new[] {
                    rallatoG7ezd12, // G7, ezDental 12.4, rhino
                    ezdPre12, // ezDental pre 12.4
                    rallatoG74ezd123, // G7.4, ezDental 12.3
                    rallatoCertExpires13Nov2025 // Certificate that expires Nov 13, 2025
				});
            }

            // Pull certificates from Cert.db required to make registry lookups work after the
            // special installers (custom workarounds for specific practices) have run.
            retVal.AddRange(GetWhitelistCertificates(pmsType));

            return retVal;
        }

        /// <summary>
        /// Never throws: any exception while reading the registry, the files or the decoded
        /// database is written to the console, and an empty list comes back.
        /// </summary>
        private static IEnumerable<string> GetWhitelistCertificates(EPmsType pmsType)
        {
            List<string> retVal = new List<string>();

            try
            {
                string exePathFull = CertRegistryHelper.GetPelneroRegistryString("General", "ExePath", string.Empty);
                string commonPathFull = CertRegistryHelper.GetPelneroRegistryString("General", "CommonPath", string.Empty);

                // An empty registry value makes Path.Combine return just "Cert.db", a path
                // relative to the current working directory.
                string dllDbFile = Path.Combine(exePathFull, "Cert.db");
                string configDbFile = Path.Combine(commonPathFull, "Cert.db");

                var dllCertWrapper = GetCertWrapperFromFile(dllDbFile);
                var configCertWrapper = GetCertWrapperFromFile(configDbFile);

                // If both files are valid and differ and the ExePath file is strictly older, it is
                // copied over. If only the CommonPath file is valid, it is copied over. If the
                // CommonPath file is invalid or missing, the ExePath file is left as it is. A
                // wrapper with null Content makes IsValid throw, and the outer catch turns that
                // into an empty list.
                bool shouldOverwriteDbInDllDir = false;
                if (dllCertWrapper?.IsValid() == true
                    && configCertWrapper?.IsValid() == true)
                {
                    if (dllCertWrapper?.Content != configCertWrapper?.Content)
                    {
                        // Dll file is older than config file, indicating a reason to copy down the config file.
                        // Dlls can't overwrite seperately, but they could run after the config file is updated.
                        var dllCreated = dllCertWrapper?.GetDb()?.CreatedDateTime;
                        var cfgCreated = configCertWrapper?.GetDb()?.CreatedDateTime;
                        // This comparison on DateTime? is false when either side is null, so an
                        // undecodable database never triggers this copy. An unparseable
                        // CreatedDate reads as DateTime.MinValue and so counts as older than any
                        // parsed date.
                        if (dllCreated < cfgCreated)
                        {
                            shouldOverwriteDbInDllDir = true;
                        }
                    }
                }
                else if (configCertWrapper?.IsValid() == true)
                {
                    // Dll file either doesn't exist, is an invalid structure, or has an invalid signature.
                    if (dllCertWrapper?.IsValid() != true)
                    {
                        shouldOverwriteDbInDllDir = true;
                    }
                }

                if (shouldOverwriteDbInDllDir
                    && configCertWrapper?.IsValid() == true)
                {
                    try
                    {
                        // Overwrites the ExePath file and then re-reads it, so the later signature
                        // check and entry list come from the file now on disk.
                        System.IO.File.Copy(configDbFile, dllDbFile, true);
                        // Now reload
                        dllCertWrapper = GetCertWrapperFromFile(dllDbFile);
                    }
                    catch (Exception copyEx)
                    {
                        Console.WriteLine(string.Format("[W] Failed to update local whitelist: {0}", copyEx));
                        // When the copy fails, the CommonPath wrapper, already found valid above,
                        // is used for this run, and the old ExePath file stays in place.
                        dllCertWrapper = configCertWrapper;
                    }
                }

                // DORVEFEN entries are left out of the allow-list.
                var serializable = dllCertWrapper?.GetDb()?.Certificates?.Where(e => e.UserType != EUserType.DORVEFEN)
                    .SelectMany(e => e.Certificates);

                // Checked again because an ExePath file that failed verification is kept unchanged
                // when the CommonPath file is not valid either, and its entries must then be
                // ignored.
                if (dllCertWrapper?.IsValid() == true
                    && serializable != null)
                {
                    retVal.AddRange(serializable);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(string.Format("Failed to get whitelist: {0}", ex));
            }

            return retVal;
        }

        /// <summary>
        /// Returns null for a missing file, or for one that cannot be read or decoded. The returned
        /// wrapper has not yet had its signature checked.
        /// </summary>
        private static CertDbWrapper GetCertWrapperFromFile(string certFile)
        {
            CertDbWrapper retVal = null;
            try
            {
                if (File.Exists(certFile))
                {
                    retVal = System.IO.File.ReadAllText(certFile).FromString<CertDbWrapper>();
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(String.Format("[W] Failed to decode whitelist wrapper: {0}", e));
            }

            return retVal;
        }


        /// <summary>
        /// We ensure that DLLs that are sent via our Signature-less update Client
        /// Have a proper Signature and that Signature is our Certificate
        /// </summary>
        /// <param name="filePath">signed file path</param>        
        /// <returns></returns>
        internal static bool EnsureFileIsProperlySigned(string filePath, bool useEzdCert)
        {
            string failMessage;
            bool revokedCertFound;
            // Revocation is folded into the result, so a file that matches but is revoked returns
            // false here.
            return EnsureFileIsProperlySigned(filePath, useEzdCert, out failMessage, out revokedCertFound) && !revokedCertFound;
        }

        internal static bool EnsureFileIsProperlySigned(string filePath, bool useEzdCert, out string returnMessage)
        {
            bool revokedCertFound = false;
            // Same as above, but also hands back the message, which ends with the revocation note
            // when that is why false was returned.
            return EnsureFileIsProperlySigned(filePath, useEzdCert, out returnMessage, out revokedCertFound) && !revokedCertFound;
        }

        internal static bool EnsureFileIsProperlySigned(string filePath, bool useEzdCert, out bool revokedCertFound)
        {
            string returnMessage = string.Empty;
            // Unlike the two overloads above, this result does not include revocation; callers
            // must read revokedCertFound themselves.
            return EnsureFileIsProperlySigned(filePath, useEzdCert, out returnMessage, out revokedCertFound);
        }

        internal static bool EnsureFileIsProperlySigned(string filePath, bool useEzdCert, out string returnMessage, out bool revokedCertFound)
        {
            // No readable certificate gives false, and an exact thumbprint match in the chosen
            // list gives true. Otherwise the result is true only if the certificate equals the
            // running process's. A true result is then tested for revocation, which sets
            // revokedCertFound and extends the message but keeps the return value true.
            returnMessage = string.Empty;
            revokedCertFound = false;
            bool retVal = false;
            X509Certificate2 cert = GetCertificateFromFile(filePath);
            if (cert == null)
            {
                returnMessage = "CertificateChecker: " + filePath + " cannot be found or is Missing certificate";
                retVal = false;
            }
            else
            {
                var allCerts = useEzdCert ? ezdCerts.Value : rallatoCerts.Value;
                foreach (var c in allCerts)
                {
                    // A case-sensitive, invariant-culture comparison, so list entries must be
                    // upper-case hex with no spaces to match the Thumbprint string.
                    int result = string.Compare(cert.Thumbprint, c, false, CultureInfo.InvariantCulture);
                    if (result == 0)
                    {
                        returnMessage = "CertificateChecker: Application has valid known certificate";
                        retVal = true;
                        break;
                    }
                }
            }

            if (!retVal && cert != null)
            {
                // Runs whenever no list entry matched and replaces the message, so only the
                // fallback's message survives.
                retVal = CompareCertToCallers(cert, out returnMessage);
            }

            if (retVal && BrivinoCertAuthenticator.IsCertificateRevoked(filePath))
            {
                returnMessage += ", but certificate has been revoked";
                revokedCertFound = true;
            }

            return retVal;
        }

        /// <summary>
        /// CreateFromSignedFile throws for an unsigned or unreadable file, and the catch then
        /// returns null. A file that verifies with the bad-digest code also gives null, while other
        /// WinVerifyTrust results keep the certificate.
        /// </summary>
        private static X509Certificate2 GetCertificateFromFile(String filePath)
        {
            X509Certificate2 certToValidate = null;
            try
            {
                certToValidate = new X509Certificate2(X509Certificate.CreateFromSignedFile(filePath));
                // A file changed after it was signed (TRUST_E_BAD_DIGEST) has no certificate to trust.
                if (BrivinoCertAuthenticator.WinVerifyTrust(filePath) == 0x80096010) return null;
            }
            catch
            {
                return certToValidate;
            }

            return certToValidate;
        }

        /// <summary>
        /// Accepts a file signed with the same certificate as the running executable;
        /// X509Certificate.Equals compares issuer and serial number. An unsigned executable fails
        /// with a message naming its path. A mismatch fails with an empty message.
        /// </summary>
        private static bool CompareCertToCallers(X509Certificate2 certToValidate, out string returnMessage)
        {
            bool retVal = false;
            X509Certificate2 expectedCert;
            returnMessage = string.Empty;
            expectedCert = GetCertificateFromFile(Process.GetCurrentProcess().MainModule.FileName);
            if (expectedCert == null)
            {
                returnMessage = "CertificateChecker: Application does not have a valid certificate and\r\n"
                                + "                        " + Process.GetCurrentProcess().MainModule.FileName +
                                " Missing certificate";
                retVal = false;
            }
            else
            {
                if (certToValidate.Equals(expectedCert))
                {
                    returnMessage = "CertificateChecker: Application has valid certificate";
                    retVal = true;
                }
            }

            return retVal;
        }

        private enum EPmsType
        {
            Rallato,
            Ezd
        }

        /// <summary>
        /// RALLATO starts at 1, so Internal is 2 and DORVEFEN is 3. An entry decoded with 0 matches
        /// none of them and stays in the allow-list.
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
            private DateTime? createdDate = null;

            public string CreatedDate { get; set; }

            /// <summary>
            /// Parsed on first read and cached, so a later change to CreatedDate is not reflected.
            /// TryParse uses the current culture, and a null or unparseable string gives
            /// DateTime.MinValue.
            /// </summary>
            public DateTime CreatedDateTime
            {
                get
                {

                    if (createdDate == null)
                    {
                        DateTime temp;
                        if (!DateTime.TryParse(CreatedDate, out temp))
                        {
                            temp = DateTime.MinValue;
                        }

                        createdDate = temp;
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
            /// Content is decoded twice: first into a string, then that string into a CertDb.
            /// </summary>
            public CertDb GetDb()
            {
                return Content.FromString<string>().FromString<CertDb>();
            }

            /// <summary>
            /// The signature covers the UTF-8 bytes of Content exactly as stored, before decoding.
            /// A null Content throws here; a missing Signature, or one that is not Base64, returns false.
            /// </summary>
            public bool IsValid()
            {
                var contentBytes = System.Text.Encoding.UTF8.GetBytes(Content);
                byte[] sigBytes;
                try
                {
                    sigBytes = Convert.FromBase64String(Signature);
                }
                catch (Exception)
                {
                    return false;
                }

                return CertEncryptionHelper.VerifyData(contentBytes, sigBytes);
            }
        }
    }
}
