/*
 * Decides whether a file's Authenticode signer certificate is acceptable. A file passes if its
 * thumbprint is in a built-in list or in a whitelist from a signed Cert.db, or else if its
 * certificate equals the one signing the current process. A passing file is then checked with
 * WinVerifyTrust and flagged as revoked if that check fails. Each of the two thumbprint lists is
 * built once, on first use, through Lazy, so later changes to Cert.db go unseen for the rest of
 * the process.
 */
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Linq;
using System;

namespace CertValidator
{
    internal static class CertificateChecker
    {
        public enum EUserType
        {
            RALLATO = 1,
            Internal = 2,
            DORVEFEN = 3
        }

        /// <summary>
        /// One whitelist entry: a user name, its type, and the thumbprint strings that belong to
        /// it.
        /// </summary>
        public class CertEntry
        {
            public string UserName { get; set; }
            public EUserType UserType { get; set; }
            public System.Collections.Generic.List<string> Certificates { get; set; }
        }

        /// <summary>
        /// Deserialized body of Cert.db; CreatedDate stays as raw text and is parsed on first read
        /// of CreatedDateTime.
        /// </summary>
        public class CertDb
        {
            public string CreatedDate { get; set; }
            public System.Collections.Generic.List<CertEntry> Certificates { get; set; }

            private DateTime? createdDate;
            public DateTime CreatedDateTime
            {
                get
                {
                    // The parse result is cached; a missing or unparseable date becomes
                    // DateTime.MinValue, so that database counts as older than any dated one.
                    if (!createdDate.HasValue)
                    {
                        if (!DateTime.TryParse(CreatedDate, out DateTime parsedDate))
                        {
                            parsedDate = DateTime.MinValue;
                        }
                        createdDate = parsedDate;
                    }

                    return createdDate ?? DateTime.MinValue;
                }
            }
        }

        /// <summary>
        /// On-disk form of Cert.db: Content holds the database text and Signature holds the Base64
        /// RSA signature over it.
        /// </summary>
        public class CertDbWrapper
        {
            public string Signature { get; set; }
            public string Content { get; set; }

            public CertDb GetDb()
            {
                // Content is decoded twice, first as a JSON string literal to get the inner text,
                // then that text as a CertDb; so Content must be a JSON-quoted string that
                // contains the JSON object.
                return CertJsonHelper.FromString<CertDb>(CertJsonHelper.FromString<string>(Content));
            }

            /// <summary>
            /// The signature covers the UTF-8 bytes of Content exactly as stored, so any
            /// reformatting of that string breaks verification. A Signature that is not Base64
            /// returns false.
            /// </summary>
            public bool IsValid()
            {
                byte[] dataToVerify = System.Text.Encoding.UTF8.GetBytes(Content);
                byte[] signature;
                try
                {
                    signature = Convert.FromBase64String(Signature);
                }
                catch (Exception)
                {
                    return false;
                }

                return CertEncryptionHelper.VerifyData(dataToVerify, signature);
            }
        }

        /// <summary>
        /// Built-in thumbprints in uppercase hex, compared case-sensitively against
        /// X509Certificate2.Thumbprint.
        /// </summary>
        private const string rallatoG7ezd12 = @"5E33BC9FCBC1F61D54B31D69FDF32DF1C77BF042";
        private const string rallatoPreG7 = @"082F61A6099F2C3C79B13AE3D219EF3B6463DD76";
        private const string rallatoG74ezd123 = @"66C12948400F41FB6829BE0093F13EAA006A3D2A";
        private const string ezdPre12 = @"B2B96703FC895CD5D4FA4797F3EC4E520280A2B0";
        private const string rallatoCertExpires13Nov2025 = "9F9603485F10ABB98EAA1E5646B54AB503BCA11D";

        private enum EPmsType
        {
            Rallato,
            Ezd
        }

        /// <summary>
        /// Each list is filled on first access to Value, and the Lazy wrapper caches it for later
        /// calls.
        /// </summary>
        static Lazy<System.Collections.Generic.List<string>> rallatoCerts = new Lazy<System.Collections.Generic.List<string>>(() => GetCerts(EPmsType.Rallato));
        static Lazy<System.Collections.Generic.List<string>> ezdCerts = new Lazy<System.Collections.Generic.List<string>>(() => GetCerts(EPmsType.Ezd));

