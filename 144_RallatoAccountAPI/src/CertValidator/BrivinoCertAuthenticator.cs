/*
 * Checks a file's Authenticode signature by calling WinVerifyTrust from Wintrust.dll with the
 * generic verify action. WinVerifyTrust(string) builds a WinTrustFileInfo for the path and wraps
 * it in a WinTrustData, which copies it to unmanaged memory. It then copies the action GUID and
 * the WinTrustData into two more unmanaged blocks, each held by an UnmanagedPointer, and passes
 * both pointers to the native call. The nested using blocks free all three blocks after the call
 * returns. IsCertificateRevoked reduces the native status to a bool.
 */
using System;
using System.Runtime.InteropServices;

namespace CertValidator
{
    internal static class BrivinoCertAuthenticator
    {
        /// <summary>
        /// Action identifier passed to WinVerifyTrust; it is parsed into a Guid and copied to
        /// unmanaged memory on each call.
        /// </summary>
        private const string WINTRUST_ACTION_GENERIC_VERIFY_V2_GUID_STRING = "{00AAC56B-CD44-11d0-8CC2-00C04FC295EE}";
        /// <summary>
        /// PreserveSig hands back the native status directly as a uint, zero meaning the subject is
        /// trusted; SetLastError is off, so no Win32 error is captured.
        /// </summary>
        [DllImport("Wintrust.dll", PreserveSig = true, SetLastError = false)]
        private static extern uint WinVerifyTrust(IntPtr hWnd, IntPtr pgActionID, IntPtr pWinTrustData);

        internal enum UIContext : int
        {
            Execute = 0,
            Install = Execute + 1
        }

        internal enum UiChoice : int
        {
            All = 1,
            NoUI,
            NoBad,
            NoGood
        }

        internal enum UnionChoice : int
        {
            File = 1,
            Catalog,
            Blob,
            Signer,
            Cert
        }

        internal enum StateAction : int
        {
            Ignore = 0,
            Verify = 1,
            Close = 2,
            AutoCache = 3,
            AutoCacheFlush = 4
        }

        internal enum RevocationCheckStates : int
        {
            None = 0,
            WholeChain = 1
        }

        /// <summary>
        /// Bit flags for dwProvFlags that can be combined with bitwise OR, though the WinTrustData
        /// constructor sets only Safer.
        /// </summary>
        internal enum TrustProviderStates : int
        {
            UseIE4Trust = 1,
            NoIE4Chain = 0x00000002,
            NoPolicyUsage = 0x00000004,
            RevocationCheckNone = 0x00000010, //(Check no revocation)
            RevocationCheckEndCert = 0x00000020, //(Check end certificate revocation)
            RevocationCheckChain = 0x00000040, //(Check entire chain revocation)
            RecovationCheckChainExcludeRoot = 0x00000080, //(Check entire chain for revocation, excluding the final root)
            Safer = 0x00000100, //(Check safer certificate policy)
            HashOnly = 0x00000200, //(Hash checking only)
            UseDefaultOSVerCheck = 0x00000400, //(Use default verification using the OS version number)
            LifetimeSigning = 0x00000800 //(Lifetime signing checks)
        }

        internal struct WinTrustFileInfo
        {
            public UInt32 cbStruct;
            /// <summary>
            /// LPTStr marshals as a wide string on Windows NT-family systems, which matches the
            /// native wide file path field.
            /// </summary>
            [MarshalAs(UnmanagedType.LPTStr)]
            public string pcwszFilePath;
            public IntPtr hFile;
            public IntPtr pgKnownSubject;

            public WinTrustFileInfo(string fileName)
            {
                // cbStruct must hold the marshaled size so the native side can tell which
                // structure layout it received.
                this.cbStruct = (UInt32)Marshal.SizeOf(typeof(WinTrustFileInfo));
                this.pcwszFilePath = fileName;
                this.pgKnownSubject = IntPtr.Zero;
                this.hFile = IntPtr.Zero;
            }
        }

        /// <summary>
        /// Mirrors the native trust data layout, so the field order must not change: the struct is
        /// copied field by field into unmanaged memory before the call.
        /// </summary>
        internal struct WinTrustData : IDisposable
        {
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

