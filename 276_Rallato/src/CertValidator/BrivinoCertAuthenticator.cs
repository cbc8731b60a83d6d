using System;
using System.Runtime.InteropServices;

namespace CertValidator
{
    internal static class BrivinoCertAuthenticator
    {
        // action id of the generic Authenticode verification policy
        private const string WINTRUST_ACTION_GENERIC_VERIFY_V2_GUID_STRING = "{00AAC56B-CD44-11d0-8CC2-00C04FC295EE}";

        /// <summary>Check to see if the signed file's certificate has been revoked</summary>
        /// <param name="fileName">the fully qualified path to the file to check</param>
        /// <returns>true if revoked, false if not                  </returns>
        public static bool IsCertificateRevoked(string fileName)
        {
            // default to true (defaulting to false is not the safe way to go
            bool retVal = true;

            // now call the method and see what it says
            if (0 == WinVerifyTrust(fileName))
            {
                // output code 0 means the certificate is trusted, i.e. not revoked
                retVal = false;
            }

            // return the answer we have
            return retVal;
        }

        // this is the Windows API method we need to call
        [DllImport("Wintrust.dll", EntryPoint = "WinVerifyTrust")]
        static extern UInt32 WinVerifyTrust(
            IntPtr hWnd,
            IntPtr pgActionID,
            IntPtr pWinTrustData
            );