        /// <summary>
        /// The two lists share three built-in thumbprints and differ in one, and both get the
        /// whitelist appended after them; duplicates are not removed.
        /// </summary>
        private static System.Collections.Generic.List<string> GetCerts(EPmsType pmsType)
        {
            var certs = new System.Collections.Generic.List<string>();
            switch (pmsType)
            {
                case EPmsType.Rallato:
                    certs.AddRange(new string[] { rallatoG7ezd12, rallatoPreG7, rallatoG74ezd123, rallatoCertExpires13Nov2025 });
                    break;
                case EPmsType.Ezd:
                    certs.AddRange(new string[] { rallatoG7ezd12, ezdPre12, rallatoG74ezd123, rallatoCertExpires13Nov2025 });
                    break;
                default:
                    break;
            }

            certs.AddRange(GetWhitelistCertificates(pmsType));
            return certs;
        }

        /// <summary>
        /// Copy rules: if both files are valid, their contents differ and the local one is dated
        /// earlier, the common file is copied over the local one. If the common file is valid and
        /// the local one is missing or invalid, it is also copied. If the common file is invalid,
        /// the local one is used only if valid. Any exception gives an empty list, which leaves
        /// just the built-in thumbprints.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<string> GetWhitelistCertificates(EPmsType pmsType)
        {
            var certsToReturn = new System.Collections.Generic.List<string>();
            try
            {
                // Missing registry values come back as empty strings, and then Path.Combine gives
                // the bare relative name "Cert.db".
                string exePath = CertRegistryHelper.GetPelneroRegistryString("General", "ExePath");
                string commonPath = CertRegistryHelper.GetPelneroRegistryString("General", "CommonPath");
                string exeCertFile = Path.Combine(exePath, "Cert.db");
                string commonCertFile = Path.Combine(commonPath, "Cert.db");

                var exeWrapper = GetCertWrapperFromFile(exeCertFile);
                var commonWrapper = GetCertWrapperFromFile(commonCertFile);
                
                var shouldCopyFile = false;
                if (
                    (exeWrapper?.IsValid() == true) &&
                    (commonWrapper?.IsValid() == true)
                    )
                {
                    // If the contents are equal, or the local file is not older, the local file is
                    // left as is.
                    if (exeWrapper?.Content != commonWrapper?.Content &&
                        exeWrapper?.GetDb()?.CreatedDateTime < commonWrapper?.GetDb()?.CreatedDateTime)
                    {
                        shouldCopyFile = true;
                    }
                }
                if (commonWrapper?.IsValid() == true)
                {
                    if (exeWrapper?.IsValid() != true)
                    {
                        shouldCopyFile = true;
                    }
                }
                if (shouldCopyFile && commonWrapper?.IsValid() == true)
                {
                    // The local copy is overwritten and re-read so the certificates returned come
                    // from the file now on disk.
                    // If the copy fails, the signed common list is used in place of the local one.
                    try
                    {
                        File.Copy(commonCertFile, exeCertFile, true);
                        exeWrapper = GetCertWrapperFromFile(exeCertFile);
                    }
                    catch (Exception copyEx)
                    {
                        Console.WriteLine($"[W] Failed to update local whitelist: {copyEx}");
                        exeWrapper = commonWrapper;
                    }
                }

                // Entries of user type DORVEFEN are excluded; their certificates never join the
                // whitelist.
                var certsFoundInFile = exeWrapper?.GetDb()?.Certificates?.Where(e=> e.UserType != EUserType.DORVEFEN).SelectMany(e => e.Certificates);

                // The signature is checked again after a possible copy, so an invalid file adds
                // nothing even if it parsed.
                if (exeWrapper?.IsValid() == true && certsFoundInFile != null)
                {
                    certsToReturn.AddRange(certsFoundInFile);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Failed to get whitelist: {ex}");
            }
            return certsToReturn;
        }

        /// <summary>
        /// Returns null when the file is missing, unreadable or not valid JSON; callers treat null
        /// as invalid through their ?. checks.
        /// </summary>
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
            catch (Exception ex)
            {
                Console.WriteLine($"[W] Failed to decode whitelist wrapper: {ex}");
            }
            return wrapper;
        }

