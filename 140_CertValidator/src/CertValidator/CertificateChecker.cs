/*
 * Decides whether a signed file may be trusted. It first matches the signing certificate's
 * thumbprint against an allow list, then compares it with the certificate of the running
 * executable. Even a file that passes either way is then rejected if the Windows trust check in
 * BrivinoCertAuthenticator reports failure. Each allow list is built lazily once per process from
 * fixed thumbprints plus entries from a signed Cert.db, whose folder comes from the registry.
 * Before Cert.db is read, a newer or sole valid copy at the common path may be copied over the
 * exe-path copy. CertDbWrapper, CertDb and CertEntry are the JSON shapes of that file.
 */
using global::System;
using global::System.Collections.Generic;
using global::System.Diagnostics;
using global::System.Globalization;
using global::System.IO;
using global::System.Linq;
using global::System.Security;
using global::System.Security.Cryptography.X509Certificates;
using global::System.Text;

namespace CertValidator;

internal static class CertificateChecker
{

    /// <summary>
    /// Lazy builds each list on its first use and keeps it for the life of the process. After that,
    /// changes to Cert.db or the registry are not seen until the process restarts.
    /// </summary>
    private static readonly Lazy<List<string>> rallatoCerts = new Lazy<List<string>>(() => GetCerts(EPmsType.Rallato));
    private static readonly Lazy<List<string>> ezdCerts = new Lazy<List<string>>(() => GetCerts(EPmsType.Ezd));

    // These certs are signed at RALLATO.
    // These certs don't need registry entries or aren't type-specific (Ezd vs RALLATO).
    // They are always certs that we want to allow.
    private const string rallatoG7ezd12 = "5E33BC9FCBC1F61D54B31D69FDF32DF1C77BF042";
    private const string rallatoPreG7 = "082F61A6099F2C3C79B13AE3D219EF3B6463DD76";
    private const string rallatoG74ezd123 = "66C12948400F41FB6829BE0093F13EAA006A3D2A";
    private const string ezdPre12 = "B2B96703FC895CD5D4FA4797F3EC4E520280A2B0";

    /// <summary>
    /// This thumbprint is added to both the Rallato and the Ezd list.
    /// </summary>
    private const string rallatoCertExpires13Nov2025 = "9F9603485F10ABB98EAA1E5646B54AB503BCA11D";

    /// <summary>
    /// Selects which set of built-in thumbprints GetCerts starts from.
    /// </summary>
    private enum EPmsType
    {
        Rallato,
        Ezd
    }

    /// <summary>
    /// One entry in Cert.db. Only UserType and Certificates are read here, and a null Certificates
    /// list makes the whitelist query throw.
    /// </summary>
    public class CertEntry
    {
        public string UserName { get; set; }

        public EUserType UserType { get; set; }

        public List<string> Certificates { get; set; }
    }

    public enum EUserType
    {
        RALLATO = 1,    // includes internal
        Internal = 2, // same as RALLATO (for clarity currently)
        DORVEFEN = 3
    }

    public class CertDb
    {
        /// <summary>
        /// Cache of the parsed CreatedDate, filled on the first read of CreatedDateTime. Setting
        /// CreatedDate after that does not change the cached value.
        /// </summary>
        private DateTime? createdDate;
        public string CreatedDate { get; set; }

        public DateTime CreatedDateTime
        {
            get
            {
                // TryParse uses the current culture. A null or unparsable CreatedDate becomes
                // DateTime.MinValue, so that database compares as older than any dated one.
                if (!this.createdDate.HasValue)
                {
                    if (!DateTime.TryParse(this.CreatedDate, out var res))
                    {
                        res = DateTime.MinValue;
                    }

                    this.createdDate = res;
                }

                return this.createdDate?? DateTime.MinValue;
            }
        }

        public List<CertEntry> Certificates { get; set; }
    }

    public class CertDbWrapper
    {
        public string Signature { get; set; }
        /// <summary>
        /// Holds a JSON string literal whose text is itself the serialized CertDb; Signature is
        /// computed over these exact characters.
        /// </summary>
        public string Content { get; set; }

        public CertDb GetDb()
        {
            // Content is decoded twice, first to the inner string and then to CertDb. Nothing is
            // cached, so each call parses it again.
            var cert = CertJsonHelper.FromString<CertDb>(CertJsonHelper.FromString<string>(this.Content));
            return cert;
        }

