/*
 * Decides whether a file's Authenticode signer is acceptable and whether it has been revoked.
 * EnsureFileIsProperlySigned matches the signer's thumbprint against a per-process list, built
 * once per PMS type from fixed thumbprints plus a whitelist read from a signed Cert.db. Building
 * that whitelist may first overwrite the local Cert.db with the common-path copy. When no
 * thumbprint matches, the file is accepted only if its signer equals the running executable's
 * signer. Revocation is checked only for accepted files.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace CertValidator
{
    internal static class CertificateChecker
    {
        //Certs Hash
        private const String RallatoG7EzdCertStr = "5E33BC9FCBC1F61D54B31D69FDF32DF1C77BF042";
        private const String RallatoPreG7CertStr = "082F61A6099F2C3C79B13AE3D219EF3B6463DD76";
        private const String RallatoG7_4EzdCertStr = "66C12948400F41FB6829BE0093F13EAA006A3D2A";
        private const String EzdPreG7_6 = "B2B96703FC895CD5D4FA4797F3EC4E520280A2B0";
        private const String RallatoCertExpires13Nov2025 = "9F9603485F10ABB98EAA1E5646B54AB503BCA11D";

        private enum EPmsType
        {
            Rallato = 0,
            Ezd = 1
        }

        /// <summary>
        /// Tags each Cert.db entry; entries with value 3 are left out of the whitelist.
        /// </summary>
        public enum EUserType
        {
            RALLATO = 1,
            Internal = 2,
            DORVEFEN = 3
        }

        /// <summary>
        /// Three thumbprints are shared by both types and one is type-specific, then the whitelist
        /// is appended. Duplicates are harmless because matching stops at the first hit, and any
        /// other enum value gets only the whitelist.
        /// </summary>
        private static List<String> GetCerts(EPmsType pmsType)
        {
            var certs = new List<String>();

            if (pmsType == EPmsType.Rallato)
            {
                certs.AddRange(new[]
                {
                    RallatoG7EzdCertStr,
                    RallatoPreG7CertStr,
                    RallatoG7_4EzdCertStr,
                    RallatoCertExpires13Nov2025
                });
            }
            else if (pmsType == EPmsType.Ezd)
            {
                certs.AddRange(new[]
                {
                    RallatoG7EzdCertStr,
                    EzdPreG7_6,
                    RallatoG7_4EzdCertStr,
                    RallatoCertExpires13Nov2025
                });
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

            private DateTime? createdDate;
            /// <summary>
            /// Parsed once with current-culture TryParse and then cached. A null or unparsable
            /// CreatedDate becomes DateTime.MinValue, so that database never compares as newer, and
            /// later edits to CreatedDate are not seen.
            /// </summary>
            public DateTime CreatedDateTime
            {
                get
                {
                    if (!createdDate.HasValue)
                    {
                        if (!DateTime.TryParse(CreatedDate, out var result))
                        {
                            result = DateTime.MinValue;
                        }
                        createdDate = result;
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
            /// Content is decoded twice: first as a JSON string literal, then that text as a
            /// CertDb, which keeps the signed bytes identical to the stored Content.
            /// </summary>
            public CertDb GetDb()
            {
                return CertJsonHelper.FromString<CertDb>(CertJsonHelper.FromString<string>(Content));
            }

            /// <summary>
            /// The signature covers the UTF-8 bytes of Content exactly as stored;
            /// Convert.FromBase64String throws on malformed Signature text, and the whitelist
            /// loader's catch absorbs that.
            /// </summary>
            public bool IsValid()
            {
                var data = Encoding.UTF8.GetBytes(Content);
                var signature = Convert.FromBase64String(Signature);

                return CertEncryptionHelper.VerifyData(data, signature);
            }
        }

        /// <summary>
        /// Any exception from settings, file IO, JSON or signature decoding is written to the
        /// console and the list gathered so far is returned, so the fixed thumbprints still apply.
        /// </summary>
        private static IEnumerable<string> GetWhitelistCertificates(EPmsType pmsType)
        {
            var whiteList = new List<String>();

            try
            {
                var exePath = CertRegistryHelper.GetPelneroRegistryString("General", "ExePath", "");
                var commonPath = CertRegistryHelper.GetPelneroRegistryString("General", "CommonPath", "");
                // With an empty ExePath setting, Path.Combine yields just "Cert.db", which
                // resolves against the working directory.
                var certFile = Path.Combine(exePath, "Cert.db");
                var certFileInCommon = Path.Combine(commonPath, "Cert.db");

                var certWrapper = GetCertWrapperFromFile(certFile);
                var certWrapperInCommon = GetCertWrapperFromFile(certFileInCommon);

                var shouldCopyCertFromCommon = false;
                // When both copies verify, the common copy wins only if its content differs and
                // its CreatedDateTime is strictly later. The lifted < is false when either db is
                // null, and equal dates keep the local file.
                if (certWrapper?.IsValid() == true && certWrapperInCommon?.IsValid() == true)
                {
                    if (certWrapper?.Content != certWrapperInCommon?.Content && certWrapper?.GetDb()?.CreatedDateTime < certWrapperInCommon?.GetDb()?.CreatedDateTime)
                    {
                        shouldCopyCertFromCommon = true;
                    }
                }

                // A verified common copy also replaces a local file that is missing, undecodable
                // or fails verification.
                if (certWrapperInCommon?.IsValid() == true && certWrapper?.IsValid() != true)
                {
                    shouldCopyCertFromCommon = true;
                }

                if (shouldCopyCertFromCommon && certWrapperInCommon?.IsValid() == true)
                {
                    File.Copy(certFileInCommon, certFile, true);

                    certWrapper = GetCertWrapperFromFile(certFile);
                }

                // The query is deferred and is enumerated by AddRange inside the try; it skips
                // entries of user type value 3 and flattens each remaining entry's thumbprints.
                var whiteListEntries = certWrapper
                    ?.GetDb()
                    ?.Certificates
                    ?.Where(e => e.UserType != EUserType.DORVEFEN)
                    ?.SelectMany(e => e.Certificates);
                // Thumbprints are taken only from a file whose signature verifies.
                if (certWrapper?.IsValid() == true && whiteListEntries != null)
                {
                    whiteList.AddRange(whiteListEntries);
                }
            }
            catch (Exception err)
            {
                Console.WriteLine($"Failed to get whitelist: {err}");
            }

            return whiteList;
        }

        /// <summary>
        /// Returns null when the file is absent or its JSON fails to decode; the caller's ?. checks
        /// treat null as not valid.
        /// </summary>
        private static CertDbWrapper GetCertWrapperFromFile(string certFile)
        {
            CertDbWrapper certWrapper = null;
            try
            {
                if (File.Exists(certFile))
                {
                    certWrapper = CertJsonHelper.FromString<CertDbWrapper>(File.ReadAllText(certFile));
                }
            }
            catch (Exception err)
            {
                Console.WriteLine($"[W] Failed to decode whitelist wrapper: {err}");
            }
            return certWrapper;
        }

        /// <summary>
        /// Each list is built on first use per type and then reused, so Cert.db is read, and
        /// possibly copied, once per process; later edits to it are not seen.
        /// </summary>
        private static Lazy<List<string>> rallatoCerts = new Lazy<List<string>>(() => GetCerts(EPmsType.Rallato));
        private static Lazy<List<string>> ezdCerts = new Lazy<List<string>>(() => GetCerts(EPmsType.Ezd));
        /// <summary>
        /// The shorter overloads discard the outputs they do not expose and run the same check.
        /// </summary>
        internal static bool EnsureFileIsProperlySigned(string filePath, bool useEzdCert)
        {
            return EnsureFileIsProperlySigned(filePath, useEzdCert, out _ , out _ );
        }

        internal static bool EnsureFileIsProperlySigned(string filePath, bool useEzdCert, out string returnMessage)
        {
            return EnsureFileIsProperlySigned(filePath, useEzdCert, out returnMessage , out _);
        }

        internal static bool EnsureFileIsProperlySigned(string filePath, bool useEzdCert, out bool revokedCertFound)
        {
            return EnsureFileIsProperlySigned(filePath, useEzdCert, out _, out revokedCertFound);
        }

        /// <summary>
        /// A revoked signer still returns true with revokedCertFound set, so callers must test that
        /// flag. returnMessage describes the outcome and is empty when the caller comparison finds
        /// a different certificate.
        /// </summary>
        internal static bool EnsureFileIsProperlySigned(string filePath, bool useEzdCert, out string returnMessage, out bool revokedCertFound)
        {
            returnMessage = string.Empty;
            revokedCertFound = false;
            var hasCorrectCert = false;

            var certToValidate = GetCertificateFromFile(filePath);
            if (certToValidate == null)
            {
                returnMessage = "CertificateChecker: " + filePath + " cannot be found or is Missing certificate";
                hasCorrectCert = false;
            }
            else
            {
                var certs = useEzdCert ? ezdCerts.Value : rallatoCerts.Value;

                foreach (var cert in certs)
                {
                    // The match is case-sensitive: whitelist thumbprints must be uppercase hex
                    // like the Thumbprint property, or they never match.
                    if (String.Compare(certToValidate.Thumbprint, cert, false, CultureInfo.InvariantCulture) == 0)
                    {
                        returnMessage = "CertificateChecker: Application has valid known certificate";
                        hasCorrectCert = true;
                        break;
                    }
                }
            }

            //certificate is not known
            //compare with caller's certificate
            if (!hasCorrectCert && certToValidate != null)
            {
                hasCorrectCert = CompareCertToCallers(certToValidate, out returnMessage);
            }

            // Check if certificate if revoked only after the cert is valid
            if (hasCorrectCert)
            {
                // Receives the file path, not the extracted certificate. Only accepted files get
                // here, so a rejected file never sets revokedCertFound.
                var revokedResult = BrivinoCertAuthenticator.IsCertificateRevoked(filePath);
                if (revokedResult)
                {
                    returnMessage += ", but certificate has been revoked";
                    revokedCertFound = true;
                }
            }

            return hasCorrectCert;
        }

        /// <summary>
        /// A missing, unreadable or unsigned file makes CreateFromSignedFile throw, and that
        /// becomes a null result.
        /// </summary>
        private static X509Certificate2 GetCertificateFromFile(string filePath)
        {
            X509Certificate2 certToReturn = null;
            try
            {
                certToReturn = new X509Certificate2(X509Certificate.CreateFromSignedFile(filePath));
            }
            catch
            {
                return certToReturn;
            }

            return certToReturn;
        }

        /// <summary>
        /// Accepts a file signed with the same certificate as the running executable even when its
        /// thumbprint is not listed; an unsigned executable or a different certificate yields
        /// false.
        /// </summary>
        private static bool CompareCertToCallers(X509Certificate2 certToValidate, out string returnMessage)
        {
            bool validCert = false;
            returnMessage = string.Empty;

            // stop bad certificates
            var callerCertificate = GetCertificateFromFile(Process.GetCurrentProcess().MainModule.FileName);

            if (callerCertificate == null)
            {
                returnMessage = @"CertificateChecker: Application does not have a valid certificate and
                        " + Process.GetCurrentProcess().MainModule.FileName + " Missing certificate";
                validCert = false;
            }
            else if (certToValidate.Equals(callerCertificate))
            {
                returnMessage = "CertificateChecker: Application has valid certificate";
                validCert = true;
            }

            return validCert;
        }  
    }
}