        /// <summary>
        /// The shorter overloads call the full one and discard the out values they do not expose.
        /// </summary>
        internal static bool EnsureFileIsProperlySigned(string filePath, bool useEzdCert)
        {
            return EnsureFileIsProperlySigned(filePath, useEzdCert, out var returnMessage, out var revokedFound);
        }

        internal static bool EnsureFileIsProperlySigned(string filePath, bool useEzdCert, out string returnMessage)
        {
            return EnsureFileIsProperlySigned(filePath, useEzdCert, out returnMessage, out var revokedFound);
        }

        internal static bool EnsureFileIsProperlySigned(string filePath, bool useEzdCert, out bool revokedCertFound)
        {
            return EnsureFileIsProperlySigned(filePath, useEzdCert, out var returnMessage, out revokedCertFound);
        }

        /// <summary>
        /// Checks run in order: thumbprint list, then the caller's certificate, then revocation. A
        /// revoked certificate still returns true, so callers must read revokedCertFound. Example:
        /// a listed signer with a nonzero WinVerifyTrust status returns true, sets
        /// revokedCertFound, and appends ", but certificate has been revoked" to the message.
        /// </summary>
        internal static bool EnsureFileIsProperlySigned(string filePath, bool useEzdCert, out string returnMessage, out bool revokedCertFound)
        {
            returnMessage = string.Empty;
            revokedCertFound = false;
            bool isValidCert = false;

            X509Certificate2 cert = GetCertificateFromFile(filePath);
            if (cert == null)
            {
                // An unsigned or missing file returns false with this message and skips the
                // revocation check.
                returnMessage = "CertificateChecker: " + filePath + " cannot be found or is Missing certificate";
                isValidCert = false;
            }
            else
            {
                foreach (var certString in useEzdCert ? ezdCerts.Value : rallatoCerts.Value)
                {
                    // ignoreCase is false, so a list entry matches only if it is uppercase like
                    // Thumbprint.
                    if (String.Compare(cert.Thumbprint, certString, false,
                                       System.Globalization.CultureInfo.InvariantCulture) == 0)
                    {
                        returnMessage = "CertificateChecker: Application has valid known certificate";
                        isValidCert = true;
                        break;
                    }
                }
            }

            if (isValidCert == false && cert != null)
            {
                // This replaces the message; if the process certificate exists but differs, the
                // message ends up empty.
                isValidCert = CompareCertToCallers(cert, out returnMessage);
            }

            if (isValidCert && BrivinoCertAuthenticator.IsCertificateRevoked(filePath))
            {
                returnMessage = returnMessage + ", but certificate has been revoked";
                revokedCertFound = true;
            }
            return isValidCert;
        }

        /// <summary>
        /// Reads the signer certificate embedded in the file; any exception, for example for a
        /// missing or unsigned file, returns null.
        /// </summary>
        private static X509Certificate2 GetCertificateFromFile(string filePath)
        {
            X509Certificate2 cert = null;
            try
            {
                cert = new X509Certificate2(X509Certificate.CreateFromSignedFile(filePath));
            }
            catch
            {
                return cert;
            }

            return cert;

        }

        /// <summary>
        /// Accepts the certificate if X509Certificate.Equals, which compares issuer and serial
        /// number, finds it equal to the certificate signing the running executable.
        /// </summary>
        private static bool CompareCertToCallers(X509Certificate2 certToValidate, out string returnMessage)
        {
            bool isValidCert = false;
            string exe_Up;
            returnMessage = string.Empty;

            X509Certificate2 cert = GetCertificateFromFile(Process.GetCurrentProcess().MainModule.FileName);
            if (cert == null)
            {
                exe_Up = Process.GetCurrentProcess().MainModule.FileName;
                returnMessage = "CertificateChecker: Application does not have a valid certificate and\r\n" +
                                "                        " + exe_Up + " Missing certificate";
                isValidCert = false;
            }
            else if (certToValidate.Equals(cert))
            {
                returnMessage = "CertificateChecker: Application has valid certificate";
                isValidCert = true;
            }

            return isValidCert;
        }

    }
}