        /// <summary>
        /// The signature covers the UTF-8 bytes of Content exactly as stored. A Signature that is
        /// not base64 returns false.
        /// </summary>
        public bool IsValid()
        {
            var contentBytes = Encoding.UTF8.GetBytes(this.Content);
            byte[] sigBytes;
            try
            {
                sigBytes = Convert.FromBase64String(this.Signature);
            }
            catch (Exception)
            {
                return false;
            }
            // The result is not cached, so every IsValid call verifies the signature again.
            var valid = CertEncryptionHelper.VerifyData(contentBytes, sigBytes);
            return valid;
        }
    }

    /// <summary>
    /// Both built-in lists hold four thumbprints. rallatoPreG7 appears only in the Rallato list and
    /// ezdPre12 only in the Ezd list. Whitelist entries are appended after the built-ins, and
    /// duplicates are harmless because matching stops at the first hit.
    /// </summary>
    private static List<string> GetCerts(EPmsType pmsType)
    {
        var res = new List<string>();

        // pick 1 of the following lines based on pmsType

        if (pmsType == EPmsType.Rallato)
        {
            res.AddRange(new[] { rallatoG7ezd12, rallatoPreG7, rallatoG74ezd123, rallatoCertExpires13Nov2025 });
        }
        else
        {
            if (pmsType == EPmsType.Ezd)
            {
                res.AddRange(new[] { rallatoG7ezd12, ezdPre12, rallatoG74ezd123, rallatoCertExpires13Nov2025 });
            }
        }

        var cert2 = GetWhitelistCertificates(pmsType);
        res.AddRange(cert2);

        return res;
    }

    /// <summary>
    /// The common-path Cert.db is copied over the exe-path one when both are valid and the common
    /// one is newer, or when only the common one is valid. Entries of type DORVEFEN are left out. A
    /// failed copy uses the common one in place; any other exception yields an empty list, which
    /// leaves only the built-ins.
    /// </summary>
    private static IEnumerable<string> GetWhitelistCertificates(EPmsType pmsType)
    {
            var cert2 = new List<string>();

            try
            {
                // An empty registry value makes Path.Combine return just "Cert.db", which resolves
                // against the current directory.
                var exePath = CertRegistryHelper.GetPelneroRegistryString("General", "ExePath", "");
                var commonPath = CertRegistryHelper.GetPelneroRegistryString("General", "CommonPath", "");

                var exePathCentralCert = Path.Combine(exePath, "Cert.db");
                var commonPathCentralCert = Path.Combine(commonPath, "Cert.db");

                var exePathCertWrapper = GetCertWrapperFromFile(exePathCentralCert);
                var commonPathCertWrapper = GetCertWrapperFromFile(commonPathCentralCert);

                var copyCommonToExePath = false;
                // When both copies are valid and their contents differ, the common copy wins only
                // if its CreatedDateTime is strictly later. Equal dates, or a GetDb that yields
                // null (a lifted comparison that is false), keep the exe-path copy.
                if (exePathCertWrapper?.IsValid() == true && commonPathCertWrapper?.IsValid() == true)
                {
                    if (exePathCertWrapper?.Content != commonPathCertWrapper?.Content)
                    {
                        if (exePathCertWrapper?.GetDb()?.CreatedDateTime < commonPathCertWrapper?.GetDb()?.CreatedDateTime)
                        {
                            copyCommonToExePath = true;
                        }
                    }
                }

                // A valid common copy always replaces an exe-path copy that is missing, unreadable
                // or fails its signature check.
                if (commonPathCertWrapper?.IsValid() == true)
                {
                    if (exePathCertWrapper?.IsValid() != true)
                    {
                        copyCommonToExePath = true;
                    }
                }

                if (copyCommonToExePath && commonPathCertWrapper?.IsValid() == true)
                {
                    try
                    {
                        // The copy overwrites the exe-path file, which is then re-read so the
                        // wrapper matches what is now on disk.
                        File.Copy(commonPathCentralCert, exePathCentralCert, true);
                        exePathCertWrapper = GetCertWrapperFromFile(exePathCentralCert);
                    }
                    catch (Exception copyEx)
                    {
                        Console.WriteLine($"Failed to update local whitelist: {copyEx}");
                        // If the copy fails, the common wrapper is used in memory, so its list
                        // still applies for this run.
                        exePathCertWrapper = commonPathCertWrapper;
                    }
                }
                
                // Entries whose UserType is DORVEFEN are dropped. SelectMany is deferred, so a
                // null Certificates list throws only inside AddRange, where the outer catch
                // handles it.
                var certs = exePathCertWrapper?.GetDb()?.Certificates?.Where(e=>e.UserType != EUserType.DORVEFEN)
                    .SelectMany(e=>e.Certificates);

                // The exe-path wrapper may still be the local file that failed its signature
                // check; such a file contributes nothing.
                if (exePathCertWrapper?.IsValid() == true && certs != null)
                {
                    cert2.AddRange(certs);
                }
            }
            catch(Exception ex)
            {
                // catch and ignore errors
                Console.WriteLine($"Failed to get whitelist: {ex}");
            }

            return cert2;
    }