            public WinTrustData(WinTrustFileInfo fileInfo)
            {
                this.cbStruct = (UInt32)Marshal.SizeOf(typeof(WinTrustData));

                // The file info is copied into unmanaged memory that this struct owns; Dispose
                // destroys and frees it.
                this.pInfoStruct = Marshal.AllocHGlobal(
                  Marshal.SizeOf(typeof(WinTrustFileInfo))
                );
                Marshal.StructureToPtr(fileInfo, this.pInfoStruct, false);

                this.dwUnionChoice = UnionChoice.File;
                this.pPolicyCallbackData = IntPtr.Zero;
                this.pSIPCallbackData = IntPtr.Zero;
                // Verification runs with no UI, no revocation checking, only the Safer provider
                // flag and StateAction Ignore, so no state handle comes back and no closing call
                // is needed.
                this.dwUIChoice = UiChoice.NoUI;
                this.fdwRevocationChecks = RevocationCheckStates.None;
                this.dwStateAction = StateAction.Ignore;
                this.hWVTStateData = IntPtr.Zero;
                this.dwProvFlags = TrustProviderStates.Safer;
                this.dwUIContext = UIContext.Execute;
            }

            #region IDisposable Members

            public void Dispose()
            {
                this.Dispose(true);
                GC.SuppressFinalize(this);
            }

            private void Dispose(bool disposing)
            {
                // Clearing pInfoStruct after freeing makes a second Dispose on the same value do
                // nothing; memory is released only when the union choice is File.
                if (this.pInfoStruct != IntPtr.Zero)
                {
                    if (this.dwUnionChoice == UnionChoice.File)
                    {
                        Marshal.DestroyStructure(this.pInfoStruct, typeof(WinTrustFileInfo));
                        Marshal.FreeHGlobal(this.pInfoStruct);
                        this.pInfoStruct = IntPtr.Zero;
                    }
                }
            }

            #endregion
        }

        /// <summary>
        /// Verifies the file's Authenticode signature through WinVerifyTrust.
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns>true if the signature could not be verified, otherwise false</returns>
        public static bool IsCertificateRevoked(string fileName)
        {
            // Starts true so every nonzero status counts as not verified: a status of 0 gives
            // false, and any other code gives true.
            bool wasRevoked = true;

            uint result = WinVerifyTrust(fileName);

            if (result == 0)
            {
                // Trust was verified.
                wasRevoked = false;
            }

            return wasRevoked;
        }

        internal static uint WinVerifyTrust(string fileName)
        {
            Guid wintrust_action_generic_verify_v2 = new Guid(WINTRUST_ACTION_GENERIC_VERIFY_V2_GUID_STRING);

            WinTrustFileInfo fileInfo = new WinTrustFileInfo(fileName);

            uint result;

            using (WinTrustData winTrustData = new WinTrustData(fileInfo))
            {
                // Each unmanaged block belongs to an UnmanagedPointer, so it is freed even if the
                // native call throws; the GUID block is released after the data block.
                using (UnmanagedPointer guidPtr = new UnmanagedPointer(Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Guid))),
                                                                                               typeof(Guid)))
                {
                    using (UnmanagedPointer wvtDataPtr = new UnmanagedPointer(Marshal.AllocHGlobal(Marshal.SizeOf(typeof(WinTrustData))),
                                                                            typeof(WinTrustData)))
                    {
                        IntPtr pGuid = guidPtr;
                        IntPtr pData = wvtDataPtr;

                        // The WinTrustData copy still points at the same file info block as
                        // winTrustData, and that block is freed when winTrustData is disposed.
                        Marshal.StructureToPtr(wintrust_action_generic_verify_v2, pGuid, true);
                        Marshal.StructureToPtr(winTrustData, pData, true);

                        // No window handle is passed, in line with the NoUI choice.
                        result = WinVerifyTrust(IntPtr.Zero, pGuid, pData);
                    }
                }
            }

            return result;
        }
    }

    /// <summary>
    /// Simple class that implements IDisposable allowing the use of the "using" keyword so that
    /// we don't forget to free the underlying pointer.
    /// </summary>
    internal sealed class UnmanagedPointer : IDisposable
    {
        /// <summary>
        /// Reset to zero once the block is freed, so Dispose and the finalizer release it at most
        /// once.
        /// </summary>
        private IntPtr m_ptr;
        /// <summary>
        /// Passed to DestroyStructure so that anything the marshaler allocated inside the block is
        /// released before the block itself is freed.
        /// </summary>
        private readonly Type pointerType;

        internal UnmanagedPointer(IntPtr ptr, Type ptrType)
        {
            m_ptr = ptr;
            pointerType = ptrType;
        }

        /// <summary>
        /// Releases the block if the owner never called Dispose.
        /// </summary>
        ~UnmanagedPointer()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (m_ptr != IntPtr.Zero)
            {
                Marshal.DestroyStructure(m_ptr, pointerType);
                Marshal.FreeHGlobal(m_ptr);
                m_ptr = IntPtr.Zero;
            }
        }

        /// <summary>
        /// Lets the wrapper be passed wherever an IntPtr is expected; after disposal it yields
        /// IntPtr.Zero.
        /// </summary>
        public static implicit operator IntPtr(UnmanagedPointer ptr)
        {
            return ptr.m_ptr;
        }
    }
}
