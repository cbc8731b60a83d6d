/*
 * Decides whether a file's Authenticode signer certificate is accepted. The signer's thumbprint is
 * matched against a built-in list for the product type plus thumbprints from a signed Cert.db
 * whitelist; failing that, the signer must equal the running executable's signer. An accepted file
 * is then rejected if WinVerifyTrust returns non-zero. Each product list is built once per
 * process, and UnmanagedPointer and the WinTrust structs carry the native call's arguments in
 * unmanaged memory.
 */
using Microsoft.Win32.SafeHandles;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace CertValidator
{
    /// <summary>
    /// Owns one HGlobal block holding a marshaled structure of pointerType, and frees it exactly
    /// once on dispose or finalization.
    /// </summary>
    sealed class UnmanagedPointer : IDisposable
    {
        private IntPtr m_ptr;
        private readonly Type pointerType;

        internal UnmanagedPointer(IntPtr ptr, Type ptrType)
        {
            m_ptr = ptr;
            pointerType = ptrType;
        }

        ~UnmanagedPointer()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // DestroyStructure runs first so that reference fields marshaled into the block are
            // released, then the block itself is freed. Zeroing the pointer makes any later
            // Dispose or finalizer call do nothing.
            if (m_ptr != IntPtr.Zero)
            {
                Marshal.DestroyStructure(m_ptr, pointerType);
                Marshal.FreeHGlobal(m_ptr);
                m_ptr = IntPtr.Zero;
            }
        }

        /// <summary>
        /// Lets the wrapper be passed straight to native calls. The address stays owned by the
        /// wrapper and is invalid once the wrapper is disposed.
        /// </summary>
        public static implicit operator IntPtr(UnmanagedPointer ptr)
        {
            return ptr.m_ptr;
        }
    }

    internal static class BrivinoCertAuthenticator
    {
        //Below is from
        //http://msdn.microsoft.com/en-us/library/ms537359.aspx
        //and
        //http://msdn.microsoft.com/en-us/library/ms537361.aspx
        //to fix a Marshaling error which occured and cost this
        //process all night. Only slightly confusing.
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct WinTrustFileInfo
        {
            /// <summary>
            /// The constructor sets this to the marshaled size of the struct so the native side can
            /// tell which layout it was given.
            /// </summary>
            public UInt32 cbStruct;
            /// <summary>
            /// With CharSet.Unicode this marshals the path as a wide-string pointer allocated by
            /// the marshaler, which DestroyStructure later frees.
            /// </summary>
            [MarshalAs(UnmanagedType.LPTStr)]
            public string pcwszFilePath;
            public IntPtr hFile;
            public IntPtr pgKnownSubject;

            public WinTrustFileInfo(string fileName)
            {
                cbStruct = (uint) Marshal.SizeOf(typeof(WinTrustFileInfo));
                pcwszFilePath = fileName;
                pgKnownSubject = IntPtr.Zero;
                hFile = IntPtr.Zero;
            }
        }

        /// <summary>
        /// Owns the unmanaged copy of the file info in pInfoStruct. Because this is a struct, every
        /// copy shares that pointer.
        /// </summary>
        internal struct WinTrustData : IDisposable
        {
            public uint cbStruct;
            public IntPtr pPolicyCallbackData;
            public IntPtr pSIPCallbackData;
            public UiChoice dwUIChoice;
            public RevocationCheckStates fdwRevocationChecks;
            public UnionChoice dwUnionChoice;
            public IntPtr pInfoStruct;
            public StateAction dwStateAction;
            public IntPtr hWVTStateData;
            public IntPtr pwszURLReference;
            public TrustProviderStates dwProvFlags;
            public UIContext dwUIContext;

            // constructor
            public WinTrustData(WinTrustFileInfo fileInfo)
            {
                cbStruct = (uint) Marshal.SizeOf(typeof (WinTrustData));

                // The file info gets its own HGlobal block because the native structure holds a
                // pointer to it. false is passed because the fresh block has no earlier contents
                // to release.
                pInfoStruct = Marshal.AllocHGlobal(Marshal.SizeOf(typeof (WinTrustFileInfo)));
                Marshal.StructureToPtr(fileInfo, pInfoStruct, false);
                // File tells the native side that pInfoStruct points to a WinTrustFileInfo, and
                // Dispose relies on the same value to decide how to free it.
                dwUnionChoice = UnionChoice.File;

                pPolicyCallbackData = IntPtr.Zero;
                pSIPCallbackData = IntPtr.Zero;
                dwUIChoice = UiChoice.NoUI;
                fdwRevocationChecks = RevocationCheckStates.None;
                //this flag fixes an error where cert won't validate on windows 7 pcs
                //it's not the best security, but better than not verifying at all
                dwStateAction = StateAction.Ignore;
                hWVTStateData = IntPtr.Zero;
                dwProvFlags = TrustProviderStates.Safer;
                dwUIContext = UIContext.Execute;
            }

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }

            private void Dispose(bool disposing)
            {
                if (pInfoStruct != IntPtr.Zero)
                {
                    // Freeing is tied to the File union case, which is the only one the
                    // constructor sets.
                    if (dwUnionChoice == UnionChoice.File)
                    {
                        Marshal.DestroyStructure(pInfoStruct, typeof (WinTrustFileInfo));
                        Marshal.FreeHGlobal(pInfoStruct);
                        pInfoStruct = IntPtr.Zero;
                    }
                }
            }
        }

        /// <summary>
        /// Numbering starts at 1, so NoUI is 2 and NoGood is 4, and the native call receives these
        /// raw numbers.
        /// </summary>
        internal enum UiChoice
        {
            All = 1,
            NoUI,
            NoBad,
            NoGood
        }

        internal enum RevocationCheckStates
        {
            None = 0,
            WholeChain
        }

        internal enum UnionChoice
        {
            File = 1,
            Catalog,
            Blob,
            Signer,
            Cert
        }

        internal enum TrustProviderStates
        {
            UseIE4Trust = 0x1,
            NoIE4Chain = 0x2,
            NoPolicyUsage = 0x4,
            RevocationCheckNone = 0x10,
            RevocationCheckEndCert = 0x20,
            RevocationCheckChain = 0x40,
            RecovationCheckChainExcludeRoot = 0x80,
            Safer = 0x100, // for SAFER hashing only
            HashOnly = 0x200,
            UseDefaultOSVerCheck = 0x400,
            LifetimeSigning = 0x800
        }

        internal enum StateAction
        {
            Ignore,
            Verify,
            Close,
            AutoCache,
            AutoCacheFlush
        }

        internal enum UIContext
        {
            Execute = 0,
            Install
        }

        /// <summary>
        /// Parsed into a Guid and copied to unmanaged memory as the action ID argument of
        /// WinVerifyTrust.
        /// </summary>
        private const String WINTRUST_ACTION_GENERIC_VERIFY_V2_GUID_STRING = "{00AAC56B-CD44-11d0-8CC2-00C04FC295EE}";

        /// <summary>
        /// The native status comes back unchanged as a uint, and 0 means the file verified.
        /// </summary>
        [DllImport("Wintrust.dll", PreserveSig = true, SetLastError = false, EntryPoint = "WinVerifyTrust")]
        static extern uint WinVerifyTrust(IntPtr hWnd, IntPtr pgActionID, IntPtr pWinTrustData);


        //     <summary>
        //         returns true is certificate has been revoked
        //     </summary>
        //     <param name="fileName"></param>
        //     <returns></returns>
        public static bool IsCertificateRevoked(string fileName)
        {
            // EnsureFileIsProperlySigned sets revokedCertFound from this result, so any non-zero
            // status ends up reported there, not only a revocation.
            var isCertificateRevoked = true;

            //returns 0 when the certificate is good
            //since we only care if it's revoked
            //any other value and we return true

            //For future reference, the below if false would give
            //non-zero values when the cert wasn't good:

            //0x800B010C: A certification chain processed correctly but terminated in a root certificate 
            //which is not trusted by the trust provider.

            //0x800B0109: A certificate chain could not be built to a trusted root authority.

            //0x800B0101: A certificate chained correctly, but the root CA was not trusted,
            //possibly due to a policy setting.

            //0x80092004: Cannot find object or property.
            if (WinVerifyTrust(fileName) == 0)
            {
                isCertificateRevoked = false;
            }

            return isCertificateRevoked;
        }

        /// <summary>
        /// Copies the action GUID and the trust data into separate blocks and calls the native
        /// function while all of them are still alive.
        /// </summary>
        private static UInt32 WinVerifyTrust(String fileName)
        {
            var wintrustFileinfo = new WinTrustFileInfo(fileName);
            var guid = new Guid(WINTRUST_ACTION_GENERIC_VERIFY_V2_GUID_STRING);
            uint pass;

            // After the call the using blocks dispose in reverse order: the trust data block, then
            // the GUID block, then wintrustData, which frees the file info block and its path
            // string.
            using (var wintrustData = new WinTrustData(wintrustFileinfo))
            using (var pGuid = new UnmanagedPointer(Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Guid))), typeof(Guid)))
            using (var pWinTrustData = new UnmanagedPointer(
                               Marshal.AllocHGlobal(Marshal.SizeOf(typeof(WinTrustData))),
                               typeof(WinTrustData)))
            {
                IntPtr ptrGuid = pGuid;
                IntPtr ptrWinTrustData = pWinTrustData;

                Marshal.StructureToPtr(guid, ptrGuid, true);
                // The struct is copied by value, so the native data points to the same pInfoStruct
                // block that wintrustData frees on dispose.
                Marshal.StructureToPtr(wintrustData, ptrWinTrustData, true);

                pass = WinVerifyTrust(IntPtr.Zero, ptrGuid, ptrWinTrustData);
            }

            return pass;
        }
    }
    internal static class CertificateChecker
    {
        enum EPmsType
        {
            Rallato = 0,
            Ezd
        }
        /// <summary>
        /// Tags each whitelist entry, and entries tagged DORVEFEN are dropped when
        /// GetWhitelistCertificates collects thumbprints.
        /// </summary>
        public enum EUserType
        {
            RALLATO = 1,
            Internal = 2,
            DORVEFEN = 3
        };

        public class CertEntry
        {
            public string UserName
            {
                get; set;
            }
            public EUserType UserType
            {
                get; set;
            }
            public List<string> Certificates
            {
                get; set;
            }
        }
        public class CertDb
        {
            public string CreatedDate
            {
                get; set;
            }
            /// <summary>
            /// Holds the parsed CreatedDate. It is filled on the first read of CreatedDateTime and
            /// never refreshed, so changing CreatedDate afterwards has no effect.
            /// </summary>
            private DateTime? createdDate;
            public DateTime CreatedDateTime
            {
                get
                {
                    if (!createdDate.HasValue)
                    {
                        DateTime d;
                        // An unparseable or null date becomes DateTime.MinValue, so that database
                        // compares as older than any dated one.
                        if (!DateTime.TryParse(CreatedDate, out d))
                        {
                            d = DateTime.MinValue;
                        }
                        createdDate = d;
                    }
                    return createdDate ?? DateTime.MinValue;
                }
            }
            public List<CertEntry> Certificates
            {
                get; set;
            }
        }
        public class CertDbWrapper
        {
            public string Signature
            {
                get; set;
            }
            public string Content
            {
                get; set;
            }
            public CertDb GetDb()
            {
                // Content is decoded twice: first as a string value, then that string is decoded
                // as CertDb. The signed text is therefore itself the encoded database.
                return CertJsonHelper.FromString<CertDb>(CertJsonHelper.FromString<string>(Content));
            }
            public bool IsValid()
            {
                // The signature covers the exact UTF-8 bytes of Content, so any change to the
                // text, even whitespace, fails the check. A null Content throws here, and
                // GetWhitelistCertificates catches that exception.
                var contentBytes = System.Text.Encoding.UTF8.GetBytes(Content);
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

        /// <summary>
        /// Built-in thumbprints, which GetCerts groups per EPmsType.
        /// </summary>
        const string rallatoG7ezd12 = "5E33BC9FCBC1F61D54B31D69FDF32DF1C77BF042";
        const string rallatoPreG7 = "082F61A6099F2C3C79B13AE3D219EF3B6463DD76";
        const string rallatoG74ezd123 = "66C12948400F41FB6829BE0093F13EAA006A3D2A";
        const string ezdPre12 = "B2B96703FC895CD5D4FA4797F3EC4E520280A2B0";
		const string rallatoCertExpires13Nov2025 = "9F9603485F10ABB98EAA1E5646B54AB503BCA11D";

		/// <summary>
		/// The Rallato and Ezd lists share three built-in thumbprints and differ in one. Any other
		/// pmsType gets only the whitelist.
		/// </summary>
		private static List<string> GetCerts(EPmsType pmsType)
        {
            List<string> certs = new List<string>();
            if (pmsType == EPmsType.Rallato)
            {
                certs.AddRange(new string[] { rallatoG7ezd12, rallatoPreG7, rallatoG74ezd123, rallatoCertExpires13Nov2025});
            }
            else if (pmsType == EPmsType.Ezd)
            {
                certs.AddRange(new string[] { rallatoG7ezd12, ezdPre12, rallatoG74ezd123, rallatoCertExpires13Nov2025 });
            }
            certs.AddRange(GetWhitelistCertificates(pmsType));
            return certs;
        }

        /// <summary>
        /// Each list is built on first use and kept for the life of the process, so Cert.db is read
        /// at most once per product type.
        /// </summary>
        static Lazy<List<string>> rallatoCerts = new Lazy<List<string>>(() => GetCerts(EPmsType.Rallato));
        static Lazy<List<string>> ezdCerts = new Lazy<List<string>>(() => GetCerts(EPmsType.Ezd));
        
        /// <summary>
        /// Chooses between the Cert.db copy beside the executable and the common copy, and
        /// refreshes the local copy from the common one when needed. It returns the thumbprints of
        /// the chosen valid copy. Failures are logged, and whatever was gathered is returned.
        /// </summary>
        private static IEnumerable<string> GetWhitelistCertificates(EPmsType pmsType)
        {
            var returnList = new List<string>();
            try
            {
                var rallatoExePath = CertRegistryHelper.GetPelneroRegistryString("General", "ExePath", "");
                var rallatoCommonPath = CertRegistryHelper.GetPelneroRegistryString("General", "CommonPath", "");

                // An empty registry value makes Path.Combine return just "Cert.db", which then
                // resolves against the current directory.
                var rallatoCertFile = Path.Combine(rallatoExePath, "Cert.db");
                var rallatoCommonCertFile = Path.Combine(rallatoCommonPath, "Cert.db");

                var rallatoCertDbWrapper = GetCertWrapperFromFile(rallatoCertFile);
                var commonCertDbWrapper = GetCertWrapperFromFile(rallatoCommonCertFile);

                bool rallatoCopied = false;
                // First case: both copies verify and differ, and the local one was created
                // earlier, so the common copy replaces it. The null-lifted comparison is false if
                // either database fails to decode, which keeps the local copy.
                if (rallatoCertDbWrapper?.IsValid() == true && commonCertDbWrapper?.IsValid() == true)
                {
                    if (rallatoCertDbWrapper?.Content != commonCertDbWrapper?.Content)
                    {
                        if (rallatoCertDbWrapper?.GetDb()?.CreatedDateTime < commonCertDbWrapper?.GetDb()?.CreatedDateTime)
                        {
                            rallatoCopied = true;
                        }
                    }
                }

                //we already checked common was valid if rallato is valid
                if (commonCertDbWrapper?.IsValid() == true)
                {
                    // Second case: the common copy verifies but the local one is missing or fails
                    // verification, so the common copy replaces it.
                    if (rallatoCertDbWrapper?.IsValid() != true)
                    {
                        rallatoCopied = true;
                    }                    
                }
                if (rallatoCopied && commonCertDbWrapper?.IsValid() == true)
                {
                    try
                    {
                        // Overwrites the local file and rereads it, so the later validity check
                        // runs on what was actually written.
                        File.Copy(rallatoCommonCertFile, rallatoCertFile, true);
                        rallatoCertDbWrapper = GetCertWrapperFromFile(rallatoCertFile);
                    }
                    catch (Exception copyEx)
                    {
                        Console.WriteLine($"[W] Failed to update local whitelist: {copyEx}");
                        // If the copy fails, the common copy is used from memory for this run and
                        // the local file is left as it was.
                        rallatoCertDbWrapper = commonCertDbWrapper;
                    }
                }

                // Collects thumbprints from every entry except DORVEFEN ones. A null anywhere
                // along the chain leaves certs null.
                var certs = rallatoCertDbWrapper?.GetDb()?.Certificates?.Where(e => e.UserType != EUserType.DORVEFEN)?.SelectMany(e => e.Certificates);

                // The selected copy must still verify, so an invalid local copy with no valid
                // common copy contributes nothing.
                if (rallatoCertDbWrapper?.IsValid() == true && certs != null)
                {
                    returnList.AddRange(certs);
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine($"Failed to get whitelist: {ex}");
            }

            return returnList;
        }

        private static CertDbWrapper GetCertWrapperFromFile(string certFile)
        {
            CertDbWrapper certDbWrapper = null;
            try
            {
                if (File.Exists(certFile))
                {
                    // A missing file returns null without logging. A file that exists but cannot
                    // be read or decoded is logged and also returns null.
                    certDbWrapper = CertJsonHelper.FromString<CertDbWrapper>(File.ReadAllText(certFile));
                }
            }
            catch(Exception ex)
            {
                Console.WriteLine($"[W] Failed to decode whitelist wrapper: {ex}");
            }
            return certDbWrapper;
        }

        /// <summary>
        /// Validates that a file has the RALLATO Certificate
        /// </summary>
        /// <param name="filePath">The relative or absolute path of the file to validate</param>
        /// <param name="useEzdCert"></param>
        /// <returns>True if File has the RALLATO Certificate, otherwise false</returns>
        internal static bool EnsureFileIsProperlySigned(string filePath, bool useEzdCert)
        {
            var returnMessage = string.Empty;
            var revokedCertFound = false;

            return EnsureFileIsProperlySigned(filePath, useEzdCert, out returnMessage, out revokedCertFound);
        }

        internal static bool EnsureFileIsProperlySigned(string filePath, bool useEzdCert, out string returnMessage)
        {
            var revokedCertFound = false;

            return EnsureFileIsProperlySigned(filePath, useEzdCert, out returnMessage, out revokedCertFound);
        }

        internal static bool EnsureFileIsProperlySigned(string filePath, bool useEzdCert, out bool revokedCertFound)
        {
            var returnMessage = string.Empty;

            return EnsureFileIsProperlySigned(filePath, useEzdCert, out returnMessage, out revokedCertFound);
        }

        internal static bool EnsureFileIsProperlySigned(string filePath, bool useEzdCert, out string returnMessage, out bool revokedCertFound)
        {
            returnMessage = String.Empty;
            revokedCertFound = false;
            bool isCertificateValid = false;

            X509Certificate2 certToValidate = GetCertificateFromFile(filePath);

            // A null certificate means the file is unsigned, unreadable or missing. This returns
            // before the lists are built, so revokedCertFound stays false.
            if (certToValidate == null)
            {
                isCertificateValid = false;
                returnMessage = "CertificateChecker: " + filePath + " cannot be found or is Missing certificate";
                return isCertificateValid;
            }

            var certs = useEzdCert ? ezdCerts.Value : rallatoCerts.Value;

            foreach (var cert in certs)
            {
                // The comparison is case-sensitive, and Thumbprint yields upper-case hex, so a
                // whitelist entry written in lower case never matches.
                if (String.Compare(certToValidate.Thumbprint, cert, false, CultureInfo.InvariantCulture) == 0)
                {
                    returnMessage = "CertificateChecker: Application has valid known certificate";
                    isCertificateValid = true;
                    break;
                }
            }

            if (!isCertificateValid)
            {

                isCertificateValid = CompareCertToCallers(certToValidate, out returnMessage);
            }

            // Only files that passed one of the certificate matches reach the native check. A
            // non-zero result turns the acceptance into a rejection with revokedCertFound set.
            if (isCertificateValid && BrivinoCertAuthenticator.IsCertificateRevoked(filePath))
            {
                returnMessage = returnMessage + ", but certificate has been revoked";

                revokedCertFound = true;
                isCertificateValid = false;
            }

            return isCertificateValid;
        }

        /// <summary>
        /// CreateFromSignedFile throws for unsigned or missing files, and the catch maps every such
        /// failure to null.
        /// </summary>
        private static X509Certificate2 GetCertificateFromFile(string filePath)
        {
            X509Certificate2 certificate = null;

            try
            {
                certificate = new X509Certificate2(X509Certificate.CreateFromSignedFile(filePath));
            }
            catch
            {

                return certificate;
            }

            return certificate;
        }

        /// <summary>
        /// Accepts a file signed by the same certificate as the running process;
        /// X509Certificate.Equals compares issuer and serial number. If the executable is signed
        /// but the certificates differ, the result is false and the message is empty.
        /// </summary>
        private static bool CompareCertToCallers(X509Certificate2 certToValidate, out string returnMessage)
        {
            bool isCertificateValid = false;
            returnMessage = string.Empty;

            var currentExePath = Process.GetCurrentProcess().MainModule.FileName;
            var currentExeCert = GetCertificateFromFile(currentExePath);

            if (currentExeCert == null)
            {
                returnMessage = @"CertificateChecker: Application does not have a valid certificate and
                        " + Process.GetCurrentProcess().MainModule.FileName + " Missing certificate";
                isCertificateValid = false;
            }
            else if (certToValidate.Equals(currentExeCert))
            {
                returnMessage = "CertificateChecker: Application has valid certificate";
                isCertificateValid = true;
            }

            return isCertificateValid;
        }
    }
}
