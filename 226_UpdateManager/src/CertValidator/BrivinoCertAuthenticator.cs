using System;
using System.Runtime.InteropServices;

namespace CertValidator
{
    internal static class BrivinoCertAuthenticator
    {
        #region WinTrust Methods

        private const string WINTRUST_ACTION_GENERIC_VERIFY_V2_GUID_STRING = "{00AAC56B-CD44-11d0-8CC2-00C04FC295EE}";

        /// <summary> Check if a certificate used to sign a file has been revoked. Any failure of the
        /// trust verification is treated as revoked. </summary>
        /// <param name="fileName">The full path and file name of the file containing a signature.</param>
        /// <returns>True if the signature file has been revoked.</returns>
        public static bool IsCertificateRevoked(string fileName)
        {
            // Starts as revoked so any non-zero result, meaning any trust failure, is reported as
            // revoked.
            bool ret = true;

            if (WinVerifyTrust(fileName) == 0)
            {
                ret = false;
            }

            return ret;
        }

        [DllImport("Wintrust.dll")]
        private static extern UInt32 WinVerifyTrust(IntPtr hWnd, IntPtr pgActionID, IntPtr pWinTrustData);

        private static uint WinVerifyTrust(string fileName)
        {
            uint winTrustFailureCode;

            Guid wintrust_action_generic_verify_v2 =
                new Guid(WINTRUST_ACTION_GENERIC_VERIFY_V2_GUID_STRING); // See: http://msdn.microsoft.com/en-us/library/bb534079.aspx

            // setup the file info structure
            var fileInfo = new WinTrustFileInfo(fileName);

            // setup the trust data structure
            using (var trustData = new WinTrustData(fileInfo))
            {
                // The Guid and the trust data are copied into HGlobal memory that the
                // UnmanagedPointer wrappers free when the using blocks end.
                using (var guidPtr = new UnmanagedPointer(Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Guid))),
                                                          typeof(Guid)))
                {
                    using (var trustDataPtr =
                        new UnmanagedPointer(Marshal.AllocHGlobal(Marshal.SizeOf(typeof(WinTrustData))),
                                             typeof(WinTrustData)))
                    {
                        IntPtr pGuid = guidPtr;
                        IntPtr pTrustData = trustDataPtr;

                        // copy the structures to unmanaged memory
                        Marshal.StructureToPtr(wintrust_action_generic_verify_v2, pGuid, true);
                        // This copy shares pInfoStruct with trustData. Only trustData's Dispose
                        // frees that inner block, while DestroyStructure on the copy frees just
                        // its own fields.
                        Marshal.StructureToPtr(trustData, pTrustData, true);

                        // call the authenticode API
                        winTrustFailureCode = WinVerifyTrust(IntPtr.Zero, pGuid, pTrustData);
                    }
                }
            }

            return winTrustFailureCode;
        }


        #region WinTrust structs

        // This section based off samples from Microsoft and pInvoke.net:
        //      http://www.microsoft.com/downloads/details.aspx?FamilyID=13a6cbdb-3e09-4029-a712-5ad07361212d&DisplayLang=en
        //      http://pinvoke.net/default.aspx/wintrust/WinVerifyTrust.html
        // See also: http://msdn.microsoft.com/en-us/library/bb534078.aspx and http://msdn.microsoft.com/en-us/library/bb534079.aspx

