/*
 * Decides whether a signed executable comes from an accepted publisher. It matches the
 * Authenticode signer certificate's thumbprint against a built-in list plus a signed whitelist
 * file, and falls back to equality with the running process's own signer. Each of the two product
 * lists is built lazily, once per process: the fixed thumbprints come first, then thumbprints read
 * from Cert.db. Cert.db is located through registry paths, and the copy under the common path is
 * copied over the executable-path copy when it is newer or the only valid one.
 * EnsureFileIsProperlySigned is the entry point, and a revoked certificate still makes it return
 * true with revokedCertFound set.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Rallato.Updater;

namespace CertValidator
{
  internal static class CertificateChecker
  {
    private const string RallatoCertExpires13Nov2025 = "9F9603485F10ABB98EAA1E5646B54AB503BCA11D";

    private const string RallatoG7TELRORIX12 = "5E33BC9FCBC1F61D54B31D69FDF32DF1C77BF042";

    private const string RallatoPreG7 = "082F61A6099F2C3C79B13AE3D219EF3B6463DD76";

    private const string RallatoG74TELRORIX123 = "66C12948400F41FB6829BE0093F13EAA006A3D2A";

    private const string TELRORIXPre12 = "B2B96703FC895CD5D4FA4797F3EC4E520280A2B0";

    /// <summary>
    /// Lazy defers reading, and possibly rewriting, Cert.db until the first check of that kind and
    /// then runs it once, so later edits to the file are not seen for the rest of the process. The
    /// default Lazy mode also makes concurrent first use build the list only once.
    /// </summary>
    private static readonly Lazy<List<string>> rallatoCerts = new Lazy<List<string>>(() => GetCerts(EPmsType.Rallato));

    private static readonly Lazy<List<string>> telrorixCerts = new Lazy<List<string>>(() => GetCerts(EPmsType.Telrorix));

    private enum EPmsType
    {
      Rallato,
      Telrorix
    }

    /// <summary>
    /// Values start at 1, so the last member equals 3; GetWhitelistCertificates drops whitelist
    /// entries of that type.
    /// </summary>
    public enum EUserType
    {
      RALLATO = 1,
      Internal,
      DORVEFEN
    }

    /// <summary>
    /// One whitelist record: a user and the thumbprints allowed for that user.
    /// </summary>
    public class CertEntry
    {
      public string UserName { get; set; }

      public EUserType UserType { get; set; }

      public List<string> Certificates { get; set; }
    }

    public class CertDb
    {
      private DateTime? createdDate;

      public string CreatedDate { get; set; }

      /// <summary>
      /// Parses CreatedDate with DateTime.TryParse (current culture) on first read and caches the
      /// result. Null or unparsable text yields DateTime.MinValue, which counts as older than any
      /// real date in the newer-copy comparison.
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
          if (!createdDate.HasValue)
          {
            return DateTime.MinValue;
          }
          return createdDate.Value;
        }
      }

      public List<CertEntry> Certificates { get; set; }
    }

    /// <summary>
    /// On-disk form of Cert.db: Signature is Base64 over the UTF-8 bytes of Content, and Content
    /// holds the database as a JSON-encoded string.
    /// </summary>
    public class CertDbWrapper
    {
      public string Signature { get; set; }

      public string Content { get; set; }

      public CertDb GetDb()
      {
        // Content is decoded twice: first from a JSON string literal to plain text, then that text
        // into a CertDb.
        return CertJsonHelper.FromString<CertDb>(CertJsonHelper.FromString<string>(Content));
      }

      /// <summary>
      /// The signature covers Content exactly as stored, so any reformatting breaks it. A Signature
      /// that isn't valid Base64 throws FormatException, and a null one throws
      /// ArgumentNullException.
      /// </summary>
      public bool IsValid()
      {
        byte[] data = Encoding.UTF8.GetBytes(Content);
        byte[] signature = Convert.FromBase64String(Signature);
        return CertEncryptionHelper.VerifyData(data, signature);
      }
    }

    /// <summary>
    /// Both product lists share three fixed thumbprints and differ in one. Whitelist thumbprints
    /// are appended after them, and a duplicate does no harm because matching stops at the first
    /// hit.
    /// </summary>
    private static List<string> GetCerts(EPmsType pmsType)
    {
      List<string> list = new List<string>();
      if (pmsType == EPmsType.Rallato)
      {
        list.AddRange(new string[4]
        {
          RallatoG7TELRORIX12,
          RallatoPreG7,
          RallatoG74TELRORIX123,
          RallatoCertExpires13Nov2025
        });
      }
      else if (pmsType == EPmsType.Telrorix)
      {
        list.AddRange(new string[4]
        {
          RallatoG7TELRORIX12,
          TELRORIXPre12,
          RallatoG74TELRORIX123,
          RallatoCertExpires13Nov2025
        });
      }
      list.AddRange(GetWhitelistCertificates(pmsType));
      return list;
    }

    /// <summary>
    /// Reads Cert.db from the executable path and the common path, lets the common copy replace the
    /// executable-path copy when needed, and returns thumbprints only from a verified
    /// executable-path copy. Any exception is printed to the console and yields an empty list.
    /// </summary>
    private static IEnumerable<string> GetWhitelistCertificates(EPmsType pmsType)
    {
      List<string> list = new List<string>();
      try
      {
        // An empty registry value makes Path.Combine return a bare "Cert.db", which is resolved
        // against the current directory.
        string pelneroRegistryString = CertRegistryHelper.GetPelneroRegistryString("General", "ExePath", "");
        string pelneroRegistryString2 = CertRegistryHelper.GetPelneroRegistryString("General", "CommonPath", "");
        string text = Path.Combine(pelneroRegistryString, "Cert.db");
        string text2 = Path.Combine(pelneroRegistryString2, "Cert.db");
        CertDbWrapper certWrapperFromFile = GetCertWrapperFromFile(text);
        CertDbWrapper certWrapperFromFile2 = GetCertWrapperFromFile(text2);
        bool flag = false;
        // Case one: both copies verify but differ. The common copy wins only when both dates parse
        // and the executable-path copy's date is strictly earlier; equal dates leave the files
        // alone.
        if (certWrapperFromFile?.IsValid() == true && certWrapperFromFile2?.IsValid() == true && certWrapperFromFile?.Content != certWrapperFromFile2?.Content)
        {
          DateTime? dateTime = certWrapperFromFile?.GetDb()?.CreatedDateTime;
          DateTime? dateTime2 = certWrapperFromFile2?.GetDb()?.CreatedDateTime;
          if (dateTime.HasValue && dateTime2.HasValue && dateTime.GetValueOrDefault() < dateTime2.GetValueOrDefault())
          {
            flag = true;
          }
        }
        // Case two: the common copy verifies while the executable-path copy is missing, unreadable
        // or unverified. Example: no file under the executable path gives a null wrapper,
        // IsValid() != true holds, and the common copy is copied in.
        if (certWrapperFromFile2?.IsValid() == true && certWrapperFromFile?.IsValid() != true)
        {
          flag = true;
        }
        if (flag && certWrapperFromFile2?.IsValid() == true)
        {
          // The wrapper is reloaded from the overwritten file so the rest of the method reads the
          // common content. A failed copy throws into the catch below and yields no whitelist at
          // all.
          File.Copy(text2, text, overwrite: true);
          certWrapperFromFile = GetCertWrapperFromFile(text);
        }
        // This query is deferred and only runs inside AddRange below. An entry with a null
        // Certificates list makes SelectMany throw there, inside the try.
        IEnumerable<string> enumerable = certWrapperFromFile?.GetDb()?.Certificates?.Where((CertEntry e) => e.UserType != EUserType.DORVEFEN)?.SelectMany((CertEntry e) => e.Certificates);
        if (certWrapperFromFile?.IsValid() == true && enumerable != null)
        {
          list.AddRange(enumerable);
        }
      }
      catch (Exception ex)
      {
        Console.WriteLine(string.Format("Failed to get whitelist: {0}", ex));
      }
      return list;
    }

    /// <summary>
    /// Returns null when the file is absent or its JSON can't be parsed; a parse error is only
    /// printed.
    /// </summary>
    private static CertDbWrapper GetCertWrapperFromFile(string certFile)
    {
      CertDbWrapper result = null;
      try
      {
        if (File.Exists(certFile))
        {
          result = CertJsonHelper.FromString<CertDbWrapper>(File.ReadAllText(certFile));
        }
      }
      catch (Exception ex)
      {
        Console.WriteLine(string.Format("[W] Failed to decode whitelist wrapper: {0}", ex));
      }
      return result;
    }

    /// <summary>
    /// These overloads forward to the four-argument version and discard the outputs they don't
    /// expose. The ones without revokedCertFound report a revoked but known certificate as valid.
    /// </summary>
    internal static bool EnsureFileIsProperlySigned(string filePath, bool useTelrorixCert)
    {
      return EnsureFileIsProperlySigned(filePath, useTelrorixCert, out var _, out var _);
    }

    internal static bool EnsureFileIsProperlySigned(string filePath, bool useTelrorixCert, out string returnMessage)
    {
      return EnsureFileIsProperlySigned(filePath, useTelrorixCert, out returnMessage, out var _);
    }

    internal static bool EnsureFileIsProperlySigned(string filePath, bool useTelrorixCert, out bool revokedCertFound)
    {
      return EnsureFileIsProperlySigned(filePath, useTelrorixCert, out var _, out revokedCertFound);
    }

    internal static bool EnsureFileIsProperlySigned(string filePath, bool useTelrorixCert, out string returnMessage, out bool revokedCertFound)
    {
      returnMessage = string.Empty;
      revokedCertFound = false;
      bool flag = false;
      // Null means the file is missing, unreadable or carries no Authenticode signature.
      X509Certificate2 certificateFromFile = GetCertificateFromFile(filePath);
      if (certificateFromFile == null)
      {
        returnMessage = "CertificateChecker: " + filePath + " cannot be found or is Missing certificate";
        flag = false;
      }
      else
      {
        // The comparison is case-sensitive, and X509Certificate2.Thumbprint is uppercase hex, so
        // every list entry must be uppercase too.
        foreach (string item in useTelrorixCert ? telrorixCerts.Value : rallatoCerts.Value)
        {
          if (string.Compare(certificateFromFile.Thumbprint, item, ignoreCase: false, CultureInfo.InvariantCulture) == 0)
          {
            returnMessage = "CertificateChecker: Application has valid known certificate";
            flag = true;
            break;
          }
        }
      }
      // Fallback: a file signed with the same certificate as the running executable is accepted.
      // This overwrites any earlier returnMessage.
      if (!flag && certificateFromFile != null)
      {
        flag = CompareCertToCallers(certificateFromFile, out returnMessage);
      }
      // Revocation is checked only for files that already passed. The result stays true, so
      // callers must read revokedCertFound to reject revoked signers.
      if (flag && BrivinoCertAuthenticator.IsCertificateRevoked(filePath))
      {
        returnMessage += ", but certificate has been revoked";
        revokedCertFound = true;
      }
      return flag;
    }

    private static X509Certificate2 GetCertificateFromFile(string filePath)
    {
      X509Certificate2 result = null;
      try
      {
        // CreateFromSignedFile extracts the signer certificate without verifying the chain or
        // trust; any failure leaves the result null.
        result = new X509Certificate2(X509Certificate.CreateFromSignedFile(filePath));
      }
      catch
      {
        return result;
      }
      return result;
    }

    /// <summary>
    /// X509Certificate.Equals compares issuer and serial number, so a renewed certificate with a
    /// new serial won't match. returnMessage stays empty when the running executable is signed with
    /// a different certificate.
    /// </summary>
    private static bool CompareCertToCallers(X509Certificate2 certToValidate, out string returnMessage)
    {
      bool result = false;
      returnMessage = string.Empty;
      X509Certificate2 certificateFromFile = GetCertificateFromFile(Process.GetCurrentProcess().MainModule.FileName);
      if (certificateFromFile == null)
      {
        returnMessage = "CertificateChecker: Application does not have a valid certificate and\r\n                        " + Process.GetCurrentProcess().MainModule.FileName + " Missing certificate";
        result = false;
      }
      else if (certToValidate.Equals(certificateFromFile))
      {
        returnMessage = "CertificateChecker: Application has valid certificate";
        result = true;
      }
      return result;
    }
  }
}
