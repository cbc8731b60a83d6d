/*
 * Checks a file's Authenticode signature through the Windows WinVerifyTrust API and reports any
 * failed check as revocation. IsCertificateRevoked calls the managed WinVerifyTrust wrapper. The
 * wrapper builds a WinTrustFileInfo for the path and wraps it in a WinTrustData. It then copies
 * the action GUID and the data block into unmanaged buffers and passes both pointers to the native
 * function. The buffers are owned by UnmanagedPointer and WinTrustData and are freed when the
 * using blocks end. The nested structs and enums mirror the native layouts, so field order and
 * values must match.
 */
namespace CertValidator
{
    using System;
    using System.Runtime.InteropServices;

    internal static class BrivinoCertAuthenticator
    {
        #region Internals

        /// <summary>
        /// Parsed into a Guid on every check and passed by pointer as the action identifier.
        /// </summary>
        private const String WINTRUST_ACTION_GENERIC_VERIFY_V2_GUID_STRING = "{00AAC56B-CD44-11d0-8CC2-00C04FC295EE}";

        /// <summary>
        /// Raw import; callers use the string overload of the same name, which builds both pointer
        /// arguments.
        /// </summary>
        [DllImport("Wintrust.dll", EntryPoint = "WinVerifyTrust")]
        private static extern UInt32 WinVerifyTrust(IntPtr hWnd, IntPtr pgActionID, IntPtr pWinTrustData);

        /// <summary>
        /// Has this file been marked as being revoked
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <returns></returns>
        public static bool IsCertificateRevoked(String fileName)
        {
            // Starting at true means any outcome other than an explicit zero status is reported as
            // revoked.
            bool isRevoked = true; // Default to certificate is revoked

            uint status = WinVerifyTrust(fileName);

            // Zero is the only passing status, so an unsigned file or one whose signature fails to
            // verify also returns true here.
            if (status == 0) // Return status is 0 || ERROR_SUCCESS
            {
                isRevoked = false; // certificate passed the revocation test
            }

            return isRevoked;
        }

        // http://msdn.microsoft.com/en-us/library/aa383175(VS.85).aspx
        [StructLayout(LayoutKind.Sequential)]
        internal struct WinTrustFileInfo
        {
            /// <summary>
            /// Holds the marshalled size, which the constructor sets, so the native side can read
            /// the struct at its expected size.
            /// </summary>
            public UInt32 cbStruct;

            /// <summary>
            /// Marshalled as a native string pointer, allocated when the struct is copied into
            /// unmanaged memory.
            /// </summary>
            [MarshalAs(UnmanagedType.LPTStr)]
            public String pcwszFilePath;

            /// <summary>
            /// Left zero so the API opens the file by path itself.
            /// </summary>
            public IntPtr hFile;

            public IntPtr pgKnownSubject;

            public WinTrustFileInfo(String fileName)
            {
                // Marshal.SizeOf is used because the string field marshals as a pointer, not as
                // managed data.
                this.cbStruct = (UInt32)Marshal.SizeOf(typeof(WinTrustFileInfo));
                this.pcwszFilePath = fileName;
                this.pgKnownSubject = IntPtr.Zero;
                this.hFile = IntPtr.Zero;
            }
        }

        // http://msdn.microsoft.com/en-us/library/aa382380(VS.85).aspx
        internal enum StateAction
        {
            /// <summary>
            /// Ignore makes each call self-contained with no state handle, which is why the wrapper
            /// never makes a second Close call.
            /// </summary>
            Ignore = 0x00000000,
            Verify = 0x00000001,

            /// <summary>
            /// A code path should be taken where the WinVerifyTrust call is to release state data.
            /// This state requires the WinVerifyTrust function to be called again with
            /// dwStateAction set to WTD_STATEACTION_CLOSE to release memory. This advanced
            /// operation should most typically only be required when performing complex trust verifications.
            /// Other special provider functionality is also enabled by using advanced operations.
            /// </summary>
            Close = 0x00000002,
            AutoCache = 0x00000003,
            AutoCacheFlush = 0x00000004
        }

        // http://msdn.microsoft.com/en-us/library/aa382373(VS.85).aspx
        internal enum UIContext
        {
            Execute = 0,
            Install = 1
        }

        // http://msdn.microsoft.com/en-us/library/aa382384(VS.85).aspx
        // dwProvFlags values   
        internal enum TrustProviderStates
        {
            /// <summary>
            /// Bit flags for dwProvFlags; only Safer is used by the WinTrustData constructor.
            /// </summary>
            UseIE4Trust = 0x00000001,
            NoIE4Chain = 0x00000002,
            NoPolicyUsage = 0x00000004,
            RevocationCheckNone = 0x00000010,
            RevocationCheckEndCert = 0x00000020,
            RevocationCheckChain = 0x00000040,
            RecovationCheckChainExcludeRoot = 0x00000080,
            Safer = 0x00000100,
            HashOnly = 0x00000200,
            UseDefaultOSVerCheck = 0x00000400,
            LifetimeSigning = 0x00000800,
        }