    /// <summary>
    /// Returns null when the file is absent or its JSON cannot be read. Callers treat null as not
    /// valid through their ?. checks.
    /// </summary>
    private static CertDbWrapper GetCertWrapperFromFile(string certFile)
    {
            CertDbWrapper retVal = null;

            try
            {
                if (File.Exists(certFile))
                {
                    retVal = CertJsonHelper.FromString<CertDbWrapper>(File.ReadAllText(certFile));
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine($"[W] Failed to decode whitelist wrapper: {ex}");
            }
            return retVal;
    }

    /// <summary>
    /// These overloads discard whichever outputs the caller does not need; every one of them goes
    /// through the four-argument form.
    /// </summary>
    internal static bool EnsureFileIsProperlySigned(string filePath, bool useEzdCert)
    {
        return EnsureFileIsProperlySigned(filePath, useEzdCert, out _, out _);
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
    /// Trust is decided in three steps: a thumbprint match in the list chosen by useEzdCert, then
    /// the same certificate as the running executable, then the revocation check. Only the last
    /// step sets revokedCertFound.
    /// </summary>
    internal static bool EnsureFileIsProperlySigned(string filePath, bool useEzdCert, out string returnMessage, out bool revokedCertFound)
    {
        returnMessage = string.Empty;
        revokedCertFound = false;
        bool retVal = false;

        var certToValidate = GetCertificateFromFile(filePath);

        if (certToValidate == null)
        {
            // A file that is missing or unsigned skips both matching steps and the revocation
            // check and returns false.
            returnMessage = "CertificateChecker: " + filePath + " cannot be found or is Missing certificate";
            retVal = false;
        }
        else
        {
            var certs = useEzdCert? ezdCerts.Value : rallatoCerts.Value;

            foreach (var cert in certs)
            {
                // The comparison is case-sensitive, so list entries must use the upper-case
                // hexadecimal form that X509Certificate2.Thumbprint returns.
                var compareResult = string.Compare(certToValidate.Thumbprint, cert, false, CultureInfo.InvariantCulture);
                if (compareResult == 0)
                {
                    returnMessage = "CertificateChecker: Application has valid known certificate";
                    retVal = true;
                    break;
                }
            }
        }

        // compare to exe/calling app
        if (retVal == false && certToValidate != null)
        {
            // If no thumbprint matched, the file is accepted when it is signed with the same
            // certificate as the process executable; this call overwrites returnMessage.
            retVal = CompareCertToCallers(certToValidate, out returnMessage);
        }

        // even if it appears correct, let's check for revocations
        if (retVal && BrivinoCertAuthenticator.IsCertificateRevoked(filePath))
        {
            // Only files that already passed reach this check; the note is appended to whichever
            // success message was set.
            returnMessage = returnMessage + ", but certificate has been revoked";
            revokedCertFound = true;
            retVal = false;
        }

        return retVal;
    }

    private static X509Certificate2? GetCertificateFromFile(string filePath)
    {
        X509Certificate2? certFromFile = null;
        try
        {
            // CreateFromSignedFile reads the Authenticode signer certificate. Any exception, such
            // as for a missing or unsigned file, leaves the result null.
            certFromFile = new X509Certificate2(X509Certificate2.CreateFromSignedFile(filePath));
        }
        catch
        {
            return certFromFile;
        }
        return certFromFile;
    }

    private static bool CompareCertToCallers(X509Certificate2 certToValidate, out string returnMessage)
    {
        bool retVal = false;
        returnMessage = string.Empty;
        // The file compared against is the executable that started the current process.
        X509Certificate2? compareCert = GetCertificateFromFile(Process.GetCurrentProcess().MainModule.FileName);
        if (compareCert == null)
        {
            returnMessage = @"CertificateChecker: Application does not have a valid certificate and
                        " + Process.GetCurrentProcess().MainModule.FileName + " Missing certificate";
            retVal = false;
        }
        else
        {
            // X509Certificate.Equals compares issuer and serial number rather than object
            // identity.
            if (certToValidate.Equals(compareCert))
            {
                returnMessage = "CertificateChecker: Application has valid certificate";
                retVal = true;
            }
        }
        return retVal;
    }
}
