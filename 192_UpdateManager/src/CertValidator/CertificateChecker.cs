using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;

namespace CertValidator;

internal static class CertificateChecker
{
    private const string rallatoG7ezd12 = "5E33BC9FCBC1F61D54B31D69FDF32DF1C77BF042";
    private const string rallatoPreG7 = "082F61A6099F2C3C79B13AE3D219EF3B6463DD76";
    private const string rallatoG74ezd123 = "66C12948400F41FB6829BE0093F13EAA006A3D2A";
    private const string ezdPre12 = "B2B96703FC895CD5D4FA4797F3EC4E520280A2B0";
    private const string rallatoCertExpires13Nov2025 = "9F9603485F10ABB98EAA1E5646B54AB503BCA11D";

    private static readonly Lazy<List<string>> rallatoCerts = new(() => GetCerts(EPmsType.Rallato));
    private static readonly Lazy<List<string>> ezdCerts = new(() => GetCerts(EPmsType.Ezd));

    private static List<string> GetCerts(EPmsType pmsType)
    {
        var certs = new List<string>();

        //Add original rallato certs first
        if (pmsType == EPmsType.Rallato)
        {
            certs.AddRange(new[] { rallatoG7ezd12, rallatoPreG7, rallatoG74ezd123, rallatoCertExpires13Nov2025 });
        }
        else if (pmsType == EPmsType.Ezd)
        {//Add original ezd certs
            certs.AddRange(new[] { rallatoG7ezd12, ezdPre12, rallatoG74ezd123, rallatoCertExpires13Nov2025 });
        }

        certs.AddRange(GetWhitelistCertificates(pmsType));

        return certs;
    }

    private static IEnumerable<string> GetWhitelistCertificates(EPmsType pmsType)
    {
        var tmp = new List<string>();
        try
        {
            var pelneroPath = CertRegistryHelper.GetPelneroRegistryString("General", "ExePath");
            var ezpelneroPath = CertRegistryHelper.GetPelneroRegistryString("General", "CommonPath");

            var certFile = Path.Combine(pelneroPath, "Cert.db");
            var ezdFileLocation = Path.Combine(ezpelneroPath, "Cert.db");

            var rallatoFile = GetCertWrapperFromFile(certFile);
            var ezdFile = GetCertWrapperFromFile(ezdFileLocation);

            bool resetRallatoDbToEzd = false;
            if (rallatoFile?.IsValid() == true && ezdFile?.IsValid() == true)
            {
                if (rallatoFile?.Content != ezdFile?.Content
                    && rallatoFile?.GetDb()?.CreatedDateTime < ezdFile?.GetDb()?.CreatedDateTime)
                {
                    resetRallatoDbToEzd = true;
                }
            }

            if (ezdFile?.IsValid() == true)
            {
                if (rallatoFile?.IsValid() != true)
                {
                    resetRallatoDbToEzd = true;
                }
            }

            if (resetRallatoDbToEzd && ezdFile?.IsValid() == true)
            {
                File.Copy(ezdFileLocation, certFile, true);
                rallatoFile = GetCertWrapperFromFile(certFile);
            }

            var whiteListedCerts = rallatoFile?.GetDb()?.Certificates?
                .Where(e => e.UserType != EUserType.DORVEFEN)
                .SelectMany(e => e.Certificates);
            if (rallatoFile?.IsValid() == true
                && whiteListedCerts != null)
            {
                tmp.AddRange(whiteListedCerts);
            }
        }
        catch (Exception e)
        {
            Console.WriteLine(string.Format("Failed to get whitelist: {0}", e));
        }

        return tmp;
    }

    private static CertDbWrapper GetCertWrapperFromFile(string certFile)
    {
        CertDbWrapper t = null;
        try
        {
            if (File.Exists(certFile))
            {
                t = CertJsonHelper.FromString<CertDbWrapper>(File.ReadAllText(certFile));
            }
        }
        catch (Exception e)
        {
            Console.WriteLine($"[W] Failed to decode whitelist wrapper: {e}");
        }

        return t;
    }

    internal static bool EnsureFileIsProperlySigned(string filePath, bool useEzdCert)
    {
        return EnsureFileIsProperlySigned(filePath, useEzdCert, out string _, out bool _);
    }

    /// <summary>
    /// Check to see if a file is signed with a known a Pelnero certificate.<br />
    /// If it is not signed with a known Pelnero certificate, check to see if it matches the current caller.
    /// </summary>
    /// <param name="filePath">The filepath of the file to check.</param>
    /// <param name="useEzdCert"></param>
    /// <param name="returnMessage">An out that will give more details about why the function succeeded or failed.</param>
    /// <returns>True if signed by Pelnero or the caller, otherwise false.</returns>
    internal static bool EnsureFileIsProperlySigned(string filePath, bool useEzdCert, out string returnMessage)
    {
        return EnsureFileIsProperlySigned(filePath, useEzdCert, out returnMessage, out bool _);
    }

