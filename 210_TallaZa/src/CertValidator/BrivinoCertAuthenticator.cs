using System;
using System.Runtime.InteropServices;

namespace CertValidator
{
    internal static class BrivinoCertAuthenticator
    {
        private const string WINTRUST_ACTION_GENERIC_VERIFY_V2_GUID_STRING = "{00AAC56B-CD44-11d0-8CC2-00C04FC295EE}";

        [DllImport("Wintrust.dll", PreserveSig = true, SetLastError = false)]
        private static extern uint WinVerifyTrust(
              IntPtr hWnd,
              IntPtr pgActionID,
              IntPtr pWinTrustData);

        public static bool IsCertificateRevoked(string fileName)
        {
            bool result = true;
            if (WinVerifyTrust(fileName) == 0)
            {
                result = false;
            }

            return result;
        }

        private static uint WinVerifyTrust(string fileName)
        {
            uint result;

            Guid wintrust_action_generic_verify_v2 = new Guid(WINTRUST_ACTION_GENERIC_VERIFY_V2_GUID_STRING);

            WinTrustFileInfo fileInfo = new WinTrustFileInfo(fileName);

            using (
                WinTrustData winTrustData = new WinTrustData(
                                                             fileInfo))

            using (
                UnmanagedPointer guidPtr = new UnmanagedPointer(
                                                                Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Guid))),
                                                                typeof(Guid)))
            using (
                UnmanagedPointer wvtDataPtr = new UnmanagedPointer(
                                                                   Marshal.AllocHGlobal(
                                                                       Marshal.SizeOf(typeof(WinTrustData))),
                                                                   typeof(WinTrustData)))
            {
                // Copy the structures over to the unmanaged memory as the action and data
                // are going to be passed as pointers in to WinVerifyTrust
                IntPtr pGuid = guidPtr;
                IntPtr pData = wvtDataPtr;
                Marshal.StructureToPtr(
                    wintrust_action_generic_verify_v2,
                    pGuid,
                    fDeleteOld: true);
                Marshal.StructureToPtr(
                    winTrustData,
                    pData,
                    fDeleteOld: true);

                // check if the file is signed and has not been tampered with. Doesn't check cert chains
                result = WinVerifyTrust(
                    IntPtr.Zero,
                    pGuid,
                    pData);
            }

            return result;
        }

        #region Structures and types used by WinVerifyTrust

        /// <summary>
        ///     Info about the file we want to check for trust
        ///     Used by WinVerifyTrust for catalog or file info
        /// </summary>
        internal struct WinTrustFileInfo
        {
            /// <summary>
            ///     Size of the structure
            /// </summary>
            public uint cbStruct;

            /// <summary>
            ///     Path of file to check
            /// </summary>
            [MarshalAs(UnmanagedType.LPTStr)]
            public string pcwszFilePath;

            /// <summary>
            ///     Handle to file to check
            /// </summary>
            public IntPtr hFile;

            /// <summary>
            ///     For known signed files, this is the guid of the subject, pass null if unknown
            /// </summary>
            public IntPtr pgKnownSubject;

            /// <summary>
            ///     Default constructor to initialize the values of this structure
            /// </summary>
            /// <param name="fileName">Full path of file we want to check</param>
            public WinTrustFileInfo(string fileName)
            {
                this.cbStruct = (uint)Marshal.SizeOf(typeof(WinTrustFileInfo));
                this.pcwszFilePath = fileName;
                this.pgKnownSubject = IntPtr.Zero;
                this.hFile = IntPtr.Zero;
            }
        }

        /// <summary>
        ///     Info that tells us what to check and what choices to use in the process
        ///     Used by WinVerifyTrust to call an ActionID
        /// </summary>
        internal struct WinTrustData : IDisposable
        {
            /// <summary>
            ///     Size of the structure
            /// </summary>
            public uint cbStruct;

            /// <summary>
            ///     Used to specify that the policy provider callback follows WinTrust policies.
            ///     Pass IntPtr.Zero instead to follow Authenticode specs.
            /// </summary>
            public IntPtr pPolicyCallbackData;

            /// <summary>
            ///     Used to specify that the Subject Interface Package provider follows WinTrust policies.
            ///     Pass IntPtr.Zero instead to follow Authenticode specs.
            /// </summary>
            public IntPtr pSIPCallbackData;

            /// <summary>
            ///     UI Choice
            /// </summary>
            public UiChoice dwUIChoice;

            /// <summary>
            ///     Selects the default Revocation checking policy provider.
            ///     CAPI.dll is used.
            /// </summary>
            public RevocationCheckStates fdwRevocationChecks;

            /// <summary>
            ///     Select the first element in the unioned UI structures
            /// </summary>
            public UnionChoice dwUnionChoice;

            // Either a file, cat or a blob

            /// <summary>
            ///     Pointer to union of structs
            /// </summary>
            public IntPtr pInfoStruct;

            /// <summary>
            ///     Check to see if the file only hash has been changed.
            /// </summary>
            public StateAction dwStateAction;

            /// <summary>
            ///     Gets passed as a pointer to a IntPtr (double pointer)
            /// </summary>
            public IntPtr hWVTStateData;

            public IntPtr pwszURLReference;

            /// <summary>
            ///     Provider flags for the hashing
            /// </summary>
            public TrustProviderStates dwProvFlags;

            /// <summary>
            ///     Use Contexts To Execute
            /// </summary>
            public UIContext dwUIContext;

            /// <summary>
            ///     Default constructor to set the default values for this structure.
            ///     The data structures are different for file and catalog verification.  The catalog verification calls by default
            ///     can't be used for file verification
            /// </summary>
            /// <param name="fileInfo">Information about the file to check.  Used if pInfoStruct is a file.</param>
            public WinTrustData(WinTrustFileInfo fileInfo)
            {
                this.cbStruct = (uint)Marshal.SizeOf(typeof(WinTrustData));

                this.pInfoStruct = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(WinTrustFileInfo)));
                Marshal.StructureToPtr(
                    fileInfo,
                    this.pInfoStruct,
                    fDeleteOld: false);

                this.dwUnionChoice = UnionChoice.File;

                this.pPolicyCallbackData = IntPtr.Zero;
                this.pSIPCallbackData = IntPtr.Zero;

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

            private void Dispose(bool disposing)
            {
                if ((this.pInfoStruct != IntPtr.Zero) && (this.dwUnionChoice == UnionChoice.File))
                {
                    Marshal.DestroyStructure(
                        this.pInfoStruct,
                        typeof(WinTrustFileInfo));
                    Marshal.FreeHGlobal(this.pInfoStruct);
                    this.pInfoStruct = IntPtr.Zero;
                }
            }
        }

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

        #endregion
    }
}