        // marshals the action id and the trust data to unmanaged memory
        // and asks Windows to verify the file
        internal static UInt32 WinVerifyTrust(string fileName)
        {
            Guid actionId = new Guid(WINTRUST_ACTION_GENERIC_VERIFY_V2_GUID_STRING);
            WinTrustFileInfo fileInfo = new WinTrustFileInfo(fileName);

            // Three unmanaged blocks are used: the action GUID, the trust data, and inside the
            // trust data the file info. All are freed when the using blocks end.
            using (WinTrustData trustData = new WinTrustData(fileInfo))
            using (UnmanagedPointer guidPtr = new UnmanagedPointer(Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Guid))), typeof(Guid)))
            using (UnmanagedPointer trustDataPtr = new UnmanagedPointer(Marshal.AllocHGlobal(Marshal.SizeOf(typeof(WinTrustData))), typeof(WinTrustData)))
            {
                IntPtr pGuid = guidPtr;
                IntPtr pTrustData = trustDataPtr;
                // The true argument destroys whatever the newly allocated block holds; the blocks
                // from AllocHGlobal are uninitialised, so this relies on a struct with no
                // reference fields.
                Marshal.StructureToPtr(actionId, pGuid, true);
                // The copy carries pInfoStruct by value; only the trustData instance frees it, so
                // the copy must not be freed as well.
                Marshal.StructureToPtr(trustData, pTrustData, true);
                // A null window handle makes WinVerifyTrust run without a parent window.
                return WinVerifyTrust(IntPtr.Zero, pGuid, pTrustData);
            }
        }


        // simplified input parameters to a call to WinVerifyTrust()
        // this class encapsulates the pointer to the data with
        // properties and the Marshal class has the job of serializing
        // the properties into an unmanaged data structure that Windows
        // can consume
        internal struct WinTrustFileInfo
        {
            // size of this structure
            public UInt32 cbStruct;

            // pointer to the file path (has to be unicode)
            [MarshalAs(UnmanagedType.LPTStr)]
            public string pcwszFilePath;

            // not sure what this parameter is for, but it needs to be IntPtr.Zero
            public IntPtr hFile;

            // not sure what this parameter is for, but it needs to be IntPtr.Zero
            public IntPtr pgKnownSubject;

            // this is the constructor we will use to populate our structure
            // with initialization values
            public WinTrustFileInfo(string fileName)
            {
                // fill in known values as we load this
                cbStruct = (UInt32)Marshal.SizeOf(typeof(WinTrustFileInfo));
                // The path is marshalled as a native string pointer, so cbStruct must match the
                // unmanaged layout for this process's bitness.
                pcwszFilePath = fileName;
                pgKnownSubject = IntPtr.Zero;
                hFile = IntPtr.Zero;
            }
        }

        /// <summary>
        /// This is the main data structure we pass to WinVerifyTrust()
        /// It holds  property pointer to the file structure so it can
        /// be deconstructed and marshaled to unmanaged memory.
        /// </summary>
        internal struct WinTrustData : IDisposable
        {
            #region default values

            public uint cbStruct;
            public IntPtr pPolicyCallbackData;
            public IntPtr pSIPCallbackData;
            public UiChoice dwUIChoice;
            public RevocationCheckStates fdwRevocationChecks;
            /// <summary>
            /// indicates whether the input data structure is passed as a file, a catalog
            /// or a blob. We use file.
            /// </summary>
            public UnionChoice dwUnionChoice;
            /// <summary>pointer to input data struct</summary>
            public IntPtr pInfoStruct;
            public StateAction dwStateAction;
            public IntPtr hWVTStateData;
            public IntPtr pwszURLReference;
            public TrustProviderStates dwProvFlags;
            public UIContext dwUIContext;

            #endregion default values
            #region constructor

            /// <summary>Initializes a new instance of the WinTrustData class.</summary>
            /// <param name="fileInfo"></param>
            public WinTrustData(WinTrustFileInfo fileInfo)
            {
                // populate the data we know
                cbStruct = (UInt32)Marshal.SizeOf(typeof(WinTrustData));
                // Allocated here and released only by Dispose; a WinTrustData that is never
                // disposed leaks this block.
                pInfoStruct = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(WinTrustFileInfo)));
                // DestroyStructure in Dispose frees the path string this marshalling allocates.
                Marshal.StructureToPtr(fileInfo, pInfoStruct, false);
                dwUnionChoice = UnionChoice.File;

                // these are all well known initialization values that indicate
                // we don't want this call to put up any UI and we are not initializing
                // or closing any sessions so it should just check the trust and return
                pPolicyCallbackData = IntPtr.Zero;
                pSIPCallbackData = IntPtr.Zero;
                dwUIChoice = UiChoice.NoUI;
                // No revocation check is requested in these flags, so despite the method name a
                // revoked certificate may still be reported as trusted.
                fdwRevocationChecks = RevocationCheckStates.None;
                dwStateAction = StateAction.Ignore;
                hWVTStateData = IntPtr.Zero;

                // use the SAFER trust provider set of checks on digital signatures
                dwProvFlags = TrustProviderStates.Safer;

                dwUIContext = UIContext.Execute;
            }

            #endregion constructor
            #region implementation

            /// <summary>
            /// We need to deconstruct our internal structure into the unmanaged structure
            /// that Windows is expecting and free up any memory we allocated in the process
            /// </summary>
            public void Dispose()
            {
                Dispose(true);
                // A struct has no finalizer, so this call has no effect. Because Dispose runs on
                // the copy held by the using statement, fields cleared here are not seen in other
                // copies.
                GC.SuppressFinalize(this);
            }

            /// <summary>dispose called in struct, so dispose and no finaliser </summary>
            /// <param name="disposing">true if must dispose, false if manually finalize</param>
            private void Dispose(bool disposing)
            {
                if (pInfoStruct != IntPtr.Zero &&
                        dwUnionChoice == UnionChoice.File)
                {
                    Marshal.DestroyStructure(pInfoStruct, typeof(WinTrustFileInfo));
                    Marshal.FreeHGlobal(pInfoStruct);
                    pInfoStruct = IntPtr.Zero;
                }
            }

            #endregion implementation
        }

        #region work flags
        /// <summary>
        /// Values and order must match the native WinTrust constants; they are marshalled as raw
        /// integers.
        /// </summary>
        internal enum RevocationCheckStates
        {
            None,
            WholeChain
        }
        internal enum StateAction
        {
            Ignore,
            Verify,
            Close,
            AutoCache,
            AutoCacheFlush
        }
        /// <summary>
        /// Bit flags that may be combined; Safer is the only one used here.
        /// </summary>
        internal enum TrustProviderStates
        {
            UseIE4Trust = 1,
            NoIE4Chain = 2,
            NoPolicyUsage = 4,
            RevocationCheckNone = 16,
            RevocationCheckEndCert = 32,
            RevocationCheckChain = 64,
            RecovationCheckChainExcludeRoot = 128,
            Safer = 256,
            HashOnly = 512,
            UseDefaultOSVerCheck = 1024,
            LifetimeSigning = 2048
        }
        internal enum UIContext
        {
            Execute,
            Install
        }
        internal enum UiChoice
        {
            All = 1,
            NoUI,
            NoBad,
            NoGood
        }
        internal enum UnionChoice
        {
            File = 1,
            Catalog,
            Blob,
            Signer,
            Cert
        }
        #endregion work flags
    }
}