#pragma warning disable 649 // Field 'BrivinoCertAuthenticator.WinTrustData.hWVTStateData' is never assigned to, and will always have its default value 0
        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal struct WinTrustFileInfo
        {
            public UInt32 cbStruct; // size of the structure in bytes
            /// <summary>
            /// Marshalled as LPTStr, which on .NET Framework in this Unicode process gives the wide
            /// string that WinTrust expects.
            /// </summary>
            [MarshalAs(UnmanagedType.LPTStr)] public string pcwszFilePath; // file path
            public IntPtr hFile; // handle to the file (can be null)
            public IntPtr pgKnownSubject; // known subject for the file (V1)

            public WinTrustFileInfo(string fileName)
            {
                // cbStruct must equal the marshalled size, because WinTrust uses it to tell which
                // structure version it was given.
                cbStruct = (uint)Marshal.SizeOf(typeof(WinTrustFileInfo));
                pcwszFilePath = fileName;
                pgKnownSubject = IntPtr.Zero;
                hFile = IntPtr.Zero;
            }
        }

        #region Trust Data Structures

        // See: http://msdn.microsoft.com/en-us/library/bb534066.aspx 
        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal struct WinTrustData : IDisposable
        {
            public UInt32 cbStruct;    //size of the structure in bytes
            public IntPtr pPolicyCallbackData;    // is always null -> #define WINTRUST_DATA_PROVIDER_FLAGS 0x1000
            public IntPtr pSIPCallbackData;    // is always null -> #define WINTRUST_DATA_PROVIDER_FLAGS 0x1000

            public UiChoice dwUIChoice;    // Choice of the UI level
            public RevocationCheckStates fdwRevocationChecks;    // Choice of the revocation checks for the file
            public UnionChoice dwUnionChoice;    // Choice of how to Trust the file
            public IntPtr pInfoStruct;
            public StateAction dwStateAction;    // Choice of how to use the StateData
            public IntPtr hWVTStateData;    // For the rest of our work, this is null except when CodeSigning
            public TrustProviderStates dwProvFlags;    // OPTIONAL Choice of Policy Provider
            public UIContext dwUIContext;    // UI Context to be used for Signature Validation

            public WinTrustData(WinTrustFileInfo fileInfo)
            {
                cbStruct = (uint)Marshal.SizeOf(typeof(WinTrustData));

                // setup file info structure in unmanaged memory
                pInfoStruct = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(WinTrustFileInfo)));
                Marshal.StructureToPtr(fileInfo, pInfoStruct, false);
                dwUnionChoice = UnionChoice.File;

                // setup the rest of the structure
                pPolicyCallbackData = IntPtr.Zero;
                pSIPCallbackData = IntPtr.Zero;
                dwUIChoice = UiChoice.NoUI;
                // No revocation checking is requested, so the result reflects the signature and
                // chain policy WinTrust applies by default.
                fdwRevocationChecks = RevocationCheckStates.None;
                // With Ignore no state handle is kept, so no Close call is needed afterwards.
                dwStateAction = StateAction.Ignore;
                hWVTStateData = IntPtr.Zero;
                dwProvFlags = TrustProviderStates.Safer;
                dwUIContext = UIContext.Execute;
            }

            #region IDisposable Members

            public void Dispose()
            {
                this.Dispose(true);
                GC.SuppressFinalize(this);
            }


            private void Dispose(bool disposing)
            {
                // free the unmanaged struct pointers if they were allocated
                if (pInfoStruct != IntPtr.Zero && dwUnionChoice == UnionChoice.File)
                {
                    Marshal.DestroyStructure(pInfoStruct, typeof(WinTrustFileInfo));
                    Marshal.FreeHGlobal(pInfoStruct);
                    pInfoStruct = IntPtr.Zero;
                }
            }

            #endregion
        }

        #endregion
#pragma warning restore 649 // Field 'BrivinoCertAuthenticator.WinTrustData.hWVTStateData' is never assigned to, and will always have its default value 0


        #region enums

        // See: http://msdn.microsoft.com/en-us/library/bb534057.aspx
        internal enum UiChoice : uint
        {
            /// <summary>Display all UI.</summary>
            All = 1,
            /// <summary>No UI.</summary>
            NoUI = 2,
            /// <summary>Display only negative UI.</summary>
            NoBad = 3,
            /// <summary>Display only positive UI.</summary>
            NoGood = 4
        }


        // See: http://msdn.microsoft.com/en-us/library/bb534054.aspx
        internal enum UnionChoice : uint
        {
            File = 1,
            Catalog,
            Blob,
            Signer,
            Cert
        }


        // See: http://msdn.microsoft.com/en-us/library/bb534059.aspx
        internal enum RevocationCheckStates : uint
        {
            None = 0x00000000,
            WholeChain = 0x00000001
        }

        // See: http://msdn.microsoft.com/en-us/library/bb534065.aspx
        internal enum StateAction : uint
        {
            Ignore = 0x00000000,
            /// <summary>Verifies the trust.</summary>
            Verify = 0x00000001,
            Close = 0x00000002,
            AutoCache = 0x00000003,
            AutoCacheFlush = 0x00000004
        }


        // See: http://msdn.microsoft.com/en-us/library/bb534058.aspx
        [Flags]
        internal enum TrustProviderStates : uint
        {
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
            LifetimeSigning = 0x00000800
        }


        // See: http://msdn.microsoft.com/en-us/library/bb534100.aspx
        internal enum UIContext : uint
        {
            Execute = 0,
            Install = 1
        }

        #endregion

        #endregion
    }
    #endregion
}