        // http://msdn.microsoft.com/en-us/library/aa382376(VS.85).aspx
        // WINTRUST_DATA.dwUnionChoice
        internal enum UnionChoice
        {
            /// <summary>
            /// File is 1 and the rest auto-increment to 2 through 5, matching the native union
            /// selector.
            /// </summary>
            File = 1,
            Catalog,
            Blob,
            Signer,
            Cert,
        }

        // http://msdn.microsoft.com/en-us/library/aa382375(VS.85).aspx
        // WINTRUST_DATA.fdwRevocationChecks
        internal enum RevocationCheckStates
        {
            /// <summary>
            /// None is 0 and WholeChain is 1; the constructor picks None.
            /// </summary>
            None = 0,
            WholeChain,
        }

        // http://msdn.microsoft.com/en-us/library/aa382378(VS.85).aspx
        // for telling the trust provider what kind of UI to show the user.
        internal enum UiChoice
        {
            /// <summary>
            /// Values run from 1 to 4; the constructor picks NoUI so no dialog can appear.
            /// </summary>
            All = 1,
            NoUI,
            NoBad,
            NoGood
        }

        // http://msdn.microsoft.com/en-us/library/aa382379(VS.85).aspx
        // WINTRUST_DATA 
        // http://www.pinvoke.net/default.aspx/Structures.WinTrustData - this wasn't working
        [StructLayout(LayoutKind.Sequential)]
        internal struct WinTrustData : IDisposable
        {
            /// <summary>
            /// Field order mirrors the native layout, and the enums marshal as 32-bit integers in
            /// their slots.
            /// </summary>
            public UInt32 cbStruct;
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

            /// <summary>
            /// Allocates an unmanaged copy of the file info, which only Dispose frees; ": this()"
            /// zeroes every field before the assignments.
            /// </summary>
            public WinTrustData(WinTrustFileInfo fileInfo)
                : this()
            {
                this.cbStruct = (UInt32)Marshal.SizeOf(typeof(WinTrustData));

                this.pInfoStruct = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(WinTrustFileInfo)));
                // false is passed because the block is fresh and holds no old structure to
                // destroy; the path string gets its own native allocation here.
                Marshal.StructureToPtr(fileInfo, this.pInfoStruct, false);

                this.dwUnionChoice = UnionChoice.File;

                this.pPolicyCallbackData = IntPtr.Zero;
                this.pSIPCallbackData = IntPtr.Zero;

                // No UI, no revocation checks, no state handle, the Safer flag and an execute
                // context.
                this.dwUIChoice = UiChoice.NoUI;
                this.fdwRevocationChecks = RevocationCheckStates.None;
                this.dwStateAction = StateAction.Ignore;
                this.hWVTStateData = IntPtr.Zero;
                this.dwProvFlags = TrustProviderStates.Safer;
                this.dwUIContext = UIContext.Execute;
            }

            public void Dispose()
            {
                this.Dispose(true);
                GC.SuppressFinalize(this);
            }

            private void Dispose(Boolean disposing)
            {
                // Pairs the free with the File allocation; zeroing the pointer afterwards makes a
                // repeat call skip it.
                if (this.pInfoStruct != IntPtr.Zero && this.dwUnionChoice == UnionChoice.File)
                {
                    Marshal.DestroyStructure(this.pInfoStruct, typeof(WinTrustFileInfo));
                    Marshal.FreeHGlobal(this.pInfoStruct);
                    this.pInfoStruct = IntPtr.Zero;
                }
            }
        }

        /// <summary>
        /// Returns the raw native status, where 0 means the signature verified.
        /// </summary>
        internal static UInt32 WinVerifyTrust(String fileName)
        {
            uint status;
            Guid wintrust_action_generic_verify_v2 = new Guid(WINTRUST_ACTION_GENERIC_VERIFY_V2_GUID_STRING);

            var fileInfo = new WinTrustFileInfo(fileName);
            // The usings are disposed in reverse order after the native call, freeing the data
            // block, the GUID buffer and the file info.
            using (var trustData = new WinTrustData(fileInfo))
            using (UnmanagedPointer guidPtr = new UnmanagedPointer(Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Guid))), typeof(Guid)))
            using (UnmanagedPointer wvtDataPtr = new UnmanagedPointer(Marshal.AllocHGlobal(Marshal.SizeOf(typeof(WinTrustData))), typeof(WinTrustData)))
            {
                IntPtr pGUID = (IntPtr)guidPtr;
                IntPtr wvtData = (IntPtr)wvtDataPtr;

                Marshal.StructureToPtr(wintrust_action_generic_verify_v2, pGUID, true);
                // The copied block carries the pInfoStruct pointer, so the native call reaches the
                // file info through it.
                Marshal.StructureToPtr(trustData, wvtData, true);

                // A zero window handle goes with the no-UI choice.
                status = WinVerifyTrust(IntPtr.Zero, pGUID, wvtData);
            }

            return status;
        }
        #endregion ~ Internals
    }

}
