/*
 * Asks the Windows trust provider (WinVerifyTrust in Wintrust.dll) to verify the Authenticode
 * signature in a file, and reports any failure as revocation. IsCertificateRevoked calls the
 * managed WinVerifyTrust overload. That overload builds a WinTrustFileInfo for the path and wraps
 * it in a WinTrustData, which copies it to unmanaged memory. It then marshals the action GUID and
 * the WinTrustData into two more unmanaged blocks before the native call. The nested enums supply
 * the field values, and the using blocks free every unmanaged allocation when the call returns.
 */
using System;
using System.Runtime.InteropServices;

namespace CertValidator
{
    internal static class BrivinoCertAuthenticator
    {
        /// <summary>
        /// Action GUID that selects the trust provider's generic Authenticode verification policy;
        /// it is parsed into a Guid and marshaled on every call.
        /// </summary>
        private const string WINTRUST_ACTION_GENERIC_VERIFY_V2_GUID_STRING = "{00AAC56B-CD44-11d0-8CC2-00C04FC295EE}";

        /// <summary>
        /// Native entry point; a return of 0 means the subject is trusted, and any other value is
        /// an error or trust-failure status.
        /// </summary>
        [DllImport("Wintrust.dll", EntryPoint = "WinVerifyTrust")]
        private static extern uint WinVerifyTrust(
            IntPtr hWnd, // could be unconnected on this method
            IntPtr pgActionID, // global action ID
            IntPtr pWinTrustData // trust provider verifiers data
            );

        public static bool IsCertificateRevoked(string fileName)
        {
            // Starts as revoked so that only an exact zero status clears it; any nonzero code is
            // reported as revoked, whatever its cause.
            bool isCertRevoked = true;
            uint result = WinVerifyTrust(fileName);
            if (result == 0)
            {
                isCertRevoked = false;
            }

            return isCertRevoked;
        }

        /// <summary>
        /// Returns the raw native status. The using blocks are disposed in reverse order: the
        /// WinTrustData block, then the GUID block, then wintrustData, which frees the nested file
        /// info.
        /// </summary>
        internal static uint WinVerifyTrust(string fileName)
        {
            uint win32result;
            Guid action = new Guid(WINTRUST_ACTION_GENERIC_VERIFY_V2_GUID_STRING);

            WinTrustFileInfo wintrustFileInfo = new WinTrustFileInfo(fileName);

            // Each block is sized with Marshal.SizeOf of a type, and UnmanagedPointer later
            // destroys a structure of that same type before freeing it, so the type given here
            // must match what is written into the block.
            using (WinTrustData wintrustData = new WinTrustData(wintrustFileInfo))
            using (var guidPtr = new UnmanagedPointer(Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Guid))), typeof(Guid)))
            using (var wdPtr = new UnmanagedPointer(Marshal.AllocHGlobal(Marshal.SizeOf(typeof(WinTrustData))), typeof(WinTrustData)))
            {
                // The implicit conversion yields the raw address, which is valid only until the
                // using scope disposes the wrapper.
                IntPtr pGuid = guidPtr;
                IntPtr pWvtd = wdPtr;

                Marshal.StructureToPtr(action, pGuid, true);
                Marshal.StructureToPtr(wintrustData, pWvtd, true);

                // No window handle is passed, and the data asks for no UI.
                win32result = WinVerifyTrust(IntPtr.Zero, pGuid, pWvtd);
            }
            return win32result;
        }

        /// <summary>
        /// These enums are written into the unmanaged structure as is, so their numeric values have
        /// to match what the native side expects.
        /// </summary>
        internal enum RevocationCheckStates
        {
            None = 0,
            WholeChain = 1
        }

        internal enum StateAction
        {
            Ignore = 0,
            Verify = 1,
            Close = 2,
            AutoCache = 3,
            AutoCacheFlush = 4
        }

        /// <summary>
        /// The values are single bits so they can be combined with bitwise OR; the constructor sets
        /// Safer on its own.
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
            Execute = 0,
            Install = 1
        }

        internal enum UiChoice
        {
            All = 1,
            NoUI = 2,
            NoBad = 3,
            NoGood = 4
        }

        internal enum UnionChoice
        {
            File = 1,
            Catalog = 2,
            Blob = 3,
            Signer = 4,
            Cert = 5
        }

        /// <summary>
        /// Marshaled sequentially, so field order sets the unmanaged layout; cbStruct holds the
        /// structure's own marshaled size.
        /// </summary>
        internal struct WinTrustFileInfo
        {
            public WinTrustFileInfo(string fileName)
            {
                cbStruct = (uint)Marshal.SizeOf(typeof(WinTrustFileInfo));
                pcwszFilePath = fileName;
                pgKnownSubject = IntPtr.Zero;
                hFile = IntPtr.Zero;
            }

            public uint cbStruct;

            /// <summary>
            /// The marshaler allocates a native copy of the path string; DestroyStructure in
            /// WinTrustData.Dispose frees it.
            /// </summary>
            [MarshalAs(UnmanagedType.LPTStr)]
            public string pcwszFilePath;

            public IntPtr hFile;

            public IntPtr pgKnownSubject;
        }

        /// <summary>
        /// Holds the verification request. The constructor copies the file info into an unmanaged
        /// block owned through pInfoStruct, and Dispose releases that block.
        /// </summary>
        internal struct WinTrustData : IDisposable
        {
            public WinTrustData(WinTrustFileInfo fileInfo) : this()
            {
                cbStruct = (uint)Marshal.SizeOf(typeof(WinTrustData));
                pInfoStruct = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(WinTrustFileInfo)));
                // fDeleteOld is false because the block was just allocated and holds no earlier
                // structure.
                Marshal.StructureToPtr(fileInfo, pInfoStruct, false);

                dwUnionChoice = UnionChoice.File;
                pPolicyCallbackData = IntPtr.Zero;
                pSIPCallbackData = IntPtr.Zero;
                dwUIChoice = UiChoice.NoUI;
                fdwRevocationChecks = RevocationCheckStates.None;
                // With Ignore, no state is kept between calls, so hWVTStateData stays zero.
                dwStateAction = StateAction.Ignore;
                hWVTStateData = IntPtr.Zero;
                dwProvFlags = TrustProviderStates.Safer;
                dwUIContext = UIContext.Execute;
            }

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

            #region IDisposable Members

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }

            /// <summary>
            /// Frees only when the union choice is File, because pInfoStruct then points at a
            /// WinTrustFileInfo; zeroing the pointer makes a second call on the same instance do
            /// nothing.
            /// </summary>
            private void Dispose(bool disposing)
            {
                if (pInfoStruct != IntPtr.Zero)
                {
                    if (dwUnionChoice == UnionChoice.File) // WINTRUST_FILE_INFO is only structure to release
                    {
                        Marshal.DestroyStructure(pInfoStruct, typeof(WinTrustFileInfo));
                        Marshal.FreeHGlobal(pInfoStruct);
                        pInfoStruct = IntPtr.Zero;
                    }
                }
            }
            #endregion
        }
    }
}