    /// <summary>
    /// Check to see if a file is signed with a known a Pelnero certificate.<br />
    /// If it is not signed with a known Pelnero certificate, check to see if it matches the current caller.
    /// </summary>
    /// <param name="filePath">The filepath of the file to check.</param>
    /// <param name="useEzdCert"></param>
    /// <param name="revokedCertFound">An out that is true if a revoked certificate is used</param>
    /// <returns>True if signed by Pelnero or the caller, otherwise false.</returns>
    internal static bool EnsureFileIsProperlySigned(string filePath, bool useEzdCert, out bool revokedCertFound)
    {
        var result = EnsureFileIsProperlySigned(filePath, useEzdCert, out var returnMessage, out bool revokedCertUsed);

        revokedCertFound = revokedCertUsed;
        return result;
    }

    /// <summary>
    /// Check to see if a file is signed with a known a Pelnero certificate.<br />
    /// If it is not signed with a known Pelnero certificate, check to see if it matches the current caller.
    /// </summary>
    /// <param name="filePath">The filepath of the file to check.</param>
    /// <param name="useEzdCert" />
    /// <param name="returnMessage">An out that will give more details about why the function succeeded or failed.</param>
    /// <param name="revokedCertFound">An out that is true if a revoked certificate is used</param>
    /// <returns>True if signed by Pelnero or the caller, otherwise false.</returns>
    internal static bool EnsureFileIsProperlySigned(string filePath, bool useEzdCert, out string returnMessage, out bool revokedCertFound)
    {
        returnMessage = string.Empty;
        revokedCertFound = false;

        bool returnValue = false;
        X509Certificate2 firstCert = GetCertificateFromFile(filePath);

        if (firstCert == null)
        {
            returnMessage = "CertificateChecker: " + filePath + " cannot be found or is Missing certificate";
            returnValue = false;
        }
        else
        {
            foreach (string cert in (useEzdCert ? ezdCerts.Value : rallatoCerts.Value))
            {
                if (string.Compare(firstCert.Thumbprint, cert, false, CultureInfo.InvariantCulture) == 0)
                {
                    returnMessage = "CertificateChecker: Application has valid known certificate";
                    returnValue = true;
                    break;
                }
            }
        }

        if (returnValue == false && firstCert != null)
        {
            returnValue = CompareCertToCallers(firstCert, out returnMessage);
        }

        if (returnValue && BrivinoCertAuthenticator.IsCertificateRevoked(filePath))
        {
            returnMessage += ", but certificate has been revoked";
            revokedCertFound = true;
        }

        return returnValue;
    }

    /// <summary>
    /// Gets the signing certificate out of the file.
    /// </summary>
    /// <param name="filePath">The file to extract the certificate from.</param>
    /// <returns>The certificate used to sign the file, or null if there is none.</returns>
    private static X509Certificate2 GetCertificateFromFile(string filePath)
    {
        X509Certificate2 tempCert = null;
        try
        {
            tempCert = new X509Certificate2(X509Certificate.CreateFromSignedFile(filePath));
            // A file changed after it was signed (TRUST_E_BAD_DIGEST) has no certificate to trust; an untrusted
            // (developer) chain is left to the thumbprint check and the revoked-certificate flag.
            if (BrivinoCertAuthenticator.WinVerifyTrust(filePath) == 0x80096010) return null;
        }
        catch
        {
            return tempCert;
        }

        return tempCert;
    }

    /// <summary>
    /// Compare a certificate to the caller's certificate.
    /// </summary>
    /// <param name="certToValidate">The certificate to validate against the known certificate.</param>
    /// <param name="returnMessage">The return message given by this function giving more details about the verification.</param>
    /// <returns>True if successful, otherwise false.</returns>
    static bool CompareCertToCallers(X509Certificate2 certToValidate, out string returnMessage)
    {
        bool returnValue = false;
        returnMessage = string.Empty;
        X509Certificate2 currentProcCert = GetCertificateFromFile(Process.GetCurrentProcess().MainModule.FileName);

        if (currentProcCert == null)
        {
            returnMessage = "CertificateChecker: Application does not have a valid certificate and\r\n                        " + Process.GetCurrentProcess().MainModule.FileName + " Missing certificate";
            returnValue = false;
        }
        else if (certToValidate.Equals(currentProcCert))
        {
            returnMessage = "CertificateChecker: Application has valid certificate";
            returnValue = true;
        }

        return returnValue;
    }

    public class CertDb
    {
        private DateTime? createdDate;

        public string CreatedDate { get; set; }

        public DateTime CreatedDateTime
        {
            get
            {
                if (!createdDate.HasValue)
                {
                    if (!DateTime.TryParse(CreatedDate, out var tmp))
                    {
                        tmp = DateTime.MinValue;
                    }

                    createdDate = tmp;
                }

                return (DateTime)createdDate;
            }
        }

        public List<CertEntry> Certificates { get; set; }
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
        Internal = 2,
        DORVEFEN = 3
    }

    public class CertDbWrapper
    {
        public string Signature { get; set; }
        public string Content { get; set; }

        public CertDb GetDb()
        {
            var val = CertJsonHelper.FromString<string>(Content);
            var result = CertJsonHelper.FromString<CertDb>(val);
            return result;
        }

        public bool IsValid()
        {
            var data = System.Text.Encoding.UTF8.GetBytes(Content);
            var sig = Convert.FromBase64String(Signature);

            return CertEncryptionHelper.VerifyData(data, sig);
        }
    }

    enum EPmsType
    {
        Rallato,
        Ezd
    }
}
